using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.Json;
using LitJson;
using Xunit;

// The example as a child process: a real start of the game, with fresh state, on a data folder.
internal static class ExampleProcess
{
    // Starts Example.dll (beside the tests) with the data folder and the other settings given, types the
    // commands, returns what it printed.
    public static string Run(string dataDir, string commands, params (string Name, string Value)[] settings)
    {
        using (Process process = Start(dataDir, settings))
        {
            var error = process.StandardError.ReadToEndAsync();
            process.StandardInput.Write(commands);
            process.StandardInput.Close();
            var output = process.StandardOutput.ReadToEndAsync();
            if (!process.WaitForExit(180000))
            {
                process.Kill(true);
                Assert.Fail("the example did not end");
            }
            Assert.True(process.ExitCode == 0, "exit code " + process.ExitCode + ":\n" + output.Result + error.Result);
            return output.Result;
        }
    }

    // Starts Example.dll with the data folder and the other settings given; the commands go to its input.
    public static Process Start(string dataDir, params (string Name, string Value)[] settings)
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
        foreach (var setting in settings) info.Environment[setting.Name] = setting.Value;
        return Process.Start(info);
    }

    // A new data folder whose saved values (PlayerPrefs) are the ones given: an int or a string each.
    public static string NewDataDir(params (string Key, object Value)[] prefs)
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        var saved = new Dictionary<string, object>();
        foreach (var pref in prefs) saved[pref.Key] = new { type = pref.Value is int ? "int" : "string", value = pref.Value };
        File.WriteAllText(Path.Combine(dir, "playerprefs.json"), JsonSerializer.Serialize(saved));
        return dir;
    }

    // The saved values (PlayerPrefs) in the data folder's playerprefs.json.
    public static JsonData Prefs(string dataDir)
    {
        return JsonMapper.ToObject(File.ReadAllText(Path.Combine(dataDir, "playerprefs.json")));
    }

    // Writes one saved value into the data folder's playerprefs.json.
    public static void SetPref(string dataDir, string key, string type, JsonData value)
    {
        JsonData prefs = Prefs(dataDir);
        prefs[key] = new JsonData();
        prefs[key]["type"] = type;
        prefs[key]["value"] = value;
        File.WriteAllText(Path.Combine(dataDir, "playerprefs.json"), prefs.ToJson());
    }
}
