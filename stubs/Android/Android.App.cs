// Stand-in of Mono.Android's Android.App namespace: only the members that the app calls, run headless.
namespace Android.App
{
    public class Activity : Android.Content.Context
    {
    }

    public class ProgressDialog : Java.Lang.Object
    {
    }
}
