/*
 * Implements the training component's operations on training courses and course enrollments by
 * forwarding each call, with the caller's DBSession, to the singleton TrainingCourseDAO or
 * CourseEnrollmentDAO. Most data methods rethrow BaseException unchanged and wrap any other
 * exception in TrainingException. The caller's credentials are kept in a map keyed by the current
 * thread id: TrainingSecure sets them before each call and removes them afterwards. Modifying and
 * deleting a training course read them back to assert the matching securable operation. Component
 * credentials are authenticated once on first request and then cached.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using BrariVan.Business.Training;
using BrariVan.Core.BOM.Administration;
using BrariVan.Core.BOM.Training;
using BrariVan.Core.Credential;
using BrariVan.Core.DAO;
using BrariVan.Core.DAO.Training;
using BrariVan.Core.DataAccess;
using BrariVan.Utility.Common.Logging;
using BrariVan.Framework.Component;
using BrariVan.Framework.ErrorHandling;
using BrariVan.Utility.Encryption;
using BrariVan.Core.Security;
using BrariVan.Utility.Common;

namespace BrariVan.Business.Training.BasicTrainingImpl
{
	/// <summary>
	/// This 'almighty' class is the actual implementation of all logic relating to
	/// the training business component.
	/// </summary>
	internal sealed class BasicTrainingImpl : Training, IComponentImpl, IFrameworkComponent
	{
		#region Constructors

		public BasicTrainingImpl()
		{
			// nothing here.
		}

		#endregion

        #region IComponentImpl Members

        /// <summary>
        /// Set by OnInit and cleared by OnReinit so that the following OnInit runs again; a second
        /// OnInit without a reinit in between returns early.
        /// </summary>
        private bool _isInitialized = false;
		/// <summary>
		/// Can only be set from inside the assembly; TrainingSecure.Dispose reads it and calls
		/// OnDispose only when it is SharedInstance.
		/// </summary>
		private InstanceCreationStrategyType _creationStrategyType;
		private AbstractTrainingObserver _observer;
		/// <summary>
		/// Cached result of GetComponentCredentials; it stays null until the first call
		/// authenticates.
		/// </summary>
		private SecurityCredentials _generatedComponentCredentials = null;
		/// <summary>
		/// Maps a thread id to the credentials of the client whose call is running on that thread,
		/// so concurrent calls through one shared instance each see their own credentials. An entry
		/// exists only between SetClientCredentialsInContext and
		/// RemoveClientCredentialsFromContext.
		/// </summary>
		private Dictionary<int, SecurityCredentials> ThreadingContextMap = new Dictionary<int, SecurityCredentials>();
		private object ContextMapLock = new object(); // A synchronization object for interacting with the map

        /// <summary>
        /// Only flips the flag and never reads initData; repeated calls do nothing until OnReinit
        /// clears the flag.
        /// </summary>
        public override void OnInit(object initData)
        {
            if (_isInitialized)
            {
                return; // nothing to do, already initialized
            }

            _isInitialized = true;
        }

        public override void OnRegister()
        {
            // nothing to do here
        }

        public override void OnDispose()
        {
            // nothing to do here
        }

        public override void OnRelease()
        {
            // nothing to do here
        }

        public InstanceCreationStrategyType CreationStrategyType
        {
            get { return _creationStrategyType; }
            internal set { _creationStrategyType = value; }
        }

        /// <summary>
        /// Logs through InfoForce, then clears the flag so that the OnInit call below does not
        /// return early.
        /// </summary>
        public override void OnReinit(object initData)
        {
            Log.InfoForce(ServiceLoggingCategory, "Reinitializing Training Service...");
            _isInitialized = false;
            OnInit(initData);
        }

        #endregion

        #region Data Access Methods

        /// <summary>
        /// Returns the DAO's courses for the name. A BaseException passes through unchanged so its
        /// type reaches the caller, while any other exception is wrapped in TrainingException; the
        /// DAO-forwarding methods below use the same pattern.
        /// </summary>
        public override TrainingCourseCollection FindTrainingCoursesByName(DBSession session, string name)
        {
            try
            {
                return TrainingCourseDAO.Instance().GetAllByName(session,name);
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception exc)
            {
                throw new TrainingException(exc);
            }
        }


        /// <summary>
        /// Plain backing-field property; nothing in this class calls the observer.
        /// </summary>
        public override AbstractTrainingObserver Observer
        {
            [DebuggerNonUserCode]
            get
            {
                return _observer;
            }
            [DebuggerNonUserCode]
            set 
            {
                _observer = value;
            }
        }

        /// <summary>
        /// Always returns "N/A", and the setter discards the value.
        /// </summary>
        public override string Host
        {
            [DebuggerNonUserCode]
            get { return "N/A"; }
            [DebuggerNonUserCode]
            set { }
        }

        /// <summary>
        /// Always returns -1, and assignments are ignored.
        /// </summary>
        [DebuggerNonUserCode]
        public override int Port
        {
            [DebuggerNonUserCode]
            get { return -1; }
            [DebuggerNonUserCode]
            set { }
        }


        public override void PersistTrainingCourse(DBSession session, TrainingCourse o)
        {
            try
            {
                // Reads the credentials stored for the current thread; if none were set,
                // GetClientCredentialsFromContext throws and the DAO is never called.
                UserSecurity.AssertSecurableOperation(GetClientCredentialsFromContext(), TrainingSecurableOperations.ModifyTraining);
                TrainingCourseDAO.Instance().Persist(session, o);
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception exc)
            {
                throw new TrainingException(exc);
            }
        }

        public override void DeleteTrainingCourse(DBSession session, TrainingCourse o)
        {
            try
            {
                // Same check as in PersistTrainingCourse, but for the DeleteTraining operation,
                // and it runs before the delete.
                UserSecurity.AssertSecurableOperation(GetClientCredentialsFromContext(), TrainingSecurableOperations.DeleteTraining);
                TrainingCourseDAO.Instance().Delete(session, o);
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception exc)
            {
                throw new TrainingException(exc);
            }
        }

        /// <summary>
        /// The id is passed as object and handed to the DAO unchanged for it to interpret.
        /// </summary>
        public override TrainingCourse GetTrainingCourse(DBSession session, object id)
        {
            try
            {
                return TrainingCourseDAO.Instance().Retrieve(session,id);
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception exc)
            {
                throw new TrainingException(exc);
            }
        }

        public override TrainingCourseInfo GetTrainingCourseInfo(DBSession session, object id)
        {
            try
            {
                return TrainingCourseDAO.Instance().RetrieveInfo(session, id);
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception exc)
            {
                throw new TrainingException(exc);
            }
        }

        public override TrainingCourseCollection GetAllTrainingCourses(DBSession session)
        {
            try
            {
                return TrainingCourseDAO.Instance().GetAll(session);
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception exc)
            {
                throw new TrainingException(exc);
            }
        }

        public override TrainingCourseInfoCollection GetAllTrainingCourseInfos(DBSession session)
        {
            try
            {
                return TrainingCourseDAO.Instance().GetAllInfos(session);
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception exc)
            {
                throw new TrainingException(exc);
            }
        }

        /// <summary>
        /// Hands the info to the DAO's Convert, which produces the TrainingCourse returned here.
        /// </summary>
        public override TrainingCourse Convert(DBSession session, TrainingCourseInfo info)
        {
            try
            {
                return TrainingCourseDAO.Instance().Convert(session, info);
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception exc)
            {
                throw new TrainingException(exc);
            }
        }


        /// <summary>
        /// Copies the course's cost, start date, description, instructor, location, name and type
        /// into a new enrollment, and takes department name and number from the user. Unlike the
        /// other data methods it has no try/catch, so DAO exceptions reach the caller unwrapped.
        /// </summary>
        public override CourseEnrollment CreateCourseEnrollment(DBSession session, TrainingCourse trainingCourse, User user)
        {
            // Both checks run first, so a null user or course stops the method before any field is
            // copied or any record is created.
            ValueUtility.AssertNotNullObject("user", user);
            ValueUtility.AssertNotNullObject("trainingCourse", trainingCourse);

            CourseEnrollment ce = new CourseEnrollment();
            ce.Cost = trainingCourse.Cost;
            ce.CourseStartDate = trainingCourse.CourseStartDate;
            ce.Description = trainingCourse.Description;
            ce.InstructorName = trainingCourse.InstructorName;
            ce.Location = trainingCourse.Location;
            ce.Name = trainingCourse.Name;
            ce.Type = trainingCourse.Type;
            ce.User = user;
            ce.Department = user.Department;
            ce.DepartmentNumber = user.DepartmentNumber;

            // The DAO creates the record in the given session; the same instance passed to Create
            // is returned.
            CourseEnrollmentDAO.Instance().Create(session, ce);

            return ce;
        }


        public override void PersistCourseEnrollment(DBSession session, CourseEnrollment o)
        {
            try
            {
                CourseEnrollmentDAO.Instance().Persist(session, o);
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception exc)
            {
                throw new TrainingException(exc);
            }
        }

        public override void DeleteCourseEnrollment(DBSession session, CourseEnrollment o)
        {
            try
            {
                CourseEnrollmentDAO.Instance().Delete(session, o);
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception exc)
            {
                throw new TrainingException(exc);
            }
        }

        public override CourseEnrollment GetCourseEnrollment(DBSession session, object id)
        {
            try
            {
                return CourseEnrollmentDAO.Instance().Retrieve(session, id);
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception exc)
            {
                throw new TrainingException(exc);
            }
        }

        public override CourseEnrollmentCollection GetAllCourseEnrollments(DBSession session)
        {
            try
            {
                return CourseEnrollmentDAO.Instance().GetAll(session);
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception exc)
            {
                throw new TrainingException(exc);
            }
        }

        public override CourseEnrollmentInfoCollection GetAllCourseEnrollmentInfos(DBSession session)
        {
            try
            {
                return CourseEnrollmentDAO.Instance().GetAllInfos(session);
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception exc)
            {
                throw new TrainingException(exc);
            }
        }

        public override CourseEnrollment Convert(DBSession session, CourseEnrollmentInfo info)
        {
            try
            {
                return CourseEnrollmentDAO.Instance().Convert(session, info);
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception exc)
            {
                throw new TrainingException(exc);
            }
        }

        /// <summary>
        /// This method finds the existing course enrollments and returns them as a collection
        /// </summary>
        /// <param name="session"></param>
        /// <param name="user"></param>
        /// <returns></returns>
        public override CourseEnrollmentCollection FindCourseEnrollments(DBSession session, User user)
        {
            try
            {
                // Filtering by user is left to the DAO's FindForUser; user is not checked for null
                // here.
                return CourseEnrollmentDAO.Instance().FindForUser(session, user);
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception exc)
            {
                throw new TrainingException(exc);
            }
        }

        #endregion

        #region Credentials

        /// <summary>
        /// Authenticates the component name on the first call and caches the result, so later calls
        /// return the same credentials without asking the security service again. The Security
        /// instance is disposed by the using block right after authenticating.
        /// </summary>
        [DebuggerNonUserCode]
        internal SecurityCredentials GetComponentCredentials()
        {
            if (_generatedComponentCredentials != null)
            {
                return _generatedComponentCredentials;
            }
            ComponentName cn = CreateComponentName();
            using (BrariVan.Core.Security.Security security = SecurityFactory.GetInstance())
            {
                _generatedComponentCredentials = security.Authenticate(cn);
            }
            return _generatedComponentCredentials;
        }

        [DebuggerNonUserCode]
        internal SecurityCredentials GetClientCredentialsFromContext()
        {
            // Every access to ThreadingContextMap takes this lock, because calls from different
            // threads read and write the same Dictionary.
            lock (this.ContextMapLock)
            {
                int Id = SystemUtility.CurrentThreadId;
                // A missing entry means no caller set credentials for this thread, which is
                // reported by throwing rather than by returning null.
                if (true == ThreadingContextMap.ContainsKey(Id))
                {
                    return ThreadingContextMap[Id];
                }
                else
                {
                    throw new CredentialsNotInContextException(CredentialsErrorCode.NoCredentialsInContext);
                }
            }
        }

        [DebuggerNonUserCode]
        internal void SetClientCredentialsInContext(SecurityCredentials credentials)
        {
            lock (this.ContextMapLock)
            {
                int Id = SystemUtility.CurrentThreadId;
                // Any earlier entry for this thread is replaced, so the newest credentials win.
                if (true == ThreadingContextMap.ContainsKey(Id))
                {
                    ThreadingContextMap.Remove(Id);
                }
                ThreadingContextMap[Id] = credentials;
            }
        }

        [DebuggerNonUserCode]
        internal void RemoveClientCredentialsFromContext()
        {
            lock (this.ContextMapLock)
            {
                int Id = SystemUtility.CurrentThreadId;
                // A missing entry is tolerated, so this can run from a finally block even if
                // setting the credentials never happened.
                if (true == ThreadingContextMap.ContainsKey(Id))
                {
                    ThreadingContextMap.Remove(Id);
                }
            }
        }

        /// <summary>
        /// Builds the component's login from the fixed name "Training" and a password that
        /// ComponentEncryption derives from that name.
        /// </summary>
        [DebuggerNonUserCode]
        private ComponentName CreateComponentName()
        {
            String componentName = "Training";
            string password = ComponentEncryption.CreateComponentPassword(componentName);
            ComponentName cn = new ComponentName(componentName, password);
            return cn;
        }
        #endregion



        #region Implementation of IFrameworkComponent

        /// <summary>
        /// Returns null as the instance information.
        /// </summary>
        public override InstanceInformation GetInstanceInformation()
        {
            return null;
        }

        public override void Dispose()
        {
            // nothing to do here
        }

        #endregion

        
	}
}
