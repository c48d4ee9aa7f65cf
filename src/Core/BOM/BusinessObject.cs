namespace BrariVan.Core.BOM
{
	/// <summary>
	/// Base of the business objects: the Id the database gives, 0 until the object is stored.
	/// </summary>
	public abstract class BusinessObject
	{
		public long Id { get; set; }
	}

	/// <summary>
	/// Base of the business objects' infos: the Id and the name of the object.
	/// </summary>
	public abstract class BusinessObjectInfo : BusinessObject
	{
		public string Name { get; set; }
	}
}
