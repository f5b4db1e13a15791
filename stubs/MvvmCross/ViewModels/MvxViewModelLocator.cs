// Stand-in for MvvmCross core (not served here): builds view models through the IoC container and
// runs their lifecycle: Init methods (by reflection, with bundle values), ReloadState, Start, Prepare,
// Prepare(parameter), then Initialize as an MvxNotifyTask.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using MvvmCross.Navigation.EventArguments;

namespace MvvmCross.ViewModels
{
    public interface IMvxViewModelLocator
    {
        IMvxViewModel Load(Type viewModelType, IMvxBundle parameterValues, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs = null);

        IMvxViewModel<TParameter> Load<TParameter>(Type viewModelType, TParameter param, IMvxBundle parameterValues, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs = null);
    }

    public class MvxDefaultViewModelLocator : IMvxViewModelLocator
    {
        public virtual IMvxViewModel Load(Type viewModelType, IMvxBundle parameterValues, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs = null)
        {
            var viewModel = (IMvxViewModel)Mvx.IoCProvider.IoCConstruct(viewModelType);
            RunViewModelLifecycle(viewModel, parameterValues, savedState, navigationArgs);
            if (navigationArgs?.Cancel != true)
            {
                viewModel.InitializeTask = MvxNotifyTask.Create(() => viewModel.Initialize());
            }
            return viewModel;
        }

        public virtual IMvxViewModel<TParameter> Load<TParameter>(Type viewModelType, TParameter param, IMvxBundle parameterValues, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs = null)
        {
            var viewModel = (IMvxViewModel<TParameter>)Mvx.IoCProvider.IoCConstruct(viewModelType);
            RunViewModelLifecycle(viewModel, parameterValues, savedState, navigationArgs);
            if (navigationArgs?.Cancel != true)
            {
                viewModel.Prepare(param);
                viewModel.InitializeTask = MvxNotifyTask.Create(() => viewModel.Initialize());
            }
            return viewModel;
        }

        protected virtual void RunViewModelLifecycle(IMvxViewModel viewModel, IMvxBundle parameterValues, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs)
        {
            CallCustomInitMethods(viewModel, parameterValues ?? new MvxBundle());
            if (navigationArgs?.Cancel == true)
            {
                return;
            }
            if (savedState != null)
            {
                viewModel.ReloadState(savedState);
            }
            viewModel.Start();
            viewModel.Prepare();
        }

        /// <summary>
        /// Calls every public method named Init: an IMvxBundle parameter gets the bundle, any other
        /// parameter the bundle value of its name (or its default).
        /// </summary>
        protected void CallCustomInitMethods(IMvxViewModel viewModel, IMvxBundle parameterValues)
        {
            var methods = viewModel.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).Where(m => m.Name == "Init");
            foreach (var method in methods)
            {
                var arguments = method.GetParameters().Select(p => ArgumentFromBundle(p, parameterValues)).ToArray();
                try
                {
                    method.Invoke(viewModel, arguments);
                }
                catch (TargetInvocationException e) when (e.InnerException != null)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }

        static object ArgumentFromBundle(ParameterInfo parameter, IMvxBundle bundle)
        {
            var type = parameter.ParameterType;
            if (typeof(IMvxBundle).IsAssignableFrom(type))
            {
                return bundle;
            }
            if (bundle.Data.TryGetValue(parameter.Name, out var text) && text != null)
            {
                var target = Nullable.GetUnderlyingType(type) ?? type;
                return target.IsEnum ? Enum.Parse(target, text, true) : Convert.ChangeType(text, target, CultureInfo.InvariantCulture);
            }
            if (parameter.HasDefaultValue)
            {
                return parameter.DefaultValue;
            }
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }
    }

    public interface IMvxViewModelLoader
    {
        IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs = null);

        IMvxViewModel LoadViewModel<TParameter>(MvxViewModelRequest request, TParameter param, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs = null);
    }

    /// <summary>
    /// Loads through the locator that the application supplies; an instance request gives its instance.
    /// </summary>
    public class MvxViewModelLoader : IMvxViewModelLoader
    {
        readonly IMvxApplication _application;

        public MvxViewModelLoader(IMvxApplication application)
        {
            _application = application;
        }

        public IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs = null)
        {
            if (request is MvxViewModelInstanceRequest instanceRequest)
            {
                return instanceRequest.ViewModelInstance;
            }
            return _application.FindViewModelLocator(request).Load(request.ViewModelType, new MvxBundle(request.ParameterValues), savedState, navigationArgs);
        }

        public IMvxViewModel LoadViewModel<TParameter>(MvxViewModelRequest request, TParameter param, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs = null)
        {
            return _application.FindViewModelLocator(request).Load(request.ViewModelType, param, new MvxBundle(request.ParameterValues), savedState, navigationArgs);
        }
    }
}
