/*
 * Adds startup checks shared by the tools. Before the base startup runs, verbose mode may be
 * switched on from SYSTEM_DEBUG, and the process exits if the executable's .config file is absent.
 */
using System;
using System.IO;
using BaseLibrary;
using ConsoleLibrary;
using InternalLibrary;

namespace TFS.Tools.Core
{

    public abstract class ToolsBase<T> : CommandLineUtility<T>
        where T : EulaArgumentsBase, new()
    {
        public ToolsBase(AnalyticsType type) : base(type)
        {
        }

        /// <summary>
        /// Both checks run before base.OnStartingUp, so a missing config ends the process before
        /// base startup, and verbose is already set when the base runs.
        /// </summary>
        protected override void OnStartingUp(CancelEventArgs e)
        {
            DetectSystemDebugEnvironmentVariable();
            DetectMissingConfigFile();

            base.OnStartingUp(e);
        }

        private void DetectSystemDebugEnvironmentVariable()
        {
            // An explicit verbose argument wins, and SYSTEM_DEBUG is then ignored.
            if (Arguments.Verbose) return;
            string sysDebug = Environment.GetEnvironmentVariable("SYSTEM_DEBUG");
            if (string.IsNullOrEmpty(sysDebug)) return;
            bool res;
            // Only values bool.TryParse accepts count, such as "true" or "True". A value like "1"
            // fails to parse and leaves verbose off.
            if (bool.TryParse(sysDebug, out res))
            {
                if (res)
                {
                    Arguments.Verbose = true;
                    WriteVerbose("Verbose mode activated (%SYSTEM_DEBUG% was set)");
                }
            }
        }
        
        private void DetectMissingConfigFile()
        {
            // Assumes that the config file resides in the same folder as the executable.
            string configFilePath = Path.Combine(AppPath, ExeName + ".config");

            if (!File.Exists(configFilePath))
            {
                WriteError("Cannot find config file: " + configFilePath);
                WriteError("Aborting.");
                // Exits with code 1 at once, so no later startup step runs.
                Environment.Exit(1);
            }
        }



    }
}
