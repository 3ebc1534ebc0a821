/*
 * Attribute on argument fields that describes a command-line switch; ParameterInfo copies its
 * values when it reflects over the fields. A description is mandatory, and a switch is required
 * unless Required is set to false.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace ConsoleLibrary
{
	/// <summary>
	/// Parameter attribute for use in <see cref="ConsoleApplicationBase{T}"/> to parse values into fields.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
	public class ParameterAttribute : Attribute
	{
		/// <summary>
		/// Default for Required, so an attributed field must be supplied on the command line unless
		/// it sets Required = false.
		/// </summary>
		private const bool DEFAULT_ISREQUIRED = true;

		private string _alias;
		private string _parameterName;

		#region Constructor
		public ParameterAttribute(string description)
		{
			if (string.IsNullOrEmpty(description))
			{
				throw new ArgumentNullException("description");
			}
			this.Description = description;
			this.Required = DEFAULT_ISREQUIRED;
			this.Hidden = false;
			this.IsSensitive = false;
		}
		#endregion Constructor

		#region Public Properties

		public bool Required { get; set; }

		/// <summary>
		/// Alias and ParameterName reject values that contain a space, since a switch name has to
		/// fit in one whitespace-separated argument.
		/// </summary>
		public string Alias
		{
			get { return this._alias; }
			[ExcludeFromCodeCoverage]
			set
			{
				// Make sure there is no whitespace in the name
				if (!string.IsNullOrEmpty(value) && value.Contains(" "))
					throw new ArgumentException("Parameter name must not contain whitespaces.", "ParameterName");
				this._alias = value;
			}
		}

		public string ParameterName
		{
			get { return this._parameterName; }
			[ExcludeFromCodeCoverage]
			set
			{
				// Make sure there is no whitespace in the name
				if (!string.IsNullOrEmpty(value) && value.Contains(" "))
					throw new ArgumentException("Parameter name must not contain whitespaces.", "ParameterName");
				this._parameterName = value;
			}
		}

		public string Description { get; }

		public string ValueName { get; set; }

		public string ExampleUsage { get; set; }

		public bool Hidden { get; set; }

		public bool IsSensitive { get; set; }

		#endregion Public Properties
	}
}
