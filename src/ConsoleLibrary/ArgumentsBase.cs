/*
 * Declares the switches that every argument class inherits; the application base reads them by
 * reflection, and Hidden keeps them out of the optional-parameter help listing.
 */
namespace ConsoleLibrary
{
	/// <summary>
	/// Base class for console application arguments.
	/// </summary>
	public abstract class ArgumentsBase
	{
		[Parameter("Quiet (no banner).", Alias = "q", Required = false, Hidden = true)]
		public bool Quiet = false;

		[Parameter("Verbose (print all information to screen).", Alias = "v", Required = false, Hidden = true)]
		public bool Verbose = false;

		[Parameter("Displays extended error information.", Required = false, Hidden = true)]
		public bool ShowError = false;

		[Parameter("Sends error information to the author.", Required = false, Hidden = true)]
		public bool SendError = false;
	}
}
