/*
 * Factory contract each database backend implements to create connections, data adapters, prepared
 * queries and stored procedure queries without callers naming concrete ADO.NET classes.
 */
using System.Data;

namespace Priralor.Connection
{
    ///<summary>
    ///数据库提供者接口
    ///</summary>
    public interface IProvider
    {
        IDbConnection CreateConnection(string argConnectionString);

        IDataAdapter CreateDataAdapter(IDbCommand argCommand);

        IDataAdapter CreateDataAdapter(IDbCommand argCommand, AdapterCommandType argType);

        PreparedQuery CreatePreparedQuery(IDataAccess argDataAccess, string argCommandText);

        StoredProcedureQuery CreateStoredProcedureQuery(IDataAccess argDataAccess, string argStoredProcedureId);
    }
}
