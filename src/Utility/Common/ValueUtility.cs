using System;
using System.Threading;

namespace BrariVan.Utility.Common
{
	/// <summary>
	/// Checks of values.
	/// </summary>
	public static class ValueUtility
	{
		/// <summary>
		/// Throws an ArgumentNullException with the name when the value is null.
		/// </summary>
		public static void AssertNotNullObject(string name, object value)
		{
			if (value == null)
			{
				throw new ArgumentNullException(name);
			}
		}

		public static bool IsNotEmptyOrNullString(string value)
		{
			return !string.IsNullOrEmpty(value);
		}
	}

	/// <summary>
	/// Facts of the running system.
	/// </summary>
	public static class SystemUtility
	{
		public static int CurrentThreadId
		{
			get { return Thread.CurrentThread.ManagedThreadId; }
		}

		/// <summary>
		/// The version of the assembly that holds the object's class.
		/// </summary>
		public static string GetAssemblyVersionAsString(object o)
		{
			return o.GetType().Assembly.GetName().Version.ToString();
		}
	}
}
