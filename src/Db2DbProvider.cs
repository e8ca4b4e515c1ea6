using System.Data;
using IBM.Data.DB2.iSeries;
using System;

namespace Priralor.Connection
{
	/// <summary>
	/// The DB2DbProvider class
	/// </summary>
	public class DB2DbProvider : IProvider
	{
		/// <summary>
		/// Create a new connection for the DB2 database
		/// </summary>
		/// <param name="argConnectionString">The connectionn string assigned to the connection</param>
		/// <returns>The Created connection object</returns>
		public IDbConnection CreateConnection(string argConnectionString)
		{
			// The connection is only created and configured here; opening it is left to the
			// caller.
			iDB2Connection conn;
			try
			{
				conn = new iDB2Connection();
				conn.ConnectionString = argConnectionString;
			}
			catch(Exception ex)
			{
				throw ex;
			}

			return conn;
		}//end CreateConnection()

		/// <summary>
		/// Create a new DB2 data adapter
		/// </summary>
		/// <param name="argCommand">The command which will be assigned to the data adpater</param>
		/// <returns>The new data adapter object</returns>
		public IDataAdapter CreateDataAdapter(IDbCommand argCommand)
		{
			// Defaults to a select adapter, so callers that only fill data sets need not pass a
			// type.
			return CreateDataAdapter(argCommand, AdapterCommandType.Select);
		}//end CreateDataAdapter()

		/// <summary>
		/// Create a new DB2 data adapter
		/// </summary>
		/// <param name="argCommand">The command which will be assigned to the data adpater</param>
		/// <param name="argType">The type of the command</param>
		/// <returns>The new data adapter object</returns>
		public IDataAdapter CreateDataAdapter(IDbCommand argCommand, AdapterCommandType argType)
		{
			// Only Select and Insert are assigned; any other type returns an adapter with no
			// command set.
			iDB2DataAdapter dataAdapter = new iDB2DataAdapter();
			if(argType == AdapterCommandType.Select)
			{
				// The cast requires a command created for DB2; a command from another provider
				// throws InvalidCastException here.
				dataAdapter.SelectCommand = (iDB2Command)argCommand;
			}
			else if(argType == AdapterCommandType.Insert)
			{
				dataAdapter.InsertCommand = (iDB2Command)argCommand;
			}
			return dataAdapter;
		}//end CreateDataAdapter()

		/// <summary>
		/// Create the DB2 prepared query object
		/// </summary>
		/// <param name="argDataAccess">The data access object which holds the current connection</param>
		/// <param name="argCommandText">The text of the query</param>
		/// <returns>The DB2 prepared query</returns>
		public PreparedQuery CreatePreparedQuery(IDataAccess argDataAccess, string argCommandText)
		{
			return new DB2PreparedQuery(argDataAccess, argCommandText);
		}//end CreatePreparedQuery()

		/// <summary>
		/// Create the DB2 stored procedure query object
		/// </summary>
		/// <param name="argDataAccess">The data access object which holds the current connection</param>
		/// <param name="argStoredProcedureId">The name of the stored procedure</param>
		/// <returns>The DB2 stored procedure query</returns>
		public StoredProcedureQuery CreateStoredProcedureQuery(IDataAccess argDataAccess, string argStoredProcedureId)
		{
			return new DB2StoredProcedureQuery(argDataAccess, argStoredProcedureId);
		}//end CreateStoredProcedureQuery()
	}//end class
}//end namespace
