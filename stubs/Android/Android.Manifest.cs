// Stand-in of Mono.Android's Android.Manifest class: the permission names that the app checks.
namespace Android
{
    public sealed class Manifest
    {
        public static class Permission
        {
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }
}
