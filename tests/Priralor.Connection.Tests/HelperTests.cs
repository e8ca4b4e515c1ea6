/*
 * Checks two things: the log text LogHelper writes for a statement in "normal" and "replaced"
 * modes and for a failed statement, and how DBHelper turns database values into .NET types. The
 * log test attaches a log4net MemoryAppender to the repository of LogHelper's assembly and reads
 * the last event after each call.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using Xunit;

namespace Priralor.Connection.Tests
{
	public class HelperTests
	{
		[Fact]
		public void LogHelperWritesStatementsNormalOrReplacedAndErrors()
		{
			MemoryAppender appender = new MemoryAppender();
			BasicConfigurator.Configure(LogManager.GetRepository(typeof(LogHelper).Assembly), appender);

			DataAccess dataAccess = TestDatabase.Open(argLogType: "normal");
			PreparedQuery query = dataAccess.CreatePreparedQuery("SELECT :ID, :NAME");
			query.SetInt("ID", 5);
			query.SetString("NAME", "x");
			query.ExecuteScalar();
			string normal = appender.PopAllEvents().Last().RenderedMessage;
			Assert.Contains("SELECT :ID, :NAME\r\n", normal);
			Assert.Contains("  " + "ID".PadRight(30) + "     5\r\n", normal);

			dataAccess = TestDatabase.Open(argLogType: "replaced");
			query = dataAccess.CreatePreparedQuery("SELECT :ID, :NAME");
			query.SetInt("ID", 5);
			query.SetString("NAME", "x");
			query.ExecuteScalar();
			// Replaced mode writes the values into the SQL in quotes, so even the int 5 appears as
			// '5'.
			Assert.Equal("\r\nSELECT '5', 'x'\r\n", appender.PopAllEvents().Last().RenderedMessage);

			// A null value is written as '', and a value that holds its own marked name only once.
			query = dataAccess.CreatePreparedQuery("SELECT :NAME, :B");
			query.SetString("NAME", "x :NAME");
			query.SetImage("B", null);
			// The call runs on a task, and the test fails if it takes more than ten seconds, as it
			// would if replacing :NAME kept finding the :NAME inside its own value.
			Assert.True(Task.Run(() => query.ExecuteScalar()).Wait(10000));
			Assert.Equal("\r\nSELECT 'x :NAME', ''\r\n", appender.PopAllEvents().Last().RenderedMessage);

			Assert.ThrowsAny<Exception>(() => dataAccess.CreateQuery("SELECT * FROM NOWHERE").ExecuteScalar());
			LoggingEvent error = appender.PopAllEvents().Last();
			Assert.Equal(Level.Error, error.Level);
			Assert.Contains("no such table: NOWHERE", error.RenderedMessage);
		}

		[Fact]
		public void DBHelperConvertsDatabaseValues()
		{
			Assert.Equal(string.Empty, DBHelper.GetString(DBNull.Value));
			// Group separators are accepted, and text that isn't a number gives 0 rather than
			// throwing.
			Assert.Equal(1234, DBHelper.GetInt("1,234"));
			Assert.Equal(0, DBHelper.GetInt("x"));
			Assert.Equal(12345678901L, DBHelper.GetLong("12,345,678,901"));
			Assert.Equal(1234.5, DBHelper.GetDouble("1,234.5"));
			Assert.Equal(9999.99m, DBHelper.GetDecimal("9,999.99"));
			Assert.Equal(DateTime.MinValue, DBHelper.GetDateTime(null));
			Assert.Equal(new DateTime(2026, 1, 2), DBHelper.GetDateTime("2026-01-02"));

			Assert.True(DBHelper.GetBoolean(1));
			Assert.True(DBHelper.GetBoolean("-2"));
			Assert.False(DBHelper.GetBoolean(0));
			Assert.False(DBHelper.GetBoolean(DBNull.Value));
			Assert.False(DBHelper.GetBoolean("x"));
		}
	}
}
