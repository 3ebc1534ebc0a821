/*
 * Writes one line in the given console colour, rejecting values outside the ConsoleColor
 * enumeration. It then calls Console.ResetColor, which restores the default colours rather than
 * the ones set before.
 */
using System;

namespace ConsoleLibrary
{
	public static class ConsoleEx
	{
		public static void WriteLine(ConsoleColor foregroundColor, string value)
		{
			if (!Enum.IsDefined(foregroundColor.GetType(), foregroundColor))
			{
				throw new ArgumentOutOfRangeException("foregroundColor");
			}

			Console.ForegroundColor = foregroundColor;
			Console.WriteLine(value);
			Console.ResetColor();
		}

		public static void WriteLine(ConsoleColor foregroundColor, string format, params object[] arg)
		{
			if (!Enum.IsDefined(foregroundColor.GetType(), foregroundColor))
			{
				throw new ArgumentOutOfRangeException("foregroundColor");
			}

			Console.ForegroundColor = foregroundColor;
			Console.WriteLine(format, arg);
			Console.ResetColor();
		}
	}
}
