/*
 * Checks the base library's helpers one behaviour per test, mostly by feeding a small input and
 * asserting the exact text, value or exception that comes back. Several tests change process-wide
 * state: environment variables, the current culture, the console or the registry. The assembly
 * attribute turns off parallel runs across all test classes so these changes never overlap. Temp
 * folders come from NewTempFolder, which TfsCleanTests also uses.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using BaseLibrary;
using BaseLibrary.Diagnostics;
using InternalLibrary;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class BaseLibraryTests
    {
        private enum Colour
        {
            [Description("Bright red")] Red,
            Green
        }

        /// <summary>
        /// Exists only to set ExceptionLogPath, so DumpExceptionToFile writes into a fresh temp
        /// folder that the test can list.
        /// </summary>
        private class App : ApplicationBase
        {
            public App(string logPath)
            {
                ExceptionLogPath = logPath;
            }
        }

        /// <summary>
        /// Makes a folder under the system temp path named by a GUID in N form (32 hex digits, no
        /// dashes), so each call gets a folder of its own; internal static so TfsCleanTests can
        /// reuse it.
        /// </summary>
        internal static string NewTempFolder()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
        }

        [Fact]
        public void CommandLineRunPrefixesLinesDropsBlankOnesAndKillsOnTimeout()
        {
            // Each kept line is prefixed with the program name in brackets. The empty echo between
            // a and b is dropped by default, and stderr is captured apart from stdout.
            var result = CommandLine.Run("/bin/sh", "-c \"echo a; echo; echo b >&2\"", TimeSpan.FromSeconds(10));
            Assert.Equal("[sh] a" + Environment.NewLine, result.Output);
            Assert.Equal("[sh] b" + Environment.NewLine, result.Error);
            Assert.Equal(0, result.ExitCode);

            // With ignoreBlankLines off, the empty line stays as the bare prefix followed by a
            // space.
            result = CommandLine.Run("/bin/sh", "-c \"echo a; echo\"", TimeSpan.FromSeconds(10), ignoreBlankLines: false);
            Assert.Equal("[sh] a" + Environment.NewLine + "[sh] " + Environment.NewLine, result.Output);

            // Thirty thousand lines on each stream at once; the run must still end with exit code
            // 0, and both captures must be complete through the last line.
            result = CommandLine.Run("/bin/sh", "-c \"seq 30000; seq 30000 >&2\"", TimeSpan.FromSeconds(10));
            Assert.Equal(0, result.ExitCode);
            Assert.EndsWith("[sh] 30000" + Environment.NewLine, result.Output);
            Assert.EndsWith("[sh] 30000" + Environment.NewLine, result.Error);

            // The 300 ms timeout must end the 20-second sleep early; the 10-second bound fails the
            // test if Run waits for the process to finish instead.
            var watch = Stopwatch.StartNew();
            CommandLine.Run("/bin/sleep", "20", TimeSpan.FromMilliseconds(300));
            Assert.True(watch.Elapsed < TimeSpan.FromSeconds(10));
        }

        [Fact]
        public void ConvertExChangesIntoNullableTypesAndRejectsNull()
        {
            // The string is converted to the nullable type's underlying int, so the boxed result
            // equals 5.
            Assert.Equal(5, ConvertEx.ChangeType("5", typeof(int?)));
            // Null into int? is expected to throw rather than give a null value.
            Assert.Throws<InvalidCastException>(() => ConvertEx.ChangeType(null, typeof(int?)));
        }

        [Fact]
        public void CultureContextRestoresTheCulture()
        {
            var before = CultureInfo.CurrentCulture;
            // Inside the using block the given culture is current; disposing puts back the culture
            // captured before it.
            using (new CultureContext(new CultureInfo("de-DE")))
            {
                Assert.Equal("de-DE", CultureInfo.CurrentCulture.Name);
            }
            Assert.Equal(before, CultureInfo.CurrentCulture);
        }

        [Fact]
        public void DirectoryExGetFilesTakesSeveralPatternsInOrder()
        {
            string folder = NewTempFolder();
            File.WriteAllText(Path.Combine(folder, "a.txt"), "");
            File.WriteAllText(Path.Combine(folder, "b.log"), "");

            // Results follow the order of the patterns, not of the names: b.log, from the first
            // pattern, comes before a.txt.
            var files = DirectoryEx.GetFiles(folder, "*.log;*.txt", false).Select(Path.GetFileName);
            Assert.Equal(new[] { "b.log", "a.txt" }, files);
            // A trailing semicolon leaves an empty pattern, which is expected to throw.
            Assert.Throws<ArgumentNullException>(() => DirectoryEx.GetFiles(folder, "*.txt;", false));
        }

        [Fact]
        public void EnumGetDescriptionUsesTheAttributeOrTheName()
        {
            Assert.Equal("Bright red", Colour.Red.GetDescription());
            Assert.Equal("Green", Colour.Green.GetDescription());
            // 7 is no defined member, so GetDescription is expected to throw rather than fall back
            // to the number.
            Assert.Throws<ArgumentOutOfRangeException>(() => ((Colour)7).GetDescription());
        }

        [Fact]
        public void Md5HashIsLowercaseHex()
        {
            // The digest is expected as 32 lowercase hex digits with no separators.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", new MD5HashCalculator().CalculateHash("abc"));
        }

        [Theory]
        [InlineData(0, "00:00:00")]
        [InlineData(45300, "45.3 second(s)")]
        [InlineData(90000, "1:30 minute(s)")]
        [InlineData(93784000, "1 day(s) 2:03:04 hour(s)")]
        public void TimeSpanReadsAsHumanText(long milliseconds, string expected)
        {
            // Worked cases: 45300 ms is 45.3 s. 90000 ms is 90 s, shown as 1:30 minutes. 93784000
            // ms is 86400 s plus 7384 s, that is 1 day and 2 h 3 min 4 s. Zero gives the bare
            // clock form.
            Assert.Equal(expected, TimeSpan.FromMilliseconds(milliseconds).ToHumanReadableString());
        }

        [Fact]
        public void InMemoryTraceListenerStampsOnlyLineStarts()
        {
            var listener = new InMemoryTraceListener();
            listener.Write("a");
            listener.Write("b", "Other");
            listener.WriteLine("c");
            listener.Fail("d");

            // Empty entries are dropped so the trailing newline adds no element; three entries are
            // expected.
            string[] lines = listener.TraceLog.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            // The first entry is the header the listener writes on creation, stamped with
            // two-digit date parts and a time.
            Assert.Matches(@"^\d\d\.\d\d\.\d\d \d\d:\d\d:\d\d \[Log\] Tracing Session started\.$", lines[0]);
            // The Write calls, including the one with a category, add to the same entry until
            // WriteLine ends it, so a, b and c meet in one Info entry.
            Assert.EndsWith(" [Info] abc", lines[1]);
            // Fail starts an entry of its own, at Error level.
            Assert.EndsWith(" [Error] d", lines[2]);
        }

        [Fact]
        public void LicenseAgreementRemembersConsentToItsOwnText()
        {
            // Mono reads HOME once per process, so the test keeps to a key of its own and removes it.
            string name = "BackEndTests" + Guid.NewGuid().ToString("N");
            var agreement = new LicenseAgreement(name, "Terms");
            try
            {
                // A fresh name has no consent yet.
                Assert.False(agreement.HasUserGivenConsent());
                agreement.RememberUserHasGivenConsent();
                // A new instance sees the stored consent, so the consent is kept outside the
                // object.
                Assert.True(new LicenseAgreement(name, "Terms").HasUserGivenConsent());
                // Changed text under the same name needs consent anew.
                Assert.False(new LicenseAgreement(name, "Other terms").HasUserGivenConsent());
            }
            finally
            {
                // Consent is stored under HKCU\Software\<name>; deleting that tree in finally
                // keeps later runs from finding it.
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\" + name);
            }
        }

        [Fact]
        public void DumpExceptionToFileWritesExceptionTraceAndEnvironmentWithoutUserName()
        {
            string folder = NewTempFolder();
            // Two variables hold the current user name, once as is and once upper-cased, to show
            // that the dump masks it whatever its case.
            Environment.SetEnvironmentVariable("BACKEND_TEST_OWNER", "owner " + Environment.UserName);
            Environment.SetEnvironmentVariable("BACKEND_TEST_OWNER_UPPER", "owner " + Environment.UserName.ToUpperInvariant());

            new App(folder).DumpExceptionToFile(new InvalidOperationException("Broken"), "trace line");

            // Single asserts that the dump wrote exactly one file into the fresh folder.
            string text = File.ReadAllText(Directory.GetFiles(folder).Single());
            Assert.Contains("System.InvalidOperationException: Broken", text);
            Assert.Contains("--- Trace Log ---" + Environment.NewLine + "trace line", text);
            Assert.Contains("BACKEND_TEST_OWNER = owner <USER>", text);
            Assert.Contains("BACKEND_TEST_OWNER_UPPER = owner <USER>", text);
        }

        [Fact]
        public void GetTextFromResourceReadsAResourceOrGivesNull()
        {
            // The licence text is embedded in the InternalLibrary assembly, the same one
            // CommandLineUtility reads it from.
            var assembly = typeof(CommandLineUtility<>).Assembly;
            Assert.StartsWith("END USER LICENSE AGREEMENT", assembly.GetTextFromResource("InternalLibrary.Eula.txt"));
            // A resource name that is not there gives null instead of throwing.
            Assert.Null(assembly.GetTextFromResource("InternalLibrary.Missing.txt"));
        }
    }
}
