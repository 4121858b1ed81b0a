/*
 * Builds a scheduler event list for a date range from two sources. executePrivate first reads
 * activity rows joined with their master description. It keeps only rows whose ActRegUseCod
 * matches session value SES_CODIGO_USUARIO_FIL while session value SES_TipoConsulta is empty or
 * "R", and turns each kept row into a green event. It then appends every entry that
 * pract_llenar_sdt_tareas_asignadas returns for the same range. The nested __default helper
 * supplies the SQL cursor, binds the two dates and copies each row into the one-element buffers
 * that initialize creates, so initialize must run before executePrivate.
 */
using System;
using System.Data;
using System.Threading;
using System.Drawing.Imaging;
using System.Web;
using System.Xml.Serialization;
using GeneXus.Application;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Data.NTier.ADO;
using GeneXus.Utils;
using GeneXus.Procedure;
using GeneXus.Web;
using GeneXus.Http;
using GeneXus.Security;
namespace GeneXus.Programs
{
	public class dpact_activ_colaborador : GXProcedure
	{
		/// <summary>
		/// Standalone use creates its own context and loads its data stores, and sets IsMain so
		/// that cleanup later closes the connections this instance opened.
		/// </summary>
		public dpact_activ_colaborador( )
		{
			context = new GeneXus.Application.GxContext( );
			DataStoreUtil.LoadDataStores( context);
			dsAFPrivado = context.GetDataStore("AFPrivado");
			dsDefault = context.GetDataStore("Default");
			IsMain = true;
			context.SetDefaultTheme("TemaAdminLTE");
		}

		/// <summary>
		/// Nested use shares the caller's context and leaves IsMain false, so cleanup keeps the
		/// caller's connections open.
		/// </summary>
		public dpact_activ_colaborador( IGxContext context )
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
		/// Runs synchronously: it stores the range, creates an empty event list, prepares the
		/// buffers and runs the query, and the out value is the list that executePrivate filled.
		/// The SQL treats both ends of the range as inclusive.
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

		/// <summary>
		/// Works like execute but returns the event list directly; the private out target exists
		/// only to satisfy execute's signature.
		/// </summary>
		public SdtSchedulerEvents executeUdp( DateTime aP0_dateFrom ,
											  DateTime aP1_dateTo )
		{
			execute(aP0_dateFrom, aP1_dateTo, out aP2_Gxm2schedulerevents);
			return Gxm2schedulerevents ;
		}

		/// <summary>
		/// Prepares a fresh instance with its own context, copies this context's submit
		/// configuration into it and initializes it. It then queues that instance's executePrivate
		/// on the thread pool and returns without waiting for it.
		/// </summary>
		public void executeSubmit( DateTime aP0_dateFrom ,
								   DateTime aP1_dateTo ,
								   out SdtSchedulerEvents aP2_Gxm2schedulerevents )
		{
			dpact_activ_colaborador objdpact_activ_colaborador;
			objdpact_activ_colaborador = new dpact_activ_colaborador();
			objdpact_activ_colaborador.AV5dateFrom = aP0_dateFrom;
			objdpact_activ_colaborador.AV6dateTo = aP1_dateTo;
			objdpact_activ_colaborador.Gxm2schedulerevents = new SdtSchedulerEvents(context) ;
			objdpact_activ_colaborador.context.SetSubmitInitialConfig(context);
			objdpact_activ_colaborador.initialize();
			ThreadPool.QueueUserWorkItem( PropagateCulture(new WaitCallback( executePrivateCatch )),objdpact_activ_colaborador);
			aP2_Gxm2schedulerevents=this.Gxm2schedulerevents;
		}

		/// <summary>
		/// Thread-pool callback that runs the queued instance, logs any exception to the event log
		/// under "Design" and then rethrows it.
		/// </summary>
		void executePrivateCatch( object stateInfo )
		{
			try
			{
				((dpact_activ_colaborador)stateInfo).executePrivate();
			}
			catch ( Exception e )
			{
				GXUtil.SaveToEventLog("Design", e);
				throw e;
			}
		}

		void executePrivate( )
		{
			/* Using cursor P00082 */
			pr_default.execute(0, new Object[] {AV5dateFrom, AV6dateTo});
			// Each pass reads the current row from the P00082 buffers, which getResults refills.
			// readNext at the end of the pass advances the cursor, and the loop stops once
			// getStatus returns 101.
			while ( (pr_default.getStatus(0) != 101) )
			{
				A1CActCod = P00082_A1CActCod[0];
				A34ActRegUseCod = P00082_A34ActRegUseCod[0];
				A38ActFch = P00082_A38ActFch[0];
				A163ActEventId = P00082_A163ActEventId[0];
				n163ActEventId = P00082_n163ActEventId[0];
				A33ActNro = P00082_A33ActNro[0];
				A162ActDes = P00082_A162ActDes[0];
				A215CActDes = P00082_A215CActDes[0];
				n215CActDes = P00082_n215CActDes[0];
				A39ActHorIni = P00082_A39ActHorIni[0];
				A40ActHorFin = P00082_A40ActHorFin[0];
				// The user filter runs in memory, not in SQL, so every activity in the date range
				// is read. Only rows registered under the session key SES_CODIGO_USUARIO_FIL go
				// on.
				if ( StringUtil.StrCmp(A34ActRegUseCod, AV7WEBSESSION.Get("SES_CODIGO_USUARIO_FIL")) == 0 )
				{
					// An empty SES_TipoConsulta or the value "R" lets the row through; any other
					// value skips it even when the user matches.
					if ( StringUtil.StrCmp(AV7WEBSESSION.Get("SES_TipoConsulta"), "") == 0 || StringUtil.StrCmp(AV7WEBSESSION.Get("SES_TipoConsulta"), "R") == 0 )
					{
						Gxm1schedulerevents_items = new SdtSchedulerEvents_event(context);
						Gxm2schedulerevents.gxTpr_Items.Add(Gxm1schedulerevents_items, 0);
						Gxm1schedulerevents_items.gxTpr_Id = A163ActEventId;
						// ActNro is formatted to 8 characters with no decimals and then trimmed,
						// so 42 yields "ACT. NRO: 42" inside a green span.
						Gxm1schedulerevents_items.gxTpr_Name = "<span  style=\"color: #3c763d;\"> ACT. NRO: "+StringUtil.Trim( StringUtil.Str( A33ActNro, 8, 0))+"</span>";
						// The notes are HTML: the task description, three line breaks, then the
						// activity description.
						Gxm1schedulerevents_items.gxTpr_Notes = "Tarea: "+A215CActDes+"<BR><BR><BR> Actividad: "+A162ActDes;
						Gxm1schedulerevents_items.gxTpr_Link = "";
						Gxm1schedulerevents_items.gxTpr_Color = "#3c763d";
						Gxm1schedulerevents_items.gxTpr_Backgroundcolor = "#dff0d8";
						// Start and end take the calendar day from ActFch and only the time of day
						// from ActHorIni and ActHorFin. For example, ActHorIni 09:30:00 and
						// ActHorFin 11:00:00 give an event from 9:30 to 11:00 on the ActFch day.
						Gxm1schedulerevents_items.gxTpr_Starttime = context.localUtil.YMDHMSToT( DateTimeUtil.Year( A38ActFch), DateTimeUtil.Month( A38ActFch), DateTimeUtil.Day( A38ActFch), DateTimeUtil.Hour( A39ActHorIni), DateTimeUtil.Minute( A39ActHorIni), DateTimeUtil.Second( A39ActHorIni));
						Gxm1schedulerevents_items.gxTpr_Endtime = context.localUtil.YMDHMSToT( DateTimeUtil.Year( A38ActFch), DateTimeUtil.Month( A38ActFch), DateTimeUtil.Day( A38ActFch), DateTimeUtil.Hour( A40ActHorFin), DateTimeUtil.Minute( A40ActHorFin), DateTimeUtil.Second( A40ActHorFin));
						Gxm1schedulerevents_items.gxTpr_Additionalinformation = "";
					}
				}
				pr_default.readNext(0);
			}
			pr_default.close(0);
			// The index starts at 1 and the loop runs while it is <= Count, so Item is used with
			// 1-based positions; an empty collection adds nothing.
			AV15Indice = 1;
			// Assigned tasks for the same range are loaded by a procedure that shares this
			// context, and the session filters above are not applied to them.
			new pract_llenar_sdt_tareas_asignadas(context ).execute(  AV5dateFrom,  AV6dateTo, out  AV14TareasAsignadas) ;
			while ( AV15Indice <= AV14TareasAsignadas.Count )
			{
				// Each entry's id, name, notes, link, colors and times are carried over unchanged;
				// only Additionalinformation is forced to blank.
				AV8SDT_TAREAS_POR_DIA = AV14TareasAsignadas.Item(AV15Indice);
				Gxm1schedulerevents_items = new SdtSchedulerEvents_event(context);
				Gxm2schedulerevents.gxTpr_Items.Add(Gxm1schedulerevents_items, 0);
				Gxm1schedulerevents_items.gxTpr_Id = AV8SDT_TAREAS_POR_DIA.gxTpr_Id;
				Gxm1schedulerevents_items.gxTpr_Name = AV8SDT_TAREAS_POR_DIA.gxTpr_Name;
				Gxm1schedulerevents_items.gxTpr_Notes = AV8SDT_TAREAS_POR_DIA.gxTpr_Notes;
				Gxm1schedulerevents_items.gxTpr_Link = AV8SDT_TAREAS_POR_DIA.gxTpr_Link;
				Gxm1schedulerevents_items.gxTpr_Color = AV8SDT_TAREAS_POR_DIA.gxTpr_Color;
				Gxm1schedulerevents_items.gxTpr_Backgroundcolor = AV8SDT_TAREAS_POR_DIA.gxTpr_Backgroundcolor;
				Gxm1schedulerevents_items.gxTpr_Starttime = AV8SDT_TAREAS_POR_DIA.gxTpr_Starttime;
				Gxm1schedulerevents_items.gxTpr_Endtime = AV8SDT_TAREAS_POR_DIA.gxTpr_Endtime;
				Gxm1schedulerevents_items.gxTpr_Additionalinformation = "";
				AV15Indice = AV15Indice+1;
			}
			// cleanup runs inside executePrivate, so both the synchronous path and the queued path
			// release resources when the work ends.
			cleanup();
		}

		/// <summary>
		/// Connections are closed only for a standalone instance, and exitApplication is called in
		/// every case.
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
		/// Resets the row fields and allocates one-element arrays that serve as the cursor's row
		/// buffers. Their order in the DataStoreProvider array must match the buf indices that
		/// getResults writes.
		/// </summary>
		public override void initialize( )
		{
			P00082_A1CActCod = new string[] {""} ;
			P00082_A34ActRegUseCod = new string[] {""} ;
			P00082_A38ActFch = new DateTime[] {DateTime.MinValue} ;
			P00082_A163ActEventId = new string[] {""} ;
			P00082_n163ActEventId = new bool[] {false} ;
			P00082_A33ActNro = new int[1] ;
			P00082_A162ActDes = new string[] {""} ;
			P00082_A215CActDes = new string[] {""} ;
			P00082_n215CActDes = new bool[] {false} ;
			P00082_A39ActHorIni = new DateTime[] {DateTime.MinValue} ;
			P00082_A40ActHorFin = new DateTime[] {DateTime.MinValue} ;
			A1CActCod = "";
			A34ActRegUseCod = "";
			A38ActFch = DateTime.MinValue;
			A163ActEventId = "";
			A162ActDes = "";
			A215CActDes = "";
			A39ActHorIni = DateTime.MinValue;
			A40ActHorFin = DateTime.MinValue;
			// The session values used by the row filter are read through this context.
			AV7WEBSESSION = context.GetSession();
			Gxm1schedulerevents_items = new SdtSchedulerEvents_event(context);
			AV14TareasAsignadas = new GXBaseCollection<SdtSDT_TAREAS_POR_DIA>( context, "SDT_TAREAS_POR_DIA", "Intranetu8");
			AV8SDT_TAREAS_POR_DIA = new SdtSDT_TAREAS_POR_DIA(context);
			pr_default = new DataStoreProvider(context, new dpact_activ_colaborador__default(),
				new Object[][] {
					new Object[] {
					P00082_A1CActCod, P00082_A34ActRegUseCod, P00082_A38ActFch, P00082_A163ActEventId, P00082_n163ActEventId, P00082_A33ActNro, P00082_A162ActDes, P00082_A215CActDes, P00082_n215CActDes, P00082_A39ActHorIni,
					P00082_A40ActHorFin
					}
				}
			);
			context.Gx_err = 0;
		}

		private int A33ActNro ;
		private int AV15Indice ;
		private string A1CActCod ;
		private DateTime A39ActHorIni ;
		private DateTime A40ActHorFin ;
		private DateTime AV5dateFrom ;
		private DateTime AV6dateTo ;
		private DateTime A38ActFch ;
		private bool n163ActEventId ;
		private bool n215CActDes ;
		private string A34ActRegUseCod ;
		private string A163ActEventId ;
		private string A162ActDes ;
		private string A215CActDes ;
		private IGxSession AV7WEBSESSION ;
		private IGxDataStore dsAFPrivado ;
		private IGxDataStore dsDefault ;
		private IDataStoreProvider pr_default ;
		private string[] P00082_A1CActCod ;
		private string[] P00082_A34ActRegUseCod ;
		private DateTime[] P00082_A38ActFch ;
		private string[] P00082_A163ActEventId ;
		private bool[] P00082_n163ActEventId ;
		private int[] P00082_A33ActNro ;
		private string[] P00082_A162ActDes ;
		private string[] P00082_A215CActDes ;
		private bool[] P00082_n215CActDes ;
		private DateTime[] P00082_A39ActHorIni ;
		private DateTime[] P00082_A40ActHorFin ;
		private SdtSchedulerEvents aP2_Gxm2schedulerevents ;
		private GXBaseCollection<SdtSDT_TAREAS_POR_DIA> AV14TareasAsignadas ;
		private SdtSDT_TAREAS_POR_DIA AV8SDT_TAREAS_POR_DIA ;
		private SdtSchedulerEvents Gxm2schedulerevents ;
		private SdtSchedulerEvents_event Gxm1schedulerevents_items ;
	}

	/// <summary>
	/// Cursor helper for P00082: it defines the SQL, binds the two dates and maps the result
	/// columns into the buffers.
	/// </summary>
	public class dpact_activ_colaborador__default : DataStoreHelperBase, IDataStoreHelper
	{
		/// <summary>
		/// Static, so it is built on the first getCursors call and then shared by all instances.
		/// </summary>
		private static CursorDef[] def;
		private void cursorDefinitions( )
		{
			if ( def == null )
			 {
				 Object[] prmP00082;
				 prmP00082 = new Object[] {
				new Object[] {"@AV5dateFrom",SqlDbType.DateTime,8,0} ,
				new Object[] {"@AV6dateTo",SqlDbType.DateTime,8,0}
				} ;
				// The INNER JOIN drops activities whose CActCod has no ACMACTI10 row. Rows are
				// ordered by ActNro, which sets the order in which events are added.
				def= new CursorDef[] {
					new CursorDef("P00082", "SELECT T1.[CActCod], T1.[ActRegUseCod], T1.[ActFch], T1.[ActEventId], T1.[ActNro], T1.[ActDes], T2.[CActDes], T1.[ActHorIni], T1.[ActHorFin] FROM ([ACTACTI10] T1 INNER JOIN [ACMACTI10] T2 ON T2.[CActCod] = T1.[CActCod]) WHERE (T1.[ActFch] >= @AV5dateFrom) AND (T1.[ActFch] <= @AV6dateTo) ORDER BY T1.[ActNro] ",false, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, false, this,prmP00082,100, GxCacheFrequency.OFF ,false,false )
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
					// Column positions follow the SELECT list. Columns 4 and 7 also set null flags
					// for ActEventId and CActDes, and CActCod is read with length 16.
					case 0 :
					((string[]) buf[0])[0] = rslt.getString(1, 16);
					((string[]) buf[1])[0] = rslt.getVarchar(2);
					((DateTime[]) buf[2])[0] = rslt.getGXDate(3);
					((string[]) buf[3])[0] = rslt.getVarchar(4);
					((bool[]) buf[4])[0] = rslt.wasNull(4);
					((int[]) buf[5])[0] = rslt.getInt(5);
					((string[]) buf[6])[0] = rslt.getVarchar(6);
					((string[]) buf[7])[0] = rslt.getVarchar(7);
					((bool[]) buf[8])[0] = rslt.wasNull(7);
					((DateTime[]) buf[9])[0] = rslt.getGXDateTime(8);
					((DateTime[]) buf[10])[0] = rslt.getGXDateTime(9);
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
					// parms is the array passed to pr_default.execute, so dateFrom binds to the
					// first parameter and dateTo to the second.
					stmt.SetParameter(1, (DateTime)parms[0]);
					stmt.SetParameter(2, (DateTime)parms[1]);
					return;
			}
		}

	}

}
