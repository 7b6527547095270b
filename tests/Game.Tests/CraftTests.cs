using System;
using System.Collections.Generic;
using System.Linq;
using CraftServerStandIn;
using jp.co.lanvivia.physics.craft;
using jp.co.lanvivia.physics.craft.define;
using jp.co.lanvivia.physics.craft.webapi;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Craft (jobs 14-16): the game's CraftConnectManager and web API classes against the craft server stand-in.</summary>
    public class CraftTests : EngineTest
    {
        readonly CraftServer m_Server;
        readonly CraftUser m_Creator;

        public CraftTests()
        {
            m_Server = CraftServer.Start();
            QCraftWebApiPreference.BaseUrl = m_Server.BaseUrl;
            m_Creator = m_Server.AddUser("たろう");
            m_Server.AddCategoryTag(1, "アクション");
            m_Server.AddCategoryTag(2, "パズル");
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

        [Fact]
        public void Job14_LogInBrowseSearchAndActOnADetail()
        {
            var ball = m_Server.AddStage(m_Creator.UserId, StageFile("ボールを箱へ", 1, "ボールを箱に入れよう"), createdAt: DateTime.Now.AddHours(-1), featured: true);
            var slope = m_Server.AddStage(m_Creator.UserId, StageFile("坂道", 2, "転がして届けよう"), createdAt: DateTime.Now.AddDays(-3));

            // First start: no UUID yet, so an account is registered and kept on the device.
            LogIn();
            var me = m_Server.FindUser(QCraftWebApiPreference.UUID);
            Assert.Equal(me.UserId, QCraftWebApiPreference.UserIdAsInteger);
            Assert.Equal(me.DisplayId, QCraftWebApiPreference.DisplayId);
            Wait<bool>(cb => CategoryTagManager.Initialize(() => cb(true)));
            Assert.Equal("パズル", CategoryTagManager.GetCategoryTagName(2));

            // Pick-up, new (24 h), ranking (newest first), search.
            Assert.Equal(new[] { ball.CraftId }, Wait<List<CraftSummaryData>>(cb => CraftConnectManager.Instance.GetPickup(0, 20, 1, 2, Now, cb)).Select(s => s.CraftID));
            Assert.Equal(new[] { ball.CraftId }, Wait<List<CraftSummaryData>>(cb => CraftConnectManager.Instance.GetNewArrival(0, 20, 1, 2, Now, cb)).Select(s => s.CraftID));
            var ranking = Wait<List<CraftSummaryData>>(cb => CraftConnectManager.Instance.GetRanking(0, 20, 1, 2, Now, cb));
            Assert.Equal(new[] { ball.CraftId, slope.CraftId }, ranking.Select(s => s.CraftID));
            var found = Wait<List<CraftSummaryData>>(cb => CraftConnectManager.Instance.GetSearch(new List<int> { 1, 2, 3 }, "届けよう".Split(' '), 0, 20, 1, 2,
                new List<FilterData> { new FilterData { TargetID = (int)FilterImageList.TargetID.TAG, Value = 2 } }, Now, cb));
            Assert.Equal(new[] { slope.CraftId }, found.Select(s => s.CraftID));

            // A row becomes a CraftDataInfo; its thumbnail arrives through the thumbnail queue.
            var info = CraftDataManager.UpdateCraftDataInfo(ranking[0]);
            Assert.True(Engine.RunUntil(() => info.Thumbnail != null, 100));
            Assert.Equal(120f, info.Thumbnail.rect.width);

            // Detail, then like, my-list, vote, report and follow, as the detail dialog does.
            Assert.True(Wait<bool>(cb => info.LoadDetailData(cb)));
            Assert.Equal("たろう", info.CraftUserName);
            Assert.True(Wait<bool>(cb => CraftConnectManager.Instance.SendThumbsup(info.CraftID, cb)));
            Assert.True(CraftDataManager.AddMylist(info));
            Assert.True(Wait<bool>(cb => CraftConnectManager.Instance.RegisterMylist(info.CraftID, cb)));
            Assert.True(Wait<bool>(cb => CraftConnectManager.Instance.SendReview(info.CraftID, 4, cb)));
            Assert.True(Wait<bool>(cb => CraftConnectManager.Instance.SendReport(info.CraftID, cb)));
            Assert.True(Wait<bool>(cb => CraftConnectManager.Instance.UserFollowRegister(info.CraftUserID, cb)));

            Assert.True(Wait<bool>(cb => info.LoadDetailData(cb)));
            Assert.True(info.ThumbsUpFlag);
            Assert.True(info.MylistFlag);
            Assert.True(info.FollowFlag);
            Assert.Equal(1, info.ThumbsUpCount);
            Assert.Equal(4f, info.Star);
            Assert.Equal(new[] { 0, 0, 0, 1, 0 }, info.StarCountList);
            Assert.Equal(1, m_Server.GetStage(ball.CraftId).ReportCount);
            Assert.Equal(new[] { ball.CraftId, slope.CraftId },
                Wait<List<CraftSummaryData>>(cb => CraftConnectManager.Instance.GetFollowList(0, 20, 1, 2, Now, cb)).Select(s => s.CraftID));
        }

        [Fact]
        public void Job15_DownloadPlayAndRecordAStageAndKeepItOnTheMylist()
        {
            var stage = m_Server.AddStage(m_Creator.UserId, StageFile("ボールを箱へ", 1, "ボールを箱に入れよう"));
            LogIn();

            // Download: the stage file comes back as the creator saved it.
            var info = CraftDataManager.GetCraftDataInfo(stage.CraftId, true);
            var loaded = Wait<bool>(cb => info.LoadCraftData((ok, code) => cb(ok && code == QCraftWebApiErrorCode.OK)));
            Assert.True(loaded);
            Assert.Equal(new[] { "Q_Craft_ClearTarget", "Q_Craft_ClearRange" }, info.CraftData.PartsList.Select(p => p.PartsTag));
            Assert.Equal(3f, info.CraftData.PartsList[0].Position.y);

            // Play: the stage's goal drives the clear judgement; on clear the play record goes out as CraftPhysicsManager sends it.
            new GameObject("PhysicsPersonalManager").AddComponent<PhysicsPersonalManager>();
            bool recorded = false;
            PhysicsPersonalManager.ProcessCleared = () =>
                CraftConnectManager.Instance.SendPlayData(info.CraftID, info.UserPlayCount, info.UserReplayCount, true, 2, 30, b => recorded = b);
            info.IncrementUserPlayCount();
            info.IncrementUserReplayCount();
            GoalManager.ParseFromJSON(info.CraftData.GoalConditon);
            CraftStateManager.PlayMode = CraftStateManager.PLAY_MODE.PHYSICS;
            var target = Part<CircleCollider2D>(info.CraftData.PartsList[0]);
            var range = Part<BoxCollider2D>(info.CraftData.PartsList[1], true);
            range.PrefabParts.AddComponent<HitCheckWall>().SelectClearInRange(GoalManager.GetClearType() == (int)CLEAR_TYPE.INRANGE);
            GoalManager.StartClearCheck();
            Engine.Frames(3);
            Assert.Equal(GoalManager.GOAL_STATE.IDLE, GoalManager.State);

            Engine.Trigger(range.PrefabParts, target.PrefabParts);
            Assert.True(Engine.RunUntil(() => recorded, 100));
            Assert.Equal(GoalManager.GOAL_STATE.CLEAR, GoalManager.State);
            Assert.Equal(1, m_Server.GetStage(stage.CraftId).PlayedCount);
            Assert.Equal(1, m_Server.GetStage(stage.CraftId).ClearedCount);
            Assert.True(Wait<bool>(cb => info.LoadDetailData(cb)));
            Assert.True(info.ClearFlag);
            Assert.Equal(100f, info.GetClearRate());

            // My-list: kept on the device (CraftPlayerPrefs) and on the server; deleting removes it from both.
            Assert.True(CraftDataManager.AddMylist(info));
            Assert.True(Wait<bool>(cb => CraftConnectManager.Instance.RegisterMylist(info.CraftID, cb)));
            CraftDataManager.Release();
            Assert.Equal(new[] { stage.CraftId }, CraftDataManager.GetMylistIDList());
            Assert.Equal(1, m_Server.GetStage(stage.CraftId).MylistCount);
            var saved = CraftDataManager.GetMylist(0);
            Assert.True(saved.ClearFlag);

            CraftDataManager.SetDeleteList(new List<CraftDataInfo> { saved });
            Assert.True(Wait<bool>(cb => CraftConnectManager.Instance.DeleteMylist(new List<int> { saved.CraftID }, cb)));
            CraftDataManager.ApplyDeleteList();
            Assert.Equal(0, CraftDataManager.CountMylist());
            Assert.Equal(0, m_Server.GetStage(stage.CraftId).MylistCount);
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
        public void Job16_AdminFindsAllAndReportedThenRejectsAndCloses()
        {
            var first = m_Server.AddStage(m_Creator.UserId, StageFile("ひとつめ", 1, ""), createdAt: DateTime.Now.AddHours(-2));
            var second = m_Server.AddStage(m_Creator.UserId, StageFile("ふたつめ", 1, ""), createdAt: DateTime.Now.AddHours(-1));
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
        public void LogIn_FailsForAUuidTheServerDoesNotKnow()
        {
            QCraftWebApiPreference.UUID = "00000000-0000-0000-0000-000000000000";
            Assert.False(Wait<bool>(cb => CraftConnectManager.Instance.Login(cb)));
            Assert.Equal(0, QCraftWebApiPreference.UserIdAsInteger);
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
        public void DeletedStage_DownloadIsABadRequestAndTheDetailTellsWhy()
        {
            var stage = m_Server.AddStage(m_Creator.UserId, StageFile("消された問題", 1, ""));
            LogIn();
            m_Server.SetState(stage.CraftId, CraftStage.DELETED);

            var info = CraftDataManager.GetCraftDataInfo(stage.CraftId, true);
            int error = Wait<int>(cb => info.LoadCraftData((ok, code) => cb(ok ? 0 : code)));
            Assert.Equal(QCraftWebApiErrorCode.ERROR_BAD_REQUEST, error);
            Assert.Null(info.CraftData);

            // What RankingManager.OnPressPlay does next: load the detail for DialogNoCraftData's reason.
            Assert.True(Wait<bool>(cb => info.LoadDetailData(cb)));
            Assert.Equal((int)RELEASE_STATE.DELETED, info.ReleaseStateCurrent);
        }

        [Fact]
        public void ServerErrorCode_ASecondLikeIsRefused()
        {
            var stage = m_Server.AddStage(m_Creator.UserId, StageFile("いいね", 1, ""));
            LogIn();
            Assert.True(Wait<bool>(cb => CraftConnectManager.Instance.SendThumbsup(stage.CraftId, cb)));
            Assert.False(Wait<bool>(cb => CraftConnectManager.Instance.SendThumbsup(stage.CraftId, cb)));
            Assert.Equal(1, m_Server.GetStage(stage.CraftId).ThumbsupCount);
        }

        [Fact]
        public void Goal_TouchContinueClearsOnlyWhenTheTargetStaysThroughTheClearCount()
        {
            var counter = new GameObject("ClearCount");
            counter.AddComponent<ClearCountListener>();
            counter.AddComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Animator/ClearCount");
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
