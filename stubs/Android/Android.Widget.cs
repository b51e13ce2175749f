// Stand-in of Mono.Android's Android.Widget namespace: views hold their state, nothing is drawn.
namespace Android.Widget
{
    public class TextView : Android.Views.View
    {
        public string Text { get; set; }

        public int CurrentTextColor { get; private set; }

        public void SetTextColor(Android.Graphics.Color color)
        {
            CurrentTextColor = color.ToArgb();
        }
    }
}
