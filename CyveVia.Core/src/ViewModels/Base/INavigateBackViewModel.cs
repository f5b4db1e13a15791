/*
 * Extends IMvxViewModel with a settable asynchronous back-navigation command.
 */
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace CyveVia.Core.ViewModels.Base
{
	public interface INavigateBackViewModel : IMvxViewModel
	{
		IMvxAsyncCommand NavigateBackCommand { get; set; }
	}
}
