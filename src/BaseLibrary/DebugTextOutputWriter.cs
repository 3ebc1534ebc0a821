/*
 * An ITextOutputWriter whose every method does nothing, so code written against the interface runs
 * with all output discarded; arguments are never formatted, so format strings are not checked
 * here.
 */
namespace BaseLibrary {
  using System.Diagnostics.CodeAnalysis;

  [ExcludeFromCodeCoverage]
  internal class DebugTextOutputWriter : ITextOutputWriter {
    public void Write(string value) { }

    public void Write(string format, params object[] arg) { }

    public void WriteLine(string value) { }

    public void WriteLine(string format, params object[] arg) { }

    public void WriteVerbose(string value) { }

    public void WriteVerbose(string format, params object[] arg) { }

    public void WriteWarning(string message) { }

    public void WriteWarning(string format, params object[] arg) { }

    public void WriteError(string message) { }

    public void WriteError(string format, params object[] arg) { }
  }
}
