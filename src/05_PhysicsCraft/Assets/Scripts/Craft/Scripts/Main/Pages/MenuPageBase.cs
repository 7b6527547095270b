using UnityEngine;

namespace jp.co.lanvivia.physics.craft
{
    public class MenuPageBase : MonoBehaviour
    {
        /// <summary>  ページ親  </summary>
        protected GameObject m_PageParant;
        /// <summary>  初期化終わったか  </summary>
        protected bool m_IsInitView;

        void Awake()
        {
            AwakeProcess();
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        protected virtual void AwakeProcess()
        {
        }

        /// <summary>
        /// ページの表示設定
        /// </summary>
        /// <param name="_flag">true:表示, false:非表示</param>
        public virtual void SetViewPage(bool _flag)
        {
            if (m_PageParant)
            {
                m_PageParant.SetActive(_flag);
            }
        }
    }
}
