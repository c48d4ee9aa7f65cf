using System;

using Microsoft.Data.Sqlite;

namespace BrariVan.Core.DataAccess
{
	/// <summary>
	/// A session on one open SQLite connection, made and disposed by the caller.
	/// </summary>
	public sealed class DBSession : IDisposable
	{
		private readonly SqliteConnection _connection;

		public DBSession(string connectionString)
		{
			_connection = new SqliteConnection(connectionString);
			_connection.Open();
		}

		/// <summary>
		/// A command of the SQL on this session's connection, whose values are bound to $p0, $p1, ... in their order.
		/// </summary>
		public SqliteCommand CreateCommand(string sql, params object[] values)
		{
			SqliteCommand command = _connection.CreateCommand();
			command.CommandText = sql;
			for (int i = 0; i < values.Length; i++)
			{
				command.Parameters.AddWithValue("$p" + i, values[i] ?? DBNull.Value);
			}
			return command;
		}

		public void Dispose()
		{
			_connection.Dispose();
		}
	}
}
