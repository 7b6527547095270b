using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Each test starts from an empty world with its own data root (and its own game server store in it).</summary>
    public abstract class EngineTest : IDisposable
    {
        /// <summary>
        /// A new GUID per test instance, so no test reads the files another test saved.
        /// </summary>
        protected readonly string DataRoot = Path.Combine(Path.GetTempPath(), "q-tests", Guid.NewGuid().ToString("N"));

        protected EngineTest()
        {
            Engine.Reset(DataRoot);
            GameServer.Root = Path.Combine(DataRoot, "server");
        }

        public virtual void Dispose()
        {
            Engine.Reset(DataRoot);
            // A folder that cannot be deleted is left in the temp path rather than failing the
            // test.
            try { Directory.Delete(DataRoot, true); } catch (IOException) { }
        }
    }
}
