/*
 * Sets the values and SQL Server types of the numbered parameters that the base class created when
 * it rewrote each :name placeholder. Each typed setter maps its CLR type to a SqlDbType and calls
 * one of two SetParameter overloads. Those overloads look the name up in _sqlParameters and update
 * every SqlParameter at the indexes recorded for that name. The value overload also stores the
 * value on the ParameterObject, which is what the logging helpers receive. Parameters can only be
 * set after construction, because the placeholder table is built while the constructor runs
 * Initialize.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Priralor.Connection;
using System.Collections;
using System.Data.SqlClient;
namespace Priralor.Connection
{
	/// <summary>
	/// SQL Server Prepared用クエリードライバ
	/// </summary>
	public class SqlServerPreparedQuery : PreparedQuery
	{
		/// <summary>
		/// Sqlserver用Preparedクエリードライバのコンストラクタ
		/// </summary>
		/// <param name="argDataAccess">DataAccessオブジェクト</param>
		/// <param name="argCommandText">SQL Command文</param>
		public SqlServerPreparedQuery(IDataAccess argDataAccess, string argCommandText) : base(argDataAccess, argCommandText)
		{ 
		}

		/// <summary>
		/// Int型のパラメータを設定する（パラメータにはnullを設定可）
		/// </summary>
		/// <param name="argParamName">パラメータ名</param>
		/// <param name="argParamValue">パラメータの値（nullを設定したい時は引数なしのこのメソッドを呼ぶ）</param>
		public override void SetInt(string argParamName, int argParamValue)
		{
			// Int values are bound as SqlDbType.Int at every position where the name appears.
			this.SetParameter(argParamName, SqlDbType.Int, argParamValue);
		}

		/// <summary>
		/// Int型のパラメータを設定する（パラメータにはnullを設定する）
		/// </summary>
		/// <param name="argParamName">パラメータ名</param>
		public override void SetInt(string argParamName)
		{
			this.SetParameter(argParamName, SqlDbType.Int);
		}

		/// <summary>
		/// Long型のパラメータを設定する（パラメータにはnullを設定可）
		/// </summary>
		/// <param name="argParamName">パラメータ名</param>
		/// <param name="argParamValue">パラメータの値（nullを設定したい時は引数なしのこのメソッドを呼ぶ）</param>
		public override void SetLong(string argParamName, long argParamValue)
		{
			// long is sent as SqlDbType.BigInt, so a value keeps all 64 bits.
			this.SetParameter(argParamName, SqlDbType.BigInt, argParamValue);
		}

		/// <summary>
		/// Long型のパラメータを設定する（パラメータにはnullを設定）
		/// </summary>
		/// <param name="argParamName">パラメータ名</param>
		public override void SetLong(string argParamName)
		{
			this.SetParameter(argParamName, SqlDbType.BigInt);
		}

		/// <summary>
		/// Double型のパラメータを設定する（パラメータにはnullを設定可）
		/// </summary>
		/// <param name="argParamName">パラメータ名</param>
		/// <param name="argParamValue">パラメータの値（nullを設定したい時は引数なしのこのメソッドを呼ぶ）</param>
		public override void SetDouble(string argParamName, double argParamValue)
		{
			// double maps to SqlDbType.Float, for both this overload and the null overload below.
			this.SetParameter(argParamName, SqlDbType.Float, argParamValue);
		}

		/// <summary>
		/// Double型のパラメータを設定する（パラメータにはnullを設定）
		/// </summary>
		/// <param name="argParamName">パラメータ名</param>
		public override void SetDouble(string argParamName)
		{
			this.SetParameter(argParamName, SqlDbType.Float);
		}

		/// <summary>
		/// Decimal型のパラメータを設定する（パラメータにはnullを設定可）
		/// </summary>
		/// <param name="argParamName">パラメータ名</param>
		/// <param name="argParamValue">パラメータの値（nullを設定したい時は引数なしのこのメソッドを呼ぶ）</param>
		public override void SetDecimal(string argParamName, decimal argParamValue)
		{
			this.SetParameter(argParamName, SqlDbType.Decimal, argParamValue);
		}

		/// <summary>
		/// Decimal型のパラメータを設定する（パラメータにはnullを設定する）
		/// </summary>
		/// <param name="argParamName">パラメータ名</param>
		public override void SetDecimal(string argParamName)
		{
			this.SetParameter(argParamName, SqlDbType.Decimal);
		}

		/// <summary>
		/// String型のパラメータを設定する（パラメータにはnullを設定可）
		/// </summary>
		/// <param name="argParamName">パラメータ名</param>
		/// <param name="argParamValue">パラメータの値（nullを設定したい時は引数なしのこのメソッドを呼ぶ）</param>
		public override void SetString(string argParamName, string argParamValue)
		{
			// Null and the empty string are both sent as DBNull, so an empty string never reaches
			// the database as a value. For example, SetString("NAME", "") binds NULL.
			if (argParamValue == null || argParamValue == string.Empty)
			{
				this.SetParameter(argParamName, SqlDbType.VarChar, Convert.DBNull);
			}
			else
			{
				this.SetParameter(argParamName, SqlDbType.VarChar, argParamValue);
			}
		}

		/// <summary>
		/// String型のパラメータを設定する（パラメータにはnullを設定）
		/// </summary>
		/// <param name="argParamName">パラメータ名</param>
		public override void SetString(string argParamName)
		{
			this.SetParameter(argParamName, SqlDbType.VarChar);
		}

		/// <summary>
		/// DateTime型のパラメータを設定する（パラメータにはnullを設定可）
		/// </summary>
		/// <param name="argParamName">パラメータ名</param>
		/// <param name="argParamValue">パラメータの値（nullを設定したい時は引数なしのこのメソッドを呼ぶ）</param>
		public override void SetDate(string argParamName, DateTime argParamValue)
		{
			// Convert.ToDateTime of a null string yields DateTime.MinValue. A default DateTime is
			// therefore sent as DBNull, and any other value is sent as itself.
			if (argParamValue == Convert.ToDateTime((string)null))
			{
				this.SetParameter(argParamName, SqlDbType.DateTime, Convert.DBNull);
			}
			else
			{
				this.SetParameter(argParamName, SqlDbType.DateTime, argParamValue);
			}
		}

		/// <summary>
		/// DateTime型のパラメータを設定する（パラメータにはnullを設定）
		/// </summary>
		/// <param name="argParamName">パラメータ名</param>
		public override void SetDate(string argParamName)
		{
			this.SetParameter(argParamName, SqlDbType.DateTime);
		}

		/// <summary>
		/// Byte[]型のパラメータを設定する（パラメータにはnullを設定可）
		/// </summary>
		/// <param name="argParamName">パラメータ名</param>
		/// <param name="argParamValue">パラメータ</param>
		public override void SetImage(string argParamName, byte[] argParamValue)
		{
			// Byte arrays are bound as SqlDbType.Image with the array as given.
			this.SetParameter(argParamName, SqlDbType.Image, argParamValue);
		}

		/// <summary>
		/// Byte[]型のパラメータを設定する（パラメータにはnullを設定）
		/// </summary>
		/// <param name="argParamName">パラメータ名</param>
		public override void SetImage(string argParamName)
		{
			this.SetParameter(argParamName, SqlDbType.Image);
		}

		/// <summary>
		/// null专用パラメー夕(有效SQL操作のみ実装)
		/// </summary>
		/// <param name="argParamName">パラメータ名</param>
		/// <param name="argDbType">パラメータDB類型</param>
		public override void SetDBNull(string argParamName, CommDbType argDbType)
		{
			// Maps the common type to a SqlDbType and binds DBNull. A type not listed here leaves
			// the parameters untouched.
			switch (argDbType)
			{
				case CommDbType._Int:
					this.SetParameter(argParamName, SqlDbType.Int, Convert.DBNull);
					break;
				case CommDbType._Long:
					this.SetParameter(argParamName, SqlDbType.Float, Convert.DBNull);
					break;
				case CommDbType._Double:
					this.SetParameter(argParamName, SqlDbType.Float, Convert.DBNull);
					break;
				case CommDbType._Decimal:
					this.SetParameter(argParamName, SqlDbType.Decimal, Convert.DBNull);
					break;
				case CommDbType._String:
					this.SetParameter(argParamName, SqlDbType.VarChar, Convert.DBNull);
					break;
				case CommDbType._Date:
					this.SetParameter(argParamName, SqlDbType.DateTime, Convert.DBNull);
					break;
				case CommDbType._Image:
					this.SetParameter(argParamName, SqlDbType.Image, Convert.DBNull);
					break;
			}
		}

		/// <summary>
		/// Parameter設定(有效SQL操作のみ実装)
		/// </summary>
		/// <param name="argParamName">パラメータ名</param>
		/// <param name="argDbType">パラメータDB類型</param>
		/// <param name="argParamValue">パラメータ値</param>
		protected override void SetParameter(string argParamName, object argDbType, object argParamValue)
		{
			try
			{
				// The name must have appeared as a :name placeholder in the command text.
				// Otherwise the lookup gives null and the next line throws.
				ParameterObject param = (ParameterObject)this._sqlParameters[argParamName];
				param.ParameValue = argParamValue;

                // One name can map to several placeholders. For example, ":ID" used at positions 0
                // and 3 sets both @0 and @3 to the same type and value.
                foreach (int idx in param.ParameterList)
				{
                    // The parameter collection is indexed as an IList, and each entry must be a
                    // SqlParameter, so the command has to come from a SQL Server connection.
                    SqlParameter param1 = (SqlParameter)((IList)this._command.Parameters)[idx];
                    param1.SqlDbType = (SqlDbType)argDbType;
					param1.Value = argParamValue;
				}
			}
			catch (Exception exception)
			{
				throw exception;
			}
		}

		/// <summary>
		/// Parameter設定(null設定専用=>parameter value is string.Empty,DBNullの場合)
		/// </summary>
		/// <param name="argParamName">パラメータ名</param>
		/// <param name="argDbType">パラメータDB類型</param>
		protected override void SetParameter(string argParamName, object argDbType)
		{
			try
			{
				// The same lookup rule applies as in the value overload: a name with no
				// placeholder throws here.
				ParameterObject param = (ParameterObject)this._sqlParameters[argParamName];
				foreach (int idx in param.ParameterList)
				{
                    SqlParameter param1 = (SqlParameter)((IList)this._command.Parameters)[idx];
					param1.SqlDbType = (SqlDbType)argDbType;
					// The size is int.MaxValue. Each parameter's SourceColumn becomes its own
					// index as text, for example "3" for @3.
					param1.Size = 2147483647;
					param1.SourceVersion = DataRowVersion.Current;
					param1.SourceColumn = idx.ToString();
					param1.SqlDbType = (SqlDbType)argDbType;
				}
			}
			catch (Exception exception)
			{
				throw exception;
			}
		}

		/// <summary>
		/// 获取tag记号来的dbParameter字符串
		/// </summary>
		protected override string GetParameterStr(int argIdx)
		{
			// Names placeholders by position with SQL Server's @ prefix, so index 2 becomes "@2".
			// The base class uses this string both in the rewritten command text and as the
			// parameter name.
			return "@" + argIdx.ToString();
		}
	}
}
