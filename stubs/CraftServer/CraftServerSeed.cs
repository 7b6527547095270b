// Stand-in for the craft web API server: its demo data. The folder seed/ beside this file holds seed.json (users,
// category tags and the stages, each stage file as the craft app saves it: PartsStorageManager's JSON with its
// thumbnails) and the stage files it names. The host loads it at start; a test may load it too.
// Not a project: the host and the tests link this folder's files in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace CraftServerStandIn
{
    public sealed partial class CraftServer
    {
        /// <summary>
        /// Adds the users, category tags and stages of a seed folder (seed.json and the stage files it names).
        /// Returns the users by their key in seed.json.
        /// </summary>
        public Dictionary<string, CraftUser> Seed(string folder)
        {
            var users = new Dictionary<string, CraftUser>();
            using var doc = JsonDocument.Parse(File.ReadAllText(Path.Combine(folder, "seed.json")));
            var root = doc.RootElement;
            foreach (var u in root.GetProperty("users").EnumerateArray())
                users[u.GetProperty("key").GetString()] = AddUser(u.GetProperty("name").GetString());
            foreach (var t in root.GetProperty("category_tags").EnumerateArray())
                AddCategoryTag(t.GetProperty("tag_id").GetInt32(), t.GetProperty("tag_name").GetString(),
                    t.TryGetProperty("usable_for_create", out var usable) && usable.ValueKind == JsonValueKind.True);
            foreach (var s in root.GetProperty("stages").EnumerateArray())
            {
                var file = File.ReadAllText(Path.Combine(folder, s.GetProperty("file").GetString()));
                var hours = s.TryGetProperty("created_hours_ago", out var h) ? h.GetDouble() : 0;
                AddStage(users[s.GetProperty("creator").GetString()].UserId, file, CraftStage.PUBLISHED, DateTime.Now.AddHours(-hours),
                    s.TryGetProperty("featured", out var f) && f.ValueKind == JsonValueKind.True);
            }
            return users;
        }
    }
}
