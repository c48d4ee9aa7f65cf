using System;

using BrariVan.Framework.ErrorHandling;

namespace BrariVan.Business.Training
{
	/// <summary>
	/// An error of the Training component; its inner exception is the cause.
	/// </summary>
	public class TrainingException : BaseException
	{
		public TrainingException(Exception innerException)
			: base(innerException.Message, innerException)
		{
		}

		public TrainingException(Exception innerException, ErrorCode errorCode, string message)
			: base(errorCode + ": " + message, innerException)
		{
		}

		public TrainingException(ErrorCode errorCode, string message)
			: base(errorCode + ": " + message)
		{
		}
	}

	/// <summary>
	/// The Training operations that the caller's credentials must grant.
	/// </summary>
	public static class TrainingSecurableOperations
	{
		public const string ModifyTraining = "ModifyTraining";
		public const string DeleteTraining = "DeleteTraining";
	}
}
