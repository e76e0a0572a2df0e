using System;
using System.IO;
using Xunit;

// The free diamonds offer, played in the example as a child process. The remote config turns it on (shown
// 10 to 15 s into a start, for five minutes, once a day, 5 diamonds) for a player with an angel claim
// behind (AngelTests' save, no diamonds). The diamonds are for time spent away from the game after the
// ad, which `pause` lets pass on the wall clock the offer reads.
public class DownloadRewardTests
{
    // The player saw the offer yesterday, just before midnight: today it shows again. The downloadreward
    // bubble opens the offer; ok_button shows the ad and closes it. Back after 1 s, the player gets
    // nothing and the bubble stays; after the ad again and 91 s away, the 5 diamonds come and the bubble
    // hides ("cmd_close_popup_icon").
    [Fact]
    public void DiamondsComeWhenThePlayerIsBackAfterNinetySeconds()
    {
        string dir = AngelTests.Prepare(0);
        try
        {
            ExampleProcess.SetPref(dir, "last_downloadreward_times", "int", 1);
            ExampleProcess.SetPref(dir, "last_downloadreward_r1", "string", (new DateTimeOffset(DateTime.Today).ToUnixTimeSeconds() - 1).ToString());
            string run = ExampleProcess.Run(dir, "wait 16\nclick downloadreward(Clone)\nshow\nclick ok_button\npause 1\nshow\n"
                + "click downloadreward(Clone)\nclick ok_button\npause 91\nshow\nquit\n");
            Assert.Contains("[WindowID_DownloadReward] downloadPanel\n  bonus_number: 5\n", run);
            string early = run.Substring(run.IndexOf("paused 1s"), run.IndexOf("paused 91s") - run.IndexOf("paused 1s"));
            Assert.Contains("  diamond_count: 0\n", early);
            Assert.Contains("  downloadreward(Clone): Free reward\n", early);
            Assert.Contains("clicked ok_button", early);
            string back = run.Substring(run.IndexOf("paused 91s"));
            Assert.Contains("  diamond_count: 5\n", back);
            Assert.DoesNotContain("downloadreward(Clone)", back);
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }
}
