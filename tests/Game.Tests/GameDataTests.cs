/*
 * Tests GameData's unlock and save rules against the shipped stage composition, which is loaded
 * from its asset bundle and handed to StageCompositionManager. Before each test the constructor
 * resets the GameData statics these tests touch and loads this data root's saved progress. One
 * test covers the tutorial question, one the clear counts that open the latter half and the next
 * stage, and one a save and load across Engine.Reset.
 */
using System;
using System.IO;
using jp.co.lanvivia.physics.data;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>GameData's unlock rules on the shipped stage composition, and its save and load through PlayerPrefs.</summary>
    public class GameDataTests : EngineTest
    {
        readonly StageComposition m_Composition;

        /// <summary>
        /// Test parallelization is disabled for the assembly, so these statics are shared only with
        /// earlier tests and must be reset here.
        /// </summary>
        public GameDataTests()
        {
            // This reads the bundle from the test output, not the per-test asset server copy.
            var file = Path.Combine(AppContext.BaseDirectory, "AssetServer", "files", "stagecomposition", "general.stagecomposition");
            m_Composition = AssetBundle.LoadFromFile(file).LoadAsset<StageComposition>("General");
            StageCompositionManager.Instance.compositionData = m_Composition;
            GameData.IsTutorial = false;
            GameData.TutorialClear = false;
            GameData.NewQuestionAppear = 0;
            GameData.NewAppearPageList.Clear();
            GameData.Load();
        }

        [Fact]
        public void The_tutorial_question_opens_the_first_half_of_the_first_stage()
        {
            // The first start: the tutorial, its one question open.
            GameData.IsTutorial = true;
            // In tutorial mode this call alone leaves question 1 closed.
            GameData.FlagOn(0, 0, -1, false, true);
            Assert.False(GameData.CheckFlag(0, 1));

            // The fourth argument true is the clearing form, as the save test confirms through
            // CheckFlag(0, 0, true).
            GameData.FlagOn(0, 0, 0, true, true);

            Assert.False(GameData.IsTutorial);
            Assert.True(GameData.TutorialClear);
            Assert.Equal(2, GameData.NewQuestionAppear);    // announced on the question select, whose tap unlocks the scroll
            // Indices HALF_QUESTION_NUM - 1 and HALF_QUESTION_NUM are the last of the first half
            // and the first of the latter half.
            Assert.True(GameData.CheckFlag(0, GameData.HALF_QUESTION_NUM - 1));
            Assert.False(GameData.CheckFlag(0, GameData.HALF_QUESTION_NUM));
            Assert.True(GameData.CheckFlag(26, 0));         // and the collabo event's page (stage 27)
        }

        [Fact]
        public void Clearing_questions_opens_the_latter_half_and_the_next_stage_at_their_counts()
        {
            UnlockStageCondition cond = m_Composition.stageList[0].unlockCondition;
            StageInformation next = cond.nextStages[0];
            // The first half is opened without clears, so only the loop's clears count toward the
            // thresholds.
            for (int q = 0; q < GameData.HALF_QUESTION_NUM; q++) GameData.FlagOn(0, q);

            // The loop runs to the larger threshold so both changes are crossed. With thresholds 3
            // and 5, the last question would open at 3 and the next stage at 5.
            for (int cleared = 1; cleared <= Math.Max(cond.nextOpenQCount, cond.nextOpenStageCount); cleared++)
            {
                GameData.FlagOn(0, cleared - 1, 0, true, false);
                Assert.Equal(cleared >= cond.nextOpenQCount, GameData.CheckFlag(0, GameData.QUESTION_NUM - 1));
                Assert.Equal(cleared >= cond.nextOpenStageCount, GameData.CheckUnlockQuestion(next.displayedStageName));
            }
            // stageUID counts from 1, so the next stage's page index is stageUID - 1.
            Assert.Equal(new[] { next.stageUID - 1 }, GameData.NewAppearPageList);
            Assert.True(GameData.CheckFlag(next.stageUID - 1, GameData.HALF_QUESTION_NUM - 1));
            Assert.False(GameData.CheckFlag(next.stageUID - 1, GameData.HALF_QUESTION_NUM));
        }

        [Fact]
        public void Progress_survives_save_and_load_through_PlayerPrefs()
        {
            GameData.FlagOn(0, 0, 0, true, false);
            GameData.FlagOn(1, 3);
            // Counts of 3, 2 and 4 are saved and 2 is loaded, the lowest of them.
            GameData.SaveClearCnt(0, 3);
            GameData.SaveClearCnt(0, 2);
            GameData.SaveClearCnt(0, 4);
            GameData.HintWatch(5);
            GameData.Save();
            GameData.Flush();

            // The same data root is kept, so only what Save and Flush wrote comes back.
            Engine.Reset(DataRoot);     // a new process: PlayerPrefs come back from the file
            GameData.Load();

            Assert.True(GameData.CheckFlag(0, 0, true));
            Assert.True(GameData.CheckFlag(1, 3));
            // Question 3 of page 1 was opened but never cleared.
            Assert.False(GameData.CheckFlag(1, 3, true));
            Assert.False(GameData.CheckFlag(1, 4));
            Assert.Equal(2, GameData.GetClearCnt(0));
            Assert.True(GameData.CheckHintWatchFlag(5));
            Assert.False(GameData.CheckHintWatchFlag(4));
        }
    }
}
