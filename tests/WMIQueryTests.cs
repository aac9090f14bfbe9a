/*
 * Runs WMIQuery.Main in-process with Console output captured, then checks its exit code and
 * printed text for this computer, an unknown computer and help requests. Every test goes through
 * Run, which must restore Console.Out afterwards.
 */
using System;
using System.IO;
using Win32_Processor_Query;
using Xunit;

namespace OSBits.Tests
{
    // One class, as every test swaps Console's output.
    public class WMIQueryTests
    {
        private static (int ExitCode, string Output) Run(params string[] args)
        {
            TextWriter original = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                return (WMIQuery.Main(args), output.ToString());
            }
            finally
            {
                // Restoring in finally keeps the original writer even when Main throws; otherwise
                // later tests would write into a discarded StringWriter.
                Console.SetOut(original);
            }
        }

        [Theory]
        [InlineData]
        [InlineData("localhost")]
        public void QueryReturnsOsBitWidthAndPrintsBothLines(params string[] args)
        {
            var (exitCode, output) = Run(args);

            Assert.Equal(64, exitCode);
            Assert.Contains("Windows   : 64-bit", output);
            Assert.Contains("Processor : 64-bit", output);
        }

        [Fact]
        public void UnknownComputerPrintsErrorAndReturnsOne()
        {
            // The stub searcher throws a COMException for any computer other than ".", localhost
            // or this machine's name.
            var (exitCode, output) = Run("no-such-computer");

            Assert.Equal(1, exitCode);
            Assert.StartsWith("Error: ", output);
        }

        [Theory]
        [InlineData("/?")]
        [InlineData("server1", "server2")]
        public void HelpNamesTheProgramAndReturnsOne(params string[] args)
        {
            var (exitCode, output) = Run(args);

            string program = Path.GetFileNameWithoutExtension(Environment.GetCommandLineArgs()[0]).ToUpper();
            Assert.Equal(1, exitCode);
            Assert.Contains("Usage:  " + program + "  [ computername ]", output);
        }
    }
}
