using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The game started as the host starts it (asset server, scene 00_Q_Initialize, first run: the migration dialog
    /// closed), with the taps a player makes: TextMesh buttons through InputManagerScript, uGUI buttons clicked.
    /// </summary>
    public abstract class PlayTest : EngineTest
    {
        readonly AssetServer m_Assets;

        protected PlayTest()
        {
            m_Assets = AssetServer.Start(Path.Combine(AppContext.BaseDirectory, "AssetServer", "files"));
            jp.co.zenvelia.resman.net.DownloadQueue.BaseUrl = m_Assets.BaseUrl;
            HintMovieManagerScript.BaseUrl = m_Assets.BaseUrl + "/static/movie/hint/";

            // What an earlier test in this process left in the game's static state.
            typeof(AssetBundleLoaderLayerScript).GetField("isInitialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            typeof(SavedataTransferCaution).GetField("ms_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            GameData.GameInitialize = false;
            GameData.IsTutorial = GameData.TutorialClear = GameData.IsScrollLock = false;
            GameData.PlayStageIndex = GameData.NewQuestionAppear = 0;
            GameData.NewAppearPage = -1;
            GameData.NewAppearPageList.Clear();
            GameData.GameAssetCacheList = new CacheListScript();
            GameData.Load();
        }

        public override void Dispose()
        {
            base.Dispose();
            m_Assets.Dispose();
        }

        protected AssetServer Assets { get { return m_Assets; } }

        /// <summary>A save on this device: the first half of stage 1 open, its first questions cleared.</summary>
        protected static void SavedProgress(int clearedInStage1)
        {
            for (int i = 0; i < GameData.HALF_QUESTION_NUM; i++) GameData.FlagOn(0, i);
            for (int i = 0; i < clearedInStage1; i++) GameData.FlagOn(0, i, -1, true, false);
            GameData.Save();
            GameData.Flush();
        }

        /// <summary>Starts the game and taps through the first-run dialog to the title.</summary>
        protected void StartToTitle()
        {
            Scenes.Register();
            SceneManager.LoadScene("00_Q_Initialize");
            Assert.True(Engine.RunUntil(() => Active("INIT_MIGRATION_DIALOG_CLOSE") != null, 5000));
            Press("INIT_MIGRATION_DIALOG_CLOSE");
            Assert.True(Engine.RunUntil(() => Layer == LayerManagerScript.MainLayer.TITLE));
        }

        /// <summary>From the title to the stage select, its list made.</summary>
        protected static void ToStageSelect()
        {
            Press("TITLE_START");
            Assert.True(Engine.RunUntil(() => Layer == LayerManagerScript.MainLayer.STAGE_SELECT && Active("StageGroup_0") != null && !InputManager.IsInvalidMode));
        }

        /// <summary>From the title (or the stage select) to the question select of a stage.</summary>
        protected static void OpenStage(int stageIndex)
        {
            if (Layer == LayerManagerScript.MainLayer.TITLE) ToStageSelect();
            Click(Active("StageGroup_" + stageIndex));
            Engine.Frames(2);
            Assert.True(Engine.RunUntil(() => Layer == LayerManagerScript.MainLayer.QUESTION_SELECT && !InputManager.IsInvalidMode));
        }

        /// <summary>
        /// Picks a question of the page in view (its button's "page,question"). The question's prefab is a blank:
        /// layout puts in its objects before the question starts, as its prefab would hold them.
        /// </summary>
        protected static QuestionBase PlayQuestion(int questionIndex, System.Action<GameObject> layout = null)
        {
            var questions = SingletonScript<QuestionManagerScript>.Instance;
            Click(QuestionButton(GameData.PlayStageIndex, questionIndex));
            Assert.True(Engine.RunUntil(() => questions.MainQuest != null));
            layout?.Invoke(questions.MainQuest.gameObject);
            Assert.True(Engine.RunUntil(() => Layer == LayerManagerScript.MainLayer.GAME && !InputManager.IsInvalidMode));
            return questions.MainQuest;
        }

        /// <summary>The question select page in the middle of the view.</summary>
        protected static RectTransform Page() { return UnityEngine.Object.FindObjectOfType<InfiniteScroll>().CenterItem; }

        protected static CustomParamButtonScript QuestionButton(int page, int questionIndex)
        {
            return UnityEngine.Object.FindObjectsOfType<CustomParamButtonScript>().FirstOrDefault(b => b.ButtonArgs == page + "," + questionIndex);
        }

        protected static LayerManagerScript.MainLayer Layer
        {
            get { var m = UnityEngine.Object.FindObjectOfType<LayerManagerScript>(); return m != null ? m.ActiveLayer : LayerManagerScript.MainLayer.UNKNOWN; }
        }

        protected static InputManagerScript InputManager { get { return UnityEngine.Object.FindObjectOfType<InputManagerScript>(); } }

        protected static GameObject Active(string name)
        {
            return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name);
        }

        /// <summary>Taps a TextMesh button where it is on screen (InputManagerScript hit-tests it) and lets it act.</summary>
        protected static void Press(string name)
        {
            var button = Active(name);
            Assert.NotNull(button);
            Engine.Tap(Camera.main.WorldToScreenPoint(button.GetComponent<Collider2D>().bounds.center));
            Engine.Frames(3);
        }

        /// <summary>
        /// Clicks a uGUI button as the event system does, once it takes input again (InputManagerScript turns it off
        /// while the screen loads): pointer down (the scroll view around the button may begin a drag), click.
        /// </summary>
        protected static void Click(Component button) { Click(button.gameObject); }

        protected static void Click(GameObject button)
        {
            Assert.NotNull(button);
            Assert.True(Engine.RunUntil(() => EventSystem.current != null));
            button.GetComponentInParent<IInitializePotentialDragHandler>()?.OnInitializePotentialDrag(new PointerEventData(null));
            button.GetComponent<IPointerClickHandler>().OnPointerClick(new PointerEventData(null));
        }
    }
}
