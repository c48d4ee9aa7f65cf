using System;
using System.Collections.Generic;

namespace BrariVan.Framework.Component
{
	/// <summary>
	/// How the instances of a component implementation are created; the name of each value, followed by
	/// "InstanceCreationStrategy", is the parameter of the ComponentFramework configuration section that names its class.
	/// </summary>
	public enum InstanceCreationStrategyType
	{
		Transient,
		SharedInstance,
		Singleton,
		AlwaysCreate
	}

	/// <summary>
	/// Gives an instance of a class, by its full name.
	/// </summary>
	public interface IInstanceCreationStrategy
	{
		object GetInstance(string className);
	}

	/// <summary>
	/// One instance per class name, created at the first call and kept for all the calls after it.
	/// </summary>
	public sealed class SingletonInstanceCreationStrategy : IInstanceCreationStrategy
	{
		private readonly Dictionary<string, object> _instances = new Dictionary<string, object>();

		public object GetInstance(string className)
		{
			lock (_instances)
			{
				object instance;
				if (!_instances.TryGetValue(className, out instance))
				{
					instance = AlwaysCreateInstanceCreationStrategy.CreateInstance(className);
					_instances[className] = instance;
				}
				return instance;
			}
		}
	}

	/// <summary>
	/// A new instance at each call; the class's constructor may be private.
	/// </summary>
	public sealed class AlwaysCreateInstanceCreationStrategy : IInstanceCreationStrategy
	{
		public object GetInstance(string className)
		{
			return CreateInstance(className);
		}

		internal static object CreateInstance(string className)
		{
			return Activator.CreateInstance(Type.GetType(className, true), true);
		}
	}
}
