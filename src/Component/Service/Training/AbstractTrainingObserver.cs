/*
 * Offers one pair of empty virtual hooks per Training operation, a Pre hook and a Post hook, so a
 * subclass overrides only the ones it needs and the rest do nothing. Each hook gets the session
 * and the same arguments as the operation it brackets, never the operation's result.
 * PostCreateCourseEnrollment sees the course and user but not the new enrollment. The Get and Find
 * hooks see only the id, pattern or user that was asked for.
 */
using BrariVan.Core.BOM.Administration;
using BrariVan.Core.BOM.Training;
using BrariVan.Core.DataAccess;

namespace BrariVan.Business.Training
{
	/// <summary>
	/// Told before and after each call of the Training component; a caller subclasses it and sets TrainingLocal.Observer.
	/// </summary>
	public abstract class AbstractTrainingObserver
	{
		public virtual void PreCreateCourseEnrollment(DBSession session, TrainingCourse trainingCourse, User user) { }
		public virtual void PostCreateCourseEnrollment(DBSession session, TrainingCourse trainingCourse, User user) { }

		public virtual void PrePersistTrainingCourse(DBSession session, TrainingCourse o) { }
		public virtual void PostPersistTrainingCourse(DBSession session, TrainingCourse o) { }

		public virtual void PreDeleteTrainingCourse(DBSession session, TrainingCourse o) { }
		public virtual void PostDeleteTrainingCourse(DBSession session, TrainingCourse o) { }

		/// <summary>
		/// Gets the id as the caller passed it, typed object, not the course found and not null
		/// when nothing matched.
		/// </summary>
		public virtual void PreGetTrainingCourse(DBSession session, object id) { }
		public virtual void PostGetTrainingCourse(DBSession session, object id) { }

		public virtual void PreGetTrainingCourseInfo(DBSession session, object id) { }
		public virtual void PostGetTrainingCourseInfo(DBSession session, object id) { }

		public virtual void PreGetAllTrainingCourses(DBSession session) { }
		public virtual void PostGetAllTrainingCourses(DBSession session) { }

		public virtual void PreGetAllTrainingCourseInfos(DBSession session) { }
		public virtual void PostGetAllTrainingCourseInfos(DBSession session) { }

		/// <summary>
		/// Overloaded with the CourseEnrollmentInfo pair below by parameter type; overriding one
		/// pair leaves the other a no-op.
		/// </summary>
		public virtual void PreConvert(DBSession session, TrainingCourseInfo info) { }
		public virtual void PostConvert(DBSession session, TrainingCourseInfo info) { }

		/// <summary>
		/// Gets the LIKE pattern as given, such as "C#%", not the courses it matched.
		/// </summary>
		public virtual void PreFindTrainingCoursesByName(DBSession session, string name) { }
		public virtual void PostFindTrainingCoursesByName(DBSession session, string name) { }

		public virtual void PrePersistCourseEnrollment(DBSession session, CourseEnrollment o) { }
		public virtual void PostPersistCourseEnrollment(DBSession session, CourseEnrollment o) { }

		public virtual void PreDeleteCourseEnrollment(DBSession session, CourseEnrollment o) { }
		public virtual void PostDeleteCourseEnrollment(DBSession session, CourseEnrollment o) { }

		public virtual void PreGetCourseEnrollment(DBSession session, object id) { }
		public virtual void PostGetCourseEnrollment(DBSession session, object id) { }

		public virtual void PreGetAllCourseEnrollments(DBSession session) { }
		public virtual void PostGetAllCourseEnrollments(DBSession session) { }

		public virtual void PreGetAllCourseEnrollmentInfos(DBSession session) { }
		public virtual void PostGetAllCourseEnrollmentInfos(DBSession session) { }

		public virtual void PreConvert(DBSession session, CourseEnrollmentInfo info) { }
		public virtual void PostConvert(DBSession session, CourseEnrollmentInfo info) { }

		/// <summary>
		/// Gets the whole User, though the enrollment DAO's search uses only its UserName.
		/// </summary>
		public virtual void PreFindCourseEnrollments(DBSession session, User user) { }
		public virtual void PostFindCourseEnrollments(DBSession session, User user) { }
	}
}
