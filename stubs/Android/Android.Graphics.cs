// Stand-in of Mono.Android's Android.Graphics namespace: colours as ARGB values.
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

        public static Color ParseColor(string colorString)
        {
            var hex = colorString.TrimStart('#');
            var valore = uint.Parse(hex, NumberStyles.HexNumber);
            if (hex.Length == 6)
            {
                valore |= 0xFF000000;
            }
            return new Color(unchecked((int)valore));
        }
    }
}
