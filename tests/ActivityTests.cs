/*
 * Exercises the recorded-activity and assigned-task procedures against one fixture: task T1,
 * Informe anual, planned from 1 to 3 December 2026 and assigned to ana, plus three recorded
 * activities, one of them bob's and one a week outside the asked range. xUnit builds a new
 * instance for each test, so these rows go into the fresh database that the Intranet base creates,
 * and some tests add rows of their own.
 */
using System;
using System.Linq;
using GeneXus.Programs;
using GeneXus.Utils;
using Xunit;

namespace Intranet.Tests
{
   // Recorded activities, a collaborator's calendar and assigned tasks.
   public class ActivityTests : Intranet
   {
      private static readonly DateTime December2 = new DateTime(2026, 12, 2);
      private static readonly DateTime December5 = new DateTime(2026, 12, 5);

      public ActivityTests( )
      {
         // Values go in column order; the last one, null here, holds a rescheduled end date, as
         // the rescheduling test shows.
         Insert("ACMACTI10", "T1", "Informe anual", "2026-12-01 00:00:00", "2026-12-03 00:00:00", null);
         Insert("ACMACTI20", "T1", "ana");
         // Each activity keeps its day and its times in separate columns, the times on 1 January
         // 1900; the expected events join them, so activity 7 runs from 09:00 to 11:30 on 2
         // December.
         Insert("ACTACTI10", 7, "T1", "ana", "ana", "2026-12-02 00:00:00", "1900-01-01 09:00:00", "1900-01-01 11:30:00", "Revisar", "ev-7");
         Insert("ACTACTI10", 8, "T1", "bob", "bob", "2026-12-02 00:00:00", "1900-01-01 09:00:00", "1900-01-01 10:00:00", "De bob", "ev-8");
         Insert("ACTACTI10", 9, "T1", "ana", "ana", "2026-12-09 00:00:00", "1900-01-01 09:00:00", "1900-01-01 10:00:00", "Fuera", "ev-9");
      }

      [Fact]
      public void OwnRecordedActivitiesInTheRangeBecomeEvents( )
      {
         Session("SES_CODIGO_USUARIO", "ana");

         // Of the three activities only 7 qualifies: 8 belongs to bob and 9 falls on 9 December,
         // after the range.
         SdtSchedulerEvents events = new dtp_cargar_actividades(context).executeUdp(new DateTime(2026, 12, 1), new DateTime(2026, 12, 7));

         SdtSchedulerEvents_event item = Assert.Single(events.gxTpr_Items);
         Assert.Equal("ev-7", item.gxTpr_Id);
         Assert.Equal("ACT. NRO:7", item.gxTpr_Name);
         Assert.Equal("Tarea: Informe anual<BR><BR><BR> Actividad: Revisar", item.gxTpr_Notes);
         Assert.Equal(December2.AddHours(9), item.gxTpr_Starttime);
         Assert.Equal(December2.AddHours(11.5), item.gxTpr_Endtime);
         Assert.Equal("#3c763d", item.gxTpr_Color);
         Assert.Equal("#dff0d8", item.gxTpr_Backgroundcolor);
      }

      [Fact]
      public void AnAssignedTaskGivesOneEntryADayWithinTheRange( )
      {
         Session("SES_CODIGO_USUARIO_FIL", "ana");

         // T1 spans 1 to 3 December and the range runs from 2 to 5, so only 2 and 3 December
         // appear. Their ids are AS, the task, the user and a count from 1, and each day runs from
         // 08:30 to 18:00.
         SdtSDT_TAREAS_POR_DIA[] days = new pract_llenar_sdt_tareas_asignadas(context).executeUdp(December2, December5).ToArray();

         Assert.Equal(new[] {"AST1ana1", "AST1ana2"}, days.Select(day => day.gxTpr_Id));
         Assert.Equal(new[] {December2.AddHours(8.5), December2.AddDays(1).AddHours(8.5)}, days.Select(day => day.gxTpr_Starttime));
         Assert.Equal(new[] {December2.AddHours(18), December2.AddDays(1).AddHours(18)}, days.Select(day => day.gxTpr_Endtime));
         Assert.All(days, day => Assert.Equal("Tarea Asignada: Informe anual", day.gxTpr_Notes));
      }

      [Fact]
      public void ARescheduledTaskEndsOnItsNewDateAndOtherUsersTasksAreLeftOut( )
      {
         // T2 was planned to end on 2 December but now ends on the 4th, which gives three days; T3
         // is bob's and gives none.
         Insert("ACMACTI10", "T2", "Reprogramada", "2026-12-01 00:00:00", "2026-12-02 00:00:00", "2026-12-04 00:00:00");
         Insert("ACMACTI20", "T2", "ana");
         Insert("ACMACTI10", "T3", "De bob", "2026-12-01 00:00:00", "2026-12-09 00:00:00", null);
         Insert("ACMACTI20", "T3", "bob");
         Session("SES_CODIGO_USUARIO_FIL", "ana");

         GXBaseCollection<SdtSDT_TAREAS_POR_DIA> days = new pract_llenar_sdt_tareas_asignadas(context).executeUdp(December2, December5);

         Assert.Equal(new[] {"AST1ana1", "AST1ana2", "AST2ana1", "AST2ana2", "AST2ana3"}, days.Select(day => day.gxTpr_Id));
         Assert.Equal(December2.AddDays(2).AddHours(8.5), days.Last().gxTpr_Starttime);
      }

      [Fact]
      public void ATaskLyingWhollyWithinTheRangeIsShown( )
      {
         Insert("ACMACTI10", "T2", "Dentro", "2026-12-03 00:00:00", "2026-12-04 00:00:00", null);
         Insert("ACMACTI20", "T2", "ana");
         Session("SES_CODIGO_USUARIO_FIL", "ana");

         GXBaseCollection<SdtSDT_TAREAS_POR_DIA> days = new pract_llenar_sdt_tareas_asignadas(context).executeUdp(December2, December5);

         Assert.Equal(new[] {"AST1ana1", "AST1ana2", "AST2ana1", "AST2ana2"}, days.Select(day => day.gxTpr_Id));
      }

      /// <summary>
      /// An empty kind gives the recorded activity first and then the assigned days; R and A keep
      /// only one of the two.
      /// </summary>
      [Theory]
      [InlineData("", new[] {"ev-7", "AST1ana1", "AST1ana2"})]
      [InlineData("R", new[] {"ev-7"})]
      [InlineData("A", new[] {"AST1ana1", "AST1ana2"})]
      public void ACollaboratorsCalendarShowsTheKindOfEntriesAsked( string kind, string[] ids )
      {
         Session("SES_CODIGO_USUARIO_FIL", "ana");
         Session("SES_TipoConsulta", kind);

         SdtSchedulerEvents events = new dpact_activ_colaborador(context).executeUdp(December2, December5);

         Assert.Equal(ids, events.gxTpr_Items.Select(item => item.gxTpr_Id));
      }
   }
}
