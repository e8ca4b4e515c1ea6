/*
 * Gives a stored procedure call an Oracle command and an Oracle-specific parameter collection,
 * exposed through Parameters.
 */
using System.Data.OracleClient;

namespace Priralor.Connection
{
	/// <summary>
	/// Oracle用ストアドプロシージャードライバ
	/// </summary>
	public class OracleStoredProcedureQuery : StoredProcedureQuery
	{

		/// <summary>
		/// Oracle用Commandオブジェクト
		/// </summary>
		protected OracleCommand _oracleCommand = null;

		/// <summary>
		/// OracleStoredProcedureParameterCollectionオブジェクト
		/// </summary>
		protected OracleStoredProcedureParameterCollection _oracleParameters = null;

		#region Query methods

		/// <summary>
		/// OracleStoredProcedureParameterCollectionオブジェクトの取得
		/// </summary>
		public override StoredProcedureParameterCollection Parameters
		{
			get
			{
				// Returns the collection built in the constructor; the base class's Set methods
				// forward to it.
				return this._oracleParameters;
			}
		}

		#endregion

		/// <summary>
		/// Oracle扱用ストアドプロシージャードライバ
		/// </summary>
		/// <param name="argDataAccess">DataAccessオブジェクト</param>
		/// <param name="argStoredProcedureId">SQL Command文</param>
		public OracleStoredProcedureQuery(IDataAccess argDataAccess, string argStoredProcedureId)
			: base(argDataAccess, argStoredProcedureId)
		{
			// The base constructor has already run Initialize, so _command exists here. The cast
			// needs a connection that creates OracleCommand objects.
			this._oracleCommand = (OracleCommand)this._command;
			// The collection wraps the same command that the base executes, so parameters added
			// through it go onto that command.
			this._oracleParameters = new OracleStoredProcedureParameterCollection(this._oracleCommand);
		}
	}
}
