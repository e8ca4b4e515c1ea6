using System.Data.SQLite;

namespace Priralor.Connection
{
	/// <summary>
	/// The SQLiteStoredProcedureQuery class
	/// </summary>
	public class SQLiteStoredProcedureQuery : StoredProcedureQuery
	{		
		/// <summary>
		/// The SQLite command
		/// </summary>
		protected SQLiteCommand _SQLiteCommand = null;

		/// <summary>
		/// The SQLite parameters
		/// </summary>
		protected SQLiteStoredProcedureParameterCollection _oleParameters = null;

		/// <summary>
		/// Create the SQLite stored procedure query object
		/// </summary>
		/// <param name="argDataAccess">The data access object which holds the current connection</param>
		/// <param name="argStoredProcedureId">The name of the stored procedure</param>
		public SQLiteStoredProcedureQuery(IDataAccess argDataAccess, string argStoredProcedureId):base(argDataAccess, argStoredProcedureId)
		{
			// _command must already be built by the base constructor and be a SQLiteCommand, or
			// this cast throws.
			_SQLiteCommand = (SQLiteCommand)_command;
			// The collection adds parameters to this same command instance.
			_oleParameters = new SQLiteStoredProcedureParameterCollection(_SQLiteCommand);
		}//end SQLiteStoredProcedureQuery()

		/// <summary>
		/// The SQLite parameters
		/// </summary>
		public override StoredProcedureParameterCollection Parameters
		{
			get
			{
				return _oleParameters;
			}
		}//end Parameters
	}//end class
}//end namespace
