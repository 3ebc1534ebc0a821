/*
 * Collects everything written through the trace listener API into one growing StringBuilder, which
 * TraceLog returns as a single string. Every Write, WriteLine and Fail overload goes through
 * WriteMessage, which puts a timestamp and a bracketed category at the start of each logical line.
 * The _isFirstWrite flag is the only state shared between calls: it decides whether the next
 * fragment starts a new stamped line. Construction writes a session-start line, and Close writes a
 * session-end line.
 */
using System;
using System.Diagnostics;
using System.Text;

namespace BaseLibrary.Diagnostics
{
	/// <summary>
	/// This TraceListener keeps the whole trace log in memory, meaning as long the object exists
	/// you can acces the trace log as one long string. Use this for example as a DebugLog feature.
	/// </summary>
	public class InMemoryTraceListener : TraceListener
	{
		private StringBuilder _sbTrace;
		/// <summary>
		/// True when the next text starts a new line and needs a stamp; it starts true so the
		/// session-start message is stamped.
		/// </summary>
		private bool _isFirstWrite = true;

		private const string CATEGORY_TRACELOG = "Log";
		private const string CATEGORY_ERROR = "Error";
		private const string CATEGORY_DEFAULT = "Info";

		public InMemoryTraceListener()
		{
			_sbTrace = new StringBuilder();

			InitListener();
		}

		public string TraceLog
		{
			get { return _sbTrace.ToString(); }
		}

		public void Clear()
		{
			_sbTrace.Clear();
		}

		private void WriteMessage(string message, string category, bool newLine)
		{
			if (string.IsNullOrEmpty(category))
			{
				category = CATEGORY_DEFAULT;
			}

			// Write calls clear the flag, so fragments written in a row share one stamp; for
			// example, Write("a") then WriteLine("b") give one stamped line ending in "ab".
			if (_isFirstWrite)
			{
				_sbTrace.AppendFormat(@"{0} [{1}] ", DateTime.Now.ToString("dd.MM.yy HH:mm:ss"), category);
			}

			if (newLine)
			{
				_sbTrace.AppendLine(message);
				_isFirstWrite = true;
			}
			else
			{
				_sbTrace.Append(message);
				_isFirstWrite = false;
			}
		}

		private void InitListener()
		{
			WriteMessage("Tracing Session started.", CATEGORY_TRACELOG, true);
		}

		private void CloseListener()
		{
			WriteMessage("Tracing Session ended.", CATEGORY_TRACELOG, true);
		}

		#region Public Methods

		public override void Write(string message)
		{
			WriteMessage(message, string.Empty, false);
		}

		public override void Write(string message, string category)
		{
			WriteMessage(message, category, false);
		}

		public override void WriteLine(string message)
		{
			WriteMessage(message, string.Empty, true);
		}

		public override void WriteLine(string message, string category)
		{
			WriteMessage(message, category, true);
		}

		public override void Fail(string message)
		{
			WriteMessage(message, CATEGORY_ERROR, true);
		}

		public override void Fail(string message, string detailMessage)
		{
			WriteMessage(message + Environment.NewLine + detailMessage, CATEGORY_ERROR, true);
		}

		public override void Close()
		{
			CloseListener();
		}

		#endregion Public Methods
	}
}
