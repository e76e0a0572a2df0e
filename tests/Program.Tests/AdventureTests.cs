using System;
using System.IO;
using LitJson;
using Xunit;

// Switching planets changes the whole game, so it runs in the example as a child process, on a data
// folder that starts with the guides seen (the bottom bar's adventure_event shows) and money on
// level 1 (saved key 3_user_money; level 1's id is 3, Africa's 1, Europe's 2).
public class AdventureTests
{
    [Fact]
    public void SecondPlanetIsBoughtWithMoneyAndLevelOneComesBack()
    {
        string dataDir = Path.Combine(Path.GetTempPath(), "adventure-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dataDir);
        string file = Path.Combine(dataDir, "playerprefs.json");
        try
        {
            // Harmless mistake: $500 Billion is below Africa's lock price of $1 Trillion.
            File.WriteAllText(file, Prefs(500, 2));
            string output = ExampleProcess.Run(dataDir, "click adventure_event\nshow\nclick 1\nwait 3\nshow\nquit\n");
            Assert.Contains("  map_item(Clone)/label: $1 Trillion", output);
            string after = output.Substring(output.IndexOf("waited 3s"));
            Assert.Contains("[WindowID_Adventure] AdventurePanel", after);
            Assert.Contains("  money: $500.000", after);
            Assert.Contains("  1/unlock_name: Corn Farm", after);

            File.WriteAllText(file, Prefs(3, 3));
            output = ExampleProcess.Run(dataDir, "click adventure_event\nclick 1\nwait 3\nshow\nclick adventure_event\nclick 3\nwait 3\nshow\nquit\n");
            string[] screens = output.Split("waited 3s");
            Assert.DoesNotContain("[WindowID_Adventure]", screens[1]);
            Assert.Contains("  money: Ω0.00", screens[1]);
            Assert.Contains("  1/unlock_name: Cocoa Grove", screens[1]);
            Assert.DoesNotContain("[WindowID_Adventure]", screens[2]);
            Assert.Contains("  money: $2.000", screens[2]);
            Assert.Contains("  1/unlock_name: Corn Farm", screens[2]);
            Assert.Equal("1", JsonMapper.ToObject(File.ReadAllText(file))["is_lauched_africa"]["value"].ToString());
        }
        finally
        {
            Directory.Delete(dataDir, true);
        }
    }

    private static string Prefs(int number, int per)
    {
        var prefs = new JsonData();
        prefs["key_showed_guide"] = Entry("[0,1,2,3,4,5,6,7,13]");
        prefs["3_user_money"] = Entry("{\"number\":" + number + ",\"per\":" + per + ",\"Tmp\":1}");
        return prefs.ToJson();
    }

    private static JsonData Entry(string value)
    {
        var entry = new JsonData();
        entry["type"] = "string";
        entry["value"] = value;
        return entry;
    }
}
