/*
 * Shows and hides the share-button layer by driving an Animator bool, and reports the end of a
 * close through the callback given to Open. Instance instantiates the prefab from Resources when
 * no copy exists, and Awake makes each new copy the instance. The Animator lives on the listener's
 * object, and its end-of-animation event comes back through OnAllAnimationFinished, which uses
 * m_IsOpen to tell an opening finish from a closing one. OnDestroy clears the static reference
 * only when it points at the copy being destroyed.
 */
using System;
using UnityEngine;

namespace jp.co.lanvivia.physics.craft
{
    /// <summary>
    /// SNS投稿レイヤー(共有ボタンを並べた画面)
    /// 開閉はアニメーションで行い、アニメーションのイベントはanimationListenerが受け取る
    /// </summary>
    public class SNSPostLayer : MonoBehaviour
    {
        const string PREFAB_PATH = "Prefab/SNSPostLayer";
        const string OPEN_KEY = "isOpen";

        static SNSPostLayer instance;

        public static SNSPostLayer Instance
        {
            get
            {
                if (instance == null)
                {
                    var obj = Instantiate(Resources.Load(PREFAB_PATH)) as GameObject;
                    instance = obj.GetComponent<SNSPostLayer>();
                }
                return instance;
            }
        }

        /// <summary>
        /// 開閉アニメーションのイベントを受け取る(Animatorと同じオブジェクト)
        /// </summary>
        public SNSPostLayerAnimationListener animationListener;

        Animator m_Animator;
        Action m_OnClosed;
        bool m_IsOpen = false;

        void Awake()
        {
            instance = this;
            m_Animator = animationListener.GetComponent<Animator>();
            animationListener.onAllAnimationFinished += OnAllAnimationFinished;
            // Starts hidden; Open re-activates this object before it sets the Animator bool.
            animationListener.gameObject.SetActive(false);
        }

        void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }

        /// <summary>
        /// 開く。閉じ終わったらonClosedを呼ぶ
        /// </summary>
        public void Open(Action onClosed = null)
        {
            m_OnClosed = onClosed;
            m_IsOpen = true;
            animationListener.gameObject.SetActive(true);
            m_Animator.SetBool(OPEN_KEY, true);
        }

        /// <summary>
        /// 閉じるボタン
        /// </summary>
        public void OnPressClose()
        {
            m_IsOpen = false;
            m_Animator.SetBool(OPEN_KEY, false);
        }

        void OnAllAnimationFinished()
        {
            // 開くアニメーションの終了時は何もしない
            if (m_IsOpen)
            {
                return;
            }

            animationListener.gameObject.SetActive(false);

            // The field is cleared before the call, so a callback that calls Open again keeps the
            // new callback it passes.
            var onClosed = m_OnClosed;
            m_OnClosed = null;
            if (onClosed != null)
            {
                onClosed();
            }
        }
    }
}
