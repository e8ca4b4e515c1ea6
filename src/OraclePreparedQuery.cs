/*
 * Binds values to an Oracle command whose SQL uses numbered placeholders ':0', ':1' and so on,
 * mapping each typed setter to an OracleType. A name is looked up in _sqlParameters, and the value
 * and type go to every command-parameter index in its ParameterList. Null or empty strings and
 * DateTime.MinValue dates are bound as DBNull. Setters without a value prepare positions for
 * adapter-driven binding from row columns.
 */
using System;
using System.Data;
using System.Data.OracleClient;

namespace Priralor.Connection
{
	#region 类说明

	/// <summary>
	/// ★概要
	/// 　クラス名　：　OraclePreparedQuery
	/// 　説明　: OracleのPreparedQuery
	/// 　バージョン　：　１．０
	/// 　作成日付　：　2003/10/20
	/// ★使用方法
	/// 　PreparedQueryクラスを継承して構築
	/// 　各パラメータ設定の範囲に応じてOracleDbTypeを設定
	///  各パラメータ設定の対応
    /// ★制约
    /// 　なし
	/// </summary>
	#endregion
    [Obsolete("this class has been discarded.")]
    public class OraclePreparedQuery : PreparedQuery
	{
		public OraclePreparedQuery(IDataAccess argDataAccess, string argCommandText)
			: base(argDataAccess, argCommandText)
		{
		}

		/// <summary>
		/// 整数型参数设定
		/// </summary>
		/// <param name="argParamName"></param>
		/// <param name="argParamValue"></param>
		public override void SetInt(string argParamName, int argParamValue)
		{
			// Int32 matches the 32-bit C# int.
			SetParameter(argParamName, OracleType.Int32, argParamValue);
		}

		public override void SetInt(string argParamName)
		{
			SetParameter(argParamName, OracleType.Int32);
		}

		/// <summary>
		/// 长整数型参数设定
		/// </summary>
		/// <param name="argParamName"></param>
		/// <param name="argParamValue"></param>
		public override void SetLong(string argParamName, long argParamValue)
		{
			// Longs are bound as Number, so a value keeps all 64 bits.
			SetParameter(argParamName, OracleType.Number, argParamValue);
		}

		public override void SetLong(string argParamName)
		{
			SetParameter(argParamName, OracleType.Number);
		}
		/// <summary>
		/// 浮点数型参数设定
		/// </summary>
		/// <param name="argParamName"></param>
		/// <param name="argParamValue"></param>
		public override void SetDouble(string argParamName, double argParamValue)
		{
			SetParameter(argParamName, OracleType.Double, argParamValue);
		}		

		public override void SetDouble(string argParamName)
		{
			SetParameter(argParamName, OracleType.Double);
		}
		/// <summary>
		/// 小数型参数设定
		/// </summary>
		/// <param name="argParamName"></param>
		/// <param name="argParamValue"></param>
		public override void SetDecimal(string argParamName, decimal argParamValue)
		{
			// Number keeps decimal digits exactly, so 0.1m is sent as 0.1 rather than a binary
			// approximation.
			SetParameter(argParamName, OracleType.Number, argParamValue);
		}

		public override void SetDecimal(string argParamName)
		{
			SetParameter(argParamName, OracleType.Number);
		}

		/// <summary>
		/// 字符串型参数设定
		/// </summary>
		/// <param name="argParamName"></param>
		/// <param name="argParamValue"></param>
		public override void SetString(string argParamName, string argParamValue)
		{
			// Empty text becomes DBNull, as null does.
			if (argParamValue == null || argParamValue == string.Empty)
			{
				SetParameter(argParamName, OracleType.VarChar, Convert.DBNull);
			}
			else
			{
				SetParameter(argParamName, OracleType.VarChar, argParamValue);
			}
		}

		public override void SetString(string argParamName)
		{
			SetParameter(argParamName, OracleType.VarChar);
		}

		/// <summary>
		/// 日期型参数设定
		/// </summary>
		/// <param name="argParamName"></param>
		/// <param name="argParamValue"></param>
		public override void SetDate(string argParamName, DateTime argParamValue)
		{
			// Convert.ToDateTime(null) is DateTime.MinValue, so an unset DateTime is bound as
			// DBNull rather than as year 1.
			if (argParamValue == (DateTime)Convert.ToDateTime(null))
			{
				SetParameter(argParamName, OracleType.DateTime, Convert.DBNull);
			}
			else
			{
				SetParameter(argParamName, OracleType.DateTime, argParamValue);
			}
		}

		public override void SetDate(string argParamName)
		{
			SetParameter(argParamName, OracleType.DateTime);
		}

		/// <summary>
		/// 图象型参数设定
		/// </summary>
		/// <param name="argParamName"></param>
		/// <param name="argParamValue"></param>
		public override void SetImage(string argParamName, byte[] argParamValue)
		{
			// LongRaw carries the byte array as raw binary data.
			SetParameter(argParamName, OracleType.LongRaw, argParamValue);
		}

        public override void SetImage(string argParamName)
        {
            SetParameter(argParamName, OracleType.LongRaw);
        }

		/// <summary>
		/// 参数设置相应的类型DBNull
		/// </summary>
		/// <param name="argParamName">参数key</param>
		/// <param name="argDbType">参数类型</param>
		public override void SetDBNull(string argParamName, CommDbType argDbType)
		{
			// CommDbType values not listed here set nothing.
			switch (argDbType)
			{
				case CommDbType._Int:
					SetParameter(argParamName, OracleType.Int32, Convert.DBNull);
					break;
				case CommDbType._Long:
					SetParameter(argParamName, OracleType.Double, Convert.DBNull);
					break;
				case CommDbType._Double:
					SetParameter(argParamName, OracleType.Double, Convert.DBNull);
					break;
				case CommDbType._Decimal:
					SetParameter(argParamName, OracleType.Double, Convert.DBNull);
                    break;
				case CommDbType._String:
					SetParameter(argParamName, OracleType.VarChar, Convert.DBNull);
					break;
				case CommDbType._Date:
					SetParameter(argParamName, OracleType.DateTime, Convert.DBNull);
					break;
				case CommDbType._Image:
					SetParameter(argParamName, OracleType.LongRaw, Convert.DBNull);
					break;
			}
		}


		/// <summary>
		/// 参数设定
		/// </summary>
		/// <param name="argParamName">SQL文中“？”的序号</param>
		/// <param name="argDbType">参数的类型</param>
		/// <param name="argParamValue">参数值</param>
		protected override void SetParameter(string argParamName, object argDbType, object argParamValue)
		{
			try
			{
				// An unknown name leaves this null and fails with NullReferenceException on the
				// next line, which is rethrown.
				ParameterObject paramterObject = (ParameterObject)_sqlParameters[argParamName];
				// Kept on the ParameterObject so parameter logging can read the value, as in the
				// OLE DB variant.
				paramterObject.ParameValue = argParamValue;
				foreach (int index in paramterObject.ParameterList)
				{
					OracleParameter elementOfParameter = (OracleParameter)_command.Parameters[index];
					elementOfParameter.OracleType = (OracleType)argDbType;
					elementOfParameter.Value = argParamValue;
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
				ParameterObject paramterObject = (ParameterObject)_sqlParameters[argParamName];
				foreach (int index in paramterObject.ParameterList)
				{
					OracleParameter elementOfParameter = (OracleParameter)_command.Parameters[index];
					elementOfParameter.OracleType = (OracleType)argDbType;
					// Maximum size, so string and raw values taken from a source row are not cut
					// short.
					elementOfParameter.Size = int.MaxValue;
					elementOfParameter.SourceVersion = DataRowVersion.Current;
					// The index text serves as the column name, so the parameter at index 1 reads
					// column "1" of the row's current version.
					elementOfParameter.SourceColumn = index.ToString();

					elementOfParameter.OracleType = (OracleType)argDbType;
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
        		
		/// <summary>
		/// 获取参数
		/// </summary>
		/// <param name="argIdx"></param>
		/// <returns></returns>
		protected override string GetParameterStr(int argIdx)
		{
			// Position 0 gives ":0" and position 12 gives ":12".
			return ":" + argIdx.ToString();
		}
	}
}
