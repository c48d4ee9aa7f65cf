/*
 * Declares the Training operations in the form the secure layer takes them. Each is the matching
 * Training method with a SecurityCredentials parameter first, so the layer learns who is calling
 * on every call instead of holding that itself. TrainingInterceptor fills that parameter with the
 * credentials it kept at OnInit. The interface also carries the component life-cycle contracts,
 * whose OnRegister, OnDispose and OnRelease the interceptor forwards.
 */
using BrariVan.Core.BOM.Administration;
using BrariVan.Core.BOM.Training;
using BrariVan.Core.Credential;
using BrariVan.Core.DataAccess;
using BrariVan.Framework.Component;

namespace BrariVan.Business.Training
{
	/// <summary>
	/// The Training operations, each called with the caller's credentials.
	/// </summary>
	public interface ITrainingSecureDelegator : IFrameworkComponent, IComponentImpl
	{
		/// <summary>
		/// Takes the credentials like every other operation; the enrollment is built from the
		/// course's fields and the user.
		/// </summary>
		CourseEnrollment CreateCourseEnrollment(SecurityCredentials credentials, DBSession session, TrainingCourse trainingCourse, User user);
		void PersistTrainingCourse(SecurityCredentials credentials, DBSession session, TrainingCourse o);
		void DeleteTrainingCourse(SecurityCredentials credentials, DBSession session, TrainingCourse o);
		TrainingCourse GetTrainingCourse(SecurityCredentials credentials, DBSession session, object id);
		TrainingCourseInfo GetTrainingCourseInfo(SecurityCredentials credentials, DBSession session, object id);
		TrainingCourseCollection GetAllTrainingCourses(SecurityCredentials credentials, DBSession session);
		TrainingCourseInfoCollection GetAllTrainingCourseInfos(SecurityCredentials credentials, DBSession session);
		/// <summary>
		/// Overloaded with the CourseEnrollmentInfo Convert below; the info's static type picks
		/// which one is called.
		/// </summary>
		TrainingCourse Convert(SecurityCredentials credentials, DBSession session, TrainingCourseInfo info);
		TrainingCourseCollection FindTrainingCoursesByName(SecurityCredentials credentials, DBSession session, string name);
		void PersistCourseEnrollment(SecurityCredentials credentials, DBSession session, CourseEnrollment o);
		void DeleteCourseEnrollment(SecurityCredentials credentials, DBSession session, CourseEnrollment o);
		CourseEnrollment GetCourseEnrollment(SecurityCredentials credentials, DBSession session, object id);
		CourseEnrollmentCollection GetAllCourseEnrollments(SecurityCredentials credentials, DBSession session);
		CourseEnrollmentInfoCollection GetAllCourseEnrollmentInfos(SecurityCredentials credentials, DBSession session);
		CourseEnrollment Convert(SecurityCredentials credentials, DBSession session, CourseEnrollmentInfo info);
		CourseEnrollmentCollection FindCourseEnrollments(SecurityCredentials credentials, DBSession session, User user);
	}
}
