/*
 * Runs Query and PreparedQuery against SQLite and checks each way of executing, each typed setter,
 * marker binding and Insert from a DataTable. A last test runs a prepared insert and select
 * through four other providers. Each test opens its own DataAccess through TestDatabase.Open and
 * closes it at the end.
 */
using System;
using System.Data;
using Xunit;

namespace Priralor.Connection.Tests
{
	public class QueryTests
	{
		[Fact]
		public void PlainQueryRunsEachWayOnSQLite()
		{
			DataAccess dataAccess = TestDatabase.Open();
			dataAccess.CreateQuery("CREATE TABLE T (ID INTEGER PRIMARY KEY, NAME TEXT)").ExecuteNoQuery();
			Assert.Equal(2, dataAccess.CreateQuery("INSERT INTO T VALUES (1, 'a'), (2, 'b')").ExecuteNoQuery());
			Assert.Equal(2L, dataAccess.CreateQuery("SELECT COUNT(*) FROM T").ExecuteScalar());

			using (IDataReader reader = dataAccess.CreateQuery("SELECT NAME FROM T ORDER BY ID").ExecuteReader())
			{
				Assert.True(reader.Read());
				Assert.Equal("a", reader.GetString(0));
			}

			DataSet dataSet = new DataSet();
			Assert.Equal(2, dataAccess.CreateQuery("SELECT ID, NAME FROM T").Fill(dataSet));
			// Fill into a DataSet also brings T's key: ID, declared INTEGER PRIMARY KEY, becomes
			// the table's PrimaryKey.
			Assert.Equal("ID", dataSet.Tables[0].PrimaryKey[0].ColumnName);

			DataTable dataTable = new DataTable();
			Assert.Equal(1, dataAccess.CreateQuery("SELECT NAME FROM T WHERE ID = 2").Fill(dataTable));
			Assert.Equal("b", dataTable.Rows[0]["NAME"]);

			Assert.Equal("a", dataAccess.CreateQuery("SELECT NAME FROM T ORDER BY ID").GetFirstRow()["NAME"]);
			// GetFirstRow gives null, not an empty row, when the query matches nothing.
			Assert.Null(dataAccess.CreateQuery("SELECT NAME FROM T WHERE ID = 3").GetFirstRow());
			dataAccess.Close();
		}

		[Fact]
		public void PreparedQueryBindsEachSetMethodOnSQLite()
		{
			DataAccess dataAccess = TestDatabase.Open();
			dataAccess.CreateQuery("CREATE TABLE T (I INTEGER, L INTEGER, D REAL, M NUMERIC, S TEXT, T DATETIME, B BLOB)").ExecuteNoQuery();
			string insert = "INSERT INTO T VALUES (:I, :L, :D, :M, :S, :T, :B)";
			PreparedQuery query = dataAccess.CreatePreparedQuery(insert);
			query.SetInt("I", 7);
			// 9007199254740993 is 2^53 + 1, which a double can't hold exactly, so it reads back
			// equal only if it travels as a 64-bit integer.
			query.SetLong("L", 9007199254740993L);
			query.SetDouble("D", 1.5);
			query.SetDecimal("M", 2.25m);
			query.SetString("S", "text");
			query.SetDate("T", new DateTime(2026, 1, 2, 3, 4, 5));
			query.SetImage("B", new byte[] { 1, 2 });
			Assert.Equal(1, query.ExecuteNoQuery());

			DataRow row = dataAccess.CreateQuery("SELECT * FROM T").GetFirstRow();
			Assert.Equal(new object[] { 7L, 9007199254740993L, 1.5, 2.25m, "text", new DateTime(2026, 1, 2, 3, 4, 5), new byte[] { 1, 2 } }, row.ItemArray);

			// An empty string and DateTime.MinValue go as NULL, as SetDBNull does.
			query = dataAccess.CreatePreparedQuery(insert);
			query.SetDBNull("I", CommDbType._Int);
			query.SetDBNull("L", CommDbType._Long);
			query.SetDBNull("D", CommDbType._Double);
			query.SetDBNull("M", CommDbType._Decimal);
			query.SetString("S", string.Empty);
			query.SetDate("T", DateTime.MinValue);
			query.SetDBNull("B", CommDbType._Image);
			query.ExecuteNoQuery();
			// COALESCE gives NULL only when every column is NULL, so the count of 1 is the second
			// row alone. That means the empty string and DateTime.MinValue were stored as NULL.
			Assert.Equal(1L, dataAccess.CreateQuery("SELECT COUNT(*) FROM T WHERE COALESCE(I, L, D, M, S, T, B) IS NULL").ExecuteScalar());
			dataAccess.Close();
		}

		[Fact]
		public void PreparedQueryBindsEveryUseOfANameAndLeavesQuotedTextAlone()
		{
			DataAccess dataAccess = TestDatabase.Open();
			// :Y is never set, so the query runs only if markers inside quotes, as in ':X' and the
			// doubled-quote literal, stay text. :X is used twice and bound both times, giving 2 +
			// 2 = 4.
			PreparedQuery query = dataAccess.CreatePreparedQuery("SELECT ':X', :X + :X, 'it''s :Y'");
			query.SetInt("X", 2);
			DataRow row = query.GetFirstRow();
			Assert.Equal(new object[] { ":X", 4L, "it's :Y" }, row.ItemArray);
			dataAccess.Close();
		}

		[Fact]
		public void InsertAddsEveryRowOfADataTable()
		{
			DataAccess dataAccess = TestDatabase.Open();
			dataAccess.CreateQuery("CREATE TABLE T (ID INTEGER, NAME TEXT, CODE INTEGER)").ExecuteNoQuery();
			PreparedQuery query = dataAccess.CreatePreparedQuery("INSERT INTO T VALUES (:ID, :NAME, :ID * 10)");
			// SetInt and SetString with no value declare parameters that Insert fills row by row
			// from the table column of the same name. :ID feeds both ID and CODE.
			query.SetInt("ID");
			query.SetString("NAME");
			DataTable table = new DataTable();
			table.Columns.Add("ID", typeof(int));
			table.Columns.Add("NAME", typeof(string));
			table.Rows.Add(1, "a");
			table.Rows.Add(2, "b");
			table.Rows.Add(3, "c");
			table.AcceptChanges();
			table.Rows[1]["NAME"] = "B";
			table.Rows[2].Delete();

			// After AcceptChanges all three rows are Unchanged; then row 1 becomes Modified and
			// row 2 Deleted. Insert returns 2, so it skips the deleted row and inserts the other
			// two, changed or not, giving 1a10 and 2B20.
			Assert.Equal(2, query.Insert(table));
			Assert.Equal("ID", table.Columns[0].ColumnName);
			Assert.Equal("1a10 2B20", dataAccess.CreateQuery("SELECT GROUP_CONCAT(ID || NAME || CODE, ' ') FROM (SELECT * FROM T ORDER BY ID)").ExecuteScalar());
			dataAccess.Close();
		}

		[Theory]
		[InlineData("Priralor.Connection.OracleDbProvider")]
		[InlineData("Priralor.Connection.DB2DbProvider")]
		[InlineData("Priralor.Connection.OleDbProvider")]
		[InlineData("Priralor.Connection.SqlServerDbProvider")]
		public void StandInProviderRunsAPreparedInsertAndSelect(string argProvider)
		{
			DataAccess dataAccess = TestDatabase.Open(argProvider);
			dataAccess.CreateQuery("CREATE TABLE T (ID INTEGER, NAME TEXT)").ExecuteNoQuery();
			foreach (string name in new[] { "a", "b" })
			{
				PreparedQuery insert = dataAccess.CreatePreparedQuery("INSERT INTO T VALUES (:ID, :NAME)");
				insert.SetString("NAME", name);
				// NAME is set before ID, the reverse of the markers' order, and :ID appears twice
				// in the select below. A provider whose client binds by position must therefore
				// follow the markers in the SQL, not the order of the Set calls.
				insert.SetInt("ID", name == "a" ? 1 : 2);
				Assert.Equal(1, insert.ExecuteNoQuery());
			}

			PreparedQuery select = dataAccess.CreatePreparedQuery("SELECT NAME, :ID * 10 AS TIMES FROM T WHERE ID = :ID");
			select.SetInt("ID", 2);
			DataTable table = new DataTable();
			Assert.Equal(1, select.Fill(table));
			Assert.Equal(new object[] { "b", 20L }, table.Rows[0].ItemArray);
			dataAccess.Close();
		}
	}
}
