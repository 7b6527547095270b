/*
 * Checks when each family of stage classes reports a clear. Each test builds a layout with
 * StageLayout, with Judge or Managers first where the stage needs them, adds tagged objects and
 * then calls Attach with a stage number. It then drives contacts, separations, angles and time
 * through Engine and the layout's Frames and Seconds, and reads Cleared. Most tests end by
 * asserting that Engine recorded no exceptions. The last test walks every stage number in Stages
 * and checks that each class resolves, attaches and starts uncleared.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.StageLayout;

namespace Game.Tests
{
    /// <summary>Stage clear judgement: a stage of each family clears on the contact its rule asks for and not on another.</summary>
    public class StageClearTests : EngineTest
    {
        /// <summary>
        /// This colour is asserted on the check target right after Attach, and on the field or goal
        /// that was met once a clear has happened.
        /// </summary>
        static readonly Color Magenta = new Color(1, 0, 1);

        // A: the helper on check_target calls the stage's GameClear(partner) when it meets clear_target.
        [Fact]
        public void CollisionHelperStageClearsWhenTheTargetMeetsTheGoal()
        {
            var s = new StageLayout();
            var ball = s.Add("ball", "check_target", Shape.Circle, true);
            var goal = s.Add("goal", "clear_target", Shape.Trigger);
            var floor = s.Add("floor", "field_bottom");
            // Attach runs only after all three objects are added, so the stage can find them by
            // tag when it starts.
            s.Attach(132);

            Assert.Equal(Magenta, ball.GetComponent<SpriteRenderer>().color);
            // The floor is a field_bottom and not the clear_target, so this contact must leave the
            // stage uncleared even after three frames.
            Engine.Collide(ball, floor);
            s.Frames(3);
            Assert.False(s.Cleared);

            // The first contact with the clear_target is followed by one frame, so the clear has
            // to land within that frame.
            Engine.Trigger(ball, goal);
            s.Frames(1);
            Assert.True(s.Cleared);
            Assert.Equal(Magenta, goal.GetComponent<SpriteRenderer>().color);
            Assert.Empty(Engine.Exceptions);
        }

        // B: SetCollisionToField("field_left"): the first check_target must collide with the left wall.
        [Fact]
        public void JudgeTemplateStageClearsWhenTheTargetHitsItsField()
        {
            var s = new StageLayout();
            var box = s.Add("box", "check_target", Shape.Box, true);
            var bottom = s.Add("bottom", "field_bottom");
            var left = s.Add("left", "field_left");
            s.Attach(362);

            // A check_target hitting the wrong field (bottom rather than left) must not clear.
            Engine.Collide(box, bottom);
            s.Frames(3);
            Assert.False(s.Cleared);

            Engine.Collide(box, left);
            s.Frames(1);
            Assert.True(s.Cleared);
            // The field that cleared the stage is coloured, not the bottom that was hit first.
            Assert.Equal(Magenta, left.GetComponent<SpriteRenderer>().color);
            Assert.Empty(Engine.Exceptions);
        }

        // B with the count: TRIGGER_EXIT and isCount; the count runs once the ball leaves the area, re-entering quits it.
        [Fact]
        public void CountedStageClearsOnlyAfterTheCountAndQuitCountStopsIt()
        {
            var s = new StageLayout();
            var area = s.Add("area", "clear_target", Shape.Trigger);
            var ball = s.Add("ball", "check_target", Shape.Circle, true);
            s.Attach(437);
            // Entering the area does not start the count; the rule is TRIGGER_EXIT, so five frames
            // inside stay uncleared.
            Engine.Trigger(ball, area);
            s.Frames(5);
            Assert.False(s.Cleared);

            // Leaving starts the count, and 1.5 s later it is still running: the Count state plays
            // and reset is disabled.
            Engine.Separate(ball, area);
            s.Seconds(1.5f);
            Assert.False(s.Cleared);
            Assert.True(s.Count.GetCurrentAnimatorStateInfo(0).IsName("Count"));
            Assert.False(ClearCountListener.IsEnableReset);

            // Re-entering quits the count, so the animator is back at Idle and reset is enabled
            // again. The following 3 s, longer than any count seen here, still bring no clear.
            Engine.Trigger(ball, area);
            s.Frames(2);
            Assert.True(s.Count.GetCurrentAnimatorStateInfo(0).IsName("Idle"));
            Assert.True(ClearCountListener.IsEnableReset);
            s.Seconds(3);
            Assert.False(s.Cleared);

            Engine.Separate(ball, area);
            // A second exit starts a fresh count, and this helper waits for it to finish.
            s.ClearsWhenTheCountEnds();
            Assert.Empty(Engine.Exceptions);
        }

        // C: name pairs c0-c1 … c6-c7 upright (±5°), all parts on the floor, the count, then the logo animation with
        // input off (PreventGameClear) and only then the clear.
        [Fact]
        public void CustomElementStageClearsAfterItsPairsJoinUprightAndItsAnimationEnds()
        {
            StageLayout.Managers();
            var input = SingletonScript<InputManagerScript>.Instance;
            var s = new StageLayout();
            string[] names = { "D", "I", "S", "H", "slush" };
            var parts = new GameObject[5];
            // The trailing number is the x position, so the parts sit at x 0, 2, 4, 6 and 8. The
            // reset test below shows the trailing pair coming back as local position.
            for (int i = 0; i < 5; i++) parts[i] = s.Add("parts_dish_logo_" + names[i], "check_target", Shape.Box, true, null, i * 2);
            var c = new GameObject[8];
            for (int i = 0; i < 8; i++) c[i] = s.Add("c" + i, "Untagged", Shape.Trigger, false, parts[(i + 1) / 2]);
            var floor = s.Add("floor", "field_bottom");
            // The Fade object and the inactive background picture are named children the stage
            // uses; the picture's activation is checked at the end.
            s.Add("Fade").SetActive(false);
            var picture = s.Add("parts_dish_logo_haikei");
            picture.SetActive(false);
            s.Attach(441);

            foreach (var p in parts) Engine.Trigger(p, floor);
            for (int i = 0; i < 8; i += 2) if (i != 2) Engine.Trigger(c[i], c[i + 1]);
            Engine.Trigger(c[2], c[5]);
            s.Seconds(3);
            Assert.False(s.Cleared);

            Engine.Separate(c[2], c[5]);
            parts[1].transform.eulerAngles = new Vector3(0, 0, 30);
            Engine.Trigger(c[2], c[3]);
            s.Seconds(3);
            Assert.False(s.Cleared);

            // 358° is −2°, inside ±5°. After 2.1 s the count has passed and the logo animation
            // runs with input off, but the clear is still held.
            parts[1].transform.eulerAngles = new Vector3(0, 0, 358);
            s.Seconds(2.1f);
            Assert.False(s.Cleared);
            Assert.True(input.IsInvalidMode);
            // Two more seconds let the animation end. Only then does the stage clear, the picture
            // shows and input comes back.
            s.Seconds(2);
            Assert.True(s.Cleared);
            Assert.True(picture.activeSelf);
            Assert.False(input.IsInvalidMode);
            Assert.Empty(Engine.Exceptions);
        }

        // D: polls the target's angle; upright (±3°) for the count's 2 s clears, tilting on the way stops the count.
        [Fact]
        public void PollingStageCountsWhileUprightAndStopsWhenTilted()
        {
            var s = new StageLayout();
            var board = s.Board();
            var target = s.Add("target", "check_target", Shape.Box, false, board);
            // The board starts at 20°, well outside ±3°, so the polling never counts.
            board.transform.eulerAngles = new Vector3(0, 0, 20);
            s.Attach(117);
            // Question117 makes the board non-kinematic during its own start-up.
            Assert.False(board.GetComponent<Rigidbody2D>().isKinematic);

            s.Seconds(3);
            Assert.False(s.Cleared);

            // At 2° the count starts. After 1.5 s, short of 2 s, a tilt to 10° for two frames
            // stops it. At 359° (−1°) the count starts again from the beginning.
            board.transform.eulerAngles = new Vector3(0, 0, 2);
            s.Seconds(1.5f);
            board.transform.eulerAngles = new Vector3(0, 0, 10);
            s.Frames(2);
            board.transform.eulerAngles = new Vector3(0, 0, 359);
            s.ClearsWhenTheCountEnds();
            Assert.Empty(Engine.Exceptions);
        }

        // E: the prefab declares the judge (QuestionJudgeManagerObject on the root, QuestionElementObject and an
        // OnClearBehavior on the weight); Question1047 finds the element in its Start and lets the spring go when it
        // clears; SetTransformOnClear moves the weight and holds the clear for its wait.
        [Fact]
        public void PrefabDrivenStageBuildsItsJudgeAndClearsOnTheDeclaredContact()
        {
            StageLayout.Managers();
            var s = new StageLayout();
            s.Judge();
            var weight = s.Add("weight", "clear_target", Shape.Circle, true);
            var spring = weight.AddComponent<SpringJoint2D>();
            var element = weight.AddComponent<QuestionElementObject>();
            // The element fires when a trigger tagged check_target enters the weight. The stone at
            // 232 is tagged quest_item, so it must not clear.
            element.targetAttribute = "check_target";
            element.collisionType = EventTarget.CollisionType.TRIGGER_ENTER;
            var move = weight.AddComponent<SetTransformOnClear>();
            move.stopRigidbody = true;
            // Only the position item is marked for use. Rotation and scale get new items, and the
            // test checks only the position.
            move.targetPosition = new SetTransformOnClear.Vector3Item { isUse = true, value = new Vector3(0, -2, 0) };
            move.targetRotation = new SetTransformOnClear.Vector3Item();
            move.targetScale = new SetTransformOnClear.Vector3Item();
            // The clear is held 0.5 s after the move. One frame after the contact the stage is
            // still uncleared, and 0.6 s later it clears.
            move.clearEvent = new SetTransformOnClear.ClearWaitSetting { waitClearEvent = true, waitTime = 0.5f };
            var stone = s.Add("stone", "quest_item", Shape.Circle, true);
            var ball = s.Add("ball", "check_target", Shape.Circle, true);
            s.Attach(1047);

            Engine.Trigger(weight, stone);
            s.Frames(3);
            Assert.False(s.Cleared);
            Assert.True(spring.enabled);

            Engine.Trigger(weight, ball);
            s.Frames(1);
            // Question1047 disables the spring when the judge clears, and SetTransformOnClear has
            // already moved the weight and made its body kinematic.
            Assert.False(spring.enabled);
            Assert.Equal(new Vector3(0, -2, 0), weight.transform.position);
            Assert.True(weight.GetComponent<Rigidbody2D>().isKinematic);
            Assert.False(s.Cleared);
            s.Seconds(0.6f);
            Assert.True(s.Cleared);

            // Reset must undo both clear handlers: the spring is enabled again, the weight is back
            // at the origin where it was added, and the body is dynamic again.
            s.Reset();
            Assert.False(s.Cleared);
            Assert.True(spring.enabled);
            Assert.Equal(Vector3.zero, weight.transform.position);
            Assert.False(weight.GetComponent<Rigidbody2D>().isKinematic);
            Assert.Empty(Engine.Exceptions);
        }

        // ThroughJudgeElement (Question848): the target must pass the gate from one end to the other; going in and
        // turning back does not count.
        [Fact]
        public void ThroughJudgeStageClearsWhenTheTargetPassesThroughNotWhenItTurnsBack()
        {
            var s = new StageLayout();
            s.Judge();
            var gate = s.Add("gate", "Untagged", Shape.None);
            // Each gate part is a trigger child of the gate with an EventTarget, so the
            // ThroughJudgeElement receives its contacts.
            GameObject Part(string name)
            {
                var part = s.Add(name, "Untagged", Shape.Trigger, false, gate);
                part.AddComponent<EventTarget>();
                return part;
            }
            var area = Part("area");
            var head = Part("head");
            var tail = Part("tail");
            var through = gate.AddComponent<ThroughJudgeElement>();
            through.area = area.GetComponent<Collider2D>();
            through.head = head.GetComponent<Collider2D>();
            through.tail = tail.GetComponent<Collider2D>();
            through.targetTag = "check_target";
            var ball = s.Add("ball", "check_target", Shape.Circle, true);
            s.Attach(848);

            // Area in, head in, head out, area out: the ball turned back at the head, so no clear.
            Engine.Trigger(area, ball);
            Engine.Trigger(head, ball);
            Engine.Separate(head, ball);
            Engine.Separate(area, ball);
            s.Frames(2);
            Assert.False(s.Cleared);

            // Area in, head, then tail, then area out: the ball passed from one end to the other,
            // so it clears within a frame.
            Engine.Trigger(area, ball);
            Engine.Trigger(head, ball);
            Engine.Separate(head, ball);
            Engine.Trigger(tail, ball);
            Engine.Separate(tail, ball);
            Engine.Separate(area, ball);
            s.Frames(1);
            Assert.True(s.Cleared);
            Assert.Empty(Engine.Exceptions);
        }

        // Question455: both faces (left/right_clear_target) must have touched the target before it leaves the centre
        // (clear_target), in either order.
        [Fact]
        public void TwoFaceStageClearsWhenBothFacesTouchedInEitherOrder()
        {
            var s = new StageLayout();
            var left = s.Add("left", "left_clear_target", Shape.Trigger);
            var right = s.Add("right", "right_clear_target", Shape.Trigger);
            var centre = s.Add("centre", "clear_target", Shape.Trigger);
            var ball = s.Add("ball", "check_target", Shape.Circle, true);
            s.Attach(455);
            // One touch is an enter followed at once by an exit.
            void Touch(GameObject part) { Engine.Trigger(part, ball); Engine.Separate(part, ball); }

            // Only the right face was touched before the centre was left, so the stage stays
            // uncleared.
            Touch(right);
            Touch(centre);
            s.Frames(1);
            Assert.False(s.Cleared);

            // Right and then left are touched before the centre is left, so both faces count.
            Touch(right);
            Touch(left);
            Touch(centre);
            s.Frames(1);
            Assert.True(s.Cleared);
            Assert.Empty(Engine.Exceptions);
        }

        // Question1006: the target must cross the centre (clear_target) from one side (left/right_clear_target) to the
        // other; another object it touches is no side, and leaving the centre before any side is no fault.
        [Fact]
        public void SideToSideStageClearsOnlyWhenTheTargetLeavesByTheOtherSide()
        {
            var s = new StageLayout();
            var left = s.Add("left", "left_clear_target", Shape.Trigger);
            var right = s.Add("right", "right_clear_target", Shape.Trigger);
            var centre = s.Add("centre", "clear_target", Shape.Trigger);
            var sign = s.Add("sign", "Untagged", Shape.Trigger);
            var man = s.Add("man", "check_target", Shape.Circle, true);
            s.Attach(1006);
            // A crossing enters the centre, touches the given sides in order, leaves the centre
            // and runs one frame.
            void Cross(params GameObject[] sides)
            {
                Engine.Trigger(man, centre);
                foreach (var side in sides) { Engine.Trigger(man, side); Engine.Separate(man, side); }
                Engine.Separate(man, centre);
                s.Frames(1);
            }

            // A crossing with no side, a touch on an untagged sign and a crossing that touches
            // left twice must none of them clear. Nor must any of them raise an exception.
            Cross();
            Engine.Trigger(man, sign);
            Cross(left, left);
            Assert.False(s.Cleared);
            Assert.Empty(Engine.Exceptions);

            // Left then right is a crossing from one side to the other, and it clears.
            Cross(left, right);
            Assert.True(s.Cleared);
        }

        // The prefab's Field template: the check target clears on the field of the given tag, met in the declared way.
        [Fact]
        public void FieldTemplateClearsOnTheFieldMetInTheDeclaredWay()
        {
            var s = new StageLayout();
            s.Judge(QuestionJudgeManagerObject.JudgeTemplate.Field, EventTarget.CollisionType.TRIGGER_ENTER);
            // The field tag is set on the judge before Attach, so the stage reads field_right when
            // it starts.
            s.Main.GetComponent<QuestionJudgeManagerObject>().templateSetting.fieldTag = "field_right";
            var field = s.Add("field", "field_right", Shape.Trigger);
            var ball = s.Add("ball", "check_target", Shape.Circle, true);
            s.Attach(EmptyStage);

            Engine.Trigger(field, ball);
            s.Frames(1);
            Assert.True(s.Cleared);
        }

        // ClearAnimationController (prefab root): when the judge clears, input goes off and the root's animator plays;
        // the stage clears when the animation's end event comes.
        [Fact]
        public void ClearAnimationHoldsTheClearUntilItsAnimationEnds()
        {
            StageLayout.Managers();
            var input = SingletonScript<InputManagerScript>.Instance;
            var s = new StageLayout();
            s.Judge(QuestionJudgeManagerObject.JudgeTemplate.ClearAndCheck, EventTarget.CollisionType.TRIGGER_ENTER);
            // Idle goes to Play on the Start trigger. Play lasts 1 s and then goes to Done, whose
            // entry raises OnAnimationEnd.
            s.Main.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController { entry = "Idle", states = {
                new RuntimeAnimatorController.AnimatorState { name = "Idle", transitions = { new RuntimeAnimatorController.AnimatorTransition { to = "Play", trigger = "Start" } } },
                new RuntimeAnimatorController.AnimatorState { name = "Play", duration = 1, next = "Done" },
                new RuntimeAnimatorController.AnimatorState { name = "Done", enterEvent = "OnAnimationEnd" } } };
            s.Main.AddComponent<ClearAnimationController>();
            var goal = s.Add("goal", "clear_target", Shape.Trigger);
            var ball = s.Add("ball", "check_target", Shape.Circle, true);
            s.Attach(EmptyStage);

            Engine.Trigger(goal, ball);
            // After two frames the judge has cleared and input is off, but the stage waits for the
            // animation.
            s.Frames(2);
            Assert.False(s.Cleared);
            Assert.True(input.IsInvalidMode);
            // 1.1 s covers Play's 1 s duration, so the end event has come: the stage clears and
            // input comes back.
            s.Seconds(1.1f);
            Assert.True(s.Cleared);
            Assert.False(input.IsInvalidMode);
            Assert.Empty(Engine.Exceptions);
        }

        // The reset button puts every body of the stage back (place, turn, speed, kinematic) and the stage uncleared;
        // the helper forgets its hit, so the stage clears again only on a new contact.
        [Fact]
        public void ResetPutsTheBodiesBackAndTheStageUncleared()
        {
            var s = new StageLayout();
            // The ball starts at (−2, 3) with a kinematic body. Attach records this state, and the
            // changes at 412–416 come after it.
            var ball = s.Add("ball", "check_target", Shape.Circle, true, null, -2, 3);
            var body = ball.GetComponent<Rigidbody2D>();
            body.isKinematic = true;
            var goal = s.Add("goal", "clear_target", Shape.Trigger, false, null, 2, -3);
            s.Attach(132);
            body.isKinematic = false;
            ball.transform.position = new Vector3(2, -3, 0);
            ball.transform.eulerAngles = new Vector3(0, 0, 90);
            body.velocity = new Vector2(3, -5);
            body.angularVelocity = 20;
            Engine.Trigger(ball, goal);
            s.Frames(1);
            Assert.True(s.Cleared);

            // Reset restores the state recorded at Attach: position (−2, 3), no turn, zero speeds
            // and a kinematic body.
            s.Reset();
            Assert.False(s.Cleared);
            Assert.Equal(new Vector3(-2, 3, 0), ball.transform.localPosition);
            Assert.Equal(0f, ball.transform.eulerAngles.z);
            Assert.Equal(Vector2.zero, body.velocity);
            Assert.Equal(0f, body.angularVelocity);
            Assert.True(body.isKinematic);
            // The ball still overlaps the goal, yet three frames bring no clear, because the
            // helper dropped its hit and no new enter event came.
            s.Frames(3);
            Assert.False(s.Cleared);

            // A separate followed by a trigger is a fresh contact, and that clears again.
            Engine.Separate(ball, goal);
            Engine.Trigger(ball, goal);
            s.Frames(1);
            Assert.True(s.Cleared);
            Assert.Empty(Engine.Exceptions);
        }

        // Reset goes back to the stage as its Start left it: the board Question117 frees stays free, the text Question24
        // moves down stays down.
        [Fact]
        public void ResetKeepsWhatTheStageSetUpInItsStart()
        {
            var s = new StageLayout();
            var board = s.Board();
            s.Add("target", "check_target", Shape.Box, false, board);
            s.Attach(117);
            // Reset puts the 40° turn back to 0 but keeps the body non-kinematic, as Question117
            // left it at start.
            board.transform.eulerAngles = new Vector3(0, 0, 40);
            s.Reset();
            Assert.False(board.GetComponent<Rigidbody2D>().isKinematic);
            Assert.Equal(0f, board.transform.eulerAngles.z);

            // The second stage needs a fresh engine state, built from the same data root.
            Engine.Reset(DataRoot);
            s = new StageLayout();
            // The text area starts at y 3. After one frame Question24 has moved it to 2.5, and
            // reset keeps 2.5 rather than going back to 3.
            s.TextArea.transform.localPosition = new Vector3(0, 3, 0);
            s.Add("goal", "clear_target", Shape.Trigger);
            s.Attach(24);
            s.Frames(1);
            Assert.Equal(2.5f, s.TextArea.transform.localPosition.y, 3);
            s.Reset();
            Assert.Equal(2.5f, s.TextArea.transform.localPosition.y, 3);
            Assert.Empty(Engine.Exceptions);
        }

        // question_families.tsv: every stage class, as ranges of its number.
        const string Stages = "2-9 11 14-40 44-85 89-99 101-118 130-401 434-645 650-652 654 658 660-663 666 670-671 673 675-676 678-680 682 684 " +
            "687 689 692 694 696-697 699-700 702 704 709 712 714-715 717 719 722 728-729 733 746 768 781-782 785 788-789 792-794 796 802 " +
            "808-811 815 817 825 827-828 831 833 840-842 847-848 895 898 900-901 904 914-916 921 929 958-959 961 964 966-981 985-986 " +
            "988-989 992 1001-1010 1012 1014-1015 1026 1030 1040 1043 1045 1047-1048 1056 1058 1061 1082 1087 1119 1137 1140 1143 1147 1155 1166";

        // Every stage class resolves the way QuestionManagerScript finds it and attaches to a stage root, uncleared.
        [Fact]
        public void EveryStageClassResolvesAndAttaches()
        {
            // The stage roots hang under an inactive layer, so each class is attached without its
            // root being active.
            var layer = new GameObject("QuestRoot");
            layer.SetActive(false);
            int count = 0;
            foreach (var range in Stages.Split(' '))
            {
                // A range like "14-40" gives ends {14, 40}; a single number like "11" gives {11},
                // so the first and last ends coincide and the loop runs once.
                var ends = range.Split('-').Select(int.Parse).ToArray();
                for (int uid = ends[0]; uid <= ends[ends.Length - 1]; uid++, count++)
                {
                    // The class is looked up by its assembly-qualified name in Assembly-CSharp. A
                    // null result or a class that does not derive from QuestionBase fails with the
                    // class name as message.
                    var type = Type.GetType("Question" + uid + ", Assembly-CSharp");
                    Assert.True(type != null && type.IsSubclassOf(typeof(QuestionBase)), "Question" + uid);
                    var main = new GameObject("Question" + uid) { tag = "quest_main" };
                    main.transform.SetParent(layer.transform, false);
                    var question = (QuestionBase)main.AddComponent(type);
                    // GetComponent<QuestionBase> must return the component just added, so the root
                    // has no other QuestionBase to confuse the lookup.
                    Assert.Same(question, main.GetComponent<QuestionBase>());
                    // A freshly attached stage must not report a clear.
                    Assert.False(question.CheckClear());
                }
            }
            // count grows once per stage number, in the for loop's step, so it is the sum of all
            // range lengths: "14-40" adds 27 and "11" adds 1.
            Assert.Equal(726, count);
        }
    }
}
