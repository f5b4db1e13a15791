// Stand-in for Mono.Android (not served here): Android.Views. No layout is inflated: a view found by id is made
// on first lookup (of the type asked for) and kept, so later lookups return the same view.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;

namespace Android.Views
{
    public class ContextThemeWrapper : ContextWrapper
    {
        public ContextThemeWrapper()
        {
        }

        public ContextThemeWrapper(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3,
    }

    public enum KeyEventActions
    {
        Down = 0,
        Up = 1,
    }

    public enum Keycode
    {
        Back = 4,
        Enter = 66,
    }

    [Flags]
    public enum SoftInput
    {
        StateHidden = 2,
        StateAlwaysHidden = 3,
        AdjustResize = 16,
        AdjustPan = 32,
    }

    public class MotionEvent : Java.Lang.Object
    {
        private readonly float _x;
        private readonly float _y;

        public MotionEvent(MotionEventActions action, float x, float y)
        {
            Action = action;
            _x = x;
            _y = y;
        }

        public MotionEventActions Action { get; }

        public float GetX() => _x;
        public float GetY() => _y;
    }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code)
        {
            Action = action;
            KeyCode = code;
        }

        public KeyEventActions Action { get; }
        public Keycode KeyCode { get; }
    }

    public interface IMenuItem : Android.Runtime.IJavaObject
    {
        int ItemId { get; }
        Java.Lang.ICharSequence TitleFormatted { get; }
        IMenuItem SetTitle(string title);
        IMenuItem SetTitle(Java.Lang.ICharSequence title);
        IMenuItem SetVisible(bool visible);
    }

    public interface IMenu : Android.Runtime.IJavaObject
    {
        int Size();
        IMenuItem GetItem(int index);
        IMenuItem FindItem(int id);
        IMenuItem Add(int groupId, int itemId, int order, string title);
        void Clear();
    }

    /// <summary>Menu items kept in a list.</summary>
    public class Menu : Java.Lang.Object, IMenu
    {
        private readonly List<MenuItem> _items = new List<MenuItem>();

        public int Size() => _items.Count;
        public IMenuItem GetItem(int index) => _items[index];
        public IMenuItem FindItem(int id) => _items.FirstOrDefault(i => i.ItemId == id) ?? Add(0, id, 0, string.Empty);
        public void Clear() => _items.Clear();

        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new MenuItem(itemId);
            item.SetTitle(title);
            _items.Add(item);
            return item;
        }

        private sealed class MenuItem : Java.Lang.Object, IMenuItem
        {
            public MenuItem(int itemId)
            {
                ItemId = itemId;
            }

            public int ItemId { get; }
            public Java.Lang.ICharSequence TitleFormatted { get; private set; }
            public bool IsVisible { get; private set; } = true;

            public IMenuItem SetTitle(string title) => SetTitle(new Java.Lang.String(title));
            public IMenuItem SetTitle(Java.Lang.ICharSequence title) { TitleFormatted = title; return this; }
            public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }

            public override string ToString() => TitleFormatted?.ToString();
        }
    }

    public class Display : Java.Lang.Object
    {
        public void GetRealMetrics(DisplayMetrics outMetrics) => outMetrics.CopyFrom(DisplayMetrics.Device());
    }

    public interface IWindowManager : Android.Runtime.IJavaObject
    {
        Display DefaultDisplay { get; }
    }

    internal sealed class WindowManager : Java.Lang.Object, IWindowManager
    {
        public Display DefaultDisplay { get; } = new Display();
    }

    public class Window : Java.Lang.Object
    {
        public Window(Context context)
        {
            Context = context;
        }

        public Context Context { get; }
        public SoftInput SoftInputMode { get; private set; }

        /// <summary>The window's root: its activity's or dialog's content.</summary>
        public View DecorView => Decor?.Invoke();

        internal Func<View> Decor { get; set; }

        public void SetSoftInputMode(SoftInput mode) => SoftInputMode = mode;
        public void SetBackgroundDrawableResource(int resId) { }
        public void SetLayout(int width, int height) { }
        public void SetFlags(int flags, int mask) { }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        private readonly Context _context;

        public LayoutInflater(Context context)
        {
            _context = context;
        }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        /// <summary>Gives an empty container for the layout (of the type the device names, else a FrameLayout); its views are made as they are looked up.</summary>
        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = Android.App.DeviceHooks.MakeUnknownView(resource, _context ?? root?.Context) as ViewGroup ?? new Android.Widget.FrameLayout(_context ?? root?.Context);
            view.LayoutResource = resource;
            if (attachToRoot && root != null)
            {
                root.AddView(view);
            }
            return view;
        }
    }

    public class View : Java.Lang.Object
    {
        private ViewStates _visibility;
        private IOnClickListener _clickListener;
        private IOnTouchListener _touchListener;
        private Context _context;

        public View(Context context)
        {
            _context = context;
        }

        public View(Context context, IAttributeSet attrs) : this(context)
        {
        }

        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context)
        {
        }

        protected View(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Context Context => _context ?? Android.App.Application.Context;
        public Resources Resources => Context?.Resources ?? new Resources();
        public int Id { get; set; }
        public Java.Lang.Object Tag { get; set; }
        public virtual ViewStates Visibility { get => _visibility; set => _visibility = value; }
        public virtual bool Enabled { get; set; } = true;
        public bool Focusable { get; set; } = true;
        public bool HasFocus { get; private set; }
        public bool Selected { get; set; }
        public string ContentDescription { get; set; }
        public Drawable Background { get; set; } = new ColorDrawable(Color.Transparent);
        public ColorStateList BackgroundTintList { get; set; }
        public ViewGroup Parent { get; internal set; }
        public View RootView => Parent?.RootView ?? this;
        public IBinder WindowToken { get; } = new Android.OS.Binder();
        public int Left { get; set; }
        public int Top { get; set; }
        public int Right { get; set; }
        public int Bottom { get; set; }
        public int Width => Right - Left;
        public int Height => Bottom - Top;
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public bool HasOnClickListeners => _click != null || _clickListener != null;

        private EventHandler _click;

        /// <summary>As on Android, Click handlers and a click listener share one slot: the last one set wins.</summary>
        public event EventHandler Click
        {
            add
            {
                _clickListener = null;
                _click += value;
            }
            remove => _click -= value;
        }

        public event EventHandler<FocusChangeEventArgs> FocusChange;
        public event EventHandler<TouchEventArgs> Touch;

        public void SetOnClickListener(IOnClickListener l)
        {
            _clickListener = l;
            _click = null;
        }

        public void SetOnTouchListener(IOnTouchListener l) => _touchListener = l;

        public void AddOnLayoutChangeListener(IOnLayoutChangeListener listener)
        {
        }

        /// <summary>What a tap does: the click listener and the Click handlers run.</summary>
        public bool PerformClick()
        {
            var handled = HasOnClickListeners;
            if (_clickListener != null)
            {
                _clickListener.OnClick(this);
            }
            else
            {
                _click?.Invoke(this, EventArgs.Empty);
            }
            return handled;
        }

        public virtual bool OnTouchEvent(MotionEvent e) => false;

        protected virtual void OnAttachedToWindow()
        {
        }

        internal void AttachToWindow() => OnAttachedToWindow();

        public bool RequestFocus()
        {
            if (!HasFocus)
            {
                HasFocus = true;
                FocusChange?.Invoke(this, new FocusChangeEventArgs(true));
            }
            return true;
        }

        public void ClearFocus()
        {
            if (HasFocus)
            {
                HasFocus = false;
                FocusChange?.Invoke(this, new FocusChangeEventArgs(false));
            }
        }

        public bool GetGlobalVisibleRect(Rect r)
        {
            r.Set(Left, Top, Right, Bottom);
            return Visibility == ViewStates.Visible;
        }

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }

        public void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);
        public void SetBackgroundResource(int resid) => Background = new ColorDrawable(Color.Transparent);
        public void SetTag(int key, Java.Lang.Object tag) => Tag = tag;
        public bool Post(Action action) { action(); return true; }
        public void StartAnimation(Android.Views.Animations.Animation animation) { }

        public View FindViewById(int id) => Find(id) ?? AddFound(Android.App.DeviceHooks.MakeUnknownView(id, Context), id);

        /// <summary>The view with this id; made (of type T) on first lookup when the stand-in has none.</summary>
        public T FindViewById<T>(int id) where T : View
        {
            var found = Find(id);
            if (found is T t)
            {
                return t;
            }
            if (found != null)
            {
                found.Parent?.RemoveView(found);
            }
            return (T)AddFound(Make(typeof(T), Context), id);
        }

        internal virtual View Find(int id) => Id == id ? this : null;

        private View AddFound(View view, int id)
        {
            if (view == null)
            {
                return null;
            }
            view.Id = id;
            if (this is ViewGroup group)
            {
                group.AddView(view);
            }
            view.AttachToWindow();
            return view;
        }

        private static View Make(Type type, Context context)
        {
            if (type.IsAbstract || type.IsInterface)
            {
                return null;
            }
            var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            var withContext = type.GetConstructor(flags, null, new[] { typeof(Context) }, null);
            if (withContext != null)
            {
                return (View)withContext.Invoke(new object[] { context });
            }
            var withAttributes = type.GetConstructor(flags, null, new[] { typeof(Context), typeof(IAttributeSet) }, null);
            if (withAttributes != null)
            {
                return (View)withAttributes.Invoke(new object[] { context, null });
            }
            var plain = type.GetConstructor(flags, null, Type.EmptyTypes, null);
            return (View)plain?.Invoke(null);
        }

        public interface IOnClickListener : Android.Runtime.IJavaObject
        {
            void OnClick(View v);
        }

        public interface IOnTouchListener : Android.Runtime.IJavaObject
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public interface IOnLayoutChangeListener : Android.Runtime.IJavaObject
        {
            void OnLayoutChange(View v, int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom);
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus)
            {
                HasFocus = hasFocus;
            }

            public bool HasFocus { get; }
        }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e)
            {
                Handled = handled;
                Event = e;
            }

            public bool Handled { get; set; }
            public MotionEvent Event { get; }
        }
    }

    public class ViewGroup : View
    {
        private readonly List<View> _children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected ViewGroup(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>The layout this container stands for, when it came from LayoutInflater (stand-in).</summary>
        public int LayoutResource { get; internal set; }

        public int ChildCount => _children.Count;

        public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;

        public int IndexOfChild(View child) => _children.IndexOf(child);

        public virtual void AddView(View child)
        {
            if (child == null || _children.Contains(child))
            {
                return;
            }
            child.Parent?.RemoveView(child);
            _children.Add(child);
            child.Parent = this;
        }

        public virtual void RemoveView(View child)
        {
            if (_children.Remove(child))
            {
                child.Parent = null;
            }
        }

        internal override View Find(int id)
        {
            var self = base.Find(id);
            if (self != null)
            {
                return self;
            }
            foreach (var child in _children.ToList())
            {
                var found = child.Find(id);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }
            public int Height { get; set; }
        }
    }
}

namespace Android.Views.InputMethods
{
    [Flags]
    public enum HideSoftInputFlags
    {
        None = 0,
        ImplicitOnly = 1,
        NotAlways = 2,
    }

    [Flags]
    public enum ShowFlags
    {
        Implicit = 1,
        Forced = 2,
    }

    public enum ImeAction
    {
        None = 1,
        Go = 2,
        Search = 3,
        Send = 4,
        Next = 5,
        Done = 6,
    }

    public class InputMethodManager : Java.Lang.Object
    {
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) => true;
        public bool HideSoftInputFromWindow(IBinder windowToken, int flags) => true;
        public bool ShowSoftInput(View view, ShowFlags flags) => true;
    }
}
