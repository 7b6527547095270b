/*
 * After waiting on the base half-second coroutine, passes the message to SNSManager.PostLine and
 * then calls onFinished to close the connecting dialog.
 */
using System;
using System.Collections;
using UnityEngine;

using jp.co.zenvelia.share;

namespace jp.co.lanvivia.physics.craft
{
    /// <summary>
    ///  LINEにポストするSNS共有ボタンのビヘイビア
    /// </summary>
    public class SNSPostLineButtonListener : SNSPostButtonListener
    {
        protected override IEnumerator PostImpl(string message, Action onFinished)
        {
            yield return StartCoroutine(
               base.PostImpl(message, onFinished));
            SNSManager.PostLine(message);
            onFinished();
        }
    }
}
