using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The launcher keeps its settings, its config and the UI culture in static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace cylalia.Tests
{
    /// <summary>
    /// Runs the launcher in this process, from the test output folder, with its ini file in a
    /// folder of the test's own.
    /// </summary>
    public abstract class LauncherTest : IDisposable
    {
        protected readonly string SettingsFolder = Path.Combine(Path.GetTempPath(), "TormetroSetup.Tests." + Guid.NewGuid().ToString("N"));
        private readonly List<string> mCreatedFiles = new List<string>();
        private readonly List<Process> mFakes = new List<Process>();

        protected LauncherTest()
        {
            // The pictures and RequiredDriverInfo.xml are read relative to the working directory.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Environment.SetEnvironmentVariable("DXHELPER_DISPLAY_DRIVER", null);
            // An absolute SETTING_FOLDER stands alone when combined with the documents folder.
            SetConfig("SETTING_FOLDER", SettingsFolder);
        }

        public void Dispose()
        {
            SetConfig("SETTING_FOLDER", "TORMETRO 18");
            SetConfig("DEMO", "0");
            foreach (Process fake in mFakes)
            {
                fake.Kill();
                fake.WaitForExit();
            }
            mCreatedFiles.ForEach(File.Delete);
            if (Directory.Exists(SettingsFolder))
            {
                Directory.Delete(SettingsFolder, true);
            }
        }

        protected string IniFile
        {
            get { return Path.Combine(SettingsFolder, "fifasetup.ini"); }
        }

        protected Dictionary<string, string> Ini()
        {
            return File.ReadAllLines(IniFile).Select(line => line.Split(new[] { '=' }, 2)).ToDictionary(pair => pair[0], pair => pair[1]);
        }

        protected void WriteIni(params string[] lines)
        {
            Directory.CreateDirectory(SettingsFolder);
            File.WriteAllLines(IniFile, lines);
        }

        /// <summary>
        /// Writes a file that the test removes when it ends.
        /// </summary>
        protected void WriteFile(string path, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            mCreatedFiles.Add(path);
        }

        /// <summary>
        /// Starts a copy of sleep under the given name: Mono names a process after its executable.
        /// </summary>
        protected Process StartFakeProcess(string name)
        {
            string path = Path.Combine(SettingsFolder, name);
            Directory.CreateDirectory(SettingsFolder);
            File.Copy("/bin/sleep", path, true);
            Process fake = Process.Start(path, "60");
            mFakes.Add(fake);
            // Until the child has exec'd, Mono still names it after its own executable.
            Assert.True(SpinWait.SpinUntil(() => Process.GetProcessById(fake.Id).ProcessName == name, 5000));
            return fake;
        }

        /// <summary>
        /// Mono keeps the parsed App.config in ConfigurationManager and builds AppSettings from it on
        /// every read, so a test changes the value there.
        /// </summary>
        protected static void SetConfig(string key, string value)
        {
            Assert.NotNull(ConfigurationManager.AppSettings[key]);
            object system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            Configuration config = (Configuration)system.GetType().GetField("cfg", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(system);
            config.AppSettings.Settings[key].Value = value;
        }

        /// <summary>
        /// Mono's WindowsFormsSynchronizationContext posts to the thread that created the first one,
        /// so every form of the test run lives on one thread, as in the launcher.
        /// </summary>
        private static readonly BlockingCollection<Action> mUiWork = StartUiThread();

        private static BlockingCollection<Action> StartUiThread()
        {
            BlockingCollection<Action> work = new BlockingCollection<Action>();
            Thread thread = new Thread(() =>
            {
                foreach (Action body in work.GetConsumingEnumerable())
                {
                    body();
                }
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return work;
        }

        protected static void OnUiThread(Action body)
        {
            Exception error = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            mUiWork.Add(() =>
            {
                try
                {
                    body();
                }
                catch (Exception e)
                {
                    error = e;
                }
                done.Set();
            });
            Assert.True(done.Wait(TimeSpan.FromSeconds(60)), "the launcher did not finish");
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        /// <summary>
        /// Once a form that matches is open, acts on it from the message loop of this thread, a
        /// modal one's included. Dispose the timer when the test is done: Mono keeps it ticking.
        /// </summary>
        protected static IDisposable WhenOpen(Func<Form, bool> match, Action<Form> act)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(match);
                if (form != null)
                {
                    timer.Dispose();
                    act(form);
                }
            };
            timer.Start();
            return timer;
        }

        protected static void RunProgram()
        {
            typeof(StartingForm).Assembly.EntryPoint.Invoke(null, null);
        }

        protected static T Show<T>(T form) where T : Form
        {
            form.Show();
            Application.DoEvents();
            return form;
        }

        protected static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls[name];
        }

        protected static void Choose(ComboBox list, string name)
        {
            list.SelectedIndex = list.FindStringExact(name);
            // SwitchLocale is queued on the message loop.
            Application.DoEvents();
        }
    }
}
