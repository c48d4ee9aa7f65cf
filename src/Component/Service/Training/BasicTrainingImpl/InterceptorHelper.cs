using System;

using BrariVan.Framework.ErrorHandling;
using BrariVan.Utility.Common;

namespace BrariVan.Business.Training.BasicTrainingImpl
{
	/// <summary>
	/// static class use by BasicTrainingImpl class so that reflection is minimized
	/// </summary>
	[System.Diagnostics.DebuggerNonUserCode()]
	internal static class InterceptorHelper
	{
		private static object _interceptorCreationLock = new object();
		private static Type _interceptorClassReflectedType;
		/// <summary>
		/// Read outside the lock as the fast path. It is set only after the type lookup has
		/// finished, so a thread that sees true also sees the final type or null.
		/// </summary>
		private static volatile bool _interceptorClassInitialized = false;

		public static TrainingInterceptor GetInterceptorInstance()
		{
			TrainingInterceptor interceptorInstance = null;
			string interceptorClassName;

			//the first thread to access this static method will take care of initializing the _interceptorClassReflectedType
			if (!_interceptorClassInitialized)
			{
				// BEGIN of lock
				lock (_interceptorCreationLock)
				{
					// Re-check the initialization status, just in case, the thread was locked before "entering" the creation block
					if (!_interceptorClassInitialized)
					{
						//1st class initialization
						try
						{
							// Get instance of Interceptor class
							// Only retrieve the "reference" type
							interceptorClassName = Training.ConfigurationManager.DeploymentSpec.InterceptorClass;

							// A null or empty class name leaves the type null, so every call falls
							// back to a plain TrainingInterceptor.
							if (ValueUtility.IsNotEmptyOrNullString(interceptorClassName))
							{
								// Build class around type
								_interceptorClassReflectedType = Type.GetType(interceptorClassName);
								// Type.GetType returns null for a name it cannot resolve. Throwing
								// here leaves the flag false, so the next call tries the lookup
								// again.
								if (_interceptorClassReflectedType == null)
								{
									throw new TrainingException(ErrorCode.ComponentInitializationError, "Service Interceptor type: " + interceptorClassName);
								}
							}
						}
						catch (BaseException)
						{
							//- no wrapping necessary: throw undetached
							throw;
						}
						catch (System.Exception ex)
						{
							//- wrap and throw internal/unexpected exceptions
							throw new TrainingException(ex, ErrorCode.ComponentInitializationError, "Service Interceptor");
						}

						// the type is known: set the flag only now, so that no thread takes the empty interceptor before it
						_interceptorClassInitialized = true;
					}// END of double-checked lock
				}// END of lock
			}// end if interceptor referenceType not already initialized

			// Only the Type is cached. Each call gets a new interceptor object.
			if (_interceptorClassReflectedType != null)
			{
				//Get new instance
				interceptorInstance = (TrainingInterceptor)Activator.CreateInstance(_interceptorClassReflectedType);
			}
			else
			{
				// Get instance of an empty interceptor
				interceptorInstance = new TrainingInterceptor();
			}

			return interceptorInstance;
		}
	}
}
