using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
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
            string first = RunExample(dataDir, "click icon\nwait 1.2\nshow\nquit\n");
            string earned = MoneyShown(first);
            Assert.NotEqual("$0.00", earned);

            // On loading, the game resumes a business run saved less than its run time ago by the
            // clock; the stand-in's game time runs ahead of the clock, so let a second pass.
            Thread.Sleep(1100);

            string second = RunExample(dataDir, "show\nquit\n");
            Assert.Equal(earned, MoneyShown(second));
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

    // Starts Example.dll (beside the tests) with the data folder, types the commands, returns what it printed.
    private static string RunExample(string dataDir, string commands)
    {
        string dotnet = Environment.GetEnvironmentVariable("DOTNET_HOST_PATH");
        var info = new ProcessStartInfo(string.IsNullOrEmpty(dotnet) || !File.Exists(dotnet) ? "dotnet" : dotnet)
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
            WorkingDirectory = AppContext.BaseDirectory,
        };
        info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
        info.Environment["GAME_DATA_DIR"] = dataDir;
        using (Process process = Process.Start(info))
        {
            var error = process.StandardError.ReadToEndAsync();
            process.StandardInput.Write(commands);
            process.StandardInput.Close();
            var output = process.StandardOutput.ReadToEndAsync();
            if (!process.WaitForExit(120000))
            {
                process.Kill(true);
                Assert.Fail("the example did not end");
            }
            Assert.True(process.ExitCode == 0, "exit code " + process.ExitCode + ":\n" + output.Result + error.Result);
            return output.Result;
        }
    }
}
