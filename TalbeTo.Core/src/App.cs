/*
 * Configures the app at startup. It sets the API configuration values, registers service
 * interfaces from this assembly and from the LanlaRia.Core assembly as lazy singletons, and maps
 * deep-link tags to view models. It also registers the messenger and the custom AppStart, and sets
 * up image loading with a signed-cookie HTTP handler. The ViewModelLocator override supplies the
 * locator and publishes it in the container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using FFImageLoading;
using FFImageLoading.Config;
using LanlaRia.Core.Services;
using LanlaRia.Core.Services.Interfaces;
using LanlaRia.Core.Utils;
using sollalix;
using TalbeTo.Core.ViewModels.Base;
using CyveVia.Core.Utils;
using CyveVia.Core.ViewModels.Base;
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using ApiConfigurationConstants = LanlaRia.Core.Constants.ConfigurationConstants;

namespace TalbeTo.Core
{
    public class App : MvxApplication
    {
        public override void Initialize()
        {
            // The environment variable wins when it is set, and the built-in default is used only
            // when it is unset.
            ApiConfigurationConstants.ApiServerUrl = Environment.GetEnvironmentVariable("TALBETO_API_URL") ?? "https://api.elsaria.example/api";
            ApiConfigurationConstants.AppVersion = "1.0";
            ApiConfigurationConstants.BuildMode = "RELEASE";
            ApiConfigurationConstants.StubServerApi = false;

            Mvx.IoCProvider.RegisterSingleton<IStaticDataService>(new StaticDataService());

            CreatableTypes()
                .EndingWith("Service")
                .InNamespace("TalbeTo.Core.Services")
                .AsInterfaces()
                .RegisterAsLazySingleton();

            // Assembly.Load throws if the named assembly cannot be found, which aborts
            // initialization.
            Assembly apiAssembly = Assembly.Load("LanlaRia.Core");
            string nameSpace = "LanlaRia.Core.Services";
            List<Type> serviceTypes = apiAssembly.GetTypes()
                .Where(type => type.Namespace == nameSpace && type.Name.Contains("Service"))
                .ToList();

            // Each pass scans the whole assembly with the same filters rather than just
            // serviceType. If no type matches, nothing from LanlaRia.Core is registered here.
            foreach (Type serviceType in serviceTypes)
            {
                serviceType.Assembly.CreatableTypes()
                    .EndingWith("Service")
                    .InNamespace("LanlaRia.Core.Services")
                    .AsInterfaces()
                    .RegisterAsLazySingleton();
            }

            // Runs before AppStart is registered, so any mock setup is in place before first
            // navigation.
            AppStart.MockInit();
            RegisterDeepLinkableViewModels();

            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IMvxMessenger, MvxMessengerHub>();

            RegisterCustomAppStart<AppStart>();

            Constants.ConfigurationConstants.LogInfo();
            SharedAppSettings.IsProApp = true;

            ImageService.Instance.Initialize(new Configuration
            {
                HttpClient = new HttpClient(new SignedCookieHttpImageClientHandler())
            });
        }

        protected override IMvxViewModelLocator CreateDefaultViewModelLocator()
        {
            var locator = new ViewModelLocator();
            // Registering the locator lets other code resolve the same instance that MvvmCross
            // uses.
            Mvx.RegisterSingleton<IMvxViewModelLocator>(locator);
            return locator;
        }

        /// <summary>
        /// For every creatable MvxViewModel subclass, each public static DeepLink field supplies a
        /// tag that is mapped to that view model type. A null field value would throw when Tag is
        /// read.
        /// </summary>
        void RegisterDeepLinkableViewModels()
        {
            IEnumerable<Type> viewModelTypes = CreatableTypes().Inherits(typeof(MvxViewModel));

            foreach (Type viewModelType in viewModelTypes)
            {
                foreach (FieldInfo field in viewModelType.GetFields())
                {
                    if (field.IsStatic && field.FieldType.Equals(typeof(DeepLink)))
                    {
                        string tag = ((DeepLink)field.GetValue(null)).Tag;
                        BaseViewModelCommon.CreateTagToViewModelMapping(tag, viewModelType);
                    }
                }
            }
        }
    }
}
