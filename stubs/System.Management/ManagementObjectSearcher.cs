// Stand-in for Windows Management Instrumentation (WMI), a Windows service this machine lacks.
// It answers the Win32_Processor query for this computer from /proc/cpuinfo and reaches no
// other machine. Only the members that WMIQuery.cs calls are here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace System.Management
{
    public class ManagementObjectSearcher
    {
        private readonly string scope;

        public ManagementObjectSearcher(string scope, string query)
        {
            this.scope = scope;
        }

        public IEnumerable<ManagementObject> Get()
        {
            // A scope of the form \\NAME\root\CIMV2 names a computer; only this one is answered.
            if (scope.StartsWith("\\\\"))
            {
                string computer = scope.Substring(2).Split('\\')[0];
                if (computer != "." && !computer.Equals("localhost", StringComparison.OrdinalIgnoreCase)
                    && !computer.Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase))
                {
                    throw new COMException("The RPC server is unavailable.", unchecked((int)0x800706BA));
                }
            }

            string[] cpuinfo = File.ReadAllLines("/proc/cpuinfo");
            int packages = Math.Max(1, cpuinfo.Where(line => line.StartsWith("physical id")).Distinct().Count());
            bool longMode = cpuinfo.Any(line => line.StartsWith("flags") && line.Split(' ', '\t').Contains("lm"));
            ushort addressWidth = (ushort)(Environment.Is64BitOperatingSystem ? 64 : 32);
            ushort dataWidth = (ushort)(longMode || Environment.Is64BitOperatingSystem ? 64 : 32);

            var processors = new List<ManagementObject>();
            for (int i = 0; i < packages; i++)
            {
                processors.Add(new ManagementObject(new Dictionary<string, object>
                {
                    ["AddressWidth"] = addressWidth,
                    ["DataWidth"] = dataWidth,
                }));
            }
            return processors;
        }
    }

    public class ManagementObject
    {
        private readonly Dictionary<string, object> properties;

        internal ManagementObject(Dictionary<string, object> properties)
        {
            this.properties = properties;
        }

        public object this[string propertyName] => properties[propertyName];
    }
}
