// Stand-in of Mono.Android: namespaces that the app imports and takes no type from here
// (a namespace exists in an assembly only through a type, so each holds an internal one).
namespace Android.Util { internal static class Segnaposto { } }
namespace Android.Net { internal static class Segnaposto { } }
namespace Android.Webkit { internal static class Segnaposto { } }
