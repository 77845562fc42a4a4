/*
 * Checks how Settings parses and saves the ini file, and how DetectWeakCPU cleans a processor
 * name.
 */
using System.IO;
using Xunit;

namespace cylalia.Tests
{
    public class SettingsTests : LauncherTest
    {
        [Fact]
        public void IniFileRules()
        {
            // An entry set before the load shows that even a failed load clears all entries.
            Settings.SetValue<string>("LEFT_OVER", "1");
            // A missing file loads nothing, and leaves no entries from before.
            Assert.False(Settings.LoadIniFile(IniFile));
            Assert.Equal("none", Settings.GetValue<string>("LEFT_OVER", "none"));

            // A value keeps everything after the first '='; lines without a key are passed over.
            WriteIni("WINDOWTITLE=\"A=B\"", "no separator", "=7", " VIDEO_WIDTH = 1280 ");
            Assert.True(Settings.LoadIniFile(IniFile));
            Assert.Equal("\"A=B\"", Settings.GetValue<string>("WINDOWTITLE", ""));
            Assert.Equal(1280, Settings.GetValue<int>("VIDEO_WIDTH", 0));

            Settings.SetValue<eRenderingQualityLevel>(Settings.RenderingQualityKey, eRenderingQualityLevel.RENDERQUALITY_MEDIUM);
            Settings.SaveIniFile(IniFile);
            Assert.True(Settings.LoadIniFile(IniFile));
            Assert.Equal(eRenderingQualityLevel.RENDERQUALITY_MEDIUM, Settings.GetValue<eRenderingQualityLevel>(Settings.RenderingQualityKey, eRenderingQualityLevel.RENDERQUALITY_AUTO));
            // Keys and values come back trimmed, unparsed lines are gone, and the test expects the
            // keys in the order they were first added.
            Assert.Equal(new[] { "WINDOWTITLE=\"A=B\"", "VIDEO_WIDTH=1280", "RENDERING_QUALITY=RENDERQUALITY_MEDIUM" }, File.ReadAllLines(IniFile));
        }

        /// <summary>
        /// Reaches CleanProcessorNameString through a subclass of DetectWeakCPU, since the test
        /// class does not derive from it.
        /// </summary>
        class ProcessorName : DetectWeakCPU
        {
            public static string Clean(string name)
            {
                return CleanProcessorNameString(name);
            }
        }

        /// <summary>
        /// The cases expect the trademark marks removed, and tabs, no-break spaces and runs of
        /// spaces collapsed into single spaces, with the ends trimmed.
        /// </summary>
        [Theory]
        [InlineData("Intel(R) Core(TM) i5-4200U CPU @ 1.60GHz", "Intel Core i5-4200U @ 1.60GHz")]
        [InlineData("  AMD\tFX(tm)-8350 \u00a0Eight-Core  Processor ", "AMD FX-8350 Eight-Core Processor")]
        public void ProcessorNameIsCleanedForTheScoreRules(string name, string cleaned)
        {
            Assert.Equal(cleaned, ProcessorName.Clean(name));
        }
    }
}
