// Stand-in for the runtime's utilities that src/ imports (GeneXus.Utils): only the members that src/ calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using GeneXus.Application;
using GeneXus.Data.NTier;

namespace GeneXus.Utils
{
   public static class StringUtil
   {
      // Trailing blanks do not count.
      public static int StrCmp( string left, string right )
      {
         return string.CompareOrdinal(left.TrimEnd(' '), right.TrimEnd(' '));
      }

      public static string Trim( string value )
      {
         return value.Trim(' ');
      }

      public static string RTrim( string value )
      {
         return value.TrimEnd(' ');
      }

      // The number with that many decimals, right-aligned in length characters.
      public static string Str( decimal value, int length, int decimals )
      {
         return Math.Round(value, decimals).ToString("F" + decimals, CultureInfo.InvariantCulture).PadLeft(length);
      }

      public static string PadR( string value, int length, string fill )
      {
         return value.PadRight(length, fill[0]);
      }

      // % stands for any run of characters and _ for one, over the whole value; a blank escape, the only one
      // that the callers pass, means none.
      public static bool Like( string value, string pattern, char escape )
      {
         string expression = Regex.Replace(Regex.Escape(pattern), "%+|_", match => match.Value == "_" ? "." : ".*");
         return Regex.IsMatch(value, "^" + expression + "$", RegexOptions.Singleline);
      }
   }

   public static class NumberUtil
   {
      // 0 where the text is no number.
      public static decimal Val( string value, string decimalPoint )
      {
         NumberFormatInfo format = new NumberFormatInfo { NumberDecimalSeparator = decimalPoint };
         return decimal.TryParse(value.Trim(), NumberStyles.Number, format, out decimal number) ? number : 0;
      }
   }

   public static class DateTimeUtil
   {
      public static int Year( DateTime value ) { return value.Year; }
      public static int Month( DateTime value ) { return value.Month; }
      public static int Day( DateTime value ) { return value.Day; }
      public static int Hour( DateTime value ) { return value.Hour; }
      public static int Minute( DateTime value ) { return value.Minute; }
      public static int Second( DateTime value ) { return value.Second; }

      public static DateTime DAdd( DateTime value, int days )
      {
         return value.AddDays(days);
      }

      // The database runs on this machine, so its time is this machine's.
      public static DateTime ServerNow( IGxContext context, IDataStoreProvider provider )
      {
         return DateTime.Now;
      }
   }

   public class LocalUtil
   {
      public DateTime YMDHMSToT( int year, int month, int day, int hour, int minute, int second )
      {
         return new DateTime(year, month, day, hour, minute, second);
      }
   }

   public static class GXUtil
   {
      public static void SaveToEventLog( string source, Exception exception )
      {
         Console.Error.WriteLine(source + ": " + exception);
      }
   }

   // Items count from 1; index 0 appends.
   public class GXBaseCollection<T> : List<T>
   {
      public GXBaseCollection( IGxContext context, string type, string nameSpace )
      {
      }

      public void Add( T item, int index )
      {
         if ( index == 0 )
         {
            Add(item);
         }
         else
         {
            Insert(index - 1, item);
         }
      }

      public T Item( int index )
      {
         return this[index - 1];
      }
   }
}
