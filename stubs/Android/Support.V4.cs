// Stand-in for the Android support library v4 (not served here): Android.Support.V4.*. Fragments added by a
// transaction go through their lifecycle at once, up to the state of their activity.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    public class FragmentActivity : Activity
    {
        private FragmentManager _supportFragmentManager;

        public FragmentActivity()
        {
        }

        public FragmentActivity(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public FragmentManager SupportFragmentManager => _supportFragmentManager ??= new FragmentManager(this, null);

        /// <summary>Transactions committed before the first OnStart: Android runs them in FragmentActivity.onStart.</summary>
        internal List<Action> PendingTransactions { get; private set; } = new List<Action>();

        protected internal override void OnStart()
        {
            base.OnStart();
            var pending = PendingTransactions;
            PendingTransactions = null;
            pending?.ForEach(transaction => transaction());
        }

        protected internal override void OnResume()
        {
            base.OnResume();
            foreach (var fragment in SupportFragmentManager.Fragments.ToList())
            {
                fragment.Resume();
            }
        }

        protected internal override void OnPause()
        {
            foreach (var fragment in SupportFragmentManager.Fragments.ToList())
            {
                fragment.Pause();
            }
            base.OnPause();
        }
    }

    public class Fragment : Java.Lang.Object
    {
        private FragmentManager _childFragmentManager;

        public Fragment()
        {
        }

        public Fragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public FragmentActivity Activity { get; private set; }
        public Context Context => Activity;
        public FragmentManager FragmentManager { get; private set; }
        public FragmentManager ChildFragmentManager => _childFragmentManager ??= new FragmentManager(Activity, this);
        public Bundle Arguments { get; set; }
        public bool RetainInstance { get; set; }
        public bool UserVisibleHint { get; set; } = true;
        public string Tag { get; private set; }
        public int Id { get; private set; }
        public bool IsAdded { get; private set; }
        public bool IsResumed { get; private set; }
        public bool IsVisible => IsAdded && View != null;
        public View View { get; private set; }
        public Android.Content.Res.Resources Resources => Context?.Resources;

        public virtual void OnAttach(Context context)
        {
        }

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

        public virtual void OnActivityCreated(Bundle savedInstanceState)
        {
        }

        public virtual void OnStart()
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnPause()
        {
        }

        public virtual void OnStop()
        {
        }

        public virtual void OnDestroy()
        {
        }

        public virtual void OnActivityResult(int requestCode, Android.App.Result resultCode, Intent data)
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }

        /// <summary>The device grants every permission at once.</summary>
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            OnRequestPermissionsResult(requestCode, permissions, permissions.Select(p => Permission.Granted).ToArray());
        }

        public void StartActivity(Intent intent) => Activity?.StartActivity(intent);

        public void StartActivityForResult(Intent intent, int requestCode) => Activity?.StartActivityForResult(intent, requestCode);

        internal virtual void Attach(FragmentManager manager, int containerViewId, string tag)
        {
            FragmentManager = manager;
            Activity = manager.Activity;
            Id = containerViewId;
            Tag = tag;
            IsAdded = true;
            OnAttach(Activity);
            OnCreate(null);
            var container = containerViewId == 0 ? null : manager.FindContainer(containerViewId);
            View = OnCreateView(new LayoutInflater(Activity), container, null);
            if (View != null)
            {
                container?.AddView(View);
            }
            OnActivityCreated(null);
            OnStart();
            if (Activity == null || Activity.Resumed)
            {
                Resume();
            }
        }

        internal void Resume()
        {
            if (IsAdded && !IsResumed)
            {
                IsResumed = true;
                OnResume();
                foreach (var child in _childFragmentManager?.Fragments.ToList() ?? new List<Fragment>())
                {
                    child.Resume();
                }
            }
        }

        internal void Pause()
        {
            if (IsResumed)
            {
                foreach (var child in _childFragmentManager?.Fragments.ToList() ?? new List<Fragment>())
                {
                    child.Pause();
                }
                IsResumed = false;
                OnPause();
            }
        }

        internal virtual void Detach()
        {
            if (!IsAdded)
            {
                return;
            }
            Pause();
            OnStop();
            View?.Parent?.RemoveView(View);
            if (!RetainInstance)
            {
                OnDestroy();
            }
            IsAdded = false;
            View = null;
        }
    }

    public class DialogFragment : Fragment
    {
        public DialogFragment()
        {
        }

        public DialogFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Dialog Dialog { get; private set; }
        public bool Cancelable { get; set; } = true;

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);

        public virtual void Show(FragmentManager manager, string tag)
        {
            manager.BeginTransaction().Add(this, tag).Commit();
        }

        public virtual void Dismiss()
        {
            FragmentManager?.BeginTransaction().Remove(this).Commit();
        }

        internal override void Attach(FragmentManager manager, int containerViewId, string tag)
        {
            base.Attach(manager, containerViewId, tag);
            Dialog = OnCreateDialog(null);
            if (Dialog == null)
            {
                return;
            }
            if (View != null)
            {
                Dialog.SetContentView(View);
            }
            Dialog.SetCancelable(Cancelable);
            Dialog.DismissEvent += (sender, e) => Dismiss();
            Dialog.Show();
        }

        internal override void Detach()
        {
            var dialog = Dialog;
            Dialog = null;
            dialog?.Dismiss();
            base.Detach();
        }
    }

    public class FragmentManager : Java.Lang.Object
    {
        internal FragmentManager(FragmentActivity activity, Fragment parent)
        {
            Activity = activity;
            Parent = parent;
        }

        internal FragmentActivity Activity { get; }
        internal Fragment Parent { get; }

        public IList<Fragment> Fragments { get; } = new List<Fragment>();

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        public Fragment FindFragmentById(int id) => Fragments.LastOrDefault(f => f.Id == id && id != 0);

        internal ViewGroup FindContainer(int id)
        {
            var root = Parent != null ? Parent.View : Activity?.Content;
            return root?.Find(id) as ViewGroup ?? root?.FindViewById<FrameLayout>(id);
        }
    }

    /// <summary>Commit adds, replaces and removes at once (once the activity has started, as the main thread is then free).</summary>
    public class FragmentTransaction : Java.Lang.Object
    {
        private readonly FragmentManager _manager;
        private readonly List<Action> _operations = new List<Action>();

        internal FragmentTransaction(FragmentManager manager)
        {
            _manager = manager;
        }

        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Add(containerViewId, fragment, null);

        public FragmentTransaction Add(Fragment fragment, string tag) => Add(0, fragment, tag);

        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag)
        {
            _operations.Add(() =>
            {
                _manager.Fragments.Add(fragment);
                fragment.Attach(_manager, containerViewId, tag);
            });
            return this;
        }

        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Replace(containerViewId, fragment, null);

        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
        {
            _operations.Add(() =>
            {
                foreach (var old in _manager.Fragments.Where(f => f.Id == containerViewId && f != fragment).ToList())
                {
                    _manager.Fragments.Remove(old);
                    old.Detach();
                }
            });
            return Add(containerViewId, fragment, tag);
        }

        public FragmentTransaction Remove(Fragment fragment)
        {
            _operations.Add(() =>
            {
                if (_manager.Fragments.Remove(fragment))
                {
                    fragment.Detach();
                }
            });
            return this;
        }

        public FragmentTransaction AddToBackStack(string name) => this;

        public int Commit()
        {
            var operations = _operations.ToList();
            _operations.Clear();
            if (_manager.Activity?.PendingTransactions != null)
            {
                _manager.Activity.PendingTransactions.Add(() => operations.ForEach(operation => operation()));
                return 0;
            }
            operations.ForEach(operation => operation());
            return 0;
        }

    }

    public abstract class FragmentPagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        protected FragmentPagerAdapter(FragmentManager fm)
        {
            FragmentManager = fm;
        }

        protected FragmentPagerAdapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected FragmentManager FragmentManager { get; }

        public abstract Fragment GetItem(int position);

        private Fragment _primary;

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            var fragment = GetItem(position);
            fragment.UserVisibleHint = false;
            FragmentManager?.BeginTransaction().Add(container.Id, fragment).Commit();
            return fragment;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            FragmentManager?.BeginTransaction().Remove((Fragment)@object).Commit();
        }

        /// <summary>The page in front is the one the user sees (UserVisibleHint); the others are not.</summary>
        public override void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            if (_primary != null)
            {
                _primary.UserVisibleHint = false;
            }
            _primary = (Fragment)@object;
            _primary.UserVisibleHint = true;
        }
    }

    public static class NotificationCompat
    {
        public class Builder : Java.Lang.Object
        {
            private readonly Notification _notification = new Notification();

            public Builder(Context context)
            {
            }

            public Builder(Context context, string channelId)
            {
            }

            public Builder SetContentTitle(string title) { _notification.ContentTitle = title; return this; }
            public Builder SetContentText(string text) { _notification.ContentText = text; return this; }
            public Builder SetSmallIcon(int icon) => this;
            public Builder SetNumber(int number) { _notification.Number = number; return this; }
            public Builder SetDefaults(int defaults) => this;
            public Builder SetContentIntent(PendingIntent intent) { _notification.ContentIntent = intent; return this; }
            public Builder SetAutoCancel(bool autoCancel) => this;

            public Notification Build() => _notification;
        }
    }
}

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
        /// <summary>Colours are not read from resources here: black.</summary>
        public static int GetColor(Context context, int id) => Android.Graphics.Color.Black.ToArgb();

        /// <summary>Drawables are not read from resources either: a transparent colour, as View.SetBackgroundResource gives.</summary>
        public static Android.Graphics.Drawables.Drawable GetDrawable(Context context, int id) => new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent);

    }
}

namespace Android.Support.V4.View
{
    using View = Android.Views.View;

    public static class ViewCompat
    {
        public const int ScrollAxisVertical = 2;
    }

    public static class GravityCompat
    {
        public const int Start = 8388611;
    }

    public abstract class PagerAdapter : Java.Lang.Object
    {
        protected PagerAdapter()
        {
        }

        protected PagerAdapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public abstract int Count { get; }

        public virtual float GetPageWidth(int position) => 1f;

        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => null;

        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
        }

        public virtual void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
        }

        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position) => null;

        public virtual void NotifyDataSetChanged()
        {
        }
    }

    /// <summary>Keeps its adapter and current page; changing the page tells the listeners. As on Android, it asks its
    /// adapter for the pages within OffscreenPageLimit of the current one (a new adapter: the old one's pages go) and
    /// tells it which page is in front.</summary>
    public class ViewPager : ViewGroup
    {
        private readonly List<IOnPageChangeListener> _listeners = new List<IOnPageChangeListener>();
        private readonly Dictionary<int, Java.Lang.Object> _pages = new Dictionary<int, Java.Lang.Object>();
        private PagerAdapter _adapter;
        private int _currentItem;

        public ViewPager(Context context) : base(context)
        {
        }

        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected ViewPager(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public PagerAdapter Adapter
        {
            get => _adapter;
            set
            {
                foreach (var page in _pages)
                {
                    _adapter.DestroyItem(this, page.Key, page.Value);
                }
                _pages.Clear();
                _adapter = value;
                Populate();
            }
        }

        public int OffscreenPageLimit { get; set; } = 1;

        public int CurrentItem
        {
            get => _currentItem;
            set => SetCurrentItem(value, true);
        }

        public event EventHandler<PageSelectedEventArgs> PageSelected;

        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (_currentItem == item)
            {
                return;
            }
            _currentItem = item;
            Populate();
            foreach (var listener in _listeners.ToList())
            {
                listener.OnPageSelected(item);
            }
            PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
        }

        public void AddOnPageChangeListener(IOnPageChangeListener listener) => _listeners.Add(listener);

        private void Populate()
        {
            for (var i = Math.Max(0, _currentItem - OffscreenPageLimit); i <= _currentItem + OffscreenPageLimit && i < (_adapter?.Count ?? 0); i++)
            {
                if (!_pages.ContainsKey(i))
                {
                    _pages[i] = _adapter.InstantiateItem(this, i);
                }
            }
            if (_pages.TryGetValue(_currentItem, out var current))
            {
                _adapter.SetPrimaryItem(this, _currentItem, current);
            }
        }


        public virtual bool OnInterceptTouchEvent(MotionEvent ev) => false;

        public interface IOnPageChangeListener : Android.Runtime.IJavaObject
        {
            void OnPageScrollStateChanged(int state);
            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);
            void OnPageSelected(int position);
        }

        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position)
            {
                Position = position;
            }

            public int Position { get; }
        }
    }
}

namespace Android.Support.V4.Widget
{
    using View = Android.Views.View;

    /// <summary>The side menu is never open here: the device chooses its entries directly.</summary>
    public class DrawerLayout : ViewGroup
    {
        public DrawerLayout(Context context) : base(context)
        {
        }

        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public bool IsDrawerOpen(int drawerGravity) => false;

        public void CloseDrawers() { }

        public void AddDrawerListener(IDrawerListener listener) { }

        public interface IDrawerListener : Android.Runtime.IJavaObject
        {
        }
    }

    public class NestedScrollView : FrameLayout
    {
        public NestedScrollView(Context context) : base(context)
        {
        }

        public NestedScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public int ScrollY { get; private set; }

        public void Fling(int velocityY) { }
        public void SmoothScrollBy(int dx, int dy) => ScrollY += dy;
        public void SmoothScrollTo(int x, int y) => ScrollY = y;
    }

    public class SwipeRefreshLayout : ViewGroup
    {
        public SwipeRefreshLayout(Context context) : base(context)
        {
        }

        public SwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public bool Refreshing { get; set; }

        public event EventHandler Refresh;
    }
}
