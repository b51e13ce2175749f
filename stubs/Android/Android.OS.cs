// Stand-in of Mono.Android's Android.OS namespace. Storage is a folder of this machine:
// $ANDROID_STORAGE, else ./android-storage.
using System.IO;
using Android.Runtime;

namespace Android.OS
{
    public static class Environment
    {
        public const string MediaMounted = "mounted";
        public const string MediaMountedReadOnly = "mounted_ro";

        static string Radice
        {
            get
            {
                var radice = System.Environment.GetEnvironmentVariable("ANDROID_STORAGE");
                radice = Path.GetFullPath(string.IsNullOrEmpty(radice) ? "android-storage" : radice);
                Directory.CreateDirectory(radice);
                return radice;
            }
        }

        public static string ExternalStorageState
        {
            // Always mounted here, whereas Android also reports removed or unmounted storage.
            get { return MediaMounted; }
        }

        public static Java.IO.File DataDirectory
        {
            get { return new Java.IO.File("/data"); }
        }

        /// <summary>As new File(external storage, type).</summary>
        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
        {
            return new Java.IO.File(Radice.TrimEnd('/') + "/" + type.TrimStart('/'));
        }
    }

    public sealed class Bundle : Java.Lang.Object
    {
    }

    public interface IBinder : IJavaObject
    {
    }

    public enum BuildVersionCodes
    {
        M = 23,
        P = 28
    }

    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt
            {
                // Always API 28 here, whatever the machine.
                get { return BuildVersionCodes.P; }
            }
        }
    }
}
