/*
 * Maps enrollments to the CourseEnrollment table through one shared instance. The course columns
 * come first, then UserName, Department and DepartmentNumber, so a read row holds Id at 0, the
 * course fields at 1 to 7 and the user columns at 8 to 10.
 */
using System.Linq;

using BrariVan.Core.BOM.Administration;
using BrariVan.Core.BOM.Training;
using BrariVan.Core.DataAccess;
using Microsoft.Data.Sqlite;

namespace BrariVan.Core.DAO.Training
{
	/// <summary>
	/// The users' enrollments of the CourseEnrollment table.
	/// </summary>
	public sealed class CourseEnrollmentDAO : BaseDAO<CourseEnrollment, CourseEnrollmentCollection, CourseEnrollmentInfo, CourseEnrollmentInfoCollection>
	{
		private static readonly CourseEnrollmentDAO _instance = new CourseEnrollmentDAO();

		private CourseEnrollmentDAO()
			: base("CourseEnrollment", CourseColumns.Names.Concat(new[] { "UserName", "Department", "DepartmentNumber" }).ToArray())
		{
		}

		public static CourseEnrollmentDAO Instance()
		{
			return _instance;
		}

		/// <summary>
		/// The enrollments of the user, by his user name.
		/// </summary>
		public CourseEnrollmentCollection FindForUser(DBSession session, User user)
		{
			// Matches on UserName alone; the User's department fields play no part.
			return Find(session, "UserName = $p0", user.UserName);
		}

		protected override object[] GetValues(CourseEnrollment o)
		{
			// o.User must not be null, since its UserName fills the UserName column.
			return CourseColumns.GetValues(o, o.User.UserName, o.Department, o.DepartmentNumber);
		}

		protected override void SetValues(CourseEnrollment o, SqliteDataReader reader)
		{
			CourseColumns.SetValues(o, reader);
			o.Department = reader[9] as string;
			o.DepartmentNumber = reader.GetInt32(10);
			// The User is rebuilt from the row, with its department taken from the enrollment's
			// own columns.
			o.User = new User { UserName = reader.GetString(8), Department = o.Department, DepartmentNumber = o.DepartmentNumber };
		}
	}
}
