/*
 * Runs the launcher window: on construction it loads the background images, compares the installed
 * graphics driver version with a required version read from RequiredDriverInfo.xml and warns if it
 * is older, then builds the language list. The language step loads or creates the settings ini,
 * picks the saved locale or else the one in local.xml, and applies it through SwitchLocale, which
 * sets the UI culture, relabels the form and saves the ini. The buttons start the game or a
 * client, open a settings window while locking the settings button and language box until
 * SetSettingsEnabled(true) is called, or exit. State is shared through the static Settings store
 * and mLastButtonClicked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Diagnostics;
using System.Threading;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Reflection;
using System.Xml;
using DXHelper;

namespace cylalia
{
    public partial class StartingForm : Form
    {
        private System.Drawing.Text.PrivateFontCollection pfc = new System.Drawing.Text.PrivateFontCollection();
        /// <summary>
        /// Public record of the last action; starts as kNone and is set by the exit and settings
        /// clicks, and by Play only when it launches the game executable directly.
        /// </summary>
        public kButtonClicked mLastButtonClicked;
        private System.Resources.ResourceManager m_ResourceManager;
        private GameSettingsForm mGameSettingsForm;
        /// <summary>
        /// Gate for the settings button; starts true, and only SetSettingsEnabled changes it, so a
        /// second settings window cannot be opened through the button until something re-enables
        /// it.
        /// </summary>
        private bool mSettingsButtonEnabled;
        private DriverInfo CurrentDriver { get; set; }
        private DriverInfo RequiredDriver { get; set; }
        /// <summary>
        /// Set by TormetroSetupIniLoad; SwitchLocale saves the ini only when this is non-empty.
        /// </summary>
        private String SettingsFileName { get; set; }
        private Image mTormetroSetupEng;
        private Image mTormetroSetupFr;


        /// <summary>
        /// Builds the ini path under Documents, e.g. "&lt;Documents&gt;\TORMETRO 18\fifasetup.ini",
        /// and loads it; when loading fails it fills default video and adapter settings, creates
        /// the folder if needed and writes the defaults out.
        /// </summary>
        private void TormetroSetupIniLoad()
        {
            // The folder name comes from config and defaults to "TORMETRO 18" under the user's
            // Documents folder.
            string userFolder = Settings.GetConfigValue<string>("SETTING_FOLDER", "TORMETRO 18");
            string userDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), userFolder);
            SettingsFileName = Path.Combine(userDirectory, "fifasetup.ini");
            bool iniLoaded = Settings.LoadIniFile(SettingsFileName);
            if (!iniLoaded)
            {
                Settings.CreateVideoDictionary();
                Settings.CreateSettingsForAdapter();

                // The folder must exist before SaveIniFile writes into it.
                if (!Directory.Exists(userDirectory))
                {
                    Directory.CreateDirectory(userDirectory);
                }
                Settings.SaveIniFile(SettingsFileName);
            }
        }

        /// <summary>
        /// Order matters: the resource manager must exist before the driver warning and
        /// InitLanguageSelector read strings from it.
        /// </summary>
        public StartingForm()
        {
            InitializeComponent();
            m_ResourceManager = new System.Resources.ResourceManager("cylalia.Resources.StringResource", System.Reflection.Assembly.GetExecutingAssembly());
            mSettingsButtonEnabled = true;
            // Paths are relative to the current working directory, and these loads sit outside the
            // try below, so a missing image makes the constructor throw.
            mTormetroSetupEng = Image.FromFile("resources/TORMETROSetup.PNG");
            mTormetroSetupFr = Image.FromFile("resources/TORMETROSetup_fr.PNG");

            // Any exception from driver detection, version parsing or the XML read is swallowed,
            // so a failed check only omits the warning.
            try
            {
                DisplayInfo Driver = new DisplayInfo();
                CurrentDriver = new DriverInfo();

                // Expected as "Vendor major.minor...", e.g. "Vendor 388.13" gives Vendor "Vendor",
                // major 388, minor 13.
                String Info = Driver.GetDriverVersion();

                // Strings of zero or one character skip the whole check.
                if (Info.Length > 1)
                {
                    String[] Driverdetailed;
                    String[] VersionInfo;
                    Driverdetailed = Info.Split(' ');
                    CurrentDriver.Vendor = Driverdetailed[0].Trim();

                    // Only the first two dot-separated parts are used; fewer parts or non-numeric
                    // text throw and end the check.
                    VersionInfo = Driverdetailed[1].Split('.');
                    CurrentDriver.VersionMajor = UInt32.Parse(VersionInfo[0]);
                    CurrentDriver.VersionMinor = UInt32.Parse(VersionInfo[1]);

                    RequiredDriver = getRequiredDriverInfo(CurrentDriver.Vendor);

                    // Example: current 388.13 against required 390.65 warns (388 < 390); 390.10
                    // warns (same major, 10 < 65); 391.0 does not.
                    if (CurrentDriver.VersionMajor < RequiredDriver.VersionMajor || (CurrentDriver.VersionMajor == RequiredDriver.VersionMajor && CurrentDriver.VersionMinor < RequiredDriver.VersionMinor))
                    {
                        string captionMsg = string.Format(m_ResourceManager.GetString("DriverWarningCaption"), CurrentDriver.Vendor);
                        string contentMsg = string.Format(
                            m_ResourceManager.GetString("DriverWarningContent"), 
                            CurrentDriver.Vendor, 
                            CurrentDriver.VersionMajor + "." + CurrentDriver.VersionMinor, 
                            RequiredDriver.VersionMajor + "." + RequiredDriver.VersionMinor, 
                            RequiredDriver.DownloadUrl);
                        // The download URL is passed as the help path, so the dialog's Help button
                        // points at it.
                        MessageBox.Show(
                            this, 
                            contentMsg, 
                            captionMsg, 
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Question, 
                            MessageBoxDefaultButton.Button1, 
                            0, 
                            RequiredDriver.DownloadUrl, 
                            HelpNavigator.Index);
                    }
                }
            }
            catch (Exception)
            {
            }
            // English image by default; the language box handler swaps it for French.
            pictureBox1.Image = mTormetroSetupEng;
            mLastButtonClicked = kButtonClicked.kNone;
            InitLanguageSelector();
        }

        /// <summary>
        /// Builds the fixed language list, loads the ini, chooses the initial language and applies
        /// it.
        /// </summary>
        private void InitLanguageSelector()
        {
            List<LanguageInfo> languages = new List<LanguageInfo>();
            // The first code is the primary one used as the culture; extra codes only widen
            // matching, so a stored "en-GB" selects this entry but the culture becomes en-US.
            languages.Add(new LanguageInfo(m_ResourceManager.GetString("locale_eng_us"), "en-US", "en-GB"));
            languages.Add(new LanguageInfo(m_ResourceManager.GetString("locale_ara_sa"), "ar-SA"));
            languages.Add(new LanguageInfo(m_ResourceManager.GetString("locale_cze_cz"), "cs-CZ"));
            languages.Add(new LanguageInfo(m_ResourceManager.GetString("locale_dan_dk"), "da-DK"));
            languages.Add(new LanguageInfo(m_ResourceManager.GetString("locale_ger_de"), "de-DE"));
            languages.Add(new LanguageInfo(m_ResourceManager.GetString("locale_spa_es"), "es-ES"));
            languages.Add(new LanguageInfo(m_ResourceManager.GetString("locale_spa_mx"), "es-MX"));
            languages.Add(new LanguageInfo(m_ResourceManager.GetString("locale_fre_fr"), "fr-FR", "fr-CA"));
            languages.Add(new LanguageInfo(m_ResourceManager.GetString("locale_ita_it"), "it-IT"));
            languages.Add(new LanguageInfo(m_ResourceManager.GetString("locale_jap_jp"), "ja-JP"));
            languages.Add(new LanguageInfo(m_ResourceManager.GetString("locale_dut_nl"), "nl-NL"));
            languages.Add(new LanguageInfo(m_ResourceManager.GetString("locale_nor_no"), "no", "no-NO"));
            languages.Add(new LanguageInfo(m_ResourceManager.GetString("locale_pol_pl"), "pl-PL"));
            languages.Add(new LanguageInfo(m_ResourceManager.GetString("locale_por_br"), "pt-BR"));
            languages.Add(new LanguageInfo(m_ResourceManager.GetString("locale_por_pt"), "pt-PT"));
            languages.Add(new LanguageInfo(m_ResourceManager.GetString("locale_rus_ru"), "ru-RU"));
            languages.Add(new LanguageInfo(m_ResourceManager.GetString("locale_swe_se"), "sv-SE"));
            languages.Add(new LanguageInfo(m_ResourceManager.GetString("locale_tur_tr"), "tr-TR"));
            languages.Add(new LanguageInfo(m_ResourceManager.GetString("locale_chi_cn"), "zh-CN"));
            languages.Add(new LanguageInfo(m_ResourceManager.GetString("locale_chi_hk"), "zh-HK", "zh-TW"));

            string localexmlpath = null;
            string localXmlLocale = null;
            // Must run before the saved locale is read, since that value comes from the ini it
            // loads.
            TormetroSetupIniLoad();
            // Empty when no locale has been saved yet.
            string savedLocale = Settings.GetValue<string>("CONFIG_APP_LOCALE", "");

            localexmlpath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

            try
            { // See which language is registered as default in local.xml
                if (localexmlpath != null)
                {
                    // Reading Local.xml file
                    localexmlpath = Path.Combine(localexmlpath, @"fifaco", "local.xml");
                    if (File.Exists(localexmlpath))
                    {
                        // Creating XML object to read local.xml
                        XmlDocument reader = new XmlDocument();
                        // A null resolver stops the document from fetching external resources it
                        // references.
                        reader.XmlResolver = null;
                        reader.Load(localexmlpath);

                        // A missing Setting node or value attribute throws here and lands in the
                        // catch; underscores become hyphens, so "fr_CA" matches the French entry.
                        XmlNode root = reader.DocumentElement;
                        //Searching for the node Settings
                        XmlNode node = root.SelectSingleNode(@"/Settings/Setting[@key='Locale']");

                        //reading the value of the attribute Locale
                        localXmlLocale = node.Attributes["value"].InnerText.Replace('_', '-');
                    }
                }
            }
            catch
            {
                // Any read or parse failure leaves no local.xml locale, so only the saved locale
                // can choose.
                localexmlpath = null;
                localXmlLocale = null;
            }

            // The combo lists the entries in the order added above.
            comboBox1.DataSource = languages;

            //Setting the language combobox at the default language from local.xml, if any
            foreach (LanguageInfo item in comboBox1.Items)
            {
                //if the settings hold a locale, use it
                if (!String.IsNullOrEmpty(savedLocale))
                {
                    // When a saved locale exists, local.xml is never consulted; if the saved
                    // locale matches no entry, the loop ends without changing the selection
                    // binding left.
                    if (item.IsMatch(savedLocale))
                    {
                        comboBox1.SelectedItem = item;
                        break;
                    }
                    continue;
                }

                // Reached only when no locale was saved.
                if (!String.IsNullOrEmpty(localXmlLocale) && item.IsMatch(localXmlLocale))
                {
                    comboBox1.SelectedItem = item;
                    break;
                }
            }

            // Applies whichever item is now selected.
            SwitchLocale();
        }

        /// <summary>
        /// Pairs a display name with one or more culture codes for the language box.
        /// </summary>
        public class LanguageInfo
        {
            public string name;
            List<string> codes;

            /// <summary>
            /// Every entry built in this file passes at least one code, so index 0 exists.
            /// </summary>
            public string primarycode { get { return codes[0]; } } //we use the first code in the list as the primary code

            public LanguageInfo(string _name, params string[] _codes)
            {
                name = _name;
                codes = new List<string>();
                foreach (string code in _codes)
                {
                    codes.Add(code);
                }
            }

            //This function is used for determining string to display in the combo box
            public override string ToString()
            {
                // The combo box shows only the display name.
                return String.Format("{0}", name);
            }

            /// <summary>
            /// True when any code equals the given one, ignoring case; the whole code must match,
            /// so "fr" does not match "fr-FR".
            /// </summary>
            public bool IsMatch(string name)
            {
                foreach (String code in codes)
                {
                    if (string.Compare(code, name, true) == 0)
                    {
                        return true;
                    }
                }
                return false;
            }



        }

        /// <summary>
        /// Vendor and version pair; the empty constructor leaves strings null and versions zero.
        /// </summary>
        public class DriverInfo
        {
            public DriverInfo()
            {

            }
            public DriverInfo(string vendor, UInt32 major, UInt32 minor)
            {
                Vendor = vendor;
                VersionMajor = major;
                VersionMinor = minor;
                DownloadUrl = "";
            }

            public DriverInfo(string vendor, UInt32 major, UInt32 minor, String downloadUrl)
            {
                Vendor = vendor;
                VersionMajor = major;
                VersionMinor = minor;
                DownloadUrl = downloadUrl;
            }

            public String Vendor { get; set; }
            public UInt32 VersionMajor { get; set; }
            public UInt32 VersionMinor { get; set; }
            public String DownloadUrl { get; set; }

        }

        /// <summary>
        /// Scans RequiredDriverInfo.xml in the current directory for the first driver element whose
        /// vendor attribute equals the given vendor exactly, including case; Convert.ToUInt32 turns
        /// a missing version attribute into 0, while non-numeric text throws.
        /// </summary>
        DriverInfo getRequiredDriverInfo(String strVendor)
        {
            if (!File.Exists("RequiredDriverInfo.xml"))
            {
                // A 0.0 requirement means no version is lower, so no warning appears.
                return new DriverInfo("OTHER", 0, 0);
            }

            using (XmlTextReader reader = new XmlTextReader("RequiredDriverInfo.xml"))
            {
                reader.XmlResolver = null;

                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        if (reader.Name.Equals("driver") && reader.GetAttribute("vendor") == strVendor)
                        {
                            UInt32 VersionMajor = Convert.ToUInt32(reader.GetAttribute("VersionMajor"));
                            UInt32 VersionMinor = Convert.ToUInt32(reader.GetAttribute("VersionMinor"));
                            String DownloadUrl = reader.GetAttribute("DownloadUrl");

                            return new DriverInfo(strVendor, VersionMajor, VersionMinor, DownloadUrl);
                        }
                    }
                }
            }
            // An unknown vendor also gets 0.0, so no warning appears.
            return new DriverInfo("OTHER", 0, 0, "http://www.google.com/");
        }

        /// <summary>
        /// Setting the thread UI culture makes later GetString calls return text for the chosen
        /// language; the form is then relabelled, the window title is stored in quotes, e.g. Title
        /// becomes "Title", and the ini is saved.
        /// </summary>
        private void SwitchLocale()
        {
            LanguageInfo lang = comboBox1.SelectedItem as LanguageInfo;
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(lang.primarycode);

            PlayButton.Text = m_ResourceManager.GetString("PlayButtonString");
            GameSettingsButton.Text = m_ResourceManager.GetString("GameSettingsButtonString");
            ExitButton.Text = m_ResourceManager.GetString("ExitButtonString");

            bool bIsArabic = lang.primarycode == "ar-SA";
            // A non-zero DEMO value picks the demo title; for Arabic it uses the fixed literal
            // instead of the resource string.
            if (Settings.GetConfigValue<int>("DEMO", 0) != 0)
            {
                this.Text = bIsArabic ? "\u0627\u0644\u062a\u062c\u0631\u064a\u0628\u064a\u0629 TORMETRO 18 \u0646\u0633\u062e\u0629" : m_ResourceManager.GetString("FormTitleDemo");
            }
            else
            {
                this.Text = m_ResourceManager.GetString("FormTitle");
            }
            // Only the language box is mirrored for Arabic.
            comboBox1.RightToLeft = bIsArabic ? RightToLeft.Yes : RightToLeft.No;

            Settings.SetValue<string>("WINDOWTITLE", string.Format("\"{0}\"", this.Text));            

            if (!String.IsNullOrEmpty(SettingsFileName))
            {
                Settings.SaveIniFile(SettingsFileName);
            }
        }

        /// <summary>
        /// Does nothing while a process whose name starts with the launch name exists; when no
        /// "fifaco" process exists it starts the client whose path is read from the registry, and
        /// otherwise it starts the game executable.
        /// </summary>
        private void PlayButton_Click(object sender, EventArgs e)
        {
            string sLaunchProcessName = Settings.GetLaunchProcessName();
            // Prefix match, so the launch name also matches longer process names that begin with
            // it.
            if (IsAppAlreadyRunning(sLaunchProcessName))
            {
                return;
            }

            if (!StartingForm.IsAppAlreadyRunning("fifaco"))
            {
                try
                {
                    // Launch Link
                    RegistryKey rKey1 = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\Origin");
                    // A missing key or value throws and is swallowed, so the click then has no
                    // visible effect.
                    Object oReadParam = rKey1.GetValue("ClientPath");
                    rKey1.Close();
                    Process.Start(Convert.ToString(oReadParam));
                }
                catch (Exception)
                {
                }
            }
            else
            {
                // Only this branch records a Play click.
                mLastButtonClicked = kButtonClicked.kPlayButton;
                ProcessStartInfo startInfo = new ProcessStartInfo();
                string setupFolderName = "\\fifasetup";
                string curDir = System.Windows.Forms.Application.StartupPath;
                // Runs the game from the folder above a "\fifasetup" startup folder, e.g.
                // "D:\Game\fifasetup" becomes "D:\Game".
                if (curDir.EndsWith(setupFolderName, StringComparison.OrdinalIgnoreCase))
                {
                    curDir = curDir.Remove(curDir.Length - setupFolderName.Length);
                }
                startInfo.FileName = Settings.GetLaunchExeFileName();
                startInfo.Arguments = Settings.GetLaunchArguments();
                startInfo.WorkingDirectory = curDir;
                Process.Start(startInfo);
            }
        }

        /// <summary>
        /// Sets the culture first so the new settings form loads its strings in the chosen
        /// language, and passes right-to-left for Arabic.
        /// </summary>
        private void GameSettingsButton_Click(object sender, EventArgs e)
        {
            if (mSettingsButtonEnabled)
            {
                LanguageInfo lang = comboBox1.SelectedItem as LanguageInfo;
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(lang.primarycode);

                RightToLeft curRTL = RightToLeft.No;
                if (lang.primarycode == "ar-SA")
                {
                    curRTL = RightToLeft.Yes;
                }

                // Locks the button and the language box before showing the window; they stay
                // locked until something calls SetSettingsEnabled(true).
                SetSettingsEnabled(false);
                mLastButtonClicked = kButtonClicked.kGameSettingsButton;
                mGameSettingsForm = new GameSettingsForm(curRTL);
                mGameSettingsForm.Enabled = true;
                // Modeless and owned by this form, so the launcher keeps running while it is open.
                mGameSettingsForm.Show(this);
            }
        }

        private void ExitButton_Click(object sender, EventArgs e)
        {
            mLastButtonClicked = kButtonClicked.kExitButton;

            Application.Exit();
        }

        /// <summary>
        /// French image only when the primary code is fr-FR, which also covers the fr-CA entry; the
        /// chosen locale is stored for the next start.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            LanguageInfo lang = comboBox1.SelectedItem as LanguageInfo;

            //Setting the background image.
            pictureBox1.Image = mTormetroSetupEng;
            if (lang.primarycode == "fr-FR")
            {
                pictureBox1.Image = mTormetroSetupFr;
            }

            Settings.SetValue<string>("CONFIG_APP_LOCALE", lang.primarycode);

            // Posting defers SwitchLocale until after this event handler returns.
            SynchronizationContext.Current.Post(delegate { SwitchLocale(); }, null);
        }

        private void StartingForm_Shutdown()
        {
        }

        /// <summary>
        /// Swaps the button image only when the state actually changes, but always sets the
        /// language box's enabled state.
        /// </summary>
        public void SetSettingsEnabled(bool bEnabled)
        {
            if (mSettingsButtonEnabled != bEnabled)
            {
                // Reads images from this form's own resources.
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StartingForm));
                if (bEnabled)
                {
                    //Restore settings button image
                    GameSettingsButton.Image = ((System.Drawing.Image)(resources.GetObject("GameSettingsButton.Image")));
                }
                else
                {
                    //Change settings button image
                    GameSettingsButton.Image = ((System.Drawing.Image)(resources.GetObject("mainSetupButtonDisabled.Image")));
                }
                mSettingsButtonEnabled = bEnabled;
            }
            //disable or enable...the combo box
            comboBox1.Enabled = bEnabled;
        }

        private void StartingForm_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Scans every running process for a name that begins with appName, ignoring case; an empty
        /// appName matches any process and returns true.
        /// </summary>
        public static bool IsAppAlreadyRunning(string appName)
        {
            Process[] processes = Process.GetProcesses();
            foreach (Process process in processes)
            {
                // Mono reads a name only when it is asked for; a process that has exited
                // since GetProcesses has none left, and it no longer runs.
                try
                {
                    if (process.ProcessName.StartsWith(appName, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
                catch (InvalidOperationException)
                {
                }
            }
            return false;
        }

        /// <summary>
        /// kNone is the value before any button is clicked.
        /// </summary>
        public enum kButtonClicked
        {
            kNone,
            kPlayButton,
            kGameSettingsButton,
            kExitButton
        }

    }

    /// <summary>
    /// Members take the default values 0 to 4 in declared order, with AUTO as 0.
    /// </summary>
    internal enum eRenderingQualityLevel
    {
        RENDERQUALITY_AUTO,
        RENDERQUALITY_LOW,
        RENDERQUALITY_MEDIUM,
        RENDERQUALITY_HIGH,
        RENDERQUALITY_ULTRA
    }
}
