using UnityEngine;
using Xunit;
using static Game.Tests.StageLayout;

namespace Game.Tests
{
    /// <summary>The QuestionNNN_Collision helpers' shared rules, each through a stage that uses it.</summary>
    public class CollisionHelperTests : EngineTest
    {
        // Stay/exit callbacks (Question45): anything touching the target holds the count; 2 s after release it clears.
        [Fact]
        public void StayExitHelperHoldsTheCountWhileTouchedAndClearsAfterRelease()
        {
            // Each helper stage is built the same way: parts are added before Attach, so the stage
            // sees them when it starts.
            var s = new StageLayout();
            var wheel = s.Add("wheel", "check_target", Shape.Circle, true);
            var stick = s.Add("stick", "quest_item");
            s.Attach(45);
            // With nothing touching the target, 3 s passes without a clear.
            s.Seconds(3);
            Assert.False(s.Cleared);

            Engine.Collide(wheel, stick);
            // Touching holds the count, so 3 s of contact alone does not clear.
            s.Seconds(3);
            Assert.False(s.Cleared);
            Engine.Separate(wheel, stick);
            // The second touch comes 1.5 s into the 2 s count. A clear must therefore be timed
            // from the later release, not the first.
            s.Seconds(1.5f);
            Engine.Collide(wheel, stick);
            s.Frames(2);
            Engine.Separate(wheel, stick);
            s.ClearsWhenTheCountEnds();
            Assert.Empty(Engine.Exceptions);
        }

        // All-hit (Question28): every target must have touched the goal once; reset forgets the hits.
        [Fact]
        public void AllHitHelperClearsWhenEveryTargetHasTouchedTheGoal()
        {
            var s = new StageLayout();
            var a = s.Add("a", "check_target", Shape.Circle, true);
            var b = s.Add("b", "check_target", Shape.Circle, true);
            var goal = s.Add("goal", "clear_target");
            var wall = s.Add("wall", "field_left");
            s.Attach(28);

            // a's second touch adds nothing, because one hit per target is enough.
            Engine.Collide(a, goal);
            Engine.Separate(a, goal);
            Engine.Collide(a, goal);
            // b touching a wall is not a hit on the goal, so only a has hit and there is no clear.
            Engine.Collide(b, wall);
            s.Frames(1);
            Assert.False(s.Cleared);

            // Reset drops a's earlier hit. b alone at 55 is then not enough, and a must touch the
            // goal again.
            s.Reset();
            Engine.Collide(b, goal);
            s.Frames(1);
            Assert.False(s.Cleared);
            Engine.Separate(a, goal);
            Engine.Collide(a, goal);
            s.Frames(1);
            Assert.True(s.Cleared);
            Assert.Empty(Engine.Exceptions);
        }

        // Polled hit (Question78): the stage frees its board and clears once each target has been hit by anything.
        [Fact]
        public void HitHelperIsPolledUntilEveryTargetWasHit()
        {
            var s = new StageLayout();
            var board = s.Board();
            var pegs = new[] { s.Add("peg0", "check_target", Shape.Circle, false, null, -1), s.Add("peg1", "check_target", Shape.Circle, false, null, 1) };
            var ball = s.Add("ball", "quest_item", Shape.Circle, true);
            s.Attach(78);
            // Attaching the stage frees its board: it is no longer kinematic.
            Assert.False(board.GetComponent<Rigidbody2D>().isKinematic);

            // Only peg0 has been hit. Polling over several frames must not clear.
            Engine.Collide(ball, pegs[0]);
            s.Frames(3);
            Assert.False(s.Cleared);
            // The board is not the ball, yet its hit on peg1 still counts, since any hitter does.
            Engine.Collide(board, pegs[1]);
            s.Frames(1);
            Assert.True(s.Cleared);
            Assert.Empty(Engine.Exceptions);
        }

        // Link (Question207): the count runs while touching parts join the start (quest_item) to the goal, and stops
        // when the chain breaks.
        [Fact]
        public void LinkHelperCountsWhileThePartsJoinTheStartToTheGoal()
        {
            var s = new StageLayout();
            var start = s.Add("start", "quest_item", Shape.Box, false, null, -3);
            var p0 = s.Add("p0", "check_target", Shape.Box, true, null, -1);
            var p1 = s.Add("p1", "check_target", Shape.Box, true, null, 1);
            var goal = s.Add("goal", "clear_target", Shape.Box, false, null, 3);
            // The start and both parts carry the link component; the goal does not.
            foreach (var go in new[] { start, p0, p1 }) go.AddComponent<Question207_Collision>();
            s.Attach(207);

            // start–p0 and p1–goal touch, but p0–p1 do not. With the chain broken, no count runs.
            Engine.Collide(start, p0);
            Engine.Collide(p1, goal);
            s.Seconds(3);
            Assert.False(s.Cleared);

            // This touch joins the chain. The 2-frame break at 1.5 s must restart the count, so
            // the clear comes only after the rejoin.
            Engine.Collide(p0, p1);
            s.Seconds(1.5f);
            Engine.Separate(p1, goal);
            s.Frames(2);
            Engine.Collide(p1, goal);
            s.ClearsWhenTheCountEnds();
            Assert.Empty(Engine.Exceptions);
        }

        // Question161 family (Question255): parts numbered 100+ wait, locked and yellow, for a line; the count runs while
        // every moving part touches the still part of its number; reset locks a freed part again.
        [Fact]
        public void StandStillFamilyLocksUntilALineAndCountsWhileEachPartMeetsItsMatch()
        {
            var s = new StageLayout();
            // Each part is a check_target collider under a kinematic body. The name gives the
            // part's number: 0 and 1 move, 100 and 101 stand still.
            GameObject Part(string name, float x)
            {
                var body = s.Add("body" + name, "Untagged", Shape.None, true, null, x);
                body.GetComponent<Rigidbody2D>().isKinematic = true;
                return s.Add(name, "check_target", Shape.Box, false, body);
            }
            var moving = new[] { Part("0", -3), Part("1", -1) };
            var still = new[] { Part("100", 1), Part("101", 3) };
            s.Attach(255);
            // One frame lets the stage lock the 100+ parts and colour them yellow.
            s.Frames(1);
            var stillBody = still[0].transform.parent.GetComponent<Rigidbody2D>();
            Assert.False(moving[0].transform.parent.GetComponent<Rigidbody2D>().isKinematic);
            Assert.True(stillBody.isKinematic);
            Assert.Equal(Color.yellow, still[0].GetComponent<SpriteRenderer>().color);

            // A drawn line touching a still part frees it and turns it white.
            var line = Line(1, 1);
            Engine.Collide(line, still[0]);
            Assert.False(stillBody.isKinematic);
            Assert.Equal(Color.white, still[0].GetComponent<SpriteRenderer>().color);
            s.Reset();
            Assert.True(stillBody.isKinematic);
            Assert.Equal(Color.yellow, still[0].GetComponent<SpriteRenderer>().color);

            // Both moving parts touch 101, but part 0's match is 100. Part 0 is unmatched, so no
            // count runs.
            Engine.Collide(moving[0], still[1]);
            Engine.Collide(moving[1], still[1]);
            s.Seconds(3);
            Assert.False(s.Cleared);
            // Now every moving part touches its match. The clear comes just past the 2 s count.
            Engine.Collide(moving[0], still[0]);
            s.Seconds(2.1f);
            Assert.True(s.Cleared);
            Assert.Empty(Engine.Exceptions);
        }
    }
}
