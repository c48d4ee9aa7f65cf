/*
 * Checks the two instance creation strategies against a class whose only constructor is private:
 * the singleton keeps one instance per class name, and always-create returns a new instance on
 * each call.
 */
using BrariVan.Framework.Component;
using Xunit;

namespace BrariVan.Training.Tests
{
	/// <summary>
	/// The two creation strategies that the component's configuration names.
	/// </summary>
	public sealed class InstanceCreationStrategyTests
	{
		private sealed class PrivatelyConstructed
		{
			private PrivatelyConstructed()
			{
			}
		}

		/// <summary>
		/// The name is assembly-qualified because Type.GetType runs inside the framework assembly,
		/// where a bare name would not find a class of the test assembly.
		/// </summary>
		private static readonly string ClassName = typeof(PrivatelyConstructed).AssemblyQualifiedName;

		[Fact]
		public void SingletonKeepsOneInstancePerClassName()
		{
			SingletonInstanceCreationStrategy strategy = new SingletonInstanceCreationStrategy();

			object instance = strategy.GetInstance(ClassName);
			Assert.IsType<PrivatelyConstructed>(instance);
			Assert.Same(instance, strategy.GetInstance(ClassName));
			// A different class name gets its own instance, so the dictionary is keyed per name.
			Assert.NotSame(instance, strategy.GetInstance(typeof(InstanceCreationStrategyTests).AssemblyQualifiedName));
		}

		[Fact]
		public void AlwaysCreateMakesANewInstanceAtEachCall()
		{
			AlwaysCreateInstanceCreationStrategy strategy = new AlwaysCreateInstanceCreationStrategy();

			object instance = strategy.GetInstance(ClassName);
			Assert.IsType<PrivatelyConstructed>(instance);
			Assert.NotSame(instance, strategy.GetInstance(ClassName));
		}
	}
}
