// Stand-in for Mono.Android (not served here): Android.Graphics and Android.Text. A Bitmap keeps the bytes it was
// made from and writes them back on Compress; nothing is drawn.
using System;
using System.IO;
using Android.Content.Res;

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int argb)
        {
            A = (byte)((argb >> 24) & 0xff);
            R = (byte)((argb >> 16) & 0xff);
            G = (byte)((argb >> 8) & 0xff);
            B = (byte)(argb & 0xff);
        }

        public Color(byte r, byte g, byte b, byte a = 255)
        {
            A = a;
            R = r;
            G = g;
            B = b;
        }

        public Color(int r, int g, int b, int a = 255) : this((byte)r, (byte)g, (byte)b, (byte)a)
        {
        }

        public byte A { get; }
        public byte R { get; }
        public byte G { get; }
        public byte B { get; }

        public int ToArgb() => (A << 24) | (R << 16) | (G << 8) | B;

        public static Color Black => new Color(0, 0, 0);
        public static Color White => new Color(255, 255, 255);
        public static Color Transparent => new Color(0, 0, 0, 0);
        public static Color LightGray => new Color(204, 204, 204);
        public static Color Gray => new Color(136, 136, 136);
        public static Color Red => new Color(255, 0, 0);

        public static implicit operator int(Color color) => color.ToArgb();
    }

    public class Rect : Java.Lang.Object
    {
        public Rect()
        {
        }

        public Rect(int left, int top, int right, int bottom)
        {
            Set(left, top, right, bottom);
        }

        public int Left { get; set; }
        public int Top { get; set; }
        public int Right { get; set; }
        public int Bottom { get; set; }

        public int Width() => Right - Left;
        public int Height() => Bottom - Top;
        public bool Contains(int x, int y) => Left < Right && Top < Bottom && x >= Left && x < Right && y >= Top && y < Bottom;

        public void Set(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }

    public class Canvas : Java.Lang.Object
    {
    }

    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldItalic = 3,
    }

    public class Typeface : Java.Lang.Object
    {
        private Typeface(string name, TypefaceStyle style)
        {
            Name = name;
            Style = style;
        }

        /// <summary>The asset path or family name (stand-in: no font is loaded).</summary>
        public string Name { get; }
        public TypefaceStyle Style { get; }

        public static Typeface CreateFromAsset(AssetManager mgr, string path) => new Typeface(path, TypefaceStyle.Normal);
    }

    public class Paint : Java.Lang.Object
    {
        public Typeface Typeface { get; private set; }
        public Color Color { get; set; }

        public Typeface SetTypeface(Typeface typeface) => Typeface = typeface;
    }

    public class PorterDuff : Java.Lang.Object
    {
        public enum Mode
        {
            SrcAtop = 9,
            SrcIn = 5,
            Multiply = 13,
        }
    }

    public class Bitmap : Java.Lang.Object, Android.OS.IParcelable
    {
        private readonly byte[] _bytes;

        /// <summary>A picture holding these encoded bytes (what the camera or a file gave).</summary>
        public Bitmap(byte[] bytes)
        {
            _bytes = bytes ?? new byte[0];
        }

        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            stream.Write(_bytes, 0, _bytes.Length);
            return true;
        }

        public enum CompressFormat
        {
            Jpeg = 0,
            Png = 1,
            Webp = 2,
        }

        public enum Config
        {
            Alpha8 = 1,
            Rgb565 = 3,
            Argb8888 = 5,
        }
    }

    public static class BitmapFactory
    {
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            if (data == null)
            {
                return null;
            }
            var bytes = new byte[Math.Max(0, Math.Min(length, data.Length - offset))];
            Array.Copy(data, offset, bytes, 0, bytes.Length);
            return new Bitmap(bytes);
        }

        public static Bitmap DecodeByteArray(byte[] data, int offset, int length, Options opts) => opts?.InJustDecodeBounds == true ? null : DecodeByteArray(data, offset, length);

        /// <summary>The file's bytes, or null when there is no such file (as Android answers).</summary>
        public static Bitmap DecodeFile(string pathName) => File.Exists(pathName) ? new Bitmap(File.ReadAllBytes(pathName)) : null;

        public static Bitmap DecodeFile(string pathName, Options opts) => opts?.InJustDecodeBounds == true ? null : DecodeFile(pathName);

        public static Bitmap DecodeResource(Resources res, int id) => new Bitmap(null);

        public static Bitmap DecodeResource(Resources res, int id, Options opts) => opts?.InJustDecodeBounds == true ? null : new Bitmap(null);

        public class Options : Java.Lang.Object
        {
            public bool InJustDecodeBounds { get; set; }
            public int InSampleSize { get; set; }
            public Bitmap.Config InPreferredConfig { get; set; }
            public int OutWidth { get; set; }
            public int OutHeight { get; set; }
        }
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        public Rect Bounds { get; } = new Rect();
        public virtual int IntrinsicWidth => 0;
        public virtual int IntrinsicHeight => 0;

        public void SetBounds(int left, int top, int right, int bottom) => Bounds.Set(left, top, right, bottom);
        public virtual void Draw(Canvas canvas) { }
        public void SetColorFilter(Color color, PorterDuff.Mode mode) { }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }
}

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        Null = 0,
        ClassText = 1,
        ClassNumber = 2,
        ClassPhone = 3,
        TextVariationEmailAddress = 32,
        TextVariationPassword = 128,
        TextVariationPhonetic = 192,
        NumberFlagDecimal = 8192,
    }

    [Flags]
    public enum SpanTypes
    {
        InclusiveExclusive = 17,
        InclusiveInclusive = 18,
        ExclusiveExclusive = 33,
        ExclusiveInclusive = 34,
    }

    public interface ISpanned : Java.Lang.ICharSequence
    {
    }

    public interface IEditable : ISpanned
    {
    }

    public interface IInputFilter : Android.Runtime.IJavaObject
    {
        Java.Lang.ICharSequence FilterFormatted(Java.Lang.ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend);
    }

    /// <summary>Text with spans; the spans are kept but change nothing here.</summary>
    public class SpannableString : Java.Lang.Object, ISpanned
    {
        private readonly string _text;

        public SpannableString(string source)
        {
            _text = source ?? string.Empty;
        }

        public SpannableString(Java.Lang.ICharSequence source) : this(source?.ToString())
        {
        }

        public int Length() => _text.Length;

        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
        }

        public override string ToString() => _text;
    }

    public class SpannableStringBuilder : SpannableString, IEditable
    {
        public SpannableStringBuilder(string text) : base(text)
        {
        }

        public SpannableStringBuilder(Java.Lang.ICharSequence text) : base(text)
        {
        }
    }

    public class Editable : SpannableStringBuilder
    {
        internal Editable(string text) : base(text)
        {
        }
    }

    public class TextPaint : Android.Graphics.Paint
    {
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(Java.Lang.ICharSequence text)
        {
            Text = text?.ToString();
        }

        public string Text { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable)
        {
            Editable = editable;
        }

        public IEditable Editable { get; }
    }
}

namespace Android.Text.Style
{
    public abstract class MetricAffectingSpan : Java.Lang.Object
    {
        public abstract void UpdateMeasureState(TextPaint p);

        public virtual void UpdateDrawState(TextPaint tp)
        {
        }
    }

    public class ForegroundColorSpan : Java.Lang.Object
    {
        public ForegroundColorSpan(Android.Graphics.Color color)
        {
            ForegroundColor = color;
        }

        public Android.Graphics.Color ForegroundColor { get; }
    }

    public class TypefaceSpan : MetricAffectingSpan
    {
        public TypefaceSpan(string family)
        {
            Family = family;
        }

        public string Family { get; }

        public override void UpdateMeasureState(TextPaint p)
        {
        }
    }
}
