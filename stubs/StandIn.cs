// Stand-in code shared by the four client stand-ins in this folder (Oracle, DB2 for i, OLE DB and
// SQL Server), none of which can be had on these machines. It is not any vendor's client: each
// stand-in connection opens a System.Data.SQLite connection on its own connection string, and each
// stand-in command runs its SQL there, so every result is computed by SQLite.
// SQLite has no stored procedures, so a stand-in keeps each one as a row of the table
// PROCEDURES (NAME, BODY) in the same database, made by the caller with ordinary SQL: BODY is one SQL
// statement that names its parameters as ":NAME".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;

namespace Stubs
{
	/// <summary>
	/// A connection that opens a SQLite connection on the same connection string.
	/// </summary>
	public abstract class StandInConnection : DbConnection
	{
		/// <summary>
		/// The SQLite connection every command of this connection runs on
		/// </summary>
		internal readonly SQLiteConnection _sqliteConnection = new SQLiteConnection();

		public override string ConnectionString
		{
			get { return _sqliteConnection.ConnectionString; }
			set { _sqliteConnection.ConnectionString = value; }
		}

		public override string Database => _sqliteConnection.Database;

		public override string DataSource => _sqliteConnection.DataSource;

		public override string ServerVersion => _sqliteConnection.ServerVersion;

		public override ConnectionState State => _sqliteConnection.State;

		public override void ChangeDatabase(string argDatabaseName) => _sqliteConnection.ChangeDatabase(argDatabaseName);

		/// <summary>
		/// Opens the SQLite connection in write-ahead-log mode, so that, as on a database server,
		/// another connection (the database log's) can write while this one has a reader open.
		/// </summary>
		public override void Open()
		{
			_sqliteConnection.Open();
			using (SQLiteCommand command = _sqliteConnection.CreateCommand())
			{
				command.CommandText = "PRAGMA journal_mode = WAL";
				command.ExecuteNonQuery();
			}
		}

		public override void Close() => _sqliteConnection.Close();

		protected override DbTransaction BeginDbTransaction(IsolationLevel argIsolationLevel) => _sqliteConnection.BeginTransaction();
	}

	/// <summary>
	/// A command that runs its text on the SQLite connection of its stand-in connection.
	/// </summary>
	public abstract class StandInCommand : DbCommand
	{
		private readonly StandInParameterCollection _parameters = new StandInParameterCollection();

		public override string CommandText { get; set; } = string.Empty;

		public override int CommandTimeout { get; set; } = 30;

		public override CommandType CommandType { get; set; } = CommandType.Text;

		public override bool DesignTimeVisible { get; set; }

		public override UpdateRowSource UpdatedRowSource { get; set; } = UpdateRowSource.Both;

		protected override DbConnection DbConnection { get; set; }

		protected override DbParameterCollection DbParameterCollection => _parameters;

		protected override DbTransaction DbTransaction { get; set; }

		public override void Cancel()
		{
		}

		/// <summary>
		/// SQLite prepares each statement when it runs it.
		/// </summary>
		public override void Prepare()
		{
		}

		/// <summary>
		/// The name SQLite binds a parameter by: ":0" or a name given without its colon is bound as
		/// ":name"; a stand-in whose client binds otherwise overrides this.
		/// </summary>
		protected virtual string GetBindName(string argParameterName)
		{
			return argParameterName.StartsWith(":") ? argParameterName : ":" + argParameterName;
		}

		/// <summary>
		/// The SQL that SQLite runs for this command's text; a stand-in whose client speaks another
		/// dialect overrides this.
		/// </summary>
		protected virtual string GetSQLiteText(string argCommandText)
		{
			return argCommandText;
		}

		/// <summary>
		/// Builds the SQLite command for this command's text, transaction and parameters; for a
		/// stored procedure, its BODY with the Input and InputOutput parameters bound by name.
		/// </summary>
		private SQLiteCommand CreateSQLiteCommand()
		{
			SQLiteCommand command = ((StandInConnection)Connection)._sqliteConnection.CreateCommand();
			command.CommandTimeout = CommandTimeout;
			command.Transaction = (SQLiteTransaction)Transaction;
			bool isProcedure = CommandType == CommandType.StoredProcedure;
			command.CommandText = isProcedure ? GetProcedureBody(command) : GetSQLiteText(CommandText);
			foreach (DbParameter parameter in _parameters)
			{
				if (!isProcedure)
				{
					command.Parameters.Add(new SQLiteParameter(GetBindName(parameter.ParameterName), parameter.Value ?? DBNull.Value));
				}
				else if (parameter.Direction == ParameterDirection.Input || parameter.Direction == ParameterDirection.InputOutput)
				{
					command.Parameters.Add(new SQLiteParameter(":" + parameter.ParameterName.TrimStart('@'), parameter.Value ?? DBNull.Value));
				}
			}
			return command;
		}

		/// <summary>
		/// Looks up the BODY of the stored procedure named by CommandText.
		/// </summary>
		private string GetProcedureBody(SQLiteCommand argCommand)
		{
			argCommand.CommandText = "SELECT BODY FROM PROCEDURES WHERE NAME = :NAME";
			argCommand.Parameters.Add(new SQLiteParameter(":NAME", CommandText));
			object body = argCommand.ExecuteScalar();
			argCommand.Parameters.Clear();
			if (body == null)
			{
				throw new DataException("Stored procedure " + CommandText + " is not found in PROCEDURES.");
			}
			return (string)body;
		}

		/// <summary>
		/// Runs a stored procedure into argTable and copies the first row's columns into the
		/// Output, InputOutput and ReturnValue parameters of the same name.
		/// </summary>
		/// <returns>The rows the BODY changed</returns>
		private int ExecuteProcedure(DataTable argTable)
		{
			int rows;
			using (SQLiteCommand command = CreateSQLiteCommand())
			using (SQLiteDataReader reader = command.ExecuteReader())
			{
				argTable.Load(reader);
				rows = reader.RecordsAffected;
			}
			foreach (DbParameter parameter in _parameters)
			{
				string column = parameter.ParameterName.TrimStart('@');
				if (parameter.Direction != ParameterDirection.Input && argTable.Rows.Count > 0 && argTable.Columns.Contains(column))
				{
					parameter.Value = argTable.Rows[0][column];
				}
			}
			return rows;
		}

		public override int ExecuteNonQuery()
		{
			if (CommandType == CommandType.StoredProcedure)
			{
				return ExecuteProcedure(new DataTable());
			}
			using (SQLiteCommand command = CreateSQLiteCommand())
			{
				return command.ExecuteNonQuery();
			}
		}

		public override object ExecuteScalar()
		{
			using (SQLiteCommand command = CreateSQLiteCommand())
			{
				return command.ExecuteScalar();
			}
		}

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior argBehavior)
		{
			if (CommandType == CommandType.StoredProcedure)
			{
				DataTable table = new DataTable();
				ExecuteProcedure(table);
				return table.CreateDataReader();
			}
			return CreateSQLiteCommand().ExecuteReader(argBehavior);
		}
	}

	/// <summary>
	/// A parameter of a stand-in command; the subclasses add the client's own type property.
	/// </summary>
	public abstract class StandInParameter : DbParameter
	{
		protected StandInParameter()
		{
		}

		protected StandInParameter(string argParameterName, int argSize, ParameterDirection argDirection, bool argIsNullable,
			string argSourceColumn, DataRowVersion argSourceVersion, object argValue)
		{
			ParameterName = argParameterName;
			Size = argSize;
			Direction = argDirection;
			IsNullable = argIsNullable;
			SourceColumn = argSourceColumn;
			SourceVersion = argSourceVersion;
			Value = argValue;
		}

		public override DbType DbType { get; set; } = DbType.Object;

		public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;

		public override bool IsNullable { get; set; }

		public override string ParameterName { get; set; } = string.Empty;

		public override int Size { get; set; }

		public override string SourceColumn { get; set; } = string.Empty;

		public override bool SourceColumnNullMapping { get; set; }

		public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;

		public override object Value { get; set; }

		public override void ResetDbType()
		{
			DbType = DbType.Object;
		}
	}

	/// <summary>
	/// The parameters of a stand-in command, found by position or by name as added.
	/// </summary>
	public sealed class StandInParameterCollection : DbParameterCollection
	{
		private readonly List<DbParameter> _items = new List<DbParameter>();

		public override int Count => _items.Count;

		public override object SyncRoot => _items;

		public override int Add(object argValue)
		{
			_items.Add((DbParameter)argValue);
			return _items.Count - 1;
		}

		public override void AddRange(Array argValues)
		{
			foreach (object value in argValues)
			{
				Add(value);
			}
		}

		public override void Clear() => _items.Clear();

		public override bool Contains(object argValue) => _items.Contains((DbParameter)argValue);

		public override bool Contains(string argParameterName) => IndexOf(argParameterName) >= 0;

		public override void CopyTo(Array argArray, int argIndex) => ((ICollection)_items).CopyTo(argArray, argIndex);

		public override IEnumerator GetEnumerator() => _items.GetEnumerator();

		public override int IndexOf(object argValue) => _items.IndexOf((DbParameter)argValue);

		public override int IndexOf(string argParameterName) => _items.FindIndex(parameter => parameter.ParameterName == argParameterName);

		public override void Insert(int argIndex, object argValue) => _items.Insert(argIndex, (DbParameter)argValue);

		public override void Remove(object argValue) => _items.Remove((DbParameter)argValue);

		public override void RemoveAt(int argIndex) => _items.RemoveAt(argIndex);

		public override void RemoveAt(string argParameterName) => RemoveAt(IndexOf(argParameterName));

		protected override DbParameter GetParameter(int argIndex) => _items[argIndex];

		protected override DbParameter GetParameter(string argParameterName) => _items[IndexOf(argParameterName)];

		protected override void SetParameter(int argIndex, DbParameter argValue) => _items[argIndex] = argValue;

		protected override void SetParameter(string argParameterName, DbParameter argValue) => _items[IndexOf(argParameterName)] = argValue;
	}

	/// <summary>
	/// A data adapter whose select and insert commands are the client's own command type.
	/// </summary>
	public abstract class StandInDataAdapter<TCommand> : DbDataAdapter where TCommand : DbCommand
	{
		public new TCommand SelectCommand
		{
			get { return (TCommand)base.SelectCommand; }
			set { base.SelectCommand = value; }
		}

		public new TCommand InsertCommand
		{
			get { return (TCommand)base.InsertCommand; }
			set { base.InsertCommand = value; }
		}
	}
}
