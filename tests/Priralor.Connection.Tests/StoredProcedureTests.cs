/*
 * Checks stored-procedure queries against each listed provider. A helper opens a fresh database
 * and seeds three ITEM rows and the procedure texts. The tests then set named parameters, execute,
 * and read results through affected-row counts, an output parameter and Fill. A last test checks
 * the failures for an unknown name and for the default provider.
 */
using System;
using System.Data;
using Xunit;

namespace Priralor.Connection.Tests
{
	public class StoredProcedureTests
	{
		/// <summary>
		/// Each stand-in keeps its stored procedures as rows of PROCEDURES (NAME, BODY).
		/// </summary>
		private static DataAccess OpenWithProcedures(string argProvider)
		{
			DataAccess dataAccess = TestDatabase.Open(argProvider);
			dataAccess.CreateQuery("CREATE TABLE ITEM (ID INTEGER, PRICE REAL)").ExecuteNoQuery();
			// Prices 10, 20 and 30 for IDs 1 to 3 are the starting values behind the expected
			// numbers below.
			dataAccess.CreateQuery("INSERT INTO ITEM VALUES (1, 10), (2, 20), (3, 30)").ExecuteNoQuery();
			dataAccess.CreateQuery("CREATE TABLE PROCEDURES (NAME TEXT, BODY TEXT)").ExecuteNoQuery();
			dataAccess.CreateQuery(@"INSERT INTO PROCEDURES VALUES
				('RAISE_PRICES', 'UPDATE ITEM SET PRICE = PRICE * :FACTOR WHERE ID >= :FROM_ID'),
				('ITEM_TOTAL', 'SELECT SUM(PRICE) * :FACTOR AS TOTAL FROM ITEM'),
				('ITEMS_FROM', 'SELECT ID, PRICE FROM ITEM WHERE ID >= :FROM_ID ORDER BY ID')").ExecuteNoQuery();
			return dataAccess;
		}

		[Theory]
		[InlineData("Priralor.Connection.OracleDbProvider")]
		[InlineData("Priralor.Connection.DB2DbProvider")]
		[InlineData("Priralor.Connection.OleDbProvider")]
		[InlineData("Priralor.Connection.SqlServerDbProvider")]
		public void StoredProceduresUpdateGiveOutputAndFill(string argProvider)
		{
			DataAccess dataAccess = OpenWithProcedures(argProvider);

			StoredProcedureQuery raise = dataAccess.CreateStoredProcedureQuery("RAISE_PRICES");
			raise.SetDouble("FACTOR", 2.0, 0, ParameterDirection.Input);
			raise.SetInt("FROM_ID", 2, 0, ParameterDirection.Input);
			// FROM_ID 2 matches IDs 2 and 3, so two rows change and the prices become 10, 40 and
			// 60.
			Assert.Equal(2, raise.ExecuteNoQuery());

			StoredProcedureQuery total = dataAccess.CreateStoredProcedureQuery("ITEM_TOTAL");
			total.SetInt("FACTOR", 10, 0, ParameterDirection.Input);
			total.SetDouble("TOTAL", 0, ParameterDirection.Output);
			total.ExecuteNoQuery();
			// After the raise the sum is 10 + 40 + 60 = 110, and FACTOR 10 gives 1100, read back
			// through the TOTAL output parameter.
			Assert.Equal(1100.0, total.Parameters["TOTAL"].Value);

			StoredProcedureQuery items = dataAccess.CreateStoredProcedureQuery("ITEMS_FROM");
			items.SetInt("FROM_ID", 2, 0, ParameterDirection.Input);
			DataTable table = new DataTable();
			Assert.Equal(2, items.Fill(table));
			// Row 1 is ID 3 with its doubled price of 60, and the ID column comes back as a long.
			Assert.Equal(new object[] { 3L, 60.0 }, table.Rows[1].ItemArray);
			DataSet dataSet = new DataSet();
			Assert.Equal(2, items.Fill(dataSet));
			// The first filled row is ID 2, whose price is 40 after the raise.
			Assert.Equal(40.0, dataSet.Tables[0].Rows[0]["PRICE"]);
			dataAccess.Close();
		}

		[Fact]
		public void UnknownOrUnsupportedStoredProcedureFails()
		{
			DataAccess dataAccess = OpenWithProcedures("Priralor.Connection.SqlServerDbProvider");
			StoredProcedureQuery query = dataAccess.CreateStoredProcedureQuery("NO_SUCH_PROCEDURE");
			// A name with no stored text fails only on execution, with the name in the exception
			// message.
			Assert.Contains("NO_SUCH_PROCEDURE", Assert.Throws<DataException>(() => query.ExecuteNoQuery()).Message);

			// Open() defaults to the SQLite provider, which refuses to create a stored-procedure
			// query at all.
			Assert.Throws<NotSupportedException>(() => TestDatabase.Open().CreateStoredProcedureQuery("RAISE_PRICES"));
		}
	}
}
