// Stand-in for System.Data.OracleClient: an Oracle database and its client are not served here.
// The connection opens a SQLite database on the same connection string (for example
// "Data Source=app.db") and the commands run their SQL there, through StandIn.cs.
// Parameters bind by name, as ":0" or as a name given without its colon.
// A stored procedure is a row of the table PROCEDURES (NAME, BODY) in the same database (StandIn.cs).
// The commands answer the data dictionary view USER_TABLES and turn "DELETE table" and
// "SYSDATE-:days" into SQLite's forms.
using System.Data.Common;
using System.Text.RegularExpressions;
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

		/// <summary>
		/// Oracle's forms in SQLite's: USER_TABLES lists each table's name in upper case,
		/// "DELETE table" gets its FROM, and SYSDATE-:days is now, local time, less that many days.
		/// </summary>
		protected override string GetSQLiteText(string argCommandText)
		{
			string text = Regex.Replace(argCommandText, @"\bUSER_TABLES\b", "(SELECT UPPER(name) AS TABLE_NAME FROM sqlite_master WHERE type = 'table')");
			text = Regex.Replace(text, @"^\s*DELETE\s+(?!FROM\b)", "DELETE FROM ", RegexOptions.IgnoreCase);
			return Regex.Replace(text, @"\bSYSDATE\s*-\s*(:\w+)", "datetime('now', 'localtime', '-' || $1 || ' days')", RegexOptions.IgnoreCase);
		}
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
