namespace BaseLibrary {
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;


  public static class DirectoryEx {
    /// <summary>
    /// Returns the names of files (including their paths) in the specified directory,
    /// supporting multiple semi-colon delimited search patterns (ex. "Bootstrapper.exe;DTCController.exe")
    /// </summary>
    /// <param name="path">The path to search.</param>
    /// <param name="searchPattern">The search string to match against the names of files in path. 
    /// This parameter can contain a combination of valid literal path and wildcard 
    /// (* and ?) characters (see Remarks), but doesn't support regular expressions.</param>
    /// <param name="recursive">Search sub-directories recursively.</param>
    /// <returns>A list of filenames matching the pattern.</returns>
    public static string[] GetFiles(string path, string searchPattern, bool recursive) {
      if (string.IsNullOrEmpty(path)) {
        throw new ArgumentNullException("path");
      }
      if (string.IsNullOrEmpty(searchPattern)) {
        throw new ArgumentNullException("searchPattern");
      }

      // With more than one pattern, each is searched on its own and the results are concatenated
      // in pattern order. A file matching two patterns appears twice.
      string[] patterns = searchPattern.Split(new char[] { ';' });
      if (patterns.Length > 1) {
        var resultFiles = new List<string>();
        // A trailing or doubled semicolon gives an empty pattern, which this recursive call
        // rejects with ArgumentNullException.
        foreach (string pattern in patterns) {
          resultFiles.AddRange(GetFiles(path, pattern, recursive));
        }
        return resultFiles.ToArray();
      } else {
        return Directory.GetFiles(path, searchPattern, recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
      }
    }
  }
}
