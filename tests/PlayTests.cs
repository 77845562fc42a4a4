/*
 * Checks the launcher's Play button and its running-process check on Mono under Linux. Shell
 * scripts record their arguments and working directory into marker files, and the store client's
 * registry path points to one of them. Fake processes named like the store client and the game
 * steer which program each click starts, and the registry value is put back afterwards.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace cylalia.Tests
{
    public class PlayTests : LauncherTest
    {
        const string StoreClientKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Origin";

        /// <summary>
        /// A script that writes its arguments and working directory into the marker file.
        /// </summary>
        string WriteRecorder(string path, string marker)
        {
            // The script writes a .tmp file and then renames it, so a polling test never sees a
            // marker that is only half written.
            WriteFile(path, "#!/bin/sh\necho \"$@\" > \"" + marker + ".tmp\"; pwd >> \"" + marker + ".tmp\"; mv \"" + marker + ".tmp\" \"" + marker + "\"\n");
            System.Diagnostics.Process.Start("chmod", "+x \"" + path + "\"").WaitForExit();
            return path;
        }

        [Fact]
        public void IsAppAlreadyRunningPassesOverAProcessThatHasJustExited()
        {
            // The child exits at once, so the process list may still hold an entry that is gone
            // when it is inspected, and the check must still answer false.
            System.Diagnostics.Process.Start("/bin/true");
            Assert.False(StartingForm.IsAppAlreadyRunning("no such program"));
        }

        [Fact]
        public void PlayStartsStoreClientThenGameAndNothingWhileGameRuns()
        {
            string storeMarker = Path.Combine(SettingsFolder, "store-started");
            string gameMarker = Path.Combine(SettingsFolder, "game-started");
            object savedClientPath = Registry.GetValue(StoreClientKey, "ClientPath", null);
            Registry.SetValue(StoreClientKey, "ClientPath", WriteRecorder(Path.Combine(SettingsFolder, "store.sh"), storeMarker));
            // App.config's game, relative to the working directory.
            WriteRecorder(Path.Combine(Environment.CurrentDirectory, Settings.GetLaunchExeFileName()), gameMarker);
            try
            {
                OnUiThread(() =>
                {
                    using (StartingForm form = Show(new StartingForm()))
                    {
                        Button play = Find<Button>(form, "PlayButton");
                        play.PerformClick();
                        Assert.True(SpinWait.SpinUntil(() => File.Exists(storeMarker), 5000), "the store client did not start");
                        Assert.False(File.Exists(gameMarker));

                        // Once a process named fifaco runs, the next click starts the game
                        // instead, with the arguments and working directory checked below.
                        StartFakeProcess("fifaco");
                        play.PerformClick();
                        Assert.True(SpinWait.SpinUntil(() => File.Exists(gameMarker), 5000), "the game did not start");
                        Assert.Equal(new[] { "-fromlauncher -windowed", Application.StartupPath }, File.ReadAllLines(gameMarker));

                        File.Delete(storeMarker);
                        File.Delete(gameMarker);
                        // While a process with the game's name runs, a click starts neither
                        // program; the one-second wait gives a wrongly started script time to
                        // write its marker.
                        StartFakeProcess("Tormetro18");
                        play.PerformClick();
                        Thread.Sleep(1000);
                        Assert.False(File.Exists(gameMarker) || File.Exists(storeMarker), "a click started something while the game runs");
                    }
                });
            }
            finally
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\Origin", true);
                // Puts back the saved path, or deletes the value where the test created it.
                if (savedClientPath != null)
                {
                    key.SetValue("ClientPath", savedClientPath);
                }
                else
                {
                    key.DeleteValue("ClientPath");
                }
            }
        }
    }
}
