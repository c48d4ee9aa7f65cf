/*
 * Turns credential-free Training calls into credentialed calls on an ITrainingSecureDelegator.
 * OnInit keeps the SecurityCredentials, and every operation passes them as the first argument,
 * with its own arguments unchanged, and returns the delegator's result as is. SecureDelegator must
 * be set and OnInit called before any operation; the life-cycle calls go straight to the
 * delegator. Every member is virtual, so a subclass can wrap any call and use base to pass it on.
 */
using BrariVan.Core.BOM.Administration;
using BrariVan.Core.BOM.Training;
using BrariVan.Core.Credential;
using BrariVan.Core.DataAccess;

namespace BrariVan.Business.Training
{
	/// <summary>
	/// Stands between TrainingLocal and the secure delegator, with the credentials given at OnInit; the class named
	/// in the deployment spec's InterceptorClass derives from it and overrides the calls it intercepts.
	/// </summary>
	public class TrainingInterceptor
	{
		/// <summary>
		/// Null until OnInit runs; every forwarded call passes this same instance, so all calls on
		/// one interceptor act as one caller.
		/// </summary>
		private SecurityCredentials _credentials;

		/// <summary>
		/// What the calls are passed on to.
		/// </summary>
		public ITrainingSecureDelegator SecureDelegator { get; set; }

		/// <summary>
		/// Keeps the caller's credentials.
		/// </summary>
		public virtual void OnInit(object initData)
		{
			// A non-null initData of another type throws InvalidCastException here; a null one is
			// stored as null credentials.
			_credentials = (SecurityCredentials)initData;
		}

		public virtual void OnRegister()
		{
			// Throws NullReferenceException when SecureDelegator was never set; the same holds for
			// every forwarding method.
			SecureDelegator.OnRegister();
		}

		public virtual void OnDispose()
		{
			SecureDelegator.OnDispose();
		}

		public virtual void OnRelease()
		{
			SecureDelegator.OnRelease();
		}

		public virtual CourseEnrollment CreateCourseEnrollment(DBSession session, TrainingCourse trainingCourse, User user)
		{
			return SecureDelegator.CreateCourseEnrollment(_credentials, session, trainingCourse, user);
		}

		public virtual void PersistTrainingCourse(DBSession session, TrainingCourse o)
		{
			SecureDelegator.PersistTrainingCourse(_credentials, session, o);
		}

		public virtual void DeleteTrainingCourse(DBSession session, TrainingCourse o)
		{
			// No check is made here; whether the credentials grant DeleteTraining is left to the
			// delegator.
			SecureDelegator.DeleteTrainingCourse(_credentials, session, o);
		}

		public virtual TrainingCourse GetTrainingCourse(DBSession session, object id)
		{
			return SecureDelegator.GetTrainingCourse(_credentials, session, id);
		}

		public virtual TrainingCourseInfo GetTrainingCourseInfo(DBSession session, object id)
		{
			return SecureDelegator.GetTrainingCourseInfo(_credentials, session, id);
		}

		public virtual TrainingCourseCollection GetAllTrainingCourses(DBSession session)
		{
			return SecureDelegator.GetAllTrainingCourses(_credentials, session);
		}

		public virtual TrainingCourseInfoCollection GetAllTrainingCourseInfos(DBSession session)
		{
			return SecureDelegator.GetAllTrainingCourseInfos(_credentials, session);
		}

		public virtual TrainingCourse Convert(DBSession session, TrainingCourseInfo info)
		{
			// Overload resolution on the info's static type picks the delegator's
			// TrainingCourseInfo Convert; the CourseEnrollmentInfo one below does likewise.
			return SecureDelegator.Convert(_credentials, session, info);
		}

		public virtual TrainingCourseCollection FindTrainingCoursesByName(DBSession session, string name)
		{
			// The name reaches the delegator as given, so "C#%" stays a LIKE pattern with its
			// wildcard.
			return SecureDelegator.FindTrainingCoursesByName(_credentials, session, name);
		}

		public virtual void PersistCourseEnrollment(DBSession session, CourseEnrollment o)
		{
			SecureDelegator.PersistCourseEnrollment(_credentials, session, o);
		}

		public virtual void DeleteCourseEnrollment(DBSession session, CourseEnrollment o)
		{
			SecureDelegator.DeleteCourseEnrollment(_credentials, session, o);
		}

		public virtual CourseEnrollment GetCourseEnrollment(DBSession session, object id)
		{
			return SecureDelegator.GetCourseEnrollment(_credentials, session, id);
		}

		public virtual CourseEnrollmentCollection GetAllCourseEnrollments(DBSession session)
		{
			return SecureDelegator.GetAllCourseEnrollments(_credentials, session);
		}

		public virtual CourseEnrollmentInfoCollection GetAllCourseEnrollmentInfos(DBSession session)
		{
			return SecureDelegator.GetAllCourseEnrollmentInfos(_credentials, session);
		}

		public virtual CourseEnrollment Convert(DBSession session, CourseEnrollmentInfo info)
		{
			return SecureDelegator.Convert(_credentials, session, info);
		}

		public virtual CourseEnrollmentCollection FindCourseEnrollments(DBSession session, User user)
		{
			return SecureDelegator.FindCourseEnrollments(_credentials, session, user);
		}
	}
}
