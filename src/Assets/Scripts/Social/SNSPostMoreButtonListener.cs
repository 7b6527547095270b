/*
 * After the base half-second delay, shares the message with the selector's image path through
 * DataShareManager, then calls onFinished to close the dialog.
 */
using System;
using System.Collections;
using UnityEngine;

using jp.co.zenvelia.share;

namespace jp.co.lanvivia.physics.craft
{
    /// <summary>
    ///  写真付きでポストするSNS共有ボタンのビヘイビア
    /// </summary>
    public class SNSPostMoreButtonListener : SNSPostButtonListener
    {
        protected override IEnumerator PostImpl(string message, Action onFinished)
        {
            yield return StartCoroutine(
               base.PostImpl(message, onFinished));
            // The path is passed without the file-existence check that GetImage makes.
            DataShareManager.Instance.SharePictureFile(message, imageSelector.GetImagePath());
            onFinished();
        }
    }
}
