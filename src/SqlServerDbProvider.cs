/*
 * Supplies SQL Server objects behind the provider interface: unopened connections, data adapters,
 * and the SQL Server prepared and stored-procedure query types bound to a given data-access
 * object.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Priralor.Connection
{
	#region 类说明
	/// <summary>
	/// SqlServer数据库提供类
	///  负责创建SqlServer连接
	///  收集绑定信息以动态语句的方式发送给SqlServer数据库
	///  
	/// 作成时间(Create Date)	: 2004/08/10
	/// 更新日志(Update Info)
	/// 　　2004/08/10 .Net化
	/// </summary>
	#endregion
    [Obsolete("this class has been discarded.")]
    public class SqlServerDbProvider : IProvider
	{
		/// <summary>
		/// 创建
		/// </summary>
		/// <param name="argConnectionString"></param>
		/// <returns></returns>
		public IDbConnection CreateConnection(string argConnectionString)
		{
			SqlConnection sqlConn = null;
			try
			{
				// The connection is only configured here; DataAccess.Connect opens it later.
				sqlConn = new SqlConnection();
				sqlConn.ConnectionString = argConnectionString;
			}
			catch (Exception ex)
			{
				throw ex;
			}

			return sqlConn;
		}

		public IDataAdapter CreateDataAdapter(IDbCommand argCommand)
		{
			return CreateDataAdapter(argCommand, AdapterCommandType.Select);
		}

		public IDataAdapter CreateDataAdapter(IDbCommand argCommand, AdapterCommandType argType)
		{
			SqlDataAdapter adapter = new SqlDataAdapter();
			// Only Select and Insert are wired; any other AdapterCommandType returns an adapter
			// with no command set.
			if (argType == AdapterCommandType.Select)
			{
				// The cast needs a SqlCommand; a command from another provider throws
				// InvalidCastException.
				adapter.SelectCommand = (SqlCommand)argCommand;
			}
			else if (argType == AdapterCommandType.Insert)
			{
				adapter.InsertCommand = (SqlCommand)argCommand;
			}
			return adapter;
		}

		public PreparedQuery CreatePreparedQuery(IDataAccess argDataAccess, string argCommandText)
		{
			return new SqlServerPreparedQuery(argDataAccess, argCommandText);
		}

		public StoredProcedureQuery CreateStoredProcedureQuery(IDataAccess argDataAccess, string argStoredProcedureId)
		{
			return new SqlServerStoredProcedureQuery(argDataAccess, argStoredProcedureId);
		}
	}
}
