/*
 * Checks three procedures that load one user's task activities of one table and must give the same
 * events, the text search over those activities, and the procedure that turns an event id into one
 * of an activity's ids. The constructor stores tables 2 and 9 with their tasks and activities. It
 * puts table 2, user ana and an empty search in the session, so the expected events are activities
 * 15-3 and 16-1.
 */
using System;
using System.Linq;
using GeneXus.Programs;
using Xunit;

namespace Intranet.Tests
{
   // The task activities of one table and user, and the ids of an activity by its event id.
   public class TaskActivityTests : Intranet
   {
      /// <summary>
      /// Not readonly, because prc_act_cargar_actividades takes the range by reference.
      /// </summary>
      private DateTime from = new DateTime(2026, 12, 1);
      private DateTime to = new DateTime(2026, 12, 7);

      public TaskActivityTests( )
      {
         // Table 2's colour; the expected background is # followed by this colour and then ab,
         // giving #1a2b3cab, and the text colour is #fff.
         Insert("TMTAREAS10", 2, "1a2b3c");
         Insert("TMTAREAS10", 9, "ffffff");
         Insert("TMTAREAS20", 2, 15, "Informe mensual", "A");
         Insert("TMTAREAS20", 2, 16, "Soporte", "A");
         Insert("TMTAREAS20", 9, 1, "Otra tabla", "A");
         Insert("TMTAREAS30", 2, 15, 3, "Revisar datos", "ana", "2026-12-02 09:00:00", "2026-12-02 11:00:00", "ev-15-3", "A");
         // No end time: the expected end is the time of the call, which
         // AssertTheUsersActivitiesOfTheTable brackets with before and after.
         Insert("TMTAREAS30", 2, 16, 1, "Llamada", "ana", "2026-12-03 10:00:00", null, "ev-16-1", "A");
         Insert("TMTAREAS30", 2, 15, 4, "De bob", "bob", "2026-12-02 10:00:00", "2026-12-02 12:00:00", "ev-15-4", "A");
         Insert("TMTAREAS30", 9, 1, 1, "Fuera", "ana", "2026-12-02 10:00:00", "2026-12-02 12:00:00", "ev-9-1", "A");
         Session("SES_TABL_ID", "2");
         Session("SES_TARE_ACT_USUARIO", "ana");
         Session("SES_TARE_ACT_DESCRIPCION", "");
      }

      private static void AssertTheUsersActivitiesOfTheTable( Func<SdtSchedulerEvents> load )
      {
         DateTime before = DateTime.Now;
         SdtSchedulerEvents events = load();
         DateTime after = DateTime.Now;

         Assert.Equal(new[] {"ev-15-3", "ev-16-1"}, events.gxTpr_Items.Select(item => item.gxTpr_Id));
         SdtSchedulerEvents_event first = events.gxTpr_Items[0];
         // The name joins the task and activity numbers, 15 and 3. The additional information is
         // Actividad: followed directly by the activity's description.
         Assert.Equal("NRO:15-3", first.gxTpr_Name);
         Assert.Equal("Tarea: Informe mensual<BR><BR> Actividad: Revisar datos", first.gxTpr_Notes);
         Assert.Equal("#fff", first.gxTpr_Color);
         Assert.Equal("#1a2b3cab", first.gxTpr_Backgroundcolor);
         Assert.Equal(new DateTime(2026, 12, 2, 9, 0, 0), first.gxTpr_Starttime);
         Assert.Equal(new DateTime(2026, 12, 2, 11, 0, 0), first.gxTpr_Endtime);
         Assert.Equal("Actividad:Revisar datos", first.gxTpr_Additionalinformation);
         Assert.InRange(events.gxTpr_Items[1].gxTpr_Endtime, before, after);
      }

      [Fact]
      public void TheUsersActivitiesOfTheTableBecomeEvents( )
      {
         AssertTheUsersActivitiesOfTheTable(() => new dtp_act_cargar_actividades(context).executeUdp(from, to));
      }

      [Fact]
      public void TheSampleNameGivesTheSameEvents( )
      {
         AssertTheUsersActivitiesOfTheTable(() => new loadeventssampledp(context).executeUdp(from, to));
      }

      [Fact]
      public void TheProcedureLoadedByNameGivesTheSameEvents( )
      {
         AssertTheUsersActivitiesOfTheTable(() => new prc_act_cargar_actividades(context).executeUdp(ref from, ref to));
      }

      [Theory]
      [InlineData("Informe", new[] {"ev-15-3"})]
      [InlineData("Llam", new[] {"ev-16-1"})]
      [InlineData("nada", new string[0])]
      public void TheSearchTextMatchesTheTaskOrTheActivity( string text, string[] ids )
      {
         // Informe matches task 15's name and keeps only ana's activity 15-3, Llam matches the
         // description of activity 16-1, and nada matches nothing.
         Session("SES_TARE_ACT_DESCRIPCION", text);

         SdtSchedulerEvents events = new dtp_act_cargar_actividades(context).executeUdp(from, to);

         Assert.Equal(ids, events.gxTpr_Items.Select(item => item.gxTpr_Id));
      }

      [Theory]
      [InlineData("ev-15-3", "TARE_ID", 15)]
      [InlineData("ev-15-3", "TARE_ACT_ID", 3)]
      [InlineData("ev-15-3", "TABL_ID", 7)]
      [InlineData("ev-unknown", "TARE_ID", 0)]
      [InlineData("", "TARE_ID", 0)]
      public void AnActivitysIdsComeFromItsEventIdAndTheTableFromTheSession( string eventId, string kind, long id )
      {
         // TABL_ID comes from this session value, 7, not from the activity's table 2; an unknown
         // or empty event id gives 0.
         Session("SES_TABL_ID", "7");

         Assert.Equal(id, new prc_act_retornar_datos_actividad(context).executeUdp(eventId, kind));
      }
   }
}
