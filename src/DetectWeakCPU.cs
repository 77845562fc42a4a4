/*
 * Rates how capable the machine's CPU is and flags it as weak when the rating is below a
 * threshold. The constructor gathers core counts from ProcessorsInfo, reads the first processor's
 * name, vendor and clock speed from the registry, normalises the name and works out the vendor,
 * then calls ComputeScore once and caches the result in Score. ComputeScore picks a
 * clock-speed-to-score range by matching model substrings in the cleaned name, interpolates within
 * it by the clock speed, and multiplies by the core-count factor from EvaluateNumberOfCores.
 * IsWeakCPU and GetScore only read the cached Score.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Win32;
using DXHelper;

namespace cylalia
{
    public class DetectWeakCPU
    {
        /// <summary>
        /// Filled from the registry in the constructor; the name is cleaned before ComputeScore
        /// matches substrings in it.
        /// </summary>
        string VendorIdentifier;
        string ProcessorNameString;
        /// <summary>
        /// Zero means unknown, either because the registry read failed or because the value was
        /// outside 100..20000 MHz.
        /// </summary>
        uint ProcessorMHZ;

        // number of processor cores visible to the OS
        uint NumLogicalProcessors;

        // number of unique cores, where 2 hyperthreads on a single core would count as only 1
        uint NumPhysicalCores;

        /// <summary>
        /// Both stay false when the vendor is neither Intel nor AMD, and ComputeScore then uses its
        /// generic range.
        /// </summary>
        bool IsIntel;
        bool IsAMD;

        float Score;

        /// <summary>
        /// Any exception, a missing key or value, or a value that is not a string all fall back to
        /// defaultValue, so callers never see an exception from here.
        /// </summary>
        protected static string ReadStringRegistryKey(string keyName, string valueName, string defaultValue = null)
        {
            string result = null;
            try
            {
                result = Registry.GetValue(keyName, valueName, null) as string;
            }
            catch (Exception)
            {
            }

            if (result == null)
            {
                result = defaultValue;
            }

            return result;
        }

        /// <summary>
        /// A REG_DWORD comes back as a boxed int and is reinterpreted as uint; any other value type
        /// or any failure gives defaultValue.
        /// </summary>
        protected static uint ReadDwordRegistryKey(string keyName, string valueName, uint defaultValue = 0)
        {
            try
            {
                var result = Registry.GetValue(keyName, valueName, null);
                if (result is int)
                {
                    return (uint)((int)result);
                }
            }
            catch (Exception)
            {
            }

            return defaultValue;
        }

        /// <summary>
        /// Keeps only printable ASCII from '!' to '~' and collapses each run of whitespace into one
        /// space, skipping leading whitespace; other characters are dropped without a space. For
        /// example "Intel(R) Core(TM) i5-4590 CPU @ 3.30GHz" becomes "Intel Core i5-4590 @
        /// 3.30GHz", which is the form the space-delimited patterns in ComputeScore expect.
        /// </summary>
        protected static string CleanProcessorNameString(string s)
        {
            if (s == null)
            {
                return null;
            }

            // remove unwanted characters
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c >= '!' && c <= '~')
                {
                    sb.Append(c);
                }
                else if (c == ' ' || c == '\t' || c == '\r' || c == '\n')
                {
                    if (sb.Length > 0 && sb[sb.Length - 1] != ' ')
                    {
                        sb.Append(' ');
                    }
                }
            }

            // remove common strings that sometimes appear
            sb.Replace("(TM)", "");
            sb.Replace("(tm)", "");
            sb.Replace("(R)", "");
            sb.Replace("(r)", "");

            // Needs a space on both sides, so only a standalone word "CPU" inside the name is
            // removed; Trim then drops any trailing space.
            sb.Replace(" CPU ", " ");

            return sb.ToString().Trim();
        }

        public float GetScore()
        {
            return Score;
        }

        /// <summary>
        /// Returns a multiplier rather than a score. Four logical processors match no case and keep
        /// 1.0. Examples: 8 logical on 4 physical gives 1.5 with no hyperthreading penalty; 4
        /// logical on 2 physical Intel gives 0.8; 6 logical on 3 physical AMD gives 1.3 * 0.9 =
        /// 1.17.
        /// </summary>
        public float EvaluateNumberOfCores()
        {
            float multiplier = 1.0f;

            switch (NumLogicalProcessors)
            {
                case 0:
                case 1:
                    multiplier *= 0.10f;
                break;
                case 2:
                    multiplier *= 0.2f;
                break;
                case 3:
                    multiplier *= 0.4f;
                break;
                    
                // n.b. we deliberately skip 4

                case 5:
                    multiplier *= 1.1f;
                    break;
                case 6:
                    multiplier *= 1.3f;
                    break;
                case 7:
                    multiplier *= 1.4f;
                    break;

                // n.b. we deliberately don't differentiate higher values of core counts that overlap with modern consumer hardware
            }

            // bonus if at least 8
            if (NumLogicalProcessors >= 8)
            {
                multiplier *= 1.5f;
            }
        
            // penalize hyperthreaded cpus if multiprocessing will probably not be very effective
            if (NumPhysicalCores > 1 && NumLogicalProcessors > NumPhysicalCores)
            {
                if (IsAMD && NumLogicalProcessors < 8)
                {
                    // AMD's multithreading is not as effective, so penalize it a bit extra
                    multiplier *= 0.9f;
                }
                else if (NumLogicalProcessors <= 4)
                {
                    multiplier *= 0.8f;
                }
                else if (NumLogicalProcessors < 8)
                {
                    multiplier *= 0.85f;
                }
            }

            return multiplier;
        }

        float Clamp(float x, float lower, float upper)
        {
            return Math.Max(Math.Min(x, upper), lower);
        }

        /// <summary>
        /// Working range for the current ComputeScore run; each SetScoreRange call overwrites it,
        /// so the last matching model branch decides it.
        /// </summary>
        float ScoreTemp_LowScore;
        float ScoreTemp_HighScore;
        float ScoreTemp_LowMHZ;
        float ScoreTemp_HighMHZ;
        public string ScoreDebugString;
        public float Debug_lowScore;
        public float Debug_highScore;
        public float Debug_processorMhz;
        public float Debug_mhzInterpolator;
        public float Debug_coresScaleFactor;

        void SetScoreRange(uint lowMHZ, float lowScore, uint highMHZ, float highScore)
        {
            ScoreTemp_LowScore = lowScore;
            ScoreTemp_HighScore = highScore;
            ScoreTemp_LowMHZ = lowMHZ;
            ScoreTemp_HighMHZ = highMHZ;
        }

        /// <summary>
        /// Starts from a generic range, replaces it with a vendor default, then with a
        /// model-specific one. Branch order matters: "Core i7-" is tried before "Core i7 ", "Phenom
        /// II " before "Phenom " and "Athlon II " before "Athlon ", since the shorter patterns
        /// would also match. Matching is case-sensitive. Example: a Core i5- at 2700 MHz uses
        /// 1800..3600 MHz mapped to 3.0..7, so the interpolator is 0.5 and the base score is 5.0.
        /// </summary>
        public float ComputeScore()
        {
            string nameString = ProcessorNameString != null ? ProcessorNameString : "";

            SetScoreRange(1600, 0, 4000, 1);

            if (IsIntel)
            {
                // Intel
                // in general, don't give a score of more than 4.0 for any model number lower than a few years old,
                // since even "slow" modern Intel architectures usually have single-thread performance that's faster than the competition,
                // so we need to keep them in the recommended specs.
                
                SetScoreRange(1600, 0, 4000, 4);

                // Xeon (server grade)
                if (nameString.Contains(" Xeon "))
                {
                    SetScoreRange(2200, 2.8f, 3200, 6);
                }
                // Core i7
                else if (nameString.Contains(" Core i7-"))
                {
                    SetScoreRange(2200, 4.2f, 3600, 7);
                }
                else if (nameString.Contains(" Core i7 "))
                {
                    SetScoreRange(1700, 1.9f, 3600, 4.5f);
                }
                // Core i5
                else if (nameString.Contains(" Core i5-"))
                {
                    SetScoreRange(1800, 3.0f, 3600, 7);

                    // Laptop U series: low clock speed
                    if (nameString.Contains("U @"))
                    {
                        SetScoreRange(1600, 3.5f, 3000, 7);
                    }
                }
                else if (nameString.Contains(" Core i5 "))
                {
                    SetScoreRange(2000, 1.8f, 3100, 4);
                }
                // Core i3
                else if (nameString.Contains(" Core i3-"))
                {
                    SetScoreRange(1800, 3.0f, 3600, 6.5f);
                }
                else if (nameString.Contains(" Core i3 "))
                {
                    SetScoreRange(1700, 1.8f, 3600, 4.0f);
                }
                // Core M (Laptop)
                else if (nameString.Contains(" Core M-5Y"))
                {
                    SetScoreRange(900, 1.8f, 1500, 5.5f);
                }
                // first gen multicore Intel CPU (e.g. Core2)
                else if (nameString.Contains(" Core2 Extreme ") || nameString.Contains(" Core2 Quad "))
                {
                    SetScoreRange(2000, 2.1f, 3800, 5.5f);
                }
            }
            else if (IsAMD)
            {
                // AMD

                SetScoreRange(1900, 0, 4400, 4);

                // FX (8core for new gen)
                if (nameString.Contains("AMD FX-") || nameString.Contains("AMD FX ") || nameString.Contains("AMD RX-"))
                {
                    SetScoreRange(2500, 3.2f, 4500, 6);
                }
                // A-Series with embedded GPU
                else if (nameString.Contains("AMD A10-") || nameString.Contains("AMD A10 "))
                {
                    SetScoreRange(2200, 3, 3800, 7);
                }
                else if (nameString.Contains("AMD A8-") || nameString.Contains("AMD A8 "))
                {
                    SetScoreRange(2200, 2.8f, 3800, 6.6f);
                }
                else if (nameString.Contains("AMD A6-") || nameString.Contains("AMD A6 "))
                {
                    SetScoreRange(2200, 2.5f, 3800, 5);
                }
                else if (nameString.Contains("AMD A4-") || nameString.Contains("AMD A4 "))
                {
                    SetScoreRange(2200, 2.8f, 3800, 6.6f);
                }
                // Opteron (Server grade)
                else if (nameString.Contains("Opteron "))
                {
                    SetScoreRange(2200, 2.7f, 3800, 6);
                }
                // Phenom II
                else if (nameString.Contains("Phenom II "))
                {
                    SetScoreRange(2300, 2.2f, 4100, 5.6f);
                }
                // Phenom
                else if (nameString.Contains("Phenom "))
                {
                    SetScoreRange(2200, 2.2f, 3900, 6);
                }
                // Athlon II
                else if (nameString.Contains("Athlon II "))
                {
                    SetScoreRange(2200, 2.0f, 3600, 4.7f);
                }
                // Athlon (very first multicore CPUs)
                else if (nameString.Contains("Athlon "))
                {
                    SetScoreRange(2400, 2.0f, 3800, 5.6f);
                }
            }

            float mhzInterpolator = 0.5f; // kind of a guess, in absence of any other data
            // With no usable clock speed the score sits midway between the low and high scores.
            if (this.ProcessorMHZ != 0 && ScoreTemp_HighMHZ > ScoreTemp_LowMHZ)
            {
                // ProcessorMHZ is converted to float here, so a clock below the low bound gives a
                // negative value rather than wrapping around.
                mhzInterpolator = (ProcessorMHZ - ScoreTemp_LowMHZ) / (ScoreTemp_HighMHZ - ScoreTemp_LowMHZ);
                // Outside the range the value keeps extrapolating but more gently. At 1600 MHz on
                // the i5 range, -0.111 becomes -0.056; at 4500 MHz, 1.5 becomes 1.35, giving a
                // base score of 8.4.
                if (mhzInterpolator < 0)
                {
                    // clamp, giving a very slight bonus
                    mhzInterpolator = (mhzInterpolator - 0) * 0.5f + 0;
                }
                if (mhzInterpolator > 1)
                {
                    // clamp, giving a very slight bonus
                    mhzInterpolator = (mhzInterpolator - 1) * 0.7f + 1;
                }
            }

            float baseScore = ScoreTemp_LowScore * (1 - mhzInterpolator) + ScoreTemp_HighScore * mhzInterpolator;


            float coresScaleFactor = EvaluateNumberOfCores();

            // Records the interpolation and multiplier in readable form; these values and the
            // Debug_ fields below are only written here and do not affect the returned score.
            ScoreDebugString = string.Format("\"lerp({0:0.0}, {1:0.0}, {2:0.0000}) * {3:0.000} = {4:0.0000}\"", ScoreTemp_LowScore, ScoreTemp_HighScore, mhzInterpolator, coresScaleFactor, baseScore * coresScaleFactor);

            Debug_lowScore = ScoreTemp_LowScore;
            Debug_highScore = ScoreTemp_HighScore;
            Debug_processorMhz = ProcessorMHZ;
            Debug_mhzInterpolator = mhzInterpolator;
            Debug_coresScaleFactor = coresScaleFactor;

            // A negative base score, from heavy extrapolation below the low bound, is floored at
            // 0.
            return Math.Max(baseScore * coresScaleFactor, 0);
        }

        public bool IsWeakCPU()
        {
            // Uses the score cached at construction; for example the 5.0 Core i5 case above is not
            // weak.
            return Score < 3.4f;
        }

        /// <summary>
        /// The order of steps matters: ComputeScore reads every field set above it, so it must run
        /// last.
        /// </summary>
        public DetectWeakCPU()
        {
            // determine number of cores
            using (var pi = new ProcessorsInfo())
            {
                this.NumLogicalProcessors = pi.GetNumLogicalProcessors();
                this.NumPhysicalCores = pi.GetNumProcessorCores();
            }

            // Only processor 0 is read, and every value falls back to null or 0 when it is
            // missing.
            this.ProcessorNameString = ReadStringRegistryKey(@"HKEY_LOCAL_MACHINE\HARDWARE\DESCRIPTION\System\CentralProcessor\0", "ProcessorNameString");
            this.VendorIdentifier = ReadStringRegistryKey(@"HKEY_LOCAL_MACHINE\HARDWARE\DESCRIPTION\System\CentralProcessor\0", "VendorIdentifier");
            this.ProcessorMHZ = ReadDwordRegistryKey(@"HKEY_LOCAL_MACHINE\HARDWARE\DESCRIPTION\System\CentralProcessor\0", "~MHz");

            // sanitize strings of any non-ASCII characters or having whitespace besides spaces
            ProcessorNameString = CleanProcessorNameString(ProcessorNameString);

            // The registry vendor ID wins; the name prefix is used only when no vendor ID could be
            // read.
            if (VendorIdentifier != null)
            {
                this.IsIntel = VendorIdentifier.Equals("GenuineIntel");
                this.IsAMD = VendorIdentifier.Equals("AuthenticAMD");
            }
            else if (ProcessorNameString != null)
            {
                this.IsIntel = ProcessorNameString.StartsWith("Intel ");
                this.IsAMD = ProcessorNameString.StartsWith("AMD ");
            }

            if (this.ProcessorMHZ < 100 || this.ProcessorMHZ > 20000)
            {
                this.ProcessorMHZ = 0;
            }
            
            this.Score = ComputeScore();
        }
    }
}
