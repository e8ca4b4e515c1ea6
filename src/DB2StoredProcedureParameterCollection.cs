using System;
using System.Data;

namespace Priralor.Connection
{
	/// <summary>
	/// DB2用ストアドプロシージャパラメータの管理を行うクラス
	/// </summary>
	public class DB2StoredProcedureParameterCollection : StoredProcedureParameterCollection
	{
		/// <summary>
		/// Set once by the constructor; every indexer and SetParameter call goes through this
		/// command, so the collection works only with an iDB2Command.
		/// </summary>
		protected IBM.Data.DB2.iSeries.iDB2Command _db2Command = null;

		/// <summary>
		/// パラメータの取得
		/// </summary>
		/// <param name="argParamName">パラメータ名</param>
		/// <returns>パラメータの内容</returns>
		public override IDbDataParameter this[string argParamName]
		{
			get
			{
				// Callers pass the bare name; the "@" prefix must match the one SetParameter adds,
				// or the lookup finds nothing.
				string paramName = "@" + argParamName;
				return this._db2Command.Parameters[paramName];
			}
		}

		/// <summary>
		/// パラメータの取得
		/// </summary>
		/// <param name="argIndex">パラメータインデックス</param>
		/// <returns>パラメータの内容</returns>
		public override IDbDataParameter this[int argIndex]
		{
			get
			{
				// Positions follow the order in which the Set methods were called, since each call
				// appends one parameter.
				return this._db2Command.Parameters[argIndex];
			}
		}

		/// <summary>
		/// Parameter int設定
		/// </summary>
		/// <param name="argParamName">parameter name</param>
		/// <param name="argParamValue">parameter value</param>
		/// <param name="argSize">parameter size</param>
		/// <param name="argDirection">parameter direction</param>
		public override void SetInt(string argParamName, int argParamValue, int argSize, ParameterDirection argDirection)
		{
			// Each typed setter only picks the iDB2 type; the name, size and direction go
			// unchanged to SetParameter.
			this.SetParameter(argParamName, argParamValue, IBM.Data.DB2.iSeries.iDB2DbType.iDB2Integer, argSize, argDirection);
		}

		/// <summary>
		/// Parameter int設定(use db null)
		/// </summary>
		/// <param name="argParamName">parameter name</param>
		/// <param name="argSize">parameter size</param>
		/// <param name="argDirection">parameter direction</param>
		public override void SetInt(string argParamName, int argSize, ParameterDirection argDirection)
		{
			this.SetParameter(argParamName, IBM.Data.DB2.iSeries.iDB2DbType.iDB2Integer, argSize, argDirection);
		}

		/// <summary>
		/// Parameter long設定
		/// </summary>
		/// <param name="argParamName">parameter name</param>
		/// <param name="argParamValue">parameter value</param>
		/// <param name="argSize">parameter size</param>
		/// <param name="argDirection">parameter direction</param>
		public override void SetLong(string argParamName, long argParamValue, int argSize, ParameterDirection argDirection)
		{
			// long maps to iDB2BigInt here, so a value keeps all 64 bits.
			this.SetParameter(argParamName, argParamValue, IBM.Data.DB2.iSeries.iDB2DbType.iDB2BigInt, argSize, argDirection);
		}

		/// <summary>
		/// Parameter long設定(use db null)
		/// </summary>
		/// <param name="argParamName">parameter name</param>
		/// <param name="argSize">parameter size</param>
		/// <param name="argDirection">parameter direction</param>
		public override void SetLong(string argParamName, int argSize, ParameterDirection argDirection)
		{
			this.SetParameter(argParamName, IBM.Data.DB2.iSeries.iDB2DbType.iDB2BigInt, argSize, argDirection);
		}

		/// <summary>
		/// Parameter double設定
		/// </summary>
		/// <param name="argParamName">parameter name</param>
		/// <param name="argParamValue">parameter value</param>
		/// <param name="argSize">parameter size</param>
		/// <param name="argDirection">parameter direction</param>
		public override void SetDouble(string argParamName, double argParamValue, int argSize, ParameterDirection argDirection)
		{
			// double is sent as iDB2Double, the same type the null overload below uses.
			this.SetParameter(argParamName, argParamValue, IBM.Data.DB2.iSeries.iDB2DbType.iDB2Double, argSize, argDirection);
		}

		/// <summary>
		/// Parameter double設定(use db null)
		/// </summary>
		/// <param name="argParamName">parameter name</param>
		/// <param name="argSize">parameter size</param>
		/// <param name="argDirection">parameter direction</param>
		public override void SetDouble(string argParamName, int argSize, ParameterDirection argDirection)
		{
			this.SetParameter(argParamName, IBM.Data.DB2.iSeries.iDB2DbType.iDB2Double, argSize, argDirection);
		}

		/// <summary>
		/// Parameter decimal設定
		/// </summary>
		/// <param name="argParamName">parameter name</param>
		/// <param name="argParamValue">parameter value</param>
		/// <param name="argSize">parameter size</param>
		/// <param name="argDirection">parameter direction</param>
		public override void SetDecimal(string argParamName, decimal argParamValue, int argSize, ParameterDirection argDirection)
		{
			this.SetParameter(argParamName, argParamValue, IBM.Data.DB2.iSeries.iDB2DbType.iDB2Decimal, argSize, argDirection);
		}

		/// <summary>
		/// Parameter decimal設定(use db null)
		/// </summary>
		/// <param name="argParamName">parameter name</param>
		/// <param name="argSize">parameter size</param>
		/// <param name="argDirection">parameter direction</param>
		public override void SetDecimal(string argParamName, int argSize, ParameterDirection argDirection)
		{
			this.SetParameter(argParamName, IBM.Data.DB2.iSeries.iDB2DbType.iDB2Decimal, argSize, argDirection);
		}

		/// <summary>
		/// Parameter string設定
		/// </summary>
		/// <param name="argParamName">parameter name</param>
		/// <param name="argParamValue">parameter value</param>
		/// <param name="argSize">parameter size</param>
		/// <param name="argDirection">parameter direction</param>
		public override void SetString(string argParamName, string argParamValue, int argSize, ParameterDirection argDirection)
		{
			// Strings are sent as iDB2Char with the caller's size, so argSize must cover the
			// longest value passed.
			this.SetParameter(argParamName, argParamValue, IBM.Data.DB2.iSeries.iDB2DbType.iDB2Char, argSize, argDirection);
		}

		/// <summary>
		/// Parameter string設定(use db null)
		/// </summary>
		/// <param name="argParamName">parameter name</param>
		/// <param name="argSize">parameter size</param>
		/// <param name="argDirection">parameter direction</param>
		public override void SetString(string argParamName, int argSize, ParameterDirection argDirection)
		{
			this.SetParameter(argParamName, IBM.Data.DB2.iSeries.iDB2DbType.iDB2Char, argSize, argDirection);
		}

		/// <summary>
		/// Parameter date設定
		/// </summary>
		/// <param name="argParamName">parameter name</param>
		/// <param name="argParamValue">parameter value</param>
		/// <param name="argSize">parameter size</param>
		/// <param name="argDirection">parameter direction</param>
		public override void SetDate(string argParamName, DateTime argParamValue, int argSize, ParameterDirection argDirection)
		{
			// DateTime values go as iDB2TimeStamp, so the time of day is sent along with the date.
			this.SetParameter(argParamName, argParamValue, IBM.Data.DB2.iSeries.iDB2DbType.iDB2TimeStamp, argSize, argDirection);
		}

		/// <summary>
		/// Parameter date設定(use db null)
		/// </summary>
		/// <param name="argParamName">parameter name</param>
		/// <param name="argSize">parameter size</param>
		/// <param name="argDirection">parameter direction</param>
		public override void SetDate(string argParamName, int argSize, ParameterDirection argDirection)
		{
			this.SetParameter(argParamName, IBM.Data.DB2.iSeries.iDB2DbType.iDB2TimeStamp, argSize, argDirection);
		}

		/// <summary>
		/// Parameter設定(有效SQL文のみ実装)
		/// </summary>
		/// <param name="argParamName">parameter name</param>
		/// <param name="argParamValue">parameter value</param>
		/// <param name="argDbType">parameter db type</param>
		/// <param name="argSize">parameter size</param>
		/// <param name="argDirection">parameter direction</param>
		protected override void SetParameter(string argParamName, object argParamValue, object argDbType, int argSize, ParameterDirection argDirection)
		{
			IBM.Data.DB2.iSeries.iDB2Parameter param = null;
			// The "@" prefix is added here, so the name given to the indexer must be the same bare
			// name.
			string paramName = "@" + argParamName;
			// argDbType must be an iDB2DbType, or the cast throws InvalidCastException; the typed
			// setters always pass one.
			param = new IBM.Data.DB2.iSeries.iDB2Parameter(paramName, (IBM.Data.DB2.iSeries.iDB2DbType)argDbType, argSize, argDirection, false, 0, 0, string.Empty, DataRowVersion.Default, null);
			// Value is set after construction; an output parameter still takes this value as its
			// initial input.
			param.Value = argParamValue;
			//パラメータを追加します
			this._db2Command.Parameters.Add(param);
		}

		/// <summary>
		/// Parameter設定use db null(有效SQL文のみ実装)
		/// </summary>
		/// <param name="argParamName">parameter name</param>
		/// <param name="argDbType">parameter db type</param>
		/// <param name="argSize">parameter size</param>
		/// <param name="argDirection">parameter direction</param>
		protected override void SetParameter(string argParamName, object argDbType, int argSize, ParameterDirection argDirection)
		{
			// This overload never sets Value, so the parameter goes out with no value: used for
			// nulls and for pure output parameters.
			IBM.Data.DB2.iSeries.iDB2Parameter param = null;
			string paramName = "@" + argParamName;
			param = new IBM.Data.DB2.iSeries.iDB2Parameter(paramName, (IBM.Data.DB2.iSeries.iDB2DbType)argDbType, argSize, argDirection, false, 0, 0, string.Empty, DataRowVersion.Default, null);
			//パラメータを追加します
			this._db2Command.Parameters.Add(param);
		}

		/// <summary>
		/// DB2用ストアドプロシージャパラメータの管理を行うクラス
		/// </summary>
		/// <param name="argCommand">Commandオブジェクト</param>
		public DB2StoredProcedureParameterCollection(IDbCommand argCommand) : base(argCommand)
		{
			// The cast throws InvalidCastException if a command from another provider is passed.
			this._db2Command = (IBM.Data.DB2.iSeries.iDB2Command)argCommand;
		}
	}
}
