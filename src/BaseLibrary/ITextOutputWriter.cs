/*
 * Defines the output contract for plain, verbose, warning and error messages, each with a literal
 * overload and a format-string overload; TraceOutputWriter sends them to Trace, while
 * DebugTextOutputWriter drops them.
 */
namespace BaseLibrary {
  using System.Diagnostics;
  using System.Diagnostics.CodeAnalysis;
  using System.Windows.Forms;

  /// <summary>
  ///     Service to write messages to the Console/Trace output.
  /// </summary>
  public interface ITextOutputWriter {
    void Write(string value);

    void Write(string format, params object[] arg);

    void WriteLine(string value);

    void WriteLine(string format, params object[] arg);

    void WriteVerbose(string value);

    void WriteVerbose(string format, params object[] arg);

    void WriteWarning(string message);

    void WriteWarning(string format, params object[] arg);

    void WriteError(string message);

    void WriteError(string format, params object[] arg);
  }
}
