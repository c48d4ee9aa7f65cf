/*
 * Drives TrainingLocal through each of its jobs on a SQLite database in memory, and checks what
 * the granted securable operations allow. xUnit builds a new instance of the class for each test,
 * so each test opens its own connection, and each connection gets its own empty database. The
 * constructor runs Training.sql, read from the test output directory, on that database. Dispose
 * closes the connection, which discards the database. The helpers Start, NewCourse and StoreCourse
 * build components, courses and stored courses for the tests. The last test checks when the
 * observer is told of a call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using BrariVan.Business.Training;
using BrariVan.Business.Training.BasicTrainingImpl;
using BrariVan.Core.BOM.Administration;
using BrariVan.Core.BOM.Training;
using BrariVan.Core.Credential;
using BrariVan.Core.DataAccess;
using Microsoft.Data.Sqlite;
using Xunit;

namespace BrariVan.Training.Tests
{
	/// <summary>
	/// Each job of the component, called as a caller does: new TrainingLocal(), OnInit(credentials), on a new SQLite database.
	/// </summary>
	public sealed class TrainingLocalTests : IDisposable
	{
		/// <summary>
		/// The database lives only as long as this connection, so the session must stay open for
		/// the whole test.
		/// </summary>
		private readonly DBSession _session = new DBSession("Data Source=:memory:");
		private readonly User _user = new User { UserName = "jdoe", Department = "Sales", DepartmentNumber = 42 };

		public TrainingLocalTests()
		{
			// The script is run as one command on the session's connection before any test body.
			using (SqliteCommand command = _session.CreateCommand(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Training.sql"))))
			{
				command.ExecuteNonQuery();
			}
		}

		public void Dispose()
		{
			_session.Dispose();
		}

		/// <summary>
		/// Each component gets the credentials of "tester" with only the listed operations; with no
		/// arguments, it is granted none.
		/// </summary>
		private static TrainingLocal Start(params string[] grantedOperations)
		{
			TrainingLocal training = new TrainingLocal();
			training.OnInit(new SecurityCredentials("tester", grantedOperations));
			return training;
		}

		private static TrainingCourse NewCourse(string name)
		{
			return new TrainingCourse { Name = name, Description = "About " + name, InstructorName = "Ann", Location = "Room 1", Cost = 120.50m, CourseStartDate = new DateTime(2027, 1, 15, 9, 30, 0), Type = "Classroom" };
		}

		/// <summary>
		/// The component that stored the course is disposed here, but the course object keeps the
		/// Id it was given.
		/// </summary>
		private TrainingCourse StoreCourse(string name)
		{
			TrainingCourse course = NewCourse(name);
			using (TrainingLocal training = Start(TrainingSecurableOperations.ModifyTraining))
			{
				training.PersistTrainingCourse(_session, course);
			}
			return course;
		}

		[Fact]
		public void StartsFromTheShippedConfigurationAndRunsItsLifeCycle()
		{
			// No operation is granted, so the life cycle calls and GetInstanceInformation need
			// none.
			TrainingLocal training = Start();
			training.OnRegister();
			training.OnReinit(null);

			var information = training.GetInstanceInformation();
			Assert.Equal("Training", information.ComponentName);
			Assert.Equal("BrariVan.Business.Training.BasicTrainingImpl.BasicTrainingImpl", information.ImplementationClass);
			Assert.Equal("Local", information.InstanceType);
			// The expected version is the one SystemUtility.GetAssemblyVersionAsString would give
			// for a TrainingLocal.
			Assert.Equal(typeof(TrainingLocal).Assembly.GetName().Version.ToString(), information.AssemblyVersion);

			training.Dispose();
			// After Dispose, a call fails with a TrainingException rather than reading from the
			// database.
			Assert.Throws<TrainingException>(() => training.GetAllTrainingCourses(_session));
		}

		[Fact]
		public void PersistsACourseOnlyWhenModifyTrainingIsGranted()
		{
			TrainingCourse course = StoreCourse("C# Basics");
			Assert.True(course.Id > 0);

			course.Name = "C# Fundamentals";
			// The course now has a nonzero Id, so this persist updates its row: Single still finds
			// one course, under its new name.
			using (TrainingLocal training = Start(TrainingSecurableOperations.ModifyTraining))
			{
				training.PersistTrainingCourse(_session, course);
				Assert.Equal("C# Fundamentals", Assert.Single(training.GetAllTrainingCourses(_session)).Name);
			}

			using (TrainingLocal training = Start(TrainingSecurableOperations.DeleteTraining))
			{
				// DeleteTraining does not cover persisting; the refusal comes as a
				// TrainingException around an UnauthorizedAccessException, and no row is added.
				TrainingException refused = Assert.Throws<TrainingException>(() => training.PersistTrainingCourse(_session, NewCourse("Refused")));
				Assert.IsType<UnauthorizedAccessException>(refused.InnerException);
				Assert.Single(training.GetAllTrainingCourses(_session));
			}
		}

		[Fact]
		public void DeletesACourseOnlyWhenDeleteTrainingIsGranted()
		{
			TrainingCourse course = StoreCourse("SQL");

			using (TrainingLocal training = Start(TrainingSecurableOperations.ModifyTraining))
			{
				// ModifyTraining does not cover deleting, and the refused delete leaves the course
				// readable.
				TrainingException refused = Assert.Throws<TrainingException>(() => training.DeleteTrainingCourse(_session, course));
				Assert.IsType<UnauthorizedAccessException>(refused.InnerException);
				Assert.NotNull(training.GetTrainingCourse(_session, course.Id));
			}

			using (TrainingLocal training = Start(TrainingSecurableOperations.DeleteTraining))
			{
				training.DeleteTrainingCourse(_session, course);
				Assert.Null(training.GetTrainingCourse(_session, course.Id));
			}
		}

		[Fact]
		public void ReadsCourses()
		{
			TrainingCourse first = StoreCourse("First");
			TrainingCourse second = StoreCourse("Second");

			using (TrainingLocal training = Start())
			{
				TrainingCourse read = training.GetTrainingCourse(_session, first.Id);
				Assert.Equal(new object[] { first.Name, first.Description, first.InstructorName, first.Location, first.Cost, first.CourseStartDate, first.Type },
					new object[] { read.Name, read.Description, read.InstructorName, read.Location, read.Cost, read.CourseStartDate, read.Type });
				Assert.Equal("Second", training.GetTrainingCourseInfo(_session, second.Id).Name);
				// Courses come back in the order they were stored.
				Assert.Equal(new[] { first.Id, second.Id }, training.GetAllTrainingCourses(_session).Select(c => c.Id));

				// Index 1 is the second stored course, and Convert turns its info back into that
				// course.
				TrainingCourseInfo info = training.GetAllTrainingCourseInfos(_session)[1];
				Assert.Equal("Second", info.Name);
				Assert.Equal(second.Id, training.Convert(_session, info).Id);
			}
		}

		[Fact]
		public void FindsCoursesByNamePattern()
		{
			StoreCourse("C# Basics");
			StoreCourse("C# Advanced");
			StoreCourse("SQL");

			using (TrainingLocal training = Start())
			{
				// A pattern without % only matches the whole name, so "SQL" finds one course.
				Assert.Equal("SQL", Assert.Single(training.FindTrainingCoursesByName(_session, "SQL")).Name);
				// "C#%" matches both C# names, which come back in the order they were stored.
				Assert.Equal(new[] { "C# Basics", "C# Advanced" }, training.FindTrainingCoursesByName(_session, "C#%").Select(c => c.Name));
				Assert.Empty(training.FindTrainingCoursesByName(_session, "Cobol"));
			}
		}

		[Fact]
		public void EnrollsAUserInACourse()
		{
			TrainingCourse course = StoreCourse("C# Basics");

			// Enrolling needs no granted operation.
			using (TrainingLocal training = Start())
			{
				CourseEnrollment enrollment = training.CreateCourseEnrollment(_session, course, _user);

				CourseEnrollment stored = training.GetCourseEnrollment(_session, enrollment.Id);
				// The enrollment holds a copy of the course's seven fields, plus the user, his
				// department and its number.
				Assert.Equal(new object[] { course.Name, course.Description, course.InstructorName, course.Location, course.Cost, course.CourseStartDate, course.Type, "jdoe", "Sales", 42 },
					new object[] { stored.Name, stored.Description, stored.InstructorName, stored.Location, stored.Cost, stored.CourseStartDate, stored.Type, stored.User.UserName, stored.Department, stored.DepartmentNumber });

				// Null arguments are wrapped in a TrainingException whose inner
				// ArgumentNullException names the parameter; neither failed call stores an
				// enrollment, so one remains.
				Assert.Equal("user", Assert.IsType<ArgumentNullException>(Assert.Throws<TrainingException>(() => training.CreateCourseEnrollment(_session, course, null)).InnerException).ParamName);
				Assert.Equal("trainingCourse", Assert.IsType<ArgumentNullException>(Assert.Throws<TrainingException>(() => training.CreateCourseEnrollment(_session, null, _user)).InnerException).ParamName);
				Assert.Single(training.GetAllCourseEnrollments(_session));
			}
		}

		[Fact]
		public void UpdatesDeletesAndReadsEnrollments()
		{
			TrainingCourse course = StoreCourse("C# Basics");

			using (TrainingLocal training = Start())
			{
				CourseEnrollment first = training.CreateCourseEnrollment(_session, course, _user);
				// The same user may be enrolled twice in one course; each enrollment is its own
				// row with its own Id.
				CourseEnrollment second = training.CreateCourseEnrollment(_session, course, _user);

				first.Location = "Room 2";
				training.PersistCourseEnrollment(_session, first);
				Assert.Equal("Room 2", training.GetCourseEnrollment(_session, first.Id).Location);

				// Index 1 is the second enrollment.
				CourseEnrollmentInfo info = training.GetAllCourseEnrollmentInfos(_session)[1];
				Assert.Equal(second.Id, training.Convert(_session, info).Id);

				training.DeleteCourseEnrollment(_session, first);
				Assert.Equal(second.Id, Assert.Single(training.GetAllCourseEnrollments(_session)).Id);
				Assert.Null(training.GetCourseEnrollment(_session, first.Id));
			}
		}

		[Fact]
		public void FindsOnlyTheUsersEnrollments()
		{
			TrainingCourse course = StoreCourse("C# Basics");

			using (TrainingLocal training = Start())
			{
				training.CreateCourseEnrollment(_session, course, _user);
				// A second user's enrollment in the same course shows that the search filters by
				// user.
				training.CreateCourseEnrollment(_session, course, new User { UserName = "asmith", Department = "IT", DepartmentNumber = 7 });

				Assert.Equal("jdoe", Assert.Single(training.FindCourseEnrollments(_session, _user)).User.UserName);
			}
		}

		/// <summary>
		/// Overrides only the two hooks of persisting a course, and records the course's Id at
		/// each.
		/// </summary>
		private sealed class RecordingObserver : AbstractTrainingObserver
		{
			public readonly List<string> Calls = new List<string>();

			public override void PrePersistTrainingCourse(DBSession session, TrainingCourse o) { Calls.Add("Pre " + o.Id); }
			public override void PostPersistTrainingCourse(DBSession session, TrainingCourse o) { Calls.Add("Post " + o.Id); }
		}

		[Fact]
		public void ObserverIsToldBeforeAndAfterEachCall()
		{
			RecordingObserver observer = new RecordingObserver();

			using (TrainingLocal training = Start(TrainingSecurableOperations.ModifyTraining))
			{
				training.Observer = observer;
				training.PersistTrainingCourse(_session, NewCourse("Observed"));
			}
			// Before the call, the course is not stored yet, so its Id is 0. After the call it is
			// 1, the first row of the fresh table.
			Assert.Equal(new[] { "Pre 0", "Post 1" }, observer.Calls);

			using (TrainingLocal training = Start())
			{
				training.Observer = observer;
				Assert.Throws<TrainingException>(() => training.PersistTrainingCourse(_session, NewCourse("Refused")));
			}
			// When the persist is refused, the observer is told before the call but not after it.
			Assert.Equal(new[] { "Pre 0", "Post 1", "Pre 0" }, observer.Calls);
		}
	}
}
