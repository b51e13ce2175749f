// Stand-in of Mono.Android's Android.OS namespace. Storage is a folder of this machine:
// $ANDROID_STORAGE, else ./android-storage.
using System.IO;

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
                return Path.GetFullPath(string.IsNullOrEmpty(radice) ? "android-storage" : radice);
            }
        }

        public static string ExternalStorageState
        {
            get { return MediaMounted; }
        }

        public static Java.IO.File DataDirectory
        {
            get { return new Java.IO.File("/data"); }
        }

        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
        {
            return new Java.IO.File(Radice + type);
        }
    }
}
