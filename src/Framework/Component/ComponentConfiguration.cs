using System;

using BrariVan.Core.Configuration;

namespace BrariVan.Framework.Component
{
	/// <summary>
	/// The ComponentFramework section of the configuration: the class of each instance creation strategy.
	/// </summary>
	public static class RampComponentConfiguration
	{
		public static ConfigurationSection GetComponentFrameworkConfigurationSection()
		{
			return ConfigurationSection.GetSection("ComponentFramework");
		}
	}

	/// <summary>
	/// A component's configuration: the section named after the component.
	/// </summary>
	public sealed class ComponentConfigurationManager
	{
		private readonly Lazy<DeploymentSpec> _deploymentSpec;

		public ComponentConfigurationManager(string componentName)
		{
			_deploymentSpec = new Lazy<DeploymentSpec>(() => new DeploymentSpec(ConfigurationSection.GetSection(componentName).GetParameter("DeploymentSpec")));
		}

		/// <summary>
		/// The component's DeploymentSpec parameter, read once.
		/// </summary>
		public DeploymentSpec DeploymentSpec
		{
			get { return _deploymentSpec.Value; }
		}
	}

	/// <summary>
	/// How a component is deployed: its implementation class, how instances of it are created, and its interceptor class.
	/// </summary>
	public sealed class DeploymentSpec
	{
		internal DeploymentSpec(ConfigurationParameter parameter)
		{
			ImplementationClass = parameter.GetAttribute("ImplementationClass").Value;
			InstanceCreationStrategy = (InstanceCreationStrategyType)Enum.Parse(typeof(InstanceCreationStrategyType), parameter.GetAttribute("InstanceCreationStrategy").Value);
			InterceptorClass = parameter.GetAttribute("InterceptorClass").Value;
		}

		public string ImplementationClass { get; private set; }
		public InstanceCreationStrategyType InstanceCreationStrategy { get; private set; }
		public string InterceptorClass { get; private set; }
	}
}
