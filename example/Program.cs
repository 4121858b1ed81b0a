// The host's part, which the intranet's calendar pages play: one context with its data stores, the
// session values (SES_...) set as KEY=VALUE, then the procedure NAME called through its constructor.
using System;
using System.Collections.Generic;
using System.Globalization;
using GeneXus.Application;
using GeneXus.Data.NTier;
using GeneXus.Programs;

static class Program
{
   /// <summary>
   /// Returns 0 once a procedure has run and its rows are printed, or 2 from Usage on any bad
   /// argument; every argument check happens before a procedure is called.
   /// </summary>
   static int Main( string[] args )
   {
      string[] formats = { "yyyy-MM-dd", "yyyy-MM-ddTHH:mm" };
      DateTime from = default, to = default;
      // For this procedure the second and third arguments are an event id and an id kind, not
      // dates, so the date parsing below is skipped and from and to keep their defaults.
      bool byEvent = args.Length > 0 && args[0] == "prc_act_retornar_datos_actividad";
      // Each date must match one of the two formats exactly, under the invariant culture:
      // 2026-12-02 or 2026-12-02T09:30 pass, while 2026-12-02T09:30:00 or 2/12/2026 bring the
      // usage text.
      if ( args.Length < 3 || !byEvent && !(DateTime.TryParseExact(args[1], formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out from)
                                            && DateTime.TryParseExact(args[2], formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out to)) )
      {
         return Usage();
      }
      // A DATETO without a time stands for that whole day, as the calendar shows it.
      if ( args[2].Length == formats[0].Length )
      {
         // For example DATETO 2026-12-07 becomes 2026-12-07 23:59:59, while 2026-12-07T18:00 is 16
         // characters long and stays as given.
         to = to.AddDays(1).AddSeconds(-1);
      }
      IGxContext context = new GxContext();
      DataStoreUtil.LoadDataStores(context);
      for ( int i = 3; i < args.Length; i++ )
      {
         // Splits at the first = only, so SES_X=a=b stores a=b and SES_X= stores an empty value; a
         // later pair with the same key overwrites an earlier one.
         string[] pair = args[i].Split('=', 2);
         if ( pair.Length < 2 )
         {
            return Usage();
         }
         context.GetSession().Set(pair[0], pair[1]);
      }
      // Stays null for the two procedures that print their own rows, so the loop below falls back
      // to an empty list and prints nothing more.
      SdtSchedulerEvents events = null;
      switch ( args[0] )
      {
         case "prc_act_retornar_datos_actividad":
            Console.WriteLine(new prc_act_retornar_datos_actividad(context).executeUdp(args[1], args[2]));
            break;
         case "pract_llenar_sdt_tareas_asignadas":
            foreach ( SdtSDT_TAREAS_POR_DIA day in new pract_llenar_sdt_tareas_asignadas(context).executeUdp(from, to) )
            {
               Print(day.gxTpr_Id, day.gxTpr_Name, day.gxTpr_Starttime, day.gxTpr_Endtime, day.gxTpr_Color, day.gxTpr_Backgroundcolor, day.gxTpr_Notes);
            }
            break;
         case "dtp_cargar_actividades": events = new dtp_cargar_actividades(context).executeUdp(from, to); break;
         case "dpact_activ_colaborador": events = new dpact_activ_colaborador(context).executeUdp(from, to); break;
         case "dtp_act_cargar_actividades": events = new dtp_act_cargar_actividades(context).executeUdp(from, to); break;
         case "loadeventssampledp": events = new loadeventssampledp(context).executeUdp(from, to); break;
         case "prc_act_cargar_actividades": events = new prc_act_cargar_actividades(context).executeUdp(ref from, ref to); break;
         default: return Usage();
      }
      foreach ( SdtSchedulerEvents_event item in events?.gxTpr_Items ?? new List<SdtSchedulerEvents_event>() )
      {
         Print(item.gxTpr_Id, item.gxTpr_Name, item.gxTpr_Starttime, item.gxTpr_Endtime, item.gxTpr_Color, item.gxTpr_Backgroundcolor, item.gxTpr_Notes, item.gxTpr_Additionalinformation);
      }
      context.CloseConnections();
      return 0;
   }

   /// <summary>
   /// Writes one line such as ev-7 | ACT. NRO:7 | 2026-12-02 09:00:00 | 2026-12-02 11:30:00 |
   /// #3c763d followed by the remaining fields in the order passed; a null field shows as empty.
   /// </summary>
   static void Print( string id, string name, DateTime start, DateTime end, params string[] rest )
   {
      List<string> fields = new List<string> { id, name, start.ToString("yyyy-MM-dd HH:mm:ss"), end.ToString("yyyy-MM-dd HH:mm:ss") };
      fields.AddRange(rest);
      Console.WriteLine(string.Join(" | ", fields));
   }

   static int Usage( )
   {
      Console.Error.WriteLine("usage: NAME DATEFROM DATETO [KEY=VALUE ...] (dates yyyy-MM-dd or yyyy-MM-ddTHH:mm), or prc_act_retornar_datos_actividad EVENTID TABL_ID|TARE_ID|TARE_ACT_ID [KEY=VALUE ...]");
      return 2;
   }
}
