using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading;
using Xunit;

// Progress survives a real restart: the example runs as a child process twice on one data folder.
public class SaveAndReloadTests
{
    [Fact]
    public void MoneyEarnedBeforeQuitIsThereAfterARestart()
    {
        string dataDir = Path.Combine(Path.GetTempPath(), "game-restart-" + Guid.NewGuid().ToString("N"));
        try
        {
            string first = ExampleProcess.Run(dataDir, "click icon\nwait 1.2\nshow\nquit\n");
            string earned = MoneyShown(first);
            Assert.NotEqual("$0.00", earned);

            // On loading, the game resumes a business run saved less than its run time ago by the
            // clock; the stand-in's game time runs ahead of the clock, so let a second pass.
            Thread.Sleep(1100);

            // A business the save doesn't know yet, as after an update that adds one, starts locked.
            JsonArray products = JsonNode.Parse((string)ExampleProcess.Prefs(dataDir)["3_user_main_data"]["value"]).AsArray();
            products.RemoveAt(products.Count - 1);
            ExampleProcess.SetPref(dataDir, "3_user_main_data", "string", products.ToJsonString());

            string second = ExampleProcess.Run(dataDir, "show\nquit\n");
            Assert.Equal(earned, MoneyShown(second));
            Assert.Contains("  9/unlock_name: Agri Empire\n  9/lock_number: $50.000 Billion\n", second);
        }
        finally
        {
            if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
        }
    }

    private static string MoneyShown(string output)
    {
        string line = output.Split('\n').Select(l => l.TrimEnd('\r')).LastOrDefault(l => l.StartsWith("  money: "));
        Assert.True(line != null, "no money label in:\n" + output);
        return line.Substring("  money: ".Length);
    }
}
