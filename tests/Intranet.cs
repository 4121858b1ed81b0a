using System;
using System.IO;
using System.Linq;
using GeneXus.Application;
using GeneXus.Data.NTier;
using Microsoft.Data.Sqlite;
using Xunit;

// The connection setting is process-wide, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Intranet.Tests
{
   // What the host does before it calls a procedure: a context with its data stores on a new database
   // built from src/schema.sql, and the session values that the calendar page sets.
   public abstract class Intranet : IDisposable
   {
      private readonly string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
      protected readonly IGxContext context = new GxContext();

      protected Intranet()
      {
         Environment.SetEnvironmentVariable("GX_CONNECTION_DEFAULT", "Data Source=" + file);
         DataStoreUtil.LoadDataStores(context);
         Run(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schema.sql")));
      }

      protected void Insert( string table, params object[] values )
      {
         Run("INSERT INTO " + table + " VALUES (" + string.Join(", ", values.Select((value, i) => "@p" + i)) + ")", values);
      }

      protected void Session( string key, string value )
      {
         context.GetSession().Set(key, value);
      }

      private void Run( string sql, params object[] values )
      {
         using SqliteConnection connection = new SqliteConnection("Data Source=" + file);
         connection.Open();
         using SqliteCommand command = connection.CreateCommand();
         command.CommandText = sql;
         for ( int i = 0; i < values.Length; i++ )
         {
            command.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
         }
         command.ExecuteNonQuery();
      }

      public void Dispose( )
      {
         context.CloseConnections();
         SqliteConnection.ClearAllPools();
         File.Delete(file);
      }
   }
}
