using System.Data;
using System.Data.OracleClient;
using System;

namespace Priralor.Connection
{
	/// <summary>
	/// The OracleDbProvider class
	/// </summary>
	public class OracleDbProvider : IProvider
	{
		/// <summary>
		/// Create a new connection for the Oracle database
		/// </summary>
		/// <param name="argConnectionString">The connectionn string assigned to the connection</param>
		/// <returns>The Created connection object</returns>
		public IDbConnection CreateConnection(string argConnectionString)
		{
			// The connection is created but not opened; the caller controls its lifetime.
			OracleConnection conn = null;
			try
			{
				conn = new OracleConnection();
				conn.ConnectionString = argConnectionString;
			}
			catch(Exception ex)
			{
				throw ex;
			}

			return conn;
		}//end CreateConnection()

		/// <summary>
		/// Create a new Oracle data adapter
		/// </summary>
		/// <param name="argCommand">The command which will be assigned to the data adpater</param>
		/// <returns>The new data adapter object</returns>
		public IDataAdapter CreateDataAdapter(IDbCommand argCommand)
		{
			// Defaults to a select adapter for the common fill case.
			return CreateDataAdapter(argCommand, AdapterCommandType.Select);
		}//end CreateDataAdapter()

		/// <summary>
		/// Create a new Oracle data adapter
		/// </summary>
		/// <param name="argCommand">The command which will be assigned to the data adpater</param>
		/// <param name="argType">The type of the command</param>
		/// <returns>The new data adapter object</returns>
		public IDataAdapter CreateDataAdapter(IDbCommand argCommand, AdapterCommandType argType)
		{
			// Only Select and Insert are assigned; other types return an adapter without a
			// command.
			OracleDataAdapter dataAdapter = new OracleDataAdapter();
			if(argType == AdapterCommandType.Select)
			{
				// The cast requires an OracleCommand; a command from another provider throws
				// InvalidCastException.
				dataAdapter.SelectCommand = (OracleCommand)argCommand;
			}
			else if(argType == AdapterCommandType.Insert)
			{
				dataAdapter.InsertCommand = (OracleCommand)argCommand;
			}
			return dataAdapter;
		}//end CreateDataAdapter()

		/// <summary>
		/// Create the Oracle prepared query object
		/// </summary>
		/// <param name="argDataAccess">The data access object which holds the current connection</param>
		/// <param name="argCommandText">The text of the query</param>
		/// <returns>The Oracle prepared query</returns>
		public PreparedQuery CreatePreparedQuery(IDataAccess argDataAccess, string argCommandText)
		{
			return new OraclePreparedQuery(argDataAccess, argCommandText);
		}//end CreatePreparedQuery()

		/// <summary>
		/// Create the Oracle stored procedure query object
		/// </summary>
		/// <param name="argDataAccess">The data access object which holds the current connection</param>
		/// <param name="argStoredProcedureId">The name of the stored procedure</param>
		/// <returns>The Oracle stored procedure query</returns>
		public StoredProcedureQuery CreateStoredProcedureQuery(IDataAccess argDataAccess, string argStoredProcedureId)
		{
			return new OracleStoredProcedureQuery(argDataAccess, argStoredProcedureId);
		}//end CreateStoredProcedureQuery()		

	}//end class
}//end namespace
