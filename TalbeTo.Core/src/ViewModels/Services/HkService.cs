/*
 * Wraps a ProService so its ServiceId, Description and Details can be read and set through this
 * object, and adds a flag for the invoice flow. Every accessor dereferences ProService, so it must
 * not be null; both constructors set it.
 */
using LanlaRia.Core.Models.Invoice;

namespace TalbeTo.Core.ViewModels.Services
{
   public class HkService
   {
      public bool IsFromInvoiceFlow { get; set; }
      public ProService ProService { get; set; }

      public string ServiceId
      {
         get
         {
            return ProService.ServiceId;
         }
         set
         {
            ProService.ServiceId = value;
         }
      }

      public string Description
      {
         get
         {
            return ProService.Description;
         }
         set
         {
            ProService.Description = value;
         }
      }

      public string Details
      {
         get
         {
            return ProService.Details;
         }
         set
         {
            ProService.Details = value;
         }
      }

      /// <summary>
      /// True only when the wrapped service has a ProServiceId.
      /// </summary>
      public bool IsProServiceVisibility
      {
         get
         {
            return ProService.ProServiceId == null ? false : true;
         }
      }

      /// <summary>
      /// Creates a new ProService and sets only its ProId to the given value.
      /// </summary>
      public HkService(string proId)
      {
         this.ProService = new ProService();
         this.ProService.ProId = proId;
      }

      public HkService(ProService proService)
      {
         this.ProService = proService;
      }
   }
}
