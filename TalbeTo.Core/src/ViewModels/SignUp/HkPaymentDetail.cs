/*
 * Bundles a payment detail request with a flag that says whether it belongs to a plan change, so
 * both travel as one object.
 */
using LanlaRia.Core.Models.Payment;

namespace TalbeTo.Core.ViewModels.SignUp
{
	public class HkPaymentDetail
	{
		public PaymentDetailRequestData PaymentDetailRequestData
		{
			get;
			set;
		}
		public bool IsPlanChange
		{
			get;
			set;
		}

		public HkPaymentDetail(PaymentDetailRequestData paymentDetailRequestData, bool isPlanChange)
		{
			PaymentDetailRequestData = paymentDetailRequestData;
			IsPlanChange = isPlanChange;
		}
	}
}
