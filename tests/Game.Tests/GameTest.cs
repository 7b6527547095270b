using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using jp.co.zenvelia.resman.util;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Starts the game as the host does (the asset server, the host's scenes, "00_Q_Initialize") on a device (a data
    /// root) and works its screens with a player's taps, as the host's "press" does. The asset server serves a copy of
    /// the shipped files, which a test may change as a new release would. The game's static state from an earlier start
    /// in this process is put back as a fresh start of the app has it. The game's log is collected in Log.
    /// </summary>
    public abstract class GameTest : EngineTest
    {
        /// <summary>
        /// Only a first start shows the migration dialog, so finding its close button marks a first
        /// run.
        /// </summary>
        protected const string MigrationDialogClose = "INIT_MIGRATION_DIALOG_CLOSE";

        protected readonly string Cdn;
        protected readonly AssetServer Assets;
        protected readonly List<string> Log = new List<string>();

        protected GameTest()
        {
            // Each test serves its own copy of the shipped files, so Serve and SetInList never
            // touch the shipped files or another test's.
            Cdn = Path.Combine(DataRoot, "cdn");
            var shipped = Path.Combine(AppContext.BaseDirectory, "AssetServer", "files");
            foreach (var f in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
            {
                var to = Path.Combine(Cdn, Path.GetRelativePath(shipped, f));
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(f, to);
            }
            Assets = AssetServer.Start(Cdn);
            // The downloads and the hint movies both go to this test's server.
            jp.co.zenvelia.resman.net.DownloadQueue.BaseUrl = Assets.BaseUrl;
            HintMovieManagerScript.BaseUrl = Assets.BaseUrl + "/static/movie/hint/";
            // Restored to the console in Dispose, so a later test never writes into this test's
            // list.
            UnityEngine.Debug.Output = Log.Add;
            // These recorders are static. Clearing them means a test asserts only on its own
            // posts, feedback, URLs and purchases.
            SNSManager.Posts.Clear();
            SNSManager.Feedbacks.Clear();
            Application.OpenedURLs.Clear();
            PurchaseManager.Requests.Clear();
            FreshProcess();     // a test's own saved progress starts from this device's (empty) data, not an earlier test's
        }

        public override void Dispose()
        {
            // FreshProcess runs before the server is stopped and the data root is deleted, because
            // its Load still reads this device's data.
            FreshProcess();     // and leaves none of its own to the next test
            UnityEngine.Debug.Output = Console.WriteLine;
            Assets.Dispose();
            base.Dispose();
        }

        // ---- Starts of the app

        /// <summary>Starts the app on the device (data root) and runs no further: the process's state is gone, the data root stays.</summary>
        protected void Launch(string dataRoot = null)
        {
            // Reset must come before FreshProcess: the GameData.Load at its end reads the
            // PlayerPrefs of the data root that Reset just set.
            Engine.Reset(dataRoot ?? DataRoot);
            FreshProcess();
            Scenes.Register();
            SceneManager.LoadScene("00_Q_Initialize");
            // One frame lets the initialize scene start its scripts.
            Engine.Frames(1);
        }

        /// <summary>The first start of an install: the player declines the save-data migration offer.</summary>
        protected void StartToTitle()
        {
            Launch();
            // Only a first start shows the offer, so a start that does not show it fails here.
            Assert.True(Engine.RunUntil(() => Find(MigrationDialogClose) != null, 5000), "no migration dialog");
            ToTitle();
        }

        /// <summary>Starts the app on the device (data root) and runs it to the title; a first run closes the transfer-code dialog.</summary>
        protected void StartApp(string dataRoot = null)
        {
            Launch(dataRoot);
            // Either end is a start: a device with data goes straight to the title, and a first
            // run stops at the dialog.
            Assert.True(Engine.RunUntil(() => Scenes.ActiveLayer() == "TITLE" || Find(MigrationDialogClose) != null, 3000), "the app did not start");
            ToTitle();
        }

        void ToTitle()
        {
            if (Find(MigrationDialogClose) != null) Press(MigrationDialogClose);
            Assert.True(Engine.RunUntil(() => Scenes.ActiveLayer() == "TITLE", 3000), "no title");
            Engine.Frames(5);
        }

        /// <summary>A save on this device: the first half of stage 1 open, its first questions cleared.</summary>
        protected static void SavedProgress(int clearedInStage1)
        {
            // The first loop opens the first half of stage 1. The second loop marks the first
            // clearedInStage1 questions cleared, and stays below HALF_QUESTION_NUM to be
            // meaningful.
            for (int i = 0; i < GameData.HALF_QUESTION_NUM; i++) GameData.FlagOn(0, i);
            for (int i = 0; i < clearedInStage1; i++) GameData.FlagOn(0, i, -1, true, false);
            // Flushed so that a later Launch, which resets the process, finds the progress in this
            // data root's file.
            GameData.Save();
            GameData.Flush();
        }

        // ---- From the title to the screens

        /// <summary>From the title to the stage select, its list made.</summary>
        protected static void ToStageSelect()
        {
            Press("TITLE_START");
            // Waits for the layer, its first stage group and input turned back on. A press sent
            // while input is off would be lost.
            Assert.True(Engine.RunUntil(() => Scenes.ActiveLayer() == "STAGE_SELECT" && Find("StageGroup_0") != null && !InputManagerScript.Instance.IsInvalidMode, 600), "no stage select");
        }

        /// <summary>From the title to the option layer: start, then the stage select header's menu button.</summary>
        protected static void OpenOptions()
        {
            ToStageSelect();
            Press("MenuButton");
            Assert.Equal("OPTION", Scenes.ActiveLayer());
        }

        /// <summary>From the title (or the stage select) to the question select of a stage.</summary>
        protected static void OpenStage(int stageIndex)
        {
            if (Scenes.ActiveLayer() == "TITLE") ToStageSelect();
            Click(Find("StageGroup_" + stageIndex));
            // Two frames for the tap to take effect before the wait for the question select.
            Engine.Frames(2);
            Assert.True(Engine.RunUntil(() => Scenes.ActiveLayer() == "QUESTION_SELECT" && !InputManagerScript.Instance.IsInvalidMode));
        }

        /// <summary>Picks a question of the page in view (its button's "page,question"): its shipped prefab and class.</summary>
        protected static QuestionBase PlayQuestion(int questionIndex)
        {
            var questions = SingletonScript<QuestionManagerScript>.Instance;
            // Buttons carry "page,question", and the page is the stage index in view, so the
            // question must be on the current page.
            Click(QuestionButton(GameData.PlayStageIndex, questionIndex));
            // First the question object must exist, then the GAME layer with input back on, before
            // a test draws or taps.
            Assert.True(Engine.RunUntil(() => questions.MainQuest != null));
            Assert.True(Engine.RunUntil(() => Scenes.ActiveLayer() == "GAME" && !InputManagerScript.Instance.IsInvalidMode));
            return questions.MainQuest;
        }

        /// <summary>Question 30 (the 10th of stage 1: the ball, check_target, must touch the goal, clear_target) solved as a player does: one line drawn, then the ball touches the goal.</summary>
        protected static void SolveQuestion30()
        {
            Engine.Drag(new Vector2(300, 150), new Vector2(500, 150));
            Engine.Frames(14);
            Engine.Collide(GameObject.Find("Ball"), GameObject.Find("Goal"));
        }

        /// <summary>Stage 1's tenth question (question 30) cleared from the question select: the result dialog.</summary>
        protected static void ClearTheTenthQuestion()
        {
            OpenStage(0);
            PlayQuestion(9);
            SolveQuestion30();
            Assert.True(Engine.RunUntil(() => GameObject.Find("ResultDialog") != null));
        }

        /// <summary>Drags the question select one page up (or down) as a finger does, to the page of that stage, and lets it settle.</summary>
        protected static void ScrollOnePageUpTo(int stageIndex, bool down = false)
        {
            // Upward by default: from y 100 to y 500. The wait also needs the scroll to be IDLE,
            // so the next tap does not land mid-scroll.
            Engine.Drag(new Vector2(480, down ? 500 : 100), new Vector2(480, down ? 100 : 500));
            Assert.True(Engine.RunUntil(() => GameData.PlayStageIndex == stageIndex && UnityEngine.Object.FindObjectOfType<QuestionCustomScrollRect>().State == QuestionCustomScrollRect.ScrollState.IDLE && !InputManagerScript.Instance.IsInvalidMode));
        }

        /// <summary>The question select page in the middle of the view.</summary>
        protected static RectTransform PageInView() { return UnityEngine.Object.FindObjectOfType<InfiniteScroll>().CenterItem; }

        protected static CustomParamButtonScript QuestionButton(int page, int questionIndex)
        {
            // Null when that page's buttons are not built; Click then fails its NotNull.
            return UnityEngine.Object.FindObjectsOfType<CustomParamButtonScript>().FirstOrDefault(b => b.ButtonArgs == page + "," + questionIndex);
        }

        // ---- The asset server's files, changed as a new release would change them

        /// <summary>An asset file of a new release: its data, and its CRC in the asset list.</summary>
        protected void Serve(string assetPath, byte[] data)
        {
            File.WriteAllBytes(Path.Combine(Cdn, assetPath), data);
            // The shared CRC instance is reset so that no state from earlier data enters this
            // checksum.
            CRCSlicingBy8.Instance.Reset();
            // The list's crc32 must be the new file's, or the list and the served bytes disagree.
            SetInList(assetPath, "crc32", CRCSlicingBy8.Instance.Calculate(data, -1, -1));
        }

        /// <summary>The asset list, one entry's field changed.</summary>
        protected void SetInList(string assetPath, string field, JsonNode value)
        {
            var file = Path.Combine(Cdn, "allassetinformations/assetinformations.infos");
            var root = JsonNode.Parse(File.ReadAllText(file));
            var infos = root["assets"]["assetinformations"]["assetInformations"].AsArray();
            // First throws when the asset path is not in the list, so a mistyped path fails the
            // test.
            infos.First(i => (string)i["assetPath"] == assetPath)[field] = value;
            File.WriteAllText(file, root.ToJsonString());
        }

        /// <summary>
        /// A release whose stage composition has more pages after stage 2: each a copy of stage 2's page with its own
        /// uid, name (GameData finds the special pages by it, "SPECIAL 1", "SECRET 1") and unlock condition.
        /// </summary>
        protected void ServeMorePages(params (int uid, string name, string unlockCondition)[] pages)
        {
            const string composition = "stagecomposition/general.stagecomposition";
            var root = JsonNode.Parse(File.ReadAllText(Path.Combine(Cdn, composition)));
            var general = root["assets"]["General"];
            // Stage 2's page is the first next stage of the first entry in the stage list.
            var stage2 = general["stageList"][0]["unlockCondition"]["nextStages"][0];
            foreach (var page in pages)
            {
                var info = stage2.DeepClone().AsObject();
                // Every id is derived from the uid, so two added pages never share one.
                info["$id"] = "stage" + page.uid;
                info["stageUID"] = page.uid;
                info["displayedStageName"] = page.name;
                info["displayedStageShortName"] = page.uid.ToString();
                info["aliasStageName"] = "stage" + page.uid;
                var questions = info["questions"].AsArray();
                for (int i = 0; i < questions.Count; i++)
                {
                    // Question uids run on from the page: with uid 3, question i gets 2 *
                    // QUESTION_NUM + i + 1.
                    questions[i]["questionUID"] = (page.uid - 1) * GameData.QUESTION_NUM + i + 1;
                    questions[i]["displayedQuestionId"] = (page.uid - 1) * GameData.QUESTION_NUM + i + 1;
                }
                var unlock = JsonNode.Parse(page.unlockCondition);
                // hasEventPage is copied from the condition onto the entry, and is false when the
                // condition lacks it or holds null.
                general["stageList"].AsArray().Add(new JsonObject { ["unlockCondition"] = unlock, ["stage"] = info, ["hasEventPage"] = (bool?)unlock["hasEventPage"] ?? false });
                // Raised to the highest uid served, never lowered.
                general["allPlatformStageCount"] = Math.Max((int)general["allPlatformStageCount"], page.uid);
            }
            // Served through Serve so that the list's CRC follows the edited composition.
            Serve(composition, System.Text.Encoding.UTF8.GetBytes(root.ToJsonString()));
        }

        /// <summary>An unlock condition without a purchase: the page opens by other means.</summary>
        protected const string NoPurchase = "{\"extUnlockCondition\": null, \"purchaseItem\": null, \"nextOpenQCount\": 10, \"nextOpenStageCount\": 0, \"hasEventPage\": false, \"nextStages\": []}";

        // ---- The objects on screen and a player's taps

        /// <summary>The active objects of a name, in the order of the hierarchy.</summary>
        protected static List<GameObject> All(string name)
        {
            // Depth-first from each root, so the list keeps hierarchy order. A child and its
            // subtree are followed only while active in the hierarchy.
            IEnumerable<GameObject> Below(Transform t)
            {
                yield return t.gameObject;
                for (int i = 0; i < t.childCount; i++)
                    if (t.GetChild(i).gameObject.activeInHierarchy)
                        foreach (var g in Below(t.GetChild(i))) yield return g;
            }
            return UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).SelectMany(Below).Where(g => g.name == name).ToList();
        }

        /// <summary>The active object of that name, a button (uGUI or with a collider) first.</summary>
        protected static GameObject Find(string name)
        {
            var all = All(name);
            // With several objects of one name, a uGUI Selectable wins, then one with a 2D
            // collider, then the first found.
            return all.FirstOrDefault(g => g.GetComponents<UnityEngine.UI.Selectable>().Length > 0)
                ?? all.FirstOrDefault(g => g.GetComponents<Collider2D>().Length > 0) ?? all.FirstOrDefault();
        }

        /// <summary>Clicks a uGUI button, else taps the centre of the TextMesh button's collider (InputManagerScript hit-tests it), as the host's "press" does.</summary>
        protected static void Press(string name)
        {
            var go = Find(name);
            Assert.True(go != null, "no active object " + name);
            Press(go);
        }

        protected static void Press(GameObject go)
        {
            // A uGUI handler is clicked directly. Anything else is tapped at its collider's centre
            // in screen space, which needs Camera.main.
            if (go.GetComponents<IPointerClickHandler>().Length > 0)
                Click(go);
            else
            {
                Engine.Tap(Camera.main.WorldToScreenPoint(go.GetComponents<Collider2D>().First().bounds.center));
                // Two extra frames for the tap to reach InputManagerScript's hit test.
                Engine.Frames(2);
            }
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
            // Pointer down first, as a real press does, so an enclosing scroll view can prepare a
            // drag. The ?. skips this when no scroll view encloses the button.
            button.GetComponentInParent<IInitializePotentialDragHandler>()?.OnInitializePotentialDrag(new PointerEventData(null));
            // First throws when the object has no click handler.
            button.GetComponents<IPointerClickHandler>().First().OnPointerClick(new PointerEventData(null));
        }

        protected static string Text(string name)
        {
            var go = Find(name);
            // A TextMesh text is read first, then a uGUI Text. The result is null when neither
            // exists or the object is not found.
            return go == null ? null : go.GetComponents<TextMesh>().FirstOrDefault()?.text ?? go.GetComponents<UnityEngine.UI.Text>().FirstOrDefault()?.text;
        }

        protected static void TypeText(string text)
        {
            Engine.TypeText(text);
            Engine.Frames(3);
        }

        protected static void NoScriptExceptions()
        {
            // The message joins every exception, so one failure shows them all.
            Assert.True(Engine.Exceptions.Count == 0, string.Join("\n\n", Engine.Exceptions));
        }

        // ---- What a new process of the app starts with: the static state the game keeps across scenes.

        static void FreshProcess()
        {
            // These fields keep state across scenes and may not be public, so they are set by
            // reflection.
            Static(typeof(AssetBundleLoaderLayerScript), "isInitialized", false);
            Static(typeof(SavedataTransferCaution), "ms_Instance", null);
            Static(typeof(SaveData), "ms_Instance", null);
            GameData.GameInitialize = false;
            GameData.IsTutorial = false;
            GameData.TutorialClear = false;
            GameData.IsSubmitedKey = false;
            GameData.IsReviewMode = false;
            GameData.IsUpdateAnnouce = false;
            GameData.UserID = null;
            GameData.UnlockKey = null;
            GameData.PlayStageIndex = 0;
            GameData.PlayMenuItemIdx = 0;
            GameData.NewQuestionAppear = 0;
            GameData.NewAppearPage = -1;
            GameData.NewAppearPageList.Clear();
            GameData.IsScrollLock = false;
            GameData.IsViewModeOn = false;
            // Fresh instances rather than cleared ones, as a new process would hold.
            GameData.GameAssetCacheList = new CacheListScript();
            GameData.FBFriendList.Clear();
            GameData.ForceLockPage = new bool[0];
            GameData.Load();    // この端末(データの置き場)の保存データ
        }

        static void Static(Type type, string field, object value)
        {
            // GetField returns null for a name that does not exist, and SetValue then throws
            // NullReferenceException.
            type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, value);
        }
    }
}
