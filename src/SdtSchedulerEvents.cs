/*
 * Holds what the calendar procedures return: SdtSchedulerEvents wraps one collection of
 * SdtSchedulerEvents_event entries, and SdtSDT_TAREAS_POR_DIA is a per-day task entry with the
 * same fields but no additional information. The entry constructors take a context and do nothing
 * with it. Every string property starts as null, and the two times start as DateTime.MinValue.
 */
using System;
using GeneXus.Application;
using GeneXus.Utils;
namespace GeneXus.Programs {
   // The events that a calendar (scheduler) page shows.
   public class SdtSchedulerEvents
   {
      public SdtSchedulerEvents( IGxContext context )
      {
         // Created here and exposed without a setter, so the list is never null and callers fill
         // it rather than replace it.
         gxTpr_Items = new GXBaseCollection<SdtSchedulerEvents_event>( context, "SchedulerEvents.event", "Intranetu8");
      }

      public GXBaseCollection<SdtSchedulerEvents_event> gxTpr_Items { get; }
   }

   public class SdtSchedulerEvents_event
   {
      public SdtSchedulerEvents_event( IGxContext context )
      {
      }

      public string gxTpr_Id { get; set; }
      public string gxTpr_Name { get; set; }
      public string gxTpr_Notes { get; set; }
      public string gxTpr_Link { get; set; }
      public string gxTpr_Color { get; set; }
      public string gxTpr_Backgroundcolor { get; set; }
      public DateTime gxTpr_Starttime { get; set; }
      public DateTime gxTpr_Endtime { get; set; }
      public string gxTpr_Additionalinformation { get; set; }
   }

   // One day of a task assigned to a user, as pract_llenar_sdt_tareas_asignadas lists it.
   public class SdtSDT_TAREAS_POR_DIA
   {
      public SdtSDT_TAREAS_POR_DIA( IGxContext context )
      {
      }

      public string gxTpr_Id { get; set; }
      public string gxTpr_Name { get; set; }
      public string gxTpr_Notes { get; set; }
      public string gxTpr_Link { get; set; }
      public string gxTpr_Color { get; set; }
      public string gxTpr_Backgroundcolor { get; set; }
      public DateTime gxTpr_Starttime { get; set; }
      public DateTime gxTpr_Endtime { get; set; }
   }
}
