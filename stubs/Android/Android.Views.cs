// Stand-in of Mono.Android's Android.Views namespace: views hold their state, nothing is drawn.
namespace Android.Views
{
    public class View : Java.Lang.Object
    {
    }
}
