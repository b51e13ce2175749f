// Stand-in of Mono.Android's Android.Graphics namespaces: colours as ARGB values; bitmaps have a
// size, and drawing on them draws nothing.
using System.Globalization;

namespace Android.Graphics
{
    public struct Color
    {
        readonly int argb;

        public Color(int argb)
        {
            this.argb = argb;
        }

        public int ToArgb()
        {
            return argb;
        }

        public static Color Black { get { return Argb(0xFF000000); } }

        public static Color Blue { get { return Argb(0xFF0000FF); } }

        public static Color DarkBlue { get { return Argb(0xFF00008B); } }

        public static Color Gray { get { return Argb(0xFF808080); } }

        public static Color Green { get { return Argb(0xFF008000); } }

        public static Color LightGray { get { return Argb(0xFFD3D3D3); } }

        public static Color LightGreen { get { return Argb(0xFF90EE90); } }

        public static Color Red { get { return Argb(0xFFFF0000); } }

        public static Color Transparent { get { return Argb(0x00FFFFFF); } }

        public static Color White { get { return Argb(0xFFFFFFFF); } }

        static Color Argb(uint valore)
        {
            return new Color(unchecked((int)valore));
        }

        public static Color Rgb(int red, int green, int blue)
        {
            return new Color(unchecked((int)0xFF000000) | (red & 0xFF) << 16 | (green & 0xFF) << 8 | (blue & 0xFF));
        }

        /// <summary>"#RRGGBB" or "#AARRGGBB".</summary>
        public static Color ParseColor(string colorString)
        {
            // Android also accepts colour names such as "red", which throw a FormatException here;
            // a hex string of neither 6 nor 8 digits, which Android rejects, is taken here as it
            // stands, with no alpha added.
            var hex = colorString.TrimStart('#');
            var valore = uint.Parse(hex, NumberStyles.HexNumber);
            if (hex.Length == 6)
            {
                valore |= 0xFF000000;
            }
            return new Color(unchecked((int)valore));
        }
    }

    public sealed class Bitmap : Java.Lang.Object
    {
        Bitmap(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public static Bitmap CreateBitmap(int width, int height, Config config)
        {
            // The config is ignored and no pixels are allocated, while Android allocates width ×
            // height pixels in that format.
            return new Bitmap(width, height);
        }

        public sealed class Config : Java.Lang.Object
        {
            static readonly Config argb4444 = new Config();

            Config()
            {
            }

            public static Config Argb4444
            {
                get { return argb4444; }
            }
        }
    }

    public class Canvas : Java.Lang.Object
    {
        readonly Bitmap bitmap;

        public Canvas(Bitmap bitmap)
        {
            this.bitmap = bitmap;
        }

        public int Height
        {
            get { return bitmap.Height; }
        }

        public void DrawLine(float startX, float startY, float stopX, float stopY, Paint paint)
        {
        }

        public void DrawPoint(float x, float y, Paint paint)
        {
        }

        public void DrawText(string text, float x, float y, Paint paint)
        {
        }
    }

    public class Paint : Java.Lang.Object
    {
        public Color Color { get; set; }

        public float StrokeWidth { get; set; }
    }

    public class PointF : Java.Lang.Object
    {
        public PointF(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; set; }

        public float Y { get; set; }
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
    }
}
