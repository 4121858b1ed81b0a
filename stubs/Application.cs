// Stand-in for the runtime that src/ imports: the application context, its session and its data stores
// (namespaces GeneXus.Application, GeneXus.Http and GeneXus.Data). Only the members that src/ calls, plus
// IGxSession.Set for the host. SQLite (Microsoft.Data.Sqlite) stands in for SQL Server.
using System;
using System.Collections.Generic;
using GeneXus.Data;
using GeneXus.Http;
using GeneXus.Utils;
using Microsoft.Data.Sqlite;

namespace GeneXus.Application
{
   public interface IGxContext
   {
      short Gx_err { get; set; }
      LocalUtil localUtil { get; }
      IGxDataStore GetDataStore( string name );
      IGxSession GetSession( );
      void SetDefaultTheme( string theme );
      void SetSubmitInitialConfig( IGxContext other );
      void CloseConnections( );
   }

   public class GxContext : IGxContext
   {
      internal readonly Dictionary<string, IGxDataStore> dataStores = new Dictionary<string, IGxDataStore>( );
      private readonly GxSession session = new GxSession( );

      public short Gx_err { get; set; }

      public LocalUtil localUtil { get; } = new LocalUtil( );

      public IGxDataStore GetDataStore( string name )
      {
         dataStores.TryGetValue(name, out IGxDataStore dataStore);
         return dataStore;
      }

      public IGxSession GetSession( )
      {
         return session;
      }

      // Themes style the web pages, which are not part of this project.
      public void SetDefaultTheme( string theme )
      {
      }

      // A procedure submitted to the background runs on a context of its own with the caller's session values.
      public void SetSubmitInitialConfig( IGxContext other )
      {
         foreach ( KeyValuePair<string, string> value in ((GxSession) other.GetSession()).values )
         {
            session.Set(value.Key, value.Value);
         }
      }

      public void CloseConnections( )
      {
         foreach ( IGxDataStore dataStore in dataStores.Values )
         {
            dataStore.Close();
         }
      }
   }
}

namespace GeneXus.Http
{
   public interface IGxSession
   {
      string Get( string key );
      void Set( string key, string value );
   }

   public class GxSession : IGxSession
   {
      internal readonly Dictionary<string, string> values = new Dictionary<string, string>( );

      public string Get( string key )
      {
         return values.TryGetValue(key, out string value) ? value : "";
      }

      public void Set( string key, string value )
      {
         values[key] = value;
      }
   }
}

namespace GeneXus.Data
{
   public interface IGxDataStore
   {
      SqliteConnection Connection { get; }
      void Close( );
   }

   // One named store; its connection string is the setting GX_CONNECTION_ + NAME in capitals, opened on first use.
   public class GxDataStore : IGxDataStore
   {
      private readonly string name;
      private SqliteConnection connection;

      public GxDataStore( string name )
      {
         this.name = name;
      }

      public SqliteConnection Connection
      {
         get
         {
            if ( connection == null )
            {
               string setting = "GX_CONNECTION_" + name.ToUpperInvariant();
               connection = new SqliteConnection(Environment.GetEnvironmentVariable(setting) ?? throw new InvalidOperationException(setting + " is not set"));
               connection.Open();
            }
            return connection;
         }
      }

      public void Close( )
      {
         connection?.Dispose();
         connection = null;
      }
   }
}
