using BrariVan.Core.BOM.Administration;
using BrariVan.Core.BOM.Training;
using BrariVan.Core.DataAccess;
using BrariVan.Framework.Component;

namespace BrariVan.Business.Training
{
	/// <summary>
	/// The Training business component: training courses, and users' enrollments in them.
	/// </summary>
	public abstract class Training : IFrameworkComponent, IComponentImpl
	{
		#region --- static members ---

		/// <summary>
		/// The category the component logs under.
		/// </summary>
		public const string ServiceLoggingCategory = "Training";

		private static readonly ComponentConfigurationManager _configurationManager = new ComponentConfigurationManager("Training");

		/// <summary>
		/// The component's configuration: its deployment spec.
		/// </summary>
		public static ComponentConfigurationManager ConfigurationManager
		{
			get { return _configurationManager; }
		}

		#endregion

		#region --- properties ---

		/// <summary>
		/// The observer told before and after each call, or null.
		/// </summary>
		public abstract AbstractTrainingObserver Observer { get; set; }

		public abstract string Host { get; set; }

		public abstract int Port { get; set; }

		#endregion

		#region --- training courses ---

		/// <summary>
		/// Stores the course: inserted, with its new Id, when new, else updated. Needs ModifyTraining.
		/// </summary>
		public abstract void PersistTrainingCourse(DBSession session, TrainingCourse o);

		/// <summary>
		/// Deletes the course. Needs DeleteTraining.
		/// </summary>
		public abstract void DeleteTrainingCourse(DBSession session, TrainingCourse o);

		/// <summary>
		/// The course of that Id, or null.
		/// </summary>
		public abstract TrainingCourse GetTrainingCourse(DBSession session, object id);

		/// <summary>
		/// The info of the course of that Id, or null.
		/// </summary>
		public abstract TrainingCourseInfo GetTrainingCourseInfo(DBSession session, object id);

		/// <summary>
		/// All the courses.
		/// </summary>
		public abstract TrainingCourseCollection GetAllTrainingCourses(DBSession session);

		/// <summary>
		/// The infos of all the courses.
		/// </summary>
		public abstract TrainingCourseInfoCollection GetAllTrainingCourseInfos(DBSession session);

		/// <summary>
		/// The course of the info.
		/// </summary>
		public abstract TrainingCourse Convert(DBSession session, TrainingCourseInfo info);

		/// <summary>
		/// The courses whose name is like the pattern (SQL LIKE: % stands for any text).
		/// </summary>
		public abstract TrainingCourseCollection FindTrainingCoursesByName(DBSession session, string name);

		#endregion

		#region --- course enrollments ---

		/// <summary>
		/// Enrolls the user in the course: the course's fields, the user and his department are stored in a new enrollment.
		/// </summary>
		public abstract CourseEnrollment CreateCourseEnrollment(DBSession session, TrainingCourse trainingCourse, User user);

		/// <summary>
		/// Stores the enrollment: inserted, with its new Id, when new, else updated.
		/// </summary>
		public abstract void PersistCourseEnrollment(DBSession session, CourseEnrollment o);

		/// <summary>
		/// Deletes the enrollment.
		/// </summary>
		public abstract void DeleteCourseEnrollment(DBSession session, CourseEnrollment o);

		/// <summary>
		/// The enrollment of that Id, or null.
		/// </summary>
		public abstract CourseEnrollment GetCourseEnrollment(DBSession session, object id);

		/// <summary>
		/// All the enrollments.
		/// </summary>
		public abstract CourseEnrollmentCollection GetAllCourseEnrollments(DBSession session);

		/// <summary>
		/// The infos of all the enrollments.
		/// </summary>
		public abstract CourseEnrollmentInfoCollection GetAllCourseEnrollmentInfos(DBSession session);

		/// <summary>
		/// The enrollment of the info.
		/// </summary>
		public abstract CourseEnrollment Convert(DBSession session, CourseEnrollmentInfo info);

		/// <summary>
		/// The user's enrollments.
		/// </summary>
		public abstract CourseEnrollmentCollection FindCourseEnrollments(DBSession session, User user);

		#endregion

		#region --- life cycle ---

		public abstract void OnInit(object initData);

		public abstract void OnReinit(object initData);

		public abstract void OnRegister();

		public abstract void OnDispose();

		public abstract void OnRelease();

		public abstract InstanceInformation GetInstanceInformation();

		public abstract void Dispose();

		#endregion
	}
}
