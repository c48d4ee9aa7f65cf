/*
 * Runs the Training component end to end on a SQLite file. It opens one DBSession, applies the
 * Training.sql script, then passes that session to every TrainingLocal call. The component is
 * initialised with credentials before any operation. Courses are persisted before they are listed,
 * searched and enrolled in, and the second course is deleted last, so the final listing shows what
 * the delete removed. The component is disposed while the session is still open.
 */
using System;
using System.IO;

using BrariVan.Business.Training;
using BrariVan.Business.Training.BasicTrainingImpl;
using BrariVan.Core.BOM.Administration;
using BrariVan.Core.BOM.Training;
using BrariVan.Core.Credential;
using BrariVan.Core.DataAccess;
using Microsoft.Data.Sqlite;

namespace TrainingExample
{
	/// <summary>
	/// Uses the Training component as a caller does, on the SQLite database file given as first argument (default training.db).
	/// </summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			string databaseFile = args.Length > 0 ? args[0] : "training.db";

			// One connection serves the whole run: every call below takes this session, and the
			// using block closes it at the end.
			using (DBSession session = new DBSession("Data Source=" + databaseFile))
			{
				using (SqliteCommand schema = session.CreateCommand(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Training.sql"))))
				{
					schema.ExecuteNonQuery();
				}

				TrainingLocal training = new TrainingLocal();
				// Training's docs say persisting needs ModifyTraining and deleting needs
				// DeleteTraining, so these admin credentials grant both.
				training.OnInit(new SecurityCredentials("admin", TrainingSecurableOperations.ModifyTraining, TrainingSecurableOperations.DeleteTraining));

				TrainingCourse first = new TrainingCourse { Name = "C# Basics", Description = "The language from the start", InstructorName = "Ann Lee", Location = "Room 1", Cost = 450m, CourseStartDate = new DateTime(2027, 2, 1), Type = "Classroom" };
				TrainingCourse second = new TrainingCourse { Name = "SQL for Analysts", Description = "Queries and reports", InstructorName = "Bob Ray", Location = "Online", Cost = 300m, CourseStartDate = new DateTime(2027, 3, 1), Type = "Online" };
				training.PersistTrainingCourse(session, first);
				training.PersistTrainingCourse(session, second);
				// Both courses start with Id 0, and persisting a new course gives it its stored
				// Id, which is what is printed here.
				Console.WriteLine("Persisted courses " + first.Id + " and " + second.Id);

				Console.WriteLine("All courses:");
				foreach (TrainingCourse course in training.GetAllTrainingCourses(session))
				{
					Console.WriteLine("  " + course.Id + " " + course.Name + ", " + course.Location + ", " + course.Cost + ", starts " + course.CourseStartDate.ToString("yyyy-MM-dd"));
				}
				Console.WriteLine("All course infos:");
				foreach (TrainingCourseInfo info in training.GetAllTrainingCourseInfos(session))
				{
					Console.WriteLine("  " + info.Id + " " + info.Name);
				}
				Console.WriteLine("Courses named like 'C#%':");
				// This is a SQL LIKE pattern in which % matches any text, so of the two courses
				// only "C# Basics" is expected to match.
				foreach (TrainingCourse course in training.FindTrainingCoursesByName(session, "C#%"))
				{
					Console.WriteLine("  " + course.Id + " " + course.Name);
				}

				User user = new User { UserName = "jdoe", Department = "Sales", DepartmentNumber = 42 };
				CourseEnrollment enrollment = training.CreateCourseEnrollment(session, first, user);
				Console.WriteLine("Enrolled " + user.UserName + " in " + enrollment.Name + " as enrollment " + enrollment.Id);
				Console.WriteLine("Enrollments of " + user.UserName + ":");
				foreach (CourseEnrollment found in training.FindCourseEnrollments(session, user))
				{
					// The department and its number are stored from the user when the enrollment
					// is created, so this line is expected to print Sales (42).
					Console.WriteLine("  " + found.Id + " " + found.Name + ", " + found.Department + " (" + found.DepartmentNumber + ")");
				}

				training.DeleteTrainingCourse(session, second);
				Console.WriteLine("Deleted course " + second.Id + "; courses left:");
				foreach (TrainingCourse course in training.GetAllTrainingCourses(session))
				{
					Console.WriteLine("  " + course.Id + " " + course.Name);
				}

				training.Dispose();
			}
		}
	}
}
