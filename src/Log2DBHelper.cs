/*
 * Holds static settings for recording executed SQL statements in an Oracle log table, and writes
 * each record through a short-lived connection of its own. DataAccess fills the settings and calls
 * CreateLogTable, which creates the table when the schema lacks it and then purges old rows.
 * SetStartTime must run before InsertLog on the same thread, because InsertLog measures elapsed
 * time from that thread's start time. Each of these three entry points returns at once unless
 * IsWriteDBLog is true and Provider equals the Oracle provider name. Database errors inside them
 * are swallowed, so logging never raises to the caller.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using System.Collections;
using System.Text;
using CommLog = Priralor.Connection.LogHelper;

namespace Priralor.Connection
{
	#region 类说明

	/// <summary>
	/// ★类型名
	/// 　ログテーブル保存類
	/// ★处理概要
	/// 　Sql文ログテーブルに保存する。
	/// ★作成ヒストリー
	/// 　05/29/2003 Ver1.00 新規作成
	/// 　07/04/2003 Ver1.01 日本語再編成
	/// ★主要変数
	/// 　DELETE_LOG　　：　Sqlログテーブル削除
	/// 　INSERT_LOG　　：　Sqlログテーブル挿入
	/// 　CREATE_LOG_TABLE　　：　Sqlログテーブル作成
	/// 　ORACLE_PROVIDER　　：　プロバイダ名
	/// 　SELECT_TABLE_NAME　　：　Sqlログテーブル存在確認
	/// 　_startTime　　：　Sql開始時間
	/// 　_strConnectionString　　：　接続文字列
	/// 　_strPGID　　：　APPLID
	/// 　_strExecuteUser　　：　EXECUTE_USER
	/// 　_strProvider　　：　プロバイダ名
	/// 　_isWriteDBLog　　：　DBログを記録するかどうか
	/// 　_iDBLogHoldDays　　：　DBログデータ保存日限
	/// </summary>
	#endregion
    [Obsolete("this class has been discarded.")]
    public class Log2DBHelper
	{
		/// <summary>
		/// Run only when SELECT_TABLE_NAME finds no such table; the CLOB columns hold SQL,
		/// parameter text and exception text of any length.
		/// </summary>
		private const string CREATE_LOG_TABLE = @"
            CREATE TABLE T_SQL_LOG
            (
              GUID           VARCHAR2(60) NOT NULL,
              SQL            CLOB,
              PARAM          CLOB,
              START_TIME     DATE,
              RUN_TIME       VARCHAR2(50),
              PGID           VARCHAR2(50),
              EXECUTE_USER   VARCHAR2(50),
              EXCEPTION_FLAG VARCHAR2(1),
              EXCEPTION_TEXT CLOB
            )
        ";

		/// <summary>
		/// USER_TABLES lists only tables owned by the connecting user, so both the check and the
		/// create apply to that user's schema.
		/// </summary>
		private const string SELECT_TABLE_NAME = @"
            SELECT TABLE_NAME 
            FROM USER_TABLES
            WHERE TABLE_NAME='T_SQL_LOG'
        ";
		
		/// <summary>
		/// The nine named placeholders line up with the nine parameters InsertLog adds, in the same
		/// order.
		/// </summary>
		private const string INSERT_LOG = @"
            INSERT INTO T_SQL_LOG  
            (
                GUID
                ,SQL
                ,PARAM
                ,START_TIME
                ,RUN_TIME
                ,PGID
                ,EXECUTE_USER
                ,EXCEPTION_FLAG
                ,EXCEPTION_TEXT
            )VALUES(
                :GUID
                ,:SQL
                ,:PARAM
                ,:START_TIME
                ,:RUN_TIME
                ,:PGID
                ,:EXECUTE_USER
                ,:EXCEPTION_FLAG
                ,:EXCEPTION_TEXT
            )
        ";

		/// <summary>
		/// Oracle date arithmetic counts in days. With DBLogHoldDays 7 run at noon, rows started
		/// before noon seven days earlier are removed.
		/// </summary>
		private const string DELETE_LOG = @"
            DELETE 
                T_SQL_LOG 
            WHERE START_TIME < SYSDATE-:DBLOG_HOLD_DAYS
        ";
			
		/// <summary>
		/// Provider must equal this text exactly (case-sensitive) for any log work to happen.
		/// </summary>
		private const string ORACLE_PROVIDER="Priralor.Connection.OracleDbProvider";
        private const string OLE_PROVIDER = "Priralor.Connection.OleDbProvider";
        private const string SQL_SERVER_PROVIDER = "Priralor.Connection.SqlServerDbProvider";

		/// <summary>
		/// One for each thread; SetStartTime sets it and InsertLog measures from it, so statements
		/// that overlap on other threads keep their own start times.
		/// </summary>
		[ThreadStatic]
		private static DateTime _startTime = DateTime.Now;
		private static string _strPGID = string.Empty;
		private static string _strExecuteUser = string.Empty;
		private static string _strConnectionString = string.Empty;
		/// <summary>
		/// Off by default, so nothing is written until DataAccess sets it from the IsWriteDBLog
		/// entry.
		/// </summary>
		private static bool _isWriteDBLog = false;
		/// <summary>
		/// Retention used when no DBLogHoldDays entry is given.
		/// </summary>
		private static int _iDBLogHoldDays = 7;
		private static string _strProvider = string.Empty;

		public static string PGID
		{
			get
			{
				// A null value is reported as empty text, so the PGID column receives text rather
				// than null.
				return _strPGID == null ? string.Empty : _strPGID;
			}
			set
			{
				_strPGID = value;
			}
		}

		public static string ExecuteUser
		{
			get
			{
				return _strExecuteUser == null ? string.Empty : _strExecuteUser;
			}
			set
			{
				_strExecuteUser = value;
			}
		}

		public static string ConnectionString
		{
			get
			{
				return _strConnectionString;
			}
			set
			{
				_strConnectionString = value;
			}
		}

		public static bool IsWriteDBLog
		{
			get
			{
				return _isWriteDBLog;
			}
			set
			{
				_isWriteDBLog = value;
			}
		}

		public static int DBLogHoldDays
		{
			get
			{
				return _iDBLogHoldDays;
			}
			set
			{
				_iDBLogHoldDays = value;
			}
		}

		public static string Provider
		{
			get
			{
				return _strProvider;
			}
			set
			{
				_strProvider = value;
			}
		}

		public static void CreateLogTable(DataAccess argDataAccess)
		{
			// Disabled logging or a non-Oracle provider makes this call do nothing.
			if (IsWriteDBLog == false)
			{
				return;
			}
            if (Provider != ORACLE_PROVIDER)
            {
                return;
            }

            IDbConnection idbConn = null;
            IDbCommand idbCommand = null;
			try
			{
				// A separate connection opened from the stored connection string, independent of
				// the DataAccess connection and its transaction; argDataAccess supplies only the
				// provider.
				idbConn = argDataAccess.DbProvider.CreateConnection(_strConnectionString);
				idbConn.Open();
				idbCommand = idbConn.CreateCommand();
				idbCommand.CommandText = SELECT_TABLE_NAME;
				// ExecuteScalar returns null when the query yields no row, meaning the table is
				// absent.
				if (idbCommand.ExecuteScalar() == null)
				{
					idbCommand.CommandText = CREATE_LOG_TABLE;
					idbCommand.ExecuteNonQuery();
				}
				// Purging opens yet another connection while this one is still open.
				DeletePastDueLogs(argDataAccess);
			}
			catch
			{
				// Any failure, such as lacking the right to create tables, is dropped, so
				// DataAccess construction carries on.
				return;
			}
			finally
			{
				if (idbCommand != null)
				{
					idbCommand.Dispose();
				}
				if (idbConn != null)
				{
					idbConn.Close();
				}
			}
		}

		public static void SetStartTime()
		{
			if (IsWriteDBLog == false)
			{
				return;
			}
            if (Provider != ORACLE_PROVIDER)
            {
                return;
            }

			// Stored in this thread's own slot and read back by InsertLog on the same thread.
			_startTime = DateTime.Now;
		}

		public static void InsertLog(string argSQL, Hashtable argParam, DataAccess argDataAccess)
		{
			InsertLog(argSQL, argParam, string.Empty, argDataAccess);
		}

		public static void InsertLog(string argSQL, Hashtable argParam, string argExceptionText, DataAccess argDataAccess)
		{
			if (IsWriteDBLog == false)
			{
				return;
			}
            if (Provider != ORACLE_PROVIDER)
            {
                return;
            }

            IDbConnection idbConn = null;
            IDbCommand idbCommand = null;
			try
			{
				// Elapsed time is taken before the log connection opens, so the time spent
				// connecting is not counted. A start at 10:00:00.000 and a call at 10:00:01.250
				// gives RUN_TIME "1250".
				TimeSpan timeSpan = DateTime.Now - _startTime;
				idbConn = argDataAccess.DbProvider.CreateConnection(_strConnectionString);
				idbConn.Open();
				idbCommand = idbConn.CreateCommand();
				idbCommand.CommandText = INSERT_LOG;
				// Parameters are added blank and filled by position 0 to 8. The OracleParameter
				// casts assume the Oracle provider, the only one that passes the guard above.
				for (int index = 0; index < 9; index++)
				{
					idbCommand.Parameters.Add(idbCommand.CreateParameter());
				}

				((OracleParameter)idbCommand.Parameters[0]).ParameterName = "GUID";
				((OracleParameter)idbCommand.Parameters[0]).Value = Guid.NewGuid().ToString();
				((OracleParameter)idbCommand.Parameters[1]).ParameterName = "SQL";
				((OracleParameter)idbCommand.Parameters[1]).Value = argSQL;

				StringBuilder paramterLogSb = new StringBuilder();
				// Each value must be a ParameterObject. Keys ID=5 and NAME=abc give
				// "[ID]=5,[NAME]=abc," in Hashtable order before the last comma is cut.
				foreach (string key in argParam.Keys)
				{
					ParameterObject parameterObject = (ParameterObject)argParam[key];
					AddParameterLogString(paramterLogSb, key, parameterObject.ParameValue);
				}
				// Removes the trailing comma; with no parameters the text stays empty.
				if (argParam.Keys.Count > 0)
				{
					paramterLogSb = paramterLogSb.Remove(paramterLogSb.Length - 1, 1);
				}

				((OracleParameter)idbCommand.Parameters[2]).ParameterName = "PARAM";
				((OracleParameter)idbCommand.Parameters[2]).Value = paramterLogSb.ToString();
                ((OracleParameter)idbCommand.Parameters[3]).ParameterName = "START_TIME";
				((OracleParameter)idbCommand.Parameters[3]).Value = _startTime;
				((OracleParameter)idbCommand.Parameters[4]).ParameterName = "RUN_TIME";
				((OracleParameter)idbCommand.Parameters[4]).Value = timeSpan.TotalMilliseconds.ToString();
				((OracleParameter)idbCommand.Parameters[5]).ParameterName = "PGID";
				((OracleParameter)idbCommand.Parameters[5]).Value = PGID;
				((OracleParameter)idbCommand.Parameters[6]).ParameterName = "EXECUTE_USER";
				((OracleParameter)idbCommand.Parameters[6]).Value = ExecuteUser;

                // An empty exception text marks a normal run ("0"); any other text, passed through
                // the four-argument overload, marks a failure ("1").
                string exceptionFlag = argExceptionText == string.Empty ? "0" : "1";
                ((OracleParameter)idbCommand.Parameters[7]).ParameterName = "EXCEPTION_FLAG";
                ((OracleParameter)idbCommand.Parameters[7]).Value = exceptionFlag;
				((OracleParameter)idbCommand.Parameters[8]).ParameterName = "EXCEPTION_TEXT";
				((OracleParameter)idbCommand.Parameters[8]).Value = argExceptionText;

				idbCommand.ExecuteNonQuery();
			}
			catch
			{
				// Write errors are discarded, so the outcome of the logged statement is not
				// affected.
				return;
			}
			finally
			{
				if (idbCommand != null)
				{
					idbCommand.Dispose();
				}
				if (idbConn != null)
				{
					idbConn.Close();
				}
			}
		}

		private static void AddParameterLogString(StringBuilder argParamterLogSb, string argKey, object argValue)
		{
			// Entries with a null or empty key add nothing to the parameter text.
			if (argKey == null || argKey == string.Empty)
			{
				return;
			}
			argParamterLogSb.Append(string.Format("[{0}]={1}", argKey, argValue) + ",");
		}

		private static void DeletePastDueLogs(DataAccess argDataAccess)
		{
			IDbConnection idbConn = null;
            IDbCommand idbCommand = null;
			try
			{
				idbConn = argDataAccess.DbProvider.CreateConnection(_strConnectionString);
				idbConn.Open();
				idbCommand = idbConn.CreateCommand();
				idbCommand.CommandText = DELETE_LOG;
				// The single parameter binds the retention days to the :DBLOG_HOLD_DAYS
				// placeholder.
				idbCommand.Parameters.Add(idbCommand.CreateParameter());
				((OracleParameter)idbCommand.Parameters[0]).ParameterName = "DBLOG_HOLD_DAYS";
				((OracleParameter)idbCommand.Parameters[0]).Value = DBLogHoldDays;
				idbCommand.ExecuteNonQuery();
			}
			catch 
			{
				// A failed purge is ignored; old rows stay until the next CreateLogTable.
				return;
			}
			finally
			{
				if (idbCommand != null)
				{
					idbCommand.Dispose();
				}
				if (idbConn != null)
				{
					idbConn.Close();
				}
			}
		}
	}
}
