/*
 * Runs the program's entry point once with console output captured, then checks that output piece
 * by piece against the text the program should print for the shipped server file. The captured
 * text lives in one static field that every test shares. It is cut into numbered parts at its
 * separator lines, and Entry rebuilds each expected property block so it can be matched exactly.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.SqlServer.Management.Smo;
using Xunit;

namespace Using.Tests
{
    // One run of the program against the shipped stubs/sqlhost.example.txt, one test a job.
    public class ProgramTests
    {
        /// <summary>
        /// Run executes once as the static initializer, before the first test touches Output, so
        /// every test reads the same single run.
        /// </summary>
        private static readonly string Output = Run();

        private static string Run()
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            // Server's assembly must be the program itself, since EntryPoint is null for a library
            // and Invoke would then fail; the program gets an empty argument array.
            typeof(Server).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
            Console.SetOut(console);
            return output.ToString();
        }

        /// <summary>
        /// Either separator ends a part, so part 0 is everything before the first one; a part
        /// number past the last separator throws IndexOutOfRangeException.
        /// </summary>
        private static string Part(int part) =>
            Output.Split(new[] { "---------------\n", "-----Initialized----------\n" }, StringSplitOptions.None)[part];

        private static string Entry(string name, bool retrieved, bool expensive, bool writable, string value)
        {
            // The booleans print as "True" or "False", and the label reads "Writeable", so the
            // expected text must match the program's output letter for letter.
            return "Name:\t" + name + ", \n  Readable:\tTrue, \n  Retrieved:\t" + retrieved + ", \n  Dirty:\tFalse, \n  Expensive:\t"
                + expensive + ", \n  Writeable:\t" + writable + ", \n  Value:\t" + value + "\n";
        }

        [Fact]
        public void ServerOverviewListsEveryServerProperty()
        {
            string part = Part(0);
            Assert.StartsWith("sqlhost.example\n\n4\n" + Entry("InstanceName", true, false, false, ""), part);
            Assert.Contains(Entry("PhysicalMemory", false, true, false, "16384"), part);
        }

        [Fact]
        public void FirstDatabaseByNameShowsWhatWasFetched()
        {
            string part = Part(1);
            Assert.StartsWith("2024-11-05 08:15:42\n" + Entry("CompatibilityLevel", true, false, true, "Version160"), part);
            Assert.Contains(Entry("DataSpaceUsage", false, true, false, "20480"), part);
        }

        [Fact]
        public void InitializedDatabaseNumbersPropertiesAndChecksDatabaseMembers()
        {
            string part = Part(2);
            Assert.StartsWith("1  CompatibilityLevel has property: True\n"
                + Entry("CompatibilityLevel", true, false, true, "Version160"), part);
            Assert.Contains("39  RecoveryModel has property: False\n" + Entry("RecoveryModel", true, false, true, "Full"), part);
        }

        [Fact]
        public void TypedGettersPrintOneValueALine()
        {
            // The first database's lines in the shipped file stand in the order Program.cs reads them.
            string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "sqlhost.example.txt"));
            // lines[^39..^1] takes 38 lines and leaves out the file's last one; with 50 lines that
            // is indices 11 to 48. Each line gives the text after its first '=' up to any second
            // one.
            Assert.EndsWith("\tFull\n" + string.Concat(lines[^39..^1].Select(line => line.Split('=')[1] + "\n")), Output);
        }
    }
}
