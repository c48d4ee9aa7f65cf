using System;

using BrariVan.Core.Credential;
using BrariVan.Framework.Component;
using BrariVan.Utility.Encryption;

namespace BrariVan.Core.Security
{
	/// <summary>
	/// Checks of what the users' credentials grant.
	/// </summary>
	public static class UserSecurity
	{
		/// <summary>
		/// Throws when the credentials do not grant the securable operation.
		/// </summary>
		public static void AssertSecurableOperation(SecurityCredentials credentials, string securableOperation)
		{
			if (!credentials.IsGranted(securableOperation))
			{
				throw new UnauthorizedAccessException("User " + credentials.UserName + " is not granted " + securableOperation);
			}
		}
	}

	/// <summary>
	/// Gives the security service.
	/// </summary>
	public static class SecurityFactory
	{
		public static Security GetInstance()
		{
			return new Security();
		}
	}

	/// <summary>
	/// The security service: authenticates components.
	/// </summary>
	public sealed class Security : IDisposable
	{
		/// <summary>
		/// Gives the component's credentials when its password is the one made for its name; throws otherwise.
		/// </summary>
		public SecurityCredentials Authenticate(ComponentName componentName)
		{
			if (componentName.Password != ComponentEncryption.CreateComponentPassword(componentName.Name))
			{
				throw new UnauthorizedAccessException("Component " + componentName.Name + " is not authenticated");
			}
			return new SecurityCredentials(componentName.Name);
		}

		public void Dispose()
		{
			// nothing to release
		}
	}
}
