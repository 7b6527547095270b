/*
 * Lets the user pick a difficulty and send it as a review for the craft in
 * SceneStraideData.SelectCraftDataInfo, updating the label, description and star level as the
 * choice changes. Closing runs an optional caller action.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace jp.co.lanvivia.physics.craft
{
    public class DialogDifficultyVote : DialogBase
    {
        [SerializeField]
        Text m_CurrentDifficultyText = default;

        [SerializeField]
        Text m_CurrentDiscriptionText = default;

        [SerializeField]
        Button m_VoteButton = default;

        [SerializeField]
        StarGauge m_StarGauge = default;

        /// <summary>
        /// Label and description for each difficulty index; OnVoteChange indexes both directly, so
        /// every value it receives must fall within these arrays (six entries by default).
        /// </summary>
        [SerializeField]
        string[] m_DifficultyStrings = new string[6];

        [SerializeField, Multiline]
        string[] m_DiscriptionStrings = new string[6];

        int m_CurrentDifficulty = 0;

        Action m_CloseAfterProcess = null;

        protected override void Init()
        {
            base.Init();

            // Starts at 0, which leaves the vote button disabled until a difficulty is chosen.
            OnVoteChange(0);
        }

        /// <summary>
        /// The gauge level is twice the difficulty, e.g. difficulty 3 shows level 6; voting is
        /// enabled only for values above 0.
        /// </summary>
        public void OnVoteChange(int _difficulty)
        {
            m_CurrentDifficulty = _difficulty;
            m_StarGauge.SetLevel(_difficulty * 2);
            m_CurrentDifficultyText.text = m_DifficultyStrings[_difficulty];
            m_CurrentDiscriptionText.text = m_DiscriptionStrings[_difficulty];
            m_VoteButton.interactable = m_CurrentDifficulty > 0;
        }

        /// <summary>
        /// Closes whether or not the send succeeds, but records the vote locally with SetStarFlag
        /// only on success.
        /// </summary>
        public void OnPressVote()
        {
            CraftConnectManager.Instance.SendReview(SceneStraideData.SelectCraftDataInfo.CraftID, m_CurrentDifficulty, f =>
            {
                if (f)
                {
                    SceneStraideData.SelectCraftDataInfo.SetStarFlag(m_CurrentDifficulty);
                }
                CloseDialog();
            });
        }

        public void OnPressCancel()
        {
            CloseDialog();
        }

        public void SetCloseAfterProcess(Action _process)
        {
            m_CloseAfterProcess = _process;
        }

        protected override void ClosedProcess()
        {
            base.ClosedProcess();

            if (m_CloseAfterProcess != null)
            {
                m_CloseAfterProcess();
            }
        }
    }
}
