// Stand-in of Mono.Android: namespaces that the app imports and takes no type from here
// (a namespace exists in an assembly only through a type, so each holds an internal one).
namespace Android.Net { internal static class Segnaposto { } }
namespace Android.Webkit { internal static class Segnaposto { } }
namespace Android.Locations { internal static class Segnaposto { } }
namespace Android.Media { internal static class Segnaposto { } }
namespace Android.Telephony { internal static class Segnaposto { } }
namespace Android.Support.Design.Widget { internal static class Segnaposto { } }
namespace Android.Support.V7.Widget { internal static class Segnaposto { } }
namespace Android.Support.V7.App { internal static class Segnaposto { } }
