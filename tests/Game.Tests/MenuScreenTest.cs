using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using jp.co.zenvelia.resman.util;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Starts the game as the host does (asset server, the host's scenes, "00_Q_Initialize") on a device (a data
    /// root) and works its screens with taps on their buttons. The game's static state from an earlier start in this
    /// process is put back as a fresh start of the app has it.
    /// </summary>
    public abstract class MenuScreenTest : EngineTest
    {
        protected readonly AssetServer Assets;
        protected readonly string Cdn;

        protected MenuScreenTest()
        {
            // The asset server serves a copy of the shipped files, which a test may change as a new release would.
            Cdn = Path.Combine(DataRoot, "cdn");
            var shipped = Path.Combine(AppContext.BaseDirectory, "AssetServer", "files");
            foreach (var f in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
            {
                var to = Path.Combine(Cdn, Path.GetRelativePath(shipped, f));
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(f, to);
            }
            Assets = AssetServer.Start(Cdn);
            jp.co.zenvelia.resman.net.DownloadQueue.BaseUrl = Assets.BaseUrl;
            SNSManager.Posts.Clear();
            SNSManager.Feedbacks.Clear();
            SNSManager.Alerts.Clear();
            Application.OpenedURLs.Clear();
            PurchaseManager.Requests.Clear();
            FreshProcess();     // a test's own saved progress starts from this device's (empty) data, not an earlier test's
        }

        public override void Dispose()
        {
            FreshProcess();     // and leaves none of its own to the next test
            Assets.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// A release whose stage composition has more pages after stage 2: each a copy of stage 2's page with its own
        /// uid, name (GameData finds the special pages by it, "SPECIAL 1", "SECRET 1") and unlock condition.
        /// </summary>
        protected void ServeMorePages(params (int uid, string name, string unlockCondition)[] pages)
        {
            const string composition = "stagecomposition/general.stagecomposition";
            var file = Path.Combine(Cdn, composition);
            var root = JsonNode.Parse(File.ReadAllText(file));
            var general = root["assets"]["General"];
            var stage2 = general["stageList"][0]["unlockCondition"]["nextStages"][0];
            foreach (var page in pages)
            {
                var info = stage2.DeepClone().AsObject();
                info["$id"] = "stage" + page.uid;
                info["stageUID"] = page.uid;
                info["displayedStageName"] = page.name;
                info["displayedStageShortName"] = page.uid.ToString();
                info["aliasStageName"] = "stage" + page.uid;
                var questions = info["questions"].AsArray();
                for (int i = 0; i < questions.Count; i++)
                {
                    questions[i]["questionUID"] = (page.uid - 1) * 20 + i + 1;
                    questions[i]["displayedQuestionId"] = (page.uid - 1) * 20 + i + 1;
                }
                var unlock = JsonNode.Parse(page.unlockCondition);
                general["stageList"].AsArray().Add(new JsonObject { ["unlockCondition"] = unlock, ["stage"] = info, ["hasEventPage"] = (bool?)unlock["hasEventPage"] ?? false });
                general["allPlatformStageCount"] = Math.Max((int)general["allPlatformStageCount"], page.uid);
            }
            byte[] data = System.Text.Encoding.UTF8.GetBytes(root.ToJsonString());
            File.WriteAllBytes(file, data);

            var list = Path.Combine(Cdn, "allassetinformations/assetinformations.infos");
            var infos = JsonNode.Parse(File.ReadAllText(list));
            CRCSlicingBy8.Instance.Reset();
            infos["assets"]["assetinformations"]["assetInformations"].AsArray().First(i => (string)i["assetPath"] == composition)["crc32"] = CRCSlicingBy8.Instance.Calculate(data, -1, -1);
            File.WriteAllText(list, infos.ToJsonString());
        }

        /// <summary>An unlock condition without a purchase: the page opens by other means.</summary>
        protected const string NoPurchase = "{\"extUnlockCondition\": null, \"purchaseItem\": null, \"nextOpenQCount\": 10, \"nextOpenStageCount\": 0, \"hasEventPage\": false, \"nextStages\": []}";

        /// <summary>Starts the app on the device (data root) and runs it to the title; a first run closes the transfer-code dialog.</summary>
        protected void StartApp(string dataRoot = null)
        {
            Launch(dataRoot);
            Assert.True(Engine.RunUntil(() => Scenes.ActiveLayer() == "TITLE" || Find("INIT_MIGRATION_DIALOG_CLOSE") != null, 3000), "the app did not start");
            if (Find("INIT_MIGRATION_DIALOG_CLOSE") != null) Press("INIT_MIGRATION_DIALOG_CLOSE");
            Assert.True(Engine.RunUntil(() => Scenes.ActiveLayer() == "TITLE", 3000), "no title");
            Engine.Frames(5);
        }

        /// <summary>Starts the app on the device (data root) and runs no further.</summary>
        protected void Launch(string dataRoot = null)
        {
            Engine.Reset(dataRoot ?? DataRoot);
            FreshProcess();
            Scenes.Register();
            SceneManager.LoadScene("00_Q_Initialize");
            Engine.Frames(1);
        }

        /// <summary>From the title to the option layer: start, then the stage select header's menu button.</summary>
        protected static void OpenOptions()
        {
            Press("TITLE_START");
            Assert.True(Engine.RunUntil(() => Scenes.ActiveLayer() == "STAGE_SELECT", 600), "no stage select");
            Engine.Frames(5);
            Press("MenuButton");
            Assert.Equal("OPTION", Scenes.ActiveLayer());
        }

        /// <summary>Clicks a uGUI button, else taps the centre of the TextMesh button's collider, as the host's "press" does.</summary>
        protected static void Press(string name)
        {
            Press(Find(name) ?? throw new ArgumentException("no active object " + name));
        }

        protected static void Press(GameObject go)
        {
            var click = go.GetComponents<UnityEngine.EventSystems.IPointerClickHandler>().FirstOrDefault();
            if (click != null)
                click.OnPointerClick(new UnityEngine.EventSystems.PointerEventData(null));
            else
            {
                Engine.Tap(Camera.main.WorldToScreenPoint(go.GetComponents<Collider2D>().First().bounds.center));
                Engine.Frames(2);
            }
            Engine.Frames(3);
        }

        /// <summary>The active object of that name, a button (uGUI or with a collider) first.</summary>
        protected static GameObject Find(string name)
        {
            var all = UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => g.name == name).ToList();
            return all.FirstOrDefault(g => g.GetComponents<UnityEngine.UI.Selectable>().Length > 0)
                ?? all.FirstOrDefault(g => g.GetComponents<Collider2D>().Length > 0) ?? all.FirstOrDefault();
        }

        protected static string Text(string name)
        {
            var go = Find(name);
            return go == null ? null : go.GetComponents<TextMesh>().FirstOrDefault()?.text ?? go.GetComponents<UnityEngine.UI.Text>().FirstOrDefault()?.text;
        }

        protected static void TypeText(string text)
        {
            Engine.TypeText(text);
            Engine.Frames(3);
        }

        protected static void NoScriptExceptions()
        {
            Assert.True(Engine.Exceptions.Count == 0, string.Join("\n\n", Engine.Exceptions));
        }

        // What a new process of the app starts with: the static state the game keeps across scenes.
        static void FreshProcess()
        {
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
            GameData.GameAssetCacheList = new CacheListScript();
            GameData.FBFriendList.Clear();
            GameData.ForceLockPage = new bool[0];
            GameData.Load();    // この端末(データの置き場)の保存データ
        }

        static void Static(Type type, string field, object value)
        {
            type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, value);
        }
    }
}
