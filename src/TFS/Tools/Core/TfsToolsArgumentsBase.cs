/*
 * Layers the command-line argument classes. Each adds to the hidden PAT option either a required
 * server URL, a required collection URL, or a collection URL plus a team project.
 */
using System;
using ConsoleLibrary;

namespace TFS.Tools.Core
{
    public abstract class TfsToolsArgumentsBase : EulaArgumentsBase
    {
        /// <summary>
        /// Optional and hidden; when set, ConnectToTfsCollection tries it before any other
        /// credential.
        /// </summary>
        [Parameter("Authenticate against TFS/VSTS using Personal Access Token (PAT)",
            ParameterName = "PAT", ValueName = "<value>", Required = false, Hidden = true)]
        public string PAT;
    }

    public abstract class TfsServerUrlRequiredArgumentsBase : TfsToolsArgumentsBase
    {
        [Parameter("URL of Team Foundation Server.", ParameterName = "Server", Alias = "s", ValueName = "<URL>",
            Required = true, ExampleUsage = "e.g. http://servername:8080/tfs")]
        public string ServerURL;
    }

    public abstract class TfsCollectionUrlRequiredArgumentsBase : TfsToolsArgumentsBase
    {
        /// <summary>
        /// Typed as Uri, unlike ServerURL, so it can be passed straight to ConnectToTfsCollection.
        /// </summary>
        [Parameter("URL of Team Project Collection.", ParameterName = "Collection", Alias = "c", ValueName = "<URL>",
            Required = true, ExampleUsage = "e.g. http://servername:8080/tfs/collection")]
        public Uri CollectionURL;
    }

    /// <summary>
    /// Inherits the collection URL, so a project tool needs both the Collection and Project
    /// parameters.
    /// </summary>
    public abstract class TfsProjectRequiredArgumentsBase : TfsCollectionUrlRequiredArgumentsBase
    {
        [Parameter("Name of the target Team project.", ParameterName = "Project", Alias = "p", ValueName = "<name>",
            Required = true)]
        public string TeamProject;
    }
}
