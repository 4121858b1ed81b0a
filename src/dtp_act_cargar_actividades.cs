/*
 * Turns one database query of task activities between two dates into a list of scheduler events
 * for a calendar. A public entry point stores the dates and builds an empty event list, then calls
 * initialize, which wires one-element row buffers to the query provider. executePrivate then runs
 * the query, copies each row out of those buffers and keeps only rows whose user matches the
 * session user and whose task or activity text contains the session search text. Each kept row
 * becomes one event, and cleanup runs after the last row. initialize must run before
 * executePrivate, because the buffers, the session and the provider all come from it.
 */
using System;
using System.Data;
using System.Threading;
using GeneXus.Application;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Http;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Programs {
public class dtp_act_cargar_actividades : GXProcedure
{

   /// <summary>
   /// Standalone use: builds its own context and data stores and sets IsMain, so cleanup will close
   /// this context's connections when the run ends.
   /// </summary>
   public dtp_act_cargar_actividades( )
   {
      context = new GxContext( ) ;
      DataStoreUtil.LoadDataStores( context);
      dsAFPrivado = context.GetDataStore("AFPrivado");
      dsDefault = context.GetDataStore("Default");
      IsMain = true;
      context.SetDefaultTheme("TemaAdminLTE");
   }

   /// <summary>
   /// Nested use: shares the caller's context and leaves IsMain false, so cleanup leaves the
   /// caller's connections open.
   /// </summary>
   public dtp_act_cargar_actividades( IGxContext context )
   {
      this.context = context;
      IsMain = false;
      dsAFPrivado = context.GetDataStore("AFPrivado");
      dsDefault = context.GetDataStore("Default");
   }

   protected void CloseOpenCursors( )
   {
   }

   /// <summary>
   /// Synchronous entry: each call makes a fresh event list, so results never carry over between
   /// calls on one instance.
   /// </summary>
   public void execute( DateTime aP0_dateFrom ,
                        DateTime aP1_dateTo ,
                        out SdtSchedulerEvents aP2_Gxm2schedulerevents )
   {
      this.AV12dateFrom = aP0_dateFrom;
      this.AV13dateTo = aP1_dateTo;
      this.Gxm2schedulerevents = new SdtSchedulerEvents(context) ;
      initialize();
      executePrivate();
      aP2_Gxm2schedulerevents=this.Gxm2schedulerevents;
   }

   public SdtSchedulerEvents executeUdp( DateTime aP0_dateFrom ,
                                         DateTime aP1_dateTo )
   {
      // The out argument lands in a private field only to satisfy execute's signature; the value
      // returned is the same list.
      execute(aP0_dateFrom, aP1_dateTo, out aP2_Gxm2schedulerevents);
      return Gxm2schedulerevents ;
   }

   public void executeSubmit( DateTime aP0_dateFrom ,
                              DateTime aP1_dateTo ,
                              out SdtSchedulerEvents aP2_Gxm2schedulerevents )
   {
      // Runs the work on a thread-pool thread with a separate instance built by the parameterless
      // constructor, so it has its own context and closes its own connections.
      dtp_act_cargar_actividades objdtp_act_cargar_actividades;
      objdtp_act_cargar_actividades = new dtp_act_cargar_actividades();
      objdtp_act_cargar_actividades.AV12dateFrom = aP0_dateFrom;
      objdtp_act_cargar_actividades.AV13dateTo = aP1_dateTo;
      objdtp_act_cargar_actividades.Gxm2schedulerevents = new SdtSchedulerEvents(context) ;
      // Copies the caller's submit settings into the new instance's context before the worker
      // thread starts.
      objdtp_act_cargar_actividades.context.SetSubmitInitialConfig(context);
      objdtp_act_cargar_actividades.initialize();
      ThreadPool.QueueUserWorkItem( PropagateCulture(new WaitCallback(executePrivateCatch)),objdtp_act_cargar_actividades);
      aP2_Gxm2schedulerevents=this.Gxm2schedulerevents;
   }

   private void executePrivateCatch( Object stateInfo )
   {
      try
      {
         ((dtp_act_cargar_actividades)stateInfo).executePrivate();
      }
      catch ( Exception e )
      {
         // Logs the failure under "Design" and rethrows it, so the worker thread's exception is
         // not swallowed.
         GXUtil.SaveToEventLog("Design", e);
         throw ;
      }
   }

   void executePrivate( )
   {
      // AV14TARE_ACT_EVENTID is still the empty string set in initialize here, since nothing else
      // in this class assigns it; the long returned is the first query argument, ahead of the two
      // dates.
      AV18Udparg3 = new prc_act_retornar_datos_actividad(context).executeUdp( AV14TARE_ACT_EVENTID, "TABL_ID");
      /* Using cursor P00052 */
      pr_default.execute(0, new Object[] {AV18Udparg3, AV12dateFrom, AV13dateTo});
      // Fetches until the cursor reports status 101, which ends the loop, and then closes the
      // cursor.
      while ( (pr_default.getStatus(0) != 101) )
      {
         // Copies the current row out of the element-0 buffers into the working fields; each n
         // field carries the matching null flag from the cursor.
         A127TARE_EST_REG = P00052_A127TARE_EST_REG[0];
         n127TARE_EST_REG = P00052_n127TARE_EST_REG[0];
         A133TARE_ACT_EST_REG = P00052_A133TARE_ACT_EST_REG[0];
         n133TARE_ACT_EST_REG = P00052_n133TARE_ACT_EST_REG[0];
         A131TARE_ACT_USUARIO = P00052_A131TARE_ACT_USUARIO[0];
         n131TARE_ACT_USUARIO = P00052_n131TARE_ACT_USUARIO[0];
         A134TARE_ACT_HRA_FIN = P00052_A134TARE_ACT_HRA_FIN[0];
         n134TARE_ACT_HRA_FIN = P00052_n134TARE_ACT_HRA_FIN[0];
         A132TARE_ACT_HRA_INI = P00052_A132TARE_ACT_HRA_INI[0];
         n132TARE_ACT_HRA_INI = P00052_n132TARE_ACT_HRA_INI[0];
         A582TARE_ACT_DESCRIPCION = P00052_A582TARE_ACT_DESCRIPCION[0];
         n582TARE_ACT_DESCRIPCION = P00052_n582TARE_ACT_DESCRIPCION[0];
         A598TARE_DESCRIPCION = P00052_A598TARE_DESCRIPCION[0];
         n598TARE_DESCRIPCION = P00052_n598TARE_DESCRIPCION[0];
         A71TABL_ID = P00052_A71TABL_ID[0];
         A584TARE_ACT_EVENTID = P00052_A584TARE_ACT_EVENTID[0];
         n584TARE_ACT_EVENTID = P00052_n584TARE_ACT_EVENTID[0];
         A541TABL_COLOR = P00052_A541TABL_COLOR[0];
         n541TABL_COLOR = P00052_n541TABL_COLOR[0];
         A130TARE_ACT_ID = P00052_A130TARE_ACT_ID[0];
         A122TARE_ID = P00052_A122TARE_ID[0];
         // Builds a contains-pattern from the session search text: "abc" becomes "%abc%", and PadR
         // then fills it with '%' up to 1026 characters. An empty search text gives only '%'
         // characters, so every row passes. A match on either the task text or the activity text
         // is enough.
         if ( ( StringUtil.Like( A598TARE_DESCRIPCION, StringUtil.PadR( "%" + AV7WEBSESSION.Get("SES_TARE_ACT_DESCRIPCION") + "%", 1026, "%"), ' ') ) || ( StringUtil.Like( A582TARE_ACT_DESCRIPCION, StringUtil.PadR( "%" + AV7WEBSESSION.Get("SES_TARE_ACT_DESCRIPCION") + "%", 1026, "%"), ' ') ) )
         {
            // The session user check runs only after the text test, and it keeps a row only when
            // StrCmp returns 0.
            if ( StringUtil.StrCmp(A131TARE_ACT_USUARIO, AV7WEBSESSION.Get("SES_TARE_ACT_USUARIO")) == 0 )
            {
               // A new event object is made for each kept row, so the entries in the list stay
               // separate.
               Gxm1schedulerevents_items = new SdtSchedulerEvents_event(context);
               Gxm2schedulerevents.gxTpr_Items.Add(Gxm1schedulerevents_items, 0);
               Gxm1schedulerevents_items.gxTpr_Id = A584TARE_ACT_EVENTID;
               // Label from the task and activity ids: TARE_ID 15 and TARE_ACT_ID 3 give
               // "NRO:15-3". Str pads to a width of 10 and Trim strips the padding.
               Gxm1schedulerevents_items.gxTpr_Name = "NRO:" + StringUtil.Trim( StringUtil.Str( A122TARE_ID, 10, 0)) + "-" + StringUtil.Trim( StringUtil.Str( A130TARE_ACT_ID, 10, 0));
               Gxm1schedulerevents_items.gxTpr_Notes = "Tarea: " + A598TARE_DESCRIPCION + "<BR><BR> Actividad: " + StringUtil.Trim( A582TARE_ACT_DESCRIPCION);
               Gxm1schedulerevents_items.gxTpr_Link = "";
               Gxm1schedulerevents_items.gxTpr_Color = "#fff";
               // A stored colour of six hex digits, such as 1a2b3c, gives #1a2b3cab. That is an
               // eight-digit CSS colour whose last pair sets the alpha, so the background shows
               // partly transparent.
               Gxm1schedulerevents_items.gxTpr_Backgroundcolor = "#" + A541TABL_COLOR + "ab";
               Gxm1schedulerevents_items.gxTpr_Starttime = A132TARE_ACT_HRA_INI;
               // An end time equal to DateTime.MinValue counts as not yet finished, so the event
               // is stretched to the server's current time.
               Gxm1schedulerevents_items.gxTpr_Endtime = (DateTime.MinValue==A134TARE_ACT_HRA_FIN) ? DateTimeUtil.ServerNow( context, pr_default) : A134TARE_ACT_HRA_FIN;
               Gxm1schedulerevents_items.gxTpr_Additionalinformation = "Actividad:" + A582TARE_ACT_DESCRIPCION;
            }
         }
         pr_default.readNext(0);
      }
      pr_default.close(0);
      cleanup();
   }

   /// <summary>
   /// Runs at the end of executePrivate. Connections close only for an instance that built its own
   /// context.
   /// </summary>
   public override void cleanup( )
   {
      CloseOpenCursors();
      if ( IsMain )
      {
         context.CloseConnections();
      }
      exitApplication();
   }

   public override void initialize( )
   {
      // Resets every working field and buffer, so a reused instance starts each run empty.
      AV14TARE_ACT_EVENTID = "";
      // Each one-element array is a buffer that the cursor overwrites on every fetch. The order in
      // the provider list below binds each buffer to a query column, so reordering either side
      // mixes up the fields.
      P00052_A127TARE_EST_REG = new string[] {""} ;
      P00052_n127TARE_EST_REG = new bool[] {false} ;
      P00052_A133TARE_ACT_EST_REG = new string[] {""} ;
      P00052_n133TARE_ACT_EST_REG = new bool[] {false} ;
      P00052_A131TARE_ACT_USUARIO = new string[] {""} ;
      P00052_n131TARE_ACT_USUARIO = new bool[] {false} ;
      P00052_A134TARE_ACT_HRA_FIN = new DateTime[] {DateTime.MinValue} ;
      P00052_n134TARE_ACT_HRA_FIN = new bool[] {false} ;
      P00052_A132TARE_ACT_HRA_INI = new DateTime[] {DateTime.MinValue} ;
      P00052_n132TARE_ACT_HRA_INI = new bool[] {false} ;
      P00052_A582TARE_ACT_DESCRIPCION = new string[] {""} ;
      P00052_n582TARE_ACT_DESCRIPCION = new bool[] {false} ;
      P00052_A598TARE_DESCRIPCION = new string[] {""} ;
      P00052_n598TARE_DESCRIPCION = new bool[] {false} ;
      P00052_A71TABL_ID = new long[1] ;
      P00052_A584TARE_ACT_EVENTID = new string[] {""} ;
      P00052_n584TARE_ACT_EVENTID = new bool[] {false} ;
      P00052_A541TABL_COLOR = new string[] {""} ;
      P00052_n541TABL_COLOR = new bool[] {false} ;
      P00052_A130TARE_ACT_ID = new long[1] ;
      P00052_A122TARE_ID = new long[1] ;
      A127TARE_EST_REG = "";
      A133TARE_ACT_EST_REG = "";
      A131TARE_ACT_USUARIO = "";
      A134TARE_ACT_HRA_FIN = DateTime.MinValue;
      A132TARE_ACT_HRA_INI = DateTime.MinValue;
      A582TARE_ACT_DESCRIPCION = "";
      A598TARE_DESCRIPCION = "";
      A584TARE_ACT_EVENTID = "";
      A541TABL_COLOR = "";
      // The session supplies both the search text and the user name read for every row.
      AV7WEBSESSION = context.GetSession();
      Gxm1schedulerevents_items = new SdtSchedulerEvents_event(context);
      pr_default = new DataStoreProvider(context, new dtp_act_cargar_actividades__default(),
         new Object[][] {
             new Object[] {
            P00052_A127TARE_EST_REG, P00052_n127TARE_EST_REG, P00052_A133TARE_ACT_EST_REG, P00052_n133TARE_ACT_EST_REG, P00052_A131TARE_ACT_USUARIO, P00052_n131TARE_ACT_USUARIO, P00052_A134TARE_ACT_HRA_FIN, P00052_n134TARE_ACT_HRA_FIN, P00052_A132TARE_ACT_HRA_INI, P00052_n132TARE_ACT_HRA_INI,
            P00052_A582TARE_ACT_DESCRIPCION, P00052_n582TARE_ACT_DESCRIPCION, P00052_A598TARE_DESCRIPCION, P00052_n598TARE_DESCRIPCION, P00052_A71TABL_ID, P00052_A584TARE_ACT_EVENTID, P00052_n584TARE_ACT_EVENTID, P00052_A541TABL_COLOR, P00052_n541TABL_COLOR, P00052_A130TARE_ACT_ID,
            P00052_A122TARE_ID
            }
         }
      );
      // Clears the context error code before the run starts.
      context.Gx_err = 0;
   }

   public void release( )
   {
   }

   /// <summary>
   /// Result of prc_act_retornar_datos_actividad, passed as the first cursor parameter.
   /// </summary>
   private long AV18Udparg3 ;
   private long A71TABL_ID ;
   private long A130TARE_ACT_ID ;
   private long A122TARE_ID ;
   private DateTime A134TARE_ACT_HRA_FIN ;
   private DateTime A132TARE_ACT_HRA_INI ;
   private DateTime AV12dateFrom ;
   private DateTime AV13dateTo ;
   private bool n127TARE_EST_REG ;
   private bool n133TARE_ACT_EST_REG ;
   private bool n131TARE_ACT_USUARIO ;
   private bool n134TARE_ACT_HRA_FIN ;
   private bool n132TARE_ACT_HRA_INI ;
   private bool n582TARE_ACT_DESCRIPCION ;
   private bool n598TARE_DESCRIPCION ;
   private bool n584TARE_ACT_EVENTID ;
   private bool n541TABL_COLOR ;
   /// <summary>
   /// Stays empty during the run; it is only passed to prc_act_retornar_datos_actividad.
   /// </summary>
   private string AV14TARE_ACT_EVENTID ;
   private string A127TARE_EST_REG ;
   private string A133TARE_ACT_EST_REG ;
   private string A131TARE_ACT_USUARIO ;
   private string A582TARE_ACT_DESCRIPCION ;
   private string A598TARE_DESCRIPCION ;
   private string A584TARE_ACT_EVENTID ;
   private string A541TABL_COLOR ;
   private IGxSession AV7WEBSESSION ;
   private IGxDataStore dsAFPrivado;
   private IGxDataStore dsDefault;
   private IDataStoreProvider pr_default ;
   private string[] P00052_A127TARE_EST_REG ;
   private bool[] P00052_n127TARE_EST_REG ;
   private string[] P00052_A133TARE_ACT_EST_REG ;
   private bool[] P00052_n133TARE_ACT_EST_REG ;
   private string[] P00052_A131TARE_ACT_USUARIO ;
   private bool[] P00052_n131TARE_ACT_USUARIO ;
   private DateTime[] P00052_A134TARE_ACT_HRA_FIN ;
   private bool[] P00052_n134TARE_ACT_HRA_FIN ;
   private DateTime[] P00052_A132TARE_ACT_HRA_INI ;
   private bool[] P00052_n132TARE_ACT_HRA_INI ;
   private string[] P00052_A582TARE_ACT_DESCRIPCION ;
   private bool[] P00052_n582TARE_ACT_DESCRIPCION ;
   private string[] P00052_A598TARE_DESCRIPCION ;
   private bool[] P00052_n598TARE_DESCRIPCION ;
   private long[] P00052_A71TABL_ID ;
   private string[] P00052_A584TARE_ACT_EVENTID ;
   private bool[] P00052_n584TARE_ACT_EVENTID ;
   private string[] P00052_A541TABL_COLOR ;
   private bool[] P00052_n541TABL_COLOR ;
   private long[] P00052_A130TARE_ACT_ID ;
   private long[] P00052_A122TARE_ID ;
   private SdtSchedulerEvents aP2_Gxm2schedulerevents ;
   private SdtSchedulerEvents Gxm2schedulerevents ;
   /// <summary>
   /// Points at the event being filled for the current row; it is replaced for each kept row.
   /// </summary>
   private SdtSchedulerEvents_event Gxm1schedulerevents_items ;
}

public class dtp_act_cargar_actividades__default : DataStoreHelperBase, IDataStoreHelper
{
   private static CursorDef[] def ;

   private void cursorDefinitions( )
   {
      if ( def == null )
      {
         Object[] prmP00052;
         prmP00052 = new Object[] {
         new Object[] {"@AV18Udparg3",SqlDbType.BigInt,10,0} ,
         new Object[] {"@AV12dateFrom",SqlDbType.DateTime,8,0} ,
         new Object[] {"@AV13dateTo",SqlDbType.DateTime,8,0}
         };
         def= new CursorDef[] {
             new CursorDef("P00052", "SELECT T2.[TARE_EST_REG], T1.[TARE_ACT_EST_REG], T1.[TARE_ACT_USUARIO], T1.[TARE_ACT_HRA_FIN], T1.[TARE_ACT_HRA_INI], T1.[TARE_ACT_DESCRIPCION], T2.[TARE_DESCRIPCION], T1.[TABL_ID], T1.[TARE_ACT_EVENTID], T3.[TABL_COLOR], T1.[TARE_ACT_ID], T1.[TARE_ID] FROM (([TMTAREAS30] T1 INNER JOIN [TMTAREAS20] T2 ON T2.[TABL_ID] = T1.[TABL_ID] AND T2.[TARE_ID] = T1.[TARE_ID]) INNER JOIN [TMTAREAS10] T3 ON T3.[TABL_ID] = T1.[TABL_ID]) WHERE (T1.[TABL_ID] = @AV18Udparg3) AND (T1.[TARE_ACT_HRA_INI] >= @AV12dateFrom) AND (T1.[TARE_ACT_HRA_INI] <= @AV13dateTo) ORDER BY T1.[TABL_ID], T1.[TARE_ID], T1.[TARE_ACT_ID] ",false, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, false, this,prmP00052,100, GxCacheFrequency.OFF ,false,false )
          };
      }
   }

   public CursorDef[] getCursors( )
   {
      cursorDefinitions();
      return def;
   }

   public void getResults( int cursor ,
                           IFieldGetter rslt ,
                           Object[] buf )
   {
      switch ( cursor )
      {
            case 0 :
               ((string[]) buf[0])[0] = rslt.getVarchar(1);
               ((bool[]) buf[1])[0] = rslt.wasNull(1);
               ((string[]) buf[2])[0] = rslt.getVarchar(2);
               ((bool[]) buf[3])[0] = rslt.wasNull(2);
               ((string[]) buf[4])[0] = rslt.getVarchar(3);
               ((bool[]) buf[5])[0] = rslt.wasNull(3);
               ((DateTime[]) buf[6])[0] = rslt.getGXDateTime(4);
               ((bool[]) buf[7])[0] = rslt.wasNull(4);
               ((DateTime[]) buf[8])[0] = rslt.getGXDateTime(5);
               ((bool[]) buf[9])[0] = rslt.wasNull(5);
               ((string[]) buf[10])[0] = rslt.getVarchar(6);
               ((bool[]) buf[11])[0] = rslt.wasNull(6);
               ((string[]) buf[12])[0] = rslt.getVarchar(7);
               ((bool[]) buf[13])[0] = rslt.wasNull(7);
               ((long[]) buf[14])[0] = rslt.getLong(8);
               ((string[]) buf[15])[0] = rslt.getVarchar(9);
               ((bool[]) buf[16])[0] = rslt.wasNull(9);
               ((string[]) buf[17])[0] = rslt.getVarchar(10);
               ((bool[]) buf[18])[0] = rslt.wasNull(10);
               ((long[]) buf[19])[0] = rslt.getLong(11);
               ((long[]) buf[20])[0] = rslt.getLong(12);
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
               stmt.SetParameter(1, (long)parms[0]);
               stmt.SetParameter(2, (DateTime)parms[1]);
               stmt.SetParameter(3, (DateTime)parms[2]);
               return;
      }
   }

}

}
