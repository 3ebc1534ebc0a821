using System;
using System.Diagnostics;
using BaseLibrary;

namespace ConsoleLibrary
{
	/// <summary>
	/// Command line application base for programs in need of Eula confirmation by user.
	/// </summary>
	public abstract class ConsoleApplicationWithEula<T> : ConsoleApplicationBase<T>
		where T : EulaArgumentsBase, new()
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ConsoleApplicationWithEula{T}"/> class.
		/// </summary>
		public ConsoleApplicationWithEula()
			: base()
		{
		}

		#region public 
		protected internal string EulaAcceptedMessage
		{
			get; set;
		} = "End User License Agreement accepted.";

		protected internal string EulaDeclinedMessage
		{
			get; set;
		} = "End User License Agreement declined. Exiting.";
		#endregion

		/// <summary>
		/// Gets the Eula information provider. Needs to be set in the constructor of the derived class!
		/// </summary>
		/// <value>
		/// The Eula information provider.
		/// </value>
		public IEulaProvider EulaProvider { get; protected set; }

		protected override void OnStartingUp(CancelEventArgs e)
		{
			base.OnStartingUp(e);

			// EulaProvider must be assigned before startup, e.g. in OnInitialize.
			if (EulaProvider == null)
				throw new ArgumentNullException("EulaProvider", "Please override OnInitialize and assign a EulaProvider.");

			if (EulaProvider.HasUserGivenConsent())
			{
				Analytics.TrackFeatureUsage("EULA.HasUserGivenConsent");
			}
			else if (Arguments.AcceptEULA)
			{
				WriteLine();
				WriteLine("End User License Agreement (EULA) accepted by passing in /AcceptEULA.");
				WriteLine("Be advised that by using this software you agree to the terms in the EULA.");

				EulaProvider.RememberUserHasGivenConsent();
				Analytics.TrackFeatureUsage("EULA.AcceptEulaParam");
			}
			else
			{
				// Session 0 without user interaction, such as a service, cannot show a dialog, so
				// the run is cancelled instead.
				if (!Environment.UserInteractive && Process.GetCurrentProcess().SessionId == 0)
				{
					WriteError("You must accept the End User License Agreement for this software.");
					WriteError("Please run this tool in the context of a user or use /AcceptEULA");

					Analytics.TrackFeatureUsage("EULA.InvokedNonInteractively");
					e.Cancel = true;
					return;
				}

				// No newline here; " declined." or " accepted." completes this console line.
				Write("Displaying End User License Agreement dialog...");
				if (!EulaProvider.ShowConsentUI())
				{
					WriteLine(ConsoleColor.Red, " declined.");
					WriteLine(EulaDeclinedMessage);
					e.Cancel = true;
					return;
				}

				WriteLine(ConsoleColor.Green, " accepted.");
				WriteLine(EulaAcceptedMessage);

				EulaProvider.RememberUserHasGivenConsent();

				Analytics.TrackFeatureUsage("EULA.AgreementAcceptedUI");
			}
			WriteLine();
		}
	}
}
