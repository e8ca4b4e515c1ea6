// Stand-in for System.Data.SqlClient: the served package can do nothing here without a SQL Server,
// which can't run on these machines.
// The connection opens a SQLite database on the same connection string (for example
// "Data Source=app.db") and the commands run their SQL there, through StandIn.cs.
// Parameters bind by their "@name", as the SQL Server client binds them.
// A stored procedure is a row of the table PROCEDURES (NAME, BODY) in the same database (StandIn.cs).
using System.Data.Common;
using Stubs;

namespace System.Data.SqlClient
{
	public class SqlConnection : StandInConnection
	{
		protected override DbCommand CreateDbCommand() => new SqlCommand { Connection = this };
	}

	public class SqlCommand : StandInCommand
	{
		protected override DbParameter CreateDbParameter() => new SqlParameter();

		protected override string GetBindName(string argParameterName) => argParameterName;
	}

	public class SqlParameter : StandInParameter
	{
		public SqlParameter()
		{
		}

		public SqlParameter(string argParameterName, SqlDbType argDbType, int argSize, ParameterDirection argDirection, bool argIsNullable,
			byte argPrecision, byte argScale, string argSourceColumn, DataRowVersion argSourceVersion, object argValue)
			: base(argParameterName, argSize, argDirection, argIsNullable, argSourceColumn, argSourceVersion, argValue)
		{
			SqlDbType = argDbType;
		}

		public SqlDbType SqlDbType { get; set; }
	}

	public class SqlDataAdapter : StandInDataAdapter<SqlCommand>
	{
	}
}
