using System;
using System.Management;

namespace Win32_Processor_Query
{
    public class WMIQuery
    {

        public static int Main(string[] args)
        {
            // Obtain the name of the command used to call this program
            string strProgName = Environment.GetCommandLineArgs()[0];
            // Splitting on both backslash and forward slash leaves the bare file name as the last
            // element, whichever separator the path uses; a name with no separator gives a single
            // element, itself.
            string[] arrProgPath = strProgName.Split('\\', '/');
            strProgName = arrProgPath[arrProgPath.GetUpperBound(0)];
            // Keeps the file name without its extension, e.g. C:\Tools\OSBits.exe gives OSBits;
            // a name typed without an extension stays whole.
            strProgName = strProgName.Split('.')[0];

            // Display help if called with command line switch
            if (args.Length > 1 || (args.Length == 1 && args[0] == "/?"))
            {
                Console.OpenStandardError();
                Console.WriteLine();
                Console.WriteLine(strProgName + ",  Version 1.00");
                Console.WriteLine("Detect if running in a 32-bit or 64-bit OS");
                Console.WriteLine();
                Console.WriteLine("Usage:  " + strProgName.ToUpper() + "  [ computername ]");
                Console.WriteLine();
                Console.WriteLine("Where:  \"computername\"  is the (optional) name of a remote computer");
                Console.WriteLine("                        (default if not specified: local computer)");
                Console.WriteLine();
                Console.WriteLine("Note:   Return value (\"ErrorLevel\") 32 or 64 equals OS value");
                Console.WriteLine();
                Console.WriteLine("Written by Jane Sample");
                Console.WriteLine("http://www.toolauthor.example");
                Console.OpenStandardOutput();
                // Returning 1 keeps the help case apart from the 32 or 64 a successful query
                // returns.
                return 1;
            }

            try
            {
                string strNameSpaceScope = "root\\CIMV2";
                // With one argument the scope becomes a remote path, e.g. the argument SRV1 gives
                // \\SRV1\root\CIMV2; with none the local namespace is queried.
                if (args.Length == 1)
                {
                    strNameSpaceScope = "\\\\" + args[0] + "\\" + strNameSpaceScope;
                }
                // Stays 0 if the query finds no processor objects, so the exit code is then 0.
                ushort intReturnValue = 0;
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(strNameSpaceScope, "SELECT * FROM Win32_Processor");
                // Each processor object prints two lines, and the exit code ends up as the address
                // width of the last one.
                foreach (ManagementObject obj in searcher.Get())
                {
                    // The cast unboxes the property value; a null or differently typed value
                    // throws and is handled by the catch below.
                    intReturnValue = (ushort)obj["AddressWidth"];
                    Console.WriteLine("Windows   : {0}-bit", intReturnValue);
                    Console.WriteLine("Processor : {0}-bit", obj["DataWidth"]);
                }
                return intReturnValue;
            }
            catch (Exception e)
            {
                // Any failure, such as an unreachable computer or a failed query, prints its
                // message and exits with 1.
                Console.OpenStandardError();
                Console.WriteLine("Error: " + e.Message);
                Console.WriteLine();
                Console.WriteLine("For detailed help, run: " + strProgName + " /?");
                Console.OpenStandardOutput();
                return 1;
            }
        }
    }
}
