using System;

namespace BrariVan.Framework.ErrorHandling
{
	/// <summary>
	/// The framework's error codes.
	/// </summary>
	public enum ErrorCode
	{
		ComponentInitializationError
	}

	/// <summary>
	/// Base of BrariVan's own exceptions: these pass through the components' layers unwrapped.
	/// </summary>
	public class BaseException : Exception
	{
		public BaseException(string message)
			: base(message)
		{
		}

		public BaseException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
