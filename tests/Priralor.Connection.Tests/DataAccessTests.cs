/*
 * Exercises DataAccess's static settings, which are kept per category: how INSTANCE_STATUS decides
 * whether GetInstance reuses an instance, which settings make GetInstance throw, and whether a
 * held instance keeps running queries after Rollback and Commit. The settings are set through
 * static SetProperty calls, so each test uses its own category names to keep them apart.
 */
using System;
using Priralor.Connection.Exceptions;
using Xunit;

namespace Priralor.Connection.Tests
{
	public class DataAccessTests
	{
		[Fact]
		public void InstanceStatusNewGivesANewInstanceAndHoldKeepsOnePerCategory()
		{
			// Each category gets a provider, an in-memory SQLite connection string and a status. "
			// Hold " is padded and in mixed case, yet the asserts below expect it to act as hold.
			foreach (string category in new[] { "New", "HoldA", "HoldB" })
			{
				DataAccess.SetProperty(DataAccess.PROVIDER, TestDatabase.SQLITE, category);
				DataAccess.SetProperty(DataAccess.CONNECTION_STRING, "Data Source=:memory:", category);
				DataAccess.SetProperty(DataAccess.INSTANCE_STATUS, category == "New" ? "new" : " Hold ", category);
			}
			// With "new", two calls for the same category must give two different objects.
			Assert.NotSame(DataAccess.GetInstance("New"), DataAccess.GetInstance("New"));

			DataAccess holdA = DataAccess.GetInstance("HoldA");
			Assert.Same(holdA, DataAccess.GetInstance("HoldA"));
			Assert.NotSame(holdA, DataAccess.GetInstance("HoldB"));
		}

		[Fact]
		public void MissingOrUnknownSettingsAreRefused()
		{
			// A provider with no status throws InvalidParameterException, and so does the unknown
			// status "shared".
			DataAccess.SetProperty(DataAccess.PROVIDER, TestDatabase.SQLITE, "NoStatus");
			Assert.Throws<InvalidParameterException>(() => DataAccess.GetInstance("NoStatus"));
			DataAccess.SetProperty(DataAccess.INSTANCE_STATUS, "shared", "NoStatus");
			Assert.Throws<InvalidParameterException>(() => DataAccess.GetInstance("NoStatus"));

			DataAccess.SetProperty(DataAccess.PROVIDER, "Priralor.Connection.NoSuchProvider", "NoProvider");
			DataAccess.SetProperty(DataAccess.INSTANCE_STATUS, "new", "NoProvider");
			// A provider type that can't be found throws a plain Exception, and its message names
			// that type in brackets.
			Exception ex = Assert.Throws<Exception>(() => DataAccess.GetInstance("NoProvider"));
			Assert.Equal("システム構成のデータベースの供給者[Priralor.Connection.NoSuchProvider]が見つかりません。", ex.Message);
		}

		[Fact]
		public void QueriesRunAfterRollbackAndAfterCommit()
		{
			DataAccess dataAccess = TestDatabase.Open(argInstanceStatus: "hold");
			dataAccess.CreateQuery("CREATE TABLE T (ID INTEGER)").ExecuteNoQuery();
			dataAccess.CreateQuery("INSERT INTO T VALUES (1)").ExecuteNoQuery();

			dataAccess.BeginTransaction();
			dataAccess.CreateQuery("DELETE FROM T").ExecuteNoQuery();
			dataAccess.Rollback();
			// COUNT(*) comes back as long, so the expected values are 1L and 0L.
			Assert.Equal(1L, dataAccess.CreateQuery("SELECT COUNT(*) FROM T").ExecuteScalar());

			dataAccess.BeginTransaction();
			dataAccess.CreateQuery("DELETE FROM T").ExecuteNoQuery();
			dataAccess.Commit();
			Assert.Equal(0L, dataAccess.CreateQuery("SELECT COUNT(*) FROM T").ExecuteScalar());
			dataAccess.Close();
		}
	}
}
