/*
 * Builds a scheduler event collection for a date range from activity rows read through cursor 0 of
 * the default data store. Each row whose task or activity description matches a session search
 * text, and whose user equals the session user, becomes one event. execute and executeUdp store
 * the range, create an empty collection, call initialize to build the row buffers, provider and
 * session, and then run executePrivate. executePrivate reads the cursor, fills the collection and
 * calls cleanup. executeSubmit runs the same steps on a new instance on a thread-pool thread.
 */
using GeneXus.Data.NTier.ADO;
using GeneXus.Procedure;
using GeneXus.Utils;
using System;
using System.Data.Common;
using System.Threading;
using GeneXus.Data.NTier;
using GeneXus.Application;
using GeneXus.Services;
using GeneXus.Http;
using GeneXus.Data;
using GeneXus.Data.NTier.ADO.MSSQLServer;
using GeneXus.Metadata;
using GxClasses.Web;
using GeneXus.Http.Server;
using GeneXus.Http.Client;
namespace GeneXus.Programs
{
	public class loadeventssampledp : GXProcedure
	{
		/// <summary>
		/// Creates its own context and loads the data stores. IsMain is set so that cleanup closes
		/// the connections this instance opened.
		/// </summary>
		public loadeventssampledp( )
		{
			context = new GxContext( ) ;
			DataStoreUtil.LoadDataStores( context);
			dsAFPrivado = context.GetDataStore("AFPrivado");
			dsDefault = context.GetDataStore("Default");
			IsMain = true;
			context.SetDefaultTheme("TemaAdminLTE");
		}

		/// <summary>
		/// Shares the caller's context. IsMain is false, so cleanup leaves the caller's connections
		/// open.
		/// </summary>
		public loadeventssampledp( IGxContext context )
		{
			this.context = context;
			IsMain = false;
			dsAFPrivado = context.GetDataStore("AFPrivado");
			dsDefault = context.GetDataStore("Default");
		}

		public void release( )
		{
		}

		/// <summary>
		/// The range and collection are set before initialize, which leaves them untouched.
		/// initialize must run before executePrivate because it creates pr_default and the session
		/// that the loop reads.
		/// </summary>
		public void execute( DateTime aP0_dateFrom ,
							 DateTime aP1_dateTo ,
							 out SdtSchedulerEvents aP2_Gxm2schedulerevents )
		{
			this.AV5dateFrom = aP0_dateFrom;
			this.AV6dateTo = aP1_dateTo;
			this.Gxm2schedulerevents = new SdtSchedulerEvents(context) ;
			initialize();
			executePrivate();
			aP2_Gxm2schedulerevents=this.Gxm2schedulerevents;
		}

		public SdtSchedulerEvents executeUdp( DateTime aP0_dateFrom ,
											  DateTime aP1_dateTo )
		{
			// The private aP2 field only serves as the out target here. The value returned is the
			// same collection held in Gxm2schedulerevents.
			execute(aP0_dateFrom, aP1_dateTo, out aP2_Gxm2schedulerevents);
			return Gxm2schedulerevents ;
		}

		/// <summary>
		/// The new instance gets the caller's configuration through SetSubmitInitialConfig and is
		/// initialized on this thread. Its query then runs on a pool thread, and this method
		/// returns without waiting for it.
		/// </summary>
		public void executeSubmit( DateTime aP0_dateFrom ,
								   DateTime aP1_dateTo ,
								   out SdtSchedulerEvents aP2_Gxm2schedulerevents )
		{
			loadeventssampledp objloadeventssampledp;
			objloadeventssampledp = new loadeventssampledp();
			objloadeventssampledp.AV5dateFrom = aP0_dateFrom;
			objloadeventssampledp.AV6dateTo = aP1_dateTo;
			objloadeventssampledp.Gxm2schedulerevents = new SdtSchedulerEvents(context) ;
			objloadeventssampledp.context.SetSubmitInitialConfig(context);
			objloadeventssampledp.initialize();
			ThreadPool.QueueUserWorkItem(GeneXus.Procedure.GXProcedure.PropagateCulture(new WaitCallback(executePrivateCatch)), objloadeventssampledp);
			aP2_Gxm2schedulerevents=this.Gxm2schedulerevents;
		}

		private void executePrivateCatch( object stateInfo )
		{
			// Runs on the pool thread. A failure is logged under "Design" and then rethrown, so it
			// is not swallowed.
			try
			{
				((loadeventssampledp)stateInfo).executePrivate();
			}
			catch ( Exception e )
			{
				GXUtil.SaveToEventLog("Design", e);
				throw;
			}
		}

		void executePrivate( )
		{
			// AV7TARE_ACT_EVENTID is assigned only in initialize, so this lookup always gets that
			// initial value with "TABL_ID". The result becomes the first cursor argument, ahead of
			// the two range dates.
			AV14Udparg3 = new prc_act_retornar_datos_actividad(context).executeUdp( AV7TARE_ACT_EVENTID, "TABL_ID") ;
			/* Using cursor P00072 */
			pr_default.execute(0, new Object[] {AV14Udparg3, AV5dateFrom, AV6dateTo});
			// Status 101 means no more rows. The readNext at the end of the body advances the
			// cursor; without it the loop would never end.
			while ( (pr_default.getStatus(0) != 101) )
			{
				// The provider overwrites index 0 of each buffer on every fetch, so the values are
				// copied into the A fields before the next read. The n flags record which columns
				// came back null.
				A127TARE_EST_REG = P00072_A127TARE_EST_REG[0];
				n127TARE_EST_REG = P00072_n127TARE_EST_REG[0];
				A133TARE_ACT_EST_REG = P00072_A133TARE_ACT_EST_REG[0];
				n133TARE_ACT_EST_REG = P00072_n133TARE_ACT_EST_REG[0];
				A131TARE_ACT_USUARIO = P00072_A131TARE_ACT_USUARIO[0];
				n131TARE_ACT_USUARIO = P00072_n131TARE_ACT_USUARIO[0];
				A134TARE_ACT_HRA_FIN = P00072_A134TARE_ACT_HRA_FIN[0];
				n134TARE_ACT_HRA_FIN = P00072_n134TARE_ACT_HRA_FIN[0];
				A132TARE_ACT_HRA_INI = P00072_A132TARE_ACT_HRA_INI[0];
				n132TARE_ACT_HRA_INI = P00072_n132TARE_ACT_HRA_INI[0];
				A582TARE_ACT_DESCRIPCION = P00072_A582TARE_ACT_DESCRIPCION[0];
				n582TARE_ACT_DESCRIPCION = P00072_n582TARE_ACT_DESCRIPCION[0];
				A598TARE_DESCRIPCION = P00072_A598TARE_DESCRIPCION[0];
				n598TARE_DESCRIPCION = P00072_n598TARE_DESCRIPCION[0];
				A71TABL_ID = P00072_A71TABL_ID[0];
				A584TARE_ACT_EVENTID = P00072_A584TARE_ACT_EVENTID[0];
				n584TARE_ACT_EVENTID = P00072_n584TARE_ACT_EVENTID[0];
				A541TABL_COLOR = P00072_A541TABL_COLOR[0];
				n541TABL_COLOR = P00072_n541TABL_COLOR[0];
				A130TARE_ACT_ID = P00072_A130TARE_ACT_ID[0];
				A122TARE_ID = P00072_A122TARE_ID[0];
				// The session text is wrapped in % and right-padded with % to 1026 characters. For
				// example, "abc" gives "%abc%" followed by 1021 more %, so it matches any
				// description that contains "abc". A match on either the task or the activity
				// description is enough.
				if ( ( StringUtil.Like( A598TARE_DESCRIPCION, StringUtil.PadR( "%" + AV8WEBSESSION.Get("SES_TARE_ACT_DESCRIPCION") + "%", 1026, "%"), ' ') ) || ( StringUtil.Like( A582TARE_ACT_DESCRIPCION, StringUtil.PadR( "%" + AV8WEBSESSION.Get("SES_TARE_ACT_DESCRIPCION") + "%", 1026, "%"), ' ') ) )
				{
					// An exact string comparison, so only rows belonging to the user stored in the
					// session are kept.
					if ( StringUtil.StrCmp(A131TARE_ACT_USUARIO, AV8WEBSESSION.Get("SES_TARE_ACT_USUARIO")) == 0 )
					{
						Gxm1schedulerevents_items = new SdtSchedulerEvents_event(context);
						// The item is added before its properties are set. Because the collection
						// holds this same object, the later assignments appear in the result.
						Gxm2schedulerevents.gxTpr_Items.Add(Gxm1schedulerevents_items, 0);
						Gxm1schedulerevents_items.gxTpr_Id = A584TARE_ACT_EVENTID;
						// For example, task 12 with activity 3 gives "NRO:12-3".
						Gxm1schedulerevents_items.gxTpr_Name = "NRO:"+StringUtil.Trim( StringUtil.Str( A122TARE_ID, 10, 0))+"-"+StringUtil.Trim( StringUtil.Str( A130TARE_ACT_ID, 10, 0));
						Gxm1schedulerevents_items.gxTpr_Notes = "Tarea: "+A598TARE_DESCRIPCION+"<BR><BR> Actividad: "+StringUtil.Trim( A582TARE_ACT_DESCRIPCION);
						Gxm1schedulerevents_items.gxTpr_Link = "";
						Gxm1schedulerevents_items.gxTpr_Color = "#fff";
						// If the stored colour is six hex digits, such as ff0000, the result is
						// "#ff0000ab". That is an eight-digit CSS colour whose last pair sets the
						// alpha.
						Gxm1schedulerevents_items.gxTpr_Backgroundcolor = "#"+A541TABL_COLOR+"ab";
						Gxm1schedulerevents_items.gxTpr_Starttime = A132TARE_ACT_HRA_INI;
						// An activity with no end time (MinValue) ends at the current server time,
						// so it shows as running up to now.
						Gxm1schedulerevents_items.gxTpr_Endtime = ((DateTime.MinValue==A134TARE_ACT_HRA_FIN) ? DateTimeUtil.ServerNow( context, pr_default) : A134TARE_ACT_HRA_FIN);
						Gxm1schedulerevents_items.gxTpr_Additionalinformation = "Actividad:"+A582TARE_ACT_DESCRIPCION;
					}
				}
				pr_default.readNext(0);
			}
			// The cursor is closed before cleanup. On the executeSubmit path, cleanup runs on the
			// pool thread.
			pr_default.close(0);
			cleanup();
		}

		/// <summary>
		/// Connections are closed only when this instance created its own context, then
		/// exitApplication runs.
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

		protected void CloseOpenCursors( )
		{
		}

		/// <summary>
		/// Allocates one-element buffers for every cursor column and resets the working fields.
		/// </summary>
		public override void initialize( )
		{
			AV7TARE_ACT_EVENTID = "";
			P00072_A127TARE_EST_REG = new string[] {""} ;
			P00072_n127TARE_EST_REG = new bool[] {false} ;
			P00072_A133TARE_ACT_EST_REG = new string[] {""} ;
			P00072_n133TARE_ACT_EST_REG = new bool[] {false} ;
			P00072_A131TARE_ACT_USUARIO = new string[] {""} ;
			P00072_n131TARE_ACT_USUARIO = new bool[] {false} ;
			P00072_A134TARE_ACT_HRA_FIN = new DateTime[] {DateTime.MinValue} ;
			P00072_n134TARE_ACT_HRA_FIN = new bool[] {false} ;
			P00072_A132TARE_ACT_HRA_INI = new DateTime[] {DateTime.MinValue} ;
			P00072_n132TARE_ACT_HRA_INI = new bool[] {false} ;
			P00072_A582TARE_ACT_DESCRIPCION = new string[] {""} ;
			P00072_n582TARE_ACT_DESCRIPCION = new bool[] {false} ;
			P00072_A598TARE_DESCRIPCION = new string[] {""} ;
			P00072_n598TARE_DESCRIPCION = new bool[] {false} ;
			P00072_A71TABL_ID = new long[1] ;
			P00072_A584TARE_ACT_EVENTID = new string[] {""} ;
			P00072_n584TARE_ACT_EVENTID = new bool[] {false} ;
			P00072_A541TABL_COLOR = new string[] {""} ;
			P00072_n541TABL_COLOR = new bool[] {false} ;
			P00072_A130TARE_ACT_ID = new long[1] ;
			P00072_A122TARE_ID = new long[1] ;
			A127TARE_EST_REG = "";
			A133TARE_ACT_EST_REG = "";
			A131TARE_ACT_USUARIO = "";
			A134TARE_ACT_HRA_FIN = DateTime.MinValue;
			A132TARE_ACT_HRA_INI = DateTime.MinValue;
			A582TARE_ACT_DESCRIPCION = "";
			A598TARE_DESCRIPCION = "";
			A584TARE_ACT_EVENTID = "";
			A541TABL_COLOR = "";
			AV8WEBSESSION = context.GetSession();
			Gxm1schedulerevents_items = new SdtSchedulerEvents_event(context);
			// The buffers are handed to the provider as the row set of cursor 0. They are listed
			// in the same order in which executePrivate copies from them.
			pr_default = new DataStoreProvider(context, new dtp_act_cargar_actividades__default(),
				new Object[][] {
					new Object[] {
					P00072_A127TARE_EST_REG, P00072_n127TARE_EST_REG, P00072_A133TARE_ACT_EST_REG, P00072_n133TARE_ACT_EST_REG, P00072_A131TARE_ACT_USUARIO, P00072_n131TARE_ACT_USUARIO, P00072_A134TARE_ACT_HRA_FIN, P00072_n134TARE_ACT_HRA_FIN, P00072_A132TARE_ACT_HRA_INI, P00072_n132TARE_ACT_HRA_INI,
					P00072_A582TARE_ACT_DESCRIPCION, P00072_n582TARE_ACT_DESCRIPCION, P00072_A598TARE_DESCRIPCION, P00072_n598TARE_DESCRIPCION, P00072_A71TABL_ID, P00072_A584TARE_ACT_EVENTID, P00072_n584TARE_ACT_EVENTID, P00072_A541TABL_COLOR, P00072_n541TABL_COLOR, P00072_A130TARE_ACT_ID,
					P00072_A122TARE_ID
					}
				}
			);
			context.Gx_err = 0;
		}

		/// <summary>
		/// Result of the lookup in executePrivate, passed as the first cursor parameter.
		/// </summary>
		private long AV14Udparg3 ;
		private long A71TABL_ID ;
		private long A130TARE_ACT_ID ;
		private long A122TARE_ID ;
		private DateTime A134TARE_ACT_HRA_FIN ;
		private DateTime A132TARE_ACT_HRA_INI ;
		private DateTime AV5dateFrom ;
		private DateTime AV6dateTo ;
		private bool n127TARE_EST_REG ;
		private bool n133TARE_ACT_EST_REG ;
		private bool n131TARE_ACT_USUARIO ;
		private bool n134TARE_ACT_HRA_FIN ;
		private bool n132TARE_ACT_HRA_INI ;
		private bool n582TARE_ACT_DESCRIPCION ;
		private bool n598TARE_DESCRIPCION ;
		private bool n584TARE_ACT_EVENTID ;
		private bool n541TABL_COLOR ;
		private string AV7TARE_ACT_EVENTID ;
		private string A127TARE_EST_REG ;
		private string A133TARE_ACT_EST_REG ;
		private string A131TARE_ACT_USUARIO ;
		private string A582TARE_ACT_DESCRIPCION ;
		private string A598TARE_DESCRIPCION ;
		private string A584TARE_ACT_EVENTID ;
		private string A541TABL_COLOR ;
		/// <summary>
		/// Source of the SES_TARE_ACT_DESCRIPCION and SES_TARE_ACT_USUARIO filters, read again for
		/// every row.
		/// </summary>
		private IGxSession AV8WEBSESSION ;
		private IGxDataStore dsAFPrivado ;
		private IGxDataStore dsDefault ;
		/// <summary>
		/// Runs cursor 0 and fills the P00072 buffers. It is created in initialize, so it is null
		/// until initialize runs.
		/// </summary>
		private IDataStoreProvider pr_default ;
		private string[] P00072_A127TARE_EST_REG ;
		private bool[] P00072_n127TARE_EST_REG ;
		private string[] P00072_A133TARE_ACT_EST_REG ;
		private bool[] P00072_n133TARE_ACT_EST_REG ;
		private string[] P00072_A131TARE_ACT_USUARIO ;
		private bool[] P00072_n131TARE_ACT_USUARIO ;
		private DateTime[] P00072_A134TARE_ACT_HRA_FIN ;
		private bool[] P00072_n134TARE_ACT_HRA_FIN ;
		private DateTime[] P00072_A132TARE_ACT_HRA_INI ;
		private bool[] P00072_n132TARE_ACT_HRA_INI ;
		private string[] P00072_A582TARE_ACT_DESCRIPCION ;
		private bool[] P00072_n582TARE_ACT_DESCRIPCION ;
		private string[] P00072_A598TARE_DESCRIPCION ;
		private bool[] P00072_n598TARE_DESCRIPCION ;
		private long[] P00072_A71TABL_ID ;
		private string[] P00072_A584TARE_ACT_EVENTID ;
		private bool[] P00072_n584TARE_ACT_EVENTID ;
		private string[] P00072_A541TABL_COLOR ;
		private bool[] P00072_n541TABL_COLOR ;
		private long[] P00072_A130TARE_ACT_ID ;
		private long[] P00072_A122TARE_ID ;
		private SdtSchedulerEvents aP2_Gxm2schedulerevents ;
		/// <summary>
		/// Collection returned to the caller. A new one is created per execute call before
		/// initialize.
		/// </summary>
		private SdtSchedulerEvents Gxm2schedulerevents ;
		/// <summary>
		/// Reassigned to a new event for each matching row. The instance made in initialize is
		/// replaced before use.
		/// </summary>
		private SdtSchedulerEvents_event Gxm1schedulerevents_items ;
	}

}
