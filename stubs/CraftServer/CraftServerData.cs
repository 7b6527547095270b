// Stand-in for the craft web API server (the server behind QCraftWebApiPreference.BaseUrl): the data it keeps in
// memory (users, stages, thumbnails, likes, reviews, reports, follows, my-lists, category tags) and the JSON it writes.
// Not a project: the host and the tests link this folder's files in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace CraftServerStandIn
{
    /// <summary>A user of the craft service (players register themselves; creators are seeded).</summary>
    public sealed class CraftUser
    {
        public int UserId { get; internal set; }
        public string Uuid { get; internal set; }
        public string DisplayId { get; internal set; }
        public string Name { get; internal set; }
        internal readonly HashSet<int> Likes = new HashSet<int>();
        internal readonly Dictionary<int, int> Reviews = new Dictionary<int, int>();
        internal readonly HashSet<int> Reports = new HashSet<int>();
        internal readonly HashSet<int> Mylist = new HashSet<int>();
        internal readonly HashSet<int> Follows = new HashSet<int>();
        internal readonly HashSet<int> Clears = new HashSet<int>();

        public IReadOnlyCollection<int> MylistIds { get { return Mylist; } }
        public IReadOnlyCollection<int> FollowIds { get { return Follows; } }
        public IReadOnlyCollection<int> LikedIds { get { return Likes; } }
    }

    /// <summary>A stage ("craft"): the creator's stage file (PartsStorageManager's JSON) and its counters.</summary>
    public sealed class CraftStage
    {
        // release_state / 10000000
        public const int UNPUBLISHED = 0, PUBLISHED = 1, DELETED = 2, APPLYING = 3;

        public int CraftId { get; internal set; }
        public int CreatorId { get; internal set; }
        public int SlotNo { get; internal set; }
        public string AppVersion { get; internal set; }
        public string Title { get; internal set; }
        public int CategoryTagId { get; internal set; }
        public string Description { get; internal set; }
        public bool CreatorCleared { get; internal set; }
        public DateTime CreatedAt { get; internal set; }
        public bool Featured { get; internal set; }
        public int State { get; internal set; }
        public int PlayedCount { get; internal set; }
        public int ReplayCount { get; internal set; }
        public int ClearedCount { get; internal set; }
        public int ThumbsupCount { get; internal set; }
        public int MylistCount { get; internal set; }
        public int ReportCount { get; internal set; }
        public int[] StarCounts { get; } = new int[5];
        internal JsonElement StageFile;
        internal JsonElement? Thumbnail, ThumbnailLarge;

        public int ReleaseState { get { return State * 10000000; } }
        public double StarAggregated
        {
            get
            {
                int n = StarCounts.Sum();
                if (n == 0) return 0.0;
                double sum = 0;
                for (int i = 0; i < 5; i++) sum += (i + 1) * StarCounts[i];
                return Math.Round(sum / n, 2);
            }
        }
        public double ClearRate { get { return PlayedCount == 0 ? 0.0 : ClearedCount * 100.0 / PlayedCount; } }
        public string CreatedAtText { get { return CreatedAt.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture); } }
    }

    /// <summary>A JSON number that is always written with a decimal point (the client reads it as a double).</summary>
    internal struct Real
    {
        public readonly double Value;
        public Real(double v) { Value = v; }
    }

    /// <summary>Writes the response dictionaries as JSON: whole numbers as integers, Real with a decimal point.</summary>
    internal static class JsonOut
    {
        public static string Write(object value)
        {
            var sb = new StringBuilder();
            Append(sb, value);
            return sb.ToString();
        }

        static void Append(StringBuilder sb, object v)
        {
            switch (v)
            {
                case null: sb.Append("null"); break;
                case string s: sb.Append(JsonSerializer.Serialize(s)); break;
                case bool b: sb.Append(b ? "true" : "false"); break;
                case int i: sb.Append(i.ToString(CultureInfo.InvariantCulture)); break;
                case long l: sb.Append(l.ToString(CultureInfo.InvariantCulture)); break;
                case Real r:
                    var t = r.Value.ToString("R", CultureInfo.InvariantCulture);
                    sb.Append(t.IndexOfAny(new[] { '.', 'E', 'e' }) < 0 ? t + ".0" : t);
                    break;
                case JsonElement e: sb.Append(e.GetRawText()); break;
                case IDictionary<string, object> d:
                    sb.Append('{');
                    bool first = true;
                    foreach (var kv in d)
                    {
                        if (!first) sb.Append(',');
                        first = false;
                        sb.Append(JsonSerializer.Serialize(kv.Key)).Append(':');
                        Append(sb, kv.Value);
                    }
                    sb.Append('}');
                    break;
                case IEnumerable list:
                    sb.Append('[');
                    bool f = true;
                    foreach (var x in list)
                    {
                        if (!f) sb.Append(',');
                        f = false;
                        Append(sb, x);
                    }
                    sb.Append(']');
                    break;
                default: throw new ArgumentException("cannot write " + v.GetType());
            }
        }
    }
}
