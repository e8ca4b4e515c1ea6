/*
 * Binds values to an OLE DB command whose SQL uses positional '?' markers, mapping each typed
 * setter to an OleDbType. A parameter name is looked up in _sqlParameters to get a ParameterObject
 * whose ParameterList gives the command-parameter indices to fill, and each of those positions
 * gets the same type and value. Setters that take a value bind it directly. Setters without one
 * prepare the positions so a data adapter can fill them from row columns. Null or empty strings
 * and DateTime.MinValue dates are sent as DBNull.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace Priralor.Connection
{
	#region 类说明
	/// <summary>
	/// 概要
	/// クラス名　：　OlePreparedQuery
	/// 説明　: OLE DBのPreparedQuery
	/// バージョン　：　１．０
	/// 作成日付　：　2005/05/25
	/// 処理概要 :Oleデータベースアクセス過程に必要な処理
	///  各パラメータ設定の範囲に応じてOleDbTypeを設定
	///  各パラメータ設定の対応
	/// </summary>
	#endregion
    [Obsolete("this class has been discarded.")]
    public class OlePreparedQuery : PreparedQuery
    {
        /// <summary>
        /// The _command and _sqlParameters fields used below belong to the base class.
        /// </summary>
        public OlePreparedQuery(IDataAccess argDataAccess, string argCommandText)
            : base(argDataAccess, argCommandText)
        {
        }

        /// <summary>
        /// 整数型パラメータ設定
        /// </summary>
        /// <param name="argKey"></param>
        /// <param name="argValue"></param>
        public override void SetInt(string argKey, int argValue)
        {
            // Integer is the 32-bit OLE DB type matching a C# int.
            SetParameter(argKey, OleDbType.Integer, argValue);
        }

        public override void SetInt(string argParamName)
        {
            SetParameter(argParamName, OleDbType.Integer);
        }

        /// <summary>
        /// 長整数型パラメータ設定
        /// </summary>
        /// <param name="argKey"></param>
        /// <param name="argValue"></param>
        public override void SetLong(string argKey, long argValue)
        {
            // Long values are carried as BigInt, so they keep all 64 bits.
            SetParameter(argKey, OleDbType.BigInt, argValue);
        }

        public override void SetLong(string argParamName)
        {
            SetParameter(argParamName, OleDbType.BigInt);
        }
        /// <summary>
        /// 浮動小数点型のパラメータ設定
        /// </summary>
        /// <param name="argKey"></param>
        /// <param name="argValue"></param>
        public override void SetDouble(string argKey, double argValue)
        {
            SetParameter(argKey, OleDbType.Double, argValue);
        }

        public override void SetDouble(string argParamName)
        {
            SetParameter(argParamName, OleDbType.Double);
        }
        /// <summary>
        /// 小数型のパラメータ設定
        /// </summary>
        /// <param name="argKey"></param>
        /// <param name="argValue"></param>
        public override void SetDecimal(string argKey, decimal argValue)
        {
            SetParameter(argKey, OleDbType.Decimal, argValue);
        }

        public override void SetDecimal(string argParamName)
        {
            SetParameter(argParamName, OleDbType.Decimal);
        }
        /// <summary>
        /// 文字列型のパラメータ設定
        /// </summary>
        /// <param name="argKey"></param>
        /// <param name="argValue"></param>
        public override void SetString(string argKey, string argValue)
        {
            // Empty text is treated like null and stored as DBNull, so this setter never sends ''
            // to the database.
            if (argValue == null || argValue == string.Empty)
            {
                SetParameter(argKey, OleDbType.VarChar, Convert.DBNull);
            }
            else
            {
                SetParameter(argKey, OleDbType.VarChar, argValue);
            }
        }

        public override void SetString(string argParamName)
        {
            SetParameter(argParamName, OleDbType.VarChar);
        }

        /// <summary>
        /// 日付型のパラメータ設定
        /// </summary>
        /// <param name="argKey"></param>
        /// <param name="argValue"></param>
        public override void SetDate(string argKey, DateTime argValue)
        {
            //日付型のパラメータ設定
            SetParameter(argKey, OleDbType.DBDate, argValue);            

            //日付型のパラメータが設定されていない場合
            if (argValue == (DateTime)Convert.ToDateTime(null))
            {
                //OleDbType.DBDateに相応するパラメータ値にDBNullを設定する
                SetParameter(argKey, OleDbType.DBDate, Convert.DBNull);
            }
            else
            {
                //OleDbType.DBDateに相応するパラメータ値に値を設定する
                SetParameter(argKey, OleDbType.DBDate, argValue);
            }
        }

        /// <summary>
        /// Valueless setters only set the type and source mapping; the value arrives later from a
        /// DataRow.
        /// </summary>
        public override void SetDate(string argParamName)
        {
            SetParameter(argParamName, OleDbType.DBDate);
        }

        /// <summary>
        /// 画像型のパラメータ設定
        /// </summary>
        /// <param name="argKey"></param>
        /// <param name="argValue"></param>
        public override void SetImage(string argKey, byte[] argValue)
        {
            // The byte array is bound as given; a null array is passed as null, not turned into
            // DBNull.
            SetParameter(argKey, OleDbType.Binary, argValue);
        }

        public override void SetImage(string argParamName)
        {
            SetParameter(argParamName, OleDbType.VarBinary);
        }

        /// <summary>
        /// パラメータを対応するタイプのDBNullに設定します
        /// </summary>
        /// <param name="argParamName"></param>
        /// <param name="argDbType"></param>
        public override void SetDBNull(string argParamName, CommDbType argDbType)
        {
            // CommDbType values not listed here leave the parameter untouched.
            switch (argDbType)
            {
                case CommDbType._Int:
                    SetParameter(argParamName, OleDbType.Integer, Convert.DBNull);
                    break;
                case CommDbType._Long:
                    SetParameter(argParamName, OleDbType.Double, Convert.DBNull);
                    break;
                case CommDbType._Double:
                    SetParameter(argParamName, OleDbType.Double, Convert.DBNull);
                    break;
                case CommDbType._Decimal:
                    SetParameter(argParamName, OleDbType.Decimal, Convert.DBNull);
                    break;
                case CommDbType._String:
                    SetParameter(argParamName, OleDbType.VarChar, Convert.DBNull);
                    break;
                case CommDbType._Date:
                    SetParameter(argParamName, OleDbType.DBDate, Convert.DBNull);
                    break;
                case CommDbType._Image:
                    SetParameter(argParamName, OleDbType.Binary, Convert.DBNull);
                    break;
            }
        }

        /// <summary>
        /// 参数设定
        /// </summary>
        /// <param name="argParamName">SQL分中“？”的数目</param>
        /// <param name="argDbType">参数的种类</param>
        /// <param name="argValue">参数值</param>
        protected override void SetParameter(string argParamName, object argDbType, object argValue)
        {
            try
            {
                // A name missing from _sqlParameters yields null here, and the next line then
                // throws NullReferenceException, which is rethrown to the caller.
                ParameterObject paramterObject = (ParameterObject)_sqlParameters[argParamName];
                // The value is also kept on the ParameterObject; InsertLog reads ParameValue when
                // it writes parameter text to the SQL log.
                paramterObject.ParameValue = argValue;
                // Example: a name at indices 0 and 2 sets both OleDbParameters to the same type
                // and value.
                foreach (int index in paramterObject.ParameterList)
                {
                    OleDbParameter elementOfParameter = (OleDbParameter)_command.Parameters[index];
                    elementOfParameter.OleDbType = (OleDbType)argDbType;
                    elementOfParameter.Value = argValue;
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
                    OleDbParameter elementOfParameter = (OleDbParameter)_command.Parameters[index];
                    elementOfParameter.OleDbType = (OleDbType)argDbType;
                    // int.MaxValue lets variable-length types accept a source value of any length.
                    elementOfParameter.Size = int.MaxValue;
                    elementOfParameter.SourceVersion = DataRowVersion.Current;
                    // SourceColumn is the index as text, so when a data adapter runs the command,
                    // the parameter at index 3 takes its value from the current version of the
                    // column named "3".
                    elementOfParameter.SourceColumn = index.ToString();

                    elementOfParameter.OleDbType = (OleDbType)argDbType;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// パラメータを取る
        /// </summary>
        /// <param name="argIdx"></param>
        /// <returns></returns>
        protected override string GetParameterStr(int argIdx)
        {
            // OLE DB binds by order, so each placeholder is '?' and argIdx is ignored.
            return "?";
        }
    }
}
