// Stand-in for the hardware helper library's processor query: the counts come from the runtime
// and from /proc/cpuinfo instead of the Windows API.
using System;
using System.Collections.Generic;
using System.IO;

namespace DXHelper
{
    public class ProcessorsInfo : IDisposable
    {
        public uint GetNumLogicalProcessors()
        {
            return (uint)Environment.ProcessorCount;
        }

        /// <summary>
        /// Counts the distinct "physical id"/"core id" pairs in /proc/cpuinfo, or gives the logical
        /// count where that file says nothing of cores.
        /// </summary>
        public uint GetNumProcessorCores()
        {
            HashSet<string> cores = new HashSet<string>();
            if (File.Exists("/proc/cpuinfo"))
            {
                string physicalId = "";
                foreach (string line in File.ReadAllLines("/proc/cpuinfo"))
                {
                    string[] parts = line.Split(':');
                    string key = parts[0].Trim();
                    if (key == "physical id")
                    {
                        physicalId = parts[1].Trim();
                    }
                    else if (key == "core id")
                    {
                        cores.Add(physicalId + "/" + parts[1].Trim());
                    }
                }
            }
            return cores.Count > 0 ? (uint)cores.Count : GetNumLogicalProcessors();
        }

        public void Dispose()
        {
        }
    }
}
