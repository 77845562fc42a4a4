// Stand-in for the hardware helper library's display query. There is no display driver to ask
// here, so the driver string comes from the DXHELPER_DISPLAY_DRIVER environment variable.
using System;

namespace DXHelper
{
    public class DisplayInfo
    {
        /// <summary>
        /// The display driver as "Vendor major.minor", for example "NVIDIA 375.70", or "" when the
        /// variable is unset.
        /// </summary>
        public string GetDriverVersion()
        {
            return Environment.GetEnvironmentVariable("DXHELPER_DISPLAY_DRIVER") ?? "";
        }
    }
}
