namespace ConsoleLibrary
{
	/// <summary>
	/// Strings in this class denote better written out results than using simple strings for them.
	/// </summary>
    internal static class Msg
    {
		/// <summary>
		/// Message shown when the command line has no arguments at all.
		/// </summary>
		public const string NO_PARAMS_SUPPLIED = "No parameters passed in.";
    }
}
