using System;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;

namespace cylalia
{
    public partial class GameSettingsForm : Form
    {
        public GameSettingsForm(RightToLeft rtl)
        {
            InitializeComponent();
            this.RightToLeft = rtl;
            SwitchLocale();
            // The list holds the levels in the order of eRenderingQualityLevel, so the index is the level.
            comboBox1.SelectedIndex = (int)Settings.GetValue<eRenderingQualityLevel>(Settings.RenderingQualityKey, eRenderingQualityLevel.RENDERQUALITY_AUTO);
        }

        public void SwitchLocale()
        {
            // These strings replace the designer text for the current UI culture.
            ResourceManager res_man = new ResourceManager("cylalia.Resources.StringResource", Assembly.GetExecutingAssembly());
            this.Text = res_man.GetString("GameSettingsTitle");
            label1.Text = res_man.GetString("RenderingQualityLabel");
            foreach (eRenderingQualityLevel level in Enum.GetValues(typeof(eRenderingQualityLevel)))
            {
                comboBox1.Items.Add(res_man.GetString(level.ToString()));
            }
            OkButton1.Text = res_man.GetString("OkayButton");
            CancelButton1.Text = res_man.GetString("CancelButton");
        }

        private void OkButton1_Click(object sender, EventArgs e)
        {
            // The choice goes into the ini file that the launcher loaded.
            Settings.SetValue<eRenderingQualityLevel>(Settings.RenderingQualityKey, (eRenderingQualityLevel)comboBox1.SelectedIndex);
            Settings.SaveIniFile(Settings.IniFileName);
            this.Close();
        }

        private void CancelButton1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void GameSettingsForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // However the window closes, the launcher's settings button and language list come back.
            ((StartingForm)this.Owner).SetSettingsEnabled(true);
        }
    }
}
