/*
 * Binds values by name into a prepared SQLite command. Typed setters pick a DbType and call one of
 * two SetParameter overrides. These fetch the name's ParameterObject from the inherited
 * _sqlParameters and write the type, and the value when given, to every command parameter at the
 * indexes it lists, so repeated uses of a name in the SQL stay in step. Null or empty strings and
 * DateTime.MinValue dates are sent as DBNull. GetParameterStr yields the colon-prefixed positional
 * placeholder used when the SQL is generated.
 */
using System;
using System.Data;

namespace Priralor.Connection
{
	public class SQLitePreparedQuery: PreparedQuery
	{
        public SQLitePreparedQuery(IDataAccess argDataAccess, string argCommandText)
            : base(argDataAccess, argCommandText) 
        { 
        }
        #region 成员方法
        public override void SetInt(string argKey, int argValue)
        {
            SetParameter(argKey, DbType.Int32, argValue);
        }

        ///<summary>
        ///只设置参数的名称－主要用于存储过程
        ///</summary>
        public override void SetInt(string argParamName)
        {
            SetParameter(argParamName, DbType.Int32);
        }

        public override void SetLong(string argKey, long argValue)
        {
            // Longs are bound as DbType.Int64, matching the SQLite stored procedure collection.
            SetParameter(argKey, DbType.Int64, argValue);
        }

        public override void SetLong(string argParamName)
        {
            SetParameter(argParamName, DbType.Int64);
        }

        public override void SetDouble(string argKey, double argValue)
        {
            SetParameter(argKey, DbType.Double, argValue);
        }

        public override void SetDouble(string argParamName)
        {
            SetParameter(argParamName, DbType.Double);
        }


        public override void SetDecimal(string argKey, decimal argValue)
        {
            SetParameter(argKey, DbType.Decimal, argValue);
        }

        public override void SetDecimal(string argParamName)
        {
            SetParameter(argParamName, DbType.Decimal);
        }

        public override void SetString(string argKey, string argValue)
        {
            // Both null and "" become DBNull, so SQLite stores NULL rather than an empty string.
            if (argValue != null && argValue != string.Empty)
                SetParameter(argKey, DbType.String, argValue);
            else
                SetParameter(argKey, DbType.String, Convert.DBNull);
        }

        ///<summary>
        ///只设置参数的名称－主要用于存储过程
        ///</summary>
        public override void SetString(string argParamName)
        {
            SetParameter(argParamName, DbType.String);
        }

        public override void SetDate(string argKey, DateTime argValue)
        {
            SetParameter(argKey, DbType.DateTime, argValue);
            // Convert.ToDateTime(null) is DateTime.MinValue, so a default DateTime is sent as
            // DBNull and any other value as DbType.DateTime.
            if (argValue == Convert.ToDateTime(null))
            {
                SetParameter(argKey, DbType.DateTime, Convert.DBNull);
            }
            else
            {
                SetParameter(argKey, DbType.DateTime, argValue);
            }
        }

        ///<summary>
        ///只设置参数的名称－主要用于存储过程
        ///</summary>
        public override void SetDate(string argParamName)
        {
            SetParameter(argParamName, DbType.DateTime);
        }

        public override void SetImage(string argKey, byte[] argValue)
        {
            // The array is bound as DbType.Binary as given; SetDBNull with _Image sends a null
            // blob.
            SetParameter(argKey, DbType.Binary, argValue);
        }

        ///<summary>
        ///只设置参数的名称－主要用于存储过程
        ///</summary>
        public override void SetImage(string argParamName)
        {
            SetParameter(argParamName, DbType.Binary);
        }

        public override void SetDBNull(string argParamName, CommDbType argDbType)
        {
            // Each case sends DBNull with a DbType picked per CommDbType; for example, _Date gives
            // a null DbType.DateTime. A value not listed sets nothing.
            switch (argDbType)
            {
                case CommDbType._Int:
                    SetParameter(argParamName, DbType.Int32, Convert.DBNull);
                    break;
                case CommDbType._Long:
                    SetParameter(argParamName, DbType.Double, Convert.DBNull);
                    break;
                case CommDbType._Double:
                    SetParameter(argParamName, DbType.Double, Convert.DBNull);
                    break;
                case CommDbType._Decimal:
                    SetParameter(argParamName, DbType.Decimal, Convert.DBNull);
                    break;
                case CommDbType._String:
                    SetParameter(argParamName, DbType.String, Convert.DBNull);
                    break;
                case CommDbType._Date:
                    SetParameter(argParamName, DbType.DateTime, Convert.DBNull);
                    break;
                case CommDbType._Image:
                    SetParameter(argParamName, DbType.Binary, Convert.DBNull);
                    break;
            }
        }

        protected override void SetParameter(string argParamName, object argDbType, object argValue)
        {
            try
            {
                // The name's ParameterObject holds every index in _command.Parameters where the
                // name occurs. For example, indexes 1 and 4 for a name used twice both receive the
                // same DbType and value.
                ParameterObject parame = (ParameterObject)_sqlParameters[argParamName];
                // The value is also recorded on the ParameterObject.
                parame.ParameValue = argValue;
                foreach (int idx in parame.ParameterList)
                {
                    System.Data.SQLite.SQLiteParameter DbParameter = (System.Data.SQLite.SQLiteParameter)_command.Parameters[idx];
                    DbParameter.DbType = (DbType)argDbType;
                    DbParameter.Value = argValue;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        protected override void SetParameter(string argParamName, object argDbType)
        {
            try
            {
                ParameterObject parame = (ParameterObject)_sqlParameters[argParamName];
                foreach (int idx in parame.ParameterList)
                {
                    System.Data.SQLite.SQLiteParameter DbParameter = (System.Data.SQLite.SQLiteParameter)_command.Parameters[idx];
                    DbParameter.DbType = (DbType)argDbType;
                    // Without a value, each listed parameter gets size Int32.MaxValue, the current
                    // row version, and SourceColumn equal to its index as text, so index 4 gives
                    // "4".
                    DbParameter.Size = Int32.MaxValue;
                    DbParameter.SourceVersion = DataRowVersion.Current;
                    DbParameter.SourceColumn = idx.ToString();
                    DbParameter.DbType = (DbType)argDbType;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region 私有方法

        /// <summary>
        /// 根据位置序号返回相应的参数符号－主要生成SQL语句时使用
        /// </summary>
        /// <param name="argIdx"></param>
        /// <returns></returns>
        protected override String GetParameterStr(int argIdx)
        {
            // The placeholder is a colon and the position number, so 2 becomes ":2", the same form
            // the DB2 class produces.
            return ":" + argIdx.ToString();
        }

        #endregion
    }
}
