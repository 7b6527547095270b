/*
 * Plays questions from the question select. The first test plays question 0 (Question21) under the
 * quest root. A drag becomes a single drawn body made of circle colliders, reset removes it, and
 * exit returns to the select with the root emptied. The second test opens events and flags every
 * question on the pages it visits. It then walks six stages and every question of each, checking
 * the class against the composition's questionUID and that no exception occurs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>A question is played: it loads with its class, a drawn line becomes a body, reset, exit.</summary>
    public class PlayQuestionTest : GameTest
    {
        [Fact]
        public void A_drawn_line_becomes_a_body_that_reset_removes_and_exit_leaves()
        {
            StartToTitle();
            OpenStage(0);
            // The first question of stage 0 is number 21, hence Question21.
            PlayQuestion(0);

            var questions = SingletonScript<QuestionManagerScript>.Instance;
            Assert.IsType<Question21>(questions.MainQuest);
            Assert.Equal(questions.m_QuestRoot, questions.MainQuest.transform.parent);
            Assert.Equal(0, GameData.PlayMenuItemIdx);

            Engine.Drag(new Vector2(300, 200), new Vector2(600, 200));
            // Fourteen frames let the drag be turned into the drawn body before it is looked up.
            Engine.Frames(14);
            var line = GameObject.FindGameObjectsWithTag("draw_root").Single();
            Assert.Equal("DRAW_ROOT", line.name);
            var body = line.GetComponent<Rigidbody2D>();
            Assert.NotNull(body);
            Assert.True(line.transform.childCount > 5);
            // The body's mass equals its number of circles, so each circle adds one unit.
            Assert.Equal(line.transform.childCount, body.mass);
            foreach (Transform circle in line.transform)
            {
                Assert.NotNull(circle.GetComponent<CircleCollider2D>());
                Assert.Equal(LayerMask.NameToLayer("QuestionLayer"), circle.gameObject.layer);
            }
            var draw = SingletonScript<PhysicsDrawManagerScript>.Instance;
            Assert.Equal(1, draw.DrawCnt);

            Press("GAME_RESET");
            // Reset removes the drawn line and zeroes the draw count but stays in the GAME layer.
            Assert.Empty(GameObject.FindGameObjectsWithTag("draw_root"));
            Assert.Equal(0, draw.DrawCnt);
            Assert.Equal("GAME", Scenes.ActiveLayer());

            Press("GAME_EXIT");
            Assert.True(Engine.RunUntil(() => Scenes.ActiveLayer() == "QUESTION_SELECT"));
            // Two more frames let the question object go before MainQuest and the root's children
            // are checked.
            Engine.Frames(2);
            Assert.Null(questions.MainQuest);
            Assert.Equal(0, questions.m_QuestRoot.childCount);
            Assert.NotNull(QuestionButton(0, 0));
            Assert.Empty(Engine.Exceptions);
        }

        // Every question of the shipped composition starts from the question select: its class on its prefab, which
        // holds the objects the class looks up in its Start. (The event stages' events run here without their page,
        // whose button would otherwise stand in the first question's place.)
        [Fact]
        public void Every_shipped_question_starts_on_its_prefab()
        {
            // Adds events for labels 27, 30, 31 and 35 whose start lies in the past and whose end
            // lies far ahead, so those event stages count as running.
            foreach (int label in new[] { 27, 30, 31, 35 })
                GameServer.AddEvent("{\"id\": " + label + ", \"stage_label_id\": " + label + ", \"name\": \"\", \"serial_menu_index\": -1, \"show_time\": \"2000-01-01 00:00:00\", "
                    + "\"start_time\": \"2000-01-01 00:00:00\", \"end_time\": \"2099-12-31 23:59:59\", \"hide_time\": \"2099-12-31 23:59:59\"}");
            // Flags every question of these pages so that every question in the walk is open.
            foreach (int page in new[] { 0, 1, 26, 29, 30, 34 })
                for (int i = 0; i < GameData.QUESTION_NUM; i++) GameData.FlagOn(page, i);
            SavedProgress(1);
            StartToTitle();
            OpenStage(0);
            for (int stage = 0; stage < 6; stage++)
            {
                // Each later stage is reached by scrolling one page up from the one before.
                if (stage > 0) ScrollOnePageUpTo(stage);
                for (int i = 0; i < GameData.QUESTION_NUM; i++)
                {
                    var question = PlayQuestion(i);
                    Engine.Frames(2);
                    // The expected class name is "Question" plus the questionUID that the
                    // composition lists at that place.
                    Assert.Equal("Question" + GameData.Composition.stageList[stage].stage.questions[i].questionUID, question.GetType().Name);
                    // The message names the question and lists the exceptions, so a failure points
                    // at the stage that threw.
                    Assert.True(Engine.Exceptions.Count == 0, question.GetType().Name + ": " + string.Join("\n", Engine.Exceptions));
                    Press("GAME_EXIT");
                    // The loop waits for input to come back, or the next PlayQuestion could be
                    // ignored.
                    Assert.True(Engine.RunUntil(() => Scenes.ActiveLayer() == "QUESTION_SELECT" && !InputManagerScript.Instance.IsInvalidMode));
                }
            }
        }
    }
}
