using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A clean engine with its own temporary save folder.</summary>
public abstract class EngineTest : IDisposable
{
    protected readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "toe-tests-" + Guid.NewGuid().ToString("N"));

    protected EngineTest()
    {
        StandIn.Reset();
        Directory.CreateDirectory(SaveFolder);
        StandIn.PersistentDataPath = SaveFolder;
    }

    public void Dispose()
    {
        StandIn.Reset();
        if (Directory.Exists(SaveFolder)) Directory.Delete(SaveFolder, true);
    }
}
