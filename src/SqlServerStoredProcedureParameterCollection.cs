using System.Data;
using System.Data.SqlClient;

namespace Priralor.Connection
{
	/// <summary>
	/// The SqlServerStoredProcedureParameterCollection class
	/// </summary>
	public class SqlServerStoredProcedureParameterCollection : StoredProcedureParameterCollection
	{
		/// <summary>
		/// The SqlServer command
		/// </summary>
		protected SqlCommand _sqlServerCommand = null;
		
		/// <summary>
		/// Create the SqlServer parameter collection for a command
		/// </summary>
		public SqlServerStoredProcedureParameterCollection(IDbCommand argCommand):base(argCommand)
		{
			// The cast requires a SqlCommand; it is the same object the owning query executes.
			_sqlServerCommand = (SqlCommand)argCommand;
		}//end SqlServerStoredProcedureParameterCollection()

		/// <summary>
		/// Get the parameter object by parameter's name
		/// </summary>
		public override IDbDataParameter this[string argParamName]
		{
			get
			{
				// Parameters are stored under "@" plus the name, so callers pass the bare name;
				// for example "id" is found as "@id".
				string paramName = "@" + argParamName;
				return _sqlServerCommand.Parameters[paramName];
			}
		}//end Parameters

		/// <summary>
		/// Get the parameter object by parameter's index
		/// </summary>
		public override IDbDataParameter this[int argIndex]
		{
			get
			{
				// Index lookup ignores naming and follows the order in which parameters were
				// added.
				return _sqlServerCommand.Parameters[argIndex];
			}
		}//end Parameters

		/// <summary>
		/// Set an int parameter value, size and direction
		/// </summary>
		public override void SetInt(string argParamName, int argParamValue, int argSize, ParameterDirection argDirection)
		{
			// The size is passed through unchanged, even for fixed-size types.
			SetParameter(argParamName, argParamValue, SqlDbType.Int, argSize, argDirection);
		}//end SetInt()

		/// <summary>
		/// Declare the parameter size and direction
		/// </summary>
		public override void SetInt(string argParamName, int argSize, ParameterDirection argDirection)
		{
			SetParameter(argParamName, SqlDbType.Int, argSize, argDirection);
		}//end SetInt()

		/// <summary>
		/// Set a long parameter value, size and direction
		/// </summary>
		public override void SetLong(string argParamName, long argParamValue, int argSize, ParameterDirection argDirection)
		{
			SetParameter(argParamName, argParamValue, SqlDbType.BigInt, argSize, argDirection);
		}//end SetLong()

		/// <summary>
		/// Declare the parameter size and direction
		/// </summary>
		public override void SetLong(string argParamName, int argSize, ParameterDirection argDirection)
		{
			SetParameter(argParamName, SqlDbType.BigInt, argSize, argDirection);
		}//end SetLong()

		/// <summary>
		/// Set a double parameter value, size and direction
		/// </summary>
		public override void SetDouble(string argParamName, double argParamValue, int argSize, ParameterDirection argDirection)
		{
			SetParameter(argParamName, argParamValue, SqlDbType.Float, argSize, argDirection);
		}//end SetDouble()

		/// <summary>
		/// Declare the parameter size and direction
		/// </summary>
		public override void SetDouble(string argParamName, int argSize, ParameterDirection argDirection)
		{
			SetParameter(argParamName, SqlDbType.Float, argSize, argDirection);
		}//end SetDouble()

		/// <summary>
		/// Set a decimal parameter value, size and direction
		/// </summary>
		public override void SetDecimal(string argParamName, decimal argParamValue, int argSize, ParameterDirection argDirection)
		{
			SetParameter(argParamName, argParamValue, SqlDbType.Decimal, argSize, argDirection);
		}//end SetDecimal()

		/// <summary>
		/// Declare the parameter size and direction
		/// </summary>
		public override void SetDecimal(string argParamName, int argSize, ParameterDirection argDirection)
		{
			SetParameter(argParamName, SqlDbType.Decimal, argSize, argDirection);
		}//end SetDecimal()

		/// <summary>
		/// Set a string parameter value, size and direction
		/// </summary>
		public override void SetString(string argParamName, string argParamValue, int argSize, ParameterDirection argDirection)
		{
			SetParameter(argParamName, argParamValue, SqlDbType.VarChar, argSize, argDirection);
		}//end SetString()

		/// <summary>
		/// Declare the parameter size and direction
		/// </summary>
		public override void SetString(string argParamName, int argSize, ParameterDirection argDirection)
		{
			// Without a value the parameter is declared only, so an output string needs a size
			// large enough for the returned text.
			SetParameter(argParamName, SqlDbType.VarChar, argSize, argDirection);
		}//end SetString()	

		/// <summary>
		/// Set a datetime parameter value, size and direction
		/// </summary>
		public override void SetDate(string argParamName, System.DateTime argParamValue, int argSize, ParameterDirection argDirection)
		{
			SetParameter(argParamName, argParamValue, SqlDbType.DateTime, argSize, argDirection);
		}//end SetDate()

		/// <summary>
		/// Declare the parameter size and direction
		/// </summary>
		public override void SetDate(string argParamName, int argSize, ParameterDirection argDirection)
		{
			SetParameter(argParamName, SqlDbType.DateTime, argSize, argDirection);
		}//end SetDate()
		
		/// <summary>
		/// Set parameter with a parameter object
		/// </summary>
		protected override void SetParameter(string argParamName, object argParamValue, object argDbType, int argSize, ParameterDirection argDirection)
		{
			SqlParameter param = null;
			// Must match the prefix added by the name indexer, otherwise output values could not
			// be read back.
			string paramName = "@" + argParamName;
			// The cast requires argDbType to be a SqlDbType; nullable is false and precision and
			// scale are 0.
			param = new SqlParameter(paramName, (SqlDbType)argDbType, argSize, argDirection, false, 0, 0, string.Empty, DataRowVersion.Default, null);
			param.Value = argParamValue;
			_sqlServerCommand.Parameters.Add(param);
		}//end SetParameter()

		/// <summary>
		/// Declare the parameter's size and direction
		/// </summary>
		protected override void SetParameter(string argParamName, object argDbType, int argSize, ParameterDirection argDirection)
		{
			// Declares a parameter without a value, typically for output or return direction.
			SqlParameter param = null;
			string paramName = "@" + argParamName;
			param = new SqlParameter(paramName, (SqlDbType)argDbType, argSize, argDirection, false, 0, 0, string.Empty, DataRowVersion.Default, null);			
			_sqlServerCommand.Parameters.Add(param);
		}//end SetParameter()
	}//end class
}//end namespace
