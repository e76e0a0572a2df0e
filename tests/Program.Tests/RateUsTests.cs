using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using Xunit;

// The unlock popup and rate-us, in a game of their own: a paid-install player (the attribution answers
// non-organic, APPSFLYER_MEDIA_SOURCE) whose saved money is set to a quadrillion between two starts.
public class RateUsTests
{
    // Unlocking the fifth and the sixth business opens the unlock popup, bg closes it; after more than
    // five units of the sixth, rate-us opens, promising diamonds: rate_us_button goes to the store page
    // and adds 10 diamonds. Later declined (backwards), it is not asked again.
    [Fact]
    public void RateUsOpensAfterTheSixthBusinessAndKeepsTheAnswer()
    {
        string dataDir = Path.Combine(Path.GetTempPath(), "game-rateus-" + Guid.NewGuid().ToString("N"));
        string declineDir = dataDir + "-later";
        try
        {
            ExampleProcess.Run(dataDir, "quit\n", ("APPSFLYER_MEDIA_SOURCE", "googleadwords_int"));
            string prefsFile = Path.Combine(dataDir, "playerprefs.json");
            JsonNode prefs = JsonNode.Parse(File.ReadAllText(prefsFile));
            prefs["user_money"]["value"] = "{\"number\":1.0,\"per\":4,\"Tmp\":1}";
            File.WriteAllText(prefsFile, prefs.ToJsonString());
            Directory.CreateDirectory(declineDir);
            File.Copy(prefsFile, Path.Combine(declineDir, "playerprefs.json"));

            var buy = new StringBuilder("click 4/lock_item\nshow\nclick bg\nclick 5/lock_item\nclick bg\n");
            for (int i = 0; i < 6; i++) buy.Append("click 5/buttom_content\n");
            buy.Append("show\n");
            string rate = ExampleProcess.Run(dataDir, buy + "click rate_us_button\nclick 5/buttom_content\nshow\nquit\n");
            Assert.Contains("[WindowID_AchieveUnlocks] achieve_unlocks_pannel", rate);
            Assert.Matches(@"achieve_unlocks_label: Earned .* ranked at NO\.\d+", rate);
            Assert.Equal(2, Count(rate, "clicked bg"));
            Assert.Equal(1, Count(rate, "[WindowID_RateUs] RateUsPanel"));
            Assert.Contains("  MoneyUserLabel: ", rate);
            Assert.Contains("goToGooglePlayStore()", rate);
            Assert.Equal(new[] { "  diamond_count: 5", "  diamond_count: 15" }, Diamonds(rate));

            string later = ExampleProcess.Run(declineDir, buy + "click backwards\nclick 5/buttom_content\nshow\nquit\n");
            Assert.Equal(1, Count(later, "[WindowID_RateUs] RateUsPanel"));
            Assert.Contains("clicked backwards", later);
            Assert.Equal(new[] { "  diamond_count: 5" }, Diamonds(later));
            Assert.Equal(0, Count(ExampleProcess.Run(declineDir, "click 5/buttom_content\nshow\nquit\n"), "[WindowID_RateUs]"));
        }
        finally
        {
            if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
            if (Directory.Exists(declineDir)) Directory.Delete(declineDir, true);
        }
    }

    private static int Count(string output, string line)
    {
        return output.Split('\n').Count(l => l.TrimEnd('\r') == line);
    }

    private static string[] Diamonds(string output)
    {
        return output.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.StartsWith("  diamond_count: ")).Distinct().ToArray();
    }
}
