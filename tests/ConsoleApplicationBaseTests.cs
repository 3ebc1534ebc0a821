/*
 * Drives the console application base through a small tool with three parameters. The tests check
 * how command-line text turns into exit codes, messages and typed field values, and what the help
 * page shows. Tool supplies its own argument array instead of the process's. Run captures
 * everything the tool writes to stdout and stderr while it runs, then restores the console.
 */
using System;
using System.IO;
using System.Linq;
using ConsoleLibrary;
using Xunit;

namespace Tests
{
    public class ConsoleApplicationBaseTests
    {
        public class ToolArgs : ArgumentsBase
        {
            /// <summary>
            /// Target sets no Required value, yet the tests expect it to be demanded, so a
            /// parameter is required unless set otherwise. Its alias lets /t: stand for /target:.
            /// </summary>
            [Parameter("Target address.", Alias = "t", ValueName = "<URL>")]
            public Uri Target;

            [Parameter("Number of runs.", Required = false)]
            public int Count;

            /// <summary>
            /// Hidden keeps this switch out of the help page.
            /// </summary>
            [Parameter("Secret switch.", Required = false, Hidden = true)]
            public bool Secret;
        }

        private class Tool : ConsoleApplicationBase<ToolArgs>
        {
            private readonly string[] args;

            public Tool(string commandLine)
            {
                // The first element plays the executable's name, as in
                // Environment.GetCommandLineArgs. The rest is the line split on spaces, so no
                // value in these tests may contain a space.
                args = new[] { "tool.exe" }.Concat(commandLine.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)).ToArray();
            }

            internal override string[] GetCommandLineArgs()
            {
                return args;
            }

            /// <summary>
            /// Returns success at once, so every other exit code in these tests comes from argument
            /// checking.
            /// </summary>
            protected override ExitCodes OnExecute()
            {
                return ExitCodes.Success;
            }
        }

        /// <summary>
        /// Each failing case trips a different check: no slash prefix, a missing required value, an
        /// unparseable URL, an unparseable int and an unknown name. The last case shows that a dash
        /// prefix works too and that the mapped values are echoed.
        /// </summary>
        [Theory]
        [InlineData("oops", ExitCodes.UnrecognizedCommand, "Invalid Parameter: oops")]
        [InlineData("/count:1", ExitCodes.UnrecognizedCommand, "Please specify a value for parameter: target")]
        [InlineData("/target:nonsense", ExitCodes.UnrecognizedCommand, "Parameter has wrong format: target")]
        [InlineData("/t:http://host/ /count:many", ExitCodes.UnrecognizedCommand, "Parameter has wrong format: count")]
        [InlineData("/t:http://host/ /bogus", ExitCodes.UnrecognizedCommand, "Unrecognized parameter: bogus")]
        [InlineData("/t:http://host/ -count:3", ExitCodes.Success, "count : 3")]
        public void ArgumentsAreCheckedAndMapped(string commandLine, ExitCodes expected, string message)
        {
            var tool = new Tool(commandLine);
            Assert.Contains(message, Run(tool));
            Assert.Equal(expected, tool.ExitCode);
            if (expected == ExitCodes.Success)
            {
                Assert.Equal(new Uri("http://host/"), tool.Arguments.Target);
                Assert.Equal(3, tool.Arguments.Count);
            }
        }

        [Fact]
        public void HelpListsRequiredAndVisibleOptionalParameters()
        {
            var tool = new Tool("/?");
            string output = Run(tool);

            Assert.Equal(ExitCodes.Success, tool.ExitCode);
            Assert.Contains("Usage: ", output);
            Assert.Contains("Required parameters:" + Environment.NewLine + "  /target:<URL>", output);
            Assert.Contains("  /count:<value>", output);
            Assert.DoesNotContain("/secret", output);
            Assert.DoesNotContain("/verbose", output);
        }

        private static string Run(Tool tool)
        {
            // Both streams go to one writer, so messages from either show up in the returned text.
            TextWriter output = Console.Out, error = Console.Error;
            var captured = new StringWriter();
            Console.SetOut(captured);
            Console.SetError(captured);
            try
            {
                tool.Run();
            }
            finally
            {
                Console.SetOut(output);
                Console.SetError(error);
                // Clears any exit code the tool's run set on the process, so a failing case cannot
                // leave the test host reporting it.
                Environment.ExitCode = 0;
            }
            return captured.ToString();
        }
    }
}
