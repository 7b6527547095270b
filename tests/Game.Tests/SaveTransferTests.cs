/*
 * Models two devices as separate data roots under DataRoot that share one game server.
 * PublishOnDeviceA makes progress on device A, mutes the sound and publishes a code through the
 * options; the code is read back from PlayerPrefs. EnterCodeOnFirstStart launches another root and
 * submits that code in the first-start dialog. The tests cover a successful transfer, a cancelled
 * code, a reused code, data from a newer version, data altered on the server, and entry from the
 * options. Dispose restores Application.version, which one test changes.
 */
using System.Collections.Generic;
using System.IO;
using MiniJSON;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// A save transfer from one device (data root) to another through the game server: the code is published
    /// in the options and entered on the other device's first start (or in its options).
    /// </summary>
    public class SaveTransferTests : GameTest
    {
        /// <summary>
        /// Separate folders keep the two devices' saves and preferences apart.
        /// </summary>
        string DeviceA { get { return Path.Combine(DataRoot, "deviceA"); } }
        string DeviceB { get { return Path.Combine(DataRoot, "deviceB"); } }

        public override void Dispose()
        {
            // Puts back the version that the newer-version test raises, before the base teardown
            // runs.
            Application.version = "1.9.0";
            base.Dispose();
        }

        // On device A: some progress, sound off, then publish a transfer code from the options; the app restarts and
        // shows the code. Returns the code.
        string PublishOnDeviceA()
        {
            StartApp(DeviceA);
            // Sets flags for questions 0 and 1 of page 0 and a clear count of 3, then saves. These
            // are the values the receiving device is checked for.
            GameData.FlagOn(0, 0, -1, true, false);
            GameData.FlagOn(0, 1, -1, true, false);
            GameData.SaveClearCnt(0, 3);
            GameData.Save();
            OpenOptions();
            Press("OPT_SOUND");
            Press("OPT_SAVE_MIGRATION");
            Press("OPT_TRANSFER_CAUTION_NEXT");
            // After the caution page the transfer pages show "2 / 6".
            Assert.Equal("2 / 6", Text("PageNum"));
            Press("OPT_TRANSFER_ID_PUBLISH");
            Press("OPT_TRANSFER_CHECK_YES");
            // Publishing restarts the app, so the wait allows up to 200 frames for the code
            // screen.
            Assert.True(Engine.RunUntil(() => Find("INIT_TRANSFER_CANCEL") != null, 200), "no transfer code shown");
            // The published code is kept in PlayerPrefs under TransferCode_KEY, with an empty
            // default if it is missing.
            string code = PlayerPrefs.GetString(GameData.TransferCode_KEY, "");
            Assert.Contains(code, Text("ResultText"));
            NoScriptExceptions();
            return code;
        }

        // On device B's (or the given device's) first start: the transfer-code dialog, the code typed and sent.
        void EnterCodeOnFirstStart(string code, string device = null)
        {
            // Without a device, the code goes to device B.
            Launch(device ?? DeviceB);
            // A first start can take long, so the wait allows up to 3000 frames for the
            // transfer-code dialog.
            Assert.True(Engine.RunUntil(() => Find("INIT_MIGRATION_CODE_SEND") != null, 3000), "no transfer-code dialog");
            Press("INIT_MIGRATION_CODE_INPUT");
            TypeText(code);
            Press("INIT_MIGRATION_CODE_SEND");
            // Twenty frames give the server's reply time to show.
            Engine.Frames(20);
        }

        [Fact]
        public void Progress_published_on_one_device_arrives_on_the_other()
        {
            string userA = null;
            string code = PublishOnDeviceA();
            // The user ID is taken right after publishing, before another device's start replaces
            // GameData.
            userA = GameData.UserID;

            EnterCodeOnFirstStart(code);
            Assert.Equal("引き継ぎが完了しました。", Text("text"));
            Press("ui_000022_TextButtonBig(Clone)");
            Assert.True(Engine.RunUntil(() => Scenes.ActiveLayer() == "TITLE", 300));

            // Device B takes over A's user ID, flags 0 and 1 but not 2, the clear count of 3 and
            // the mute.
            Assert.Equal(userA, GameData.UserID);
            Assert.True(GameData.CheckFlag(0, 0, true) && GameData.CheckFlag(0, 1, true));
            Assert.False(GameData.CheckFlag(0, 2, true));
            Assert.Equal(3, GameData.GetClearCnt(0));
            Assert.True(SoundManagerScript.Instance.Mute);
            // A finished transfer leaves no TransferStart key behind.
            Assert.False(PlayerPrefs.HasKey(GameData.TransferStart));
            NoScriptExceptions();

            // 発行した端末を起動し直す: コード入力のダイアログを閉じるとコードが出るが、引き継ぎ済みなので取り消せない
            Launch(DeviceA);
            // Restarting device A shows the code-input dialog again; closing it leads to the
            // published code.
            Assert.True(Engine.RunUntil(() => Find(MigrationDialogClose) != null, 3000));
            Press(MigrationDialogClose);
            Assert.True(Engine.RunUntil(() => Find("INIT_TRANSFER_CANCEL") != null, 100));
            Press("INIT_TRANSFER_CANCEL");
            Engine.Frames(5);
            // Cancelling a code that was already used shows the same "[553]" text that a third
            // device gets for a reused code.
            Assert.Contains("[553]", Text("text"));
            NoScriptExceptions();
        }

        [Fact]
        public void A_code_not_yet_used_can_be_cancelled_and_then_no_longer_entered()
        {
            string code = PublishOnDeviceA();
            Press("INIT_TRANSFER_CANCEL");
            // 01_Q_Mainに戻り、止めておいたレイヤー(オプション)が続く
            Assert.True(Engine.RunUntil(() => Engine.ActiveScene == "01_Q_Main" && Scenes.ActiveLayer() == "OPTION", 300), "device A did not go on after the cancel");
            // The cancel removes the stored code from device A.
            Assert.False(PlayerPrefs.HasKey(GameData.TransferCode_KEY));

            EnterCodeOnFirstStart(code);
            Assert.StartsWith("アカウント", Text("text"));
            // A refused code leaves the new device without a user ID.
            Assert.Equal("", PlayerPrefs.GetString("UserID", ""));
            NoScriptExceptions();
        }

        [Fact]
        public void A_used_code_is_refused()
        {
            string code = PublishOnDeviceA();
            EnterCodeOnFirstStart(code);
            Press("ui_000022_TextButtonBig(Clone)");

            // A third data root enters the code that device B already used.
            EnterCodeOnFirstStart(code, Path.Combine(DataRoot, "deviceC"));
            Assert.Contains("[553]", Text("text"));
            // The refused device gets none of A's progress.
            Assert.False(GameData.CheckFlag(0, 1, true));
            NoScriptExceptions();
        }

        [Fact]
        public void Data_from_a_newer_app_version_asks_for_an_update_and_is_not_applied()
        {
            // The data is published under a higher version and entered under 1.9.0, so the
            // receiving app is older than the data.
            Application.version = "2.0.0";
            string code = PublishOnDeviceA();

            Application.version = "1.9.0";
            EnterCodeOnFirstStart(code);
            Assert.Contains("アップデート", Text("text"));
            Assert.False(GameData.CheckFlag(0, 1, true));
            Assert.Equal("", PlayerPrefs.GetString("UserID", ""));
            NoScriptExceptions();
        }

        [Fact]
        public void Data_changed_after_its_HMAC_was_taken_is_refused()
        {
            string code = PublishOnDeviceA();

            // 預けたデータが途中で書き換わる(クリアを増やす)
            string server = Path.Combine(GameServer.Root, "server.json");
            // Edits the server's stored transfer directly, so the HMAC taken at publish time no
            // longer matches the data.
            var db = (Dictionary<string, object>)Json.Deserialize(File.ReadAllText(server));
            var transfer = (Dictionary<string, object>)((Dictionary<string, object>)db["transfers"])[code];
            // Raises index 2's clear from 0 to 1. The match depends on the serialized text having
            // no spaces; otherwise Replace changes nothing.
            transfer["json"] = ((string)transfer["json"]).Replace("\"index\":2,\"clear\":0", "\"index\":2,\"clear\":1");
            File.WriteAllText(server, Json.Serialize(db));

            EnterCodeOnFirstStart(code);
            Engine.Frames(20);
            Assert.Equal("引き継ぎに失敗しました。", Text("text"));
            // The altered clear is not applied, and no user ID is set.
            Assert.False(GameData.CheckFlag(0, 2, true));
            Assert.Equal("", PlayerPrefs.GetString("UserID", ""));
            NoScriptExceptions();
        }

        [Fact]
        public void Entering_a_code_in_the_options_replaces_this_devices_progress()
        {
            string code = PublishOnDeviceA();

            // Device B starts normally with its own save, then enters the code from the options.
            StartApp(DeviceB);
            OpenOptions();
            Press("OPT_SAVE_MIGRATION");
            Press("OPT_TRANSFER_ENTER_ID");
            Press("OPT_MIGRATION_CODE_INPUT");
            TypeText(code);
            Press("OPT_MIGRATION_CODE_SEND");
            Engine.Frames(10);
            Assert.Equal("データの引き継ぎが完了しました。", Text("text"));
            Press("ui_000022_TextButtonBig(Clone)");

            // 初期化レイヤーからゲームデータを読み直す(01_Q_Mainを読み直す)
            Assert.Equal("INIT", Scenes.ActiveLayer());
            // After the transfer the game goes through the INIT layer and reloads 01_Q_Main, so
            // the checks wait until GameData reports it is initialized.
            Assert.True(Engine.RunUntil(() => Engine.ActiveScene == "01_Q_Main" && GameData.GameInitialize, 300));
            Engine.Frames(10);
            Assert.True(GameData.CheckFlag(0, 1, true));
            Assert.Equal(3, GameData.GetClearCnt(0));
            Assert.True(SoundManagerScript.Instance.Mute);
            NoScriptExceptions();
        }
    }
}
