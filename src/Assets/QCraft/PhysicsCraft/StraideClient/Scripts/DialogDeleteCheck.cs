/*
 * Asks the user to confirm deletion, showing the count in CraftDataManager's delete list, and
 * reports the choice through a callback the caller supplies.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace jp.co.lanvivia.physics.craft
{
    public class DialogDeleteCheck : DialogBase
    {
        [SerializeField]
        Text m_DeleteCountText = default;

        Action<bool> m_OnPressButtonProcess = null;

        protected override void Init()
        {
            base.Init();
            m_DeleteCountText.text = "現在" + CraftDataManager.CountDeleteList() + "個の問題が選択されています。";
        }

        /// <summary>
        /// Both buttons call the callback before closing, with true for delete and false for
        /// cancel, so SetOnPressButtonProcess must be called before either button is pressed.
        /// </summary>
        public void OnPressDelete()
        {
            m_OnPressButtonProcess(true);
            CloseDialog();
        }

        public void OnPressCancel()
        {
            m_OnPressButtonProcess(false);
            CloseDialog();
        }

        public void SetOnPressButtonProcess(Action<bool> _process)
        {
            m_OnPressButtonProcess = _process;
        }
    }
}
