/*
 * Tests the option layer from a fresh start. The first test mutes the sound, follows both links,
 * sends feedback and closes back to stage select, then restarts to see the mute kept. The second
 * asks to delete the downloaded assets, answers no and then yes; only the yes deletes the folder
 * and requests a quit.
 */
using System.IO;
using jp.co.zenvelia.resman.util;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The option layer, reached from the title through the stage select header's menu button.</summary>
    public class OptionsTests : GameTest
    {
        [Fact]
        public void Sound_off_is_saved_and_restored_on_the_next_start_links_feedback_and_close_work()
        {
            StartApp();
            OpenOptions();
            Assert.False(SoundManagerScript.Instance.Mute);

            Press("OPT_SOUND");
            Assert.True(SoundManagerScript.Instance.Mute);
            // The mute is stored in PlayerPrefs under "SoundMute" as 1, which the next StartApp
            // reads back.
            Assert.Equal(1, PlayerPrefs.GetInt("SoundMute", 0));

            Press("OPT_OFFICIAL_LINK");
            Press("OPT_FOLLOW");
            // The URLs are listed in the order the two buttons were pressed.
            Assert.Equal(new[] { "http://www.vendor.example/contents/q/", "https://twitter.com/ExampleGameJa" }, Application.OpenedURLs);

            Press("OPT_SEND_FEEDBACK");
            // Assert.Single also requires that exactly one feedback was sent.
            Assert.Contains("UserID : " + GameData.UserID, Assert.Single(SNSManager.Feedbacks));

            Press("OPT_NICONAMA");
            Press("OPT_CLOSE");
            Assert.Equal("STAGE_SELECT", Scenes.ActiveLayer());
            NoScriptExceptions();

            // 次の起動でも消音のまま
            StartApp();
            // The mute comes back on a new start, so it is read from the stored preference.
            Assert.True(SoundManagerScript.Instance.Mute);
            NoScriptExceptions();
        }

        [Fact]
        public void Deleting_the_downloaded_assets_asks_first_then_deletes_them_and_quits()
        {
            StartApp();
            OpenOptions();
            string downloaded = AssetUtil.GetDownloadedAssetPath(null);
            Assert.True(Directory.Exists(downloaded));

            Press("OPT_ASSETBUNDLE_DELETE");
            // Twenty frames let the confirmation dialog appear before its button is pressed.
            Engine.Frames(20);
            Press("RightButton");       // NO
            Engine.Frames(20);
            Assert.True(Directory.Exists(downloaded));
            Assert.False(Engine.QuitRequested);

            Press("OPT_ASSETBUNDLE_DELETE");
            Engine.Frames(20);
            Press("LeftButton");        // YES
            // The wait's result is not asserted here, because the checks below cover both the
            // deletion and the quit.
            Engine.RunUntil(() => Engine.QuitRequested, 60);
            Assert.False(Directory.Exists(downloaded));
            Assert.True(Engine.QuitRequested);
            NoScriptExceptions();
        }
    }
}
