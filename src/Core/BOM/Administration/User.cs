namespace BrariVan.Core.BOM.Administration
{
	/// <summary>
	/// A user of the application, in his department.
	/// </summary>
	public class User
	{
		public string UserName { get; set; }
		public string Department { get; set; }
		public int DepartmentNumber { get; set; }
	}
}
