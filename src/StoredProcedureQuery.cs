using System;
using System.Data;
using System.Data.Common;

namespace Priralor.Connection
{
	/// <summary>
	/// 存储过程查询驱动
	/// </summary>
	public abstract class StoredProcedureQuery : IDisposable
	{
		/// <summary>
		/// パラメータ
		/// </summary>
		public abstract StoredProcedureParameterCollection Parameters { get; }

		/// <summary>
		/// ストアドプロシージャのID
		/// </summary>
		protected string _storedProcedureId = string.Empty;

		/// <summary>
		/// Commandオブジェクト
		/// </summary>
		protected IDbCommand _command = null;

		/// <summary>
		/// DataAccessオブジェクト
		/// </summary>
		protected IDataAccess _dataAccess = null;

		/// <summary>
		/// StoredProcedureクラスのコンストラクタ
		/// </summary>
		/// <param name="argDataAccess">DataAccessオブジェクト</param>
		/// <param name="argStoredProcedureId">SQL Command文</param>
		public StoredProcedureQuery(IDataAccess argDataAccess, string argStoredProcedureId)
		{
			this._storedProcedureId = argStoredProcedureId;
			this._dataAccess = argDataAccess;

			// Initialize runs in the base constructor, before any subclass constructor, so
			// subclasses can cast _command in their own constructor.
			this.Initialize();
		}

		/// <summary>
		/// Commandオブジェクトの初期化（コンストラクタから呼ばれます）
		/// </summary>
		protected void Initialize()
		{
			this._command = this._dataAccess.Connection.CreateCommand();

			if (this._dataAccess.Transaction != null)
			{
				this._command.Transaction = this._dataAccess.Transaction;
			}

			this._command.CommandText = this._storedProcedureId;
			this._command.CommandType = CommandType.StoredProcedure;
			// OutputParameters sends output parameter values back to the row during an adapter
			// update.
			this._command.UpdatedRowSource = UpdateRowSource.OutputParameters;
			this._command.CommandTimeout = Convert.ToInt32(this._dataAccess.CommandTimeout);
		}

		/// <summary>
		/// SQLが実行し、影響を受けた行数を返します
		/// </summary>
		/// <returns>影響を受けた行数</returns>
		public virtual int ExecuteNoQuery()
		{
			try
			{
				// Unlike Query, this class does not log to file or database; failures are only
				// rethrown.
				return this._command.ExecuteNonQuery();
			}
			catch (Exception exception)
			{
				throw exception;
			}
		}

		/// <summary>
		/// Commandオブジェクトの情報は、DataSetに充填
		/// </summary>
		/// <param name="argDataSet">充填する数据集合体</param>
		/// <returns>充填される情報行数</returns>
		public virtual int Fill(DataSet argDataSet)
		{
			try
			{
				// Without FillSchema, column types come only from the result set.
				IDataAdapter dataAdapter = this._dataAccess.DbProvider.CreateDataAdapter(this._command);
				int rows = dataAdapter.Fill(argDataSet);
				return rows;
			}
			catch (Exception exception)
			{
				throw exception;
			}
		}

		/// <summary>
		/// Commandオブジェクトの情報は、DataTableに充填
		/// </summary>
		/// <param name="argDataTable">充填する数据表格</param>
		/// <returns>充填される情報行数</returns>
		public virtual int Fill(DataTable argDataTable)
		{
			try
			{
				IDataAdapter dataAdapter = this._dataAccess.DbProvider.CreateDataAdapter(this._command);
				DbDataAdapter dbDataAdapter = (DbDataAdapter)dataAdapter;
				int rows = dbDataAdapter.Fill(argDataTable);
				return rows;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// コマンド(Command)を閉じる
		/// </summary>
		public virtual void Close()
		{
			if (this._command != null)
			{
				this._command.Dispose();
				this._command = null;
			}
		}
        
        #region IDisposable para

        /// <summary>
        /// コマンド(Command)を閉じる
        /// </summary>
		public void Dispose()
		{
			this.Close();
		}


        #endregion

		#region SetMethod

		/// <summary>
		/// Parameter int設定
		/// </summary>
		/// <param name="argParamName">parameter name</param>
		/// <param name="argParamValue">parameter value</param>
		/// <param name="argSize">parameter size</param>
		/// <param name="argDirection">parameter direction</param>
		public void SetInt(string argParamName, int argParamValue, int argSize, ParameterDirection argDirection)
		{
			// The Set methods go to the subclass's Parameters collection, which must be ready once
			// the subclass constructor has run.
			this.Parameters.SetInt(argParamName, argParamValue, argSize, argDirection);
		}

		/// <summary>
		/// Parameter int設定(use db null)
		/// </summary>
		/// <param name="argParamName">parameter name</param>
		/// <param name="argSize">parameter size</param>
		/// <param name="argDirection">parameter direction</param>
		public void SetInt(string argParamName, int argSize, ParameterDirection argDirection)
		{
			this.Parameters.SetInt(argParamName, argSize, argDirection);
		}

		/// <summary>
		/// Parameter long設定
		/// </summary>
		/// <param name="argParamName">parameter name</param>
		/// <param name="argParamValue">parameter value</param>
		/// <param name="argSize">parameter size</param>
		/// <param name="argDirection">parameter direction</param>
		public void SetLong(string argParamName, long argParamValue, int argSize, ParameterDirection argDirection)
		{
			this.Parameters.SetLong(argParamName, argParamValue, argSize, argDirection);
		}

		/// <summary>
		/// Parameter long設定(use db null)
		/// </summary>
		/// <param name="argParamName">parameter name</param>
		/// <param name="argSize">parameter size</param>
		/// <param name="argDirection">parameter direction</param>
		public void SetLong(string argParamName, int argSize, ParameterDirection argDirection)
		{
			this.Parameters.SetLong(argParamName, argSize, argDirection);
		}

		/// <summary>
		/// Parameter double設定
		/// </summary>
		/// <param name="argParamName">parameter name</param>
		/// <param name="argParamValue">parameter value</param>
		/// <param name="argSize">parameter size</param>
		/// <param name="argDirection">parameter direction</param>
		public void SetDouble(string argParamName, double argParamValue, int argSize, ParameterDirection argDirection)
		{
			this.Parameters.SetDouble(argParamName, argParamValue, argSize, argDirection);
		}

		/// <summary>
		/// Parameter double設定(use db null)
		/// </summary>
		/// <param name="argParamName">parameter name</param>
		/// <param name="argSize">parameter size</param>
		/// <param name="argDirection">parameter direction</param>
		public void SetDouble(string argParamName, int argSize, ParameterDirection argDirection)
		{
			this.Parameters.SetDouble(argParamName, argSize, argDirection);
		}

		/// <summary>
		/// Parameter decimal設定
		/// </summary>
		/// <param name="argParamName">parameter name</param>
		/// <param name="argParamValue">parameter value</param>
		/// <param name="argSize">parameter size</param>
		/// <param name="argDirection">parameter direction</param>
		public void SetDecimal(string argParamName, decimal argParamValue, int argSize, ParameterDirection argDirection)
		{
			this.Parameters.SetDecimal(argParamName, argParamValue, argSize, argDirection);
		}

		/// <summary>
		/// Parameter decimal設定(use db null)
		/// </summary>
		/// <param name="argParamName">parameter name</param>
		/// <param name="argSize">parameter size</param>
		/// <param name="argDirection">parameter direction</param>
		public void SetDecimal(string argParamName, int argSize, ParameterDirection argDirection)
		{
			this.Parameters.SetDecimal(argParamName, argSize, argDirection);
		}

		/// <summary>
		/// Parameter string設定
		/// </summary>
		/// <param name="argParamName">parameter name</param>
		/// <param name="argParamValue">parameter value</param>
		/// <param name="argSize">parameter size</param>
		/// <param name="argDirection">parameter direction</param>
		public void SetString(string argParamName, string argParamValue, int argSize, ParameterDirection argDirection)
		{
			this.Parameters.SetString(argParamName, argParamValue, argSize, argDirection);
		}

		/// <summary>
		/// Parameter string設定(use db null)
		/// </summary>
		/// <param name="argParamName">parameter name</param>
		/// <param name="argSize">parameter size</param>
		/// <param name="argDirection">parameter direction</param>
		public void SetString(string argParamName, int argSize, ParameterDirection argDirection)
		{
			this.Parameters.SetString(argParamName, argSize, argDirection);
		}

		/// <summary>
		/// Parameter date設定
		/// </summary>
		/// <param name="argParamName">parameter name</param>
		/// <param name="argParamValue">parameter value</param>
		/// <param name="argSize">parameter size</param>
		/// <param name="argDirection">parameter direction</param>
		public void SetDate(string argParamName, DateTime argParamValue, int argSize, ParameterDirection argDirection)
		{
			this.Parameters.SetDate(argParamName, argParamValue, argSize, argDirection);
		}

		/// <summary>
		/// Parameter date設定(use db null)
		/// </summary>
		/// <param name="argParamName">parameter name</param>
		/// <param name="argSize">parameter size</param>
		/// <param name="argDirection">parameter direction</param>
		public void SetDate(string argParamName, int argSize, ParameterDirection argDirection)
		{
			this.Parameters.SetDate(argParamName, argSize, argDirection);
		}

		#endregion
	}
}
