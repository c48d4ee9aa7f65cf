namespace BrariVan.Framework.Component
{
	/// <summary>
	/// A component's name and the password it authenticates with.
	/// </summary>
	public sealed class ComponentName
	{
		public ComponentName(string name, string password)
		{
			Name = name;
			Password = password;
		}

		public string Name { get; private set; }
		public string Password { get; private set; }
	}
}
