// Stand-in for the Android design support library (not served here): Android.Support.Design.Widget.
// Tabs keep their state and raise their events; Snackbar hands itself to DeviceHooks.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Support.V4.View;

namespace Android.Support.Design.Widget
{
    public class TextInputLayout : LinearLayout
    {
        public TextInputLayout(Context context) : base(context)
        {
        }

        public TextInputLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public string Error { get; set; }
        public string Hint { get; set; }
    }

    public class TextInputEditText : Android.Support.V7.Widget.AppCompatEditText
    {
        public TextInputEditText(Context context) : base(context)
        {
        }

        public TextInputEditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected TextInputEditText(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public class FloatingActionButton : ImageButton
    {
        public FloatingActionButton(Context context) : base(context)
        {
        }

        public FloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public void Show() => Visibility = ViewStates.Visible;

        public void Hide() => Visibility = ViewStates.Gone;
    }

    public class CoordinatorLayout : ViewGroup
    {
        public CoordinatorLayout(Context context) : base(context)
        {
        }

        public CoordinatorLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public class Behavior : Java.Lang.Object
        {
            public Behavior()
            {
            }

            public Behavior(Context context, IAttributeSet attrs)
            {
            }

            public virtual bool OnStartNestedScroll(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, View directTargetChild, View target, int nestedScrollAxes) => false;

            public virtual void OnNestedScroll(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, View target, int dxConsumed, int dyConsumed, int dxUnconsumed, int dyUnconsumed)
            {
            }

            public virtual void OnStopNestedScroll(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, View target, int type)
            {
            }
        }
    }

    public class NavigationView : FrameLayout
    {
        private readonly List<View> _headers = new List<View>();

        public NavigationView(Context context) : base(context)
        {
        }

        public NavigationView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public IMenu Menu { get; } = new Android.Views.Menu();
        public ColorStateList ItemIconTintList { get; set; }

        public event EventHandler<NavigationItemSelectedEventArgs> NavigationItemSelected;

        public void InflateMenu(int resId) { }

        public View GetHeaderView(int index)
        {
            while (_headers.Count <= index)
            {
                _headers.Add(new FrameLayout(Context));
            }
            return _headers[index];
        }

        public class NavigationItemSelectedEventArgs : EventArgs
        {
            public NavigationItemSelectedEventArgs(bool handled, IMenuItem menuItem)
            {
                Handled = handled;
                MenuItem = menuItem;
            }

            public bool Handled { get; set; }
            public IMenuItem MenuItem { get; }
        }
    }

    /// <summary>Keeps its tabs; selecting one raises TabUnselected then TabSelected, and turns a linked pager.</summary>
    public class TabLayout : FrameLayout
    {
        private readonly List<Tab> _tabs = new List<Tab>();
        private ViewPager _viewPager;

        public TabLayout(Context context) : base(context)
        {
        }

        public TabLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public int TabCount => _tabs.Count;
        public int SelectedTabPosition { get; private set; } = -1;

        public event EventHandler<TabSelectedEventArgs> TabSelected;
        public event EventHandler<TabUnselectedEventArgs> TabUnselected;

        public Tab NewTab() => new Tab(this);

        public Tab GetTabAt(int index) => index >= 0 && index < _tabs.Count ? _tabs[index] : null;

        public void AddTab(Tab tab)
        {
            tab.Position = _tabs.Count;
            _tabs.Add(tab);
            if (SelectedTabPosition < 0)
            {
                SelectedTabPosition = tab.Position;
            }
        }

        public void RemoveAllTabs()
        {
            _tabs.Clear();
            SelectedTabPosition = -1;
        }

        /// <summary>One tab per page of the pager's adapter; the tabs and the pager follow each other.</summary>
        public void SetupWithViewPager(ViewPager viewPager)
        {
            _viewPager = viewPager;
            RemoveAllTabs();
            var adapter = viewPager?.Adapter;
            for (var i = 0; i < (adapter?.Count ?? 0); i++)
            {
                AddTab(NewTab().SetText(adapter.GetPageTitleFormatted(i)?.ToString()));
            }
            if (viewPager != null && _tabs.Count > 0)
            {
                SelectedTabPosition = viewPager.CurrentItem;
                viewPager.PageSelected += (sender, e) => GetTabAt(e.Position)?.Select();
            }
        }

        internal void SelectTab(Tab tab)
        {
            var previous = GetTabAt(SelectedTabPosition);
            if (previous == tab)
            {
                return;
            }
            SelectedTabPosition = tab.Position;
            if (previous != null)
            {
                TabUnselected?.Invoke(this, new TabUnselectedEventArgs(previous));
            }
            TabSelected?.Invoke(this, new TabSelectedEventArgs(tab));
            if (_viewPager != null)
            {
                _viewPager.CurrentItem = tab.Position;
            }
        }

        public class Tab : Java.Lang.Object
        {
            private readonly TabLayout _parent;

            internal Tab(TabLayout parent)
            {
                _parent = parent;
            }

            public int Position { get; internal set; } = -1;
            public string Text { get; private set; }
            public Java.Lang.Object Tag { get; private set; }
            public bool IsSelected => _parent.SelectedTabPosition == Position;

            public Tab SetText(string text) { Text = text; return this; }
            public Tab SetIcon(int resId) => this;
            public Tab SetTag(Java.Lang.Object tag) { Tag = tag; return this; }

            public void Select() => _parent.SelectTab(this);
        }

        public class TabSelectedEventArgs : EventArgs
        {
            public TabSelectedEventArgs(Tab tab)
            {
                Tab = tab;
            }

            public Tab Tab { get; }
        }

        public class TabUnselectedEventArgs : EventArgs
        {
            public TabUnselectedEventArgs(Tab tab)
            {
                Tab = tab;
            }

            public Tab Tab { get; }
        }
    }

    public class BottomSheetDialog : Android.App.Dialog
    {
        public BottomSheetDialog(Context context) : base(context)
        {
        }
    }

    public class BottomSheetDialogFragment : Android.Support.V4.App.DialogFragment
    {
        public BottomSheetDialogFragment()
        {
        }

        public BottomSheetDialogFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override Android.App.Dialog OnCreateDialog(Android.OS.Bundle savedInstanceState) => new BottomSheetDialog(Activity);
    }

    /// <summary>
    /// Shown to the device through DeviceHooks.SnackbarShown. It stays until the device dismisses it, presses its
    /// action, or lets it time out; its callbacks then hear how it ended.
    /// </summary>
    public class Snackbar : Java.Lang.Object
    {
        public const int LengthLong = 0;

        private readonly List<Callback> _callbacks = new List<Callback>();
        private Action<View> _action;
        private bool _dismissed;

        private Snackbar(View view, string text, int duration)
        {
            View = view;
            Text = text;
            Duration = duration;
        }

        public View View { get; }
        public string Text { get; }
        public int Duration { get; }
        public string ActionText { get; private set; }
        public bool IsShown { get; private set; }

        public static Snackbar Make(View view, string text, int duration) => new Snackbar(view, text, duration);

        public Snackbar SetAction(string text, Action<View> clickHandler)
        {
            ActionText = text;
            _action = clickHandler;
            return this;
        }

        public Snackbar AddCallback(Callback callback)
        {
            _callbacks.Add(callback);
            return this;
        }

        public void Show()
        {
            IsShown = true;
            Android.App.DeviceHooks.Snackbar(this);
        }

        public void Dismiss() => End(Callback.DismissEventManual);

        /// <summary>Its action pressed: the action runs, then it goes.</summary>
        public void PressAction()
        {
            _action?.Invoke(View);
            End(Callback.DismissEventAction);
        }

        /// <summary>Its time is up.</summary>
        public void TimeOut() => End(Callback.DismissEventTimeout);

        private void End(int dismissEvent)
        {
            if (_dismissed)
            {
                return;
            }
            _dismissed = true;
            IsShown = false;
            foreach (var callback in _callbacks.ToList())
            {
                callback.OnDismissed(this, dismissEvent);
            }
        }

        public class Callback : Java.Lang.Object
        {
            public const int DismissEventAction = 1;
            public const int DismissEventTimeout = 2;
            public const int DismissEventManual = 3;

            public virtual void OnDismissed(Snackbar transientBottomBar, int e)
            {
            }

        }
    }
}
