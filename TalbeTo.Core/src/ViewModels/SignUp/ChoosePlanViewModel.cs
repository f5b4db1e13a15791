/*
 * Loads payment plans from the payment service and shows them as plan cards: one fixed free plan
 * followed by the first non-free plan the service returns. Loading starts in the constructor, and
 * an empty list or a failed call is reported in a dialog. Prepare supplies ProId, which each card
 * copies when the cards are built. Cancel navigates to the sign-up landing page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Payment;
using LanlaRia.Core.Models.User;
using LanlaRia.Core.Rest;
using LanlaRia.Core.Services.Interfaces;
using TalbeTo.Core.Constants;
using TalbeTo.Core.Resources;
using TalbeTo.Core.ViewModels.Base;
using CyveVia.Core.Extensions;
using CyveVia.Core.ViewModels.Base;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace TalbeTo.Core.ViewModels.SignUp
{
	public class ChoosePlanViewModel : BaseViewModel<string>
	{
      private readonly IMvxNavigationService _navigationService;
      private readonly IPaymentService _paymentService;
      private readonly IDialogService _dialogService;

      public string ChoosePlanDescriptionLabel => UiStrings.ChoosePlanDescriptionText;
      public string ChoosePlanLabel => UiStrings.ChoosePlanText;

      public IMvxCommand CancelButtonCommand { get; }

      public string ProId { get; set; }

      /// <summary>
      /// Rebuilt by SetSubViewModels; as a plain List it has no change events of its own, so the
      /// view refreshes only through the RaisePropertyChanged call there.
      /// </summary>
      public List<PaymentPlanSubViewModel> PaymentPlans { get; } = new List<PaymentPlanSubViewModel>();

      public ChoosePlanViewModel(IMvxNavigationService navigationService, IDialogService dialogService, IPaymentService paymentService)
      {
         _navigationService = navigationService;
         _dialogService = dialogService;
         _paymentService = paymentService;
         CancelButtonCommand = new MvxCommand(DoCancelButton);
         // Started without awaiting because it is async void; its errors are handled inside it.
         LoadPlans();
      }

      public void DoCancelButton() => _navigationService.Navigate<SignUpLandingViewModel>();

      #region DeepLinkInfo initialization
      /// <summary>
      /// Static deep-link descriptor built from the "chooseplan" name.
      /// </summary>
      public static DeepLink DeepLinkInfo =
      new DeepLink("chooseplan");

      #endregion DeepLinkInfo initialization

      /// <summary>
      /// Shows busy while fetching; any exception goes through
      /// ApiClient.Instance.HandleApiException and is shown as a sign-up failure.
      /// </summary>
      private async void LoadPlans()
      {
         IsBusy = true;
         try
         {
            var successResponse = await _paymentService.GetPaymentPlans();
            var plans = successResponse.Message.Plans;

            // A null or empty list is reported as no plans, and no cards are built.
            if (plans != null && plans.Count > 0)
            {
               SetSubViewModels(plans);
            }
            else
            {
               _dialogService.Alert(UiStrings.SignUp_failed, $"No Payment Plans found.", UiStrings.Ok);
               return;
            }
         }
         catch (Exception ex)
         {
            ErrorResponse errorResponse = ApiClient.Instance.HandleApiException(ex);
            IsBusy = false;
            _dialogService.Alert(UiStrings.SignUp_failed, errorResponse.GetFormattedString(), UiStrings.Ok);
            return;
         }

         IsBusy = false;
      }

      /// <summary>
      /// Always puts the hard-coded free card first, then adds at most one more card: the first
      /// plan whose type is not FREEMIUM. For example, if the API returns a free plan and two paid
      /// plans, PaymentPlans ends up holding the fixed free card and the first paid plan.
      /// </summary>
      public void SetSubViewModels(List<PaymentPlanData> plans)
      {    
          PaymentPlans.Clear();

         // #Freemium was removed from the API, this was hardcoded.
         PaymentPlans.Add(new PaymentPlanSubViewModel(_navigationService, _paymentService, _dialogService)
         {
            ProId = ProId,
            PlanNumber = 0,
            Name = ViewConstants.DisplayNameForPaymentPlan(PaymentPlanType.FREEMIUM),
            PaymentType = PaymentPlanType.FREEMIUM,
            Price = 0.0m,
            CurrencySymbol = "$",
            Color = MvvmCross.UI.MvxColor.ParseHexString("#374048"),
            Benefits = ViewConstants.Benifits_Freemium
         });

         // A FREEMIUM entry from the API is skipped because the fixed card already stands for it.
         foreach (var plan in plans)
         {
            //Premium 
            if (plan.GetPaymentPlanType() != PaymentPlanType.FREEMIUM)
            {
               // Each paid card gets PlanNumber 1 and keeps the full plan list in Plans, not just
               // its own plan; its benefits are a new copy of ViewConstants.Benifits_Premium,
               // while the free card shares Benifits_Freemium itself.
               PaymentPlans.Add(new PaymentPlanSubViewModel(_navigationService, _paymentService, _dialogService)
               {
                  ProId = ProId,
                  PlanNumber = 1,
                  Name = ViewConstants.DisplayNameForPaymentPlan(plan.GetPaymentPlanType()),
                  PaymentType = plan.GetPaymentPlanType(),
                  Price = plan.Price,
                  CurrencySymbol = "$",
                  Color = MvvmCross.UI.MvxColor.ParseHexString("#FF5A60"),
                  Benefits = new List<string>(ViewConstants.Benifits_Premium),
                  Plans = plans
               });

               RaisePropertyChanged(() => PaymentPlans);

               // Returning here stops after the first paid plan; if none is found, no property
               // change is raised.
               return;
            }
         } 
      }

      /// <summary>
      /// ProId arrives as the navigation parameter.
      /// </summary>
      public override void Prepare(string parameter) => ProId = parameter;
   }
}
