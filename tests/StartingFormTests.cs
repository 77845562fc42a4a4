/*
 * Checks the launcher window on the shared UI thread: its texts and picture, and the ini entries a
 * first start writes. It also covers the display driver warning and how the starting language
 * comes from the ini file and local.xml. Registry keys and local.xml are removed again by the test
 * or by LauncherTest's cleanup.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace cylalia.Tests
{
    public class StartingFormTests : LauncherTest
    {
        /// <summary>
        /// The processor entry that the CPU rating reads; the test creates it and deletes the whole
        /// subkey afterwards.
        /// </summary>
        const string Cpu0 = @"HKEY_LOCAL_MACHINE\HARDWARE\DESCRIPTION\System\CentralProcessor\0";
        /// <summary>
        /// The store client's local settings file, whose Locale entry sets the language where the
        /// ini file saves none.
        /// </summary>
        const string LocalXml = "/usr/share/fifaco/local.xml";

        [Fact]
        public void StartOpensTheWindowAndExitEndsIt()
        {
            string[] texts = null;
            int languages = 0;
            Image picture = null;
            OnUiThread(() =>
            {
                // The timer acts once Application.Run has shown the window, and the Exit click
                // ends Run so that RunProgram returns.
                using (WhenOpen(form => form is StartingForm, form =>
                {
                    ComboBox list = Find<ComboBox>(form, "comboBox1");
                    texts = new[] { form.Text, Find<Button>(form, "PlayButton").Text, Find<Button>(form, "GameSettingsButton").Text, Find<Button>(form, "ExitButton").Text, list.Text };
                    languages = list.Items.Count;
                    picture = Find<PictureBox>(form, "pictureBox1").Image;
                    Find<Button>(form, "ExitButton").PerformClick();
                }))
                {
                    RunProgram();
                }
            });
            Assert.Equal(new[] { "TORMETRO 18", "Play", "Game Settings", "Exit", "English" }, texts);
            // Twenty languages are listed, and English is chosen where neither the ini file nor
            // local.xml names a locale.
            Assert.Equal(20, languages);
            Assert.NotNull(picture);
        }

        [Fact]
        public void FirstStartWritesScreenSizeAndRenderingQualityFromCpuRating()
        {
            // Constructing the window, without showing it, is enough to write the ini file.
            OnUiThread(() => new StartingForm().Dispose());
            Assert.Equal(Screen.PrimaryScreen.Bounds.Width.ToString(), Ini()["VIDEO_WIDTH"]);
            Assert.Equal(Screen.PrimaryScreen.Bounds.Height.ToString(), Ini()["VIDEO_HEIGHT"]);
            // With no processor in the registry, the CPU rates weak.
            Assert.Equal("RENDERQUALITY_LOW", Ini()["RENDERING_QUALITY"]);

            // With the file deleted, the next window starts as a first start again and rewrites
            // the quality.
            File.Delete(IniFile);
            Registry.SetValue(Cpu0, "VendorIdentifier", "GenuineIntel");
            Registry.SetValue(Cpu0, "ProcessorNameString", "Intel(R) Xeon(R) CPU E5-2690 v4 @ 2.60GHz");
            // The clock is high enough to rate strong on two logical processors.
            Registry.SetValue(Cpu0, "~MHz", 20000);
            try
            {
                OnUiThread(() => new StartingForm().Dispose());
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(@"HARDWARE\DESCRIPTION\System\CentralProcessor\0");
            }
            Assert.Equal("RENDERQUALITY_AUTO", Ini()["RENDERING_QUALITY"]);
        }

        [Theory]
        [InlineData("NVIDIA 375.70", true)]
        [InlineData("AMD 17.3", true)]
        [InlineData("NVIDIA 381.5", false)]
        [InlineData("Matrox 1.0", false)]
        [InlineData("NVIDIA", false)]
        public void OutdatedDriverShowsWarningWithDownloadAddress(string driver, bool warns)
        {
            // The driver string is read from this variable; LauncherTest's constructor clears it
            // again for other tests.
            Environment.SetEnvironmentVariable("DXHELPER_DISPLAY_DRIVER", driver);
            string warning = null;
            bool started = false;
            OnUiThread(() =>
            {
                // Any other open form is the warning box, and its message is read through Mono's
                // private msgbox_text field.
                using (WhenOpen(form => !(form is StartingForm), box =>
                {
                    warning = box.Text + "\n" + box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(box);
                    box.Close();
                }))
                using (StartingForm form = new StartingForm())
                {
                    started = Find<ComboBox>(form, "comboBox1").Items.Count > 0;
                }
            });
            Assert.True(started);
            // Per the cases, a known vendor's driver below the required version warns, while a
            // newer one, another vendor or a string with no version does not.
            if (warns)
            {
                // The title starts with the vendor's name, and the text holds that vendor's
                // download address.
                Assert.StartsWith(driver.Split(' ')[0] + " display driver out of date", warning);
                Assert.Contains(driver.Split(' ')[0] == "AMD" ? "https://www.amd.com/en/support" : "https://www.nvidia.com/Download/index.aspx", warning);
            }
            else
            {
                Assert.Null(warning);
            }
        }

        [Fact]
        public void WindowFollowsLocalXmlThenTheChosenLanguageAndKeepsIt()
        {
            // local.xml writes the locale with an underscore, while the ini file stores it with a
            // hyphen.
            WriteFile(LocalXml, "<Settings><Setting key=\"Locale\" value=\"fr_FR\" /></Settings>");
            OnUiThread(() =>
            {
                using (StartingForm form = Show(new StartingForm()))
                {
                    ComboBox list = Find<ComboBox>(form, "comboBox1");
                    PictureBox picture = Find<PictureBox>(form, "pictureBox1");
                    Image french = picture.Image;
                    Assert.Equal("Français", list.Text);
                    Assert.Equal("Jouer", Find<Button>(form, "PlayButton").Text);

                    // The buttons are expected in English under German, the picture changes, and
                    // the choice is written to the ini file at once.
                    Choose(list, "Deutsch");
                    Assert.Equal(new[] { "Play", "Game Settings", "Exit" }, new[] { Find<Button>(form, "PlayButton").Text, Find<Button>(form, "GameSettingsButton").Text, Find<Button>(form, "ExitButton").Text });
                    Assert.NotSame(french, picture.Image);
                    Assert.Equal("de-DE", Ini()["CONFIG_APP_LOCALE"]);

                    Choose(list, "Français");
                    Assert.Equal("Paramètres du jeu", Find<Button>(form, "GameSettingsButton").Text);
                    // Returning to French gives back the very same Image object, not a newly
                    // loaded one.
                    Assert.Same(french, picture.Image);
                    Assert.Equal("fr-FR", Ini()["CONFIG_APP_LOCALE"]);
                }
            });
            // With local.xml gone, French still comes back from the ini file that the earlier
            // window wrote.
            File.Delete(LocalXml);
            OnUiThread(() =>
            {
                using (StartingForm form = new StartingForm())
                {
                    Assert.Equal("Français", Find<ComboBox>(form, "comboBox1").Text);
                }
            });
        }

        [Theory]
        [InlineData(null, "fr_CA", "Français")]
        [InlineData("de-DE", "fr_FR", "Deutsch")]
        [InlineData("xx-XX", "fr_FR", "English")]
        [InlineData(null, null, "English")]
        public void StartingLanguage(string saved, string localLocale, string expected)
        {
            // Per the cases, a saved locale wins over local.xml, an unknown saved locale gives
            // English, and fr_CA from local.xml still maps to Français.
            if (saved != null)
            {
                WriteIni("CONFIG_APP_LOCALE=" + saved);
            }
            // A local.xml without a Locale setting is passed over.
            WriteFile(LocalXml, localLocale == null ? "<Settings />" : "<Settings><Setting key=\"Locale\" value=\"" + localLocale + "\" /></Settings>");
            string chosen = null;
            OnUiThread(() =>
            {
                using (StartingForm form = new StartingForm())
                {
                    chosen = Find<ComboBox>(form, "comboBox1").Text;
                }
            });
            Assert.Equal(expected, chosen);
        }

        [Fact]
        public void DemoTitleAndArabicMirroring()
        {
            // DEMO=1 gives the demo title, and LauncherTest's Dispose sets it back to 0.
            SetConfig("DEMO", "1");
            string arabicTitle = "\u0627\u0644\u062a\u062c\u0631\u064a\u0628\u064a\u0629 TORMETRO 18 \u0646\u0633\u062e\u0629";
            OnUiThread(() =>
            {
                using (StartingForm form = Show(new StartingForm()))
                {
                    ComboBox list = Find<ComboBox>(form, "comboBox1");
                    Assert.Equal("TORMETRO 18 Demo", form.Text);
                    Assert.Equal(RightToLeft.No, list.RightToLeft);

                    // Choosing Arabic mirrors the list and changes the title, which is then stored
                    // quoted as WINDOWTITLE in the ini file.
                    Choose(list, "العربية");
                    Assert.Equal(arabicTitle, form.Text);
                    Assert.Equal(RightToLeft.Yes, list.RightToLeft);
                }
            });
            Assert.Equal("\"" + arabicTitle + "\"", Ini()["WINDOWTITLE"]);
        }
    }
}
