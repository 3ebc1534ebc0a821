namespace ConsoleLibrary
{
	/// <summary>
	/// Base class for console application arguments with special EULA support
	/// </summary>
	public abstract class EulaArgumentsBase : ArgumentsBase
	{
		/// <summary>
		/// Lets a non-interactive run accept the licence without the consent dialog.
		/// </summary>
		[Parameter("Confirms user consent with the the End User License Agreement.", Required = false)]
		public bool AcceptEULA = false;
	}

}
