// Stand-in for MvvmCross binding (not served here): the binding builder that the setup creates, the registry of
// custom target bindings it fills, and the target binding base classes.
using System;
using System.Collections.Generic;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;

namespace MvvmCross.Binding
{
    public class MvxBindingBuilder
    {
        public IMvxTargetBindingFactoryRegistry TargetFactories { get; } = new MvxTargetBindingFactoryRegistry();

        public virtual void DoRegistration()
        {
            Mvx.IoCProvider.RegisterSingleton<IMvxTargetBindingFactoryRegistry>(TargetFactories);
            FillTargetFactories(TargetFactories);
        }

        protected virtual void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
        }
    }
}

namespace MvvmCross.Binding.Bindings.Target
{
    public interface IMvxTargetBinding
    {
        Type TargetType { get; }
    }

    public abstract class MvxConvertingTargetBinding : IMvxTargetBinding
    {
        protected MvxConvertingTargetBinding(object target)
        {
            Target = target;
        }

        protected object Target { get; }

        public abstract Type TargetType { get; }

        protected abstract void SetValueImpl(object target, object value);
    }
}

namespace MvvmCross.Binding.Bindings.Target.Construction
{
    public interface IMvxTargetBindingFactoryRegistry
    {
        void RegisterCustomBindingFactory<TTarget>(string customName, Func<TTarget, IMvxTargetBinding> creator)
            where TTarget : class;
    }

    public class MvxTargetBindingFactoryRegistry : IMvxTargetBindingFactoryRegistry
    {
        private readonly List<(Type TargetType, string Name, Func<object, IMvxTargetBinding> Creator)> _factories =
            new List<(Type, string, Func<object, IMvxTargetBinding>)>();

        public void RegisterCustomBindingFactory<TTarget>(string customName, Func<TTarget, IMvxTargetBinding> creator)
            where TTarget : class
        {
            _factories.Add((typeof(TTarget), customName, target => creator((TTarget)target)));
        }
    }
}
