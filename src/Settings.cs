using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Windows.Forms;

namespace cylalia
{
    /// <summary>
    /// The launcher's values from App.config, and the KEY=VALUE entries of the ini file that it
    /// shares with the game.
    /// </summary>
    static class Settings
    {
        public const string RenderingQualityKey = "RENDERING_QUALITY";

        private static Dictionary<string, string> mValues = new Dictionary<string, string>();

        /// <summary>
        /// The path LoadIniFile was last given, where the Game Settings window saves.
        /// </summary>
        public static string IniFileName { get; private set; }

        /// <summary>
        /// Reads an appSettings value of App.config, or returns defaultValue where the key is
        /// missing.
        /// </summary>
        public static T GetConfigValue<T>(string key, T defaultValue)
        {
            return Parse<T>(ConfigurationManager.AppSettings[key], defaultValue);
        }

        public static string GetLaunchExeFileName()
        {
            return GetConfigValue<string>("LAUNCH_EXE", "");
        }

        public static string GetLaunchArguments()
        {
            return GetConfigValue<string>("LAUNCH_ARGUMENTS", "");
        }

        /// <summary>
        /// The name the game's process runs under: its exe's file name without the extension.
        /// </summary>
        public static string GetLaunchProcessName()
        {
            return Path.GetFileNameWithoutExtension(GetLaunchExeFileName());
        }

        /// <summary>
        /// Replaces the entries with the KEY=VALUE lines of the file. Returns false, with no
        /// entries, where the file is missing or unreadable.
        /// </summary>
        public static bool LoadIniFile(string path)
        {
            IniFileName = path;
            mValues = new Dictionary<string, string>();
            try
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    int separator = line.IndexOf('=');
                    if (separator > 0)
                    {
                        mValues[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public static void SaveIniFile(string path)
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> entry in mValues)
            {
                lines.Add(entry.Key + "=" + entry.Value);
            }
            File.WriteAllLines(path, lines);
        }

        public static T GetValue<T>(string key, T defaultValue)
        {
            string value;
            mValues.TryGetValue(key, out value);
            return Parse<T>(value, defaultValue);
        }

        private static T Parse<T>(string value, T defaultValue)
        {
            return value == null ? defaultValue : (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(value);
        }

        public static void SetValue<T>(string key, T value)
        {
            mValues[key] = TypeDescriptor.GetConverter(typeof(T)).ConvertToInvariantString(value);
        }

        /// <summary>
        /// The video entries: the primary screen's width and height.
        /// </summary>
        public static void CreateVideoDictionary()
        {
            SetValue<int>("VIDEO_WIDTH", Screen.PrimaryScreen.Bounds.Width);
            SetValue<int>("VIDEO_HEIGHT", Screen.PrimaryScreen.Bounds.Height);
        }

        /// <summary>
        /// The default rendering quality: low on a CPU that DetectWeakCPU rates weak, else auto.
        /// </summary>
        public static void CreateSettingsForAdapter()
        {
            eRenderingQualityLevel quality = new DetectWeakCPU().IsWeakCPU() ? eRenderingQualityLevel.RENDERQUALITY_LOW : eRenderingQualityLevel.RENDERQUALITY_AUTO;
            SetValue<eRenderingQualityLevel>(RenderingQualityKey, quality);
        }
    }
}
