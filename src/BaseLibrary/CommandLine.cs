/*
 * Runs an external program synchronously with a timeout and returns its exit code plus its
 * captured output and error text. Run starts the process with both streams redirected, reads them
 * asynchronously and waits for exit, killing the process if the wait runs out. It then prefixes
 * each kept line with the executable's file name. CommandLineResult carries the three values and
 * formats them as one readable block.
 */
namespace BaseLibrary {
  using System;
  using System.Diagnostics;
  using System.Diagnostics.CodeAnalysis;
  using System.IO;
  using System.Text;

  public class CommandLineResult {
    public int ExitCode;

    public string Output;

    public string Error;

    /// <summary>
    /// The exit code comes first, then output and error, each between BEGIN and END markers, with
    /// \n line breaks.
    /// </summary>
    public override string ToString() {
      return
        String.Format("Exit Code: {0}\n\n", this.ExitCode) +
        "Standard Output -- BEGIN:\n" +
        String.Format("{0}\n", this.Output) +
        "Standard Output -- END\n\n" +
        "Standard Error -- BEGIN:\n" +
        String.Format("{0}\n", this.Error) +
        "Standard Error -- END";
    }
  }

  public static class CommandLine {
    public static CommandLineResult Run(string fileName, string arguments, TimeSpan timeout, string workingDirectory = "", bool ignoreBlankLines = true, bool createNoWindow = false) {
      if (string.IsNullOrEmpty(fileName)) {
        throw new ArgumentNullException("fileName");
      }

      var processStartInfo = new ProcessStartInfo();
      processStartInfo.FileName = fileName;
      if (!string.IsNullOrEmpty(arguments)) {
        processStartInfo.Arguments = arguments;
      }
      if (!string.IsNullOrEmpty(workingDirectory)) {
        processStartInfo.WorkingDirectory = workingDirectory;
      }

      processStartInfo.RedirectStandardOutput = true;
      processStartInfo.RedirectStandardError = true;
      processStartInfo.StandardOutputEncoding = processStartInfo.StandardErrorEncoding = Encoding.GetEncoding(850); // Western Europe
      processStartInfo.UseShellExecute = false; // This needs to be false to be able to redirect output.
      processStartInfo.CreateNoWindow = createNoWindow;

      var exeName = Path.GetFileName(fileName);

      Trace.WriteLine(string.Format("[CommandLine.Run] Starting {0} (timeout: {1})", exeName, timeout));
      Trace.WriteLine(string.Format("[CommandLine.Run] Command: {0}", processStartInfo.FileName));
      Trace.WriteLine(string.Format("[CommandLine.Run] Arguments: {0}", processStartInfo.Arguments));
      Trace.WriteLine(string.Format("[CommandLine.Run] Working Directory: {0}", processStartInfo.WorkingDirectory));

      using (Process p = Process.Start(processStartInfo)) {
        // Both streams are read while the process runs, so a full pipe cannot block it.
        var output = p.StandardOutput.ReadToEndAsync();
        var error = p.StandardError.ReadToEndAsync();
        // The timeout becomes whole milliseconds, so 30 seconds gives 30000; a span beyond the int
        // range makes Convert.ToInt32 throw an OverflowException before any wait.
        if (!p.WaitForExit(Convert.ToInt32(timeout.TotalMilliseconds))) {
          Trace.WriteLine(string.Format("[CommandLine.Run] Timeout reached (after waiting for {0}). Killing process.", timeout.ToHumanReadableString()));
          p.Kill();
          // Waiting again after Kill lets the process finish exiting, so that ExitCode can be read
          // below.
          p.WaitForExit();
        }

        var stdOut = new StringBuilder();
        // Result blocks until the stream reaches its end; each kept line becomes, for example,
        // "[tool.exe] done" and ends with Environment.NewLine.
        using (var sr = new StringReader(output.Result)) {
          string line;
          while ((line = sr.ReadLine()) != null) {
            // When ignoreBlankLines is set, empty and whitespace-only lines are dropped; otherwise
            // every line is kept.
            if (!ignoreBlankLines || !string.IsNullOrWhiteSpace(line))
              stdOut.AppendLine(string.Format("[{0}] {1}", exeName, line));
          }
        }

        var stdError = new StringBuilder();
        using (var sr = new StringReader(error.Result)) {
          string line;
          while ((line = sr.ReadLine()) != null) {
            if (!ignoreBlankLines || !string.IsNullOrWhiteSpace(line))
              stdError.AppendLine(string.Format("[{0}] {1}", exeName, line));
          }
        }

        Trace.WriteLine(string.Format("[CommandLine.Run] Exit Code: {0}", p.ExitCode));

        return new CommandLineResult {
          ExitCode = p.ExitCode,
          Output = stdOut.ToString(),
          Error = stdError.ToString()
        };
      }
    }
  }
}
