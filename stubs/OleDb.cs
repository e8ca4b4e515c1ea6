// Stand-in for System.Data.OleDb: the served package works on Windows only.
// The connection opens a SQLite database on the same connection string (for example
// "Data Source=app.db") and the commands run their SQL there, through StandIn.cs.
// Parameters bind to the "?" markers by position, as the OLE DB client binds them.
// A stored procedure is a row of the table PROCEDURES (NAME, BODY) in the same database (StandIn.cs).
using System.Data.Common;
using Stubs;

namespace System.Data.OleDb
{
	public enum OleDbType
	{
		BigInt,
		Binary,
		DBDate,
		Decimal,
		Double,
		Integer,
		VarBinary,
		VarChar,
	}

	public class OleDbConnection : StandInConnection
	{
		protected override DbCommand CreateDbCommand() => new OleDbCommand { Connection = this };
	}

	public class OleDbCommand : StandInCommand
	{
		protected override DbParameter CreateDbParameter() => new OleDbParameter();

		/// <summary>
		/// No name: SQLite binds the parameter to the next "?" marker.
		/// </summary>
		protected override string GetBindName(string argParameterName) => null;
	}

	public class OleDbParameter : StandInParameter
	{
		public OleDbParameter()
		{
		}

		public OleDbParameter(string argParameterName, OleDbType argDbType, int argSize, ParameterDirection argDirection, bool argIsNullable,
			byte argPrecision, byte argScale, string argSourceColumn, DataRowVersion argSourceVersion, object argValue)
			: base(argParameterName, argSize, argDirection, argIsNullable, argSourceColumn, argSourceVersion, argValue)
		{
			OleDbType = argDbType;
		}

		public OleDbType OleDbType { get; set; }
	}

	public class OleDbDataAdapter : StandInDataAdapter<OleDbCommand>
	{
	}
}
