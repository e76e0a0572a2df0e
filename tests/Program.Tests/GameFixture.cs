using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One game, started as the example starts it, in a data folder of its own; the tests of the
// "Game" collection share it.
public class GameFixture
{
    public readonly string DataDir;

    public GameFixture()
    {
        DataDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
        Host.Start();
        Host.RunFor(10);
    }
}

[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<GameFixture>
{
}
