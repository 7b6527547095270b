using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>A tap on an open stage opens its questions.</summary>
    public class StageSelectTest : GameTest
    {
        [Fact]
        public void A_stage_tap_opens_question_select_on_that_stage()
        {
            SavedProgress(10);      // stage 2 opens after 10 clears in stage 1
            StartToTitle();

            // Stage index 1 is the second stage, which the saved clears have opened.
            OpenStage(1);

            Assert.Equal(1, GameData.PlayStageIndex);
            Assert.Equal("Stage 2", GameData.CurrentStage.stage.displayedStageName);
            var button = QuestionButton(1, 0);
            Assert.NotNull(button);
            // The first question button of stage 2 shows the number 61.
            Assert.Equal("61", button.transform.parent.Find("QuestionNo").GetComponent<UnityEngine.UI.Text>().text);
            Assert.Empty(Engine.Exceptions);
        }
    }
}
