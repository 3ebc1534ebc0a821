/*
 * Formats a duration in its largest non-zero unit: 45.5 seconds gives "45.5 second(s)", 90 seconds
 * gives "1:30 minute(s)", 26 hours gives "1 day(s) 2:00:00 hour(s)", and zero stays "00:00:00".
 */
namespace BaseLibrary {
  using System;
  using System.Diagnostics.CodeAnalysis;


  public static class TimeSpanExtensions {
    public static string ToHumanReadableString(this TimeSpan source) {
      if (source.Equals(TimeSpan.Zero)) {
        return source.ToString();
      } else if (source.Days == 0) {
        if (source.Hours == 0) {
          return source.Minutes == 0 ?
            source.ToString(@"s\.f' second(s)'") :
            source.ToString(@"m\:ss' minute(s)'");
        } else {
          return source.ToString(@"h\:mm\:ss' hour(s)'");
        }
      } else {
        return source.ToString(@"d' day(s) 'h\:mm\:ss' hour(s)'");
      }
    }
  }
}
