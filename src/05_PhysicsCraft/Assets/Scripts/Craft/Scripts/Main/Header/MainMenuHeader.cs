/*
 * Drives the main menu header through its Animator: the header opens on Start, can be closed
 * through a static call, and highlights the button for the current page. Other code reaches it
 * through static methods that use the instance stored in Awake, and those methods do nothing when
 * no header exists. PushQ leaves the craft section with the same fade, manager removal and load of
 * 01_Q_Main that a failed login uses in InitializeManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace jp.co.lanvivia.physics.craft
{
    public class MainMenuHeader : MonoBehaviour
    {
        /// <summary>  ページのボタン情報  </summary>
        [SerializeField] private Button[] m_ButtonList;
        /// <summary>  自身のインスタンス  </summary>
        private static MainMenuHeader m_Instance;
        /// <summary>  自身のアニメーター  </summary>
        private Animator m_Animator;

        /// <summary>
        /// ページインデックス
        /// </summary>
        public enum PAGE_INDEX : int
        {
            CRAFT,
            RANKING,
            HELP,
            OPTION,
            INFO,
        }

        private void Awake()
        {
            m_Instance = this;
            m_Animator = GetComponent<Animator>();
        }

        private void Start()
        {
            m_Instance.m_Animator.SetTrigger("Open");   // ヘッダーを開く
        }

        /// <summary>
        /// ページ更新
        /// </summary>
        /// <param name="_index"></param>
        public static void SelectPage(PAGE_INDEX _index)
        {
            if (m_Instance == null)
            {
                return;
            }

            // Button order in m_ButtonList must match PAGE_INDEX, and every button needs an
            // Animator; e.g. RANKING (1) sets IsSelect true on element 1 and false on all the
            // others.
            for (int i = 0; i < m_Instance.m_ButtonList.Length; ++i)
            {
                Animator _anima = m_Instance.m_ButtonList[i].GetComponent<Animator>();
                _anima.SetBool("IsSelect", (i == (int)_index) ? true : false);
            }
        }

        /// <summary>
        /// Qボタン押下
        /// </summary>
        public void PushQ()
        {
            SingletonScript<SoundManagerScript>.Instance.SEPlay(SoundManagerScript.SE.BUTTON);

            FadeManager.StartFadeOut(() =>
            {
                CraftUtility.RemoveCraftManagers();

                SceneManager.LoadScene("01_Q_Main");
            });
        }

        /// <summary>
        /// ヘッダを閉じる
        /// </summary>
        public static void CloseHeader()
        {
            if (m_Instance == null)
            {
                return;
            }
            m_Instance.m_Animator.SetTrigger("Close");   // ヘッダーを閉じる
        }
    }
}
