-- Schema of the Training component's SQLite database: run once by whoever opens a new database.
CREATE TABLE IF NOT EXISTS TrainingCourse (
	Id INTEGER PRIMARY KEY AUTOINCREMENT,
	Name TEXT NOT NULL,
	Description TEXT,
	InstructorName TEXT,
	Location TEXT,
	Cost NUMERIC NOT NULL,
	CourseStartDate TEXT NOT NULL,
	Type TEXT
);

CREATE TABLE IF NOT EXISTS CourseEnrollment (
	Id INTEGER PRIMARY KEY AUTOINCREMENT,
	Name TEXT NOT NULL,
	Description TEXT,
	InstructorName TEXT,
	Location TEXT,
	Cost NUMERIC NOT NULL,
	CourseStartDate TEXT NOT NULL,
	Type TEXT,
	UserName TEXT NOT NULL,
	Department TEXT,
	DepartmentNumber INTEGER NOT NULL
);
