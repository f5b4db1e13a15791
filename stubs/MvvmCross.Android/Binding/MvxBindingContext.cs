// Stand-in for MvvmCross binding (not served here): a binding context holds the data context and keeps the
// bindings that views describe. No layout is rendered here, so applied bindings are only recorded.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxBindingContext
    {
        object DataContext { get; set; }

        IList<MvxBindingDescription> Bindings { get; }
    }

    public interface IMvxBindingContextOwner
    {
        IMvxBindingContext BindingContext { get; set; }
    }

    /// <summary>One applied binding: target.TargetName shows SourcePath of the data context.</summary>
    public class MvxBindingDescription
    {
        public object Target { get; set; }
        public string TargetName { get; set; }
        public string SourcePath { get; set; }
        public string ConverterName { get; set; }
        public object ConverterParameter { get; set; }
    }

    public class MvxBindingContext : IMvxBindingContext
    {
        public MvxBindingContext(object dataContext = null)
        {
            DataContext = dataContext;
        }

        public object DataContext { get; set; }

        public IList<MvxBindingDescription> Bindings { get; } = new List<MvxBindingDescription>();
    }

    public class MvxTaskBasedBindingContext : MvxBindingContext, IDisposable
    {
        public void Dispose()
        {
            Bindings.Clear();
        }
    }

    public static class MvxBindingContextOwnerExtensions
    {
        public static MvxFluentBindingDescriptionSet<TOwningTarget, TSource> CreateBindingSet<TOwningTarget, TSource>(this TOwningTarget self)
            where TOwningTarget : class, IMvxBindingContextOwner
        {
            return new MvxFluentBindingDescriptionSet<TOwningTarget, TSource>(self);
        }

        public static MvxFluentBindingDescription<TTarget> CreateBinding<TTarget>(this TTarget self)
            where TTarget : class, IMvxBindingContextOwner
        {
            return new MvxFluentBindingDescription<TTarget>(self, self);
        }

        internal static string PathOf(LambdaExpression expression)
        {
            var body = expression.Body is UnaryExpression unary ? unary.Operand : expression.Body;
            var parts = new List<string>();
            while (body is MemberExpression member)
            {
                parts.Insert(0, member.Member.Name);
                body = member.Expression;
            }
            return string.Join(".", parts);
        }
    }

    public class MvxFluentBindingDescriptionSet<TOwningTarget, TSource>
        where TOwningTarget : class, IMvxBindingContextOwner
    {
        private readonly TOwningTarget _owner;
        private readonly List<MvxBaseFluentBindingDescription> _descriptions = new List<MvxBaseFluentBindingDescription>();

        public MvxFluentBindingDescriptionSet(TOwningTarget owner)
        {
            _owner = owner;
        }

        public MvxFluentBindingDescription<TChildTarget, TSource> Bind<TChildTarget>(TChildTarget childTarget)
            where TChildTarget : class
        {
            var description = new MvxFluentBindingDescription<TChildTarget, TSource>(_owner, childTarget);
            _descriptions.Add(description);
            return description;
        }

        public void Apply()
        {
            foreach (var description in _descriptions)
            {
                description.Apply();
            }
            _descriptions.Clear();
        }
    }

    public abstract class MvxBaseFluentBindingDescription
    {
        private readonly IMvxBindingContextOwner _owner;

        protected MvxBaseFluentBindingDescription(IMvxBindingContextOwner owner, object target)
        {
            _owner = owner;
            Description.Target = target;
        }

        protected MvxBindingDescription Description { get; } = new MvxBindingDescription();

        public void Apply()
        {
            _owner.BindingContext?.Bindings.Add(Description);
        }
    }

    public class MvxFluentBindingDescription<TTarget> : MvxBaseFluentBindingDescription
        where TTarget : class
    {
        public MvxFluentBindingDescription(IMvxBindingContextOwner owner, TTarget target) : base(owner, target)
        {
        }

        public MvxFluentBindingDescription<TTarget> For(Expression<Func<TTarget, object>> targetPropertyPath)
        {
            Description.TargetName = MvxBindingContextOwnerExtensions.PathOf(targetPropertyPath);
            return this;
        }

        public MvxFluentBindingDescription<TTarget> To<TSource>(Expression<Func<TSource, object>> sourcePropertyPath)
        {
            Description.SourcePath = MvxBindingContextOwnerExtensions.PathOf(sourcePropertyPath);
            return this;
        }
    }

    public class MvxFluentBindingDescription<TTarget, TSource> : MvxBaseFluentBindingDescription
        where TTarget : class
    {
        public MvxFluentBindingDescription(IMvxBindingContextOwner owner, TTarget target) : base(owner, target)
        {
        }

        public MvxFluentBindingDescription<TTarget, TSource> For(Expression<Func<TTarget, object>> targetPropertyPath)
        {
            Description.TargetName = MvxBindingContextOwnerExtensions.PathOf(targetPropertyPath);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> To(Expression<Func<TSource, object>> sourcePropertyPath)
        {
            Description.SourcePath = MvxBindingContextOwnerExtensions.PathOf(sourcePropertyPath);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> WithConversion(string converterName, object converterParameter = null)
        {
            Description.ConverterName = converterName;
            Description.ConverterParameter = converterParameter;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> OneWay()
        {
            return this;
        }
    }
}
