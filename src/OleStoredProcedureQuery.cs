using System.Data.OleDb;

namespace Priralor.Connection
{
	/// <summary>
	/// The OleStoredProcedureQuery class
	/// </summary>
	public class OleStoredProcedureQuery : StoredProcedureQuery
	{		
		/// <summary>
		/// The OleDb command
		/// </summary>
		protected OleDbCommand _oleCommand = null;

		/// <summary>
		/// The OleDb parameters
		/// </summary>
		protected OleStoredProcedureParameterCollection _oleParameters = null;

		/// <summary>
		/// Create the OleDb stored procedure query object
		/// </summary>
		/// <param name="argDataAccess">The data access object which holds the current connection</param>
		/// <param name="argStoredProcedureId">The name of the stored procedure</param>
		public OleStoredProcedureQuery(IDataAccess argDataAccess, string argStoredProcedureId):base(argDataAccess, argStoredProcedureId)
		{
			// The base constructor must already have created _command for the current connection,
			// and it must be an OleDbCommand or this cast throws.
			_oleCommand = (OleDbCommand)_command;
			// The collection writes to the same command object, so parameters set through it are
			// sent when the query executes.
			_oleParameters = new OleStoredProcedureParameterCollection(_oleCommand);
		}//end OleStoredProcedureQuery()

		/// <summary>
		/// The OleDb parameters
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
