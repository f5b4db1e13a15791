/*
 * Extends the MvvmCross AppCompat presenter with a stack of the view models shown once the landing
 * screen has launched, leaving out landing tab types. Show pushes onto that stack, and Close pops
 * the top entry when its type matches the closed view model. CloseAll uses the stack to close
 * everything above the landing screen. It can optionally also close the tabs and the landing view
 * model, then reset the locator.
 */
using Android.OS;
using TalbeTo.Core.ViewModels.Base;
using CyveVia.Core;
using CyveVia.Core.Utils;
using CyveVia.Core.ViewModels.Base;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Debug = System.Diagnostics.Debug;

namespace TalbeTo.Droid.ViewPresenter
{
	public class AndroidViewPresenter : MvxAppCompatViewPresenter, IHKViewPresenter
	{
		protected Stack<IMvxViewModel> ChildViewModels { get; } = new Stack<IMvxViewModel>();

		public AndroidViewPresenter(IEnumerable<Assembly> androidViewAssemblies) : base(androidViewAssemblies)
		{
		}

		#region Public Methods

		public async Task CloseAll(bool includeLanding)
		{
			// The count is read first because each Close pops the top entry. Closing Peek() always
			// matches the top's type, so each pass removes exactly one entry.
			var totalViewModels = ChildViewModels.Count;

			for (var i = 0; i < totalViewModels; i++)
			{
				await Close(ChildViewModels.Peek());
			}

			if (includeLanding)
			{
				foreach (var vm in ViewModelLocator.LandingViewModel.TabViewModels.Values)
				{
					await Close((IMvxViewModel)vm);
				}

				ViewModelLocator.LandingViewModel.TabViewModels.Clear();

				await Close(ViewModelLocator.LandingViewModel);

				ViewModelLocator.ResetViewModels();
			}
		}

		public override async Task<bool> Show(MvxViewModelRequest request)
		{
			// Requests without an instance cannot be pushed, so they are shown untracked.
			if (!(request is MvxViewModelInstanceRequest instanceRequest))
			{
				await base.Show(request);
				return true;
			}

			//Dashboard
			if (request.ViewModelType == typeof(LandingViewModel))
			{
				await base.Show(request);
				// Showing the landing screen clears the tracked children but keeps the landing
				// screen open.
				await CloseAll(false);
				return true;
			}

			if (ViewModelLocator.LandingViewModel.HasLaunched)
			{
				//Check if this is a "tab" viewModel;
				var containsView = LandingViewModel.TabViewModelTypes.FirstOrDefault(f => f.Equals(request.ViewModelType)) != null;
				//This is a tab, so dont record this type
				if (!containsView)
				{
					ChildViewModels.Push(instanceRequest.ViewModelInstance);
				}
			}



			await base.Show(request);

			return true;

		}

		public override async Task<bool> Close(IMvxViewModel viewModel)
		{
			ReflectionUtils.UnsubscribeFromAllMessages(viewModel);

			// Matching is by type, not instance, so closing any view model of the top's type pops
			// it.
			if (ChildViewModels.Count > 0 && ChildViewModels.Peek().GetType() == viewModel.GetType())
			{
				ChildViewModels.Pop();
			}

			//Don't close if this was a navigation tab
			if ((viewModel is INavigationBarViewModel navigationViewModel ? navigationViewModel.ParentViewModel?.GetType() : null) == typeof(LandingViewModel))
			{
				return true;
			}

			await base.Close(viewModel);

			return true;
		}

		#endregion
	}
}
