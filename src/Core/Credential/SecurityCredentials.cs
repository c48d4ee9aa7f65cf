using System.Collections.Generic;

using BrariVan.Framework.ErrorHandling;

namespace BrariVan.Core.Credential
{
	/// <summary>
	/// Who the caller is and the securable operations granted to it; the caller builds it and hands it to a component's OnInit.
	/// </summary>
	public sealed class SecurityCredentials
	{
		private readonly HashSet<string> _securableOperations;

		public SecurityCredentials(string userName, params string[] securableOperations)
		{
			UserName = userName;
			_securableOperations = new HashSet<string>(securableOperations);
		}

		public string UserName { get; private set; }

		/// <summary>
		/// Whether these credentials grant the securable operation.
		/// </summary>
		public bool IsGranted(string securableOperation)
		{
			return _securableOperations.Contains(securableOperation);
		}
	}

	/// <summary>
	/// The credentials' error codes.
	/// </summary>
	public enum CredentialsErrorCode
	{
		NoCredentialsInContext
	}

	/// <summary>
	/// Thrown when no credentials were put in the calling thread's context.
	/// </summary>
	public class CredentialsNotInContextException : BaseException
	{
		public CredentialsNotInContextException(CredentialsErrorCode errorCode)
			: base(errorCode.ToString())
		{
		}
	}
}
