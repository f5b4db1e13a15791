// Stand-in for MvvmCross Android (not served here): the Android setup. It runs the core start-up sequence
// (MvxSetup.Initialize) with the Android parts: the current top activity, the picture chooser, the UI thread for main-thread work, the Android
// presenter, the binding builder with its target factories and the value converters of ValueConverterAssemblies.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Converters;
using MvvmCross.IoC;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Plugin.PictureChooser;
using MvvmCross.Plugin.PictureChooser.Platforms.Android;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Core
{
    public abstract class MvxAndroidSetup<TApplication> : MvvmCross.Core.MvxSetup
        where TApplication : class, IMvxApplication
    {
        /// <summary>
        /// Converters found in ValueConverterAssemblies, by name without the "ValueConverter"/"Converter" ending
        /// (registered as they are: bindings look their WithConversion names up there).
        /// </summary>
        public IDictionary<string, IMvxValueConverter> ValueConverters { get; } = new Dictionary<string, IMvxValueConverter>();

        protected virtual IEnumerable<Assembly> AndroidViewAssemblies => new[] { typeof(global::Android.Views.View).Assembly, typeof(MvxAndroidSetup<>).Assembly };

        protected virtual IEnumerable<Assembly> ValueConverterAssemblies => new[] { GetType().Assembly };

        protected override IMvxApplication CreateApp()
        {
            return Mvx.IoCProvider.IoCConstruct<TApplication>();
        }

        protected override void InitializeFirstChance()
        {
            Mvx.IoCProvider.RegisterSingleton<IMvxAndroidCurrentTopActivity>(new MvxAndroidCurrentTopActivity());
            Mvx.IoCProvider.RegisterSingleton<IMvxPictureChooserTask>(new MvxPictureChooserTask());
            MvvmCross.Base.MvxMainThreadAsyncDispatcher.Instance.UiContext = global::Android.App.Application.SynchronizationContext;
            base.InitializeFirstChance();
        }

        protected override IMvxAndroidViewPresenter CreateViewPresenter()
        {
            return new MvxAndroidViewPresenter(AndroidViewAssemblies);
        }

        protected override void InitializeLastChance()
        {
            var bindingBuilder = CreateBindingBuilder();
            bindingBuilder.DoRegistration();
            FillTargetFactories(bindingBuilder.TargetFactories);
            FillValueConverters();
            base.InitializeLastChance();
        }

        protected virtual MvxBindingBuilder CreateBindingBuilder() => new MvxAndroidBindingBuilder();

        protected virtual void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
        }

        private void FillValueConverters()
        {
            var converterTypes = ValueConverterAssemblies.Distinct().SelectMany(a => a.CreatableTypes())
                .Where(t => typeof(IMvxValueConverter).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null);
            foreach (var type in converterTypes)
            {
                var name = type.Name.EndsWith("ValueConverter") ? type.Name[..^"ValueConverter".Length]
                    : type.Name.EndsWith("Converter") ? type.Name[..^"Converter".Length] : type.Name;
                ValueConverters[name] = (IMvxValueConverter)Activator.CreateInstance(type);
            }
            Mvx.IoCProvider.RegisterSingleton(ValueConverters);
        }
    }

    /// <summary>
    /// The process-wide setup: its type is named by the application class (a new application, as in a new process,
    /// starts with a new setup); it is made and run by the splash screen.
    /// </summary>
    public static class MvxAndroidSetupSingleton
    {
        private static Type _setupType;
        private static MvvmCross.Core.MvxSetup _setup;

        public static void RegisterSetupType(Type setupType)
        {
            _setupType = setupType;
            _setup = null;
        }

        public static MvvmCross.Core.MvxSetup EnsureSingletonAvailable()
        {
            return _setup ??= (MvvmCross.Core.MvxSetup)Activator.CreateInstance(_setupType);
        }
    }
}
