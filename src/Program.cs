using System;
using System.Windows.Forms;

namespace cylalia
{
    static class Program
    {
        /// <summary>
        /// Opens the launcher. Where the game already runs, the already-running dialog comes up over
        /// it, and its OK closes the launcher.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            StartingForm form = new StartingForm();
            if (StartingForm.IsAppAlreadyRunning(Settings.GetLaunchProcessName()))
            {
                RightToLeft rtl = Settings.GetValue<string>("CONFIG_APP_LOCALE", "") == "ar-SA" ? RightToLeft.Yes : RightToLeft.No;
                form.Shown += delegate { new TormetroAppAlreadyRunningDialogue(rtl).Show(form); };
            }
            Application.Run(form);
        }
    }
}
