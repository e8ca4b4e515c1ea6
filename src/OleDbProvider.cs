/*
 * Creates OLE DB objects behind the IProvider contract. It builds an OleDbConnection carrying the
 * given connection string, an OleDbDataAdapter around a command, and the OLE DB prepared and
 * stored procedure query types.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace Priralor.Connection
{	
	///<summary>
	///系统关于OleDbProvider数据库操作的类
	///</summary>
	public class OleDbProvider:IProvider
	{
		#region IProvider 成员
			
		///<summary>
		///创建Connection
		///@event System.Exception
		///</summary>
		public IDbConnection CreateConnection(string argConnectionString)
		{			
			IDbConnection result;
			
			try
			{
				result = new OleDbConnection();
				// Only the string is stored and the connection is not opened here; any exception
				// from the assignment is rethrown to the caller.
				result.ConnectionString = argConnectionString;
			}
			catch(Exception e)
			{				
				throw e;			
			}			
			return result; 
		}

		///<summary>
		///创建DataAdapter－最后的构造方法根据Select or insert 决定。
		///</summary>
		public IDataAdapter CreateDataAdapter(IDbCommand argCommand)
		{
			// The one-argument form always installs the command as the adapter's SelectCommand.
			return this.CreateDataAdapter(argCommand, AdapterCommandType.Select);			
		}
		 
		///<summary>
		///设置DataAdapter的特殊命令文本
		///</summary>
		public IDataAdapter CreateDataAdapter(IDbCommand argCommand, AdapterCommandType argType)
		{
			IDataAdapter result = new OleDbDataAdapter();
			// The command must be an OleDbCommand or the cast throws. Only Select and Insert
			// assign it, so Delete or Update return an adapter with no command set.
			if (argType == AdapterCommandType.Select) ((OleDbDataAdapter)result).SelectCommand = (OleDbCommand)argCommand;
			else if (argType == AdapterCommandType.Insert) ((OleDbDataAdapter)result).InsertCommand =
					 (OleDbCommand)argCommand;
			return result; 
		}
        /// <summary>
        /// 创建PreparedQuery
        /// </summary>
        /// <param name="argDataAccess"></param>
        /// <param name="argCommandText"></param>
        /// <returns></returns>
        public PreparedQuery CreatePreparedQuery(IDataAccess argDataAccess, string argCommandText)
        {
            // A new query object is returned on every call; the provider caches nothing.
            return new OlePreparedQuery(argDataAccess,argCommandText);
        }
        public StoredProcedureQuery CreateStoredProcedureQuery(IDataAccess argDataAccess, string argStoredProcedureName)
        {
            return new OleStoredProcedureQuery(argDataAccess,argStoredProcedureName);
        }
        #endregion
    }
}
