using System;
using System.Collections.Generic;

using BrariVan.Core.BOM.Administration;

namespace BrariVan.Core.BOM.Training
{
	/// <summary>
	/// The fields of a course, that an enrollment copies from its training course.
	/// </summary>
	public abstract class Course : BusinessObject
	{
		public string Name { get; set; }
		public string Description { get; set; }
		public string InstructorName { get; set; }
		public string Location { get; set; }
		public decimal Cost { get; set; }
		public DateTime CourseStartDate { get; set; }
		public string Type { get; set; }
	}

	/// <summary>
	/// A training course.
	/// </summary>
	public class TrainingCourse : Course
	{
	}

	/// <summary>
	/// A user's enrollment in a training course.
	/// </summary>
	public class CourseEnrollment : Course
	{
		public User User { get; set; }
		public string Department { get; set; }
		public int DepartmentNumber { get; set; }
	}

	public class TrainingCourseInfo : BusinessObjectInfo
	{
	}

	public class CourseEnrollmentInfo : BusinessObjectInfo
	{
	}

	public class TrainingCourseCollection : List<TrainingCourse>
	{
	}

	public class TrainingCourseInfoCollection : List<TrainingCourseInfo>
	{
	}

	public class CourseEnrollmentCollection : List<CourseEnrollment>
	{
	}

	public class CourseEnrollmentInfoCollection : List<CourseEnrollmentInfo>
	{
	}
}
