/*
 * Opens a connection to a Team Project Collection for command-line tools by trying credential
 * sources in a fixed order. It tries a personal access token from the arguments first. Next it
 * tries the build or release pipeline's OAuth token, but only when the pipeline targets the same
 * collection. Last, it uses the current user's default credentials with prompting allowed. The
 * local variable tpc stays null until one source produces a connection, and each later step runs
 * only while it is still null. The chosen path, the loaded API assembly version and whether the
 * server is hosted are reported through Analytics.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using BaseLibrary;
using ConsoleLibrary;
using Microsoft.TeamFoundation;
using Microsoft.TeamFoundation.Client;
using Microsoft.TeamFoundation.Common;
using Microsoft.VisualStudio.Services.Common;

namespace TFS.Tools.Core
{
    /// <summary>
    /// T must derive from TfsToolsArgumentsBase so that Arguments.PAT exists for the first
    /// credential path.
    /// </summary>
    public abstract class ExtendedClientBase<T> : ToolsBase<T>
        where T : TfsToolsArgumentsBase, new()
    {
        /// <summary>
        /// Fixes the analytics mode at Off for every tool built on this class.
        /// </summary>
        public ExtendedClientBase() : base(InternalLibrary.AnalyticsType.Off)
        {
        }



        /// <summary>
        /// tfsCollectionUrl must not be null, since each path calls ToString on it. A rejected
        /// token ends the process, while a rejected default login propagates as an exception.
        /// </summary>
        protected TfsTeamProjectCollection ConnectToTfsCollection(Uri tfsCollectionUrl)
        {
            OnError.ResumeNext(PrintLoadedTfsApiVersion);

            TfsTeamProjectCollection tpc = null;

            #region Using Personal Access Token (PAT)        

            // A null or empty PAT skips this block entirely.
            if (!string.IsNullOrEmpty(Arguments.PAT))
            {
                WriteVerbose("Using Personal Access Token from /PAT parameter.");

                // The user name is left empty; the token alone is sent as the basic-auth password.
                var patCredentials = new VssBasicCredential(string.Empty, Arguments.PAT);

                WriteLine("Connecting to " + tfsCollectionUrl.ToString() + " (using personal access token)...");
                try
                {
                    tpc = new TfsTeamProjectCollection(tfsCollectionUrl, patCredentials);
                    // Forces a server round trip here, so a bad token fails inside this try rather
                    // than on a later call.
                    tpc.EnsureAuthenticated();
                }
                catch (TeamFoundationServerUnauthorizedException ex)
                {
                    WriteError(ex.Message);
                    // Exits with 100 instead of falling back to the other credential sources.
                    Environment.Exit((int)ConsoleLibrary.ExitCodes.NothingSucceeded);
                    return null; // this line unreachable, since Environment.Exit() ends execution
                }

                Analytics.TrackFeatureUsage(ExeNameWithoutExtension + ".ConnectViaPersonalAccessToken");
            }
            #endregion

            #region If running as part of TFS process, use OAuth token
            bool isRunningInsideTfsPipeline = GetIfRunningInsideTfsPipeline();
            // Skipped when the PAT path already connected.
            if (tpc == null && isRunningInsideTfsPipeline)
            {
                string collectionUrl = Environment.GetEnvironmentVariable("SYSTEM_TEAMFOUNDATIONCOLLECTIONURI");
                if (!string.IsNullOrEmpty(collectionUrl))
                {
                    Uri u;
                    if (Uri.TryCreate(collectionUrl, UriKind.Absolute, out u))
                    {
                        var csUrl = tfsCollectionUrl.ToString();
                        var ambientCollectionUrl = u.ToString();

                        if (!csUrl.EndsWith("/")) csUrl += "/";
                        if (!ambientCollectionUrl.EndsWith("/")) ambientCollectionUrl += "/";

                        // The pipeline token is reused only for the pipeline's own collection. Any
                        // mismatch, missing variable or bad URL just logs verbosely and leaves tpc
                        // null for the default-credential step.
                        if (string.Compare(csUrl, ambientCollectionUrl, true) == 0)
                        {
                            string oauthToken = Environment.GetEnvironmentVariable("SYSTEM_ACCESSTOKEN");
                            if (!string.IsNullOrEmpty(oauthToken))
                            {
                                WriteVerbose("Running as part of TFS Build/Release - reusing OAuth access token.");
                                var cred = new OAuthTokenCredential(oauthToken);

                                WriteLine("Connecting to " + tfsCollectionUrl.ToString() + " (reusing OAuth access token)...");
                                tpc = new TfsTeamProjectCollection(tfsCollectionUrl, cred);
                                Analytics.TrackFeatureUsage(ExeNameWithoutExtension + ".ConnectViaOAuthToken");
                            }
                            else
                            {
                                WriteVerbose("Running as part of TFS Build/Release, but SYSTEM_ACCESSTOKEN is not set.");
                            }
                        }
                        else
                        {
                            WriteVerbose("Running as part of TFS Build/Release, but SYSTEM_TEAMFOUNDATIONCOLLECTIONURI ist different [" + collectionUrl + "].");
                        }
                    }
                    else
                    {
                        WriteVerbose("Running as part of TFS Build/Release, but SYSTEM_TEAMFOUNDATIONCOLLECTIONURI does not contain valid URL.");
                    }
                }
                else
                {
                    WriteVerbose("Running as part of TFS Build/Release, but SYSTEM_TEAMFOUNDATIONCOLLECTIONURI is not set.");
                }
            }
            #endregion

            // Default credentials of the current user, with AllowInteractive permitting a login
            // prompt. They are built on every call but used only if tpc is still null.
            var credentials = new TfsClientCredentials(useDefaultCredentials: true);
            credentials.AllowInteractive = true;

            if (tpc == null)
            {
                WriteLine("Connecting to TFS: " + tfsCollectionUrl.ToString());
                try
                {
                    tpc = new TfsTeamProjectCollection(tfsCollectionUrl, credentials);
                    tpc.EnsureAuthenticated();
                }
                catch (TeamFoundationServerUnauthorizedException ex) when (isRunningInsideTfsPipeline)
                {
                    WriteLine(ex.Message);
                    WriteLine("To fix this: change the build definition. Under 'Options', turn on 'Allow Scripts to Access OAuth Token'.");
                    throw;
                }
            }


            // The OAuth path reaches this line without calling EnsureAuthenticated.
            WriteLine("Connected to " + tpc.Name + " as " + tpc.AuthorizedIdentity.DisplayName + ".");
            WriteVerbose($"TFS server capabilities: {tpc.ServerCapabilities.ToString()}; Hosted TFS = {tpc.IsHostedServer}.");
            // Records, for example, "tool.IsHostedServer" when ExeNameWithoutExtension is "tool".
            Analytics.TrackFeatureUsage(ExeNameWithoutExtension + (tpc.IsHostedServer ? ".IsHostedServer" : ".IsOnPremServer"));

            return tpc;
        }

        private void PrintLoadedTfsApiVersion()
        {
            // CodeBase is a file URI for the loaded assembly; LocalPath turns it into a file path
            // so that FileVersionInfo can read the file version.
            string tfsApiVersion = FileVersionInfo.GetVersionInfo(new Uri(typeof(TfsTeamProjectCollection).Assembly.GetName().CodeBase).LocalPath).FileVersion;
            WriteVerbose("Microsoft.TeamFoundation.Client.dll version: " + tfsApiVersion);
            Analytics.TrackFeatureUsage("TfsApiVersion." + tfsApiVersion.Replace(".", "_"));
        }

        /// <summary>
        /// Returns true if this session is a TFS Build or Release session.
        /// </summary>
        private static bool GetIfRunningInsideTfsPipeline()
        {
            string sysHostType = Environment.GetEnvironmentVariable("SYSTEM_HOSTTYPE");
            // An unset or empty SYSTEM_HOSTTYPE yields false, and "Build" or "RELEASE" match
            // because the comparison ignores case.
            return !string.IsNullOrEmpty(sysHostType) &&
                    (
                        string.Compare(sysHostType, "build", ignoreCase: true) == 0 ||
                        string.Compare(sysHostType, "release", ignoreCase: true) == 0
                    );
        }
    }
}
