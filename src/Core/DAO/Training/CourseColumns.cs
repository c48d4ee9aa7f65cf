using System.Linq;

using BrariVan.Core.BOM.Training;
using Microsoft.Data.Sqlite;

namespace BrariVan.Core.DAO.Training
{
	/// <summary>
	/// The columns of a course's fields, first in both training tables.
	/// </summary>
	internal static class CourseColumns
	{
		public static readonly string[] Names = { "Name", "Description", "InstructorName", "Location", "Cost", "CourseStartDate", "Type" };

		/// <summary>
		/// The course's values followed by the others, in the order of the columns.
		/// </summary>
		public static object[] GetValues(Course o, params object[] others)
		{
			return new object[] { o.Name, o.Description, o.InstructorName, o.Location, o.Cost, o.CourseStartDate, o.Type }.Concat(others).ToArray();
		}

		/// <summary>
		/// Fills the course's fields from the columns 1 to 7 of the row.
		/// </summary>
		public static void SetValues(Course o, SqliteDataReader reader)
		{
			o.Name = reader.GetString(1);
			o.Description = reader[2] as string;
			o.InstructorName = reader[3] as string;
			o.Location = reader[4] as string;
			o.Cost = reader.GetDecimal(5);
			o.CourseStartDate = reader.GetDateTime(6);
			o.Type = reader[7] as string;
		}
	}
}
