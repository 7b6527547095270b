using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Each test starts from an empty world with its own data root.</summary>
    public abstract class EngineTest : IDisposable
    {
        protected readonly string DataRoot = Path.Combine(Path.GetTempPath(), "q-tests", Guid.NewGuid().ToString("N"));

        protected EngineTest()
        {
            Engine.Reset(DataRoot);
        }

        public virtual void Dispose()
        {
            Engine.Reset(DataRoot);
            try { Directory.Delete(DataRoot, true); } catch (IOException) { }
        }
    }
}
