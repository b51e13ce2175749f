/*
 * Holds the current Android activity and progress dialog in static properties shared across the
 * app.
 */
using Android.App;
using Debug = System.Diagnostics.Debug;

namespace TELVIDEX.Android.Utility
{
    public class ProgramManagerBase
    {
        public static global::Android.App.Activity ActivityCorrente { get; set; }
        public static global::Android.App.ProgressDialog ProgressCorrente { get; set; }
    }
}
