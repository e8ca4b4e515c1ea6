using System.Data.SqlClient;

namespace Priralor.Connection
{
	/// <summary>
	/// The SqlServerStoredProcedureQuery class
	/// </summary>
	public class SqlServerStoredProcedureQuery : StoredProcedureQuery
	{		
		/// <summary>
		/// The SqlServer command
		/// </summary>
		protected SqlCommand _sqlServerCommand = null;

		/// <summary>
		/// The SqlServer parameters
		/// </summary>
		protected SqlServerStoredProcedureParameterCollection _sqlServerParameters = null;

		/// <summary>
		/// Create the SqlServer stored procedure query object
		/// </summary>
		/// <param name="argDataAccess">The data access object which holds the current connection</param>
		/// <param name="argStoredProcedureId">The name of the stored procedure</param>
		public SqlServerStoredProcedureQuery(IDataAccess argDataAccess, string argStoredProcedureId):base(argDataAccess, argStoredProcedureId)
		{
			// The base constructor must create a SqlCommand; otherwise this cast throws.
			_sqlServerCommand = (SqlCommand)_command;
			// The collection adds "@"-prefixed parameters to this same command.
			_sqlServerParameters = new SqlServerStoredProcedureParameterCollection(_sqlServerCommand);
		}//end SqlServerStoredProcedureQuery()

		/// <summary>
		/// The SqlServer parameters 
		/// </summary>
		public override StoredProcedureParameterCollection Parameters
		{
			get
			{
				return _sqlServerParameters;
			}
		}//end Parameters
	}//end class
}//end namespace
