// Stand-in for the craft web API server (the server behind QCraftWebApiPreference.BaseUrl): an HTTP server on
// 127.0.0.1, on a port chosen at start, that answers every path the game's QCraftWebApi* classes call, from users,
// stages and the players' likes, reviews, reports, follows and my-lists kept in memory, plus the admin calls.
// Not a project: the host and the tests link this folder's files in, and with them stubs/AssetServer's (LoopbackServer,
// the listener).
//
// Wire format (as the game's WebApi classes send it): POST <BaseUrl><path>, body = the request's JSON, the caller's
// UUID in the "UUID" header; the answer is HTTP 200 with { "error_code": 0 | 400 | 401 | 404, ...data... }.
// Use: var server = CraftServer.Start(); QCraftWebApiPreference.BaseUrl = server.BaseUrl; server.AddUser(..);
// server.AddStage(..); ... server.Stop();
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;

namespace CraftServerStandIn
{
    public sealed partial class CraftServer : LoopbackServer
    {
        // QCraftWebApiErrorCode
        const int OK = 0, BAD_REQUEST = 400, UNAUTHORIZED = 401, NOT_FOUND = 404;
        // sort target_id (RankingSortManager.SORT index + 1), order 1 asc / 2 desc
        const int SORT_CREATED = 1, SORT_PLAYED = 2, SORT_CLEAR_RATE = 3, SORT_MYLIST = 4, SORT_THUMBSUP = 5, SORT_STAR = 6;
        // filter target_id (FilterImageList.TargetID)
        const int FILTER_DATE = 1, FILTER_DIFFICULTY = 2, FILTER_TAG = 3, FILTER_CLEAR_RATE = 4;
        // search target_id: 1 title, 2 description, 3 creator name
        const int SEARCH_TITLE = 1, SEARCH_DESCRIPTION = 2, SEARCH_CREATOR = 3;

        readonly object m_Lock = new object();
        readonly Dictionary<int, CraftUser> m_Users = new Dictionary<int, CraftUser>();
        readonly Dictionary<int, CraftStage> m_Stages = new Dictionary<int, CraftStage>();
        readonly List<Dictionary<string, object>> m_Tags = new List<Dictionary<string, object>>();
        int m_NextUserId = 1, m_NextCraftId = 1;

        /// <summary>Paths asked, in order (for tests and the host's log).</summary>
        public readonly List<string> Calls = new List<string>();

        CraftServer() { Listen(); }

        /// <summary>Starts a server on 127.0.0.1 on a free port (BaseUrl: what QCraftWebApiPreference.BaseUrl is set to).</summary>
        public static CraftServer Start()
        {
            return new CraftServer();
        }

        public void Stop() { Dispose(); }

        // ---- Seeding and inspection (host and tests)

        /// <summary>Adds a user (a creator of seeded stages); the UUID lets a client log in as this user.</summary>
        public CraftUser AddUser(string name)
        {
            lock (m_Lock) return NewUser(name);
        }

        /// <summary>Adds a category tag to the master (GetCategoryTag).</summary>
        public void AddCategoryTag(int tagId, string tagName, bool usableForCreate = true)
        {
            lock (m_Lock) m_Tags.Add(new Dictionary<string, object> { { "tag_id", tagId }, { "tag_name", tagName }, { "usable_for_create", usableForCreate } });
        }

        /// <summary>
        /// Adds a stage made by a user. stageJson is the creator's stage file, PartsStorageManager's JSON
        /// (title, category_tag_id, description, cleared_flag and the thumbnails are read from it).
        /// </summary>
        public CraftStage AddStage(int creatorId, string stageJson, int state = CraftStage.PUBLISHED, DateTime? createdAt = null,
            bool featured = false, string appVersion = "1.0.0")
        {
            lock (m_Lock)
            {
                if (!m_Users.ContainsKey(creatorId)) throw new ArgumentException("unknown creator " + creatorId);
                JsonElement file;
                using (var doc = JsonDocument.Parse(stageJson)) file = doc.RootElement.Clone();
                var stage = new CraftStage
                {
                    CraftId = m_NextCraftId++,
                    CreatorId = creatorId,
                    SlotNo = m_Stages.Values.Count(s => s.CreatorId == creatorId),
                    AppVersion = appVersion,
                    Title = Str(file, "title"),
                    CategoryTagId = Int(file, "category_tag_id"),
                    Description = Str(file, "description"),
                    CreatorCleared = file.TryGetProperty("cleared_flag", out var c) && c.ValueKind == JsonValueKind.True,
                    CreatedAt = Seconds(createdAt ?? DateTime.Now),
                    Featured = featured,
                    State = state,
                    StageFile = file,
                };
                if (file.TryGetProperty("thumbnail", out var t) && t.ValueKind == JsonValueKind.Object) stage.Thumbnail = t;
                if (file.TryGetProperty("thumbnail_large", out var tl) && tl.ValueKind == JsonValueKind.Object) stage.ThumbnailLarge = tl;
                m_Stages.Add(stage.CraftId, stage);
                return stage;
            }
        }

        /// <summary>Changes a stage's state (CraftStage.PUBLISHED, DELETED, APPLYING, UNPUBLISHED).</summary>
        public void SetState(int craftId, int state)
        {
            lock (m_Lock) m_Stages[craftId].State = state;
        }

        public CraftStage GetStage(int craftId)
        {
            lock (m_Lock) return m_Stages.TryGetValue(craftId, out var s) ? s : null;
        }

        public CraftUser FindUser(string uuid)
        {
            lock (m_Lock) return m_Users.Values.FirstOrDefault(u => u.Uuid == uuid);
        }

        // ---- HTTP

        protected override void Answer(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath;
            string body;
            using (var r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
            Dictionary<string, object> result;
            lock (m_Lock)
            {
                Calls.Add(path);
                JsonElement req;
                using (var doc = JsonDocument.Parse(string.IsNullOrWhiteSpace(body) ? "{}" : body)) req = doc.RootElement.Clone();
                var user = m_Users.Values.FirstOrDefault(u => u.Uuid == ctx.Request.Headers["UUID"]);
                result = Route(path, req, user);
            }
            if (result == null)
            {
                ctx.Response.StatusCode = 404;
                return;
            }
            Reply(ctx.Response, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(JsonOut.Write(result)));
        }

        Dictionary<string, object> Route(string path, JsonElement req, CraftUser user)
        {
            switch (path)
            {
                case "/user/register": return Register();
                case "/user/auth": return Auth(req);
                case "/admin/findall": return AdminList(req, m_Stages.Values);
                case "/admin/reported": return AdminList(req, m_Stages.Values.Where(s => s.ReportCount > 0));
                case "/admin/reject": return AdminSetState(req, CraftStage.DELETED);
                case "/admin/close": return AdminSetState(req, CraftStage.UNPUBLISHED);
            }
            // The players' calls: for a logged-in user only.
            Func<Dictionary<string, object>> call;
            switch (path)
            {
                case "/master/categorytag": call = () => Ok("tag_data_list", m_Tags); break;
                case "/craft/featuring": call = () => List(req, user, s => s.Featured); break;
                case "/craft/newarrival":
                    call = () =>
                    {
                        var origin = Origin(req);
                        return List(req, user, s => s.CreatedAt > origin.AddHours(-24));
                    };
                    break;
                case "/craft/ranking": call = () => List(req, user, s => true); break;
                case "/follow/timeline": call = () => List(req, user, s => user.Follows.Contains(s.CreatorId)); break;
                case "/craft/search": call = () => Search(req, user); break;
                case "/craft/download": call = () => Download(req); break;
                case "/craft/detail": call = () => Detail(req, user); break;
                case "/craft/thumbnail": call = () => Thumbnail(req, false); break;
                case "/craft/thumbnaillarge": call = () => Thumbnail(req, true); break;
                case "/craft/review": call = () => Review(req, user); break;
                case "/craft/report": call = () => Report(req, user); break;
                case "/craft/thumbsup": call = () => Thumbsup(req, user); break;
                case "/craft/playdata": call = () => PlayData(req, user); break;
                case "/mylist/register": call = () => MylistRegister(req, user); break;
                case "/mylist/delete": call = () => MylistDelete(req, user); break;
                case "/follow/register": call = () => Follow(req, user, true); break;
                case "/follow/delete": call = () => Follow(req, user, false); break;
                default: return null;
            }
            return user == null ? Error(UNAUTHORIZED) : call();
        }

        // ---- Accounts

        CraftUser NewUser(string name)
        {
            var u = new CraftUser { UserId = m_NextUserId++, Uuid = Guid.NewGuid().ToString() };
            u.DisplayId = u.Uuid.Replace("-", "").Substring(0, 8).ToUpperInvariant();
            u.Name = name ?? "ゲスト" + u.UserId;
            m_Users.Add(u.UserId, u);
            return u;
        }

        Dictionary<string, object> Register()
        {
            var u = NewUser(null);
            return Ok("user_id", u.UserId, "uuid", u.Uuid, "display_id", u.DisplayId);
        }

        Dictionary<string, object> Auth(JsonElement req)
        {
            var uuid = Str(req, "uuid");
            var u = m_Users.Values.FirstOrDefault(x => x.Uuid == uuid);
            if (u == null) return Error(UNAUTHORIZED);
            return Ok("user_id", u.UserId, "display_id", u.DisplayId);
        }

        // ---- Lists

        Dictionary<string, object> List(JsonElement req, CraftUser user, Func<CraftStage, bool> which)
        {
            var origin = Origin(req);
            var rows = m_Stages.Values.Where(s => s.State == CraftStage.PUBLISHED && s.CreatedAt <= origin && which(s));
            return Ok("craft_summary_data_list", Page(req, rows).Select(s => Summary(s, user, false)).ToList());
        }

        Dictionary<string, object> Search(JsonElement req, CraftUser user)
        {
            var targets = Ints(req, "target_id_list");
            if (targets.Count == 0) targets = new List<int> { SEARCH_TITLE, SEARCH_DESCRIPTION, SEARCH_CREATOR };
            var words = req.TryGetProperty("target_list", out var tl) && tl.ValueKind == JsonValueKind.Array
                ? tl.EnumerateArray().Select(x => x.GetString()).Where(w => !string.IsNullOrWhiteSpace(w)).ToList() : new List<string>();
            var filters = new Dictionary<int, List<int>>();
            if (req.TryGetProperty("filter_list", out var fl) && fl.ValueKind == JsonValueKind.Array)
                foreach (var f in fl.EnumerateArray())
                {
                    int id = Int(f, "target_id");
                    if (!filters.ContainsKey(id)) filters[id] = new List<int>();
                    filters[id].Add(Int(f, "value"));
                }
            var origin = Origin(req);
            return List(req, user, s =>
            {
                var texts = new List<string>();
                if (targets.Contains(SEARCH_TITLE)) texts.Add(s.Title);
                if (targets.Contains(SEARCH_DESCRIPTION)) texts.Add(s.Description);
                if (targets.Contains(SEARCH_CREATOR)) texts.Add(m_Users[s.CreatorId].Name);
                if (!words.All(w => texts.Any(t => t != null && t.IndexOf(w, StringComparison.OrdinalIgnoreCase) >= 0))) return false;
                // values of one filter are alternatives; different filters must all hold
                return filters.All(kv => kv.Value.Any(v => Filter(kv.Key, v, s, origin)));
            });
        }

        static bool Filter(int target, int value, CraftStage s, DateTime origin)
        {
            switch (target)
            {
                case FILTER_DATE:
                    // 1 today, 2 this week (7 days), 3 this month (30 days)
                    if (value == 1) return s.CreatedAt.Date == origin.Date;
                    return s.CreatedAt > origin.AddDays(value == 2 ? -7 : -30);
                case FILTER_DIFFICULTY:
                    // star = difficulty vote: 1 HARD (3.5 and up), 2 NORMAL (2.0 to 3.5), 3 EASY (under 2.0)
                    double star = s.StarAggregated;
                    return value == 1 ? star >= 3.5 : value == 2 ? star >= 2.0 && star < 3.5 : star < 2.0;
                case FILTER_TAG:
                    return s.CategoryTagId == value;
                case FILTER_CLEAR_RATE:
                    // 1 under 25 %, 2 from 25 %, 3 from 50 %, 4 from 75 %
                    double rate = s.ClearRate;
                    return rate >= (value - 1) * 25.0 && (value >= 4 || rate < value * 25.0);
            }
            return true;
        }

        static IEnumerable<CraftStage> Page(JsonElement req, IEnumerable<CraftStage> rows)
        {
            int target = SORT_CREATED, order = 2;
            if (req.TryGetProperty("sort", out var sort) && sort.ValueKind == JsonValueKind.Object)
            {
                target = Int(sort, "target_id");
                order = Int(sort, "order");
            }
            Func<CraftStage, double> key;
            switch (target)
            {
                case SORT_PLAYED: key = s => s.PlayedCount; break;
                case SORT_CLEAR_RATE: key = s => s.ClearRate; break;
                case SORT_MYLIST: key = s => s.MylistCount; break;
                case SORT_THUMBSUP: key = s => s.ThumbsupCount; break;
                case SORT_STAR: key = s => s.StarAggregated; break;
                default: key = s => s.CreatedAt.Ticks; break;
            }
            var sorted = order == 1 ? rows.OrderBy(key).ThenBy(s => s.CraftId) : rows.OrderByDescending(key).ThenByDescending(s => s.CraftId);
            return sorted.Skip(Math.Max(0, Int(req, "offset"))).Take(Math.Max(0, Int(req, "limit")));
        }

        Dictionary<string, object> Summary(CraftStage s, CraftUser user, bool admin)
        {
            return new Dictionary<string, object>
            {
                { "craft_id", s.CraftId }, { "title", s.Title }, { "category_tag_id", s.CategoryTagId },
                { "created_at", s.CreatedAtText }, { "played_count", s.PlayedCount }, { "cleared_count", s.ClearedCount },
                { "mylist_count", s.MylistCount }, { "thumbsup_count", s.ThumbsupCount },
                // the admin tool reads the star as a whole number
                { "star_aggregated", admin ? (object)(int)Math.Round(s.StarAggregated) : new Real(s.StarAggregated) },
                { "clear_flag", user != null && user.Clears.Contains(s.CraftId) }, { "release_state", s.ReleaseState },
            };
        }

        // ---- One stage

        Dictionary<string, object> Download(JsonElement req)
        {
            if (!m_Stages.TryGetValue(Int(req, "craft_id"), out var s)) return Error(NOT_FOUND);
            if (s.State != CraftStage.PUBLISHED) return Error(BAD_REQUEST);
            return Ok("craft_data", s.StageFile);
        }

        Dictionary<string, object> Detail(JsonElement req, CraftUser user)
        {
            var list = Ints(req, "craft_id_list").Where(m_Stages.ContainsKey).Select(id => m_Stages[id]).Select(s =>
            {
                user.Reviews.TryGetValue(s.CraftId, out var star);
                return (object)new Dictionary<string, object>
                {
                    { "craft_id", s.CraftId }, { "title", s.Title }, { "craft_user_id", s.CreatorId },
                    { "craft_user_name", m_Users[s.CreatorId].Name }, { "category_tag_id", s.CategoryTagId },
                    { "description", s.Description }, { "craft_app_version", s.AppVersion }, { "created_at", s.CreatedAtText },
                    { "star_aggregated", new Real(s.StarAggregated) }, { "played_count", s.PlayedCount },
                    { "cleared_count", s.ClearedCount }, { "thumbsup_count", s.ThumbsupCount }, { "mylist_count", s.MylistCount },
                    { "thumbsup_flag", user.Likes.Contains(s.CraftId) }, { "mylist_flag", user.Mylist.Contains(s.CraftId) },
                    { "clear_flag", user.Clears.Contains(s.CraftId) }, { "favorite_flag", false }, { "star", new Real(star) },
                    { "follow_flag", user.Follows.Contains(s.CreatorId) }, { "release_state", s.ReleaseState },
                    { "star_count_list", Enumerable.Range(1, 5).Select(n => (object)new Dictionary<string, object> { { "star_num", n }, { "count", s.StarCounts[n - 1] } }).ToList() },
                };
            }).ToList();
            if (list.Count == 0) return Error(NOT_FOUND);
            return Ok("craft_detail_data_list", list);
        }

        Dictionary<string, object> Thumbnail(JsonElement req, bool large)
        {
            if (!m_Stages.TryGetValue(Int(req, "craft_id"), out var s)) return Error(NOT_FOUND);
            var t = large ? s.ThumbnailLarge : s.Thumbnail;
            if (t == null) return Error(NOT_FOUND);
            return Ok("thumbnail", t.Value);
        }

        // ---- Players' actions

        bool Published(JsonElement req, out CraftStage s)
        {
            return m_Stages.TryGetValue(Int(req, "craft_id"), out s) && s.State == CraftStage.PUBLISHED;
        }

        Dictionary<string, object> Review(JsonElement req, CraftUser user)
        {
            int star = Int(req, "star");
            if (!Published(req, out var s) || star < 1 || star > 5) return Error(BAD_REQUEST);
            if (user.Reviews.TryGetValue(s.CraftId, out var before)) s.StarCounts[before - 1]--;
            user.Reviews[s.CraftId] = star;
            s.StarCounts[star - 1]++;
            return Ok();
        }

        Dictionary<string, object> Report(JsonElement req, CraftUser user)
        {
            if (!Published(req, out var s)) return Error(BAD_REQUEST);
            if (user.Reports.Add(s.CraftId)) s.ReportCount++;
            return Ok();
        }

        Dictionary<string, object> Thumbsup(JsonElement req, CraftUser user)
        {
            if (!Published(req, out var s) || !user.Likes.Add(s.CraftId)) return Error(BAD_REQUEST);
            s.ThumbsupCount++;
            return Ok();
        }

        Dictionary<string, object> PlayData(JsonElement req, CraftUser user)
        {
            if (!m_Stages.TryGetValue(Int(req, "craft_id"), out var s)) return Error(NOT_FOUND);
            if (!req.TryGetProperty("play_data", out var play) || play.ValueKind != JsonValueKind.Object) return Error(BAD_REQUEST);
            s.PlayedCount += Math.Max(0, Int(play, "play_count"));
            s.ReplayCount += Math.Max(0, Int(play, "replay_count"));
            if (play.TryGetProperty("clear_data", out var clear) && clear.ValueKind == JsonValueKind.Object)
            {
                s.ClearedCount++;
                user.Clears.Add(s.CraftId);
            }
            return Ok();
        }

        Dictionary<string, object> MylistRegister(JsonElement req, CraftUser user)
        {
            // a stage being applied for may be kept on the list (it is playable once published)
            if (!m_Stages.TryGetValue(Int(req, "craft_id"), out var s) || s.State == CraftStage.DELETED || s.State == CraftStage.UNPUBLISHED)
                return Error(BAD_REQUEST);
            if (user.Mylist.Add(s.CraftId)) s.MylistCount++;
            return Ok();
        }

        Dictionary<string, object> MylistDelete(JsonElement req, CraftUser user)
        {
            foreach (var id in Ints(req, "craft_id_list"))
                if (user.Mylist.Remove(id) && m_Stages.TryGetValue(id, out var s)) s.MylistCount--;
            return Ok();
        }

        Dictionary<string, object> Follow(JsonElement req, CraftUser user, bool register)
        {
            int target = Int(req, "target_user_id");
            if (!m_Users.ContainsKey(target)) return Error(NOT_FOUND);
            if (target == user.UserId) return Error(BAD_REQUEST);
            if (register) user.Follows.Add(target);
            else user.Follows.Remove(target);
            return Ok();
        }

        // ---- Admin

        Dictionary<string, object> AdminList(JsonElement req, IEnumerable<CraftStage> rows)
        {
            var origin = Origin(req);
            return Ok("craft_summary_data_list", Page(req, rows.Where(s => s.CreatedAt <= origin)).Select(s => Summary(s, null, true)).ToList());
        }

        Dictionary<string, object> AdminSetState(JsonElement req, int state)
        {
            if (!m_Stages.TryGetValue(Int(req, "craft_id"), out var s)) return Error(NOT_FOUND);
            s.State = state;
            return Ok("craft_slot_data", new Dictionary<string, object>
            {
                { "craft_id", s.CraftId }, { "slot_no", s.SlotNo },
                { "app_version", int.Parse(s.AppVersion.Replace(".", ""), CultureInfo.InvariantCulture) },
                { "created_at", s.CreatedAtText }, { "clear_flag", s.CreatorCleared }, { "public_flag", s.State == CraftStage.PUBLISHED },
                { "title", s.Title }, { "category_tag_id", s.CategoryTagId }, { "description", s.Description },
            });
        }

        // ---- Helpers

        static Dictionary<string, object> Error(int code) { return new Dictionary<string, object> { { "error_code", code } }; }

        static Dictionary<string, object> Ok(params object[] keyValues)
        {
            var d = new Dictionary<string, object> { { "error_code", OK } };
            for (int i = 0; i + 1 < keyValues.Length; i += 2) d[(string)keyValues[i]] = keyValues[i + 1];
            return d;
        }

        // The time the client's list was taken (origine_time, UNIX seconds); now when not given.
        static DateTime Origin(JsonElement req)
        {
            long t = req.TryGetProperty("origine_time", out var o) && o.ValueKind == JsonValueKind.Number ? o.GetInt64() : 0;
            return t > 0 ? DateTimeOffset.FromUnixTimeSeconds(t).LocalDateTime : Seconds(DateTime.Now);
        }

        static DateTime Seconds(DateTime t) { return new DateTime(t.Ticks - t.Ticks % TimeSpan.TicksPerSecond, t.Kind); }

        static int Int(JsonElement e, string name)
        {
            return e.TryGetProperty(name, out var v) && v.ValueKind == JsonValueKind.Number ? (int)v.GetDouble() : 0;
        }

        static string Str(JsonElement e, string name)
        {
            return e.TryGetProperty(name, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : "";
        }

        static List<int> Ints(JsonElement e, string name)
        {
            return e.TryGetProperty(name, out var v) && v.ValueKind == JsonValueKind.Array
                ? v.EnumerateArray().Where(x => x.ValueKind == JsonValueKind.Number).Select(x => (int)x.GetDouble()).ToList() : new List<int>();
        }
    }
}
