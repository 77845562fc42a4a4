/*
 * Drives the Game Settings window through the launcher on the shared UI thread. Each test writes
 * the ini file, opens the window from the launcher's button and acts on it. Once the UI work has
 * finished, it reads the file back. OK must save the chosen level and Cancel must not, and either
 * way the launcher's language list is enabled again.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace cylalia.Tests
{
    public class GameSettingsFormTests : LauncherTest
    {
        /// <summary>
        /// One DoEvents lets the click create the window; Single fails the test if the click opened
        /// no window or more than one.
        /// </summary>
        static GameSettingsForm OpenGameSettings(StartingForm launcher)
        {
            Find<Button>(launcher, "GameSettingsButton").PerformClick();
            Application.DoEvents();
            return Application.OpenForms.OfType<GameSettingsForm>().Single();
        }

        [Fact]
        public void OkSavesChosenLevelAndEnablesTheLauncherAgain()
        {
            // HIGH differs from the default AUTO, so seeing its French name selected shows that
            // the saved level was loaded.
            WriteIni("CONFIG_APP_LOCALE=fr-FR", "RENDERING_QUALITY=RENDERQUALITY_HIGH");
            OnUiThread(() =>
            {
                using (StartingForm launcher = Show(new StartingForm()))
                {
                    ComboBox languages = Find<ComboBox>(launcher, "comboBox1");
                    GameSettingsForm settings = OpenGameSettings(launcher);
                    ComboBox quality = Find<ComboBox>(settings, "comboBox1");
                    Assert.Equal("Paramètres du jeu", settings.Text);
                    Assert.Equal("Élevée", quality.Text);
                    Assert.Same(launcher, settings.Owner);
                    Assert.False(languages.Enabled);

                    // The list holds the levels in enum order, so the enum value is the index to
                    // select.
                    quality.SelectedIndex = (int)eRenderingQualityLevel.RENDERQUALITY_ULTRA;
                    Find<Button>(settings, "OkButton1").PerformClick();
                    Application.DoEvents();
                    Assert.True(languages.Enabled);
                    Assert.Empty(Application.OpenForms.OfType<GameSettingsForm>());
                }
            });
            // This runs after OnUiThread has returned, so the file holds what OK saved.
            Assert.Equal("RENDERQUALITY_ULTRA", Ini()["RENDERING_QUALITY"]);
            OnUiThread(() =>
            {
                using (StartingForm launcher = Show(new StartingForm()))
                using (GameSettingsForm settings = OpenGameSettings(launcher))
                {
                    Assert.Equal("Ultra", Find<ComboBox>(settings, "comboBox1").Text);
                }
            });
        }

        [Fact]
        public void CancelKeepsLevelAndEnablesTheLauncherAgain()
        {
            WriteIni("RENDERING_QUALITY=RENDERQUALITY_HIGH");
            OnUiThread(() =>
            {
                using (StartingForm launcher = Show(new StartingForm()))
                {
                    GameSettingsForm settings = OpenGameSettings(launcher);
                    Find<ComboBox>(settings, "comboBox1").SelectedIndex = (int)eRenderingQualityLevel.RENDERQUALITY_LOW;
                    Find<Button>(settings, "CancelButton1").PerformClick();
                    Application.DoEvents();
                    Assert.True(Find<ComboBox>(launcher, "comboBox1").Enabled);
                    Assert.Empty(Application.OpenForms.OfType<GameSettingsForm>());
                }
            });
            // The LOW selection was never written, because only OK stores the level and saves the
            // file.
            Assert.Equal("RENDERQUALITY_HIGH", Ini()["RENDERING_QUALITY"]);
        }
    }
}
