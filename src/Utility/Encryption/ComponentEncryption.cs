using System;
using System.Security.Cryptography;
using System.Text;

namespace BrariVan.Utility.Encryption
{
	/// <summary>
	/// Makes the components' passwords.
	/// </summary>
	public static class ComponentEncryption
	{
		/// <summary>
		/// The password of a component: a hash of its name.
		/// </summary>
		public static string CreateComponentPassword(string componentName)
		{
			return Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(componentName)));
		}
	}
}
