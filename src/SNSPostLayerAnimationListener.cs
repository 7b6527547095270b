/*
 * Forwards three layer animation events to assignable Action fields through parameterless private
 * methods, which Unity animation events call by name.
 */
using UnityEngine;

namespace jp.co.lanvivia.physics.craft
{
    /// <summary>
    /// SNS投稿表示用レイヤーアニメーションのイベントを受け取るためのクラス
    /// </summary>
    public class SNSPostLayerAnimationListener : MonoBehaviour
    {
        /// <summary>
        /// Each callback starts as an empty lambda, so an event fired before assignment does
        /// nothing instead of throwing.
        /// </summary>
        public System.Action onAnimationStart = () => { };
        public System.Action onAnimationFinished = () => { };
        public System.Action onAllAnimationFinished = () => { };

        void InvokeOnStartAnimation()
        {
            onAnimationStart();
        }

        void InvokeOnFinishedAnimation()
        {
            onAnimationFinished();
        }

        void InvokeOnAllAnimationFinished()
        {
            onAllAnimationFinished();
        }
    }
}
