using System.Diagnostics;

namespace BrariVan.Utility.Common.Logging
{
	/// <summary>
	/// The components' log, written through System.Diagnostics.Trace under a category.
	/// </summary>
	public static class Log
	{
		/// <summary>
		/// Traces the entry of a call and gives its started stopwatch.
		/// </summary>
		public static Stopwatch TraceIn(string category)
		{
			Trace.WriteLine("in", category);
			return Stopwatch.StartNew();
		}

		/// <summary>
		/// Traces the exit of a call, with the time since its entry.
		/// </summary>
		public static void TraceOut(string category, Stopwatch stopwatch)
		{
			stopwatch.Stop();
			Trace.WriteLine("out after " + stopwatch.ElapsedMilliseconds + " ms", category);
		}

		/// <summary>
		/// Information written whatever the level.
		/// </summary>
		public static void InfoForce(string category, string message)
		{
			Trace.WriteLine(message, category);
		}

		public static void Debug(string category, string format, object[] args)
		{
			Trace.WriteLine(Format(format, args), category);
		}

		public static void Warn(string category, string format, object[] args)
		{
			Trace.WriteLine("Warning: " + Format(format, args), category);
		}

		// a message with no arguments is written as it is, braces and all
		private static string Format(string format, object[] args)
		{
			return args.Length == 0 ? format : string.Format(format, args);
		}
	}
}
