// Stand-in of Mono.Android: the one public hook through which a host (stubs/AndroidHost, and the
// tests that drive pages as it does) runs the UI thread and sees and works what the app shows.
// Everything that acts on views or dialogs is to be called on the UI thread (through Post).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Views;
using Android.Widget;

namespace Android.Runtime
{
    public static class StandIn
    {
        /// <summary>Thrown on the UI thread by JavaSystem.Exit, to unwind the app's code to the loop.</summary>
        public sealed class ExitException : Exception
        {
            public ExitException(int code)
                : base("JavaSystem.Exit(" + code + ")")
            {
                Code = code;
            }

            public int Code { get; private set; }
        }

        /// <summary>Forgets a previous run: queue, activities, dialogs, menu, toasts, exit and crash.</summary>
        public static void Reset()
        {
            Ui.Azzera();
        }

        /// <summary>Makes the calling thread the UI thread and runs its queue until Stop, JavaSystem.Exit or a crash.</summary>
        public static void RunLoop()
        {
            Ui.Ciclo();
        }

        public static void Stop()
        {
            Ui.Ferma();
        }

        public static bool Stopped
        {
            get { return Ui.Fermo; }
        }

        public static void Post(Action action)
        {
            Ui.Posta(action);
        }

        /// <summary>True once nothing is queued or running on the UI thread (or the loop has stopped).</summary>
        public static bool WaitIdle(TimeSpan timeout)
        {
            return Ui.AttendiInattivo(timeout);
        }

        /// <summary>Starts an activity as StartActivity does (and as `am start` does).</summary>
        public static void Start(Type activity)
        {
            Ui.Avvia(activity);
        }

        /// <summary>The activity shown: the last started that has not finished.</summary>
        public static Activity Current
        {
            get { return Ui.Corrente; }
        }

        /// <summary>The root view that SetContentView gave an activity or a dialog, or null.</summary>
        public static View ContentOf(object activityOrDialog)
        {
            var activity = activityOrDialog as Activity;
            if (activity != null)
            {
                return activity.Contenuto;
            }
            var dialog = activityOrDialog as Dialog;
            return dialog == null ? null : dialog.Contenuto;
        }

        /// <summary>The dialogs shown over the current activity, the topmost last.</summary>
        public static IList<Dialog> Dialogs
        {
            get
            {
                var corrente = Ui.Corrente;
                lock (Ui.Sync)
                {
                    return Ui.Dialoghi.Where(d => !(d.Context is Activity) || d.Context == corrente).ToList();
                }
            }
        }

        public static string TitleOf(Dialog dialog)
        {
            return dialog.Titolo;
        }

        /// <summary>The message, with a progress dialog's progress or a date picker's date.</summary>
        public static string MessageOf(Dialog dialog)
        {
            return dialog.Messaggio;
        }

        /// <summary>The dialog's own buttons (an alert's OK, a date picker's OK and Cancel).</summary>
        public static IList<string> ButtonsOf(Dialog dialog)
        {
            return dialog.Pulsanti;
        }

        /// <summary>Presses one of the dialog's own buttons: its handler runs and the dialog closes.</summary>
        public static bool Press(Dialog dialog, string button)
        {
            return dialog.Premi(button);
        }

        /// <summary>The items of the popup menu shown (the visible ones), or none.</summary>
        public static IList<IMenuItem> MenuItems
        {
            get
            {
                var menu = Ui.Menu;
                return menu == null ? new List<IMenuItem>() : menu.Visibili();
            }
        }

        /// <summary>Taps an item of the popup menu shown: MenuItemClick, then the menu closes.</summary>
        public static bool ClickMenuItem(int itemId)
        {
            var menu = Ui.Menu;
            return menu != null && menu.Clicca(itemId);
        }

        /// <summary>Presses and holds row n of a list: ItemLongClick.</summary>
        public static bool LongClickItem(ListView list, int n)
        {
            return list.PremiAlungo(list.GetChildAt(n), n, list.Adapter.GetItemId(n));
        }

        /// <summary>The Back key: it closes the popup menu, else cancels the top dialog (when it may be cancelled), else goes to the activity.</summary>
        public static void Back()
        {
            var menu = Ui.Menu;
            if (menu != null)
            {
                menu.Dismiss();
                return;
            }
            var dialog = Dialogs.LastOrDefault();
            if (dialog != null)
            {
                if (dialog.Annullabile)
                {
                    dialog.Cancel();
                }
                return;
            }
            var activity = Ui.Corrente;
            if (activity != null)
            {
                activity.OnBackPressed();
            }
        }

        /// <summary>Types into a text field as a user does: the field gets the focus, is cleared, then each character goes in at the cursor.</summary>
        public static void Type(TextView view, string text)
        {
            view.RequestFocus();
            view.Digita(text);
        }

        /// <summary>What an image view shows: a drawable's name, "bitmap WxH", or null.</summary>
        public static string ImageOf(ImageView view)
        {
            return view.Immagine;
        }

        /// <summary>The background colour that the app gave a view: a Color name, "#AARRGGBB", or null when none was given.</summary>
        public static string BackgroundOf(View view)
        {
            var argb = view.Sfondo.ToArgb();
            if (argb == 0)
            {
                return null;
            }
            var nome = typeof(Android.Graphics.Color).GetProperties(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(p => ((Android.Graphics.Color)p.GetValue(null)).ToArgb() == argb);
            return nome != null ? nome.Name : "#" + argb.ToString("X8");
        }

        /// <summary>Every toast shown since Reset, in order.</summary>
        public static IList<string> Toasts
        {
            get
            {
                lock (Ui.Sync)
                {
                    return Ui.Toasts.ToList();
                }
            }
        }

        /// <summary>The code given to JavaSystem.Exit, or null while the app runs.</summary>
        public static int? ExitCode
        {
            get { return Ui.CodiceUscita; }
        }

        /// <summary>The exception that nothing caught on the UI thread (the app crashed), or null.</summary>
        public static Exception Crash
        {
            get { return Ui.Crash; }
        }

        /// <summary>The name of the field of the app's Resource.&lt;kind&gt; (Id, Layout, String, Drawable, Menu) with this value, or null.</summary>
        public static string ResourceName(Assembly app, string kind, int value)
        {
            return Android.Content.Res.Pacchetto.Di(app).NomeDi(kind, value);
        }
    }
}
