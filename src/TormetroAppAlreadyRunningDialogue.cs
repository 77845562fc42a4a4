/*
 * Modal notice that another copy of the app is already running; its single OK button hides the
 * notice and closes the form that owns it. Text comes from the string resources for the current UI
 * culture, and the caller sets the label's reading direction.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;

namespace cylalia
{
    public partial class TormetroAppAlreadyRunningDialogue : Form
    {
        public TormetroAppAlreadyRunningDialogue(RightToLeft rtl)
        {
            InitializeComponent();
            label1.RightToLeft = rtl;
            SwitchLocale();
        }

        private void OkButton1_Click(object sender, EventArgs e)
        {
            this.Hide();
            // Relies on an Owner having been assigned when the dialog was shown.
            this.Owner.Close();
        }

        public void SwitchLocale()
        {
            ResourceManager res_man = new ResourceManager("cylalia.Resources.StringResource", Assembly.GetExecutingAssembly());
            this.Text = res_man.GetString("TormetroAppRunningTitle");
            label1.Text = res_man.GetString("TormetroAppRunningDesc");
            OkButton1.Text = res_man.GetString("OkayButton");
        }
    }
}
