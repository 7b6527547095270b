using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CraftServerStandIn;
using jp.co.lanvivia.physics.craft;
using jp.co.lanvivia.physics.craft.define;
using jp.co.lanvivia.physics.craft.webapi;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Craft: the craft screens (and the admin calls through the game's API classes) against the
    /// craft server stand-in.</summary>
    public class CraftTests : GameTest
    {
        readonly CraftServer m_Server;

        public CraftTests()
        {
            m_Server = CraftServer.Start();
            QCraftWebApiPreference.BaseUrl = m_Server.BaseUrl;
            // state of the craft classes that outlives a world: the craft managers
            CraftUtility.RemoveCraftManagers();
            SceneStraideData.IsShowingDetailDialog = false;
            SceneStraideData.SelectSaveSlotID = 0;
            ClearCountListener.Reset();
        }

        public override void Dispose()
        {
            m_Server.Stop();
            var ex = Engine.Exceptions.ToList();
            base.Dispose();
            Assert.Empty(ex.Select(e => e.ToString()));
        }

        // A stage file as the craft app saves it: PartsStorageManager's JSON with one clear target and a goal area.
        static string StageFile(string title, int tag, string description, Dictionary<string, object> goal = null)
        {
            var parts = new List<DeployParts>
            {
                new DeployParts { PartsTag = "Q_Craft_ClearTarget", ObjectName = "ball", Uuid = "12", Position = new Vector3(0f, 3f, 0f) },
                new DeployParts { PartsTag = "Q_Craft_ClearRange", ObjectName = "goal", Uuid = "", Position = new Vector3(0f, -3f, 0f) },
            };
            goal = goal ?? new Dictionary<string, object> { { "goal_type", (long)GOAL_TYPE.RANGE }, { "condition", (long)CONDITION.TOUCH } };
            var psm = PartsStorageManager.CreateData(parts.Count, parts, goal, new Dictionary<string, object> { { "is_floor_bottom", true } },
                true, null, null, title, tag, description);
            psm.UpdateThumbnail(new Texture2D(120, 90), new Texture2D(480, 360));
            var json = new Dictionary<string, object>();
            psm.ToJSON(json);
            return MiniJSON.Json.Serialize(json);
        }

        static T Wait<T>(Action<Action<T>> call)
        {
            T result = default(T);
            bool done = false;
            call(r => { result = r; done = true; });
            Assert.True(Engine.RunUntil(() => done, 100), "no answer");
            return result;
        }

        static void LogIn()
        {
            Assert.True(Wait<bool>(cb => CraftConnectManager.Instance.Login(cb)));
        }

        static long Now { get { return DateTime.Now.ToUnixTime(); } }

        // ---- The screens, from the craft start as the host enters it: the app's start (download, ad setting) up to
        // the main scene, then the craft part's first scene. The server holds the shipped demo data.

        Dictionary<string, CraftUser> SeedAndStartCraft()
        {
            var users = m_Server.Seed(Path.Combine(AppContext.BaseDirectory, "CraftServer", "seed"));
            StartApp();
            SceneManager.LoadScene(Scenes.CraftStart);
            return users;
        }

        void WaitForMenu()
        {
            Assert.True(Engine.RunUntil(() => Engine.ActiveScene == "01_CraftMainMenu" && Rows().Length > 0 && !DialogManager.IsOpenDialog(), 600), "no craft menu");
            Engine.Frames(30);
        }

        // A tap on a uGUI button or toggle, then the frames of its animations (more than GameTest's Press waits).
        static void Press(string name, int frames = 30)
        {
            Click(Find(name));
            Engine.Frames(frames);
        }

        // The text of the uGUI Text at the end of that path.
        static string TextAt(string path)
        {
            var t = UnityEngine.Object.FindObjectsOfType<Text>().FirstOrDefault(x => PathOf(x.transform).EndsWith(path));
            return t != null ? t.text : null;
        }

        static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

        // The list's rows: their titles, top down.
        static string[] Rows()
        {
            return All("RankingCraftItem(Clone)").Select(r => r.GetComponent<RankingCraftItem>().titleText.text).ToArray();
        }

        CraftUser Me { get { return m_Server.FindUser(QCraftWebApiPreference.UUID); } }

        [Fact]
        public void LogInBrowseSearchAndActOnADetailThroughTheScreens()
        {
            var users = SeedAndStartCraft();
            WaitForMenu();
            // logged in with a new account; the pick-up list first
            Assert.NotNull(Me);
            Assert.Equal(new[] { "ボールをゴールへ" }, Rows());
            Assert.Equal("おすすめのクラフトを表示しています", TextAt("HeaderArea/HeaderText"));

            Press("MenuNew");
            Assert.Equal(new[] { "ボールをゴールへ", "箱をささえろ" }, Rows());
            Press("MenuRanking");
            Assert.Equal(new[] { "ボールをゴールへ", "箱をささえろ", "坂道" }, Rows());
            Press("MenuFollow");
            Assert.Empty(Rows());

            // search: a keyword typed on the device keyboard, in the titles, descriptions and creators
            Press("MenuSearch");
            Press("SearchInput", frames: 1);
            TypeText("ころがして");
            Press("SearchButton");
            Assert.Equal(new[] { "坂道" }, Rows());

            // the detail: like, my-list, follow the creator, vote the difficulty, report
            Press("ItemDetail", frames: 60);
            Assert.Equal("坂道", TextAt("DialogCraftDataDetail(Clone)/Title"));
            Assert.Equal("なかま", TextAt("DialogCraftDataDetail(Clone)/Creator"));
            var slope = m_Server.GetStage(3);
            Press("DetailLike");
            Assert.Equal("いいねしました。", TextAt("DialogCommon(Clone)/Message"));
            Press("CommonOk");
            Press("DetailMylist");
            Press("CommonOk");
            Press("DetailFollow");
            Press("TabReview", frames: 5);
            Press("DetailVote", frames: 60);
            Press("VoteStar4", frames: 1);
            Press("VoteSend", frames: 60);
            Press("DetailReport", frames: 60);
            Assert.Equal("タイトル：坂道", TextAt("DialogSendReport(Clone)/CraftTitle"));
            Press("ReportSend", frames: 60);
            Press("CommonOk", frames: 60);

            Assert.Equal(1, slope.ThumbsupCount);
            Assert.Equal(new[] { 3 }, Me.MylistIds);
            Assert.Equal(new[] { 3 }, CraftDataManager.GetMylistIDList());
            Assert.Equal(new[] { users["friend"].UserId }, Me.FollowIds);
            Assert.Equal(new[] { 0, 0, 0, 1, 0 }, slope.StarCounts);
            Assert.Equal(1, slope.ReportCount);
            // the detail is open again, on its review tab, with the counts from the server
            Assert.Equal("1 件", TextAt("DialogCraftDataDetail(Clone)/Review/LikeCount"));
            Assert.Equal("評価件数 1 件", TextAt("DialogCraftDataDetail(Clone)/Review/VoteSum"));
            Assert.False(Find("DetailLike").GetComponent<Button>().interactable);

            Press("DetailClose");
            Press("MenuFollow");
            Assert.Equal(new[] { "坂道" }, Rows());
        }

        [Fact]
        public void PlayAStageFromTheListDrawAndClearItThenSendThePlayRecord()
        {
            SeedAndStartCraft();
            WaitForMenu();
            Press("ItemPlay", frames: 1);
            Assert.True(Engine.RunUntil(() => Engine.ActiveScene == "03_CraftPhysics" && Find("ball") != null && Playing(), 600), "the stage did not load");
            Engine.Frames(60);

            // the stage as its creator saved it: parts from the parts master at their places
            Assert.Equal(new Vector3(-3f, 2f, 0f), Find("ball").transform.position);
            Assert.Equal("12", Find("ball").GetComponent<PhysicsParts>().Uuid);
            Assert.NotNull(Find("goal").GetComponentInChildren<HitCheckWall>());

            // a line drawn across the screen becomes a body
            Engine.Drag(new Vector2(300, 400), new Vector2(600, 250));
            Engine.Frames(14);
            var line = Find("DRAW_ROOT");
            Assert.NotNull(line.GetComponent<Rigidbody2D>());
            Assert.True(line.transform.childCount > 5);
            Assert.Equal(1, PhysicsDrawManager.DrawCount);

            // the ball rolls along the line into the goal: cleared, the play record goes out, the post layer opens
            Engine.Trigger(Find("goal"), Find("ball"));
            Assert.True(Engine.RunUntil(() => Find("SNSPostClose") != null, 300), "no clear");
            Assert.Equal(GoalManager.GOAL_STATE.END, GoalManager.State);
            var stage = m_Server.GetStage(1);
            Assert.Equal(1, stage.PlayedCount);
            Assert.Equal(1, stage.ClearedCount);

            Engine.Frames(60);
            // the clear posted to LINE and the share sheet, with the text made from the layer's template
            SNSManager.Posts.Clear();
            Press("SNSPostLine", frames: 60);
            Press("SNSPostMore", frames: 60);
            Assert.Equal(new[] { "line", "share" }, SNSManager.Posts.Select(p => p.Service));
            Assert.All(SNSManager.Posts, p => Assert.StartsWith("「ボールをゴールへ」", p.Text));
            Assert.All(SNSManager.Posts, p => Assert.Contains("ID:1\n", p.Text));
            Press("SNSPostClose", frames: 1);
            Assert.True(Engine.RunUntil(() => Engine.ActiveScene == "01_CraftMainMenu", 300));
            WaitForMenu();
            Press("ReloadButton");
            Assert.Equal("1 (100.00%)", TextAt("RankingCraftItem(Clone)/PlayCount"));
        }

        // the stage is loaded and played (PartsManager has put its parts out)
        static bool Playing() { return CraftStateManager.PlayMode == CraftStateManager.PLAY_MODE.PHYSICS; }

        [Fact]
        public void MylistPagePlaysAStageAndDeletesIt()
        {
            SeedAndStartCraft();
            WaitForMenu();
            Press("ItemDetail", frames: 60);
            Press("DetailMylist");
            Press("CommonOk");
            Press("DetailClose");

            // the my-list page: 5 pages of 20 slots, the stage in the first
            Press("HeaderCraft", frames: 60);
            Assert.Equal(100, All("SlotButton").Count);
            Assert.Equal(1, Find("Slot_1").GetComponent<MylistSlot>().Info.CraftID);
            Assert.Null(Find("Slot_2").GetComponent<MylistSlot>().Info);

            // played from its slot and left with "exit": the play record without a clear
            Press("SlotButton", frames: 1);
            Assert.True(Engine.RunUntil(() => Engine.ActiveScene == "03_CraftPhysics" && Find("ball") != null && Playing(), 600));
            Engine.Frames(60);
            Press("PhysicsExit", frames: 1);
            Assert.True(Engine.RunUntil(() => Engine.ActiveScene == "01_CraftMainMenu", 300));
            Assert.Equal(1, m_Server.GetStage(1).PlayedCount);
            Assert.Equal(0, m_Server.GetStage(1).ClearedCount);

            // back on the my-list page (the menu opens on it): delete the stage from the list
            Assert.True(Engine.RunUntil(() => Find("MylistEdit") != null && !DialogManager.IsOpenDialog(), 300));
            Engine.Frames(30);
            Press("MylistEdit", frames: 5);
            Press("SlotDeleteCheck", frames: 1);
            Press("MylistDelete", frames: 60);
            Assert.Equal("現在1個の問題が選択されています。", TextAt("DialogDeleteCheck(Clone)/DeleteCount"));
            Press("DeleteApply", frames: 60);
            Assert.Empty(Me.MylistIds);
            Assert.Equal(0, CraftDataManager.CountMylist());
            Assert.Null(Find("Slot_1").GetComponent<MylistSlot>().Info);
        }

        // A fade in that keeps its fade (no end destroy) still gives the input back at its end.
        [Fact]
        public void FadeIn_KeepingTheFadeGivesTheInputBack()
        {
            var input = new GameObject("EventSystem").AddComponent<UnityEngine.EventSystems.EventSystem>();
            Assert.True(FadeManager.StartFadeOut(() => FadeManager.StartFadeIn()));
            Engine.Frames(60);
            Assert.True(input.gameObject.activeSelf);
        }

        [Fact]
        public void LogIn_FailsForAUuidTheServerDoesNotKnowAndGoesBackToTheMainGame()
        {
            QCraftWebApiPreference.UUID = "00000000-0000-0000-0000-000000000000";
            SeedAndStartCraft();
            Assert.True(Engine.RunUntil(() => Engine.ActiveScene == Scenes.CraftStart, 10));
            Assert.True(Engine.RunUntil(() => Engine.ActiveScene == "01_Q_Main", 300), "not back in the main game");
            Assert.Equal("/user/auth", m_Server.Calls.Last());
            Assert.Equal(0, QCraftWebApiPreference.UserIdAsInteger);
        }

        [Fact]
        public void DeletedStage_PlayFromTheListOpensDialogNoCraftData()
        {
            SeedAndStartCraft();
            WaitForMenu();
            m_Server.SetState(1, CraftStage.DELETED);
            Press("ItemPlay", frames: 60);
            Assert.Equal("01_CraftMainMenu", Engine.ActiveScene);
            Assert.Equal("この問題は「削除」されたためプレイできません。", TextAt("DialogNoCraftData(Clone)/Reason"));
            Press("NoCraftDataClose", frames: 60);
            Assert.Null(Find("DialogNoCraftData(Clone)"));
        }

        [Fact]
        public void ServerErrorCode_ReportOnAStageDeletedMeanwhileShowsTheErrorDialog()
        {
            SeedAndStartCraft();
            WaitForMenu();
            Press("ItemDetail", frames: 60);
            Press("TabReview", frames: 5);
            Press("DetailReport", frames: 60);
            m_Server.SetState(1, CraftStage.DELETED);
            Press("ReportSend", frames: 60);
            Assert.Equal("通信エラーが発生しました。\n(エラーコード：" + QCraftWebApiErrorCode.ERROR_BAD_REQUEST + ")", TextAt("DialogCommon(Clone)/Message"));
            Assert.Null(Find("DialogSendReport(Clone)"));
            Assert.Equal(0, m_Server.GetStage(1).ReportCount);
        }

        // A deployed part as PartsManager builds it: the parts object with its prefab (the collider) as a child.
        static PhysicsParts Part<TCollider>(DeployParts dp, bool isTrigger = false) where TCollider : Collider2D
        {
            var prefab = new GameObject(dp.ObjectName + "_prefab");
            prefab.AddComponent<SpriteRenderer>();
            prefab.AddComponent<TCollider>().isTrigger = isTrigger;
            var parts = new GameObject(dp.ObjectName);
            prefab.transform.SetParent(parts.transform, false);
            var pp = parts.AddComponent<PhysicsParts>();
            pp.Settings(prefab, dp);
            dp.SetTransformParam(parts.transform, true);
            return pp;
        }

        [Fact]
        public void AdminFindsAllAndReportedThenRejectsAndCloses()
        {
            var creator = m_Server.AddUser("たろう");
            var first = m_Server.AddStage(creator.UserId, StageFile("ひとつめ", 1, ""), createdAt: DateTime.Now.AddHours(-2));
            var second = m_Server.AddStage(creator.UserId, StageFile("ふたつめ", 1, ""), createdAt: DateTime.Now.AddHours(-1));
            LogIn();
            Assert.True(Wait<bool>(cb => CraftConnectManager.Instance.SendReport(first.CraftId, cb)));

            var all = Admin<QCraftWebApiAdminFindAll, QCraftWebApiAdminFindAllRequest, QCraftWebApiAdminFindAllResponse>(r =>
            {
                r.Offset = 0; r.Limit = 10; r.OrigineTime = Now; r.SortData.TargetId = 1; r.SortData.Order = 2;
            });
            Assert.Equal(new[] { second.CraftId, first.CraftId }, all.CraftSummaryDataList.Select(d => d.CraftId));
            Assert.Equal(10000000, all.CraftSummaryDataList[0].ReleaseState);

            var reported = Admin<QCraftWebApiAdminReported, QCraftWebApiAdminReportedRequest, QCraftWebApiAdminReportedResponse>(r =>
            {
                r.Offset = 0; r.Limit = 10; r.OrigineTime = Now; r.SortData.target_id = 1; r.SortData.order = 2;
            });
            Assert.Equal(new[] { first.CraftId }, reported.CraftSummaryDataList.Select(d => d.CraftId));

            var rejected = Admin<QCraftWebApiAdminReject, QCraftWebApiAdminRejectRequest, QCraftWebApiAdminRejectResponse>(r => r.CraftId = first.CraftId);
            Assert.Equal(GetOk, rejected.GetLastErrorCode());
            Assert.False(rejected.CraftSlotData.PublicFlag);
            Assert.Equal("ひとつめ", rejected.CraftSlotData.Title);
            Assert.Equal(CraftStage.DELETED, m_Server.GetStage(first.CraftId).State);

            var closed = Admin<QCraftWebApiAdminClose, QCraftWebApiAdminCloseRequest, QCraftWebApiAdminCloseResponse>(r => r.CraftId = second.CraftId);
            Assert.False(closed.CraftSlotData.PublicFlag);
            Assert.Equal(CraftStage.UNPUBLISHED, m_Server.GetStage(second.CraftId).State);
            Assert.Empty(Wait<List<CraftSummaryData>>(cb => CraftConnectManager.Instance.GetRanking(0, 20, 1, 2, Now, cb)));
        }

        const int GetOk = QCraftWebApiErrorCode.OK;

        // An admin call through the game's own API classes, as CraftConnectManager makes its calls.
        static TRes Admin<TApi, TReq, TRes>(Action<TReq> fill)
            where TApi : WebApi<TReq, TRes> where TReq : WebApiRequest, new() where TRes : WebApiResponse, new()
        {
            var api = WebApiFactory.CreateWebApi<TApi>();
            fill(api.Request);
            var response = Wait<TRes>(cb => CraftConnectManager.Instance.StartCoroutine(WebApiCallManager.Instance.ExecWebApi<TApi, TReq, TRes>(api, true, false, cb)));
            UnityEngine.Object.Destroy(api.gameObject);
            return response;
        }

        [Fact]
        public void LogIn_AgainWithTheKeptUuidAuthenticatesTheSameUser()
        {
            LogIn();
            int userId = QCraftWebApiPreference.UserIdAsInteger;
            CraftConnectManager.Release();
            LogIn();
            Assert.Equal(userId, QCraftWebApiPreference.UserIdAsInteger);
            Assert.Equal("/user/auth", m_Server.Calls.Last());
        }

        [Fact]
        public void Goal_TouchContinueClearsOnlyWhenTheTargetStaysThroughTheClearCount()
        {
            StageLayout.ClearCount();
            new GameObject("PhysicsPersonalManager").AddComponent<PhysicsPersonalManager>();
            bool cleared = false;
            PhysicsPersonalManager.ProcessCleared = () => cleared = true;

            GoalManager.ParseFromJSON(new Dictionary<string, object> { { "goal_type", (long)GOAL_TYPE.RANGE }, { "condition", (long)CONDITION.TOUCH_CONTINUE } });
            CraftStateManager.PlayMode = CraftStateManager.PLAY_MODE.PHYSICS;
            var target = Part<CircleCollider2D>(new DeployParts { PartsTag = "Q_Craft_ClearTarget", ObjectName = "ball" });
            var range = Part<BoxCollider2D>(new DeployParts { PartsTag = "Q_Craft_ClearRange", ObjectName = "goal" }, true);
            range.PrefabParts.AddComponent<HitCheckWall>().SelectClearInRange(true);
            GoalManager.StartClearCheck();

            // In the range for less than the count, then out again: no clear, the count is reset.
            Engine.Trigger(range.PrefabParts, target.PrefabParts);
            Engine.Frames(30);
            Engine.Separate(range.PrefabParts, target.PrefabParts);
            Engine.Frames(200);
            Assert.False(cleared);
            Assert.True(ClearCountListener.IsEnableReset);

            // In the range through the whole count: cleared.
            Engine.Trigger(range.PrefabParts, target.PrefabParts);
            Assert.True(Engine.RunUntil(() => cleared, 400));
            Assert.Equal(GoalManager.GOAL_STATE.CLEAR, GoalManager.State);
        }
    }
}
