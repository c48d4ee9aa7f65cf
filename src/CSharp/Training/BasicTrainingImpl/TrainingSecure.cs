/*
 * Wraps one BasicTrainingImpl and exposes its training course and enrollment operations, each
 * taking an extra SecurityCredentials parameter. Every operation stores the credentials for the
 * current thread in the implementation, runs the matching call, and removes them in a finally
 * block, so the entry is cleared whether the call returns or throws. Because the map is keyed by
 * thread id, the set, the call and the remove must all run on the same thread. OnReinit,
 * OnRegister and OnRelease are forwarded only while the reference is non-null, and Dispose clears
 * that reference.
 */
using System;
using System.Diagnostics;

using BrariVan.Business.Training;
using BrariVan.Core.BOM.Administration;
using BrariVan.Core.BOM.Training;
using BrariVan.Core.Credential;
using BrariVan.Core.DataAccess;
using BrariVan.Framework.Component;

namespace BrariVan.Business.Training.BasicTrainingImpl
{
    /// <summary>
	/// This class is to export the functional contract without security restrictions.
	/// </summary>
    [DebuggerNonUserCode]
	internal sealed class TrainingSecure : ITrainingSecureDelegator
	{
		#region Private Members
		
		/// <summary>
		/// The wrapped implementation; the constructor sets it and Dispose sets it back to null.
		/// </summary>
		private BasicTrainingImpl	impl;
		
		#endregion


		#region Constructor
		
		internal TrainingSecure( BasicTrainingImpl impl )
		{
			this.impl = impl;
		}
		
		#endregion

		#region Public Methods

        [DebuggerNonUserCode]
        public CourseEnrollment CreateCourseEnrollment(SecurityCredentials credentials, DBSession session, TrainingCourse trainingCourse, User user)
        {
            try
            {
                // Credentials are placed in the context for this thread before delegating; every
                // operation below follows the same set, call and remove pattern.
                impl.SetClientCredentialsInContext(credentials);

                return impl.CreateCourseEnrollment(session, trainingCourse, user);
            }
            finally
            {
                // Runs even when the call throws, so no credentials stay in the map for this
                // thread and a later call on a reused thread cannot pick them up.
                impl.RemoveClientCredentialsFromContext();
            }
        }


		[DebuggerNonUserCode]
		public void PersistTrainingCourse(SecurityCredentials credentials, DBSession session, TrainingCourse o)
		{
			try
			{
				// impl.PersistTrainingCourse asserts ModifyTraining against exactly these
				// credentials; without this step it would throw CredentialsNotInContextException.
				impl.SetClientCredentialsInContext(credentials);

				impl.PersistTrainingCourse(session, o);
			}
			finally
			{
				impl.RemoveClientCredentialsFromContext();
			}
		}

		[DebuggerNonUserCode]
		public void DeleteTrainingCourse(SecurityCredentials credentials, DBSession session, TrainingCourse o)
		{
			try
			{
				// These are the credentials impl checks for the DeleteTraining operation.
				impl.SetClientCredentialsInContext(credentials);

				impl.DeleteTrainingCourse(session, o);
			}
			finally
			{
				impl.RemoveClientCredentialsFromContext();
			}
		}

		[DebuggerNonUserCode]
		public TrainingCourse GetTrainingCourse(SecurityCredentials credentials, DBSession session, object id)
		{
			try
			{
				impl.SetClientCredentialsInContext(credentials);

				return impl.GetTrainingCourse(session,id);
			}
			finally
			{
				impl.RemoveClientCredentialsFromContext();
			}
		}

        [DebuggerNonUserCode]
        public TrainingCourseInfo GetTrainingCourseInfo(SecurityCredentials credentials, DBSession session, object id)
        {
            try
            {
                impl.SetClientCredentialsInContext(credentials);

                return impl.GetTrainingCourseInfo(session, id);
            }
            finally
            {
                impl.RemoveClientCredentialsFromContext();
            }
        }

		[DebuggerNonUserCode]
		public TrainingCourseCollection GetAllTrainingCourses(SecurityCredentials credentials, DBSession session)
		{
			try
			{
				impl.SetClientCredentialsInContext(credentials);

				return impl.GetAllTrainingCourses(session);
			}
			finally
			{
				impl.RemoveClientCredentialsFromContext();
			}
		}

        [DebuggerNonUserCode]
        public TrainingCourseInfoCollection GetAllTrainingCourseInfos(SecurityCredentials credentials, DBSession session)
        {
            try
            {
                impl.SetClientCredentialsInContext(credentials);

                return impl.GetAllTrainingCourseInfos(session);
            }
            finally
            {
                impl.RemoveClientCredentialsFromContext();
            }
        }

        [DebuggerNonUserCode]
        public TrainingCourse Convert(SecurityCredentials credentials, DBSession session, TrainingCourseInfo info)
        {
            try
            {
                impl.SetClientCredentialsInContext(credentials);

                return impl.Convert(session, info);
            }
            finally
            {
                impl.RemoveClientCredentialsFromContext();
            }
        }

        [DebuggerNonUserCode]
        public TrainingCourseCollection FindTrainingCoursesByName(SecurityCredentials credentials,
            DBSession session, string name)
        {
            try
            {
                impl.SetClientCredentialsInContext(credentials);

                return impl.FindTrainingCoursesByName(session, name);
            }
            finally
            {
                impl.RemoveClientCredentialsFromContext();
            }
        }
        

		[DebuggerNonUserCode]
		public void PersistCourseEnrollment(SecurityCredentials credentials, DBSession session, CourseEnrollment o)
		{
			try
			{
				impl.SetClientCredentialsInContext(credentials);

				impl.PersistCourseEnrollment(session, o);
			}
			finally
			{
				impl.RemoveClientCredentialsFromContext();
			}
		}

		[DebuggerNonUserCode]
		public void DeleteCourseEnrollment(SecurityCredentials credentials, DBSession session, CourseEnrollment o)
		{
			try
			{
				impl.SetClientCredentialsInContext(credentials);

				impl.DeleteCourseEnrollment(session, o);
			}
			finally
			{
				impl.RemoveClientCredentialsFromContext();
			}
		}

		[DebuggerNonUserCode]
		public CourseEnrollment GetCourseEnrollment(SecurityCredentials credentials, DBSession session, object id)
		{
			try
			{
				impl.SetClientCredentialsInContext(credentials);

				return impl.GetCourseEnrollment(session,id);
			}
			finally
			{
				impl.RemoveClientCredentialsFromContext();
			}
		}

		[DebuggerNonUserCode]
		public CourseEnrollmentCollection GetAllCourseEnrollments(SecurityCredentials credentials, DBSession session)
		{
			try
			{
				impl.SetClientCredentialsInContext(credentials);

				return impl.GetAllCourseEnrollments(session);
			}
			finally
			{
				impl.RemoveClientCredentialsFromContext();
			}
		}

        [DebuggerNonUserCode]
        public CourseEnrollmentInfoCollection GetAllCourseEnrollmentInfos(SecurityCredentials credentials, DBSession session)
        {
            try
            {
                impl.SetClientCredentialsInContext(credentials);

                return impl.GetAllCourseEnrollmentInfos(session);
            }
            finally
            {
                impl.RemoveClientCredentialsFromContext();
            }
        }

        [DebuggerNonUserCode]
        public CourseEnrollment Convert(SecurityCredentials credentials, DBSession session, CourseEnrollmentInfo info)
        {
            try
            {
                impl.SetClientCredentialsInContext(credentials);

                return impl.Convert(session, info);
            }
            finally
            {
                impl.RemoveClientCredentialsFromContext();
            }
        }

       	/// <summary>
		/// Return the existing course enrollments for the given user.
		/// </summary>
		/// <param name="credentials"></param>
		/// <param name="session"></param>
		/// <param name="user"></param>
		/// <returns></returns>
        [DebuggerNonUserCode]
        public CourseEnrollmentCollection FindCourseEnrollments(SecurityCredentials credentials, DBSession session, User user)
        {
            try
            {
                impl.SetClientCredentialsInContext(credentials);

                return impl.FindCourseEnrollments(session, user);
            }
            finally
            {
                impl.RemoveClientCredentialsFromContext();
            }
        }

		#endregion

		#region IFrameworkComponent Members

		/// <summary>
		/// Passes through impl's result, which BasicTrainingImpl returns as null.
		/// </summary>
		public InstanceInformation GetInstanceInformation()
		{
			return impl.GetInstanceInformation();
		}

		/// <summary>
		/// Disposes impl only when it was created as a SharedInstance; for any other strategy the
		/// reference is simply dropped. Clearing impl makes a second Dispose do nothing, and
		/// OnDispose routes here too.
		/// </summary>
		public void Dispose()
		{
			if ( null != impl )
			{
				if ( InstanceCreationStrategyType.SharedInstance == impl.CreationStrategyType )
				{
					impl.OnDispose();
				}
				// else nothing to do here.
				
				impl = null;
			}
		}

		#endregion

		#region IComponentImpl Members

		public void OnInit( object initData )
		{
			// should only handle reinit calls
		}

		/// <summary>
		/// Forwards to impl.OnReinit, which clears the initialized flag and runs OnInit again.
		/// </summary>
		public void OnReinit( object initData )
		{
			if ( null != impl )
			{
				impl.OnReinit( initData );
			}
		}

		public void OnRegister()
		{
			if ( null != impl )
			{
				impl.OnRegister();
			}
		}

		/// <summary>
		/// Behaves exactly like Dispose: a SharedInstance impl gets OnDispose, and the reference is
		/// dropped.
		/// </summary>
		public void OnDispose()
		{
			Dispose();
		}

		public void OnRelease()
		{
			if ( null != impl )
			{
				impl.OnRelease();
			}
		}

		#endregion
	}
}
