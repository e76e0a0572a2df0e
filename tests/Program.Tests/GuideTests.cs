using System;
using System.IO;
using System.Linq;
using System.Text;
using LitJson;
using Xunit;

// The new player's guides, played in the example as a child process on a fresh data folder: each
// guide's tap does the real thing, and the guides shown (key_showed_guide) are kept across a restart.
public class GuideTests
{
    // First start: four taps on the Wheat guide run Wheat ($4), the buy guide buys a second unit, the
    // manager guide hires Wheat's manager, the second-business guide unlocks Corn Farm once $50 are
    // earned. Each guide's event reaches the three analytics loggers. After a restart (with money given
    // in the save) no guide comes back; Wheat's 51st unit brings the buy-rate guide, whose tap sets x10.
    // The menu's Unlocks brings the achievement guide over the unlocks window; its tap opens the gallery.
    [Fact]
    public void NewPlayerIsLedThroughTheFirstGuidesAndTheyStayShown()
    {
        string dataDir = Path.Combine(Path.GetTempPath(), "game-guides-" + Guid.NewGuid().ToString("N"));
        try
        {
            string first = ExampleProcess.Run(dataDir, "show\n" + string.Concat(Enumerable.Repeat("click frame\nwait 1.5\n", 4))
                + "show\nclick buttom_content\nwait 0.5\nshow\nclick frame\nwait 2\nshow\nwait 30\nclick lock_bg\nwait 1\nshow\nquit\n");
            // Each show's windows, topmost first, end where the main screen's labels begin.
            string[] screens = first.Split("\n[WindowID_Login]");
            Assert.Contains("[WindowID_FirstProductClick] FirstProductClick\n  guide_label: Hi, I’m your assistant.", screens[0]);
            Assert.Contains("[WindowID_BuyFirstProduct] BuyFirstProduct\n  buttom_content: Buy\n  buy_money: $4.00", screens[1]);
            Assert.Contains("[WindowID_BuyManager] BuyManager", screens[2]);
            Assert.Contains("0/icon_number: 2\n", screens[3]);
            Assert.Contains("[WindowID_BuySecondProduct] BuySecondProduct\n  lock_bg: Unlock\n  unlock_name: Corn Farm", screens[3]);
            Assert.Matches(@"0/time_content_txt: [\d:]+ Auto", screens[4]);
            Assert.DoesNotContain("[WindowID_", screens[4]);
            Assert.Contains("1/product_number: $37.50", screens[5]);
            foreach (string logger in new[] { "[Umeng] event guide_on_begin label 'hire_manager'",
                "[GoogleAnalytics] event guide_on_begin / action / hire_manager value 0", "[Facebook] app event guide_on_begin {\"action\":\"hire_manager\"}" })
            {
                Assert.Single(first.Split('\n'), l => l == logger);
            }
            Assert.Equal("[0,4,6,7]", (string)ExampleProcess.Prefs(dataDir)["key_showed_guide"]["value"]);

            JsonData prefs = ExampleProcess.Prefs(dataDir);
            string moneyKey = prefs.Keys.Single(k => k.EndsWith("user_money"));
            prefs[moneyKey]["value"] = "{\"number\":100000.0,\"per\":0,\"Tmp\":1}";
            File.WriteAllText(Path.Combine(dataDir, "playerprefs.json"), prefs.ToJson());
            string second = ExampleProcess.Run(dataDir, "wait 1\nshow\n" + string.Concat(Enumerable.Repeat("click 0/buttom_content\n", 49))
                + "show\nclick frame\nwait 0.5\nshow\nclick menu\nclick 3/name\nshow\nclick frame\nwait 1\nshow\nquit\n");
            screens = second.Split("\n[WindowID_Login]");
            Assert.DoesNotContain("[WindowID_", screens[0]);
            Assert.Contains("[WindowID_ChangeBuyRate] ChangeBuyRate\n  frame: Change buy rate", screens[1]);
            Assert.Contains("0/icon_number: 51\n", screens[2]);
            Assert.Contains("  buy_number: x10\n", screens[3]);
            Assert.Contains("clicked 3/name\n[WindowID_AchievementGuide] Achievement\n  frame: Next unlock\n  unlocks_text: 25\n"
                + "  name_label: all\n  profit_label: x2\n[WindowID_Unlocks] unLocksPanel\n", screens[3]);
            Assert.Contains("waited 1s\n[WindowID_UnlockGallery] unlocksgalleryPanel\n  name: 25 Everything\n", screens[4]);
            Assert.DoesNotContain("[WindowID_AchievementGuide]", screens[4]);
            Assert.Equal("[0,4,6,7,8,10]", (string)ExampleProcess.Prefs(dataDir)["key_showed_guide"]["value"]);
        }
        finally
        {
            if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
        }
    }
}
