// Stand-in for MvvmCross Android binding (not served here): the Android binding context inflates layouts (the host's
// inflater gives an empty container whose views are made as they are looked up; a layout the app ships as XML adds
// the views it declares with an id, with their MvxBind bindings); the Android binding builder and target binding base.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Bindings.Target;

namespace MvvmCross.Platforms.Android.Binding.BindingContext
{
    public interface IMvxAndroidBindingContext : IMvxBindingContext
    {
        View BindingInflate(int resourceId, ViewGroup viewGroup);
    }

    public class MvxAndroidBindingContext : MvxBindingContext, IMvxAndroidBindingContext
    {
        public MvxAndroidBindingContext(Context context, object dataContext = null) : base(dataContext)
        {
            Context = context;
        }

        /// <summary>The activity (for a fragment: its activity once attached) that layouts are inflated in.</summary>
        public Context Context { get; set; }

        public View BindingInflate(int resourceId, ViewGroup viewGroup)
        {
            var view = LayoutInflater.From(Context).Inflate(resourceId, viewGroup);
            if (view is ViewGroup root && Layouts.Value.TryGetValue(resourceId, out var layout))
            {
                AddDeclaredViews(root, layout.Xml, layout.Ids);
            }
            return view;
        }

        private static readonly XNamespace AndroidXml = "http://schemas.android.com/apk/res/android";
        private static readonly XNamespace LocalXml = "http://schemas.android.com/apk/res-auto";

        /// <summary>The app's layout XML by layout id: embedded as "layout/name.axml" beside its Resource class.</summary>
        private static readonly Lazy<Dictionary<int, (XElement Xml, Type Ids)>> Layouts = new Lazy<Dictionary<int, (XElement, Type)>>(() =>
        {
            var layouts = new Dictionary<int, (XElement, Type)>();
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
            {
                var names = assembly.GetManifestResourceNames().Where(n => n.StartsWith("layout/")).ToList();
                var resources = names.Count == 0 ? new Type[0] : assembly.GetTypes().Where(t => t.Name == "Resource" && t.GetNestedType("Layout") != null).ToArray();
                foreach (var name in names)
                {
                    var field = resources.Select(r => r.GetNestedType("Layout").GetField(Path.GetFileNameWithoutExtension(name))).FirstOrDefault(f => f != null);
                    if (field != null)
                    {
                        layouts[(int)field.GetValue(null)] = (XElement.Load(assembly.GetManifestResourceStream(name)), field.DeclaringType.DeclaringType.GetNestedType("Id"));
                    }
                }
            }
            return layouts;
        });

        /// <summary>Each view of the layout with an id, of its element's type (a view class of Android or MvvmCross), and its MvxBind ("Target Path; ...").</summary>
        private void AddDeclaredViews(ViewGroup root, XElement layout, Type ids)
        {
            var viewTypes = typeof(View).Assembly.GetTypes().Concat(GetType().Assembly.GetTypes()).Where(t => typeof(View).IsAssignableFrom(t));
            foreach (var element in layout.Descendants())
            {
                var id = ((string)element.Attribute(AndroidXml + "id"))?.Split('/').Last();
                var type = viewTypes.FirstOrDefault(t => t.Name == element.Name.LocalName || t.FullName == element.Name.LocalName);
                if (id == null || type == null)
                {
                    continue;
                }
                var view = (View)Activator.CreateInstance(type, Context, (IAttributeSet)null);
                view.Id = (int)ids.GetField(id).GetValue(null);
                root.AddView(view);
                foreach (var binding in ((string)element.Attribute(LocalXml + "MvxBind") ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries))
                {
                    var parts = binding.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
                    Apply(new MvxBindingDescription { Target = view, TargetName = parts[0], SourcePath = parts[1].Trim() });
                }
            }
        }
    }

    public static class MvxAndroidBindingContextHelpers
    {
        public static View BindingInflate(this IMvxBindingContextOwner owner, int resourceId, ViewGroup viewGroup)
        {
            return ((IMvxAndroidBindingContext)owner.BindingContext).BindingInflate(resourceId, viewGroup);
        }
    }
}

namespace MvvmCross.Platforms.Android.Binding
{
    public class MvxAndroidBindingBuilder : MvxBindingBuilder
    {
    }
}

namespace MvvmCross.Platforms.Android.Binding.Target
{
    public abstract class MvxAndroidTargetBinding : MvxConvertingTargetBinding
    {
        protected MvxAndroidTargetBinding(object target) : base(target)
        {
        }
    }
}
