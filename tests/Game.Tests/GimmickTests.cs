/*
 * Exercises the stage gimmick components by building each gimmick's object tree with StageLayout,
 * attaching it to a stage, then feeding contacts by hand through Engine.Trigger, Engine.Collide
 * and Engine.Separate and moving time on with Frames or Seconds. Most tests follow the same arc:
 * check the starting state, provoke the gimmick with an ignored tag and then a valid one, check
 * the changed state, then call Reset or destroy the stage root and check that each change is put
 * back. Gimmicks that act on shared state such as Physics2D gravity, the draw manager singleton or
 * the static teleport registry are reached through statics, and several of these tests call
 * Managers before building the stage. Each test ends by asserting that Engine.Exceptions is empty,
 * so any exception recorded during a step fails the test even when every state check passed.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.StageLayout;

namespace Game.Tests
{
    /// <summary>The stage gimmicks' rules, each on a stage laid out as its prefab would be.</summary>
    public class GimmickTests : EngineTest
    {
        /// <summary>
        /// The bomb is a quest_item circle with a body; its area trigger is a bodiless child whose
        /// collider must start disabled and is only fed contacts after the explosion. power sets
        /// the push, lifeTime 0.5 s the growth time and maxSize 3 the scale it must reach.
        /// </summary>
        [Fact]
        public void BombLitByALinePushesBodiesInItsAreaExceptIgnoredTagsThenVanishesAndResetRebuildsIt()
        {
            var s = new StageLayout();
            var bomb = s.Add("bomb", "quest_item", Shape.Circle, true);
            var area = s.Add("area", "Untagged", Shape.Trigger, false, bomb);
            var b = bomb.AddComponent<BombObject>();
            b.power = 100; b.lifeTime = 0.5f; b.maxSize = new Vector2(3, 3);
            b.areaCollider = area.GetComponent<Collider2D>();
            b.bombCollision = new[] { bomb.GetComponent<Collider2D>() };
            b.ignoreObjects = new GameObject[0];
            b.ignoreTags = new[] { "field_bottom" };
            b.colorSettings = new BombObject.ExplodeColorSettings { targetRenderer = bomb.GetComponent<SpriteRenderer>(), explodeColor = Color.red };
            // The ball sits at x = 2, right of the bomb at the origin, so a push away from the
            // centre shows as a positive x velocity; the floor is tagged field_bottom, which is in
            // ignoreTags, so it must stay at rest.
            var ball = s.Add("ball", "check_target", Shape.Circle, true, null, 2, 0);
            var floor = s.Add("floor", "field_bottom", Shape.Box, true, null, 0, -2);
            s.Attach(EmptyStage);
            Assert.False(b.areaCollider.enabled);

            // A drawn line touching the bomb lights it, and the test expects the bomb's body to
            // turn kinematic so it holds still while it explodes.
            Engine.Collide(Line(0, 0.5f), bomb);
            Assert.True(b.IsExploded);
            Assert.True(bomb.GetComponent<Rigidbody2D>().isKinematic);
            // The area is triggered only now because its collider is off until the explosion turns
            // it on.
            Engine.Trigger(area, ball);
            Engine.Trigger(area, floor);
            Assert.True(ball.GetComponent<Rigidbody2D>().velocity.x > 0);
            Assert.Equal(Vector2.zero, floor.GetComponent<Rigidbody2D>().velocity);

            // 0.6 s is past the 0.5 s lifeTime, so the scale must have reached maxSize.x of 3 and
            // the bomb must be hidden and no longer colliding.
            s.Seconds(0.6f);
            Assert.Equal(3f, bomb.transform.localScale.x, 3);
            Assert.False(bomb.GetComponent<SpriteRenderer>().enabled);
            Assert.False(bomb.GetComponent<Collider2D>().enabled);

            // Reset must undo each step of the explosion: the flag, the scale back to one,
            // renderer and collider on, the area collider off again and the body dynamic again.
            s.Reset();
            Assert.False(b.IsExploded);
            Assert.Equal(Vector3.one, bomb.transform.localScale);
            Assert.True(bomb.GetComponent<SpriteRenderer>().enabled);
            Assert.True(bomb.GetComponent<Collider2D>().enabled);
            Assert.False(b.areaCollider.enabled);
            Assert.False(bomb.GetComponent<Rigidbody2D>().isKinematic);
            Assert.Empty(Engine.Exceptions);
        }

        /// <summary>
        /// The vase breaks only when a contact from a tag outside ignoreTags arrives while its body
        /// moves fast enough; the break fires the registered event and hands physics from the vase
        /// to its pieces.
        /// </summary>
        [Fact]
        public void BreakableBreaksOnlyOnAHardEnoughHitFromAValidTagAndResetMakesItWhole()
        {
            var s = new StageLayout();
            // The vase gets a body but its contacts arrive through the child detector trigger.
            var vase = s.Add("vase", "quest_item", Shape.None, true, null, 0, 3);
            var detector = s.Add("detector", "Untagged", Shape.Trigger, false, vase);
            // The pieces sit under a child named Parts, at x = -0.3 and 0.3, and are created
            // without bodies so they only fall after a break.
            var parts = s.Add("Parts", "Untagged", Shape.None, false, vase);
            var pieces = new[] { s.Add("p0", "Untagged", Shape.Box, false, parts, -0.3f), s.Add("p1", "Untagged", Shape.Box, false, parts, 0.3f) };
            var cover = s.Add("cover", "Untagged", Shape.None, false, vase);
            var br = vase.AddComponent<BreakObject>();
            br.detector = detector;
            br.covers = new[] { cover.GetComponent<SpriteRenderer>() };
            br.ignoreTags = new[] { "check_target" };
            br.partsMass = 0.5f;
            var floor = s.Add("floor", "field_bottom", Shape.Box, false, null, 0, -2);
            var ball = s.Add("ball", "check_target", Shape.Circle, true, null, 0, -1);
            s.Attach(EmptyStage);
            var body = vase.GetComponent<Rigidbody2D>();
            bool broken = false;
            br.AddOnBreakEvent(() => broken = true);

            // Two contacts that must not break it: the floor at a slow 20 units per second, then
            // the ball at 150 but tagged check_target, which is ignored. Separating from the floor
            // in between makes the later floor trigger a fresh entry.
            body.velocity = new Vector2(0, -20);
            Engine.Trigger(detector, floor);
            Engine.Separate(detector, floor);
            body.velocity = new Vector2(0, -150);
            Engine.Trigger(detector, ball);
            s.Frames(1);
            Assert.False(br.IsBreak);

            // Now a valid tag meets the vase while it still carries the fast downward velocity set
            // before, so the vase must break and the event lambda must set broken.
            Engine.Trigger(detector, floor);
            s.Frames(1);
            Assert.True(br.IsBreak && broken);
            // After the break the vase has no Rigidbody2D, every piece has one, the cover is
            // hidden and the detector is off.
            Assert.Null(vase.GetComponent<Rigidbody2D>());
            Assert.All(pieces, p => Assert.NotNull(p.GetComponent<Rigidbody2D>()));
            Assert.False(cover.GetComponent<SpriteRenderer>().enabled);
            Assert.False(detector.GetComponent<Collider2D>().enabled);

            // Moving a piece away first proves that Reset puts pieces back at their layout
            // position, not merely where they lie.
            pieces[0].transform.localPosition = new Vector3(5, 5, 0);
            s.Reset();
            Assert.False(br.IsBreak);
            Assert.NotNull(vase.GetComponent<Rigidbody2D>());
            Assert.All(pieces, p => Assert.Null(p.GetComponent<Rigidbody2D>()));
            Assert.Equal(new Vector3(-0.3f, 0, 0), pieces[0].transform.localPosition);
            Assert.True(cover.GetComponent<SpriteRenderer>().enabled);
            Assert.True(detector.GetComponent<Collider2D>().enabled);
            Assert.Empty(Engine.Exceptions);
        }

        /// <summary>
        /// A north-pole magnet at the origin acts on magnet-carrying bodies inside a radius-3
        /// trigger: it pulls iron, pushes a like pole and skips ignored tags, and it lets go of a
        /// target that leaves.
        /// </summary>
        [Fact]
        public void MagnetPullsIronAndPushesTheSamePoleInItsRangeAndLetsGoOnExit()
        {
            var s = new StageLayout();
            var magnet = s.Add("magnet", "quest_item", Shape.Circle, true);
            var range = s.Add("range", "Untagged", Shape.None, false, magnet);
            var rangeCollider = range.AddComponent<CircleCollider2D>();
            rangeCollider.radius = 3; rangeCollider.isTrigger = true;
            // iron at x = 2 and north at x = -2 both lie inside the radius of 3; shielded at y = 2
            // does too, but its field_bottom tag is in ignoreTags.
            var iron = s.Add("iron", "check_target", Shape.Circle, true, null, 2, 0);
            var north = s.Add("north", "check_target", Shape.Circle, true, null, -2, 0);
            var shielded = s.Add("shielded", "field_bottom", Shape.Circle, true, null, 0, 2);
            var m = magnet.AddComponent<MagnetObject>();
            m.pole = MagnetObject.Pole.NorthPole; m.hasMagneticFource = true; m.strength = 50;
            m.shapeCollider = magnet.GetComponent<CircleCollider2D>(); m.rangeCollider = rangeCollider;
            m.ignoreTags = new[] { "field_bottom" };
            // targetProperty is what a connected target is given while in range: gravityScale 0
            // and a fixed angle, which the later gravity asserts read back.
            m.targetProperty = new MagnetObject.ManagedProperty(m) { gravityScale = 0, fixedAngle = true };
            iron.AddComponent<MagnetObject>().pole = MagnetObject.Pole.Iron;
            north.AddComponent<MagnetObject>().pole = MagnetObject.Pole.NorthPole;
            shielded.AddComponent<MagnetObject>().pole = MagnetObject.Pole.Iron;
            s.Attach(EmptyStage);

            Engine.Trigger(range, iron);
            Engine.Trigger(range, north);
            Engine.Trigger(range, shielded);
            s.Frames(5);
            // Both move toward negative x: iron at x = 2 is drawn toward the magnet, while the
            // north pole at x = -2 is driven away from the same pole.
            Assert.True(iron.GetComponent<Rigidbody2D>().velocity.x < 0);
            Assert.True(north.GetComponent<Rigidbody2D>().velocity.x < 0);
            Assert.Equal(Vector2.zero, shielded.GetComponent<Rigidbody2D>().velocity);
            Assert.True(iron.GetComponent<MagnetObject>().IsConnect);
            Assert.Equal(0f, iron.GetComponent<Rigidbody2D>().gravityScale);

            // Leaving the range must disconnect the iron and hand back its gravity, here the
            // default scale of 1.
            Engine.Separate(range, iron);
            Assert.False(iron.GetComponent<MagnetObject>().IsConnect);
            Assert.Equal(1f, iron.GetComponent<Rigidbody2D>().gravityScale);

            // The repelled north pole also carries the managed gravity of 0 while in range, and
            // only Reset gives it back 1.
            Assert.Equal(0f, north.GetComponent<Rigidbody2D>().gravityScale);
            s.Reset();
            Assert.Equal(1f, north.GetComponent<Rigidbody2D>().gravityScale);

            // a magnet that has lost its force still lets go of a target that leaves
            Engine.Trigger(range, iron);
            // One frame lets the magnet take hold of the iron again before its force is switched
            // off.
            s.Frames(1);
            m.hasMagneticFource = false;
            Engine.Separate(range, iron);
            Assert.False(iron.GetComponent<MagnetObject>().IsConnect);
            Assert.Equal(1f, iron.GetComponent<Rigidbody2D>().gravityScale);
            Assert.Empty(Engine.Exceptions);
        }

        // The prefab's GravityEffector turns gravity before the stage starts and QuestionBase leaves it; a gravity field
        // pulls the bodies inside it its own way.
        [Fact]
        public void GravityEffectorSetsTheStageGravityAndAFieldPullsTheBodiesInIt()
        {
            // The stage gravity is read through Physics2D and the GravityManagerScript singleton,
            // so the managers must exist before the layout is attached.
            Managers();
            var s = new StageLayout();
            // LEFT mode applied on attach must give Physics2D.gravity of (-9.81, 0), and the
            // manager must report the gravity as abnormal.
            s.Add("gravity", "Untagged", Shape.None).AddComponent<GravityEffector>().mode = GravityManagerScript.Gravity.LEFT;
            var field = s.Add("field", "Untagged", Shape.Trigger);
            field.AddComponent<GravityFieldScript>().m_Gravity = new Vector2(0, 9.81f);
            // The ball's body is on the parent and its circle shape on a child; the field is
            // triggered by the child shape, yet the parent's body must be pulled upward by the
            // field's (0, 9.81).
            var ball = s.Add("ball", "check_target", Shape.None, true);
            var shape = s.Add("shape", "check_target", Shape.Circle, false, ball);
            var outside = s.Add("outside", "check_target", Shape.None, true);
            s.Add("shape", "check_target", Shape.Circle, false, outside);
            s.Attach(EmptyStage);
            Assert.Equal(new Vector2(-9.81f, 0), Physics2D.gravity);
            Assert.True(SingletonScript<GravityManagerScript>.Instance.IsAbnormalGravity);

            Engine.Trigger(field, shape);
            s.Frames(5);
            Assert.True(ball.GetComponent<Rigidbody2D>().velocity.y > 0);
            // The outside body never meets the field, so it must stay at rest over the same five
            // frames.
            Assert.Equal(Vector2.zero, outside.GetComponent<Rigidbody2D>().velocity);
            Assert.Empty(Engine.Exceptions);
        }

        /// <summary>
        /// Ice melts only for its target tag after MeltFrame frames, then turns off its trigger and
        /// releases its water drops to fall until Reset gathers them back.
        /// </summary>
        [Fact]
        public void IceMeltsOnlyUnderItsTargetTagAndLetsItsWaterFallUntilReset()
        {
            var s = new StageLayout();
            var ice = s.Add("ice", "Untagged", Shape.Trigger);
            var water = s.Add("water", "Untagged", Shape.None, false, ice);
            var drops = new[] { s.Add("drop0", "Untagged", Shape.Circle, false, water), s.Add("drop1", "Untagged", Shape.Circle, false, water) };
            foreach (var d in drops) d.AddComponent<AnimationNode>();
            var block = ice.AddComponent<IceBlock>();
            // Serialized sets the component's fields by name: the water root, the tag quest_item
            // that melts it, and MeltFrame of 10.
            Serialized(block, "waterRoot", water.transform);
            Serialized(block, "TargetTag", "quest_item");
            Serialized(block, "MeltFrame", 10);
            var stone = s.Add("stone", "check_target", Shape.Circle, true);
            var fire = s.Add("fire", "quest_item", Shape.Circle, true);
            s.Attach(EmptyStage);

            // The check_target stone stays for 20 frames without melting anything, twice the melt
            // time, because its tag is not TargetTag.
            Engine.Trigger(ice, stone);
            s.Frames(20);
            Assert.False(block.IsMelted);
            Engine.Trigger(ice, fire);
            // 11 frames is one past the MeltFrame of 10, so the fire must have melted the ice by
            // now.
            s.Frames(11);
            Assert.True(block.IsMelted);
            Assert.False(ice.GetComponent<Collider2D>().enabled);
            // Melted drops are moved out from under the ice onto the stage root and given bodies
            // so they fall freely.
            Assert.All(drops, d => Assert.Same(s.Main.transform, d.transform.parent));
            Assert.All(drops, d => Assert.NotNull(d.GetComponent<Rigidbody2D>()));

            // Reset must reparent every drop under water again and remove its body.
            s.Reset();
            Assert.False(block.IsMelted);
            Assert.True(ice.GetComponent<Collider2D>().enabled);
            Assert.All(drops, d => Assert.Same(water.transform, d.transform.parent));
            Assert.All(drops, d => Assert.Null(d.GetComponent<Rigidbody2D>()));
            Assert.Empty(Engine.Exceptions);
        }

        /// <summary>
        /// Zone A sits at (-3, 0) and zone B at (3, 1), and both bodies start inside A; positions
        /// are asserted exactly, so the teleport moves to the linked zone's position.
        /// </summary>
        [Fact]
        public void TeleportSendsRegisteredObjectsToTheLinkedZoneOnceAndNotOthers()
        {
            var s = new StageLayout();
            var a = s.Add("zoneA", "Untagged", Shape.Trigger, false, null, -3, 0);
            var b = s.Add("zoneB", "Untagged", Shape.Trigger, false, null, 3, 1);
            var za = a.AddComponent<TeleportZone>();
            var zb = b.AddComponent<TeleportZone>();
            var ball = s.Add("ball", "check_target", Shape.Circle, true, null, -3, 0);
            var item = s.Add("item", "quest_item", Shape.Circle, true, null, -3, 0);
            s.Attach(EmptyStage);
            // Only check_target is registered, and the relation links the two zones after attach.
            TeleportZone.RegisterTeleportObjectTagOrName("check_target");
            TeleportZone.CreateRelation(za, zb, true);
            // The ball gets a speed so the test can see that teleporting stops it.
            ball.GetComponent<Rigidbody2D>().velocity = new Vector2(4, 0);

            // The quest_item is not registered, so entering A leaves it at (-3, 0, 0).
            Engine.Trigger(a, item);
            Assert.Equal(new Vector3(-3, 0, 0), item.transform.position);
            // The registered ball must land at B's (3, 1, 0) with zero velocity.
            Engine.Trigger(a, ball);
            Assert.Equal(new Vector3(3, 1, 0), ball.transform.position);
            Assert.Equal(Vector2.zero, ball.GetComponent<Rigidbody2D>().velocity);

            // Entering B on arrival must not send the ball back; only after it has left both zones
            // does a new entry into B return it to A at (-3, 0, 0).
            Engine.Trigger(b, ball);
            Assert.Equal(new Vector3(3, 1, 0), ball.transform.position);
            Engine.Separate(b, ball);
            Engine.Separate(a, ball);
            Engine.Trigger(b, ball);
            Assert.Equal(new Vector3(-3, 0, 0), ball.transform.position);
            Assert.Empty(Engine.Exceptions);
        }

        // Question340: balloons float up (BalloonObject); each that touches a clear_target loses its string and its lift;
        // when all have, the count runs and the stage clears.
        [Fact]
        public void BalloonsFloatAndTheStageClearsWhenEachHasTouchedItsTarget()
        {
            // Stage 340's clear rule counts balloons that have touched a clear_target; the weight
            // is a quest_item that must not count.
            var s = new StageLayout();
            s.Add("floor", "field_bottom");
            var balloons = new[] { s.Add("balloon0", "check_target", Shape.Circle, true, null, -1), s.Add("balloon1", "check_target", Shape.Circle, true, null, 1) };
            // isKinematic is set off before attach so the balloon is simulated.
            foreach (var bl in balloons) bl.AddComponent<BalloonObject>().isKinematic = false;
            var pin = s.Add("pin", "clear_target");
            var weight = s.Add("weight", "quest_item", Shape.Box, true);
            s.Attach(340);
            var body = balloons[0].GetComponent<Rigidbody2D>();
            // The gravity scale of 0.5 and a rising velocity after five frames show the balloon
            // floats.
            Assert.Equal(0.5f, body.gravityScale);
            s.Frames(5);
            Assert.True(body.velocity.y > 0);

            // The weight is touched first and must not count; the pin then ends the first
            // balloon's lift.
            Engine.Collide(balloons[0], weight);
            Engine.Collide(balloons[0], pin);
            s.Frames(1);
            // The velocity after one frame is kept so that five more frames with the same value
            // prove no lift acts any longer.
            var lift = body.velocity.y;
            s.Frames(5);
            Assert.Equal(lift, body.velocity.y);
            Assert.False(balloons[0].GetComponent<SpriteRenderer>().enabled);
            // Three seconds with one of two balloons done must not clear the stage.
            s.Seconds(3);
            Assert.False(s.Cleared);

            // The second balloon completes the set, and ClearsWhenTheCountEnds checks that the
            // count runs and the stage clears.
            Engine.Collide(balloons[1], pin);
            s.ClearsWhenTheCountEnds();
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void ShrivelShrinksOnAValidTagOnlyAndResetRestoresItsSize()
        {
            // The sponge starts at ShrivelObject.DefaultColor and shrinks to shriveledScale only
            // when it collides with a tag listed in validTags.
            var s = new StageLayout();
            var sponge = s.Add("sponge", "quest_item", Shape.Box, true);
            var sh = sponge.AddComponent<ShrivelObject>();
            sh.validTags = new[] { "check_target" };
            sh.shriveledScale = new Vector2(0.5f, 0.5f);
            var wall = s.Add("wall", "field_left");
            var ball = s.Add("ball", "check_target", Shape.Circle, true);
            s.Attach(EmptyStage);
            Assert.Equal((Color)ShrivelObject.DefaultColor, sponge.GetComponent<SpriteRenderer>().color);

            // The wall is tagged field_left, not in validTags, so ten frames later the sponge
            // keeps its full size.
            Engine.Collide(sponge, wall);
            s.Frames(10);
            Assert.False(sh.IsShriveled);
            Assert.Equal(Vector3.one, sponge.transform.localScale);

            // The ball's check_target is valid, and ten frames is enough for the scale to reach
            // 0.5.
            Engine.Collide(sponge, ball);
            s.Frames(10);
            Assert.True(sh.IsShriveled);
            Assert.Equal(0.5f, sponge.transform.localScale.x, 3);

            s.Reset();
            Assert.False(sh.IsShriveled);
            Assert.Equal(1f, sponge.transform.localScale.x, 3);
            Assert.Empty(Engine.Exceptions);
        }

        // Question592: the yellow (locked) objects move only once a line touches them (StandStillObject); freeing every
        // target and no item, then the count, clears.
        [Fact]
        public void StandStillObjectsWaitForALineAndTheStageClearsWhenOnlyTheTargetsAreFreed()
        {
            // Stage 592 locks the kinematic targets and item and tints them yellow; a line touch
            // frees one, and the stage clears only when every target is freed and the item is not.
            var s = new StageLayout();
            var targets = new[] { s.Add("target0", "check_target", Shape.Box, true, null, -2), s.Add("target1", "check_target", Shape.Box, true, null, 2) };
            var item = s.Add("item", "quest_item", Shape.Box, true, null, 0, 2);
            // The bodies are made kinematic before attach so the stage starts with them locked.
            foreach (var go in targets.Append(item)) go.GetComponent<Rigidbody2D>().isKinematic = true;
            s.Attach(592);
            Assert.Equal(Color.yellow, targets[0].GetComponent<SpriteRenderer>().color);

            // An Untagged ball that is not a line must not free a target, so its renderer stays
            // on.
            var ball = s.Add("ball", "Untagged", Shape.Circle, true);
            Engine.Collide(ball, targets[0]);
            s.Frames(5);
            Assert.True(targets[0].GetComponent<SpriteRenderer>().enabled);

            var line = Line(0, 0);
            // Touching all three with a line frees them; the test expects freed targets to be
            // hidden and the freed item to lose its collider, and with the item freed no clear
            // comes within three seconds.
            foreach (var go in targets.Append(item)) Engine.Collide(line, go);
            s.Frames(5);
            Assert.False(targets[0].GetComponent<SpriteRenderer>().enabled);
            Assert.False(item.GetComponent<Collider2D>().enabled);
            s.Seconds(3);
            Assert.False(s.Cleared);

            // Reset must lock the item again: kinematic, visible and yellow.
            s.Reset();
            Assert.True(item.GetComponent<Rigidbody2D>().isKinematic);
            Assert.True(item.GetComponent<SpriteRenderer>().enabled);
            Assert.Equal(Color.yellow, item.GetComponent<SpriteRenderer>().color);
            // This time only the targets are freed, which must lead to the clear.
            foreach (var go in targets) Engine.Collide(line, go);
            s.ClearsWhenTheCountEnds();
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void SpeedLimitterCapsItsBodysSpeedKeepingItsDirection()
        {
            // The limiter sits on a child of the body it caps; the second limiter keeps its
            // default limit, which the test expects to leave the body's speed alone.
            var s = new StageLayout();
            var ball = s.Add("ball", "check_target", Shape.Circle, true);
            s.Add("limit", "Untagged", Shape.None, false, ball).AddComponent<SpeedLimitter>().limit = 5;
            var free = s.Add("free", "check_target", Shape.Circle, true);
            s.Add("limit", "Untagged", Shape.None, false, free).AddComponent<SpeedLimitter>();
            s.Attach(EmptyStage);

            // (30, 40) has length 50; capping at 5 scales it by 0.1 to (3, 4), the same direction
            // at a tenth of the speed.
            ball.GetComponent<Rigidbody2D>().velocity = new Vector2(30, 40);
            free.GetComponent<Rigidbody2D>().velocity = new Vector2(30, 40);
            s.Frames(1);
            var v = ball.GetComponent<Rigidbody2D>().velocity;
            Assert.Equal(3f, v.x, 3);
            Assert.Equal(4f, v.y, 3);
            Assert.Equal(new Vector2(30, 40), free.GetComponent<Rigidbody2D>().velocity);
            Assert.Empty(Engine.Exceptions);
        }

        // WaterArea swaps a body's drag and gravity while it is inside; WaterEffect ripples only for a fast entry.
        [Fact]
        public void WaterSlowsBodiesInsideAndRipplesOnlyForAFastEntry()
        {
            // The pool swaps in drag 5, angular drag 3 and gravity scale 0.2 for each body inside
            // it.
            var s = new StageLayout();
            var pool = s.Add("water", "Untagged", Shape.Trigger);
            pool.AddComponent<WaterArea>().properties = new WaterArea.ControlledProperties { drag = 5, anglerDrag = 3, gravityScale = 0.2f };
            var effect = pool.AddComponent<WaterEffect>();
            var ripples = s.Add("ripples", "Untagged", Shape.None, false, pool);
            var ripple = s.Add("ripple", "Untagged", Shape.None, false, pool);
            ripple.AddComponent<ParticleSystem>();
            // The ripple template with its ParticleSystem is given as particleBase, and copies are
            // placed under ripples.
            Serialized(effect, "effectRoot", ripples.transform);
            Serialized(effect, "particleBase", ripple);
            var stone = s.Add("stone", "check_target", Shape.Circle, true, null, 0, 2);
            var leaf = s.Add("leaf", "quest_item", Shape.Circle, true, null, 1, 2);
            s.Attach(EmptyStage);
            // The stone enters fast at -8 and the leaf slowly at -1.
            stone.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -8);
            leaf.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -1);

            Engine.Trigger(pool, stone);
            Engine.Trigger(pool, leaf);
            var body = stone.GetComponent<Rigidbody2D>();
            // Both bodies take the pool's drag, but only the fast stone makes a ripple, so ripples
            // holds exactly one playing copy.
            Assert.Equal(5f, body.drag);
            Assert.Equal(0.2f, body.gravityScale);
            Assert.Equal(5f, leaf.GetComponent<Rigidbody2D>().drag);
            Assert.Equal(1, ripples.transform.childCount);
            Assert.True(ripples.transform.GetChild(0).GetComponent<ParticleSystem>().isPlaying);

            // On exit the stone gets drag 0, angular drag 0.05 and gravity scale 1, the
            // Rigidbody2D defaults.
            Engine.Separate(pool, stone);
            Assert.Equal(0f, body.drag);
            Assert.Equal(0.05f, body.angularDrag);
            Assert.Equal(1f, body.gravityScale);
            Assert.Empty(Engine.Exceptions);
        }

        // A monster flower blooms a moment after the target passes (and, at 100 %, calls a monster); reset closes it.
        // A colour flower bounces a line away while it sways, not while it is idle.
        [Fact]
        public void FlowersBloomForTheTargetAndBounceLinesWhileSwaying()
        {
            var s = new StageLayout();
            // Prefab builds the monster from a JSON description with a sprite renderer, a polygon
            // collider and an animator.
            var monster = Prefab("{\"$type\": \"UnityEngine.GameObject\", \"name\": \"monster\", \"components\": [" +
                "{\"$type\": \"UnityEngine.SpriteRenderer\"}, {\"$type\": \"UnityEngine.PolygonCollider2D\"}, {\"$type\": \"UnityEngine.Animator\"}]}");
            // With monsterPer at 100, a bloom always calls a monster from the factory's single
            // prefab.
            s.Add("factory", "Untagged", Shape.None).AddComponent<MonsterFlowerFactory>().prefabs = new[] { monster };
            var flower = s.Add("flower", "Untagged", Shape.Trigger, false, null, 2, 0);
            // A hidden sprite and a disabled bloom collider make the flower start closed.
            flower.GetComponent<SpriteRenderer>().enabled = false;
            var bloom = s.Add("bloom", "Untagged", Shape.None, false, flower);
            bloom.AddComponent<PolygonCollider2D>().enabled = false;
            var bloomAnimator = bloom.AddComponent<Animator>();
            var fc = flower.AddComponent<FlowerController>();
            fc.monsterPer = 100; fc.scale = Vector2.one;
            var colour = s.Add("colourFlower", "Untagged", Shape.Box, false, null, -2, 0);
            // The colour flower's animator spends 1 s in Idle, tagged state_idle, then 1 s in
            // Sway, and loops.
            colour.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController { entry = "Idle", states = {
                new RuntimeAnimatorController.AnimatorState { name = "Idle", tag = "state_idle", duration = 1, next = "Sway" },
                new RuntimeAnimatorController.AnimatorState { name = "Sway", duration = 1, next = "Idle" } } };
            colour.AddComponent<EventTarget>();
            colour.AddComponent<FlowerCollisionController>();
            var ball = s.Add("ball", "check_target", Shape.Circle, true);
            var item = s.Add("item", "quest_item", Shape.Circle, true);
            s.Attach(EmptyStage);

            // A line touching it during Idle must not be moved.
            var early = Line(-2, 0);
            Engine.Collide(early, colour);
            s.Frames(1);
            Assert.Equal(Vector2.zero, early.GetComponent<Rigidbody2D>().velocity);
            // After a second the animator is in Sway, so a new line must be pushed upward and its
            // collider set to ignore the flower's.
            s.Seconds(1);
            var late = Line(-2, 0);
            Engine.Collide(late, colour);
            Assert.True(late.GetComponent<Rigidbody2D>().velocity.y > 0);
            Assert.True(Physics2D.GetIgnoreCollision(colour.GetComponent<Collider2D>(), late.GetComponentInChildren<Collider2D>()));

            // The quest_item passing must leave the flower closed; the check_target ball must open
            // it 0.6 s later, enabling the sprite and bloom collider and setting IsStart.
            Engine.Trigger(flower, item);
            s.Seconds(1);
            Assert.False(flower.GetComponent<SpriteRenderer>().enabled);
            Engine.Trigger(flower, ball);
            s.Seconds(0.6f);
            Assert.True(flower.GetComponent<SpriteRenderer>().enabled);
            Assert.True(bloom.GetComponent<PolygonCollider2D>().enabled);
            Assert.True(bloomAnimator.GetBool("IsStart"));
            // The called monster is found by name prefix among the stage root's children, and its
            // position is checked as given.
            var called = s.Main.GetComponentsInChildren<Transform>().Select(t => t.gameObject).Single(g => g.name.StartsWith("monster"));
            Assert.Equal(new Vector3(1, -5, 0), called.transform.position);
            Assert.True(called.GetComponent<SpriteRenderer>().enabled);

            // Reset must close the flower and destroy the monster; == null is used because Unity
            // makes a destroyed object compare equal to null.
            s.Reset();
            Assert.False(flower.GetComponent<SpriteRenderer>().enabled);
            Assert.False(bloom.GetComponent<PolygonCollider2D>().enabled);
            Assert.True(called == null);
            Assert.Empty(Engine.Exceptions);
        }

        // DrawLimitter stops drawing once the player has drawn its limit of lines (a line taken away gives none back),
        // until reset or clear;
        // DrawObjectReleaseArea takes a line that enters it back to the pool.
        [Fact]
        public void DrawLimitterStopsDrawingAtItsLimitAndReleaseAreaTakesLinesBack()
        {
            // The draw manager singleton read below has to exist before attach.
            Managers();
            var s = new StageLayout();
            // The judge clears the stage when a check_target enters the clear_target by trigger.
            s.Judge(QuestionJudgeManagerObject.JudgeTemplate.ClearAndCheck, EventTarget.CollisionType.TRIGGER_ENTER);
            var goal = s.Add("goal", "clear_target", Shape.Trigger);
            var ball = s.Add("ball", "check_target", Shape.Circle, true);
            s.Add("limitter", "Untagged", Shape.None).AddComponent<DrawLimitter>().limit = 2;
            var release = s.Add("release", "Untagged", Shape.Trigger, false, null, 5, 0);
            release.AddComponent<DrawObjectReleaseArea>();
            s.Attach(EmptyStage);
            var draw = SingletonScript<PhysicsDrawManagerScript>.Instance;

            // After one line of the limit of 2 drawing is still allowed, and the second line
            // reaches the limit.
            Line(0, 0);
            s.Frames(1);
            Assert.True(draw.IsValidDrawMode);
            var second = Line(0, 1);
            s.Frames(1);
            Assert.False(draw.IsValidDrawMode);

            // The ball is not a drawn line, so the release area must leave it in place.
            Engine.Trigger(release, ball);
            s.Frames(1);
            Assert.True(ball != null);
            // The line's child transforms are collected first because the root is gone after
            // release.
            var pieces = second.GetComponentsInChildren<Transform>().Where(t => t != second.transform).ToArray();
            // Two frames later the root is destroyed and each piece inactive, yet drawing stays
            // off because a removed line still counts toward the limit.
            Engine.Trigger(release, second);
            s.Frames(2);
            Assert.True(second == null);
            Assert.All(pieces, p => Assert.False(p.gameObject.activeSelf));
            Assert.False(draw.IsValidDrawMode);

            // Reset must remove every draw_root and allow drawing again.
            s.Reset();
            Assert.Empty(GameObject.FindGameObjectsWithTag("draw_root"));
            Assert.True(draw.IsValidDrawMode);

            // Two lines reach the limit again, and clearing the stage must allow drawing once
            // more.
            Line(0, 0); Line(0, 1);
            Engine.Trigger(goal, ball);
            s.Frames(2);
            Assert.True(s.Cleared);
            Assert.True(draw.IsValidDrawMode);
            Assert.Empty(Engine.Exceptions);
        }

        // JellySpriteExtension ties the jelly's outline points together; breaking the jelly halves its points, cuts the
        // joints and lets its contents out; reset puts the points back whole.
        [Fact]
        public void JellyExtensionBreaksTheJellyAndResetMakesItWhole()
        {
            var s = new StageLayout();
            var jelly = s.Add("jelly", "check_target", Shape.None);
            // Four radius points give the jelly its outline bodies; the stone is its content.
            jelly.AddComponent<UnityJellySprite.UnityJellySprite>().m_RadiusPoints = 4;
            var stone = s.Add("stone", "quest_item", Shape.Circle, true);
            var ext = jelly.AddComponent<JellySpriteExtension>();
            ext.contents = new[] { stone };
            ext.isConnectColliders = true;
            ext.connectSetting = new JellySpriteExtension.JelleyOutlineSetting();
            s.Attach(EmptyStage);
            // One frame lets the jelly build its points under "jelly Reference Points".
            s.Frames(1);
            var root = GameObject.Find("jelly Reference Points").transform;
            var points = Enumerable.Range(0, root.childCount).Select(i => root.GetChild(i).gameObject).ToArray();
            // points[0] must ignore collisions with the stone, four points must carry joints, and
            // points[1] is used as the outline sample.
            var outline = points[1];
            var stoneCollider = stone.GetComponent<Collider2D>();
            Assert.True(Physics2D.GetIgnoreCollision(points[0].GetComponent<Collider2D>(), stoneCollider));
            Assert.Equal(4, points.Count(p => p.GetComponent<DistanceJoint2D>() != null));
            var position = outline.transform.position;

            // Breaking halves the outline radius from 0.25 to 0.125 and disables its joint, while
            // it still ignores the stone.
            ext.BreakJelly();
            Assert.Equal(0.125f, outline.GetComponent<CircleCollider2D>().radius);
            Assert.False(outline.GetComponent<DistanceJoint2D>().enabled);
            Assert.True(Physics2D.GetIgnoreCollision(outline.GetComponent<Collider2D>(), stoneCollider));
            // Moving the point proves that Reset puts it back where it was built.
            outline.transform.position += new Vector3(3, 0, 0);

            // Reset must give back the 0.25 radius and the joint, stop ignoring the stone and
            // restore the position.
            s.Reset();
            Assert.Equal(0.25f, outline.GetComponent<CircleCollider2D>().radius);
            Assert.True(outline.GetComponent<DistanceJoint2D>().enabled);
            Assert.False(Physics2D.GetIgnoreCollision(outline.GetComponent<Collider2D>(), stoneCollider));
            Assert.Equal(position, outline.transform.position);
            Assert.Empty(Engine.Exceptions);
        }

        // FieldController hides the game's wall of its side while the stage is up; leaving the stage (the prefab destroyed,
        // as QuestionManagerScript.ClearQuestion does) brings it back.
        [Fact]
        public void FieldControllerHidesItsWallWhileTheStageIsUp()
        {
            GameObject Wall(string tag)
            {
                var wall = new GameObject(tag) { tag = tag };
                wall.AddComponent<SpriteRenderer>();
                wall.AddComponent<BoxCollider2D>();
                return wall;
            }
            var bottom = Wall("field_bottom");
            var left = Wall("field_left");
            var s = new StageLayout();
            // Only the bottom side is chosen, so the left wall must stay on.
            s.Add("field", "Untagged", Shape.None).AddComponent<FieldController>().field = FieldController.FieldType.Bottom;
            s.Attach(EmptyStage);
            Assert.False(bottom.GetComponent<SpriteRenderer>().enabled);
            Assert.False(bottom.GetComponent<Collider2D>().enabled);
            Assert.True(left.GetComponent<Collider2D>().enabled);

            // Destroying the stage root takes effect only after a frame, which is when the bottom
            // wall must come back.
            Object.Destroy(s.Main);
            s.Frames(1);
            Assert.True(bottom.GetComponent<SpriteRenderer>().enabled);
            Assert.True(bottom.GetComponent<Collider2D>().enabled);
            Assert.Empty(Engine.Exceptions);
        }

        // ScalableQuestion switches the game layer's scalable field on (its walls, camera size, drawing camera, layers and
        // scale) for the stage's lifetime.
        [Fact]
        public void ScalableQuestionUsesTheScaledFieldWhileTheStageIsUp()
        {
            Managers();
            // The scalable root is tagged scalable_root and starts with its contents and scaled
            // wall inactive; Serialized fills the manager's fields by name.
            var root = new GameObject("ScalableRoot") { tag = "scalable_root" };
            var manager = root.AddComponent<ScalableQuestionManager>();
            var contents = new GameObject("contents");
            contents.SetActive(false);
            var block = new GameObject("block");
            var camera = new GameObject("FieldCamera").AddComponent<Camera>();
            var scaledWall = new GameObject("scaledWall");
            scaledWall.AddComponent<SpriteRenderer>();
            scaledWall.SetActive(false);
            Serialized(manager, "contents", contents);
            Serialized(manager, "block", block);
            Serialized(manager, "fieldCamera", camera);
            Serialized(manager, "walls", new[] { scaledWall });
            // A normal field_bottom wall that the scalable field must hide.
            var wall = new GameObject("field_bottom") { tag = "field_bottom" };
            wall.AddComponent<SpriteRenderer>();
            var s = new StageLayout();
            s.Add("scaler", "Untagged", Shape.None).AddComponent<ScalableQuestion>().scale = 0.5f;
            s.Attach(EmptyStage);
            var draw = SingletonScript<PhysicsDrawManagerScript>.Instance;
            // With scale 0.5 the test expects: contents active, the block scaled to 0.5 on x and y
            // with z kept at 1, camera size 2.5, the draw manager using that camera at scale 0.5
            // and ignoring QUESTION_LAYER, and the normal wall swapped for the scaled one.
            Assert.True(contents.activeSelf);
            Assert.Equal(new Vector3(0.5f, 0.5f, 1), block.transform.localScale);
            Assert.Equal(2.5f, camera.orthographicSize);
            Assert.Same(camera, draw.renderCamera);
            Assert.Equal(0.5f, draw.drawScale);
            Assert.Equal(ScalableQuestionManager.QUESTION_LAYER, draw.ignoreDrawLayer);
            Assert.False(wall.activeSelf);
            Assert.True(scaledWall.activeSelf);

            // After the stage root is destroyed and a frame passes, each setting must revert, with
            // the draw layer back to "QuestionLayer".
            Object.Destroy(s.Main);
            s.Frames(1);
            Assert.False(contents.activeSelf);
            Assert.Equal(Vector3.one, block.transform.localScale);
            Assert.Equal(1f, draw.drawScale);
            Assert.Equal("QuestionLayer", draw.ignoreDrawLayer);
            Assert.True(wall.activeSelf);
            Assert.False(scaledWall.activeSelf);
            Assert.Empty(Engine.Exceptions);
        }
    }
}
