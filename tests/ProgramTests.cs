/*
 * Runs the program's entry point while a fake process with the game's name runs, and a timer reads
 * and confirms the already-running dialog from the message loop.
 */
using System.Windows.Forms;
using Xunit;

namespace cylalia.Tests
{
    public class ProgramTests : LauncherTest
    {
        [Fact]
        public void StartWhileGameRunsShowsDialogWhoseOkEndsTheLauncher()
        {
            WriteIni("CONFIG_APP_LOCALE=ar-SA");
            // The fake carries the exact name that Main checks, so the dialog comes up over the
            // launcher.
            StartFakeProcess(Settings.GetLaunchProcessName());
            string[] texts = null;
            RightToLeft labelRtl = RightToLeft.Inherit;
            Form owner = null;
            OnUiThread(() =>
            {
                using (WhenOpen(form => form is TormetroAppAlreadyRunningDialogue, dialog =>
                {
                    texts = new[] { dialog.Text, Find<Label>(dialog, "label1").Text, Find<Button>(dialog, "OkButton1").Text };
                    labelRtl = Find<Label>(dialog, "label1").RightToLeft;
                    owner = dialog.Owner;
                    Find<Button>(dialog, "OkButton1").PerformClick();
                }))
                {
                    RunProgram();
                }
            });
            // Under ar-SA the label is mirrored, yet these texts are expected in English.
            Assert.Equal(new[] { "TORMETRO 18 is running", "TORMETRO 18 is already running. Close the game before you start the launcher again.", "OK" }, texts);
            Assert.Equal(RightToLeft.Yes, labelRtl);
            Assert.IsType<StartingForm>(owner);
        }
    }
}
