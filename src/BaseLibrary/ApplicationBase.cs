/*
 * Captures the running executable's folder and names once at construction, and writes a diagnostic
 * report to a text file when an exception is handled. HandleException is the overridable entry
 * point and passes the exception to DumpExceptionToFile. That method builds the whole report in
 * one StringBuilder and writes it in a single call: header, exception text, stack, system details,
 * loaded assemblies, environment variables and an optional trace log. Environment variable values
 * go through RemovePii, which masks the user, domain and machine names.
 */
namespace BaseLibrary {
  using System;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.Diagnostics.CodeAnalysis;
  using System.IO;
  using System.Linq;
  using System.Reflection;
  using System.Text;
  using System.Windows.Forms;

  public abstract class ApplicationBase {
    public string AppPath { get; }

    public string ExeName { get; }

    public string ExeNameWithoutExtension { get; }

    /// <summary>
    /// Folder the report is written into; it starts as the user's temp path and only this class or
    /// derived classes can change it.
    /// </summary>
    protected internal string ExceptionLogPath { get; protected set; }

    [SuppressMessage("Microsoft.Performance",
      "CA1810:InitializeReferenceTypeStaticFieldsInline",
      Justification = "Need access to fields within constructor.")]
    public ApplicationBase() {
      var fileVersion = FileVersionInfo.GetVersionInfo(Application.ExecutablePath);
      var exePath = Application.ExecutablePath;
      // ExeName and its extension-less form come from the OriginalFilename in the version
      // resource, not from the file on disk, so a renamed executable still reports its built name.
      var exeFile = fileVersion.OriginalFilename;

      AppPath = Path.GetDirectoryName(exePath);
      ExeName = Path.GetFileName(exeFile);
      ExeNameWithoutExtension = Path.GetFileNameWithoutExtension(exeFile);
      ExceptionLogPath = Path.GetTempPath();
    }

    [ExcludeFromCodeCoverage]
    protected internal virtual void HandleException(Exception ex) {
      try {
        DumpExceptionToFile(ex, null);
      } catch {
        // If we get an exception while logging about an
        // exception, just log the top level exception to the console.
        Console.Error.WriteLine("Exception on DumpExceptionToFile: " + ex.ToString());
      }
    }

    internal void DumpExceptionToFile(Exception ex, string traceLog) {
      // There is one file per executable name, for example ExceptionInfo_Tool.txt for
      // OriginalFilename Tool.exe, and each call overwrites the previous report.
      string errorLogPath = Path.Combine(ExceptionLogPath, string.Format("ExceptionInfo_{0}.txt", ExeNameWithoutExtension));

      var textToWrite = new StringBuilder();
      textToWrite.AppendLine(string.Format("An exception occured in {0}, {1} at {2:G}:", ExeName, Application.ProductVersion, DateTime.Now));
      textToWrite.AppendLine(ex.ToString());
      OnError.ResumeNext(() => {
        textToWrite.AppendLine();
        textToWrite.AppendLine("--- Stack Trace ---");
        textToWrite.AppendLine(Environment.StackTrace);
      });
      OnError.ResumeNext(() => {
        textToWrite.AppendLine();
        textToWrite.AppendLine("--- System Information ---");
        textToWrite.Append("  OS Version: ");
        textToWrite.AppendLine(Environment.OSVersion.VersionString);
        textToWrite.Append("  Processor Count: ");
        textToWrite.AppendLine(Environment.ProcessorCount.ToString("N0"));
        textToWrite.Append("  Working Set (Bytes): ");
        textToWrite.AppendLine(Environment.WorkingSet.ToString("N0"));
        textToWrite.Append("  User Interactive: ");
        textToWrite.AppendLine(Environment.UserInteractive.ToString());
      });
      OnError.ResumeNext(() => {
        textToWrite.AppendLine();
        textToWrite.AppendLine("--- Loaded Assemblies ---");
        foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies().OrderBy(a => a.FullName)) {
          textToWrite.Append("  ");
          textToWrite.AppendLine(assembly.ToString());
        }
      });
      OnError.ResumeNext(() => {
        try {
          textToWrite.AppendLine();
          textToWrite.AppendLine("--- Environment Variables ---");
          // Keys are sorted and upper-cased and only values pass through RemovePii, so a variable
          // name that contains the user name is written unchanged.
          foreach (System.Collections.DictionaryEntry ve in Environment.GetEnvironmentVariables().Cast<System.Collections.DictionaryEntry>().OrderBy(x => x.Key)) {
            textToWrite.Append("  ");
            textToWrite.AppendLine(string.Format("{0} = {1}", ve.Key.ToString().ToUpper(), RemovePii(ve.Value.ToString())));
          }
        } catch (Exception ex2) {
          textToWrite.AppendLine("ERROR in ENVVARS: " + ex2.ToString());
        }

      });

      // The trace log section is added only when a non-empty log is passed; HandleException passes
      // null, so its reports have no such section.
      if (!string.IsNullOrEmpty(traceLog)) {
        textToWrite.AppendLine();
        textToWrite.AppendLine("--- Trace Log ---");
        textToWrite.AppendLine(traceLog);
      }

      File.WriteAllText(errorLogPath, textToWrite.ToString());

      Console.WriteLine("Error log written to: " + errorLogPath);
    }

    private string RemovePii(string value) {
      if (string.IsNullOrEmpty(value)) {
        return string.Empty;
      }

      // Replace PII from the env vars
      var piistringList = new Dictionary<string, string>();
      if (!string.IsNullOrEmpty(Environment.UserName)) {
        piistringList[Environment.UserName] = "<USER>";
      }
      if (!string.IsNullOrEmpty(Environment.UserDomainName)) {
        piistringList[Environment.UserDomainName] = "<DOMAIN>";
      }
      if (!string.IsNullOrEmpty(Environment.MachineName)) {
        piistringList[Environment.MachineName] = "<MACHINE>";
      }

      foreach (var kvp in piistringList) {
        // Matching ignores case, so with user name abc a value C:\Users\ABC\Temp becomes
        // C:\Users\<USER>\Temp.
        if (value.IndexOf(kvp.Key, StringComparison.CurrentCultureIgnoreCase) >= 0) {
          value = value.Replace(kvp.Key, kvp.Value, StringComparison.CurrentCultureIgnoreCase);
        }
      }

      return value;
    }
  }
}
