/*
 * Adds a Replace overload that finds matches under a chosen StringComparison and rebuilds the
 * string from the unmatched spans plus newValue.
 */
namespace BaseLibrary {
  using System;
  using System.Text;

  public static class StringExtensions {
    /// <summary>
    /// Replaces every occurrence of oldValue, found under the given comparison, with newValue.
    /// </summary>
    public static string Replace(this string source, string oldValue, string newValue, StringComparison comparisonType) {
      // An empty oldValue would match at every position without advancing start.
      if (string.IsNullOrEmpty(oldValue)) {
        throw new ArgumentNullException("oldValue");
      }

      var result = new StringBuilder();
      int start = 0, index;
      while ((index = source.IndexOf(oldValue, start, comparisonType)) >= 0) {
        result.Append(source, start, index - start).Append(newValue);
        // Searching resumes past each match, so overlapping matches aren't replaced.
        start = index + oldValue.Length;
      }
      return result.Append(source, start, source.Length - start).ToString();
    }
  }
}
