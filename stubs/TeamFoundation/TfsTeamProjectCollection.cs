// Stand-in for the Team Foundation client: its server is one text file per collection,
// $TFS_STANDIN_DIR/<last segment of the collection URL>.txt (see README).
using System;
using System.IO;
using System.Linq;
using System.Net;
using Microsoft.TeamFoundation.Common;
using Microsoft.TeamFoundation.VersionControl.Client;
using Microsoft.VisualStudio.Services.Common;

namespace Microsoft.TeamFoundation
{
    public class TeamFoundationServerUnauthorizedException : Exception
    {
        public TeamFoundationServerUnauthorizedException(string message) : base(message)
        {
        }
    }
}

namespace Microsoft.TeamFoundation.Common
{
    [Flags]
    public enum ServerCapabilities
    {
        None = 0,
        Hosted = 1
    }
}

namespace Microsoft.VisualStudio.Services.Common
{
    public class VssBasicCredential
    {
        public VssBasicCredential(string userName, string password)
        {
            // userName is dropped in this stub and the password alone serves as the token, while
            // the real credential sends both for basic authentication.
            Password = password;
        }

        internal string Password { get; }
    }
}

namespace Microsoft.TeamFoundation.Client
{
    public class OAuthTokenCredential
    {
        public OAuthTokenCredential(string accessToken)
        {
            AccessToken = accessToken;
        }

        internal string AccessToken { get; }
    }

    /// <summary>
    /// Default credentials sign in the current OS user.
    /// </summary>
    public class TfsClientCredentials
    {
        /// <summary>
        /// This stub ignores the flag; in the real class it chooses whether the default Windows
        /// credentials are used.
        /// </summary>
        public TfsClientCredentials(bool useDefaultCredentials)
        {
        }

        public bool AllowInteractive { get; set; }
    }

    public class TeamFoundationIdentity
    {
        internal TeamFoundationIdentity(string displayName)
        {
            DisplayName = displayName;
        }

        public string DisplayName { get; }
    }

    /// <summary>
    /// Connects on construction: a collection without its file is an unreachable server. Signs in
    /// on EnsureAuthenticated or the first read of AuthorizedIdentity: a token is accepted only
    /// when a token line of the file lists it.
    /// </summary>
    public class TfsTeamProjectCollection : IDisposable
    {
        private readonly VersionControlServer server;
        private readonly Uri uri;
        private readonly string token;
        private TeamFoundationIdentity authorizedIdentity;

        public TfsTeamProjectCollection(Uri uri, VssBasicCredential credential) : this(uri, credential.Password)
        {
        }

        public TfsTeamProjectCollection(Uri uri, OAuthTokenCredential credential) : this(uri, credential.AccessToken)
        {
        }

        public TfsTeamProjectCollection(Uri uri, TfsClientCredentials credentials) : this(uri, (string)null)
        {
        }

        private TfsTeamProjectCollection(Uri uri, string token)
        {
            string collection = uri.Segments.Last().TrimEnd('/');
            string path = Path.Combine(Environment.GetEnvironmentVariable("TFS_STANDIN_DIR") ?? "", collection + ".txt");
            if (!File.Exists(path))
            {
                throw new WebException("Unable to connect to the remote server " + uri + ".", WebExceptionStatus.ConnectFailure);
            }

            server = new VersionControlServer(path);
            Name = uri.Host + @"\" + collection;
            IsHostedServer = uri.Host.EndsWith(".visualstudio.com", StringComparison.OrdinalIgnoreCase) || uri.Host == "dev.azure.com";
            this.uri = uri;
            this.token = token;
        }

        public string Name { get; }

        public bool IsHostedServer { get; }

        public ServerCapabilities ServerCapabilities
        {
            get { return IsHostedServer ? ServerCapabilities.Hosted : ServerCapabilities.None; }
        }

        public TeamFoundationIdentity AuthorizedIdentity
        {
            get
            {
                EnsureAuthenticated();
                return authorizedIdentity;
            }
        }

        public T GetService<T>()
        {
            // Any T other than VersionControlServer throws InvalidCastException here, whereas the
            // real client hands out many service types.
            return (T)(object)server;
        }

        public void EnsureAuthenticated()
        {
            if (authorizedIdentity != null)
            {
                return;
            }
            string displayName = Environment.UserName;
            if (token != null)
            {
                string[] tokenLine = server.Lines("token", token, null).FirstOrDefault();
                if (tokenLine == null)
                {
                    throw new TeamFoundationServerUnauthorizedException("The access token is not authorized for " + uri + ".");
                }
                displayName = tokenLine[2];
            }
            authorizedIdentity = new TeamFoundationIdentity(displayName);
        }

        public void Dispose()
        {
        }
    }
}
