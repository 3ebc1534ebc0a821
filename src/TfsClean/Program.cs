/*
 * Connects to a Team Foundation Server project collection and finds workspaces not accessed within
 * a given number of days, and shelvesets older than that many days; it can be limited to one user.
 * Without /Delete it only lists and counts matches; with it, each match is deleted as it is found.
 * Workspaces are handled before shelvesets, and either pass can be switched off, but not both. A
 * failed workspace deletion ends the run early; otherwise a summary line and analytics values are
 * written and Success is returned.
 */
using System;
using Microsoft.TeamFoundation.VersionControl.Client;
using Microsoft.TeamFoundation.Client;
using ConsoleLibrary;
using TFS.Tools.Core;

namespace TfsClean
{
    class Program : ExtendedClientBase<TfsCleanArgs>
    {
        private Program()
        {
            // Appended to the inherited help text, listing the server permissions that deletion
            // requires.
            base.AdditionalHelpText += "Required permissions:" + Environment.NewLine +
                "  \"Administer shelved changes\" (to delete shelvesets)" + Environment.NewLine +
                "  \"Administer workspaces\" (to delete workspaces)";
        }

        protected override ExitCodes OnExecute()
        {
            var tpcUri = Arguments.CollectionURL;
            // Deletion is opt-in: unless Delete is set, the run is read-only and only reports what
            // would be removed.
            var readOnlyMode = !Arguments.Delete;
            int maxAge = Arguments.MaxAge;
            var username = Arguments.Username;
            var excludeWorkspaces = Arguments.ExcludeWorkspaces;
            var excludeShelvesets = Arguments.ExcludeShelvesets;

            // With both passes excluded there is nothing to do, so the run stops with
            // UnrecognizedCommand before connecting.
            if (excludeShelvesets && excludeWorkspaces)
            {
                WriteWarning("Invalid parameter combination: It does not make sense to exclude workspaces and shelvesets. There's nothing left then.");
                WriteLine();
                return ExitCodes.UnrecognizedCommand;
            }


            if (readOnlyMode)
            {
                WriteLine(ConsoleColor.DarkCyan, "Running in READONLY mode (no deletions will be made).");
                WriteLine();
            }

            using (var tfs = ConnectToTfsCollection(tpcUri))
            {
                var vcs = tfs.GetService<VersionControlServer>();
                var deletedWorkspacesCount = 0;
                var deletedShelvesetsCount = 0;

                if (!excludeWorkspaces)
                {
                    WriteLine("Looking for workspaces older than " + maxAge + " " + FormatDayString(maxAge) + "...");

                    // username is passed as the owner filter; the workspace name and computer
                    // arguments are null, so they do not narrow the query.
                    foreach (var workspace in vcs.QueryWorkspaces(null, username, null))
                    {
                        // Only the date parts are compared, so time of day is ignored;
                        // daysSinceUse is used for display only.
                        var daysSinceUse = DateTime.Today.Subtract(workspace.LastAccessDate.Date).Days;
                        // A workspace qualifies when its last access is at least maxAge days ago:
                        // with MaxAge 365, one used 365 days ago matches and one used 364 days ago
                        // does not, and MaxAge 0 matches anything accessed today or earlier.
                        if (workspace.LastAccessDate.Date <= DateTime.Today.Subtract(new TimeSpan(maxAge, 0, 0, 0, 0)))
                        {
                            WriteLine(
                                string.Format("  Workspace {0};{1} not used since {2} ({3} {4})", 
                                workspace.Name,
                                workspace.OwnerDisplayName,
                                workspace.LastAccessDate.ToShortDateString(),
                                daysSinceUse,
                                FormatDayString(daysSinceUse)
                                ));
                            // The counter rises before any deletion, so in read-only mode it
                            // counts matches and in delete mode it includes the item being
                            // deleted.
                            deletedWorkspacesCount++;
                            if (!readOnlyMode)
                            {
                                if (!workspace.Delete())
                                {
                                    WriteError("Error deleting worspace " + workspace.Name + ";" + workspace.OwnerName + ": ");
                                    WriteLine();
                                    // A failed workspace deletion returns PartialSuccess at once,
                                    // so the shelveset pass, the summary and the analytics calls
                                    // are skipped.
                                    return ExitCodes.PartialSuccess;
                                }
                            }
                        }
                    }
                    if (deletedWorkspacesCount == 0)
                    {
                        WriteLine("  No workspace(s) found matching the criteria.");
                    }
                    WriteLine();
                }
                if (!excludeShelvesets)
                {
                    WriteLine("Looking for shelvesets older than " + maxAge + " " + FormatDayString(maxAge) + "...");
                    foreach (var shelveset in vcs.QueryShelvesets(null, username))
                    {
                        var daysSinceUse = DateTime.Today.Subtract(shelveset.CreationDate.Date).Days;
                        // Shelvesets use the same cutoff, but measured from CreationDate rather
                        // than last access.
                        if (shelveset.CreationDate.Date <= DateTime.Today.Subtract(new TimeSpan(maxAge, 0, 0, 0, 0)))
                        {
                            WriteLine(
                                string.Format("  Shelveset {0};{1}; created on {2} ({3} {4} ago)", 
                                shelveset.Name,
                                shelveset.OwnerName,
                                shelveset.CreationDate.ToShortDateString(),
                                daysSinceUse,
                                FormatDayString(daysSinceUse)
                                ));
                            deletedShelvesetsCount++;
                            if (!readOnlyMode)
                            {
                                vcs.DeleteShelveset(shelveset);
                            }
                        }
                    }
                    if (deletedShelvesetsCount == 0)
                    {
                        WriteLine("  No shelveset(s) found matching the criteria.");
                    }
                    WriteLine();
                }

                // The user suffix appears only when a user filter was given, for example " for
                // user DOMAIN\name".
                var usernameText = (username != null) ? (" for user " + username) : "";

                if (readOnlyMode)
                {
                    WriteLine(ConsoleColor.Cyan, string.Format("{0} workspace(s) and {1} shelveset(s) found{2}.", deletedWorkspacesCount, deletedShelvesetsCount, usernameText));
                    WriteLine();
                    WriteLine(ConsoleColor.DarkCyan, "Running in READONLY mode: Specify /delete to actually DELETE items.");

                    // Analytics
                    Analytics.TrackFeatureUsage(ExeNameWithoutExtension + ".ModeReadonly");
                }
                else
                {
                    WriteLine(ConsoleColor.Green, string.Format("{0} workspace(s) and {1} shelveset(s) deleted{2}.", deletedWorkspacesCount, deletedShelvesetsCount, usernameText));

                    // Analytics
                    Analytics.TrackFeatureUsage(ExeNameWithoutExtension + ".ModeDelete");
                    // Delete mode also records how many items of each kind were removed.
                    Analytics.TrackValue(ExeNameWithoutExtension + ".ShelvesetsDeleted", deletedShelvesetsCount);
                    Analytics.TrackValue(ExeNameWithoutExtension + ".WorkspacesDeleted", deletedWorkspacesCount);
                }

            }

            return ExitCodes.Success;
        }

        private static string FormatDayString(int days)
        {
            // Only exactly 1 is singular; 0 and every other count get "days".
            return days == 1 ? "day" : "days";
        }

        static void Main(string[] args)
        {
            var app = new Program();
            app.Run();
        }
    }
}
