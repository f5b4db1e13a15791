/*
 * Makes LandingViewModel a single shared instance built through the IoC container; every other
 * view model type is loaded the default way. The shared instance is rebuilt each time a locator is
 * constructed or ResetViewModels is called.
 */
using MvvmCross;
using MvvmCross.Navigation.EventArguments;
using MvvmCross.ViewModels;

namespace TalbeTo.Core.ViewModels.Base
{
    public class ViewModelLocator : MvxDefaultViewModelLocator
    {
        
        public ViewModelLocator()
        {
            ResetViewModels();
        }

        public static LandingViewModel LandingViewModel { get; private set; } = null;

        public static void ResetViewModels()
        {
            // Replacing the instance discards its tab state, and the next Load for
            // LandingViewModel returns the new one.
            LandingViewModel = Mvx.IoCProvider.IoCConstruct<LandingViewModel>();
        }

        public override IMvxViewModel Load(
            System.Type viewModelType,
            IMvxBundle parameterValues,
            IMvxBundle savedState,
            IMvxNavigateEventArgs navigationArgs)
        {
            if (viewModelType == typeof(LandingViewModel))
            {
                // State is reloaded only when the bundle carries a non-empty "data" entry, which
                // routes deep-link tab selection into the existing instance.
                if(parameterValues?.Data != null)
                {
                    parameterValues.Data.TryGetValue("data", out var json);
                    if(!string.IsNullOrEmpty(json))
                    {
                        LandingViewModel.ReloadState(parameterValues);
                    }
                }
                // The shared instance is returned even with no bundle, so savedState is never used
                // for this type.
                return LandingViewModel;
            }

            return base.Load(viewModelType, parameterValues, savedState, navigationArgs);
        }
    }
}
