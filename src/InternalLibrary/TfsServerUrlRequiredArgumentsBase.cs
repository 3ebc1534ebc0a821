using System;
using ConsoleLibrary;

namespace InternalLibrary
{
#warning Please you base class in TfsToolsLib. This class will be removed in future.
	/// <summary>
	/// Base class for arguments for TFS Version control commands
	/// `/Server` is required.
	/// </summary>
	[Obsolete("Please you base class in TfsToolsLib. This class will be removed in future.")]
	public abstract class TfsCollectionUrlRequiredArgumentsBase : EulaArgumentsBase
	{
		/// <summary>
		/// Required; the value must be a well-formed absolute URI or mapping fails.
		/// </summary>
		[Parameter("URL of Team Project Collection.", ParameterName = "Collection", Alias = "c",
			ValueName = "<URL>", Required = true,
			ExampleUsage = "e.g. http://servername:8080/tfs/collection")]
		public Uri CollectionUrl = null;
	}

#warning Please you base class in TfsToolsLib. This class will be removed in future.
	/// <summary>
	/// Base class for arguments for TFS Version control commands
	/// `/Server` will be hidden, since not required.
	/// </summary>
	[Obsolete("Please you base class in TfsToolsLib. This class will be removed in future.")]
	public abstract class TfsCollectionUrlHiddenArgumentsBase : EulaArgumentsBase
	{
		/// <summary>
		/// Required yet hidden: not shown in the usage line, but still listed under required
		/// parameters and still enforced.
		/// </summary>
		[Parameter("URL of Team Project Collection.", ParameterName = "Collection", Alias = "c",
			ValueName = "<URL>", Required = true, Hidden = true,
			ExampleUsage = "e.g. http://servername:8080/tfs/collection")]
		public Uri CollectionUrl = null;
	}

#warning Please you base class in TfsToolsLib. This class will be removed in future.
	/// <summary>
	/// Base class for arguments for TFS Version control commands
	/// `/Server` will be required.
	/// </summary>
	[Obsolete("Please you base class in TfsToolsLib. This class will be removed in future.")]
	public abstract class TfsServerUrlRequiredArgumentsBase : EulaArgumentsBase
	{
		/// <summary>
		/// Declared as string, so unlike the Uri fields the value is taken without URI validation.
		/// </summary>
		[Parameter("URL of Team Foundation Server.", ParameterName = "Server", Alias = "s",
			ValueName = "<URL>", Required = true,
			ExampleUsage = "e.g. http://servername:8080/tfs")]
		public string ServerUrl = null;
	}
}
