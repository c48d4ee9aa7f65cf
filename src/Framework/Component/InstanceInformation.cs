/*
 * Describes one component instance as ten strings fixed when it is constructed, alongside an enum
 * of where instances run whose only value is Local.
 */
namespace BrariVan.Framework.Component
{
	/// <summary>
	/// Where a component instance runs.
	/// </summary>
	public enum ComponentInstanceType
	{
		Local
	}

	/// <summary>
	/// What describes one instance of a component, as the component gives it.
	/// </summary>
	public sealed class InstanceInformation
	{
		/// <summary>
		/// Each argument is stored as given, with no check, so null or empty values stay as they
		/// are.
		/// </summary>
		public InstanceInformation(string applicationName, string componentName, string componentKind, string serviceName, string host, string port, string url, string implementationClass, string instanceType, string assemblyVersion)
		{
			ApplicationName = applicationName;
			ComponentName = componentName;
			ComponentKind = componentKind;
			ServiceName = serviceName;
			Host = host;
			Port = port;
			Url = url;
			ImplementationClass = implementationClass;
			InstanceType = instanceType;
			AssemblyVersion = assemblyVersion;
		}

		public string ApplicationName { get; private set; }
		public string ComponentName { get; private set; }
		public string ComponentKind { get; private set; }
		public string ServiceName { get; private set; }
		public string Host { get; private set; }
		/// <summary>
		/// Port, like every other field here, is kept as text rather than parsed into a number.
		/// </summary>
		public string Port { get; private set; }
		public string Url { get; private set; }
		public string ImplementationClass { get; private set; }
		public string InstanceType { get; private set; }
		public string AssemblyVersion { get; private set; }
	}
}
