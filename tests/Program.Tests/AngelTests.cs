using System;
using System.IO;
using Xunit;

// Angels, played in the example as a child process, since a claim resets the whole game. The data
// folder starts as a player's who has claimed once before (600 angels, the 500 of the first claim
// among them; guides seen) and has earned $4 quadrillion in all, which makes 300 angels: 200 wait.
public class AngelTests
{
    internal static string Prepare(int diamonds)
    {
        return ExampleProcess.NewDataDir(
            ("3_user_money", LitJson.JsonMapper.ToJson(new BigNumber(1e11))),
            ("3_user_total_money", LitJson.JsonMapper.ToJson(new BigNumber(4e15))),
            ("3_claimed_angel_num", LitJson.JsonMapper.ToJson(new BigNumber(600))),
            ("3_total_claimed_angel", LitJson.JsonMapper.ToJson(new BigNumber(600))),
            ("3_claim_times", 1),
            ("3_angel_guide_state", "{\"isGuideShowed\":true,\"isAngelAddToUser\":true,\"isMainAngelGuideShow\":true,\"hasShowBeginAngelGuide\":true}"),
            ("key_showed_guide", "[0,4,6,7,8,9,10,11,12,13,14,15,16]"),
            ("user_diamod_r1", diamonds));
    }

    // angel_display shows 200 angels waiting beside the 600 claimed. Keeping progress with 5 diamonds
    // (fewer than 20) says so, offers the shop (or its daily deal) and changes nothing. Resetting adds
    // the 200: money and businesses start over; the ad of the more-angels window adds a fifth (40) more,
    // the level-up window, above the rebuilt main screen, shows the bonus rise (x13 to x18, 2% an
    // angel). With no ad, the ad-loading window says sorry and its button goes on to the level-up
    // window and the rebuilt main screen (Wheat makes $17, not $13). With no angels waiting, claim does
    // nothing.
    [Fact]
    public void ResetAddsTheAngelsAndAnAdAFifthMore()
    {
        string dir = Prepare(5);
        string noAdDir = Directory.CreateDirectory(dir + "-noad").FullName;
        try
        {
            string first = ExampleProcess.Run(dir, "wait 1\nclick angel_display\nshow\nclick claim_button\nshow\nclick no_button\nshow\nquit\n");
            Assert.Contains("[WindowID_AnglePanel] AngelPanel\n  center_label_number: 200\n", first);
            Assert.Contains("  current_angle_num: 600\n  current_bottom_label: x13.00\n  claim_angle_num: 800\n  claim_bottom_label: x17.00\n", first);
            Assert.Contains("[WindowID_ClaimWithDiamond] AngelsResetToClaimPanel\n  content_label: You have 200 Angel waiting", first);
            Assert.Matches(@"clicked no_button\n\[WindowID_DiamondToast\] DiamondToast\n  label: Not enough diamonds!\n\[WindowID_(Shop\] ShopPanel|Daily_Buy\] Daily_Buy)\n", first);
            string refused = first.Substring(first.IndexOf("clicked no_button"));
            Assert.Contains("  money: $100.000\n  money_unit: Billion\n", refused);
            Assert.Contains("  diamond_count: 5\n", refused);
            Assert.DoesNotContain("[WindowID_EarnMoreAngel]", first);

            File.Copy(Path.Combine(dir, "playerprefs.json"), Path.Combine(noAdDir, "playerprefs.json"));
            Environment.SetEnvironmentVariable("ADS_NO_FILL", "1");
            string noAd;
            try
            {
                noAd = ExampleProcess.Run(noAdDir, "wait 1\nclick angel_display\nclick claim_button\nclick yes_button\nwait 1\nclick yes_button\nwait 9\nshow\nclick button\nwait 2\nshow\nquit\n");
            }
            finally
            {
                Environment.SetEnvironmentVariable("ADS_NO_FILL", null);
            }
            Assert.Contains("[WindowID_AdLoading] ad_loading\n  title: Sorry，there is no ad available.\n", noAd);
            string sorry = noAd.Substring(noAd.IndexOf("clicked button"));
            Assert.Contains("[WindowID_AngelLevelUp] AngelLevelUp\n  PastNum: x13\n  CurrentNum: x17\n", sorry);
            Assert.Contains("  0/product_number: $17.00\n", sorry);

            string reset = ExampleProcess.Run(dir, "wait 1\nclick angel_display\nclick claim_button\nclick yes_button\nwait 1\nshow\nclick yes_button\nwait 2\nshow\nclick mask\nwait 1.5\nclick angel_display\nshow\nclick claim_button\nshow\nquit\n");
            Assert.Contains("[WindowID_EarnMoreAngel] AngelsEarnMorePanel", reset);
            Assert.Contains("waited 2s\n[WindowID_AngelLevelUp] AngelLevelUp\n  PastNum: x13\n  CurrentNum: x18\n", reset);
            string after = reset.Substring(reset.IndexOf("clicked mask"));
            Assert.Contains("  money: $0.00\n", after);
            Assert.Contains("  current_angle_num: 840\n", after);
            Assert.Contains("  center_label_number: 0\n", after);
            Assert.DoesNotContain("[WindowID_ClaimWithDiamond]", after);
            Assert.DoesNotContain("AngelLevelUp", after);
        }
        finally
        {
            Directory.Delete(dir, true);
            Directory.Delete(noAdDir, true);
        }
    }

    // Keeping progress for 20 diamonds adds the 200 (800). Then angels are spent: the upgrade window's
    // angel tab keeps Corn Farm x3 (100) locked while Corn Farm is, before and after it buys Wheat x3 (10)
    // at once; All profits x3 (500, over a quarter of the 790 left) asks first: no_button keeps the angels,
    // yes_button buys; Apple Orchard x3 (1,000) is too dear. The manager Angel Fred (100, over a quarter of
    // the 290 left) is confirmed and hired: 190 are left.
    [Fact]
    public void KeepingProgressCostsDiamondsAndAngelsBuyUpgradesAndManagers()
    {
        string dir = Prepare(25);
        try
        {
            string run = ExampleProcess.Run(dir, "wait 1\nclick angel_display\nclick claim_button\nclick no_button\nshow\nclick backwards\nwait 2\nclick mask\nwait 1.5\n"
                + "click menu\nclick 1/name\nclick angel_button\nclick 4/is_locked\nclick 1/is_locked\nclick 4/is_locked\nclick 6/is_locked\nshow\nclick no_button\nshow\nclick 6/is_locked\nclick yes_button\nclick 8/is_locked\nshow\nclick close\n"
                + "click menu\nclick 0/name\nclick 21/hire\nshow\nclick yes_button\nshow\nclick close\nclick angel_display\nshow\nquit\n");
            Assert.Contains("clicked angel_button\n4/is_locked is disabled\n", run);
            Assert.Contains("clicked 1/is_locked\n4/is_locked is disabled\n", run);
            Assert.Contains("  money: $100.000\n  money_unit: Billion\n", run.Substring(run.IndexOf("clicked no_button")));
            Assert.Contains("  diamond_count: 5\n", run.Substring(run.IndexOf("clicked no_button")));
            Assert.Contains("[WindowID_ConfirmAngel] confrimAngelPanel", run.Substring(run.IndexOf("clicked 6/is_locked")));
            string kept = run.Substring(run.IndexOf("clicked no_button", run.IndexOf("clicked 6/is_locked")));
            Assert.Contains("  6/description: All profits x3\n", kept.Substring(0, kept.IndexOf("clicked 6/is_locked")));
            string bought = kept.Substring(kept.IndexOf("clicked yes_button"));
            Assert.Contains("8/is_locked is disabled", bought);
            Assert.DoesNotContain("  1/description: Wheat profit x3\n", bought);
            Assert.DoesNotContain("  6/description: All profits x3\n", bought);
            Assert.Contains("[WindowID_ConfirmAngel] confrimAngelPanel", bought.Substring(bought.IndexOf("clicked 21/hire")));
            string hired = bought.Substring(bought.IndexOf("clicked yes_button", bought.IndexOf("clicked 21/hire")));
            Assert.DoesNotContain("21/name: Angel Fred", hired);
            Assert.Contains("  current_angle_num: 190\n", hired);
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }
}
