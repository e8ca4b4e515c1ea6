using System;
using System.IO;
using Priralor.Connection;
using Xunit;

// DataAccess, LogHelper and Log2DBHelper keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Priralor.Connection.Tests
{
	/// <summary>
	/// Configures a DataAccess category of its own on a new database file, as a caller would.
	/// </summary>
	internal static class TestDatabase
	{
		public const string SQLITE = "Priralor.Connection.SQLiteDbProvider";

		public static DataAccess Open(string argProvider = SQLITE, string argInstanceStatus = "new", string argLogType = "normal", string argCategory = null)
		{
			string category = argCategory ?? Guid.NewGuid().ToString();
			DataAccess.SetProperty(DataAccess.PROVIDER, argProvider, category);
			DataAccess.SetProperty(DataAccess.CONNECTION_STRING, "Data Source=" + Path.Combine(Path.GetTempPath(), category + ".db"), category);
			DataAccess.SetProperty(DataAccess.INSTANCE_STATUS, argInstanceStatus, category);
			DataAccess.SetProperty(DataAccess.LOG_TYPE, argLogType, category);
			DataAccess.SetProperty(DataAccess.COMMAND_TIMEOUT, "30", category);
			return DataAccess.GetInstance(category);
		}
	}
}
