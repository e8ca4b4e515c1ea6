// Stand-in for IBM.Data.DB2.iSeries: DB2 for i and its client are not served here.
// The connection opens a SQLite database on the same connection string (for example
// "Data Source=app.db") and the commands run their SQL there, through StandIn.cs.
// Parameters bind by name, as ":0" or as a name given without its colon.
// A stored procedure is a row of the table PROCEDURES (NAME, BODY) in the same database (StandIn.cs).
using System.Data;
using System.Data.Common;
using Stubs;

namespace IBM.Data.DB2.iSeries
{
	public enum iDB2DbType
	{
		iDB2BigInt,
		iDB2Binary,
		iDB2Char,
		iDB2Decimal,
		iDB2Double,
		iDB2Integer,
		iDB2TimeStamp,
		iDB2VarChar,
	}

	public class iDB2Connection : StandInConnection
	{
		protected override DbCommand CreateDbCommand() => new iDB2Command { Connection = this };
	}

	public class iDB2Command : StandInCommand
	{
		protected override DbParameter CreateDbParameter() => new iDB2Parameter();
	}

	public class iDB2Parameter : StandInParameter
	{
		public iDB2Parameter()
		{
		}

		public iDB2Parameter(string argParameterName, iDB2DbType argDbType, int argSize, ParameterDirection argDirection, bool argIsNullable,
			byte argPrecision, byte argScale, string argSourceColumn, DataRowVersion argSourceVersion, object argValue)
			: base(argParameterName, argSize, argDirection, argIsNullable, argSourceColumn, argSourceVersion, argValue)
		{
			iDB2DbType = argDbType;
		}

		public iDB2DbType iDB2DbType { get; set; }
	}

	public class iDB2DataAdapter : StandInDataAdapter<iDB2Command>
	{
	}
}
