using System;
using System.Diagnostics;
using System.Security.Permissions;

using BrariVan.Framework.ErrorHandling;
using BrariVan.Framework.Component;
using BrariVan.Core.BOM;
using BrariVan.Core.BOM.Administration;
using BrariVan.Core.BOM.Training;
using BrariVan.Core.Configuration;
using BrariVan.Core.Credential;
using BrariVan.Core.DataAccess;
using BrariVan.Utility.Common;
using BrariVan.Utility.Common.Logging;

namespace BrariVan.Business.Training.BasicTrainingImpl
{
	/// <summary>
	/// Wraps the training service for in-process calls. Each operation runs the observer's Pre
	/// hook, then the interceptor, then the Post hook. Framework exceptions pass through unchanged
	/// and all others are wrapped in TrainingException.
	/// </summary>
	[System.Diagnostics.DebuggerNonUserCode()]
	public sealed class TrainingLocal : Training
	{
		#region --- Fields not intended for external access ---

		#region --- static/instance fields ---

		/// <summary>
		/// These statics are shared by every TrainingLocal. They are written once under ObjectLock
		/// in GetImplementationInstance.
		/// </summary>
		private static string ImplementationClassName = null;
		/// <summary>
		/// Built on the first call and then returned to every instance. It carries the class name
		/// and assembly version known at that time.
		/// </summary>
		private static InstanceInformation InstanceInfo = null;
		private static IInstanceCreationStrategy CreationStrategy = null;
		/// <summary>
		/// Checked outside the lock first and again inside ObjectLock. It is set only after
		/// CreationStrategy is assigned.
		/// </summary>
		private static bool IsCreationStrategyInitialized = false;

		#endregion

		#region --- private/protected instance fields ---

		/// <summary>
		/// Makes Dispose run OnDispose at most once per instance.
		/// </summary>
		private bool _disposed = false;
		private SecurityCredentials _credentials = null;
		private TrainingInterceptor _interceptor = null;
		private AbstractTrainingObserver _observer = null;
		private string _implementationAssemblyVersion = null;

		#endregion

		#endregion

		private static object ObjectLock = new object();	
		/// <summary>
		/// Static, so one flag covers all instances. Once a warning is logged, later failures from
		/// any instance stay silent until a successful dispose sets it back to true.
		/// </summary>
		private static bool _logOnDisposeError = true;
		/// <summary>
		/// Same once-only logging rule as _logOnDisposeError, applied to OnRelease.
		/// </summary>
		private static bool _logOnReleaseError = true;

		#region --- Constructors/Destructors ---

		#region --- Constructors ---

		public TrainingLocal()
			: base() 
		{
			//- empty, initialization is done in explicit init methods
		}

		#endregion

		#region --- Destructors ---

		/// <summary>
		/// Destructor.
		/// </summary>
		~TrainingLocal()
		{
			//- clean up of unmanaged resources: this method will be called indirectly, should only destruct unmanaged resources
			Dispose(false);
		}
		#endregion

		#endregion 

		#region --- Access to Protected Fields ---

		#region --- Private/Protected Instance Fields ---

		/// <summary>
		/// gets/sets the observer instance
		/// </summary>
		public override AbstractTrainingObserver Observer
		{
			get { return this._observer; }
			set { this._observer = value; }
		}

		public override string Host
		{
			// A local wrapper has no network endpoint, so the host is always this machine and the
			// setter ignores its value.
			get { return System.Environment.MachineName; }
			set { }
		}

		public override int Port
		{
			// -1 marks the absence of a port. Assignments are ignored.
			get { return -1; }
			set { }
		}

		#endregion

		#endregion

		#region --- Member Functions ---

		public override InstanceInformation GetInstanceInformation()
		{
			if (InstanceInfo == null)
			{
				InstanceInfo = new InstanceInformation("N/A", "Training", "Component", "N/A", "localhost", "N/A", "N/A", ImplementationClassName, ComponentInstanceType.Local.ToString(), ImplementationAssemblyVersion);
			}
			return InstanceInfo;
		}

		private string ImplementationAssemblyVersion
		{
			get 
			{
				// Looked up once per instance and then reused.
				if (this._implementationAssemblyVersion == null)
				{
					this._implementationAssemblyVersion = SystemUtility.GetAssemblyVersionAsString(this);
				}
				return this._implementationAssemblyVersion;
			}
		}

		///<inheritdoc />
		public override CourseEnrollment CreateCourseEnrollment(DBSession session, TrainingCourse trainingCourse, User user)
		{
			CourseEnrollment retvalue;
			// _interceptor is null before OnInit and after OnDispose. A call then fails with a
			// NullReferenceException, which is wrapped as TrainingException.
			try
			{	
				//- debug statement
				Stopwatch stopwatch = Log.TraceIn(Training.ServiceLoggingCategory);


				// The observer is optional. Pre runs before the interceptor, so it sees the
				// arguments before the call.
				if (Observer != null)
				{
					// invoking observer event
					Observer.PreCreateCourseEnrollment(session, trainingCourse, user);
				}

				// target operation
				retvalue = this._interceptor.CreateCourseEnrollment(session, trainingCourse, user);

				// Reached only if the interceptor returned normally. An exception skips both the
				// Post hook and TraceOut.
				if (Observer != null)
				{
					// invoking observer event
					Observer.PostCreateCourseEnrollment(session, trainingCourse, user);
				}

				//- debug statement
				Log.TraceOut(Training.ServiceLoggingCategory, stopwatch);
			}
			catch (BaseException)
			{
				//- no wrapping necessary: throw undetached
				throw;
			}
			catch (System.Exception ex)
			{
				//- wrap and throw internal/unexpected exceptions
				throw new TrainingException(ex);
			}	
			return retvalue;
		}

		///<inheritdoc />
		public override void PersistTrainingCourse(DBSession session, TrainingCourse o)
		{
			// Same Pre, interceptor, Post sequence and the same exception rules as
			// CreateCourseEnrollment.
			try
			{	
				//- debug statement
				Stopwatch stopwatch = Log.TraceIn(Training.ServiceLoggingCategory);


				if (Observer != null)
				{
					// invoking observer event
					Observer.PrePersistTrainingCourse(session, o);
				}

				// target operation
				this._interceptor.PersistTrainingCourse(session, o);

				if (Observer != null)
				{
					// invoking observer event
					Observer.PostPersistTrainingCourse(session, o);
				}

				//- debug statement
				Log.TraceOut(Training.ServiceLoggingCategory, stopwatch);
			}
			catch (BaseException)
			{
				//- no wrapping necessary: throw undetached
				throw;
			}
			catch (System.Exception ex)
			{
				//- wrap and throw internal/unexpected exceptions
				throw new TrainingException(ex);
			}	

		}

		///<inheritdoc />
		public override void DeleteTrainingCourse(DBSession session, TrainingCourse o)
		{
			try
			{	
				//- debug statement
				Stopwatch stopwatch = Log.TraceIn(Training.ServiceLoggingCategory);


				if (Observer != null)
				{
					// invoking observer event
					Observer.PreDeleteTrainingCourse(session, o);
				}

				// target operation
				this._interceptor.DeleteTrainingCourse(session, o);

				if (Observer != null)
				{
					// invoking observer event
					Observer.PostDeleteTrainingCourse(session, o);
				}

				//- debug statement
				Log.TraceOut(Training.ServiceLoggingCategory, stopwatch);
			}
			catch (BaseException)
			{
				//- no wrapping necessary: throw undetached
				throw;
			}
			catch (System.Exception ex)
			{
				//- wrap and throw internal/unexpected exceptions
				throw new TrainingException(ex);
			}	
		}

		///<inheritdoc />
		public override TrainingCourse GetTrainingCourse(DBSession session, object id)
		{
			TrainingCourse retvalue;
			try
			{	
				//- debug statement
				Stopwatch stopwatch = Log.TraceIn(Training.ServiceLoggingCategory);


				if (Observer != null)
				{
					// invoking observer event
					Observer.PreGetTrainingCourse(session, id);
				}

				// target operation
				retvalue = this._interceptor.GetTrainingCourse(session, id);

				if (Observer != null)
				{
					// invoking observer event
					Observer.PostGetTrainingCourse(session, id);
				}

				//- debug statement
				Log.TraceOut(Training.ServiceLoggingCategory, stopwatch);
			}
			catch (BaseException)
			{
				//- no wrapping necessary: throw undetached
				throw;
			}
			catch (System.Exception ex)
			{
				//- wrap and throw internal/unexpected exceptions
				throw new TrainingException(ex);
			}	
			return retvalue;
		}

		///<inheritdoc />
		public override TrainingCourseInfo GetTrainingCourseInfo(DBSession session, object id)
		{
			TrainingCourseInfo retvalue;
			try
			{	
				//- debug statement
				Stopwatch stopwatch = Log.TraceIn(Training.ServiceLoggingCategory);


				if (Observer != null)
				{
					// invoking observer event
					Observer.PreGetTrainingCourseInfo(session, id);
				}

				// target operation
				retvalue = this._interceptor.GetTrainingCourseInfo(session, id);

				if (Observer != null)
				{
					// invoking observer event
					Observer.PostGetTrainingCourseInfo(session, id);
				}

				//- debug statement
				Log.TraceOut(Training.ServiceLoggingCategory, stopwatch);
			}
			catch (BaseException)
			{
				//- no wrapping necessary: throw undetached
				throw;
			}
			catch (System.Exception ex)
			{
				//- wrap and throw internal/unexpected exceptions
				throw new TrainingException(ex);
			}	
			return retvalue;
		}

		///<inheritdoc />
		public override TrainingCourseCollection GetAllTrainingCourses(DBSession session)
		{
			TrainingCourseCollection retvalue;
			try
			{	
				//- debug statement
				Stopwatch stopwatch = Log.TraceIn(Training.ServiceLoggingCategory);


				if (Observer != null)
				{
					// invoking observer event
					Observer.PreGetAllTrainingCourses(session);
				}

				// target operation
				retvalue = this._interceptor.GetAllTrainingCourses(session);

				if (Observer != null)
				{
					// invoking observer event
					Observer.PostGetAllTrainingCourses(session);
				}

				//- debug statement
				Log.TraceOut(Training.ServiceLoggingCategory, stopwatch);
			}
			catch (BaseException)
			{
				//- no wrapping necessary: throw undetached
				throw;
			}
			catch (System.Exception ex)
			{
				//- wrap and throw internal/unexpected exceptions
				throw new TrainingException(ex);
			}	
			return retvalue;

		}

		///<inheritdoc />
		public override TrainingCourseInfoCollection GetAllTrainingCourseInfos(DBSession session)
		{
			TrainingCourseInfoCollection retvalue;
			try
			{	
				//- debug statement
				Stopwatch stopwatch = Log.TraceIn(Training.ServiceLoggingCategory);


				if (Observer != null)
				{
					// invoking observer event
					Observer.PreGetAllTrainingCourseInfos(session);
				}

				// target operation
				retvalue = this._interceptor.GetAllTrainingCourseInfos(session);

				if (Observer != null)
				{
					// invoking observer event
					Observer.PostGetAllTrainingCourseInfos(session);
				}

				//- debug statement
				Log.TraceOut(Training.ServiceLoggingCategory, stopwatch);
			}
			catch (BaseException)
			{
				//- no wrapping necessary: throw undetached
				throw;
			}
			catch (System.Exception ex)
			{
				//- wrap and throw internal/unexpected exceptions
				throw new TrainingException(ex);
			}	
			return retvalue;

		}

		///<inheritdoc />
		public override TrainingCourse Convert(DBSession session, TrainingCourseInfo info)
		{
			TrainingCourse retvalue;
			try
			{	
				//- debug statement
				Stopwatch stopwatch = Log.TraceIn(Training.ServiceLoggingCategory);


				// The Pre and Post hooks share their name with the CourseEnrollmentInfo overload,
				// so the observer tells them apart by argument type.
				if (Observer != null)
				{
					// invoking observer event
					Observer.PreConvert(session, info);
				}

				// target operation
				retvalue = this._interceptor.Convert(session, info);

				if (Observer != null)
				{
					// invoking observer event
					Observer.PostConvert(session, info);
				}

				//- debug statement
				Log.TraceOut(Training.ServiceLoggingCategory, stopwatch);
			}
			catch (BaseException)
			{
				//- no wrapping necessary: throw undetached
				throw;
			}
			catch (System.Exception ex)
			{
				//- wrap and throw internal/unexpected exceptions
				throw new TrainingException(ex);
			}	
			return retvalue;
		}

		///<inheritdoc />
		public override TrainingCourseCollection FindTrainingCoursesByName(DBSession session, string name)
		{
			TrainingCourseCollection retvalue;
			try
			{	
				//- debug statement
				Stopwatch stopwatch = Log.TraceIn(Training.ServiceLoggingCategory);


				if (Observer != null)
				{
					// invoking observer event
					Observer.PreFindTrainingCoursesByName(session, name);
				}

				// target operation
				retvalue = this._interceptor.FindTrainingCoursesByName(session, name);

				if (Observer != null)
				{
					// invoking observer event
					Observer.PostFindTrainingCoursesByName(session, name);
				}

				//- debug statement
				Log.TraceOut(Training.ServiceLoggingCategory, stopwatch);
			}
			catch (BaseException)
			{
				//- no wrapping necessary: throw undetached
				throw;
			}
			catch (System.Exception ex)
			{
				//- wrap and throw internal/unexpected exceptions
				throw new TrainingException(ex);
			}	
			return retvalue;

		}

		///<inheritdoc />
		public override void PersistCourseEnrollment(DBSession session, CourseEnrollment o)
		{
			try
			{	
				//- debug statement
				Stopwatch stopwatch = Log.TraceIn(Training.ServiceLoggingCategory);


				if (Observer != null)
				{
					// invoking observer event
					Observer.PrePersistCourseEnrollment(session, o);
				}

				// target operation
				this._interceptor.PersistCourseEnrollment(session, o);

				if (Observer != null)
				{
					// invoking observer event
					Observer.PostPersistCourseEnrollment(session, o);
				}

				//- debug statement
				Log.TraceOut(Training.ServiceLoggingCategory, stopwatch);
			}
			catch (BaseException)
			{
				//- no wrapping necessary: throw undetached
				throw;
			}
			catch (System.Exception ex)
			{
				//- wrap and throw internal/unexpected exceptions
				throw new TrainingException(ex);
			}	
		}

		///<inheritdoc />
		public override void DeleteCourseEnrollment(DBSession session, CourseEnrollment o)
		{
			try
			{	
				//- debug statement
				Stopwatch stopwatch = Log.TraceIn(Training.ServiceLoggingCategory);


				if (Observer != null)
				{
					// invoking observer event
					Observer.PreDeleteCourseEnrollment(session, o);
				}

				// target operation
				this._interceptor.DeleteCourseEnrollment(session, o);

				if (Observer != null)
				{
					// invoking observer event
					Observer.PostDeleteCourseEnrollment(session, o);
				}

				//- debug statement
				Log.TraceOut(Training.ServiceLoggingCategory, stopwatch);
			}
			catch (BaseException)
			{
				//- no wrapping necessary: throw undetached
				throw;
			}
			catch (System.Exception ex)
			{
				//- wrap and throw internal/unexpected exceptions
				throw new TrainingException(ex);
			}	
		}

		///<inheritdoc />
		public override CourseEnrollment GetCourseEnrollment(DBSession session, object id)
		{
			CourseEnrollment retvalue;
			try
			{	
				//- debug statement
				Stopwatch stopwatch = Log.TraceIn(Training.ServiceLoggingCategory);


				if (Observer != null)
				{
					// invoking observer event
					Observer.PreGetCourseEnrollment(session, id);
				}

				// target operation
				retvalue = this._interceptor.GetCourseEnrollment(session, id);

				if (Observer != null)
				{
					// invoking observer event
					Observer.PostGetCourseEnrollment(session, id);
				}

				//- debug statement
				Log.TraceOut(Training.ServiceLoggingCategory, stopwatch);
			}
			catch (BaseException)
			{
				//- no wrapping necessary: throw undetached
				throw;
			}
			catch (System.Exception ex)
			{
				//- wrap and throw internal/unexpected exceptions
				throw new TrainingException(ex);
			}	
			return retvalue;
		}

		///<inheritdoc />
		public override CourseEnrollmentCollection GetAllCourseEnrollments(DBSession session)
		{
			CourseEnrollmentCollection retvalue;
			try
			{	
				//- debug statement
				Stopwatch stopwatch = Log.TraceIn(Training.ServiceLoggingCategory);


				if (Observer != null)
				{
					// invoking observer event
					Observer.PreGetAllCourseEnrollments(session);
				}

				// target operation
				retvalue = this._interceptor.GetAllCourseEnrollments(session);

				if (Observer != null)
				{
					// invoking observer event
					Observer.PostGetAllCourseEnrollments(session);
				}

				//- debug statement
				Log.TraceOut(Training.ServiceLoggingCategory, stopwatch);
			}
			catch (BaseException)
			{
				//- no wrapping necessary: throw undetached
				throw;
			}
			catch (System.Exception ex)
			{
				//- wrap and throw internal/unexpected exceptions
				throw new TrainingException(ex);
			}	
			return retvalue;

		}

		///<inheritdoc />
		public override CourseEnrollmentInfoCollection GetAllCourseEnrollmentInfos(DBSession session)
		{
			CourseEnrollmentInfoCollection retvalue;
			try
			{	
				//- debug statement
				Stopwatch stopwatch = Log.TraceIn(Training.ServiceLoggingCategory);


				if (Observer != null)
				{
					// invoking observer event
					Observer.PreGetAllCourseEnrollmentInfos(session);
				}

				// target operation
				retvalue = this._interceptor.GetAllCourseEnrollmentInfos(session);

				if (Observer != null)
				{
					// invoking observer event
					Observer.PostGetAllCourseEnrollmentInfos(session);
				}

				//- debug statement
				Log.TraceOut(Training.ServiceLoggingCategory, stopwatch);
			}
			catch (BaseException)
			{
				//- no wrapping necessary: throw undetached
				throw;
			}
			catch (System.Exception ex)
			{
				//- wrap and throw internal/unexpected exceptions
				throw new TrainingException(ex);
			}	
			return retvalue;

		}

		///<inheritdoc />
		public override CourseEnrollment Convert(DBSession session, CourseEnrollmentInfo info)
		{
			CourseEnrollment retvalue;
			try
			{	
				//- debug statement
				Stopwatch stopwatch = Log.TraceIn(Training.ServiceLoggingCategory);


				// Dispatches to the CourseEnrollmentInfo overloads of the observer hooks.
				if (Observer != null)
				{
					// invoking observer event
					Observer.PreConvert(session, info);
				}

				// target operation
				retvalue = this._interceptor.Convert(session, info);

				if (Observer != null)
				{
					// invoking observer event
					Observer.PostConvert(session, info);
				}

				//- debug statement
				Log.TraceOut(Training.ServiceLoggingCategory, stopwatch);
			}
			catch (BaseException)
			{
				//- no wrapping necessary: throw undetached
				throw;
			}
			catch (System.Exception ex)
			{
				//- wrap and throw internal/unexpected exceptions
				throw new TrainingException(ex);
			}	
			return retvalue;
		}

		///<inheritdoc />
		public override CourseEnrollmentCollection FindCourseEnrollments(DBSession session, User user)
		{
			CourseEnrollmentCollection retvalue;
			try
			{	
				//- debug statement
				Stopwatch stopwatch = Log.TraceIn(Training.ServiceLoggingCategory);


				if (Observer != null)
				{
					// invoking observer event
					Observer.PreFindCourseEnrollments(session, user);
				}

				// target operation
				retvalue = this._interceptor.FindCourseEnrollments(session, user);

				if (Observer != null)
				{
					// invoking observer event
					Observer.PostFindCourseEnrollments(session, user);
				}

				//- debug statement
				Log.TraceOut(Training.ServiceLoggingCategory, stopwatch);
			}
			catch (BaseException)
			{
				//- no wrapping necessary: throw undetached
				throw;
			}
			catch (System.Exception ex)
			{
				//- wrap and throw internal/unexpected exceptions
				throw new TrainingException(ex);
			}	
			return retvalue;

		}

		#region --- Initialization/destroying methods ---

		/// <summary>
		/// Explicit cleanup method.
		/// </summary>
		public override void Dispose()
		{
			//- standard pattern for dispose/finalize
			Dispose(true);
			// OnDispose has already run, so the finalizer is not needed.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// OnDispose catches its own exceptions, so _disposed is set after the first attempt even
		/// when cleanup fails.
		/// </summary>
		private void Dispose(bool disposeManagedResources)
		{
			//- standard pattern for dispose/finalize
			if (!this._disposed)
			{
				OnDispose();
				_disposed = true;
			}
		}

		/// <summary>
		/// Explictit initialization method.
		/// </summary>
		public override void OnInit(object initData)
		{
			// initData must be SecurityCredentials or null. Any other type throws
			// InvalidCastException here, outside the try, so it is not wrapped.
			this._credentials = (SecurityCredentials)initData;

			try
			{
				//- create interceptor/secureDelegator instance , parameterized with appropriate Impl and SecureComponent
				this.InitializeInterceptorInstance();
			}
			catch (BaseException)
			{
				//- no wrapping necessary: throw undetached
				throw;
			}
			catch (System.Exception ex)
			{
				//- wrap and throw internal/unexpected exceptions
				throw new TrainingException(ex, ErrorCode.ComponentInitializationError, "TrainingLocal");
			}

		}

		/// <summary>
		/// Explictit re-initialization method.
		/// </summary>
		public override void OnReinit(object initData)
		{
			//if the singleton instance is already created , invoke OnReinit() on it
			if (IsCreationStrategyInitialized && CreationStrategy is SingletonInstanceCreationStrategy)
			{
				// Runs only after a singleton strategy is set up. The lock keeps this from racing
				// with the first creation of the shared implementation. That implementation is
				// re-initialized with this wrapper's credentials.
				lock (ObjectLock)
				{
					BasicTrainingImpl instance = (BasicTrainingImpl)CreationStrategy.GetInstance(ImplementationClassName);
					instance.OnReinit(this._credentials);
				}
			}
		}

		#region --- Initialization private methods ---

		/// <summary>
		/// Obtain implementation instance according to specified creation strategy and 
		/// initialize the object given configured instance creation strategy & namespace
		/// </summary>
		private void InitializeInterceptorInstance()
		{
			// The implementation must exist before the secure wrapper. The interceptor gets the
			// credentials through OnInit before the delegator is attached.
			BasicTrainingImpl implementationInstance = this.GetImplementationInstance();
			ITrainingSecureDelegator secureDelegator = new TrainingSecure(implementationInstance);
			this._interceptor = InterceptorHelper.GetInterceptorInstance();
			this._interceptor.OnInit(this._credentials);
			this._interceptor.SecureDelegator = secureDelegator;
		}

		/// <summary>
		/// Return an instance of BasicTrainingImpl according to Implementation
		/// Instance Creation Strategy defined in this instance
		/// </summary>
		/// <returns>an implementation instance</returns>
		private BasicTrainingImpl GetImplementationInstance()
		{
			BasicTrainingImpl instance = null;
			// This default is only a placeholder. It is overwritten from the deployment spec
			// before the strategy is chosen.
			InstanceCreationStrategyType type = InstanceCreationStrategyType.Transient;

			if (!IsCreationStrategyInitialized)
			{
				//only one thread will initialize the CreationStrategy
				lock (ObjectLock)
				{
					if (!IsCreationStrategyInitialized)
					{
						ImplementationClassName = Training.ConfigurationManager.DeploymentSpec.ImplementationClass;
						type = Training.ConfigurationManager.DeploymentSpec.InstanceCreationStrategy;

						//Example: type=Singleton -> strategyClassName=typeof(SingletonInstanceCreationStrategy) -> strategyClassTypeName="BrariVan.Framework.Component.SingletonInstanceCreationStrategy"
						ConfigurationSection rampComponentConfigurationSection = RampComponentConfiguration.GetComponentFrameworkConfigurationSection();
						// The parameter name is the enum name plus "InstanceCreationStrategy", and
						// its Class attribute holds the type name. Type.GetType returns null for
						// an unresolved name, which makes CreateInstance throw. OnInit then wraps
						// that as a component initialization error.
						string strategyClassName = rampComponentConfigurationSection.GetParameter(Enum.GetName(typeof(InstanceCreationStrategyType), type) + "InstanceCreationStrategy").GetAttribute("Class").Value;
						//?obtain fully qualified (with assembly) System.Type from class name
						Type strategyClassType = Type.GetType(strategyClassName);

						CreationStrategy = (IInstanceCreationStrategy)Activator.CreateInstance(strategyClassType);
						//debug statement
						Log.Debug(Training.ServiceLoggingCategory, "Using " + CreationStrategy + " to obtain instance of " + typeof(BasicTrainingImpl).Name, new object[] { });
					}//double-checked lock

					// Also checked by threads that waited on the lock while another thread
					// initialized.
					if (CreationStrategy == null)
					{
						throw new TrainingException(ErrorCode.ComponentInitializationError, "Training Strategy");
					}

					// The singleton gets OnInit here, with the credentials of the thread holding
					// the lock. A thread that was waiting on the lock during first initialization
					// also reaches this point and calls OnInit again.
					if (CreationStrategy is SingletonInstanceCreationStrategy)
					{
						instance = (BasicTrainingImpl)CreationStrategy.GetInstance(ImplementationClassName);
						instance.OnInit(this._credentials);
					}

					// Set last, so a thread that skips the lock always finds CreationStrategy
					// assigned.
					IsCreationStrategyInitialized = true;
				}//end of 1st lock
			}//end of if !IsCreationStrategyInitialized

			// Taken for non-singleton strategies and for every call after the singleton is set up.
			// Only AlwaysCreate instances get OnInit here. Other strategies' instances are
			// returned without that call.
			if (instance == null) // instantiate another instance for other Creation Strategy
			{
				instance = (BasicTrainingImpl)CreationStrategy.GetInstance(ImplementationClassName);
				if (CreationStrategy is AlwaysCreateInstanceCreationStrategy)
				{
					//calll OnInit here because in AlwaysCreateInstance, cls constructor is private
					//this function (GetImplementationInstance) cannot access private constructor/cannot invoke constructor
					instance.OnInit(this._credentials);
				}
			}

			// Read from the deployment spec on every call instead of from the cached strategy.
			instance.CreationStrategyType = Training.ConfigurationManager.DeploymentSpec.InstanceCreationStrategy;

			return (instance);
		}

		/// <summary>
		/// Register loader
		/// </summary>
		public override void OnRegister()
		{
			try
			{
				// ObjectLock is static, so interceptor registration is serialized across all
				// instances.
				lock (ObjectLock)
				{
					this._interceptor.OnRegister();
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
				throw new TrainingException(ex);
			}
		}

		/// <summary>
		/// Explictit cleanup method.
		/// </summary>
		public override void OnDispose()
		{
			try
			{
				lock (ObjectLock)
				{
					// Null when OnInit failed before the interceptor was assigned, or after an
					// earlier dispose.
					if (this._interceptor != null)
					{
						this._interceptor.OnDispose();
					}
					// A successful dispose re-arms the warning, so the next failure is logged
					// again.
					_logOnDisposeError = true;
				}
			}
			catch (System.Exception ex)
			{
				//debug statement
				if (_logOnDisposeError)
				{
					// only logs exception once per app/deployment
					// after this singleton's condition is changed to "disposed", 
					// all TrainingLocal instances will not log this exception (reduce noisel)
					Log.Warn(Training.ServiceLoggingCategory, "Problems disposing Local Wrapper. Details: " + ex.Message, new object[] { });
					// Later dispose failures are only silenced until some instance disposes
					// successfully.
					_logOnDisposeError = false;	
				}
			}
			finally
			{
				//make sure pool properly dispose interceptor and its self referencing properties
				this._interceptor = null;
				// Cleared even when disposal failed. Later service calls on this instance find no
				// interceptor.
				this.Observer = null;
			}
		}

		/// <summary>
		/// Explictit cleanup method.
		/// </summary>
		public override void OnRelease()
		{
			// Unlike OnDispose, the interceptor and observer stay attached, so the instance can
			// still serve calls afterwards.
			try
			{
				lock (ObjectLock)
				{
					if (this._interceptor != null)
					{
						this._interceptor.OnRelease();
					}
					// Re-armed on success, following the same rule as the dispose warning.
					_logOnReleaseError = true;
				}
			}
			catch (System.Exception ex)
			{
				//debug statement
				if (_logOnReleaseError)
				{
					// only logs exception once per app/deployment
					// after this singleton's condition is changed to "disposed", 
					// all TrainingLocal instances will not log this exception (reduce noisel)
					Log.Warn(Training.ServiceLoggingCategory, "Problems releasing Local Wrapper. Details: " + ex.Message, new object[] { });
					_logOnReleaseError = false;					
				}
			}

		}

		#endregion
		#endregion

		#endregion
	}
}
