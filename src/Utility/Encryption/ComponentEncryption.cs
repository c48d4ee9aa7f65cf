using System;
using System.Security.Cryptography;
using System.Text;

namespace BrariVan.Utility.Encryption
{
	/// <summary>
	/// Makes the components' passwords.
	/// </summary>
	internal static class ComponentEncryption
	{
		/// <summary>
		/// A new key is made each time the process starts, so a password matches only within the
		/// process that made it.
		/// </summary>
		private static readonly byte[] Key = RandomNumberGenerator.GetBytes(32);

		/// <summary>
		/// The password of a component: a hash of its name, keyed with a secret made for this process.
		/// </summary>
		public static string CreateComponentPassword(string componentName)
		{
			return Convert.ToBase64String(HMACSHA256.HashData(Key, Encoding.UTF8.GetBytes(componentName)));
		}
	}
}
