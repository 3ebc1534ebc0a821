/*
 * Declares the TfsClean command-line options as public fields tagged with Parameter attributes;
 * the collection URL argument comes from the base class. Every option here is optional. MaxAge
 * starts at 365 and its help text repeats that number, so change both together.
 */
namespace TfsClean {
  using System.Linq;

  using ConsoleLibrary;
  using Microsoft.TeamFoundation.Client;
  using Microsoft.TeamFoundation.VersionControl.Client;

  using TFS.Tools.Core;
  public class TfsCleanArgs : TfsCollectionUrlRequiredArgumentsBase {
    [Parameter("Required to actually delete items.", Required = false)]
    public bool Delete;

    [Parameter("Only clean items from specified user.", ValueName = "<name>", ExampleUsage = "e.g. DOMAIN\\username", Required = false)]
    public string Username;


    [Parameter("Do not clean workspaces.", Required = false)]
    public bool ExcludeWorkspaces;

    [Parameter("Do not clean shelvesets.", Required = false)]
    public bool ExcludeShelvesets;

    [Parameter("Specified the maximum age in days.", ValueName = "<n>", ExampleUsage = "(default is: 365)", Required = false)]
    public int MaxAge = 365;
  }
}
