/*
 * Contract for the app's modal dialogs, tips, alerts and toasts, with callbacks through which a
 * dialog runs the caller's code when a button is chosen.
 */
using System;
using System.Threading.Tasks;
using LanlaRia.Core.Enums;

namespace LanlaRia.Core.Services.Interfaces
{
	public interface IDialogService
	{
		void ShowExpiredDialog(string description, string price, string expiredDescription, string actionText, string cancelText, Action actionCallback);

		void ShowTip(string title, string name, string description, string closeText, TipImageEnum tipImageEnum);

		/// <summary>
		/// The action callback is a plain Action while the continue callback is a Func&lt;Task&gt;,
		/// so only the continue path can be awaited.
		/// </summary>
		void ShowPaymentDialog(string description, string price, string cardHolderName, string maskedCardnumber, string actionText, string cancelText, string continueText, Action actionCallback, Func<Task> continueCallback);

		void Alert(string title, string message, string okButtonText);

		/// <summary>
		/// The three sizing and timing arguments are optional; a call with only title and message
		/// gets bottomMargin 0, timeSpan 3 and toastHeight 0.
		/// </summary>
		void ShowToast(string title, string message, float bottomMargin = 0, int timeSpan = 3, float toastHeight = 0);

		void AlertWithCallback(string title, string message, string okButtonText, Action callback);

		/// <summary>
		/// Both button callbacks default to null, so either may be omitted.
		/// </summary>
		void AlertWithCallBackAndTwoButtons(string title, string message, string firstButtonText, string secondButtonText, Action firstButtonCallBack = null, Action secondButtonCallBack = null);
	}
}
