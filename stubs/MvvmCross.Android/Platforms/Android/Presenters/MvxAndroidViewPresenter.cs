// Stand-in for MvvmCross Android (not served here): the presenter. Show looks up the view of the view model (the
// views container filled by the setup's view lookup) and shows it as Android would: an activity is started with an
// intent (the host's activity stack creates it, the view takes its view model from the intent in OnCreate); a
// fragment is added to the fragment manager of its host activity (shown first when it is not running); a dialog
// fragment is shown over the top activity. An activity a navigation starts inside another navigation's Show (e.g. from
// the creation of the other's activity) starts once the outermost Show has returned, as on a phone.
// Close finishes the activity, or removes the fragment, that shows the view model.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using SupportDialogFragment = Android.Support.V4.App.DialogFragment;
using SupportFragment = Android.Support.V4.App.Fragment;
using SupportFragmentActivity = Android.Support.V4.App.FragmentActivity;

namespace MvvmCross.Platforms.Android.Presenters
{
    public interface IMvxAndroidViewPresenter : IMvxViewPresenter
    {
    }

    public class MvxAndroidViewPresenter : IMvxAndroidViewPresenter
    {
        private static readonly ConditionalWeakTable<Intent, IMvxViewModel> ViewModelsByIntent = new ConditionalWeakTable<Intent, IMvxViewModel>();

        public MvxAndroidViewPresenter(IEnumerable<Assembly> androidViewAssemblies)
        {
            AndroidViewAssemblies = androidViewAssemblies;
        }

        protected IEnumerable<Assembly> AndroidViewAssemblies { get; }

        public virtual async Task<bool> Show(MvxViewModelRequest request)
        {
            var viewType = Mvx.IoCProvider.Resolve<IMvxViewsContainer>().GetViewType(request.ViewModelType)
                ?? throw new KeyNotFoundException("No view is known for " + request.ViewModelType);
            var viewModel = Mvx.IoCProvider.Resolve<IMvxViewModelLoader>().LoadViewModel(request, null);
            if (typeof(Activity).IsAssignableFrom(viewType))
            {
                void Start()
                {
                    var context = DeviceHooks.TopActivity ?? Application.Context;
                    var intent = new Intent(context, viewType);
                    ViewModelsByIntent.AddOrUpdate(intent, viewModel);
                    context.StartActivity(intent);
                }
                // A navigation's activity (not a fragment's host) started inside another's Show starts after that Show.
                if (request is MvxViewModelInstanceRequest)
                {
                    MvvmCross.Navigation.MvxNavigationService.WhenShown(Start);
                }
                else
                {
                    Start();
                }
                return true;
            }

            var fragment = (SupportFragment)Activator.CreateInstance(viewType, true);
            ((IMvxView)fragment).ViewModel = viewModel;
            var attribute = viewType.GetCustomAttribute<MvxFragmentPresentationAttribute>(true);
            var hostType = attribute?.ActivityHostViewModelType;
            if (hostType != null && FindHost(hostType) == null)
            {
                await Show(new MvxViewModelRequest(hostType));
            }
            var host = (SupportFragmentActivity)(FindHost(hostType) ?? DeviceHooks.TopActivity);
            if (fragment is SupportDialogFragment dialogFragment)
            {
                dialogFragment.Show(host.SupportFragmentManager, viewType.Name);
            }
            else
            {
                host.SupportFragmentManager.BeginTransaction().Add(attribute?.FragmentContentId ?? 0, fragment, viewType.Name).Commit();
            }
            return true;
        }

        private static Activity FindHost(Type hostViewModelType)
        {
            return DeviceHooks.Activities.LastOrDefault(a => hostViewModelType != null && (a as IMvxView)?.ViewModel?.GetType() == hostViewModelType);
        }

        public virtual Task<bool> Close(IMvxViewModel viewModel)
        {
            foreach (var activity in DeviceHooks.Activities.Reverse())
            {
                if ((activity as IMvxView)?.ViewModel == viewModel)
                {
                    activity.Finish();
                    return Task.FromResult(true);
                }
                var fragment = (activity as SupportFragmentActivity)?.SupportFragmentManager.Fragments
                    .LastOrDefault(f => (f as IMvxView)?.ViewModel == viewModel);
                if (fragment is SupportDialogFragment dialogFragment)
                {
                    dialogFragment.Dismiss();
                    return Task.FromResult(true);
                }
                if (fragment != null)
                {
                    ((SupportFragmentActivity)activity).SupportFragmentManager.BeginTransaction().Remove(fragment).Commit();
                    return Task.FromResult(true);
                }
            }
            return Task.FromResult(false);
        }

        /// <summary>
        /// The view model an activity shows: the one handed with its intent by Show, else (an activity started by the
        /// app's own intent) a new one of the type its ViewModel property names.
        /// </summary>
        internal static IMvxViewModel ViewModelFor(Activity activity)
        {
            if (activity.Intent != null && ViewModelsByIntent.TryGetValue(activity.Intent, out var viewModel))
            {
                ViewModelsByIntent.Remove(activity.Intent);
                return viewModel;
            }
            var viewModelType = activity.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.Name == nameof(IMvxView.ViewModel) && p.PropertyType.IsClass && !p.PropertyType.IsAbstract
                    && typeof(IMvxViewModel).IsAssignableFrom(p.PropertyType))
                .Select(p => p.PropertyType).FirstOrDefault();
            return viewModelType == null ? null
                : Mvx.IoCProvider.Resolve<IMvxViewModelLoader>().LoadViewModel(MvxViewModelRequest.GetDefaultRequest(viewModelType), null);
        }
    }
}
