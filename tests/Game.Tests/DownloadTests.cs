/*
 * Checks which files the start downloads from an asset server serving a copy of the shipped files.
 * The first test runs the app once to the title so every asset is on the device, then changes the
 * menu BGM. It changes either its bytes together with its CRC in the asset list, or its version in
 * that list. It then expects the second start to fetch exactly the list, the manifest and that one
 * file. The second test serves bytes that no longer match the listed CRC, retries through the OK
 * dialog, and then restores the file so the retry succeeds.
 */
using System.IO;
using System.Linq;
using jp.co.zenvelia.resman.util;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The start's download: only what changed (CRC or version) comes again; a broken file is reported.</summary>
    public class DownloadTests : GameTest
    {
        const string ListPath = "allassetinformations/assetinformations.infos";
        const string MenuBgm = "audio/stage01_menubgm.aud";

        [Theory]
        [InlineData("crc32")]
        [InlineData("version")]
        public void A_changed_asset_downloads_again_the_same_ones_do_not(string change)
        {
            StartToTitle();
            // One appended newline byte makes the content, and so its CRC, differ from the shipped
            // file; Serve writes it and puts the new CRC in the list.
            byte[] data = File.ReadAllBytes(Path.Combine(Cdn, MenuBgm)).Concat(new[] { (byte)'\n' }).ToArray();
            if (change == "crc32")
                Serve(MenuBgm, data);
            else
                SetInList(MenuBgm, change, "2");
            // Taken before the relaunch, so Skip(served) leaves only the requests of the second
            // start.
            int served = Assets.Served.Length;

            Launch();
            Assert.True(Engine.RunUntil(() => Scenes.ActiveLayer() == "TITLE"));

            // Both sides are sorted, so the order of the downloads does not matter.
            Assert.Equal(new[] { ListPath, "assetbundlemanifest/assetbundlemanifest.abmanifest", MenuBgm }.OrderBy(p => p),
                Assets.Served.Skip(served).OrderBy(p => p));
            Assert.Equal(File.ReadAllBytes(Path.Combine(Cdn, MenuBgm)), File.ReadAllBytes(Downloaded(MenuBgm)));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void A_file_with_a_wrong_crc_is_reported_and_downloaded_again_after_ok()
        {
            byte[] good = File.ReadAllBytes(Path.Combine(Cdn, MenuBgm));
            // The list still holds the old CRC, so the downloaded file fails its check.
            File.WriteAllBytes(Path.Combine(Cdn, MenuBgm), good.Concat(new[] { (byte)'\n' }).ToArray());

            Launch();
            Assert.True(Engine.RunUntil(() => Find("OK") != null));
            Assert.Contains(Log, l => l.Contains("CRC32 invalid"));
            // The file that failed the check is not left on the device.
            Assert.False(File.Exists(Downloaded(MenuBgm)));

            Press("OK");
            Assert.True(Engine.RunUntil(() => Find("OK") != null));
            // Each OK retries the download, so the BGM has now been requested twice.
            Assert.Equal(2, Assets.Served.Count(p => p == MenuBgm));

            // With the shipped bytes back, the next retry matches the listed CRC and the start
            // goes on to the migration dialog.
            File.WriteAllBytes(Path.Combine(Cdn, MenuBgm), good);
            Press("OK");
            Assert.True(Engine.RunUntil(() => Find(MigrationDialogClose) != null));
            Assert.Equal(good, File.ReadAllBytes(Downloaded(MenuBgm)));
            Assert.Empty(Engine.Exceptions);
        }

        string Downloaded(string assetPath)
        {
            var info = ScriptableObject.CreateInstance<jp.co.zenvelia.resman.res.AssetInformation>();
            info.assetPath = assetPath;
            return AssetUtil.GetDownloadedAssetPath(info);
        }
    }
}
