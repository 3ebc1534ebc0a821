/*
 * Implements ITextOutputWriter on System.Diagnostics.Trace. Write and WriteLine send plain text to
 * the listeners, while verbose, warning and error messages go through TraceInformation,
 * TraceWarning and TraceError, which tag them with their event type.
 */
namespace BaseLibrary {
  using System.Diagnostics;
  using System.Diagnostics.CodeAnalysis;

  [ExcludeFromCodeCoverage]
  public class TraceOutputWriter : ITextOutputWriter {
    public void Write(string value) {
      Trace.Write(value);
    }

    public void Write(string format, params object[] args) {
      // Plain writes are formatted here with string.Format; the verbose, warning and error
      // overloads pass the format and arguments to Trace instead.
      Trace.Write(string.Format(format, args));
    }

    public void WriteLine(string value) {
      Trace.WriteLine(value);
    }

    public void WriteLine(string format, params object[] args) {
      Trace.WriteLine(string.Format(format, args));
    }

    public void WriteVerbose(string value) {
      Trace.TraceInformation(value);
    }

    public void WriteVerbose(string format, params object[] args) {
      Trace.TraceInformation(format, args);
    }

    public void WriteWarning(string message) {
      Trace.TraceWarning(message);
    }

    public void WriteWarning(string format, params object[] args) {
      Trace.TraceWarning(format, args);
    }

    public void WriteError(string message) {
      Trace.TraceError(message);
    }

    public void WriteError(string format, params object[] args) {
      Trace.TraceError(format, args);
    }
  }
}
