// Stand-in for MvvmCross Android binding (not served here): the Android binding context inflates layouts (the host's
// inflater gives an empty container whose views are made as they are looked up); the Android binding builder and
// target binding base.
using Android.Content;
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
            return LayoutInflater.From(Context).Inflate(resourceId, viewGroup);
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
