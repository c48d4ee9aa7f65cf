using System;

namespace BrariVan.Framework.Component
{
	/// <summary>
	/// Life cycle of a component implementation, as the component framework drives it.
	/// </summary>
	public interface IComponentImpl
	{
		/// <summary>
		/// Explicit initialization, with the caller's init data (its credentials).
		/// </summary>
		void OnInit(object initData);

		/// <summary>
		/// Explicit re-initialization.
		/// </summary>
		void OnReinit(object initData);

		/// <summary>
		/// Called once the component is registered.
		/// </summary>
		void OnRegister();

		/// <summary>
		/// Explicit cleanup.
		/// </summary>
		void OnDispose();

		/// <summary>
		/// Called when the component is released.
		/// </summary>
		void OnRelease();
	}

	/// <summary>
	/// A component of the framework: it tells about its instance and is disposed after use.
	/// </summary>
	public interface IFrameworkComponent : IDisposable
	{
		/// <summary>
		/// Returns what describes this instance of the component.
		/// </summary>
		InstanceInformation GetInstanceInformation();
	}
}
