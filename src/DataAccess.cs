/*
 * Builds database access objects from a static key/value table that SetProperty fills, then opens
 * their connections, runs transactions and hands out query objects. Keys are the category text
 * joined to a parameter name, so SetProperty must run before GetInstance. GetInstance then uses
 * the InstanceStatus entry to choose between a fresh object and one cached per category.
 * Construction reads the provider, connection string, log type and timeout, and also overwrites
 * the static SQL-log settings and may create the log table. CreateQuery, CreatePreparedQuery and
 * CreateStoredProcedureQuery each call Connect first; the last two get a provider-specific
 * subclass. Callers pair BeginTransaction with Commit or Rollback and finish with Close.
 */
using System;
using System.Data;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using CommLog = Priralor.Connection.LogHelper;
using Priralor.Connection.Exceptions;

namespace Priralor.Connection
{
	#region 类说明
	/// <summary>
	/// ★名前空間(Namespace名)：	Connection
	/// ★类型名　　　　　　　：	DataAccess
	/// ★処理概要
	/// 　proj.ini/的.xml/配置文件的数据库的接続情報を取得する用DataAccessクラス作成
	/// ★作成ヒストリー
	/// 　2004/11/30 注释修改（Ver2.1）　
	/// 　2004/07/20 新規作成（Ver2.0）
	/// 　2004/08/10 SqlServerのpreparedQuery追加
	/// 　SqlServerのStored Procedure Ver2.2
	/// 　2004/8/19Ver2.3 异常报错：查找不存在的依赖程序集
	/// ★主要変数
	/// 　_propertyHashTable　　　：　Properties
	/// ★制约
	/// 　　configファイルが適用できので、App.configを使ってもらいたい。
	/// </summary>
	/// <history>
	/// <para>2005/07/21 : 修改建立数据库连接时返回句柄导致句柄不能释放的问题</para>
	/// <para>2005/07/21 : 修改判断数据库连接状态的方式,使其更精确</para>
	/// <para>2005/07/22 : 追加DataAccess的静态方法:SetProperty</para>
	/// <para>2005/07/23 : 修改连接字符串,避免密码信息写入log</para>
	/// </history>
	#endregion
    [Obsolete("this class has been discarded.")]
    public class DataAccess : IDataAccess
	{
		#region 宣言部
		/// <summary>
		/// Hashtableインスタンスを定義
		/// </summary>
		private static Hashtable _propertyHashTable = new Hashtable();

		/// <summary>
		/// 引数のカテゴリーインスタンスハッシュを定義
		/// </summary>
		private static Hashtable _dataAccessInstanceHash = new Hashtable();
		#endregion

		#region 变数定义部
		/// <summary>
		/// IDbConnection インスタンスを定義
		/// </summary>
		private IDbConnection _dbConnection = null;
		/// <summary>
		/// IDbTransaction インスタンスを定義
		/// </summary>
		private IDbTransaction _dbTransaction = null;
		/// <summary>
		/// IProvider インスタンスを定義
		/// </summary>
		private IProvider _provider = null;
		/// <summary>
		/// 数据库连接超时时间
		/// </summary>
		private string _commandTimeout = string.Empty;

        /// <summary>
        /// 配置文件(proj.ini)中的输入参数列表
        /// </summary>
        public const string PROVIDER = "provider";              // 数据库适配器名称
        public const string CONNECTION_STRING = "ConnectionString"; // 数据库连接字符串
        public const string INSTANCE_STATUS = "InstanceStatus"; // 是否采用单实例模式
        public const string LOG_TYPE = "LogType";               // 日志类型

        /// <summary>
        /// 实例类型
        ///   new   : 新实例
        ///   hold  : 单实例（保持实例）
        /// </summary>
        private const string INSTANCE_STATUS_NEW  = "new";
        /// <summary>
        /// Status text is compared after Trim and ToLower, so " Hold " and "HOLD" both select the
        /// cached mode.
        /// </summary>
        private const string INSTANCE_STATUS_HOLD = "hold";

        /// <summary>
        /// These four keys are looked up without a category prefix, so they must be set through the
        /// two-argument SetProperty (empty category), whatever category an instance uses.
        /// </summary>
        public const string PGID                  = "PGID";          //程序ID
        public const string EXECUTE_USER          = "EXECUTE_USER";  //执行用户名
        public const string IS_WRITE_DBLOG        = "IsWriteDBLog";  //是否将日志写入数据库
        public const string DBLOG_HOLD_DAYS       = "DBLogHoldDays"; //日志在数据库中保持的天数
		public const string COMMAND_TIMEOUT		  = "CommandTimeout";//数据库连接超时设定
		#endregion

        #region 构造函数
		/// <summary>
		/// 构造函数(同时设置连接参数)
		/// </summary>
		/// <param name="argCategory">参数的类别</param>
		private DataAccess(string argCategory)
		{
			// Settings are read here, so later SetProperty calls reach only instances built
			// afterwards; a cached hold instance keeps its values unless GetEnvParameter is called
			// again.
			GetEnvParameter(argCategory);
		}
		#endregion

		#region 接続パラメータ取得
		/// <summary>
		/// Iniファイルから接続パラメータを取得
		/// </summary>
		/// <param name="argCategory">接続パラメータ区分</param>
		public void GetEnvParameter(string argCategory)
		{
			/// 数据库适配器名称
			string strProvider = (string)_propertyHashTable[argCategory + PROVIDER];
			/// 数据库适配器对象生成
			_provider = ProviderFactory.CreateProvider(strProvider);
			/// 数据库接続字符串
			string strConnectionString = (string)_propertyHashTable[argCategory + CONNECTION_STRING];
			/// 数据库连接字符串
			_dbConnection = _provider.CreateConnection(strConnectionString);
			/// 日志出力形式设定
			LogHelper.LogType = (string)_propertyHashTable[argCategory + LOG_TYPE];
			/// 数据库连接超时设定
			_commandTimeout = (string)_propertyHashTable[argCategory + COMMAND_TIMEOUT];
			// From here on the shared static SQL-log settings are overwritten, so the instance
			// built last decides them for all instances. A missing IsWriteDBLog means false and a
			// missing DBLogHoldDays means 7. Text that is not a Boolean, or days that are not an
			// integer, throws FormatException out of the constructor.
			try
			{
				/// 程序ID
				Log2DBHelper.PGID = (string)_propertyHashTable[PGID];
				/// 执行用户名
				Log2DBHelper.ExecuteUser = (string)_propertyHashTable[EXECUTE_USER];
				/// 数据库连接字符串
				Log2DBHelper.ConnectionString = strConnectionString;
				/// 数据库适配器名称
				Log2DBHelper.Provider = strProvider;
				/// 是否将日志写入数据库
				Log2DBHelper.IsWriteDBLog = _propertyHashTable[IS_WRITE_DBLOG] == null ? false : Boolean.Parse((string)_propertyHashTable[IS_WRITE_DBLOG]);
				/// 日志在数据库中保持的天数
				Log2DBHelper.DBLogHoldDays = _propertyHashTable[DBLOG_HOLD_DAYS] == null ? 7 : int.Parse((string)_propertyHashTable[DBLOG_HOLD_DAYS]);

				/// 创建日志表
				Log2DBHelper.CreateLogTable(this);
			}
			catch (Exception ex) { throw ex; }
		}
		#endregion

		#region 实例化
		/// <summary>
		/// Uses the empty category, so the keys read are the bare parameter names such as
		/// "provider".
		/// </summary>
		public static DataAccess GetInstance()
		{
			return GetInstance(string.Empty);
		}

		/// <summary>
		/// 实例化
		/// </summary>
		/// <returns></returns>
		public static DataAccess GetInstance(string argCategory)
		{
			// Looked up before the status check, but only hold mode uses it.
			DataAccess da = (DataAccess)_dataAccessInstanceHash[argCategory];
			//实例类型
			//	new	: 新实例
			//	hold	: 单实例（保持实例）
			string strInstanceStatus = (string)_propertyHashTable[argCategory + INSTANCE_STATUS];
			// A missing or blank InstanceStatus for this category is rejected before any object is
			// built.
			if (strInstanceStatus == null || strInstanceStatus.Trim() == string.Empty)
			{
				throw new InvalidParameterException("parameter 'RUN_TYPE' invalid。");
			}
			else if (strInstanceStatus.Trim().ToLower() == INSTANCE_STATUS_NEW)
			{
				// New mode builds a fresh object, and so a fresh connection, on each call and does
				// not store it.
				return new DataAccess(argCategory);
			}
			else if (strInstanceStatus.Trim().ToLower() == INSTANCE_STATUS_HOLD)
			{
				// Hold mode creates the object on the first call for a category and returns that
				// same object afterwards. For example, two calls with category "A" share one
				// connection and one transaction field.
				if (da == null)
				{
					da = new DataAccess(argCategory);
					_dataAccessInstanceHash[argCategory] = da;
				}
				return da;
			}
			else 
			{
				// Any other status text, for example "single", fails the same way as a blank one.
				throw new InvalidParameterException("parameter 'RUN_TYPE' invalid。");
			}
		}
		#endregion

		#region 时间定义属性
		/// <summary>
		/// 数据库连接对象
		/// </summary>
		public IDbConnection Connection
		{
			get{ return _dbConnection; }
		}

		/// <summary>
		/// 数据库连接超时时间
		/// </summary>
		public string CommandTimeout
		{
			get{ return _commandTimeout; }
		}

		/// <summary>
		/// IDbTransaction
		/// </summary>
		public IDbTransaction Transaction
		{
			get{ return _dbTransaction; }
		}

		/// <summary>
		/// Closed, Connecting and Broken all count as not open here.
		/// </summary>
		public bool IsOpening
		{
			//1、如果connection为null则返回false
			//2、否则，当且仅当connection的状态为open时，返回true
			get
			{
				if (_dbConnection == null)
				{
					return false;
				}
				return _dbConnection.State == ConnectionState.Open;
			}
		}

		public IProvider DbProvider
		{
			get{ return _provider; }
		}
		#endregion

		#region 设置执行参数
		/// <summary>
		/// 設定Dataaccess参数(argcategoryに空白)
		/// </summary>
		/// <param name="argKey"></param>
		/// <param name="argValue"></param>
		public static void SetProperty(string argKey, string argValue)
		{
			// Stores under the bare key, the form GetInstance() reads and the form the
			// category-free keys such as PGID need.
			SetProperty(argKey, argValue, string.Empty);
		}

		/// <summary>
		/// 设置Dataaccess参数
		/// </summary>
		/// <param name="argKey"></param>
		/// <param name="argValue"></param>
		public static void SetProperty(string argKey, string argValue, string argCategory)
		{
			//key欄を重ならないように変更。
			string key = argCategory + argKey;
			// Example: SetProperty("provider", x, "Sub") stores under "Subprovider". Setting the
			// same key again replaces the earlier value.
			_propertyHashTable[key] = argValue;
		}
		#endregion

        #region 连接
        /// <summary>
		/// Oracle/Oleデータベースに接続する
		/// </summary>
		public void Connect()
		{
			StringBuilder logstr;
			try
			{
				// Opens only from Closed and leaves an open connection as it is, which lets each
				// Create method call Connect again without harm.
				if (_dbConnection.State == ConnectionState.Closed)
				{
					_dbConnection.Open();
					logstr = new StringBuilder();
					logstr.Append("\n");
					logstr.Append("  Connection(" + _dbConnection.GetHashCode().ToString() + ") open successful\n");
					// Masks the value after Password= or Pwd= (any case, spaces allowed before
					// '=') up to the next ';'. For example, "Uid=u;Pwd=abc;" is logged as
					// "Uid=u;Pwd=******;".
					logstr.Append("  ConnectionString:" + Regex.Replace(_dbConnection.ConnectionString, "(?<=(Password|Pwd)\\s*=)(?<password>[^;]*)", "******", RegexOptions.IgnoreCase) + "\n");
					LogHelper.Info(logstr.ToString());
				}
			}
			catch (Exception ex)
			{
				logstr = new StringBuilder();
				logstr.Append("\n");
				logstr.Append("  Connection(" + _dbConnection.GetHashCode().ToString() + ") open failed\n");
				logstr.Append("  ConnectionString:" + Regex.Replace(_dbConnection.ConnectionString, "(?<=(Password|Pwd)\\s*=)(?<password>[^;]*)", "******", RegexOptions.IgnoreCase) + "\n");
				LogHelper.Error(logstr.ToString());
				// The failure is logged with the masked connection string first, then rethrown to
				// the caller.
				throw ex;
			}
		}

        /// <summary>
		/// トランザクション開始
		/// </summary>
		public void BeginTransaction()
		{
			//1、connection.state是"closed"的话，connect
			if (!IsOpening)
			{
				// IDbConnection.BeginTransaction needs an open connection, so the connection is
				// opened first when IsOpening is false.
				Connect();
			}
			//2、开启transaction
			_dbTransaction = _dbConnection.BeginTransaction();
		}

		/// <summary>
		/// 更新時ロールバック
		/// </summary>
		public void Rollback()
		{
			// Needs a preceding BeginTransaction. Clearing the field afterwards means a new
			// BeginTransaction is required before the next Commit or Rollback.
			_dbTransaction.Rollback();
			_dbTransaction = null;
		}

		/// <summary>
		/// 更新執行
		/// </summary>
		public void Commit()
		{
			_dbTransaction.Commit();
			_dbTransaction = null;
		}

		/// <summary>
		/// Connection閉じる
		/// </summary>
		public void Close()
		{
			StringBuilder logstr;
			// The close is logged before it happens, with the same hash code that Connect logs, so
			// open and close lines can be paired.
			if (_dbConnection != null)
			{
				logstr = new StringBuilder();
				logstr.Append("\n");
				logstr.Append("  Connection(" + _dbConnection.GetHashCode().ToString() + ") closed\n");
				LogHelper.Info(logstr.ToString());
				_dbConnection.Close();
			}
			// Commit and Rollback clear this field, so a transaction still held here was never
			// finished and is disposed.
			if (_dbTransaction != null)
			{
				_dbTransaction.Dispose();
			}
		}

        #endregion

        #region 通常query 预备语句查询 Stored Procedure 方法
        /// <summary>
		/// Queryインスタンス定義
		/// </summary>
		/// <param name="argCommandText"></param>
		/// <returns></returns>
		public Query CreateQuery(string argCommandText)
		{
			//connectして
			Connect();

			//クエリー定義
			Query query = new Query(this, argCommandText);

			//戻す
			return query;
		}

		/// <summary>
		/// 実行SQL分の定義
		/// </summary>
		/// <param name="argCommandText"></param>
		/// <returns>PreparedQuery</returns>
		public PreparedQuery CreatePreparedQuery(string argCommandText)
		{
			//connectして
			Connect();

			//PreparedQuery定義
			PreparedQuery query = _provider.CreatePreparedQuery(this, argCommandText);

			//戻す
			return query;
		}

		/// <summary>
		/// 调用ストアドプロシージャーのインスタンス定義
		/// </summary>
		/// <param name="argStoredProcedureId">调用ストアドプロシージャーの名前</param>
		/// <returns>StoredProcedureQuery</returns>
		public StoredProcedureQuery CreateStoredProcedureQuery(string argStoredProcedureId)
		{
			//connectして
			Connect();

			//调用StoredProcedureQueryの定義
			StoredProcedureQuery commStoreProcQuery = _provider.CreateStoredProcedureQuery(this, argStoredProcedureId);

			//戻す
			return commStoreProcQuery;
		}
		#endregion
	}
}
