using System;
using System.IO;
using Xunit;

// The settings window and the feedback form, opened from the menu in a game of their own.
public class SettingsTests
{
    // Settings shows the user id, version and device; ButtonSound and Backgroud turn the button sounds
    // and the music off, and after a restart the window shows both off. Feedback opens the feedback form.
    [Fact]
    public void SoundTogglesAreKeptAcrossARestart()
    {
        string dataDir = Path.Combine(Path.GetTempPath(), "game-settings-" + Guid.NewGuid().ToString("N"));
        try
        {
            string first = ExampleProcess.Run(dataDir, "click menu\nclick 5/name\nshow\nclick ButtonSound\nclick Backgroud\n"
                + "click Backwards_Button\nclick menu\nclick 6/name\nquit\n");
            Assert.Contains("[WindowID_Setting] SettingPannel", first);
            Assert.Matches(@"  user_id_label: prod_\w+\n  version_label: 1\.0\.0\n  device_label: \S", first.Replace("\r", ""));
            Assert.Contains("  Open: on\n", first.Replace("\r", ""));
            Assert.Contains("clicked Backgroud", first);
            Assert.Contains("feedback()\nclicked 6/name", first.Replace("\r", ""));

            string second = ExampleProcess.Run(dataDir, "click menu\nclick 5/name\nshow\nquit\n");
            string screen = second.Replace("\r", "");
            Assert.DoesNotContain("  Open: on\n", screen);
            Assert.Equal(3, screen.Split("  Off: off\n").Length);
            Assert.Contains("  version_label: 1.0.0", screen);
        }
        finally
        {
            if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
        }
    }
}
