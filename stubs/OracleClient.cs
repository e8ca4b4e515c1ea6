// Stand-in for System.Data.OracleClient: an Oracle database and its client are not served here.
// The connection opens a SQLite database on the same connection string (for example
// "Data Source=app.db") and the commands run their SQL there, through StandIn.cs.
// Parameters bind by name, as ":0" or as a name given without its colon.
// A stored procedure is a row of the table PROCEDURES (NAME, BODY) in the same database (StandIn.cs).
using System.Data.Common;
using Stubs;

namespace System.Data.OracleClient
{
	public enum OracleType
	{
		DateTime,
		Double,
		Int32,
		LongRaw,
		Number,
		VarChar,
	}

	public class OracleConnection : StandInConnection
	{
		protected override DbCommand CreateDbCommand() => new OracleCommand { Connection = this };
	}

	public class OracleCommand : StandInCommand
	{
		protected override DbParameter CreateDbParameter() => new OracleParameter();
	}

	public class OracleParameter : StandInParameter
	{
		public OracleParameter()
		{
		}

		public OracleParameter(string argParameterName, OracleType argOracleType, int argSize, ParameterDirection argDirection, bool argIsNullable,
			byte argPrecision, byte argScale, string argSourceColumn, DataRowVersion argSourceVersion, object argValue)
			: base(argParameterName, argSize, argDirection, argIsNullable, argSourceColumn, argSourceVersion, argValue)
		{
			OracleType = argOracleType;
		}

		public OracleType OracleType { get; set; }
	}

	public class OracleDataAdapter : StandInDataAdapter<OracleCommand>
	{
	}
}
