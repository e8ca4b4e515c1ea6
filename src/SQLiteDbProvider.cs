/*
 * Supplies System.Data.SQLite objects behind the IProvider contract: connections built from a
 * connection string, SQLite data adapters around a command, and the SQLite prepared and stored
 * procedure query classes. Each call builds a new object and nothing is cached.
 */
using System;
using System.Data;
///<summary>
///系统关于SQLite数据库操作的类
///</summary>
namespace Priralor.Connection
{
    public class SQLiteDbProvider:IProvider
    {

        #region IProvider 成员

        ///<summary>
        ///创建Connection
        ///@event System.Exception
        ///</summary>
        public  IDbConnection CreateConnection(string argConnectionString)
        {
            IDbConnection result;          
            try
            {
                result = new System.Data.SQLite.SQLiteConnection();
                // The connection is only configured here, not opened; an exception from the
                // assignment is rethrown to the caller.
                result.ConnectionString = argConnectionString;
            }
            catch (Exception e)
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
            // Defaults to Select, so the command becomes the adapter's SelectCommand.
            return this.CreateDataAdapter(argCommand, AdapterCommandType.Select);        
        }
         
        ///<summary>
        ///设置DataAdapter的特殊命令文本
        ///</summary>
        public IDataAdapter CreateDataAdapter(IDbCommand argCommand, AdapterCommandType argType)
        {
            System.Data.SQLite.SQLiteDataAdapter result = new System.Data.SQLite.SQLiteDataAdapter();
            // The command is cast to SQLiteCommand, so a command from another provider throws.
            // Delete and Update leave the adapter with no command.
            if (argType == AdapterCommandType.Select) result.SelectCommand = (System.Data.SQLite.SQLiteCommand)argCommand;
            else if (argType == AdapterCommandType.Insert) result.InsertCommand =
                    (System.Data.SQLite.SQLiteCommand)argCommand;
            return result;
        }
        public PreparedQuery CreatePreparedQuery(IDataAccess argDataAccess,string argCommandText)
        {
            return new SQLitePreparedQuery(argDataAccess, argCommandText);
        }

        public StoredProcedureQuery CreateStoredProcedureQuery(IDataAccess argDataAccess,string argStoredProcedureName)
	    {
            return new SQLiteStoredProcedureQuery(argDataAccess, argStoredProcedureName);
	    }
        #endregion
    }
}
