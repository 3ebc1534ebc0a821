namespace ConsoleLibrary
{
	/// <summary>
	/// Error messages
	/// </summary>
    internal static class ErrorMsg
    {
		/// <summary>
		/// Invalid Parameter
		/// </summary>
		public const string INVALID_PARAMETER = "Invalid Parameter: ";
		
		/// <summary>
		/// Missing Required Parameter
		/// </summary>
		public const string MISSING_REQUIRED_PARAM = "Please specify a value for parameter: ";
		
		/// <summary>
		/// Parameter has Wrong Format
		/// </summary>
		public const string PARAM_HAS_WRONG_FORMAT = "Parameter has wrong format: ";

		/// <summary>
		/// The unrecognized parameter.
		/// </summary>
		public const string UNRECOGNIZED_PARAMETER = "Unrecognized parameter: ";
    }
}
