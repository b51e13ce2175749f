/*
 * Pairs a view found by id in the activity with a caption and an Id that the tab container
 * assigns. Visible switches the view between Visible and Gone.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using Android.Util;

namespace TELVIDEX.Android.Ubase.UI.Controlli
{
    public class ControlTabItem
    {
        public ControlTabItem(Activity context, int placeHolder, string text)
        {
            View = context.FindViewById<View>(placeHolder);
            Text = text;
        }

        public View View { get; set; }
        public string Text { get; set; }

        public int Id { get; set; }

        public bool Visible
        {
            // Invisible counts as not visible. Only the Visible state returns true.
            get { return View.Visibility == ViewStates.Visible; }
            set {
                if (value)
                {
                    View.Visibility = ViewStates.Visible;
                }
                else
                {
                    // Gone rather than Invisible, so a hidden tab takes no layout space.
                    View.Visibility = ViewStates.Gone;
                }
                    
            }
        }
       
    }
}
