/*
 * Wraps one SQL command made from the data access object's connection and runs it as a non-query,
 * a reader, a scalar, an adapter fill or a bulk insert. The constructor stores the text and the
 * data access object, then calls the virtual Initialize, so a subclass override runs before the
 * subclass's own constructor body. Every execute path times the call with
 * Log2DBHelper.SetStartTime and writes a log record on success. On failure it logs the error to
 * both loggers and rethrows. The _sqlParameters table, keyed by parameter name, is filled by
 * subclasses and handed to every log call.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections;
using Priralor.Connection;

namespace Priralor.Connection
{
	/// <summary>
	/// Queryクラス
	/// </summary>
	public class Query : IDisposable
	{
		/// <summary>
		/// SQL Command文
		/// </summary>
		protected string _commandText = string.Empty;

		/// <summary>
		/// SQL Commandオブジェクト
		/// </summary>
		protected IDbCommand _command = null;

		/// <summary>
		/// SQLパラメータ保存
		/// </summary>
		protected Hashtable _sqlParameters = new Hashtable();

        /// <summary>
        /// DataAccessオブジェクト
        /// </summary>
		protected IDataAccess _dataAccess = null;

		/// <summary>
		/// Queryクラスのコンストラクタ
		/// </summary>
		/// <param name="argDataAccess">DataAccessオブジェクト</param>
		/// <param name="argCommandText">SQL Command文</param>
		public Query(IDataAccess argDataAccess, string argCommandText)
		{
			this._commandText = argCommandText;
			this._dataAccess = argDataAccess;
			// Field initializers, including _sqlParameters, have already run at this point, so an
			// overriding Initialize can use them.
			Initialize();
		}

		/// <summary>
		/// Commandオブジェクトの初期化
		/// </summary>
		protected virtual void Initialize()
		{
			this._command = this._dataAccess.Connection.CreateCommand();
			this._command.CommandText = this._commandText;
			// The configured timeout must be convertible to an int.
			this._command.CommandTimeout = Convert.ToInt32(_dataAccess.CommandTimeout);

			// The command joins the open transaction when there is one; otherwise it runs outside
			// any transaction.
			if (this._dataAccess.Transaction != null)
			{
				this._command.Transaction = this._dataAccess.Transaction;
			}
		}

		/// <summary>
		/// SQLを実行し、影響を受けた行を返します。
		/// </summary>
		/// <returns>影響を受けた行数</returns>
		public virtual int ExecuteNoQuery()
		{
			try
			{
				// The timer starts before execution so that the database log record covers the
				// command's run time.
				Log2DBHelper.SetStartTime();
				int rows = this._command.ExecuteNonQuery();
				LogHelper.Info(this._commandText, this._sqlParameters);
				Log2DBHelper.InsertLog(this._commandText, this._sqlParameters, (DataAccess)this._dataAccess);
				return rows;
			}
			catch (Exception ex)
			{
				LogHelper.Error(this._commandText, this._sqlParameters, ex.ToString());
				Log2DBHelper.InsertLog(this._commandText, this._sqlParameters, ex.ToString(), (DataAccess)this._dataAccess);
				throw ex;
			}
		}

		/// <summary>
		/// DataTableの全行を登録
		/// </summary>
		/// <param name="dt">登録するデータ</param>
		/// <returns>影響を受けた行数</returns>
		public virtual int Insert(DataTable dt)
		{
			// Works on a copy so the caller's table and its row states stay unchanged.
			DataTable dataTable = dt.Copy();
			// Accepting the changes drops the deleted rows and keeps the current values of the
			// modified ones, as SetAdded takes only unchanged rows.
			dataTable.AcceptChanges();
			foreach (DataRow dataRow in dataTable.Rows)
			{
				// Every remaining row is marked Added so the adapter runs the insert command once
				// per row. For example, a table of 3 unchanged rows inserts 3 rows.
				if (dataRow.RowState != DataRowState.Added)
				{
					dataRow.SetAdded();
				}
			}
			try
			{
				// The provider supplies an adapter that uses this command in the insert role.
				IDataAdapter dataAdapter = this._dataAccess.DbProvider.CreateDataAdapter(this._command, AdapterCommandType.Insert);
				DbDataAdapter dbDataAdapter = (DbDataAdapter)dataAdapter;
				foreach (DataColumn dataColumn in dataTable.Columns)
				{
					// Columns are matched to placeholders by exact name. A column with no
					// placeholder of that name is skipped.
					ParameterObject param = (ParameterObject)this._sqlParameters[dataColumn.ColumnName];
					if (param != null)
					{
						// Points the parameter at every placeholder index of the name to this
						// column, so the adapter fills each of them from it by SourceColumn.
						// Example: ":A" at indexes 0 and 2 both read the column "A".
						foreach (int num in param.ParameterList)
						{
							((IDataParameter)this._command.Parameters[num]).SourceColumn = dataColumn.ColumnName;
						}
					}
				}
				Log2DBHelper.SetStartTime();
				// Returns the number of rows the adapter reports as inserted.
				int num2 = dbDataAdapter.Update(dataTable);
                Log2DBHelper.InsertLog(this._commandText, this._sqlParameters, (DataAccess)this._dataAccess);
				return num2;
			}
			catch (Exception ex)
			{
				LogHelper.Error(this._commandText, this._sqlParameters, ex.ToString());
				Log2DBHelper.InsertLog(this._commandText, this._sqlParameters, ex.ToString(), (DataAccess)this._dataAccess);
				throw ex;
			}
		}

		/// <summary>
		/// Commandオブジェクトを実行し、DataReaderを返します
		/// </summary>
		/// <returns>DataReader</returns>
		public virtual IDataReader ExecuteReader()
		{
			try
			{
				Log2DBHelper.SetStartTime();
				// The reader is returned open and the caller owns closing it. The log record is
				// written before any row is read.
				IDataReader dataReader = this._command.ExecuteReader();
                Log2DBHelper.InsertLog(this._commandText, this._sqlParameters, (DataAccess)this._dataAccess);
                LogHelper.Info(this._commandText, this._sqlParameters);
				return dataReader;
			}
			catch (Exception ex)
			{
				LogHelper.Error(this._commandText, this._sqlParameters, ex.ToString());
				Log2DBHelper.InsertLog(this._commandText, this._sqlParameters, ex.ToString(), (DataAccess)this._dataAccess);
				throw ex;
			}
		}

		/// <summary>
		/// Commandオブジェクトに照会[[0]]あるカラム
		/// </summary>
		/// <returns>[[0]]あるカラム</returns>
		public virtual object ExecuteScalar()
		{
			try
			{
				Log2DBHelper.SetStartTime();
				object result = this._command.ExecuteScalar();
                Log2DBHelper.InsertLog(this._commandText, this._sqlParameters, (DataAccess)this._dataAccess);
                LogHelper.Info(this._commandText, this._sqlParameters);
				return result;
			}
			catch (Exception ex)
			{
				LogHelper.Error(this._commandText, this._sqlParameters, ex.ToString());
				Log2DBHelper.InsertLog(this._commandText, this._sqlParameters, ex.ToString(), (DataAccess)this._dataAccess);
				throw ex;
			}
		}

		/// <summary>
		/// Commandオブジェクト情報DataSetに充填
		/// </summary>
		/// <param name="argDataSet">充填数据集合体</param>
		/// <returns>充填情報数</returns>
		public virtual int Fill(DataSet argDataSet)
		{
			try
			{
				IDataAdapter dataAdapter = this._dataAccess.DbProvider.CreateDataAdapter(this._command);
				// Loads the source schema into the data set first, so the filled tables carry
				// column types and keys from the query.
				dataAdapter.FillSchema(argDataSet, SchemaType.Source);
				Log2DBHelper.SetStartTime();
				int num = dataAdapter.Fill(argDataSet);
                Log2DBHelper.InsertLog(this._commandText, this._sqlParameters, (DataAccess)this._dataAccess);
                LogHelper.Info(this._commandText, this._sqlParameters);
				return num;
			}
			catch (Exception ex)
			{
				LogHelper.Error(this._commandText, this._sqlParameters, ex.ToString());
				Log2DBHelper.InsertLog(this._commandText, this._sqlParameters, ex.ToString(), (DataAccess)this._dataAccess);
				throw ex;
			}
		}

		/// <summary>
		/// Commandオブジェクト情報DataTableに充填
		/// </summary>
		/// <param name="argDataTable">充填数据表格</param>
		/// <returns>充填情報数</returns>
		public virtual int Fill(DataTable argDataTable)
		{
			try
			{
				IDataAdapter dataAdapter = this._dataAccess.DbProvider.CreateDataAdapter(this._command);
				// The cast is needed because IDataAdapter has no Fill overload that takes a
				// DataTable.
				DbDataAdapter dbDataAdapter = (DbDataAdapter)dataAdapter;
				Log2DBHelper.SetStartTime();
				int num = dbDataAdapter.Fill(argDataTable);
                Log2DBHelper.InsertLog(this._commandText, this._sqlParameters, (DataAccess)this._dataAccess);
                LogHelper.Info(this._commandText, this._sqlParameters);
				return num;
			}
			catch (Exception ex)
			{
				LogHelper.Error(this._commandText, this._sqlParameters, ex.ToString());
				Log2DBHelper.InsertLog(this._commandText, this._sqlParameters, ex.ToString(), (DataAccess)this._dataAccess);
				throw ex;
			}
		}

		/// <summary>
		/// 最初の行を取得
		/// </summary>
		/// <returns>最初の行(なければnull)</returns>
		public virtual DataRow GetFirstRow()
		{
			// Runs the full query into a new table and returns only its first row, which stays
			// attached to that table. An empty result gives null.
			DataTable dataTable = new DataTable();
			this.Fill(dataTable);
			if (dataTable.Rows.Count > 0)
			{
				return dataTable.Rows[0];
			}
			return null;
		}

		/// <summary>
		/// Comannd传唤关闭开始
		/// </summary>
		public virtual void Close()
		{
			if (this._command != null)
			{
				this._command.Dispose();
				// Clearing the field makes a second Close or Dispose do nothing.
				this._command = null;
			}
		}

		#region Disposable声明
		/// <summary>
		/// Comannd传唤关闭开始
		/// </summary>
		public void Dispose()
		{
			this.Close();
		}
		#endregion
	}
}
