using System;
using System.Data;

namespace Priralor.Connection
{
	/// <summary>
	/// ストアドプロシージャ用DBパラメータの管理を行うクラス
	/// </summary>
	public abstract class StoredProcedureParameterCollection
	{
		/// <summary>
		/// パラメータの取得
		/// </summary>
		/// <param name="argParamName">パラメータ名</param>
		/// <returns>パラメータの内容</returns>
		public abstract IDbDataParameter this[string argParamName] { get; }

		/// <summary>
		/// パラメータの取得
		/// </summary>
		/// <param name="argIndex">パラメータインデックス</param>
		/// <returns>パラメータの内容</returns>
		public abstract IDbDataParameter this[int argIndex] { get; }

		/// <summary>
		/// Parameter int設定
		/// </summary>
		/// <param name="argParamName">parameter name</param>
		/// <param name="argParamValue">parameter value</param>
		/// <param name="argSize">parameter size</param>
		/// <param name="argDirection">parameter direction</param>
		public abstract void SetInt(string argParamName, int argParamValue, int argSize, ParameterDirection argDirection);

		/// <summary>
		/// Parameter int設定(use db null)
		/// </summary>
		/// <param name="argParamName">parameter name</param>
		/// <param name="argSize">parameter size</param>
		/// <param name="argDirection">parameter direction</param>
		public abstract void SetInt(string argParamName, int argSize, ParameterDirection argDirection);

		/// <summary>
		/// Parameter long設定
		/// </summary>
		/// <param name="argParamName">parameter name</param>
		/// <param name="argParamValue">parameter value</param>
		/// <param name="argSize">parameter size</param>
		/// <param name="argDirection">parameter direction</param>
		public abstract void SetLong(string argParamName, long argParamValue, int argSize, ParameterDirection argDirection);

		/// <summary>
		/// Parameter long設定(use db null)
		/// </summary>
		/// <param name="argParamName">parameter name</param>
		/// <param name="argSize">parameter size</param>
		/// <param name="argDirection">parameter direction</param>
		public abstract void SetLong(string argParamName, int argSize, ParameterDirection argDirection);

		/// <summary>
		/// Parameter double設定
		/// </summary>
		/// <param name="argParamName">parameter name</param>
		/// <param name="argParamValue">parameter value</param>
		/// <param name="argSize">parameter size</param>
		/// <param name="argDirection">parameter direction</param>
		public abstract void SetDouble(string argParamName, double argParamValue, int argSize, ParameterDirection argDirection);

		/// <summary>
		/// Parameter double設定(use db null)
		/// </summary>
		/// <param name="argParamName">parameter name</param>
		/// <param name="argSize">parameter size</param>
		/// <param name="argDirection">parameter direction</param>
		public abstract void SetDouble(string argParamName, int argSize, ParameterDirection argDirection);

		/// <summary>
		/// Parameter decimal設定
		/// </summary>
		/// <param name="argParamName">parameter name</param>
		/// <param name="argParamValue">parameter value</param>
		/// <param name="argSize">parameter size</param>
		/// <param name="argDirection">parameter direction</param>
		public abstract void SetDecimal(string argParamName, decimal argParamValue, int argSize, ParameterDirection argDirection);

		/// <summary>
		/// Parameter decimal設定(use db null)
		/// </summary>
		/// <param name="argParamName">parameter name</param>
		/// <param name="argSize">parameter size</param>
		/// <param name="argDirection">parameter direction</param>
		public abstract void SetDecimal(string argParamName, int argSize, ParameterDirection argDirection);

		/// <summary>
		/// Parameter string設定
		/// </summary>
		/// <param name="argParamName">parameter name</param>
		/// <param name="argParamValue">parameter value</param>
		/// <param name="argSize">parameter size</param>
		/// <param name="argDirection">parameter direction</param>
		public abstract void SetString(string argParamName, string argParamValue, int argSize, ParameterDirection argDirection);

		/// <summary>
		/// Parameter string設定(use db null)
		/// </summary>
		/// <param name="argParamName">parameter name</param>
		/// <param name="argSize">parameter size</param>
		/// <param name="argDirection">parameter direction</param>
		public abstract void SetString(string argParamName, int argSize, ParameterDirection argDirection);

		/// <summary>
		/// Parameter date設定
		/// </summary>
		/// <param name="argParamName">parameter name</param>
		/// <param name="argParamValue">parameter value</param>
		/// <param name="argSize">parameter size</param>
		/// <param name="argDirection">parameter direction</param>
		public abstract void SetDate(string argParamName, DateTime argParamValue, int argSize, ParameterDirection argDirection);

		/// <summary>
		/// Parameter date設定(use db null)
		/// </summary>
		/// <param name="argParamName">parameter name</param>
		/// <param name="argSize">parameter size</param>
		/// <param name="argDirection">parameter direction</param>
		public abstract void SetDate(string argParamName, int argSize, ParameterDirection argDirection);

		/// <summary>
		/// Parameter設定(有效SQL文のみ実装)
		/// </summary>
		/// <param name="argParamName">parameter name</param>
		/// <param name="argParamValue">parameter value</param>
		/// <param name="argDbType">parameter db type</param>
		/// <param name="argSize">parameter size</param>
		/// <param name="argDirection">parameter direction</param>
		protected abstract void SetParameter(string argParamName, object argParamValue, object argDbType, int argSize, ParameterDirection argDirection);

		/// <summary>
		/// Parameter設定use db null(有效SQL文のみ実装)
		/// </summary>
		/// <param name="argParamName">parameter name</param>
		/// <param name="argDbType">parameter db type</param>
		/// <param name="argSize">parameter size</param>
		/// <param name="argDirection">parameter direction</param>
		protected abstract void SetParameter(string argParamName, object argDbType, int argSize, ParameterDirection argDirection);

		/// <summary>
		/// ストアドプロシージャ用DBパラメータの管理クラスのコンストラクタ
		/// </summary>
		/// <param name="argCommand">Commandオブジェクト</param>
		public StoredProcedureParameterCollection(IDbCommand argCommand)
		{
		}
	}
}
