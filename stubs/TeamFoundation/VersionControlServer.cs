// Stand-in for the Team Foundation version control client: reads and rewrites the collection's
// text file, one tab-separated item per line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Microsoft.TeamFoundation.VersionControl.Client
{
    public class VersionControlServer
    {
        private readonly string path;

        internal VersionControlServer(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// A null name or owner matches any; owners are compared ignoring case.
        /// </summary>
        public Workspace[] QueryWorkspaces(string workspaceName, string workspaceOwner, string computer)
        {
            // This stub ignores the computer argument, while the real query given a computer
            // returns only that machine's workspaces.
            return Lines("workspace", workspaceName, workspaceOwner)
                .Select(f => new Workspace(this, f[1], f[2], f[3], ParseDate(f[4]))).ToArray();
        }

        public Shelveset[] QueryShelvesets(string shelvesetName, string shelvesetOwner)
        {
            return Lines("shelveset", shelvesetName, shelvesetOwner)
                .Select(f => new Shelveset(f[1], f[2], ParseDate(f[3]))).ToArray();
        }

        public void DeleteShelveset(Shelveset shelveset)
        {
            Remove("shelveset", shelveset.Name, shelveset.OwnerName);
        }

        internal IEnumerable<string[]> Lines(string kind, string name, string owner)
        {
            return File.ReadAllLines(path).Select(l => l.Split('\t')).Where(f => Matches(f, kind, name, owner)).ToList();
        }

        /// <summary>
        /// Returns false when the file holds no such item.
        /// </summary>
        internal bool Remove(string kind, string name, string owner)
        {
            string[] lines = File.ReadAllLines(path);
            string[] kept = lines.Where(l => !Matches(l.Split('\t'), kind, name, owner)).ToArray();
            File.WriteAllLines(path, kept);
            return kept.Length < lines.Length;
        }

        private static bool Matches(string[] fields, string kind, string name, string owner)
        {
            return fields.Length > 2 && fields[0] == kind && (name == null || fields[1] == name) &&
                (owner == null || string.Equals(fields[2], owner, StringComparison.OrdinalIgnoreCase));
        }

        private static DateTime ParseDate(string value)
        {
            return DateTime.ParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture);
        }
    }

    public class Workspace
    {
        private readonly VersionControlServer server;

        internal Workspace(VersionControlServer server, string name, string ownerName, string ownerDisplayName, DateTime lastAccessDate)
        {
            this.server = server;
            Name = name;
            OwnerName = ownerName;
            OwnerDisplayName = ownerDisplayName;
            LastAccessDate = lastAccessDate;
        }

        public string Name { get; }

        public string OwnerName { get; }

        public string OwnerDisplayName { get; }

        public DateTime LastAccessDate { get; }

        public bool Delete()
        {
            return server.Remove("workspace", Name, OwnerName);
        }
    }

    public class Shelveset
    {
        internal Shelveset(string name, string ownerName, DateTime creationDate)
        {
            Name = name;
            OwnerName = ownerName;
            CreationDate = creationDate;
        }

        public string Name { get; }

        public string OwnerName { get; }

        public DateTime CreationDate { get; }
    }
}
