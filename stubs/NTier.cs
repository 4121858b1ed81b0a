// Stand-in for the runtime's data layer that src/ imports (GeneXus.Data.NTier): it runs each cursor's
// SQL Server statement on SQLite through Microsoft.Data.Sqlite and hands the rows to the cursor's helper.
using System;
using System.Text.RegularExpressions;
using GeneXus.Application;
using GeneXus.Data;
using Microsoft.Data.Sqlite;

namespace GeneXus.Data.NTier
{
   public static class DataStoreUtil
   {
      // The data stores of this application.
      public static void LoadDataStores( IGxContext context )
      {
         foreach ( string name in new[] {"Default", "AFPrivado"} )
         {
            ((GxContext) context).dataStores[name] = new GxDataStore(name);
         }
      }
   }

   [Flags]
   public enum GxErrorMask
   {
      GX_NOMASK = 0,
      GX_MASKLOOPLOCK = 1
   }

   public enum GxCacheFrequency
   {
      OFF,
      TIME_TO_TIME
   }

   public class CursorDef
   {
      public readonly string Statement;
      public readonly Object[] ParameterDefinitions;

      // Only the statement and its parameters' definitions ({name, type, size, scale}) are used here.
      public CursorDef( string name, string statement, bool option1, GxErrorMask errorMask, bool option2, IDataStoreHelper helper,
                        Object[] parameterDefinitions, int blockSize, GxCacheFrequency cacheFrequency, bool option3, bool option4 )
      {
         Statement = statement;
         ParameterDefinitions = parameterDefinitions;
      }
   }

   public interface IDataStoreHelper
   {
      CursorDef[] getCursors( );
      void getResults( int cursor, IFieldGetter rslt, Object[] buf );
      void setParameters( int cursor, IFieldSetter stmt, Object[] parms );
   }

   public abstract class DataStoreHelperBase
   {
   }

   // Columns count from 1.
   public interface IFieldGetter
   {
      string getString( int column, int length );
      string getVarchar( int column );
      DateTime getGXDate( int column );
      DateTime getGXDateTime( int column );
      int getInt( int column );
      long getLong( int column );
      bool wasNull( int column );
   }

   public interface IFieldSetter
   {
      void SetParameter( int index, DateTime value );
      void SetParameter( int index, string value );
      void SetParameter( int index, long value );
   }

   public interface IDataStoreProvider
   {
      void execute( int cursor, Object[] parms );
      void readNext( int cursor );
      int getStatus( int cursor );
      void close( int cursor );
   }

   public class DataStoreProvider : IDataStoreProvider
   {
      private const int EndOfRows = 101;
      private static readonly Regex Top = new Regex(@"^SELECT TOP (\d+) (.*)$", RegexOptions.Singleline);
      private static readonly Regex ConvertDate = new Regex(@"convert\( DATETIME, '(\d{4})(\d{2})(\d{2})', 112 \)");
      private readonly IGxContext context;
      private readonly IDataStoreHelper helper;
      private readonly Object[][] buffers;
      private readonly SqliteDataReader[] readers;
      private readonly int[] status;

      // buffers[cursor] holds the one-element arrays that each row of the cursor is copied into.
      public DataStoreProvider( IGxContext context, IDataStoreHelper helper, Object[][] buffers )
      {
         this.context = context;
         this.helper = helper;
         this.buffers = buffers;
         readers = new SqliteDataReader[buffers.Length];
         status = new int[buffers.Length];
      }

      // Every cursor runs on the store "Default"; the statement is SQL Server's, with the two forms SQLite lacks rewritten.
      public void execute( int cursor, Object[] parms )
      {
         CursorDef def = helper.getCursors()[cursor];
         SqliteCommand command = context.GetDataStore("Default").Connection.CreateCommand();
         // Unlike the real runtime, which sends each statement to SQL Server unchanged, this stub
         // rewrites it for SQLite. The date conversion is replaced first, turning convert(
         // DATETIME, 'yyyymmdd', 112 ) into a quoted 'yyyy-mm-dd 00:00:00' text. Then a statement
         // beginning SELECT TOP n gets its limit moved to the very end, since Singleline lets the
         // capture run across line breaks. For example, SELECT TOP 5 A FROM T ORDER BY A becomes
         // SELECT A FROM T ORDER BY A LIMIT 5.
         command.CommandText = Top.Replace(ConvertDate.Replace(def.Statement, "'$1-$2-$3 00:00:00'"), "SELECT $2 LIMIT $1");
         helper.setParameters(cursor, new FieldSetter(command, def.ParameterDefinitions), parms);
         readers[cursor] = command.ExecuteReader();
         readNext(cursor);
      }

      public void readNext( int cursor )
      {
         status[cursor] = readers[cursor].Read() ? 0 : EndOfRows;
         if ( status[cursor] != EndOfRows )
         {
            helper.getResults(cursor, new FieldGetter(readers[cursor]), buffers[cursor]);
         }
      }

      public int getStatus( int cursor )
      {
         return status[cursor];
      }

      public void close( int cursor )
      {
         readers[cursor]?.Dispose();
         readers[cursor] = null;
      }

      private class FieldGetter : IFieldGetter
      {
         private readonly SqliteDataReader reader;

         public FieldGetter( SqliteDataReader reader )
         {
            this.reader = reader;
         }

         public bool wasNull( int column )
         {
            return reader.IsDBNull(column - 1);
         }

         public string getString( int column, int length )
         {
            return getVarchar(column);
         }

         public string getVarchar( int column )
         {
            return wasNull(column) ? "" : reader.GetString(column - 1);
         }

         public DateTime getGXDate( int column )
         {
            return getGXDateTime(column).Date;
         }

         public DateTime getGXDateTime( int column )
         {
            return wasNull(column) ? DateTime.MinValue : reader.GetDateTime(column - 1);
         }

         public int getInt( int column )
         {
            return wasNull(column) ? 0 : reader.GetInt32(column - 1);
         }

         public long getLong( int column )
         {
            return wasNull(column) ? 0 : reader.GetInt64(column - 1);
         }
      }

      // Binds the value of parameter index (from 1) under the name that the cursor's definitions give it.
      private class FieldSetter : IFieldSetter
      {
         private readonly SqliteCommand command;
         private readonly Object[] definitions;

         public FieldSetter( SqliteCommand command, Object[] definitions )
         {
            this.command = command;
            this.definitions = definitions;
         }

         public void SetParameter( int index, DateTime value )
         {
            Bind(index, value);
         }

         public void SetParameter( int index, string value )
         {
            Bind(index, value);
         }

         public void SetParameter( int index, long value )
         {
            Bind(index, value);
         }

         private void Bind( int index, Object value )
         {
            command.Parameters.AddWithValue((string) ((Object[]) definitions[index - 1])[0], value);
         }
      }
   }
}
