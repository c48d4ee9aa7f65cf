using System.Linq;

using BrariVan.Core.BOM.Training;
using BrariVan.Core.DataAccess;
using Microsoft.Data.Sqlite;

namespace BrariVan.Core.DAO.Training
{
	/// <summary>
	/// The training courses of the TrainingCourse table.
	/// </summary>
	public sealed class TrainingCourseDAO : BaseDAO<TrainingCourse, TrainingCourseCollection, TrainingCourseInfo, TrainingCourseInfoCollection>
	{
		private static readonly TrainingCourseDAO _instance = new TrainingCourseDAO();

		private TrainingCourseDAO()
			: base("TrainingCourse", CourseColumns.Names)
		{
		}

		public static TrainingCourseDAO Instance()
		{
			return _instance;
		}

		/// <summary>
		/// The info of the course of that Id, or null.
		/// </summary>
		public TrainingCourseInfo RetrieveInfo(DBSession session, object id)
		{
			return FindInfos(session, "Id = $p0", id).FirstOrDefault();
		}

		/// <summary>
		/// The courses whose name is LIKE the pattern.
		/// </summary>
		public TrainingCourseCollection GetAllByName(DBSession session, string name)
		{
			return Find(session, "Name LIKE $p0", name);
		}

		protected override object[] GetValues(TrainingCourse o)
		{
			return CourseColumns.GetValues(o);
		}

		protected override void SetValues(TrainingCourse o, SqliteDataReader reader)
		{
			CourseColumns.SetValues(o, reader);
		}
	}
}
