// Stand-in of Mono.Android's Android.Content namespace: only the members that the app calls, run headless.
namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
    }
}
