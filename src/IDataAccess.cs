/*
 * Exposes what a query needs from a session: its connection, command timeout (held as a string),
 * current transaction, open state and provider factory.
 */
using System.Data;

namespace Priralor.Connection
{
    ///<summary>
    ///数据访问接口
    ///</summary>
    public interface IDataAccess
    {
        IDbConnection Connection
        {
            get;
        }

        string CommandTimeout
        {
            get;
        }

        IDbTransaction Transaction
        {
            get;
        }

        bool IsOpening
        {
            get;
        }

        IProvider DbProvider
        {
            get;
        }
    }
}
