using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs the built TfsClean.exe under mono, with its own HOME (registry), TMPDIR and stand-in
    /// collection file.
    /// </summary>
    public class TfsCleanTests : IDisposable
    {
        private const string Collection = "/collection:http://localhost:8080/tfs/DefaultCollection";
        private readonly string folder = BaseLibraryTests.NewTempFolder();
        private readonly string collectionFile;

        public TfsCleanTests()
        {
            collectionFile = Path.Combine(folder, "DefaultCollection.txt");
            // Seeds ages that fall on either side of the age limits. There are workspaces of 400,
            // 10 and 365 days and shelvesets of 500 and 5 days, spread over two owners. The token
            // line's third field is the display name that a matching token signs in as.
            File.WriteAllLines(collectionFile, new[]
            {
                Workspace("old-ws", @"CONTOSO\jdoe", "Jane Doe", 400),
                Workspace("new-ws", @"CONTOSO\jdoe", "Jane Doe", 10),
                Workspace("other-ws", @"CONTOSO\msmith", "Mark Smith", 365),
                "shelveset\told-sh\tCONTOSO\\jdoe\t" + DaysAgo(500),
                "shelveset\tnew-sh\tCONTOSO\\msmith\t" + DaysAgo(5),
                "token\tgood-pat\tJane Doe"
            });
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private static string DaysAgo(int days)
        {
            return DateTime.Today.AddDays(-days).ToString("yyyy-MM-dd");
        }

        private static string Workspace(string name, string owner, string displayName, int daysAgo)
        {
            return string.Join("\t", "workspace", name, owner, displayName, DaysAgo(daysAgo));
        }

        private int Run(string arguments, out string output, string environment = "", string exe = null)
        {
            // exe defaults to the build's TfsClean.exe; the quotes keep a path with spaces as one
            // argument.
            var start = new ProcessStartInfo("mono", "\"" + (exe ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TfsClean.exe")) + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            // Mono keeps the registry under HOME, so consent stays inside this test's folder.
            start.EnvironmentVariables["HOME"] = Directory.CreateDirectory(Path.Combine(folder, "home")).FullName;
            // The tool's exception dump lands here, where AnExceptionIsReportedAndLogged reads it
            // back.
            start.EnvironmentVariables["TMPDIR"] = Directory.CreateDirectory(Path.Combine(folder, "tmp")).FullName;
            start.EnvironmentVariables["TFS_STANDIN_DIR"] = folder;
            // Lets Mono find the build's assemblies when the exe runs from a copy elsewhere, as in
            // MissingConfigFileAborts.
            start.EnvironmentVariables["MONO_PATH"] = AppDomain.CurrentDomain.BaseDirectory;
            // environment holds NAME=VALUE pairs split on spaces. Only the text up to a second '='
            // is kept as the value, so a value must hold neither spaces nor '='.
            foreach (string pair in environment.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                start.EnvironmentVariables[pair.Split('=')[0]] = pair.Split('=')[1];
            }
            using (var process = Process.Start(start))
            {
                // Reading stderr asynchronously while stdout is drained keeps the child from
                // stalling on a full pipe. The stderr text is appended after all of stdout, so the
                // order between the two streams is lost.
                var error = process.StandardError.ReadToEndAsync();
                output = process.StandardOutput.ReadToEnd() + error.Result;
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        [Theory]
        [InlineData("/?")]
        [InlineData("")]
        public void HelpShowsUsageParametersAndPermissions(string arguments)
        {
            string output;
            // An explicit /? and an empty command line both show help and exit with 0.
            Assert.Equal(0, Run(arguments, out output));
            Assert.Contains("Usage: TfsClean.exe /collection:<URL>", output);
            Assert.Contains("Optional parameters:", output);
            Assert.Contains("\"Administer workspaces\" (to delete workspaces)", output);
        }

        [Theory]
        [InlineData("oops", "Invalid Parameter: oops")]
        [InlineData(Collection + " /bogus", "Unrecognized parameter: bogus")]
        [InlineData("/maxage:3", "Please specify a value for parameter: collection")]
        [InlineData("/collection:nonsense", "Parameter has wrong format: collection")]
        [InlineData(Collection + " /maxage:old", "Parameter has wrong format: maxage")]
        [InlineData(Collection + " /AcceptEULA /excludeworkspaces /excludeshelvesets", "Invalid parameter combination")]
        public void ArgumentErrorsEndWithExitCode2(string arguments, string message)
        {
            string output;
            // Each malformed line ends with exit code 2, including one that excludes both item
            // kinds.
            Assert.Equal(2, Run(arguments, out output));
            Assert.Contains(message, output);
        }

        [Fact]
        public void EulaIsRefusedWithoutConsentAndRememberedOnceAccepted()
        {
            string output;
            // With no consent stored under this test's HOME, the tool refuses with exit code 100.
            Assert.Equal(100, Run(Collection, out output));
            Assert.Contains("You must accept the End User License Agreement", output);

            // /AcceptEULA records consent, so the third run succeeds without it and lists items.
            Assert.Equal(0, Run(Collection + " /AcceptEULA", out output));
            Assert.Contains("accepted by passing in /AcceptEULA", output);

            Assert.Equal(0, Run(Collection, out output));
            Assert.Contains("found.", output);
        }

        [Fact]
        public void MissingConfigFileAborts()
        {
            string exe = Path.Combine(folder, "TfsClean.exe");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TfsClean.exe"), exe);

            string output;
            // The copy has no .config beside it, so the tool aborts with exit code 1 and names the
            // file it expected.
            Assert.Equal(1, Run(Collection + " /AcceptEULA", out output, exe: exe));
            Assert.Contains("Cannot find config file: " + exe + ".config", output);
        }

        [Fact]
        public void SystemDebugTurnsVerboseOn()
        {
            string output;
            Assert.Equal(0, Run(Collection + " /AcceptEULA", out output, "SYSTEM_DEBUG=true"));
            Assert.Contains("Verbose mode activated", output);
            Assert.Contains("TFS server capabilities: None; Hosted TFS = False.", output);
        }

        /// <summary>
        /// A listed token signs in as the token line's display name, and an unlisted one fails with
        /// exit code 100. The pipeline variables make the tool reuse their access token. With no
        /// credentials the tool falls back to the OS user, filled into {0}. The \n expects the two
        /// lines back to back under Mono's newline.
        /// </summary>
        [Theory]
        [InlineData("/PAT:good-pat", "", 0, "Connected to localhost\\DefaultCollection as Jane Doe.")]
        [InlineData("/PAT:bad-pat", "", 100, "The access token is not authorized")]
        [InlineData("", "SYSTEM_HOSTTYPE=build SYSTEM_TEAMFOUNDATIONCOLLECTIONURI=http://localhost:8080/tfs/DefaultCollection/ SYSTEM_ACCESSTOKEN=good-pat", 0, "(reusing OAuth access token)...\nConnected to localhost\\DefaultCollection as Jane Doe.")]
        [InlineData("", "", 0, "Connected to localhost\\DefaultCollection as {0}.")]
        public void ConnectsWithTheGivenCredentials(string arguments, string environment, int exitCode, string message)
        {
            string output;
            Assert.Equal(exitCode, Run(Collection + " /AcceptEULA " + arguments, out output, environment));
            Assert.Contains(string.Format(message, Environment.UserName), output);
        }

        /// <summary>
        /// By default the 400- and 365-day workspaces and the 500-day shelveset count as old.
        /// /maxage:7 adds the 10-day workspace but not the 5-day shelveset. The lower-case user
        /// finds one workspace because owners match ignoring case, and that user's only shelveset
        /// is too new.
        /// </summary>
        [Theory]
        [InlineData("", "2 workspace(s) and 1 shelveset(s) found.", "Workspace other-ws;Mark Smith not used since")]
        [InlineData("/maxage:7", "3 workspace(s) and 1 shelveset(s) found.", "Workspace new-ws;Jane Doe")]
        [InlineData("\"/username:contoso\\msmith\"", "1 workspace(s) and 0 shelveset(s) found for user contoso\\msmith.", "No shelveset(s) found")]
        [InlineData("/excludeworkspaces", "0 workspace(s) and 1 shelveset(s) found.", "Shelveset old-sh;CONTOSO\\jdoe; created on")]
        [InlineData("/excludeshelvesets", "2 workspace(s) and 0 shelveset(s) found.", "Workspace old-ws;Jane Doe")]
        public void ListsOldItemsAndLeavesThem(string arguments, string summary, string item)
        {
            string before = File.ReadAllText(collectionFile);
            string output;
            Assert.Equal(0, Run(Collection + " /AcceptEULA " + arguments, out output));
            Assert.Contains(summary, output);
            Assert.Contains(item, output);
            // Without /delete the collection file must stay byte for byte the same.
            Assert.Equal(before, File.ReadAllText(collectionFile));
        }

        [Fact]
        public void DeleteRemovesOldItemsAndStopsOnAFailedDelete()
        {
            string output;
            Assert.Equal(0, Run(Collection + " /AcceptEULA /delete", out output));
            Assert.Contains("2 workspace(s) and 1 shelveset(s) deleted.", output);
            // Second field of each remaining line: the two young items and the token line survive.
            Assert.Equal(new[] { "new-ws", "new-sh", "good-pat" }, Array.ConvertAll(File.ReadAllLines(collectionFile), l => l.Split('\t')[1]));

            File.AppendAllLines(collectionFile, new[] { Workspace("twice", "jdoe", "Jane Doe", 400), Workspace("twice", "jdoe", "Jane Doe", 400) });
            // A failed delete ends the run with exit code 1.
            Assert.Equal(1, Run(Collection + " /delete", out output));
            Assert.Contains("Error deleting worspace twice;jdoe", output);
        }

        [Fact]
        public void AnExceptionIsReportedAndLogged()
        {
            string output;
            // No Unknown.txt exists, so connecting throws a WebException; /ShowError adds the
            // extended section to the output.
            Assert.Equal(1, Run("/collection:http://localhost:8080/tfs/Unknown /AcceptEULA /ShowError", out output));
            Assert.Contains("Error: Unable to connect to the remote server http://localhost:8080/tfs/Unknown. (WebException)", output);
            Assert.Contains("--- Extended Error Information: ---", output);
            // The dump file is named after the tool and written under TMPDIR.
            Assert.Contains("--- Trace Log ---", File.ReadAllText(Path.Combine(folder, "tmp", "ExceptionInfo_TfsClean.txt")));
        }

        [Fact]
        public void SendErrorReportsToThePortal()
        {
            string report = Path.Combine(folder, "reports.txt");
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ToolsPortal.exe") + "\" \"" + report + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            string output;
            using (var portal = Process.Start(start))
            {
                try
                {
                    // Waiting for the first line makes sure the listener is up before the tool
                    // sends.
                    Assert.StartsWith("Listening on", portal.StandardOutput.ReadLine());
                    Assert.Equal(1, Run("/collection:http://localhost:8080/tfs/Unknown /AcceptEULA /SendError", out output));
                }
                finally
                {
                    // The portal loops forever, so it is killed once the tool has run, even when
                    // an assertion fails.
                    portal.Kill();
                }
            }
            Assert.Contains("Error information sent to the author.", output);
            // The report carries the tool name, the full exception text and the trace log.
            string sent = File.ReadAllText(report);
            Assert.Contains("applicationName: TfsClean", sent);
            Assert.Contains("errorMessage: System.Net.WebException: Unable to connect", sent);
            Assert.Contains("[Log] Tracing Session started.", sent);
        }

        [Fact]
        public void SendErrorWithoutThePortalEndsAsWithoutIt()
        {
            string output;
            // With nothing listening, ShowException swallows the failed send, so the output and
            // exit code match a run without /SendError.
            Assert.Equal(1, Run("/collection:http://localhost:8080/tfs/Unknown /AcceptEULA /SendError", out output));
            Assert.Contains("Error: Unable to connect", output);
            Assert.DoesNotContain("Error information sent", output);
        }
    }
}
