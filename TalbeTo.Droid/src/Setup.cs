/*
 * Configures MvvmCross for the Android app. It extends the framework's default lists of assemblies
 * scanned for views and value converters with support-library widgets and the chat module's
 * assemblies. It registers platform services and a custom view presenter in the IoC container and
 * initializes the shared ChatContext singleton with platform settings. It also adds a "VideoUri"
 * binding so a string property can drive a VideoView.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Provider;
using Android.Widget;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using MvvmCross;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;
using MvvmCross.Platforms.Android.Presenters;
using TalbeTo.Core;
using CyveVia.Core;
using CyveVia.Core.Constants;
using MvvmCross.Converters;
using MvvmCross.Platforms.Android.Binding.Target;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using CyveVia.Droid;
using CyveVia.Droid.Services;
using LanlaRia.Core.Services.Interfaces;
using CyveVia.Core.Utils;
using ralveza.Android;
using TalbeTo.Droid.ViewPresenter;

namespace TalbeTo.Droid
{
    public class Setup : MvxAppCompatSetup<App>
    {
        /// <summary>
        /// Each read builds a new list through PopulateAndroidViewAssemblies, so callers such as
        /// CreateViewPresenter get their own copy with the same contents.
        /// </summary>
        protected override IEnumerable<Assembly> AndroidViewAssemblies
        {
            get
            {
                return PopulateAndroidViewAssemblies();
            }
        }

        /// <summary>
        /// Copies the base framework's assemblies, then appends those holding widgets used in
        /// layouts so the inflater can resolve them by type name; List does not remove duplicates,
        /// so two types from one assembly add it twice.
        /// </summary>
        List<Assembly> PopulateAndroidViewAssemblies()
        {
            
            var viewAssemblies = new List<Assembly>(base.AndroidViewAssemblies);
            viewAssemblies.Add(typeof(NavigationView).Assembly);
            viewAssemblies.Add(typeof(CoordinatorLayout).Assembly);
            viewAssemblies.Add(typeof(FloatingActionButton).Assembly);
            viewAssemblies.Add(typeof(Android.Widget.Toolbar).Assembly);
            viewAssemblies.Add(typeof(DrawerLayout).Assembly);
            viewAssemblies.Add(typeof(LinearLayout).Assembly);
            viewAssemblies.Add(typeof(Android.Support.V4.View.ViewPager).Assembly);
            viewAssemblies.Add(typeof(MvvmCross.Droid.Support.V7.RecyclerView.MvxRecyclerView).Assembly);
            viewAssemblies.Add(typeof(MvxSwipeRefreshLayout).Assembly);

            // The assembly supplied by ChatContext goes last, letting types from the chat module
            // be resolved in layouts as well.
            viewAssemblies.Add(ChatContext.Instance.GetViewModelAssembly());
           
            


            return viewAssemblies;
        }


        protected override IEnumerable<Assembly> ValueConverterAssemblies
        {
            get
            {
                return PopulateValueConverterAssemblies();
            }
        }

        /// <summary>
        /// Follows the same copy-then-append pattern as the view list, adding ChatContext's
        /// converter assembly so converters named in its bindings can be found.
        /// </summary>
        List<Assembly> PopulateValueConverterAssemblies()
        {

            var viewConvertersAssemblies = new List<Assembly>(base.ValueConverterAssemblies);

            viewConvertersAssemblies.Add(ChatContext.Instance.GetValueConverterAssembly());
            return viewConvertersAssemblies;
        }

        protected override void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            // The AppCompat helper registers its target bindings before the base registrations are
            // added.
            MvxAppCompatSetupHelper.FillTargetFactories(registry);
            base.FillTargetFactories(registry);
        }

        protected override IMvxAndroidViewPresenter CreateViewPresenter()
        {
            // The presenter receives the same extended assembly list used for view lookup.
            var viewPresenter = new AndroidViewPresenter(AndroidViewAssemblies);
            // Registering this exact instance as IHKViewPresenter lets other code resolve the
            // presenter MvvmCross uses rather than a separate one.
            Mvx.IoCProvider.RegisterSingleton<IHKViewPresenter>(viewPresenter);
            return viewPresenter;
        }

        protected override void InitializeFirstChance()
        {
            base.InitializeFirstChance();
            // These registrations use factories, so each service is created only when it is first
            // resolved.
            Mvx.IoCProvider.RegisterSingleton<IDialogService>(() => new DialogService());
            Mvx.IoCProvider.RegisterSingleton<IPlatformSpecificDataService>(() => new PlatformSpecificDataService());
            

            SharedAppSettings.Platform = ViewConstants.Android;
            var channelID = "YOUR_CHAT_CHANNEL_ID";
            var clientName = "HK_Pro_Droid";
            // The TALBETO_API_URL environment variable overrides the default root; either way
            // "/v1" is appended, so a value of "X/api" becomes "X/api/v1".
            var baseApiURL = (System.Environment.GetEnvironmentVariable("TALBETO_API_URL") ?? "https://api.service.example/api") + "/v1";
            var appVersion = "1.0";
            var isOldCustomer = true;
            var workspace = "";
          
            // Passes all of the values above, including the empty workspace, into the shared chat
            // context.
            ChatContext.Instance.Initialize(workspace, channelID, baseApiURL, clientName, appVersion, isOldCustomer);
        }
        protected override void InitializeViewLookup()
        {
            base.InitializeViewLookup();

            // Runs after the base lookup is built so the chat module can add its views to the same
            // container, with ChatView given as its view type.
            ChatContext.Instance.InitializeViewLookup(Mvx.IoCProvider.Resolve<IMvxViewsContainer>(), typeof(Views.ChatView));
        }



        /// <summary>
        /// Swaps in the builder below so the "VideoUri" binding is registered along with the
        /// defaults.
        /// </summary>
        protected override MvxBindingBuilder CreateBindingBuilder() => new MyAndroidBindingBuilder();

        public class MyAndroidBindingBuilder : MvvmCross.Platforms.Android.Binding.MvxAndroidBindingBuilder
        {
            protected override void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
            {
                base.FillTargetFactories(registry);
                // Binding expressions refer to this name, and the factory applies only to
                // VideoView targets.
                registry.RegisterCustomBindingFactory(
                    "VideoUri",

                    (VideoView videoView) => new MvxVideoViewUriTargetBinding(videoView));
            }
        }
       

        /// <summary>
        /// Binds a string to a VideoView by parsing it as an Android URI and setting it as the
        /// video source.
        /// </summary>
        public class MvxVideoViewUriTargetBinding : MvxAndroidTargetBinding
        {
            public MvxVideoViewUriTargetBinding(object target)
                : base(target)
            {
            }

            public override Type TargetType => typeof(string);

            protected override void SetValueImpl(object target, object value)
            {
                var videoView = (VideoView)target;

                // The bound value is cast to string, so a non-string value makes the cast throw.
                videoView.SetVideoURI(Android.Net.Uri.Parse((string)value));
            }
        }
    }

}
