using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using LitJson;
using Xunit;

// Offline earnings, played as a player does: the example runs as a child process on one data folder,
// first to hire a manager and quit, then again "more than 90 seconds" later.
public class OfflineEarningsTests
{
    // First start: Wheat tapped 401 times ($401), Farmer Fred hired for $400 from the row's timer, quit.
    // The game measures the time away by the wall clock, so instead of waiting, the exit time saved on
    // quitting (playerprefs.json) is moved two minutes back, as if two minutes had passed. Then, on one
    // copy of the folder, the welcome window's Backwards_Button collects the earnings once; on another,
    // watch_buttonBG shows an ad (the stand-in completes it) and doubles them, the x5 offer's buy_button
    // with 5 diamonds (fewer than 10) opens the not-enough toast and the shop (or the daily offer) instead and changes nothing, and its
    // backwards_button keeps the double, which the earned window shows.
    [Fact]
    public void EarningsWhileAwayAreCollectedOnceOrDoubledByAnAd()
    {
        string dataDir = Path.Combine(Path.GetTempPath(), "game-offline-" + Guid.NewGuid().ToString("N"));
        string adDir = dataDir + "-ad";
        try
        {
            var play = new StringBuilder();
            for (int i = 0; i < 401; i++) play.Append("click 0/icon_parent\nwait 1.1\n");
            play.Append("click 0/time_content\nclick 1/hire\nquit\n");
            string first = ExampleProcess.Run(dataDir, play.ToString());
            Assert.Contains("clicked 1/hire", first);

            MoveExitTimeBack(dataDir, 120);
            CopyFolder(dataDir, adDir);

            // Collect: the welcome window shows the earnings; one tap adds them and closes it.
            string collect = ExampleProcess.Run(dataDir, "wait 1\nshow\nclick Backwards_Button\nwait 1\nshow\nclick Backwards_Button\nquit\n");
            Assert.Contains("[WindowID_Welcome] WelcomePanel", collect);
            Assert.Matches(@"offline_label: You were offline for 02:\d\d\.", collect);
            double earned = Amount(Between(collect, "  price: You earned ", "\n"));
            Assert.True(earned > 0, collect);
            double[] money = MoneyShown(collect);
            Assert.InRange(money[1] - money[0] - earned, 0, 3);
            Assert.Contains("no active object named Backwards_Button", collect);

            // Ad: the money doubles; x5 without 10 diamonds opens the shop; keep x2 shows the sum.
            string ad = ExampleProcess.Run(adDir, "wait 1\nshow\nclick watch_buttonBG\nwait 1\nshow\nclick buy_button\nwait 1\nshow\nclick backwards_button\nshow\nquit\n");
            double offered = Amount(Between(ad, "  price: You earned ", "\n"));
            Assert.Equal(Amount(Between(ad, "  double: ", "\n")), 2 * offered);
            Assert.Contains("clicked watch_buttonBG", ad);
            Assert.Contains("[WindowID_AdBuyFiveEarnings] WelcomeBuyEarningsPanel", ad);
            money = MoneyShown(ad);
            Assert.InRange(money[1] - money[0] - 2 * offered, 0, 3);
            Assert.Matches(@"clicked buy_button\n[\s\S]*?waited 1s\n\[WindowID_DiamondToast\] DiamondToast\n  label: Not enough diamonds!\n\[WindowID_(Shop\] ShopPanel|Daily_Buy\] Daily_Buy)\n", ad);
            Assert.InRange(money[2] - money[1], 0, 3);
            Assert.Equal(2, ad.Split('\n').Count(l => l.StartsWith("[WindowID_AdBuyFiveEarnings]")));
            Assert.Single(ad.Split('\n').Where(l => l.StartsWith("  diamond_count: ")).Distinct());
            Assert.Contains("[WindowID_EarnedMoney] DoubleMoneyPanel", ad);
            Assert.Equal(2 * offered, Amount(Between(ad, "  money_label: ", "\n")));
        }
        finally
        {
            if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
            if (Directory.Exists(adDir)) Directory.Delete(adDir, true);
        }
    }

    // The exit time is saved as seconds (a string) under the level's key ("3_last_exit_time").
    internal static void MoveExitTimeBack(string dataDir, long seconds)
    {
        JsonData prefs = ExampleProcess.Prefs(dataDir);
        string key = prefs.Keys.Single(k => k.EndsWith("last_exit_time"));
        long saved = long.Parse((string)prefs[key]["value"], CultureInfo.InvariantCulture);
        Assert.True(saved > 0);
        ExampleProcess.SetPref(dataDir, key, (string)prefs[key]["type"], (saved - seconds).ToString(CultureInfo.InvariantCulture));
    }

    private static void CopyFolder(string from, string to)
    {
        Directory.CreateDirectory(to);
        foreach (string file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
    }

    private static string Between(string text, string start, string end)
    {
        int i = text.IndexOf(start, StringComparison.Ordinal);
        Assert.True(i >= 0, "no \"" + start + "\" in:\n" + text);
        i += start.Length;
        return text.Substring(i, text.IndexOf(end, i, StringComparison.Ordinal) - i).TrimEnd('\r');
    }

    private static double Amount(string shown)
    {
        return double.Parse(shown.Trim().TrimStart('$').Replace(",", ""), CultureInfo.InvariantCulture);
    }

    // The main screen's money at each show, in order.
    private static double[] MoneyShown(string output)
    {
        return output.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.StartsWith("  money: ")).Select(l => Amount(l.Substring("  money: ".Length))).ToArray();
    }
}
