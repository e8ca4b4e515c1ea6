using System;
using System.Data;
using System.Reflection;
using log4net;
using log4net.Config;
using Priralor.Connection;

// Usage: dotnet run --project example -- [provider type name] [connection string]
// Creates a table, inserts two rows through a prepared query and prints them read back with Fill.
string provider = args.Length > 0 ? args[0] : "Priralor.Connection.SQLiteDbProvider";
string connectionString = args.Length > 1 ? args[1] : "Data Source=example.db";

BasicConfigurator.Configure(LogManager.GetRepository(Assembly.GetEntryAssembly()));

DataAccess.SetProperty(DataAccess.PROVIDER, provider);
DataAccess.SetProperty(DataAccess.CONNECTION_STRING, connectionString);
DataAccess.SetProperty(DataAccess.INSTANCE_STATUS, "hold");
DataAccess dataAccess = DataAccess.GetInstance();

dataAccess.CreateQuery("DROP TABLE IF EXISTS PERSON").ExecuteNoQuery();
dataAccess.CreateQuery("CREATE TABLE PERSON (ID INTEGER, NAME VARCHAR(50))").ExecuteNoQuery();
string[] names = { "Alice", "Bob" };
for (int i = 0; i < names.Length; i++)
{
	using (PreparedQuery insert = dataAccess.CreatePreparedQuery("INSERT INTO PERSON (ID, NAME) VALUES (:ID, :NAME)"))
	{
		insert.SetInt("ID", i + 1);
		insert.SetString("NAME", names[i]);
		insert.ExecuteNoQuery();
	}
}

DataTable table = new DataTable();
dataAccess.CreateQuery("SELECT ID, NAME FROM PERSON ORDER BY ID").Fill(table);
foreach (DataRow row in table.Rows)
{
	Console.WriteLine(row["ID"] + " " + row["NAME"]);
}
dataAccess.Close();
