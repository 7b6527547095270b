using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>A question cleared: the result, the clear saved, the next questions open on the way back.</summary>
    public class ClearTest : GameTest
    {
        [Fact]
        public void The_tenth_clear_is_saved_and_opens_the_second_half_and_the_next_stage()
        {
            SavedProgress(9);
            StartToTitle();
            OpenStage(0);
            var question = PlayQuestion(9);
            Assert.IsType<Question30>(question);

            SolveQuestion30();
            // One frame lets the clear be checked and the result sprite set before the asserts
            // read them.
            Engine.Frames(1);

            Assert.True(question.CheckClear());
            Assert.True(GameObject.Find("Result").activeSelf);
            Assert.Equal("game_youdidit_s.png", GameObject.Find("Result").GetComponent<SpriteRenderer>().sprite.name);   // one line
            Assert.True(Engine.RunUntil(() => GameObject.Find("ResultDialog") != null));
            Assert.True(GameData.CheckFlag(0, 9, true));
            // Index 10 is the first question of the second half, which the tenth clear opens.
            Assert.True(GameData.CheckFlag(0, 10));
            Assert.Equal(1, GameData.NewQuestionAppear);                     // a new half on this page
            Assert.Equal(new[] { 1 }, GameData.NewAppearPageList);             // and a new page: stage 2

            // Saved on the device.
            GameData.Load();
            Assert.True(GameData.CheckFlag(0, 9, true));
            Assert.Equal(1, GameData.GetClearCnt(29));
            Assert.True(GameData.CheckUnlockQuestion("Stage 2"));

            Press("RESULT_CLOSE");
            Engine.Frames(2);
            Assert.Null(GameObject.Find("ResultDialog"));
            Engine.Tap(new Vector2(480, 320));                                  // a tap anywhere goes back
            Assert.True(Engine.RunUntil(() => Scenes.ActiveLayer() == "QUESTION_SELECT" && !InputManagerScript.Instance.IsInvalidMode));

            // The page shows the news over the items; the second half is playable (its curtain lifts after the news).
            var news = PageInView().GetComponentsInChildren<Transform>().Single(t => t.name == "NewQuestionAppear");
            // The page stays locked for scrolling until the news is tapped.
            Assert.True(GameData.IsScrollLock);
            Click(news);
            Assert.True(Engine.RunUntil(() => PageInView().GetComponentsInChildren<Transform>().All(t => t.name != "LatterTextBG") && !InputManagerScript.Instance.IsInvalidMode));
            Assert.False(GameData.IsScrollLock);
            Assert.Equal(0, GameData.NewQuestionAppear);
            Assert.Equal(10, PageInView().GetComponentsInChildren<QuestionClearItemScript>().Length);
            Assert.IsType<Question31>(PlayQuestion(10));
            Engine.Frames(2);
            Assert.Empty(Engine.Exceptions);
        }
    }
}
