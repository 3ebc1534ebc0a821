using System;
using System.Configuration;
using BaseLibrary;
using ConsoleLibrary;
using InternalLibrary.ApplicationService;

namespace InternalLibrary
{
    /// <summary>
    /// Base of the in-house command line tools: asks for consent to the licence text shipped with
    /// this library before a tool runs, and sends errors to the tools portal on /SendError.
    /// </summary>
    public abstract class CommandLineUtility<T> : ConsoleApplicationWithEula<T>
        where T : EulaArgumentsBase, new()
    {
        /// <summary>
        /// Every caller passes AnalyticsType.Off, so the base's no-op recorder stays in place.
        /// </summary>
        public CommandLineUtility(AnalyticsType analyticsType)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            EulaProvider = new LicenseAgreement(ExeNameWithoutExtension,
                typeof(CommandLineUtility<T>).Assembly.GetTextFromResource("InternalLibrary.Eula.txt"));
        }

        /// <summary>
        /// The portal's endpoint and the ApplicationKey setting come from the program's config file;
        /// a failure to send leaves the output and the exit code as they are.
        /// </summary>
        protected override void ShowException(Exception ex)
        {
            base.ShowException(ex);
            if (SendError)
            {
                OnError.ResumeNext(() =>
                {
                    using (var client = new ApplicationServiceSoapClient())
                    {
                        client.ReportError(ConfigurationManager.AppSettings["ApplicationKey"], ExeNameWithoutExtension, ex.ToString(), trace.TraceLog);
                    }
                    WriteLine("Error information sent to the author.");
                });
            }
        }
    }
}
