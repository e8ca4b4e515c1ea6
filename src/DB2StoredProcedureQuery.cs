using IBM.Data.DB2.iSeries;

namespace Priralor.Connection
{
	/// <summary>
	/// The DB2StoredProcedureQuery class
	/// </summary>
	public class DB2StoredProcedureQuery : StoredProcedureQuery
	{		
		/// <summary>
		/// The DB2 command
		/// </summary>
		protected iDB2Command _db2Command = null;

		/// <summary>
		/// The DB2 parameters
		/// </summary>
		protected DB2StoredProcedureParameterCollection _db2Parameters = null;

		/// <summary>
		/// Create the DB2 stored procedure query object
		/// </summary>
		/// <param name="argDataAccess">The data access object which holds the current connection</param>
		/// <param name="argStoredProcedureId">The name of the stored procedure</param>
		public DB2StoredProcedureQuery(IDataAccess argDataAccess, string argStoredProcedureId):base(argDataAccess, argStoredProcedureId)
		{
			// Requires the base constructor to have produced an iDB2Command; any other command
			// type throws here.
			_db2Command = (iDB2Command)_command;
			// Parameters added through this collection go directly onto the command that is
			// executed.
			_db2Parameters = new DB2StoredProcedureParameterCollection(_db2Command);
		}//end DB2StoredProcedureQuery()

		/// <summary>
		/// The DB2 parameters
		/// </summary>
		public override StoredProcedureParameterCollection Parameters
		{
			get
			{
				return _db2Parameters;
			}
		}//end Parameters
	}//end class
}//end namespace
