using System.Collections.Generic;
using System.Linq;

using BrariVan.Core.BOM;
using BrariVan.Core.DataAccess;
using Microsoft.Data.Sqlite;

namespace BrariVan.Core.DAO
{
	/// <summary>
	/// What the DAOs share: the objects of one table, whose Id column is the object's Id and whose Name column
	/// gives its info; the other columns are read and written in the order the DAO names them.
	/// </summary>
	public abstract class BaseDAO<T, TCollection, TInfo, TInfoCollection>
		where T : BusinessObject, new()
		where TCollection : List<T>, new()
		where TInfo : BusinessObjectInfo, new()
		where TInfoCollection : List<TInfo>, new()
	{
		private readonly string _table;
		private readonly string[] _columns;

		protected BaseDAO(string table, string[] columns)
		{
			_table = table;
			_columns = columns;
		}

		/// <summary>
		/// The object's values, in the order of the columns.
		/// </summary>
		protected abstract object[] GetValues(T o);

		/// <summary>
		/// Fills the object from a row: the Id at 0, then the columns in their order from 1.
		/// </summary>
		protected abstract void SetValues(T o, SqliteDataReader reader);

		/// <summary>
		/// Inserts the object and gives it its Id.
		/// </summary>
		public void Create(DBSession session, T o)
		{
			string parameters = string.Join(", ", _columns.Select((column, i) => "$p" + i));
			using (SqliteCommand command = session.CreateCommand("INSERT INTO " + _table + " (" + string.Join(", ", _columns) + ") VALUES (" + parameters + "); SELECT last_insert_rowid();", GetValues(o)))
			{
				o.Id = (long)command.ExecuteScalar();
			}
		}

		/// <summary>
		/// Inserts the object when it is new, else updates it.
		/// </summary>
		public void Persist(DBSession session, T o)
		{
			if (o.Id == 0)
			{
				Create(session, o);
				return;
			}
			string assignments = string.Join(", ", _columns.Select((column, i) => column + " = $p" + i));
			Execute(session, "UPDATE " + _table + " SET " + assignments + " WHERE Id = $p" + _columns.Length, GetValues(o).Append(o.Id).ToArray());
		}

		public void Delete(DBSession session, T o)
		{
			Execute(session, "DELETE FROM " + _table + " WHERE Id = $p0", o.Id);
		}

		/// <summary>
		/// The object of that Id, or null.
		/// </summary>
		public T Retrieve(DBSession session, object id)
		{
			return Find(session, "Id = $p0", id).FirstOrDefault();
		}

		public TCollection GetAll(DBSession session)
		{
			return Find(session, "1 = 1");
		}

		public TInfoCollection GetAllInfos(DBSession session)
		{
			return FindInfos(session, "1 = 1");
		}

		/// <summary>
		/// The full object of an info.
		/// </summary>
		public T Convert(DBSession session, TInfo info)
		{
			return Retrieve(session, info.Id);
		}

		/// <summary>
		/// The objects that meet the SQL condition, by Id.
		/// </summary>
		protected TCollection Find(DBSession session, string condition, params object[] values)
		{
			TCollection found = new TCollection();
			using (SqliteCommand command = session.CreateCommand("SELECT Id, " + string.Join(", ", _columns) + " FROM " + _table + " WHERE " + condition + " ORDER BY Id", values))
			using (SqliteDataReader reader = command.ExecuteReader())
			{
				while (reader.Read())
				{
					T o = new T();
					o.Id = reader.GetInt64(0);
					SetValues(o, reader);
					found.Add(o);
				}
			}
			return found;
		}

		/// <summary>
		/// The infos of the objects that meet the SQL condition, by Id.
		/// </summary>
		protected TInfoCollection FindInfos(DBSession session, string condition, params object[] values)
		{
			TInfoCollection found = new TInfoCollection();
			using (SqliteCommand command = session.CreateCommand("SELECT Id, Name FROM " + _table + " WHERE " + condition + " ORDER BY Id", values))
			using (SqliteDataReader reader = command.ExecuteReader())
			{
				while (reader.Read())
				{
					found.Add(new TInfo { Id = reader.GetInt64(0), Name = reader.GetString(1) });
				}
			}
			return found;
		}

		private static void Execute(DBSession session, string sql, params object[] values)
		{
			using (SqliteCommand command = session.CreateCommand(sql, values))
			{
				command.ExecuteNonQuery();
			}
		}
	}
}
