using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One game, started as the example starts it (booted until the main screen is up), in a data folder
// of its own; the tests of the "Game" collection share it. FirstScreen is what `show` printed then.
public class GameFixture
{
    public readonly string DataDir;
    public readonly bool Booted;
    public readonly string FirstScreen;

    public GameFixture()
    {
        DataDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
        Host.Start();
        Booted = Host.Boot();
        FirstScreen = Host.Show();
    }
}

[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<GameFixture>
{
}
