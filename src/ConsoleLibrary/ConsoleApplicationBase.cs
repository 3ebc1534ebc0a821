/*
 * Drives a console program from parsing its arguments to setting its exit code. Run calls
 * RunInternal, which starts telemetry, parses /name:value switches, shows the banner or help,
 * checks required switches, echoes the values and copies them by reflection into the fields of the
 * T instance. It then calls OnStartingUp, the derived OnExecute and OnShuttingDown. The nested
 * ParameterInfo class reads each argument field together with its ParameterAttribute. Most output
 * methods write both to the console and to an InMemoryTraceListener, whose text is passed to
 * DumpExceptionToFile when an exception is shown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using BaseLibrary;
using BaseLibrary.Diagnostics;
using BaseLibrary.Telemetry;

namespace ConsoleLibrary
{
	/// <summary>
	/// Base class of command line applications with arguments of type <see cref="ArgumentsBase"/>.
	/// </summary>
	/// <typeparam name="T">The type of the arguments.</typeparam>
	public abstract class ConsoleApplicationBase<T>
		: ApplicationBase, ITextOutputWriter where T : ArgumentsBase, new()
	{
		/// <summary>
		/// Collects the text of every traced output call; ShowException passes its log to
		/// DumpExceptionToFile.
		/// </summary>
		protected InMemoryTraceListener trace;

		#region Abstract Request Handler Method
		protected abstract ExitCodes OnExecute();
		#endregion Abstract Request Handler Method

		#region Public Properties

		protected bool ShowError { get; private set; }
		protected bool SendError { get; private set; }
		protected string SpecialThanks { get; set; }
		protected string GoodbyeMessage { get; set; }
		protected string AdditionalHelpText { get; set; }
		protected string AdditionalErrorText { get; set; }
		protected internal ExitCodes ExitCode { get; private set; }
		public ITelemetryRecorder Analytics { get; protected set; }

		public T Arguments { get; }
		#endregion Public Properties

		#region Constructor
		public ConsoleApplicationBase()
		{
			trace = new InMemoryTraceListener();
			// Created once here with the field defaults; mapping later overwrites only the fields
			// whose switches were passed.
			Arguments = new T();

			ExitCode = ExitCodes.Success;
		}
		#endregion Constructor

		#region Public Methods

		public void Run()
		{
			// With a debugger attached, exceptions are left uncaught so the debugger stops where
			// they are thrown; otherwise they are reported and turned into an exit code.
			if (Debugger.IsAttached)
			{
				ExitCode = RunInternal();
			}
			else
			{
				try
				{
					ExitCode = RunInternal();
				}
				catch (Exception ex)
				{
					ShowException(ex);
					// An exception from RunInternal leaves ExitCode at its previous value; if that
					// value is Success, it becomes PartialSuccess so the caller still sees a
					// failure.
					if (ExitCode == ExitCodes.Success)
					{
						ExitCode = ExitCodes.PartialSuccess;
					}
				}
			}

			Environment.ExitCode = (int)ExitCode;
		}
		#endregion Public Methods

		#region Private Methods

		private ExitCodes RunInternal()
		{
			// Element 0 of Environment.GetCommandLineArgs is the program itself, so parsing skips
			// it, and a length of 1 means no switches were given.
			string[]      args   = GetCommandLineArgs();
			ExitCodes returnValue;

			// Initialize app and telemetry
			if (!Initialize())
			{
				return ExitCodes.NothingSucceeded;
			}

			// Parse command line.
			Dictionary<string, string> passedInArgs = ParseCommandLine(args);
			// Null means a token did not start with / or -, which ParseCommandLine has already
			// reported.
			if (passedInArgs == null)
			{
				return ExitCodes.UnrecognizedCommand;
			}

			// The keys ignore case, so /HELP works too, and help is shown before required switches
			// are checked.
			if (passedInArgs.ContainsKey("?") || passedInArgs.ContainsKey("help"))
			{
				ShowBanner();
				ShowHelp();

				// Exit on complete :-)
				return ExitCodes.Success;
			}

			// Only the literal keys q and quiet suppress the banner, because the Quiet field is
			// not set until mapping runs later.
			if (!passedInArgs.ContainsKey("q") && !passedInArgs.ContainsKey("quiet"))
			{
				ShowBanner();
			}

			// Extract the application's expected commandline arguments.
			Dictionary<string, ParameterInfo> expectedArgs = GetExpectedArguments(Arguments);

			// Validate Required Arguments passed
			IEnumerable<ParameterInfo> requiredArgs = expectedArgs.Values.Where(p => p.Required);
			bool hasRequiredArgs = requiredArgs.Count() > 0;

			// no or to few arguments to proceed
			if (args.Length == 1 & hasRequiredArgs)
			{
				ShowHelp();
				// Exit on complete :-)
				return ExitCodes.Success;
			}

			foreach (ParameterInfo requiredArg in requiredArgs)
			{
				bool isPassedIn = passedInArgs.Keys.Contains(requiredArg.Name);
				bool hasAlias = !string.IsNullOrEmpty(requiredArg.Alias);
				// A required switch counts as present when its name, or its alias if it has one,
				// is a key; for example, a Collection switch with alias c is satisfied by
				// /c:<value>.
				if ((!hasAlias && !isPassedIn) || (hasAlias && (!isPassedIn && !passedInArgs.Keys.Contains(requiredArg.Alias))))
				{
					WriteWarning(ErrorMsg.MISSING_REQUIRED_PARAM + requiredArg.Name);
					WriteLine();
					return ExitCodes.UnrecognizedCommand;
				}
			}

			// Print passed-in parameters
			if (args.Length == 1)
			{
				WriteLine(Msg.NO_PARAMS_SUPPLIED);
				WriteLine();
			}
			else
			{
				WriteLine("Passed in parameters:");
				// Padding becomes the length of the longest key; with keys q and collection, it is
				// 10, so values start in an 11-character column.
				int padding = 0;
				foreach (string key in passedInArgs.Keys)
				{
					int length = key.Length;
					if (length > padding)
					{
						padding = length;
					}
				}

				foreach (string parameter in passedInArgs.Keys)
				{
					ParameterInfo argAttributeInfo = expectedArgs.Values.FirstOrDefault(
						p => string.Compare(p.Name, parameter, true) == 0 ||
							 string.Compare(p.Alias, parameter, true) == 0);
					// Values of fields marked IsSensitive are echoed as <provided>, and an empty
					// value such as from /name: is shown as <empty>.
					string value = (argAttributeInfo != null && argAttributeInfo.IsSensitive) ? "<provided>" : passedInArgs[parameter];
					if (value.Length == 0)
						value = "<empty>";

					WriteLine("  {0,-" + (padding + 1) + "}: {1}", parameter, value);
				}

				// Mapping happens only in this branch, so with no switches every field keeps its
				// default.
				WriteLine();

				// Map passed-in parameter values to our expected fields.
				if (!MapValuesToArguments(passedInArgs, expectedArgs))
				{
					return ExitCodes.UnrecognizedCommand;
				}
			}

			// Copied after mapping so that ShowException, which may run later, sees the values
			// passed by /showerror and /senderror.
			ShowError = Arguments.ShowError;
			SendError = Arguments.SendError;

			// Startup
			var e = new CancelEventArgs();
			// A derived OnStartingUp can set Cancel to stop before OnExecute; the run then ends
			// with NothingSucceeded, and OnShuttingDown is not called.
			OnStartingUp(e);
			if (e.Cancel)
			{
				// Exit now
				return ExitCodes.NothingSucceeded;
			}

			// Do the work
			returnValue = OnExecute();
			// The goodbye text appears only for Success, while OnShuttingDown runs for any result
			// that OnExecute returns without throwing.
			if (returnValue == ExitCodes.Success && !string.IsNullOrEmpty(GoodbyeMessage))
			{
				WriteLine(GoodbyeMessage);
			}

			// Shutdown
			OnShuttingDown();

			return returnValue;
		}

		/// <summary>
		/// OnInitialize runs before telemetry starts, so a derived class can assign Analytics
		/// there.
		/// </summary>
		private bool Initialize()
		{
			OnInitialize();

			InitializeTelemetry();

			return true;
		}

		private void InitializeTelemetry()
		{
			// A no-op recorder is used when nothing was assigned, so later TrackFeatureUsage calls
			// need no null checks.
			if (Analytics == null)
			{
				Analytics = new NoopTelemetryRecorder();
			}

			// Initialize telemetry
			Analytics.Start();
			Analytics.TrackFeatureUsage(ExeNameWithoutExtension + ".Startup");
		}

		/// <summary>
		/// The name runs from after the leading / or - to the first colon, and the rest is the
		/// value, so /out:a:b gives name out and value a:b; a switch with no colon gets the value
		/// "true".
		/// </summary>
		internal Dictionary<string, string> ParseCommandLine(string[] args)
		{
			// Parse command line.
			// Actually the single parameters seperated by whitespace are 
			// already isolated, but with quotes still inside.
			var passedInArgs = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);

			foreach (string currArg in args.Skip(1))
			{
				if (!currArg.StartsWith("/") && !currArg.StartsWith("-"))
				{
					ShowBanner();
					WriteWarning(ErrorMsg.INVALID_PARAMETER + currArg);
					return null;
				}
				else
				{
					int colon = currArg.IndexOf(':');
					string argName, argValue;
					if (colon == -1)
					{
						argName = currArg.Substring(1);
						argValue = "true";
					}
					else
					{
						argName = currArg.Substring(1, colon - 1);
						argValue = currArg.Substring(colon + 1);
					}
					// Add throws ArgumentException when the same name appears twice, even in a
					// different case, because the dictionary ignores case.
					passedInArgs.Add(argName.ToLower(), argValue);
				}
			}
			return passedInArgs;
		}

		/// <summary>
		/// Reads the fields of the command line arguments.
		/// </summary>
		internal Dictionary<string, ParameterInfo> GetExpectedArguments(T args)
		{
			// Extract expected commandline arguments.
			FieldInfo[] argFields = args.GetType().GetFields();
			// Names and aliases share one case-insensitive set, so a repeated name or an alias
			// equal to any other name or alias raises ArgumentException.
			var hashAllParameterToCheckForDuplicates = new HashSet<string>(StringComparer.CurrentCultureIgnoreCase);
			var expectedArgs = new Dictionary<string, ParameterInfo>(argFields.Length, StringComparer.CurrentCultureIgnoreCase);

			// GetFields returns public fields, including inherited ones such as Quiet; each
			// becomes a switch, even without a ParameterAttribute.
			foreach (FieldInfo argField in argFields)
			{
				var paramInfo = new ParameterInfo(argField);

				expectedArgs.Add(paramInfo.Name, paramInfo);

				if (!hashAllParameterToCheckForDuplicates.Add(paramInfo.Name) ||
					(paramInfo.Alias != null && !hashAllParameterToCheckForDuplicates.Add(paramInfo.Alias)))
				{
					throw new ArgumentException("Parameter or alias name already exists.", paramInfo.Name);
				}
			}

			return expectedArgs;
		}

		internal bool MapValuesToArguments(
			Dictionary<string, string> passedInArgs,
			Dictionary<string, ParameterInfo> expectedArgs)
		{
			// Each key is matched first by name and then by alias, ignoring case; the first
			// unknown key stops mapping with false, and fields set before it keep their new
			// values.
			foreach (var arg in passedInArgs)
			{
				FieldInfo argField;
				if (expectedArgs.ContainsKey(arg.Key))
				{
					// Parameter found => no alias
					argField = expectedArgs[arg.Key].FieldInfo;
				}
				else
				{
					// look for alias
					var matches = expectedArgs.Where(p => string.Compare(p.Value.Alias, arg.Key, true) == 0);
					if (matches.Count() > 0)
					{
						// Parameter found => alias
						argField = matches.First().Value.FieldInfo;
					}
					else
					{
						// No Parameter and no alias found => ERROR

						// Provide feedback regarding the passed-in commandline arguments.
						WriteWarning(ErrorMsg.UNRECOGNIZED_PARAMETER + arg.Key);
						WriteLine();

						return false;
					}
				}

				try
				{
					// Uri Conversion includes validation
					if (argField.FieldType == typeof(Uri))
					{
						if (Uri.IsWellFormedUriString(arg.Value, UriKind.Absolute))
						{
							argField.SetValue(Arguments, new Uri(arg.Value));
						}
						else
						{
							WriteWarning(ErrorMsg.PARAM_HAS_WRONG_FORMAT + arg.Key);
							WriteLine();
							return false;
						}
					}
					else
					{
						argField.SetValue(Arguments, ConvertEx.ChangeType(arg.Value, argField.FieldType));
					}
				}
				catch (FormatException)
				{
					WriteWarning(ErrorMsg.PARAM_HAS_WRONG_FORMAT + arg.Key);
					WriteLine();
					return false;
				}
			}

			return true;
		}

		[ExcludeFromCodeCoverage]
		internal virtual string[] GetCommandLineArgs()
		{
				return Environment.GetCommandLineArgs();
		}

		#region Output/UX/UI

		protected virtual void ShowBanner()
		{
			Assembly assembly = Arguments.GetType().Assembly;
			string productName = assembly.GetCustomAttribute<AssemblyTitleAttribute>().Title;
			string copyright = assembly.GetCustomAttribute<AssemblyCopyrightAttribute>().Copyright;
			string version = assembly.GetCustomAttribute<AssemblyFileVersionAttribute>().Version;

			WriteLine("{0}, Version {1}", productName, version);
			WriteLine(copyright);
			if (!string.IsNullOrEmpty(SpecialThanks))
			{
				WriteLine(SpecialThanks);
			}
			WriteLine();

			// Print Product Description
			string description = assembly.GetCustomAttribute<AssemblyDescriptionAttribute>().Description;
			if (!string.IsNullOrEmpty(description))
			{
				WriteLine(description);
				WriteLine();
			}
		}

		/// <summary>
		/// Help is built by the same reflection as parsing, and Hidden removes only optional
		/// switches, so a required hidden switch is still listed.
		/// </summary>
		internal virtual void ShowHelp()
		{
			Dictionary<string, ParameterInfo> expectedArgs = GetExpectedArguments(Arguments);
			IEnumerable<ParameterInfo> requiredArgs = expectedArgs.Values.Where(p => p.Required);
			IEnumerable<ParameterInfo> optionalArgs = expectedArgs.Values.Where(p => !p.Required && !p.Hidden);

			// Usage - Required Params
			Write("Usage: {0}", ExeName);
			foreach (var p in requiredArgs)
			{
				PrintParameterSyntax(p, false);
			}

			// Usage - Optional Params
			foreach (var p in optionalArgs)
			{
				PrintParameterSyntax(p, true);
			}

			WriteLine();
			WriteLine();

			// Required Params
			if (requiredArgs.Count() > 0)
			{
				WriteLine("Required parameters:");
				foreach (var p in requiredArgs)
				{
					WriteParameter(p);
				}
				WriteLine();
			}

			// Optional Params
			if (optionalArgs.Count() > 0)
			{
				WriteLine("Optional parameters:");
				foreach (var p in optionalArgs)
				{
					WriteParameter(p);
				}
				WriteLine();
			}

			// Print additional Help specified by the deriving class
			if (!string.IsNullOrEmpty(AdditionalHelpText))
			{
				WriteLine(AdditionalHelpText);
				WriteLine();
			}
		}

		private void PrintParameterSyntax(ParameterInfo p, bool useSquareBrackets)
		{
			// Builds, for example, " /collection:<URL>" for a required switch, or " [/accepteula]"
			// for an optional bool switch that has no ValueName.
			string usage = $" {(useSquareBrackets ? "[" : "")}/{$"{p.Name}{(string.IsNullOrEmpty(p.ValueName) ? "" : ":")}{p.ValueName}"}{(useSquareBrackets ? "]" : "")}";
			// When output is not redirected, a fragment that would pass the window edge goes on a
			// new line indented by six spaces.
			if (!Console.IsOutputRedirected && Console.CursorLeft + usage.Length > Console.WindowWidth)
			{
				WriteLine();
				Write("      ");
			}
			Write(usage);
		}

		private void WriteParameter(ParameterInfo p)
		{
			// Two spaces, a slash and a 22-character field end at column 26, so the example text
			// printed at column 26 lines up under the description.
			WriteLine("  /{0,-22} {1}", $"{p.Name}{(string.IsNullOrEmpty(p.ValueName) ? "" : ":")}{p.ValueName}", p.Description);
			if (!string.IsNullOrEmpty(p.ExampleUsage))
			{
				WriteLine("{0,26}{1}", "", p.ExampleUsage);
			}
		}

		protected virtual void ShowException(Exception ex)
		{
			// The console report and the file dump go to OnError.ResumeNext as two separate
			// actions; the extended details are printed only when ShowError is set.
			OnError.ResumeNext(() =>
			{
				WriteLine();
				WriteError($"Error: {ex.Message} ({ex.GetType().Name})");
				if (ShowError)
				{
					WriteError("--- Extended Error Information: ---");
					WriteError(ex.ToString());
					WriteError("--- End of Extended Error Information ---");
				}

				if (!string.IsNullOrEmpty(AdditionalErrorText))
				{
					WriteWarning(AdditionalErrorText);
				}
			});

			OnError.ResumeNext(() => DumpExceptionToFile(ex, trace.TraceLog));

			WriteLine();
		}
		#endregion Output/UX/UI

		#endregion Private Methods

		#region Event handlers
		protected virtual void OnInitialize()
		{
			// Keeps an Analytics value set by a derived constructor and otherwise installs the
			// no-op recorder; InitializeTelemetry repeats the check for overrides that skip this
			// base call.
			Analytics = Analytics ?? new NoopTelemetryRecorder();
		}

		protected virtual void OnStartingUp(CancelEventArgs e)
		{
		}

		protected virtual void OnShuttingDown()
		{
		}
		#endregion Event handlers

		#region ITextOutputWriter
		public void Write(string value)
		{
			Console.Write(value);

			// save to trace log
			trace.Write(value);
		}

		public void Write(string format, params object[] arg)
		{
			// Console.Write formats the arguments itself, and the trace receives the same text
			// through string.Format.
			Console.Write(format, arg);

			// save to trace log
			trace.Write(string.Format(format, arg));
		}

		/// <summary>
		/// Ends the console line only; nothing is added to the trace log.
		/// </summary>
		public void WriteLine()
		{
			Console.WriteLine();
		}

		public void WriteLine(string value)
		{
			Console.WriteLine(value);

			// save to trace log
			trace.WriteLine(value);
		}

		/// <summary>
		/// Writes a line in a special color and reset console colors
		/// </summary>
		public void WriteLine(ConsoleColor foregroundColor, string value)
		{
			ConsoleEx.WriteLine(foregroundColor, value);

			// save to trace log
			trace.WriteLine(value);
		}

		public void WriteLine(string format, params object[] arg)
		{
			Console.WriteLine(format, arg);

			// save to trace log
			trace.WriteLine(string.Format(format, arg));
		}

		/// <summary>
		/// Writes a line in a special color and reset console colors
		/// </summary>
		public void WriteLine(ConsoleColor foregroundColor, string format, params object[] arg)
		{
			ConsoleEx.WriteLine(foregroundColor, format, arg);

			// save to trace log
			trace.WriteLine(string.Format(format, arg));
		}

		public void WriteVerbose(string value)
		{
			// Verbose text reaches the console only with /verbose or /v, but it is traced either
			// way.
			if (Arguments.Verbose)
			{
				ConsoleEx.WriteLine(ConsoleColor.DarkGray, value);
			}

			// save to trace log
			trace.WriteLine(value);
		}

		public void WriteVerbose(string format, params object[] arg)
		{
			if (Arguments.Verbose)
			{
				ConsoleEx.WriteLine(ConsoleColor.DarkGray, format, arg);
			}

			// save to trace log
			trace.WriteLine(string.Format(format, arg));
		}

		public void WriteWarning(string message)
		{
			ConsoleColor prev = Console.ForegroundColor;
			Console.ForegroundColor = ConsoleColor.Yellow;

			// The [program] prefix is written only when standard error is redirected; the trace
			// always receives the bare message.
			string output = "[" + ExeName + "] " + message;
			if (Console.IsErrorRedirected)
			{
				Console.Error.WriteLine(output);
			}
			else
			{
				Console.Error.WriteLine(message);
			}

			Console.ForegroundColor = prev;

			// save to trace log
			trace.WriteLine(message);
		}

		public void WriteWarning(string format, params object[] arg)
		{
			ConsoleColor prev = Console.ForegroundColor;
			Console.ForegroundColor = ConsoleColor.Yellow;
			if (Console.IsErrorRedirected)
			{
				Console.Error.WriteLine("[" + ExeName + "] " + format, arg);
			}
			else
			{
				Console.Error.WriteLine(format, arg);
			}
			Console.ForegroundColor = prev;

			// save to trace log
			trace.WriteLine(string.Format(format, arg));
		}

		/// <summary>
		/// Errors are traced through Fail, so the trace log stamps them with the Error category.
		/// </summary>
		public void WriteError(string message)
		{
			ConsoleColor prev = Console.ForegroundColor;
			Console.ForegroundColor = ConsoleColor.Red;

			string output = "[" + ExeName + "] " + message;
			if (Console.IsErrorRedirected)
			{
				Console.Error.WriteLine(output);
			}
			else
			{
				Console.Error.WriteLine(message);
			}

			Console.ForegroundColor = prev;

			// save to trace log
			trace.Fail(message);
		}

		public void WriteError(string format, params object[] arg)
		{
			ConsoleColor prev = Console.ForegroundColor;
			Console.ForegroundColor = ConsoleColor.Red;
			if (Console.IsErrorRedirected)
			{
				Console.Error.WriteLine("[" + ExeName + "] " + format, arg);
			}
			else
			{
				Console.Error.WriteLine(format, arg);
			}
			Console.ForegroundColor = prev;

			// save to trace log
			trace.Fail(string.Format(format, arg));
		}
		#endregion ITextOutputWriter

		#region Helper
		internal class ParameterInfo
		{
			public string Name;
			public string Alias ;
			public bool Required;
			public string Description;
			public string ValueName;
			public string ExampleUsage;
			public bool Hidden;
			public bool IsSensitive;
			internal FieldInfo FieldInfo;

			/// <summary>
			/// Name is the lowercased field name unless ParameterName replaces it. A field without
			/// the attribute becomes a required switch with no alias, and a non-bool field without
			/// a ValueName shows &lt;value&gt; in help.
			/// </summary>
			public ParameterInfo(FieldInfo fieldInfo)
			{
				this.FieldInfo = fieldInfo;
				this.Name = fieldInfo.Name.ToLower();
				object[] attrs = fieldInfo.GetCustomAttributes(typeof(ParameterAttribute), false);
				if (attrs.Length == 1)
				{
					var attr = (ParameterAttribute)attrs[0];
					this.Alias = attr.Alias;
					this.Required = attr.Required;
					if (!string.IsNullOrEmpty(attr.ParameterName))
					{
						this.Name = attr.ParameterName.ToLower();
					}
					this.Description = attr.Description;
					this.ValueName = attr.ValueName;
					if (string.IsNullOrEmpty(this.ValueName) && fieldInfo.FieldType != typeof(bool))
					{
						this.ValueName = @"<value>";
					}
					this.ExampleUsage = attr.ExampleUsage;
					this.Hidden = attr.Hidden;
					this.IsSensitive = attr.IsSensitive;
				}
				else
				{
					this.Required = true;
				}
			}
		}
		#endregion Helper
	}
}
