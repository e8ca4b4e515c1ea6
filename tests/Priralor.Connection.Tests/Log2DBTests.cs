/*
 * Checks the statement log that an Oracle-provider DataAccess writes into the table T_SQL_LOG:
 * when the table is made, what each row holds, and how old rows are purged when the next
 * DataAccess opens. The settings are global and outlive a test, so both tests restore them in
 * finally. HasLogTable reads sqlite_master, so under the Oracle provider the database here is
 * SQLite.
 */
using System;
using System.Data;
using Xunit;

namespace Priralor.Connection.Tests
{
	public class Log2DBTests
	{
		private const string ORACLE = "Priralor.Connection.OracleDbProvider";

		private static bool HasLogTable(DataAccess argDataAccess)
		{
			return (long)argDataAccess.CreateQuery("SELECT COUNT(*) FROM sqlite_master WHERE name = 'T_SQL_LOG'").ExecuteScalar() == 1;
		}

		[Fact]
		public void OracleWritesEachStatementIntoTSqlLog()
		{
			DataAccess.SetProperty(DataAccess.PGID, "PG01");
			DataAccess.SetProperty(DataAccess.EXECUTE_USER, "tester");
			try
			{
				DataAccess.SetProperty(DataAccess.IS_WRITE_DBLOG, "false");
				// With logging off, even the Oracle provider makes no log table. With logging on,
				// the default provider of TestDatabase.Open makes none either.
				Assert.False(HasLogTable(TestDatabase.Open(ORACLE)));
				DataAccess.SetProperty(DataAccess.IS_WRITE_DBLOG, "true");
				Assert.False(HasLogTable(TestDatabase.Open()));

				DataAccess dataAccess = TestDatabase.Open(ORACLE);
				Assert.True(HasLogTable(dataAccess));
				dataAccess.CreateQuery("CREATE TABLE T (ID INTEGER, NAME TEXT)").ExecuteNoQuery();
				PreparedQuery insert = dataAccess.CreatePreparedQuery("INSERT INTO T VALUES (:ID, :NAME)");
				insert.SetInt("ID", 1);
				insert.SetString("NAME", "a");
				insert.ExecuteNoQuery();
				Assert.ThrowsAny<Exception>(() => dataAccess.CreateQuery("SELECT * FROM NOWHERE").ExecuteScalar());
				dataAccess.CreateQuery("SELECT ID FROM T").ExecuteReader().Close();

				DataTable log = new DataTable();
				dataAccess.CreateQuery("SELECT * FROM T_SQL_LOG ORDER BY rowid").Fill(log);
				// Rows 2 to 4 are the INSERT, the failing SELECT and SELECT ID, so rows 0 and 1
				// are the table count and the CREATE. The Fill that reads the log is not one of
				// the five rows.
				Assert.Equal(5, log.Rows.Count);
				DataRow row = log.Rows[2];
				Assert.Equal("INSERT INTO T VALUES (:ID, :NAME)", row["SQL"]);
				Assert.Contains("[ID]=1", (string)row["PARAM"]);
				Assert.Contains("[NAME]=a", (string)row["PARAM"]);
				// A statement that succeeded has flag "0" and empty exception text. PGID and
				// EXECUTE_USER come from the global settings made at the top of the test.
				Assert.Equal(new object[] { "PG01", "tester", "0", string.Empty }, new[] { row["PGID"], row["EXECUTE_USER"], row["EXCEPTION_FLAG"], row["EXCEPTION_TEXT"] });
				Assert.Equal("1", log.Rows[3]["EXCEPTION_FLAG"]);
				Assert.Contains("no such table: NOWHERE", (string)log.Rows[3]["EXCEPTION_TEXT"]);
				Assert.Equal("SELECT ID FROM T", log.Rows[4]["SQL"]);
			}
			finally
			{
				DataAccess.SetProperty(DataAccess.IS_WRITE_DBLOG, "false");
			}
		}

		[Fact]
		public void NextDataAccessPurgesLogRowsOlderThanDBLogHoldDays()
		{
			DataAccess.SetProperty(DataAccess.IS_WRITE_DBLOG, "true");
			DataAccess.SetProperty(DataAccess.DBLOG_HOLD_DAYS, "3");
			try
			{
				string category = Guid.NewGuid().ToString();
				DataAccess dataAccess = TestDatabase.Open(ORACLE, argCategory: category);
				// DBLOG_HOLD_DAYS is 3, so the row that is 5 days old is past the limit and the
				// row that is 1 day old is not. Only the 1-day row should survive reopening the
				// same category.
				foreach (int days in new[] { 5, 1 })
				{
					PreparedQuery insert = dataAccess.CreatePreparedQuery("INSERT INTO T_SQL_LOG (GUID, START_TIME) VALUES (:GUID, :START_TIME)");
					insert.SetString("GUID", days + " days old");
					insert.SetDate("START_TIME", DateTime.Now.AddDays(-days));
					insert.ExecuteNoQuery();
				}
				dataAccess.Close();

				dataAccess = TestDatabase.Open(ORACLE, argCategory: category);
				DataTable log = new DataTable();
				dataAccess.CreateQuery("SELECT GUID FROM T_SQL_LOG WHERE GUID LIKE '% days old'").Fill(log);
				Assert.Equal("1 days old", Assert.Single(log.Select())["GUID"]);
			}
			finally
			{
				DataAccess.SetProperty(DataAccess.IS_WRITE_DBLOG, "false");
				DataAccess.SetProperty(DataAccess.DBLOG_HOLD_DAYS, null);
			}
		}
	}
}
