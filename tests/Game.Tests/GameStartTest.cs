using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Starts the game as the host does: the asset server on a copy of the shipped asset files (a test may change
    /// them), the host's scenes, "00_Q_Initialize". The game's log is collected in Log.
    /// </summary>
    public abstract class GameStartTest : EngineTest
    {
        protected readonly string Cdn;
        protected readonly AssetServer Assets;
        protected readonly List<string> Log = new List<string>();

        protected GameStartTest()
        {
            Cdn = Path.Combine(DataRoot, "cdn");
            var shipped = Path.Combine(AppContext.BaseDirectory, "AssetServer", "files");
            foreach (var f in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
            {
                var to = Path.Combine(Cdn, Path.GetRelativePath(shipped, f));
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(f, to);
            }
            Assets = AssetServer.Start(Cdn);
            UnityEngine.Debug.Output = Log.Add;
        }

        public override void Dispose()
        {
            UnityEngine.Debug.Output = Console.WriteLine;
            Assets.Dispose();
            base.Dispose();
        }

        /// <summary>A start of the app: the process's state is gone, the data root stays.</summary>
        protected void Boot()
        {
            Engine.Reset(DataRoot);
            typeof(AssetBundleLoaderLayerScript).GetField("isInitialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            typeof(SavedataTransferCaution).GetField("ms_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            GameData.GameInitialize = false;
            GameData.IsSubmitedKey = false;
            jp.co.zenvelia.resman.net.DownloadQueue.BaseUrl = Assets.BaseUrl;
            Scenes.Register();
            SceneManager.LoadScene("00_Q_Initialize");
        }

        /// <summary>The first start of an install: the player declines the save-data migration offer.</summary>
        protected void StartToTitle()
        {
            Boot();
            Assert.True(Engine.RunUntil(() => Active("INIT_MIGRATION_DIALOG_CLOSE") != null));
            Press("INIT_MIGRATION_DIALOG_CLOSE");
            Assert.True(Engine.RunUntil(() => Scenes.ActiveLayer() == "TITLE"));
        }

        protected static GameObject Active(string name)
        {
            return UnityEngine.Object.FindObjectsOfType<Collider2D>().Select(c => c.gameObject).FirstOrDefault(g => g.name == name);
        }

        /// <summary>Taps the button NAME where it is on screen.</summary>
        protected static void Press(string name)
        {
            Engine.Tap(Camera.main.WorldToScreenPoint(Active(name).GetComponent<Collider2D>().bounds.center));
            Engine.Frames(3);
        }
    }
}
