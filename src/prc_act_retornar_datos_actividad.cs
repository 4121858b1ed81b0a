/*
 * Three GeneXus procedures that supply activity and task data to a scheduler. The first looks up
 * one row of TMTAREAS30 by event id and returns one of its numeric ids, chosen by a type string,
 * or reads a table id from the web session instead. The second joins ACMACTI20 and ACMACTI10 for
 * activities that overlap a date range, keeps those for the session's user, and expands each into
 * one calendar entry per day. The third passes its dates and an events object to a procedure
 * loaded by name, then copies the values back. Each class follows the same lifecycle: a
 * constructor gets the context and data stores, `execute` copies its arguments into fields,
 * `initialize` builds the buffers and the data store provider, and `executePrivate` does the work
 * and then calls `cleanup`.
 */
using System;
using System.Threading;
using System.Data;
using GeneXus.Application;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Data.NTier.ADO;
using GeneXus.Http;
using GeneXus.Metadata;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Programs {
   /// <summary>
   /// Returns one numeric id for an activity event, or a table id kept in the web session,
   /// depending on the requested type.
   /// </summary>
   public class prc_act_retornar_datos_actividad : GXProcedure
   {
      /// <summary>
      /// Called at the end of every path through executePrivate; it releases connections only when
      /// this instance created its own context, then calls exitApplication.
      /// </summary>
      public override void cleanup( )
      {
         CloseOpenCursors();
         // IsMain is true only for the parameterless constructor, so a context passed in by a
         // caller keeps its connections open for that caller.
         if ( IsMain )
         {
            context.CloseConnections();
         }
         exitApplication();
      }

      protected void CloseOpenCursors( )
      {
      }

      /// <summary>
      /// Standalone entry point: creates a private context, loads the data stores, and sets the
      /// default theme.
      /// </summary>
      public prc_act_retornar_datos_actividad( )
      {
         context = new GxContext( ) ;
         DataStoreUtil.LoadDataStores(context);
         dsAFPrivado = context.GetDataStore("AFPrivado");dsDefault = context.GetDataStore("Default");
         IsMain = true;
         context.SetDefaultTheme("TemaAdminLTE");
      }

      /// <summary>
      /// Runs inside the caller's context, sharing its data stores and session.
      /// </summary>
      public prc_act_retornar_datos_actividad( IGxContext context )
      {
         this.context = context;
         IsMain = false;
         dsAFPrivado = context.GetDataStore("AFPrivado");dsDefault = context.GetDataStore("Default");
      }

      public void release( )
      {
      }

      /// <summary>
      /// AV10Id is reset to 0 before running, so 0 is the result whenever no branch assigns it;
      /// initialize must run before executePrivate because it creates the session and pr_default.
      /// </summary>
      public void execute( string aP0_TARE_ACT_EVENTID ,
                           string aP1_Tipo ,
                           out long aP2_Id )
      {
         this.AV8TARE_ACT_EVENTID = aP0_TARE_ACT_EVENTID;
         this.AV9Tipo = aP1_Tipo;
         this.AV10Id = 0 ;
         initialize();
         executePrivate();
         aP2_Id=this.AV10Id;
      }

      /// <summary>
      /// Function-style call: the out value lands in the field aP2_Id and the result is read back
      /// from AV10Id.
      /// </summary>
      public long executeUdp( string aP0_TARE_ACT_EVENTID ,
                              string aP1_Tipo )
      {
         execute(aP0_TARE_ACT_EVENTID, aP1_Tipo, out aP2_Id);
         return AV10Id ;
      }

      /// <summary>
      /// Builds a separate instance with its own context and copies this context's submit
      /// configuration into it. It initializes that instance and queues its executePrivate on the
      /// thread pool, returning without waiting for the queued work.
      /// </summary>
      public void executeSubmit( string aP0_TARE_ACT_EVENTID ,
                                 string aP1_Tipo ,
                                 out long aP2_Id )
      {
         prc_act_retornar_datos_actividad objprc_act_retornar_datos_actividad;
         objprc_act_retornar_datos_actividad = new prc_act_retornar_datos_actividad();
         objprc_act_retornar_datos_actividad.AV8TARE_ACT_EVENTID = aP0_TARE_ACT_EVENTID;
         objprc_act_retornar_datos_actividad.AV9Tipo = aP1_Tipo;
         objprc_act_retornar_datos_actividad.AV10Id = 0 ;
         objprc_act_retornar_datos_actividad.context.SetSubmitInitialConfig(context);
         objprc_act_retornar_datos_actividad.initialize();
         ThreadPool.QueueUserWorkItem( PropagateCulture(new WaitCallback( executePrivateCatch )),objprc_act_retornar_datos_actividad);
         aP2_Id=this.AV10Id;
      }

      /// <summary>
      /// Runs on a thread-pool thread; any exception is written to the event log under "Design" and
      /// then rethrown.
      /// </summary>
      private void executePrivateCatch( object stateInfo )
      {
         try
         {
            ((prc_act_retornar_datos_actividad)stateInfo).executePrivate();
         }
         catch ( Exception e )
         {
            GXUtil.SaveToEventLog("Design", e);
            throw;
         }
      }

      /// <summary>
      /// The type string chooses the source of the id: "TABL_ID" comes from the session, while
      /// "TARE_ID" and "TARE_ACT_ID" come from the database row for the event.
      /// </summary>
      private void executePrivate( )
      {
         if ( StringUtil.StrCmp(AV9Tipo, "TABL_ID") == 0 )
         {
            // The session value is parsed with "." as decimal separator and truncated to long, so
            // a stored "42" yields 42; no query runs on this path.
            AV11TABL_ID = (long)(NumberUtil.Val( AV14WEBSESSION.Get("SES_TABL_ID"), "."));
            AV10Id = AV11TABL_ID;
            cleanup();
            return  ;
         }
         // An event id that is null or only trailing spaces skips the query entirely, leaving the
         // result at 0.
         if ( ! ( String.IsNullOrEmpty(StringUtil.RTrim( AV8TARE_ACT_EVENTID)) ) )
         {
            /* Using cursor P00142 */
            pr_default.execute(0, new Object[] {AV8TARE_ACT_EVENTID});
            // A status of 101 means the cursor has no row, so an unknown event id leaves the
            // result at 0.
            while ( (pr_default.getStatus(0) != 101) )
            {
               A584TARE_ACT_EVENTID = P00142_A584TARE_ACT_EVENTID[0];
               n584TARE_ACT_EVENTID = P00142_n584TARE_ACT_EVENTID[0];
               A71TABL_ID = P00142_A71TABL_ID[0];
               A122TARE_ID = P00142_A122TARE_ID[0];
               A130TARE_ACT_ID = P00142_A130TARE_ACT_ID[0];
               // Any type other than the listed names matches no branch, so the row is read but
               // the result stays 0.
               if ( StringUtil.StrCmp(AV9Tipo, "TABL_ID") == 0 )
               {
                  AV10Id = A71TABL_ID;
               }
               else
               {
                  if ( StringUtil.StrCmp(AV9Tipo, "TARE_ID") == 0 )
                  {
                     AV10Id = A122TARE_ID;
                  }
                  else
                  {
                     if ( StringUtil.StrCmp(AV9Tipo, "TARE_ACT_ID") == 0 )
                     {
                        AV10Id = A130TARE_ACT_ID;
                     }
                  }
               }
               // Only the first row is used and readNext is never called; the query is TOP 1
               // ordered by TABL_ID, TARE_ID, TARE_ACT_ID, so the row with the lowest keys wins.
               break;
            }
            // The cursor is closed before cleanup on the query path.
            pr_default.close(0);
         }
         cleanup();
      }

      /// <summary>
      /// Each one-element array is a buffer that getResults overwrites for the current row, and
      /// executePrivate then copies it into the matching A-field.
      /// </summary>
      public override void initialize( )
      {
         AV14WEBSESSION = context.GetSession();
         P00142_A584TARE_ACT_EVENTID = new string[] {""} ;
         P00142_n584TARE_ACT_EVENTID = new bool[] {false} ;
         P00142_A71TABL_ID = new long[1] ;
         P00142_A122TARE_ID = new long[1] ;
         P00142_A130TARE_ACT_ID = new long[1] ;
         A584TARE_ACT_EVENTID = "";
         context.Gx_err = 0;
         // The buffer order here must match the buf indexes 0 to 4 used by getResults in the
         // helper class.
         pr_default = new DataStoreProvider(context, new prc_act_retornar_datos_actividad__default(),
            new Object[][] {
                new Object[] {
               P00142_A584TARE_ACT_EVENTID, P00142_n584TARE_ACT_EVENTID, P00142_A71TABL_ID, P00142_A122TARE_ID, P00142_A130TARE_ACT_ID
               }
            }
         );
      }

      /// <summary>
      /// Output of the procedure; it stays 0 unless a branch in executePrivate assigns it.
      /// </summary>
      private long AV10Id ;
      private long AV11TABL_ID ;
      private long A71TABL_ID ;
      private long A122TARE_ID ;
      private long A130TARE_ACT_ID ;
      /// <summary>
      /// Null flag for the event id column, filled from wasNull on column 1.
      /// </summary>
      private bool n584TARE_ACT_EVENTID ;
      private string AV8TARE_ACT_EVENTID ;
      private string AV9Tipo ;
      private string A584TARE_ACT_EVENTID ;
      private IGxSession AV14WEBSESSION ;
      private IGxDataStore dsAFPrivado ;
      private IGxDataStore dsDefault ;
      private IDataStoreProvider pr_default ;
      private string[] P00142_A584TARE_ACT_EVENTID ;
      private bool[] P00142_n584TARE_ACT_EVENTID ;
      private long[] P00142_A71TABL_ID ;
      private long[] P00142_A122TARE_ID ;
      private long[] P00142_A130TARE_ACT_ID ;
      /// <summary>
      /// Receives the out argument only when executeUdp calls execute.
      /// </summary>
      private long aP2_Id ;
   }

   public partial class prc_act_retornar_datos_actividad__default : DataStoreHelperBase, IDataStoreHelper
   {

      /// <summary>
      /// Static, so the cursor definitions are built once and shared by every helper instance.
      /// </summary>
      private static CursorDef[] def ;

      private void cursorDefinitions( )
      {
         // Lazy build: the array is created on the first getCursors call and reused afterwards.
         if ( def == null )
         {
            Object[] prmP00142;
            prmP00142 = new Object[] {
            new Object[] {"@AV8TARE_ACT_EVENTID",SqlDbType.NVarChar,30,0}
            };
            // Single parameterized query on the event id, passed as NVarChar of length 30; TOP 1
            // limits the result to at most one row.
            def= new CursorDef[] {
                new CursorDef("P00142", "SELECT TOP 1 [TARE_ACT_EVENTID], [TABL_ID], [TARE_ID], [TARE_ACT_ID] FROM [TMTAREAS30] WHERE [TARE_ACT_EVENTID] = @AV8TARE_ACT_EVENTID ORDER BY [TABL_ID], [TARE_ID], [TARE_ACT_ID] ",false, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, false, this,prmP00142,1, GxCacheFrequency.OFF ,false,true )
             };
         }
      }

      public CursorDef[] getCursors( )
      {
         cursorDefinitions();
         return def;
      }

      /// <summary>
      /// Cursor 0 copies columns 1 to 4 into the provider's buffers; only column 1 also records a
      /// null flag.
      /// </summary>
      public void getResults( int cursor ,
                              IFieldGetter rslt ,
                              Object[] buf )
      {
         switch ( cursor )
         {
               case 0 :
                  ((string[]) buf[0])[0] = rslt.getVarchar(1);
                  ((bool[]) buf[1])[0] = rslt.wasNull(1);
                  ((long[]) buf[2])[0] = rslt.getLong(2);
                  ((long[]) buf[3])[0] = rslt.getLong(3);
                  ((long[]) buf[4])[0] = rslt.getLong(4);
                  return;
         }
      }

      /// <summary>
      /// Binds the event id as the only parameter of cursor 0.
      /// </summary>
      public void setParameters( int cursor ,
                                 IFieldSetter stmt ,
                                 Object[] parms )
      {
         switch ( cursor )
         {
               case 0 :
                  stmt.SetParameter(1, (string)parms[0]);
                  return;
         }
      }

   }

   /// <summary>
   /// Builds a list of calendar entries, one per day, for activities assigned to the user stored in
   /// the session within a date range.
   /// </summary>
   public class pract_llenar_sdt_tareas_asignadas : GXProcedure
   {
      public override void cleanup( )
      {
         CloseOpenCursors();
         if ( IsMain )
         {
            context.CloseConnections();
         }
         exitApplication();
      }

      protected void CloseOpenCursors( )
      {
      }

      public pract_llenar_sdt_tareas_asignadas( )
      {
         context = new GxContext( ) ;
         DataStoreUtil.LoadDataStores(context);
         dsAFPrivado = context.GetDataStore("AFPrivado");dsDefault = context.GetDataStore("Default");
         IsMain = true;
         context.SetDefaultTheme("TemaAdminLTE");
      }

      public pract_llenar_sdt_tareas_asignadas( IGxContext context )
      {
         this.context = context;
         IsMain = false;
         dsAFPrivado = context.GetDataStore("AFPrivado");dsDefault = context.GetDataStore("Default");
      }

      public void release( )
      {
      }

      /// <summary>
      /// A new empty collection is created on every call, so entries from an earlier run are not
      /// carried over.
      /// </summary>
      public void execute( DateTime aP0_dateFrom ,
                           DateTime aP1_dateTo ,
                           out GXBaseCollection<SdtSDT_TAREAS_POR_DIA> aP2_SDT_TAREAS_POR_DIA )
      {
         this.AV9dateFrom = aP0_dateFrom;
         this.AV8dateTo = aP1_dateTo;
         this.AV13SDT_TAREAS_POR_DIA = new GXBaseCollection<SdtSDT_TAREAS_POR_DIA>( context, "SDT_TAREAS_POR_DIA", "Intranetu8") ;
         initialize();
         executePrivate();
         aP2_SDT_TAREAS_POR_DIA=this.AV13SDT_TAREAS_POR_DIA;
      }

      /// <summary>
      /// The out collection is stored in aP2_SDT_TAREAS_POR_DIA, and the same object is returned
      /// through AV13SDT_TAREAS_POR_DIA.
      /// </summary>
      public GXBaseCollection<SdtSDT_TAREAS_POR_DIA> executeUdp( DateTime aP0_dateFrom ,
                                                                 DateTime aP1_dateTo )
      {
         execute(aP0_dateFrom, aP1_dateTo, out aP2_SDT_TAREAS_POR_DIA);
         return AV13SDT_TAREAS_POR_DIA ;
      }

      /// <summary>
      /// Same background pattern as the other procedures: a separate instance is initialized and
      /// queued on the thread pool, and the call does not wait for it.
      /// </summary>
      public void executeSubmit( DateTime aP0_dateFrom ,
                                 DateTime aP1_dateTo ,
                                 out GXBaseCollection<SdtSDT_TAREAS_POR_DIA> aP2_SDT_TAREAS_POR_DIA )
      {
         pract_llenar_sdt_tareas_asignadas objpract_llenar_sdt_tareas_asignadas;
         objpract_llenar_sdt_tareas_asignadas = new pract_llenar_sdt_tareas_asignadas();
         objpract_llenar_sdt_tareas_asignadas.AV9dateFrom = aP0_dateFrom;
         objpract_llenar_sdt_tareas_asignadas.AV8dateTo = aP1_dateTo;
         objpract_llenar_sdt_tareas_asignadas.AV13SDT_TAREAS_POR_DIA = new GXBaseCollection<SdtSDT_TAREAS_POR_DIA>( context, "SDT_TAREAS_POR_DIA", "Intranetu8") ;
         objpract_llenar_sdt_tareas_asignadas.context.SetSubmitInitialConfig(context);
         objpract_llenar_sdt_tareas_asignadas.initialize();
         ThreadPool.QueueUserWorkItem( PropagateCulture(new WaitCallback( executePrivateCatch )),objpract_llenar_sdt_tareas_asignadas);
         aP2_SDT_TAREAS_POR_DIA=this.AV13SDT_TAREAS_POR_DIA;
      }

      /// <summary>
      /// Logs any exception from the worker thread under "Design" and rethrows it.
      /// </summary>
      private void executePrivateCatch( object stateInfo )
      {
         try
         {
            ((pract_llenar_sdt_tareas_asignadas)stateInfo).executePrivate();
         }
         catch ( Exception e )
         {
            GXUtil.SaveToEventLog("Design", e);
            throw;
         }
      }

      /// <summary>
      /// The query returns every user's assignments for activities overlapping the range; the user
      /// and query-type filters are applied here, row by row.
      /// </summary>
      private void executePrivate( )
      {
         /* Using cursor P002E2 */
         pr_default.execute(0, new Object[] {AV9dateFrom, AV8dateTo});
         // readNext sits at the bottom of the loop, so rows skipped by the filters still advance
         // the cursor.
         while ( (pr_default.getStatus(0) != 101) )
         {
            A7ResUseCod = P002E2_A7ResUseCod[0];
            A223CActFchLim = P002E2_A223CActFchLim[0];
            A221CActFchIni = P002E2_A221CActFchIni[0];
            n221CActFchIni = P002E2_n221CActFchIni[0];
            A215CActDes = P002E2_A215CActDes[0];
            n215CActDes = P002E2_n215CActDes[0];
            A1CActCod = P002E2_A1CActCod[0];
            A219CActFchFin = P002E2_A219CActFchFin[0];
            n219CActFchFin = P002E2_n219CActFchFin[0];
            A224CActFchRepr = P002E2_A224CActFchRepr[0];
            n224CActFchRepr = P002E2_n224CActFchRepr[0];
            // Only rows whose user code equals the session value SES_CODIGO_USUARIO_FIL produce
            // entries.
            if ( StringUtil.StrCmp(A7ResUseCod, AV10WEBSESSION.Get("SES_CODIGO_USUARIO_FIL")) == 0 )
            {
               // Entries are added only when SES_TipoConsulta equals "" or "A"; any other value
               // yields an empty list.
               if ( ( StringUtil.StrCmp(AV10WEBSESSION.Get("SES_TipoConsulta"), "") == 0 ) || ( StringUtil.StrCmp(AV10WEBSESSION.Get("SES_TipoConsulta"), "A") == 0 ) )
               {
                  // Clamps the start to the overlap. Example: an activity from day 5 to day 12
                  // with a range of day 3 to day 8 starts at day 5, because day 3 is before the
                  // activity start.
                  if ( ( A221CActFchIni <= AV9dateFrom ) && ( AV9dateFrom <= A223CActFchLim ) )
                  {
                     AV11fechaI = AV9dateFrom;
                  }
                  else
                  {
                     AV11fechaI = A221CActFchIni;
                  }
                  // Clamps the end the same way: in that example day 8 lies inside the activity,
                  // so the end is day 8 and entries are made for days 5 to 8.
                  if ( ( A221CActFchIni <= AV8dateTo ) && ( AV8dateTo <= A223CActFchLim ) )
                  {
                     AV12fechaF = AV8dateTo;
                  }
                  else
                  {
                     AV12fechaF = A223CActFchLim;
                  }
                  AV16CActDes = A215CActDes;
                  AV17CActCod = A1CActCod;
                  AV18ResUseCod = A7ResUseCod;
                  // AddOneEntryPerDay reads the dates and the description, code and user fields
                  // set just above, so they must be assigned first.
                  AddOneEntryPerDay ();
                  if ( returnInSub )
                  {
                     pr_default.close(0);
                     cleanup();
                     return;
                  }
               }
            }
            pr_default.readNext(0);
         }
         pr_default.close(0);
         cleanup();
      }

      /// <summary>
      /// Adds one item for each day from fechaI to fechaF inclusive, advancing fechaI as it goes;
      /// if fechaI is already past fechaF, nothing is added.
      /// </summary>
      protected void AddOneEntryPerDay( )
      {
         // The counter restarts at 1 for each activity, so ids are unique only per activity and
         // user combination.
         AV15Cont = 1;
         while ( AV11fechaI <= AV12fechaF )
         {
            // The id joins "AS", the trimmed activity code, the user code and the counter; for
            // code "A1", user "U7" and the second day this gives "ASA1U72".
            AV14SDT_TAREAS_POR_DIA_Item.gxTpr_Id = "AS"+StringUtil.Trim( AV17CActCod)+StringUtil.Trim( AV18ResUseCod)+StringUtil.Trim( StringUtil.Str( AV15Cont, 4, 0));
            AV14SDT_TAREAS_POR_DIA_Item.gxTpr_Name = "<span  style=\"color: #31708f;\"> NRO: "+StringUtil.Trim( AV17CActCod)+StringUtil.Trim( StringUtil.Str( AV15Cont, 4, 0))+"</span>";
            AV14SDT_TAREAS_POR_DIA_Item.gxTpr_Link = "";
            // Each day's entry spans a fixed 08:30 to 18:00 on that date, whatever the activity's
            // own times.
            AV14SDT_TAREAS_POR_DIA_Item.gxTpr_Starttime = context.localUtil.YMDHMSToT( DateTimeUtil.Year( AV11fechaI), DateTimeUtil.Month( AV11fechaI), DateTimeUtil.Day( AV11fechaI), 8, 30, 0);
            AV14SDT_TAREAS_POR_DIA_Item.gxTpr_Endtime = context.localUtil.YMDHMSToT( DateTimeUtil.Year( AV11fechaI), DateTimeUtil.Month( AV11fechaI), DateTimeUtil.Day( AV11fechaI), 18, 0, 0);
            AV14SDT_TAREAS_POR_DIA_Item.gxTpr_Color = "#31708f";
            AV14SDT_TAREAS_POR_DIA_Item.gxTpr_Backgroundcolor = "#d9edf7";
            AV14SDT_TAREAS_POR_DIA_Item.gxTpr_Notes = "Tarea Asignada: "+AV16CActDes;
            // A fresh item is created after each Add, so the next day's values go into a new
            // object and not into the one just added.
            AV13SDT_TAREAS_POR_DIA.Add(AV14SDT_TAREAS_POR_DIA_Item, 0);
            AV14SDT_TAREAS_POR_DIA_Item = new SdtSDT_TAREAS_POR_DIA(context);
            // Moves to the next day; this changes fechaI, so the field no longer holds the start
            // once the loop ends.
            AV11fechaI = DateTimeUtil.DAdd( AV11fechaI, 1);
            AV15Cont = (short)(AV15Cont+1);
         }
      }

      /// <summary>
      /// Sets up the row buffers, the session and the first item; the item must exist before
      /// AddOneEntryPerDay writes to it.
      /// </summary>
      public override void initialize( )
      {
         P002E2_A7ResUseCod = new string[] {""} ;
         P002E2_A223CActFchLim = new DateTime[] {DateTime.MinValue} ;
         P002E2_A221CActFchIni = new DateTime[] {DateTime.MinValue} ;
         P002E2_n221CActFchIni = new bool[] {false} ;
         P002E2_A215CActDes = new string[] {""} ;
         P002E2_n215CActDes = new bool[] {false} ;
         P002E2_A1CActCod = new string[] {""} ;
         P002E2_A219CActFchFin = new DateTime[] {DateTime.MinValue} ;
         P002E2_n219CActFchFin = new bool[] {false} ;
         P002E2_A224CActFchRepr = new DateTime[] {DateTime.MinValue} ;
         P002E2_n224CActFchRepr = new bool[] {false} ;
         A7ResUseCod = "";
         A223CActFchLim = DateTime.MinValue;
         A221CActFchIni = DateTime.MinValue;
         A215CActDes = "";
         A1CActCod = "";
         A219CActFchFin = DateTime.MinValue;
         A224CActFchRepr = DateTime.MinValue;
         AV10WEBSESSION = context.GetSession();
         AV11fechaI = DateTime.MinValue;
         AV12fechaF = DateTime.MinValue;
         AV16CActDes = "";
         AV17CActCod = "";
         AV18ResUseCod = "";
         AV14SDT_TAREAS_POR_DIA_Item = new SdtSDT_TAREAS_POR_DIA(context);
         context.Gx_err = 0;
         // Buffer order must match buf indexes 0 to 10 in the helper's getResults.
         pr_default = new DataStoreProvider(context, new pract_llenar_sdt_tareas_asignadas__default(),
            new Object[][] {
                new Object[] {
               P002E2_A7ResUseCod, P002E2_A223CActFchLim, P002E2_A221CActFchIni, P002E2_n221CActFchIni, P002E2_A215CActDes, P002E2_n215CActDes, P002E2_A1CActCod, P002E2_A219CActFchFin, P002E2_n219CActFchFin, P002E2_A224CActFchRepr,
               P002E2_n224CActFchRepr
               }
            }
         );
      }

      /// <summary>
      /// Day counter within one activity, rendered with Str(width 4) and trimmed.
      /// </summary>
      private short AV15Cont ;
      private string A1CActCod ;
      private string AV17CActCod ;
      private DateTime AV9dateFrom ;
      private DateTime AV8dateTo ;
      private DateTime A223CActFchLim ;
      private DateTime A221CActFchIni ;
      private DateTime A219CActFchFin ;
      private DateTime A224CActFchRepr ;
      private DateTime AV11fechaI ;
      private DateTime AV12fechaF ;
      private bool n221CActFchIni ;
      private bool n215CActDes ;
      private bool n219CActFchFin ;
      private bool n224CActFchRepr ;
      private bool returnInSub ;
      private string A7ResUseCod ;
      private string A215CActDes ;
      private string AV16CActDes ;
      private string AV18ResUseCod ;
      private IGxSession AV10WEBSESSION ;
      private IGxDataStore dsAFPrivado ;
      private IGxDataStore dsDefault ;
      private IDataStoreProvider pr_default ;
      /// <summary>
      /// Row buffers filled by getResults for the current cursor row.
      /// </summary>
      private string[] P002E2_A7ResUseCod ;
      private DateTime[] P002E2_A223CActFchLim ;
      private DateTime[] P002E2_A221CActFchIni ;
      private bool[] P002E2_n221CActFchIni ;
      private string[] P002E2_A215CActDes ;
      private bool[] P002E2_n215CActDes ;
      private string[] P002E2_A1CActCod ;
      private DateTime[] P002E2_A219CActFchFin ;
      private bool[] P002E2_n219CActFchFin ;
      private DateTime[] P002E2_A224CActFchRepr ;
      private bool[] P002E2_n224CActFchRepr ;
      private GXBaseCollection<SdtSDT_TAREAS_POR_DIA> aP2_SDT_TAREAS_POR_DIA ;
      private GXBaseCollection<SdtSDT_TAREAS_POR_DIA> AV13SDT_TAREAS_POR_DIA ;
      private SdtSDT_TAREAS_POR_DIA AV14SDT_TAREAS_POR_DIA_Item ;
   }

   public partial class pract_llenar_sdt_tareas_asignadas__default : DataStoreHelperBase, IDataStoreHelper
   {

      /// <summary>
      /// Static and built lazily once, then shared by all instances.
      /// </summary>
      private static CursorDef[] def ;

      private void cursorDefinitions( )
      {
         if ( def == null )
         {
            Object[] prmP002E2;
            prmP002E2 = new Object[] {
            new Object[] {"@AV9dateFrom",SqlDbType.DateTime,8,0} ,
            new Object[] {"@AV8dateTo",SqlDbType.DateTime,8,0}
            };
            // CActFchLim is CActFchFin when the reprogrammed date is null, or equals the constant
            // COALESCE substitutes for NULL. Otherwise it is CActFchRepr when CActFchFin is not
            // later than it, and NULL if neither case holds. Rows match when either range end
            // falls within [CActFchIni, CActFchLim], or when CActFchIni falls within the range.
            // They are ordered by activity code, then user.
            def= new CursorDef[] {
                new CursorDef("P002E2", "SELECT T1.[UseCod], CASE  WHEN (COALESCE( T2.[CActFchRepr], convert( DATETIME, '17530101', 112 )) = convert( DATETIME, '17530101', 112 )) THEN COALESCE( T2.[CActFchFin], convert( DATETIME, '17530101', 112 )) WHEN COALESCE( T2.[CActFchFin], convert( DATETIME, '17530101', 112 )) <= COALESCE( T2.[CActFchRepr], convert( DATETIME, '17530101', 112 )) THEN COALESCE( T2.[CActFchRepr], convert( DATETIME, '17530101', 112 )) END AS CActFchLim, T2.[CActFchIni], T2.[CActDes], T1.[CActCod], T2.[CActFchFin], T2.[CActFchRepr] FROM ([ACMACTI20] T1 INNER JOIN [ACMACTI10] T2 ON T2.[CActCod] = T1.[CActCod]) WHERE ( T2.[CActFchIni] <= @AV9dateFrom and @AV9dateFrom <= CASE  WHEN (COALESCE( T2.[CActFchRepr], convert( DATETIME, '17530101', 112 )) = convert( DATETIME, '17530101', 112 )) THEN COALESCE( T2.[CActFchFin], convert( DATETIME, '17530101', 112 )) WHEN COALESCE( T2.[CActFchFin], convert( DATETIME, '17530101', 112 )) <= COALESCE( T2.[CActFchRepr], convert( DATETIME, '17530101', 112 )) THEN COALESCE( T2.[CActFchRepr], convert( DATETIME, '17530101', 112 )) END) or ( T2.[CActFchIni] <= @AV8dateTo and @AV8dateTo <= CASE  WHEN (COALESCE( T2.[CActFchRepr], convert( DATETIME, '17530101', 112 )) = convert( DATETIME, '17530101', 112 )) THEN COALESCE( T2.[CActFchFin], convert( DATETIME, '17530101', 112 )) WHEN COALESCE( T2.[CActFchFin], convert( DATETIME, '17530101', 112 )) <= COALESCE( T2.[CActFchRepr], convert( DATETIME, '17530101', 112 )) THEN COALESCE( T2.[CActFchRepr], convert( DATETIME, '17530101', 112 )) END) or ( @AV9dateFrom <= T2.[CActFchIni] and T2.[CActFchIni] <= @AV8dateTo) ORDER BY T1.[CActCod], T1.[UseCod] ",false, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, false, this,prmP002E2,100, GxCacheFrequency.TIME_TO_TIME ,true,false )
             };
         }
      }

      public CursorDef[] getCursors( )
      {
         cursorDefinitions();
         return def;
      }

      /// <summary>
      /// Column 2 is the computed limit date and has no null flag; column 5, the activity code, is
      /// read as a fixed-length string of 16.
      /// </summary>
      public void getResults( int cursor ,
                              IFieldGetter rslt ,
                              Object[] buf )
      {
         switch ( cursor )
         {
               case 0 :
                  ((string[]) buf[0])[0] = rslt.getVarchar(1);
                  ((DateTime[]) buf[1])[0] = rslt.getGXDate(2);
                  ((DateTime[]) buf[2])[0] = rslt.getGXDate(3);
                  ((bool[]) buf[3])[0] = rslt.wasNull(3);
                  ((string[]) buf[4])[0] = rslt.getVarchar(4);
                  ((bool[]) buf[5])[0] = rslt.wasNull(4);
                  ((string[]) buf[6])[0] = rslt.getString(5, 16);
                  ((DateTime[]) buf[7])[0] = rslt.getGXDate(6);
                  ((bool[]) buf[8])[0] = rslt.wasNull(6);
                  ((DateTime[]) buf[9])[0] = rslt.getGXDate(7);
                  ((bool[]) buf[10])[0] = rslt.wasNull(7);
                  return;
         }
      }

      public void setParameters( int cursor ,
                                 IFieldSetter stmt ,
                                 Object[] parms )
      {
         switch ( cursor )
         {
               case 0 :
                  stmt.SetParameter(1, (DateTime)parms[0]);
                  stmt.SetParameter(2, (DateTime)parms[1]);
                  return;
         }
      }

   }

   /// <summary>
   /// Thin wrapper that forwards its dates and events object to a procedure resolved by name at run
   /// time.
   /// </summary>
   public class prc_act_cargar_actividades : GXProcedure
   {
      /// <summary>
      /// Unlike the other two procedures, cleanup here does not call exitApplication.
      /// </summary>
      public override void cleanup( )
      {
         CloseOpenCursors();
         if ( IsMain )
         {
            context.CloseConnections();
         }
      }

      protected void CloseOpenCursors( )
      {
      }

      public prc_act_cargar_actividades( )
      {
         context = new GxContext( ) ;
         DataStoreUtil.LoadDataStores(context);
         dsAFPrivado = context.GetDataStore("AFPrivado");dsDefault = context.GetDataStore("Default");
         IsMain = true;
      }

      public prc_act_cargar_actividades( IGxContext context )
      {
         this.context = context;
         IsMain = false;
         dsAFPrivado = context.GetDataStore("AFPrivado");dsDefault = context.GetDataStore("Default");
      }

      public void release( )
      {
      }

      /// <summary>
      /// The dates are ref parameters because the loaded procedure may change them, and the changed
      /// values are copied back to the caller.
      /// </summary>
      public void execute( ref DateTime aP0_dateFrom ,
                           ref DateTime aP1_dateTo ,
                           out SdtSchedulerEvents aP2_SchedulerEvents )
      {
         this.AV2dateFrom = aP0_dateFrom;
         this.AV3dateTo = aP1_dateTo;
         this.AV4SchedulerEvents = new SdtSchedulerEvents(context) ;
         initialize();
         executePrivate();
         aP0_dateFrom=this.AV2dateFrom;
         aP1_dateTo=this.AV3dateTo;
         aP2_SchedulerEvents=this.AV4SchedulerEvents;
      }

      public SdtSchedulerEvents executeUdp( ref DateTime aP0_dateFrom ,
                                            ref DateTime aP1_dateTo )
      {
         execute(ref aP0_dateFrom, ref aP1_dateTo, out aP2_SchedulerEvents);
         return AV4SchedulerEvents ;
      }

      /// <summary>
      /// Queues a separate instance on the thread pool; the ref and out values are copied from this
      /// instance, without waiting for the queued work.
      /// </summary>
      public void executeSubmit( ref DateTime aP0_dateFrom ,
                                 ref DateTime aP1_dateTo ,
                                 out SdtSchedulerEvents aP2_SchedulerEvents )
      {
         prc_act_cargar_actividades objprc_act_cargar_actividades;
         objprc_act_cargar_actividades = new prc_act_cargar_actividades();
         objprc_act_cargar_actividades.AV2dateFrom = aP0_dateFrom;
         objprc_act_cargar_actividades.AV3dateTo = aP1_dateTo;
         objprc_act_cargar_actividades.AV4SchedulerEvents = new SdtSchedulerEvents(context) ;
         objprc_act_cargar_actividades.context.SetSubmitInitialConfig(context);
         objprc_act_cargar_actividades.initialize();
         ThreadPool.QueueUserWorkItem( PropagateCulture(new WaitCallback( executePrivateCatch )),objprc_act_cargar_actividades);
         aP0_dateFrom=this.AV2dateFrom;
         aP1_dateTo=this.AV3dateTo;
         aP2_SchedulerEvents=this.AV4SchedulerEvents;
      }

      private void executePrivateCatch( object stateInfo )
      {
         try
         {
            ((prc_act_cargar_actividades)stateInfo).executePrivate();
         }
         catch ( Exception e )
         {
            GXUtil.SaveToEventLog("Design", e);
            throw;
         }
      }

      /// <summary>
      /// ClassLoader.Execute builds dtp_act_cargar_actividades with this context and calls its
      /// execute method with args. Values written back by that call travel in the same array, so
      /// fields are refreshed from args only when it still holds three entries.
      /// </summary>
      private void executePrivate( )
      {
         args = new Object[] {AV2dateFrom, AV3dateTo, AV4SchedulerEvents} ;
         ClassLoader.Execute("dtp_act_cargar_actividades","GeneXus.Programs","dtp_act_cargar_actividades", new Object[] {context }, "execute", args);
         if ( ( args != null ) && ( args.Length == 3 ) )
         {
            AV2dateFrom = (DateTime)(args[0]) ;
            AV3dateTo = (DateTime)(args[1]) ;
            AV4SchedulerEvents = (SdtSchedulerEvents)(args[2]) ;
         }
         cleanup();
      }

      /// <summary>
      /// No buffers or cursors are needed here; only the context error code is reset.
      /// </summary>
      public override void initialize( )
      {
         context.Gx_err = 0;
      }

      private DateTime AV2dateFrom ;
      private DateTime AV3dateTo ;
      private IGxDataStore dsDefault ;
      private IGxDataStore dsAFPrivado ;
      /// <summary>
      /// Argument array shared with the dynamically loaded procedure; it carries values in and
      /// results out.
      /// </summary>
      private Object[] args ;
      private SdtSchedulerEvents aP2_SchedulerEvents ;
      private SdtSchedulerEvents AV4SchedulerEvents ;
   }

}
