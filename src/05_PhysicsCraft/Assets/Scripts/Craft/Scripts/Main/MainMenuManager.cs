/*
 * Runs the main menu scene, which switches between a craft (my list) page and a ranking page with
 * animator triggers. Init chooses the first page from SceneStraideData and moves the state from
 * INIT to PAGE. PushCraft and PushRanking show the target page, block input and fire the
 * animation; CraftAnimaEnd or RankingAnimaEnd then hide the old page and restore input. The
 * current page is read back from the animator's layer-0 state rather than kept in a field, and
 * each page change also updates the header highlight and the ad layer's visibility. Static
 * accessors act on the instance stored in Awake and fall back to defaults when it is missing.
 */
using jp.co.lanvivia.physics.craft.define;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI.Extensions;

namespace jp.co.lanvivia.physics.craft 
{
    public class MainMenuManager : MonoBehaviour
    {
        /// <summary>  メニュー状態  </summary>
        private enum MENU_STATE
        {
            INIT,   // 初期化中
            PAGE,   // ページ
            SWIPE,  // スワイプ
        }
        /// <summary> ウィンドウを閉じるアニメの変数名 </summary>
        private const string TRIGGER_CLOSE = "Close";
        /// <summary> マイリストアニメの開始の変数名 </summary>
        private const string TRIGGER_CRAFT = "Craft";
        /// <summary> ランキングアニメの開始の変数名 </summary>
        private const string TRIGGER_RANKING = "Ranking";
        /// <summary> キャラクリマイリストページのアニメステート </summary>
        private const string ANIMA_STATE_CRAFT = "Base Layer.CraftList";
        /// <summary> ランキングページのアニメステート </summary>
        private const string ANIMA_STATE_RANKING = "Base Layer.Ranking";
        /// <summary>  インスタンス  </summary>
        private static MainMenuManager m_Instance;
        /// <summary>  メニュー状態  </summary>
        [SerializeField] private MENU_STATE m_State;
        /// <summary> キャンバス </summary>
        [SerializeField] private Canvas m_Canvase;
        /// <summary> マイリストのページ  </summary>
        [SerializeField] private MenuPageMylist m_PageCraft;
        /// <summary> ランキングページ  </summary>
        [SerializeField] private MenuPageBase m_PageRanking;
        /// <summary>  シーン移動中フラグ  </summary>
        private bool m_IsMoveScene;
        /// <summary>  自身のアニメーター  </summary>
        private Animator m_Animator;

        /// <summary>  シーンへ移動中か  </summary>
        public static bool IsMoveScene
        {
            // With no instance, the getter reports false and the setter is ignored.
            get { return (m_Instance == null) ? false : m_Instance.m_IsMoveScene; }
            set { if (m_Instance == null) { return; } m_Instance.m_IsMoveScene = value; }
        }

        void Awake()
        {
            // Stored first so the static accessors can reach this menu once Awake has run; the ad
            // layer initialized here is disposed in OnDisable.
            m_Instance = this;
            m_Animator = GetComponent<Animator>();

            MainMenuListAdLayer.Instance.Init();
        }

        void Start()
        {
            // Uses element 0 of m_DefaultBGM, so that list must hold at least one clip.
            SingletonScript<SoundManagerScript>.Instance.BGMPlay(SingletonScript<SoundManagerScript>.Instance.m_DefaultBGM[0]);
            Application.targetFrameRate = 60;

            FadeManager.StartFadeIn(true);
        }

        void Update()
        {
            switch (m_State) {
            case MENU_STATE.INIT:
                break;

            case MENU_STATE.PAGE:
                break;

            case MENU_STATE.SWIPE:
                break;
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Init()
        {
            // This guard makes Init take effect once: afterwards the state is PAGE or SWIPE, and
            // later calls return here.
            if (m_State != MENU_STATE.INIT) {
                return;
            }

            // Only CRAFT opens the craft page; any other NextMenuPage value, such as the RANKING
            // set by InitializeManager, opens ranking.
            if (SceneStraideData.NextMenuPage == MENU_PAGE.CRAFT)
            {
                // PushCraft leaves the ranking page hidden until CraftAnimaEnd, but here the
                // unused page is hidden at once.
                m_PageCraft.SetViewPage(true);
                m_PageRanking.SetViewPage(false);
                m_Animator.SetTrigger(TRIGGER_CRAFT);

                MainMenuHeader.SelectPage(MainMenuHeader.PAGE_INDEX.CRAFT);
            }
            else
            {
                m_PageCraft.SetViewPage(false);
                m_PageRanking.SetViewPage(true);
                m_Animator.SetTrigger(TRIGGER_RANKING);

                MainMenuHeader.SelectPage(MainMenuHeader.PAGE_INDEX.RANKING);
            }

            // The pending detail-dialog flag is consumed once: it is reset before the dialog
            // opens, and ads are hidden while the dialog shows.
            if (SceneStraideData.IsShowingDetailDialog)
            {
                SceneStraideData.IsShowingDetailDialog = false;
                DialogManager.StartDialogCraftDataDetail(0, false, null, null);
                
                MainMenuListAdLayer.Instance.SetAdVisibility(false);
            }

            // Clears the scene-move flag and enters PAGE, which also closes the INIT guard above.
            m_IsMoveScene = false;
            m_State = MENU_STATE.PAGE;
        }

        /// <summary>
        /// ページをスクロールさせるために、アニメーション停止を開始する
        /// </summary>
        public static void MoveStateSwipe()
        {
            if (m_Instance == null)
            {
                return;
            }

            // マイリスト一覧
            AnimatorStateInfo _anima = m_Instance.m_Animator.GetCurrentAnimatorStateInfo(0);
            // Scrolling is turned off only when layer 0 is in the craft list state, but
            // ReturnStatePage turns it back on whichever page was shown.
            if (_anima.fullPathHash == Animator.StringToHash(ANIMA_STATE_CRAFT))
            {
                // スクロールを無効にする
                m_Instance.m_PageCraft.SetScrollActive(false);
            }

            m_Instance.m_State = MENU_STATE.SWIPE;
        }

        /// <summary>
        /// アニメーション停止を解除する。
        /// </summary>
        public static void ReturnStatePage()
        {
            if (m_Instance == null)
            {
                return;
            }

            m_Instance.m_PageCraft.SetScrollActive(true);
            m_Instance.m_State = MENU_STATE.PAGE;
        }

        /// <summary>
        /// 「マイ・クリエーション」ボタン押下時の処理
        /// </summary>
        public void PushCraft()
        {
            SingletonScript<SoundManagerScript>.Instance.SEPlay(SoundManagerScript.SE.BUTTON);

            // Pressing while already on the craft list still plays the button sound but changes
            // nothing else.
            AnimatorStateInfo _anima = m_Animator.GetCurrentAnimatorStateInfo(0);
            if (_anima.fullPathHash == Animator.StringToHash(ANIMA_STATE_CRAFT))
            {
                return;
            }

            // Input stays off until CraftAnimaEnd turns it back on; the ranking page stays visible
            // during the animation and is hidden there.
            EventSystemMonitor.SetActive(false);

            m_PageCraft.SetViewPage(true);
            m_Animator.SetTrigger(TRIGGER_CRAFT);

            MainMenuHeader.SelectPage(MainMenuHeader.PAGE_INDEX.CRAFT);
            // Ads are hidden on the craft page; PushRanking shows them again.
            MainMenuListAdLayer.Instance.SetAdVisibility(false);
        }

        /// <summary>
        /// 「マイ・クリエーション」アニメーション終了時の処理
        /// </summary>
        public void CraftAnimaEnd()
        {
            m_PageRanking.SetViewPage(false);
            EventSystemMonitor.SetActive(true);
        }

        /// <summary>
        /// 「ランキング」ボタン押下時の処理
        /// </summary>
        public void PushRanking()
        {
            SingletonScript<SoundManagerScript>.Instance.SEPlay(SoundManagerScript.SE.BUTTON);

            AnimatorStateInfo _anima = m_Animator.GetCurrentAnimatorStateInfo(0);
            if (_anima.fullPathHash == Animator.StringToHash(ANIMA_STATE_RANKING))
            {
                return;
            }

            EventSystemMonitor.SetActive(false);

            m_PageRanking.SetViewPage(true);
            m_Animator.SetTrigger(TRIGGER_RANKING);

            MainMenuHeader.SelectPage(MainMenuHeader.PAGE_INDEX.RANKING);
            MainMenuListAdLayer.Instance.SetAdVisibility(true);
        }

        /// <summary>
        /// 「ランキング」アニメーション終了時の処理
        /// </summary>
        public void RankingAnimaEnd()
        {
            m_PageCraft.SetViewPage(false);
            EventSystemMonitor.SetActive(true);
        }

        /// <summary>
        /// キャンバスを取得する
        /// </summary>
        /// <returns></returns>
        public static Canvas GetCanvase()
        {
            if (m_Instance == null)
            {
                return null;
            }

            return m_Instance.m_Canvase;
        }

        /// <summary>
        /// 表示中のページインデックスを取得する
        /// </summary>
        /// <returns>ページインデックス(※サブページは取得できない)</returns>
        public static int GetNowPageIndex()
        {
            if (m_Instance == null)
            {
                // When no menu exists, 0 is returned, which is also the craft page index.
                return 0;
            }

            AnimatorStateInfo _anima = m_Instance.m_Animator.GetCurrentAnimatorStateInfo(0);

            // Only the ranking state maps to 1 (PAGE_INDEX.RANKING); the craft list state or any
            // other state gives 0. E.g. while the animator is still in the craft list state after
            // the Ranking trigger fires, the result is 0.
            int _pageIndex = 0;
            if (_anima.fullPathHash == Animator.StringToHash(ANIMA_STATE_RANKING))
            {
                _pageIndex = 1;
            }

            return _pageIndex;
        }

        /// <summary>
        /// 指定インデックスのページに変更する。
        /// </summary>
        /// <param name="_index">ページインデックス(※サブページは変更できない)</param>
        /// <returns>true:ページ変更, false:なにもしてない</returns>
        public static bool ChangePage(int _index)
        {
            if (m_Instance == null)
            {
                return false;
            }

            // No change is made when the requested index is already shown; because GetNowPageIndex
            // gives only 0 or 1, other indices never match here.
            if (MainMenuManager.GetNowPageIndex() == _index)
            {
                return false;
            }

            // Only CRAFT and RANKING have a case; these call the same handlers as the buttons, so
            // the sound, input blocking, animation and ad visibility all apply.
            switch(_index)
            {
                case (int)MainMenuHeader.PAGE_INDEX.CRAFT:
                    m_Instance.PushCraft();
                    break;

                case (int)MainMenuHeader.PAGE_INDEX.RANKING:
                    m_Instance.PushRanking();
                    break;
            }

            return true;
        }

        /// <summary>
        /// ウィンドウを閉じる
        /// </summary>
        public static void CloseMenu()
        {
            if (m_Instance == null)
            {
                return;
            }

            m_Instance.m_Animator.SetTrigger(TRIGGER_CLOSE);
        }

        void OnDisable()
        {
            // Disposes the ad layer set up in Awake, but only if its instance still exists.
            if (MainMenuListAdLayer.Instance != null)
            {
                MainMenuListAdLayer.Instance.Dispose();
            }
        }
    }
}
