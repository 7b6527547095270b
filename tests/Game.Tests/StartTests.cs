/*
 * Drives the app from launch to the title layer and checks what that start leaves behind:
 * downloaded asset bundles, the stage composition, a user ID and the tutorial flags. The second
 * test starts twice and compares the server's served paths from before and after the relaunch, so
 * the second start is judged only by what it fetched anew.
 */
using System.IO;
using System.Linq;
using jp.co.zenvelia.resman.res;
using jp.co.zenvelia.resman.util;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>From "00_Q_Initialize" through the asset download to the title.</summary>
    public class StartTests : GameTest
    {
        [Fact]
        public void First_start_downloads_the_assets_loads_the_composition_and_reaches_the_title()
        {
            StartToTitle();

            // Loads the asset list from the Cdn folder's bundle file, separately from the app, as
            // the list that every downloaded asset is checked against.
            var list = AssetBundle.LoadFromFile(Path.Combine(Cdn, "allassetinformations", "assetinformations.infos")).LoadAsset<AllAssetInformations>("assetinformations");
            // The packed archive is unpacked into its questions and not kept.
            Assert.All(list.assetInformations.Where(i => !(i is PackedAssetInformations)), i => Assert.True(AssetUtil.ExistDownloadedAsset(i), i.assetPath));
            Assert.Equal(6, StageCompositionManager.Instance.compositionData.stageList.Count);
            Assert.False(string.IsNullOrEmpty(GameData.UserID));
            Assert.True(GameData.IsTutorial);
            Assert.True(GameData.CheckFlag(0, 0));
            Assert.Empty(Engine.Exceptions);
            // The log must also hold no line that the game wrote as a warning or an error, not
            // merely no exceptions.
            Assert.DoesNotContain(Log, l => l.StartsWith("Warning: ") || l.StartsWith("Error: "));
        }

        [Fact]
        public void Second_start_reaches_the_title_by_itself_and_downloads_only_the_asset_list()
        {
            StartToTitle();
            // Remembers how many paths the first start was served, so only the relaunch's requests
            // are compared below.
            int served = Assets.Served.Length;

            Launch();
            Assert.True(Engine.RunUntil(() => Scenes.ActiveLayer() == "TITLE"));

            Assert.Equal(new[] { "allassetinformations/assetinformations.infos", "assetbundlemanifest/assetbundlemanifest.abmanifest" },
                Assets.Served.Skip(served).OrderBy(p => p));
            Assert.Empty(Engine.Exceptions);
        }
    }
}
