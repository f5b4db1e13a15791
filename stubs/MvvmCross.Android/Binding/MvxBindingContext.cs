// Stand-in for MvvmCross binding (not served here): a binding context holds the data context and keeps the
// bindings that views describe. No layout is rendered here: a binding only pushes its source value (through its
// named converter) into a settable C# property of its target, when applied, when the data context changes and when
// the source path raises PropertyChanged; a binding that cannot be evaluated that way is only recorded. A spinner's
// SelectedItem goes both ways: its new selection (ItemSelected) is set on the source.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;
using MvvmCross.Converters;

namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxBindingContext
    {
        object DataContext { get; set; }

        IList<MvxBindingDescription> Bindings { get; }

        void Apply(MvxBindingDescription description);

        void ClearAllBindings();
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
        private readonly List<MvxOneWayBinding> _oneWayBindings = new List<MvxOneWayBinding>();
        private object _dataContext;

        public MvxBindingContext(object dataContext = null)
        {
            DataContext = dataContext;
        }

        public object DataContext
        {
            get { return _dataContext; }
            set
            {
                if (ReferenceEquals(_dataContext, value))
                {
                    return;
                }
                _dataContext = value;
                foreach (var binding in _oneWayBindings.ToArray())
                {
                    binding.Update(value);
                }
            }
        }

        public IList<MvxBindingDescription> Bindings { get; } = new List<MvxBindingDescription>();

        public void Apply(MvxBindingDescription description)
        {
            Bindings.Add(description);
            var binding = new MvxOneWayBinding(description);
            _oneWayBindings.Add(binding);
            if (description.Target is MvvmCross.Platforms.Android.Binding.Views.MvxSpinner spinner && description.TargetName == "SelectedItem")
            {
                spinner.ItemSelected += (s, e) => binding.SetSource(DataContext, spinner.SelectedItem);
            }
            binding.Update(DataContext);
        }

        public void ClearAllBindings()
        {
            _oneWayBindings.ForEach(b => b.Clear());
            _oneWayBindings.Clear();
            Bindings.Clear();
        }
    }

    /// <summary>Sets Target.TargetName from SourcePath of the data context, again on each change along the path.</summary>
    internal class MvxOneWayBinding
    {
        private readonly MvxBindingDescription _description;
        private readonly List<(INotifyPropertyChanged Source, PropertyChangedEventHandler Handler)> _listened =
            new List<(INotifyPropertyChanged, PropertyChangedEventHandler)>();
        private bool _setting;

        public MvxOneWayBinding(MvxBindingDescription description)
        {
            _description = description;
        }

        public void Clear()
        {
            lock (_listened)
            {
                _listened.ForEach(l => l.Source.PropertyChanged -= l.Handler);
                _listened.Clear();
            }
        }

        /// <summary>One update at a time: the app raises PropertyChanged from several threads.</summary>
        public void Update(object dataContext)
        {
            lock (_listened)
            {
                UpdateNow(dataContext);
            }
        }

        private void UpdateNow(object dataContext)
        {
            if (_setting)
            {
                return;
            }
            Clear();
            var target = _description.Target == null || _description.TargetName == null ? null
                : FindProperty(_description.Target.GetType(), _description.TargetName);
            if (dataContext == null || target?.SetMethod?.IsPublic != true || _description.SourcePath == null)
            {
                return;
            }
            try
            {
                var value = dataContext;
                foreach (var name in _description.SourcePath.Split('.', StringSplitOptions.RemoveEmptyEntries))
                {
                    if (value is INotifyPropertyChanged source)
                    {
                        PropertyChangedEventHandler handler = (s, e) =>
                        {
                            if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == name)
                            {
                                Update(dataContext);
                            }
                        };
                        source.PropertyChanged += handler;
                        _listened.Add((source, handler));
                    }
                    var property = value == null ? null : FindProperty(value.GetType(), name);
                    if (value != null && property?.GetMethod?.IsPublic != true)
                    {
                        return;
                    }
                    value = property?.GetValue(value);
                }
                IMvxValueConverter converter = null;
                if (_description.ConverterName != null && ValueConverters()?.TryGetValue(_description.ConverterName, out converter) != true)
                {
                    return;
                }
                _setting = true;
                if (converter != null)
                {
                    value = converter.Convert(value, target.PropertyType, _description.ConverterParameter, CultureInfo.CurrentUICulture);
                }
                target.SetValue(_description.Target, MakeSafe(value, target.PropertyType));
            }
            catch (Exception e)
            {
                Console.WriteLine($"(MvvmCross) binding {_description.TargetName} <- {_description.SourcePath} failed: {(e.InnerException ?? e).Message}");
            }
            finally
            {
                _setting = false;
            }
        }

        /// <summary>The target's own change, set on the source path's last property (not while the binding sets the target).</summary>
        public void SetSource(object dataContext, object value)
        {
            lock (_listened)
            {
                if (_setting || _listened.Count == 0)
                {
                    return;
                }
                var names = _description.SourcePath.Split('.', StringSplitOptions.RemoveEmptyEntries);
                var owner = dataContext;
                for (var i = 0; i < names.Length - 1 && owner != null; i++)
                {
                    owner = FindProperty(owner.GetType(), names[i])?.GetValue(owner);
                }
                var property = owner == null ? null : FindProperty(owner.GetType(), names[^1]);
                if (property?.SetMethod?.IsPublic == true && (value == null || property.PropertyType.IsInstanceOfType(value)))
                {
                    property.SetValue(owner, value);
                }
            }
        }

        /// <summary>The converters of the setup's ValueConverterAssemblies, by name.</summary>
        private static IDictionary<string, IMvxValueConverter> ValueConverters()
        {
            return Mvx.IoCProvider != null && Mvx.IoCProvider.TryResolve(out IDictionary<string, IMvxValueConverter> converters) ? converters : null;
        }

        /// <summary>The most derived public property of that name (a "new" property hides the base one).</summary>
        private static PropertyInfo FindProperty(Type type, string name)
        {
            for (; type != null; type = type.BaseType)
            {
                var property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (property != null && property.GetIndexParameters().Length == 0)
                {
                    return property;
                }
            }
            return null;
        }

        private static object MakeSafe(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
            {
                return value ?? (type.IsValueType ? Activator.CreateInstance(type) : null);
            }
            if (type == typeof(string))
            {
                return value.ToString();
            }
            if (type == typeof(bool))
            {
                return true;
            }
            return Convert.ChangeType(value, Nullable.GetUnderlyingType(type) ?? type, CultureInfo.CurrentCulture);
        }
    }

    public class MvxTaskBasedBindingContext : MvxBindingContext, IDisposable
    {
        public void Dispose()
        {
            ClearAllBindings();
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
            _owner.BindingContext?.Apply(Description);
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
