/*
 * Carries a list of payment plans together with a flag marking a plan change; both can still be
 * set after construction.
 */
using System.Collections.Generic;
using LanlaRia.Core.Models.Payment;

namespace TalbeTo.Core.ViewModels.SignUp
{
   public class HkPaymentPlanData
   {
      public HkPaymentPlanData(List<PaymentPlanData> paymentPlanData, bool isPlanChange)
      {
         PaymentPlanData = paymentPlanData;
         IsPlanChange = isPlanChange;
      }
      public List<PaymentPlanData> PaymentPlanData { get; set; }

      public bool IsPlanChange { get; set; }
   }
}
