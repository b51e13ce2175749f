// Stand-in of Mono.Android's Android.Util namespace.
namespace Android.Util
{
    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; }

        public int HeightPixels { get; set; }

        public int WidthPixels { get; set; }
    }
}
