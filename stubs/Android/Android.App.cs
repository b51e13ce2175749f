// Stand-in of Mono.Android's Android.App namespace: activities started and ended by the host's UI
// thread, and dialogs that show over the activity until they are dismissed.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }

        public bool MainLauncher { get; set; }

        public string Icon { get; set; }
    }

    public class Application : ContextWrapper
    {
    }

    /// <summary>
    /// A screen. The host creates it when StartActivity asks for it and calls OnCreate(null) on the
    /// UI thread; Finish takes it away. Constructing one (as the app's popups do) starts nothing.
    /// </summary>
    public class Activity : ContextThemeWrapper
    {
        readonly Dictionary<int, Dialog> dialoghi = new Dictionary<int, Dialog>();

        public Activity()
        {
        }

        internal View Contenuto { get; private set; }

        internal View Fuoco { get; set; }

        public View CurrentFocus
        {
            get { return Fuoco; }
        }

        public LayoutInflater LayoutInflater
        {
            get { return new LayoutInflater(this); }
        }

        public ScreenOrientation RequestedOrientation { get; set; }

        public IWindowManager WindowManager
        {
            get { return Finestra.Token; }
        }

        public T FindViewById<T>(int id) where T : View
        {
            return Contenuto == null ? null : (T)Contenuto.Trova(id);
        }

        /// <summary>Shows the layout Resources/layout/&lt;name&gt;.axml, name being the Resource.Layout field with this value.</summary>
        public void SetContentView(int layoutResID)
        {
            Contenuto = Inflatore.Crea(this, layoutResID, null);
            Fuoco = null;
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnDestroy()
        {
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        /// <summary>The activity goes once the current work on the UI thread is done; the one below it shows again.</summary>
        public virtual void Finish()
        {
            Ui.Termina(this);
        }

        /// <summary>Finishes this activity and those below it.</summary>
        public void FinishAffinity()
        {
            Ui.TerminaFinoA(this);
        }

        public void RunOnUiThread(Action action)
        {
            Ui.Esegui(action);
        }

        public void RunOnUiThread(Java.Lang.IRunnable action)
        {
            Ui.Esegui(action.Run);
        }

        /// <summary>The answer comes at once: a permission that the manifest declares is granted, any other denied.</summary>
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            var risposte = permissions.Select(p => PackageManager.CheckPermission(p, PackageName)).ToArray();
            Ui.Posta(() => OnRequestPermissionsResult(requestCode, permissions, risposte));
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }

        /// <summary>OnCreateDialog(id) is asked once for each id; the dialog that it gives is shown.</summary>
        public void ShowDialog(int id)
        {
            Dialog dialogo;
            if (!dialoghi.TryGetValue(id, out dialogo))
            {
                dialogo = OnCreateDialog(id);
                if (dialogo == null)
                {
                    return;
                }
                dialoghi[id] = dialogo;
            }
            dialogo.Show();
        }

        protected virtual Dialog OnCreateDialog(int id)
        {
            return null;
        }

        internal void Crea()
        {
            OnCreate(null);
        }

        internal void Distruggi()
        {
            OnDestroy();
        }
    }

    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        public Dialog(Context context)
        {
            Context = context;
            OwnerActivity = context as Activity;
            Annullabile = true;
        }

        public Context Context { get; private set; }

        public bool IsShowing { get; internal set; }

        public Activity OwnerActivity { get; set; }

        internal View Contenuto { get; private set; }

        internal string Titolo { get; private set; }

        internal bool Annullabile { get; private set; }

        public T FindViewById<T>(int id) where T : View
        {
            return Contenuto == null ? null : (T)Contenuto.Trova(id);
        }

        public void SetContentView(int layoutResID)
        {
            Contenuto = Inflatore.Crea(Context, layoutResID, null);
        }

        public void SetTitle(string title)
        {
            Titolo = title;
        }

        public void SetCancelable(bool flag)
        {
            Annullabile = flag;
        }

        public void Show()
        {
            Ui.MostraDialogo(this);
        }

        public void Hide()
        {
            // In this stub Hide closes the dialog exactly as Dismiss does. In Android, Hide only
            // hides the window, and the dialog can be shown again without being dismissed.
            Ui.ChiudiDialogo(this);
        }

        public void Dismiss()
        {
            Ui.ChiudiDialogo(this);
        }

        public void Cancel()
        {
            Ui.ChiudiDialogo(this);
        }

        /// <summary>The text that the dialog shows under its title.</summary>
        internal virtual string Messaggio
        {
            get { return null; }
        }

        /// <summary>The buttons that the dialog shows itself (views of its content apart).</summary>
        internal virtual IList<string> Pulsanti
        {
            get { return new string[0]; }
        }

        internal virtual bool Premi(string pulsante)
        {
            return false;
        }
    }

    public class AlertDialog : Dialog
    {
        readonly List<KeyValuePair<string, Action>> pulsanti = new List<KeyValuePair<string, Action>>();
        string messaggio;

        protected AlertDialog(Context context)
            : base(context)
        {
        }

        internal override string Messaggio
        {
            get { return messaggio; }
        }

        internal override IList<string> Pulsanti
        {
            get { return pulsanti.Select(p => p.Key).ToList(); }
        }

        /// <summary>The positive button: pressed, it calls the handler and closes the dialog.</summary>
        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler)
        {
            AggiungiPulsante(text, () => handler(this, new DialogClickEventArgs(-1)));
        }

        public void SetIcon(int resId)
        {
            // This stub only looks up the drawable and then drops it, so no icon is shown; Android
            // shows it in the dialog's title.
            if (resId != 0)
            {
                Android.Content.Res.Pacchetto.Di(Context).Drawable(resId);
            }
        }

        public void SetMessage(string message)
        {
            messaggio = message;
        }

        internal void AggiungiPulsante(string testo, Action azione)
        {
            pulsanti.RemoveAll(p => p.Key == testo);
            pulsanti.Add(new KeyValuePair<string, Action>(testo, azione));
        }

        internal override bool Premi(string pulsante)
        {
            var trovato = pulsanti.FirstOrDefault(p => string.Equals(p.Key, pulsante, StringComparison.OrdinalIgnoreCase));
            if (trovato.Key == null)
            {
                return false;
            }
            if (trovato.Value != null)
            {
                trovato.Value();
            }
            Dismiss();
            return true;
        }

        public class Builder : Java.Lang.Object
        {
            readonly Context context;

            public Builder(Context context)
            {
                this.context = context;
            }

            public AlertDialog Create()
            {
                return new AlertDialog(context);
            }
        }
    }

    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context)
            : base(context)
        {
            Indeterminate = true;
            Max = 100;
        }

        public bool Indeterminate { get; set; }

        public int Max { get; set; }

        public int Progress { get; set; }

        internal override string Messaggio
        {
            get { return Indeterminate ? base.Messaggio : base.Messaggio + " [" + Progress + "/" + Max + "]"; }
        }

        public static ProgressDialog Show(Context context, string title, string message, bool indeterminate)
        {
            var dialogo = new ProgressDialog(context);
            dialogo.SetTitle(title);
            dialogo.SetMessage(message);
            dialogo.Indeterminate = indeterminate;
            dialogo.Show();
            return dialogo;
        }
    }

    /// <summary>Shows the date that it was given; OK passes it to the callback, Cancel drops it.</summary>
    public class DatePickerDialog : AlertDialog
    {
        readonly DateTime data;

        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth)
            : base(context)
        {
            // This stub's date can't be changed by the user, unlike Android's picker, so OK always
            // passes back the date given here. The month is zero-based on the way in and on the
            // way out, as in Android.
            data = new DateTime(year, monthOfYear + 1, dayOfMonth);
            SetMessage(data.ToString("yyyy-MM-dd"));
            AggiungiPulsante("Cancel", null);
            AggiungiPulsante("OK", () =>
            {
                if (callBack != null)
                {
                    callBack(this, new DateSetEventArgs(data.Year, data.Month - 1, data.Day));
                }
            });
        }

        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(int year, int monthOfYear, int dayOfMonth)
            {
                Date = new DateTime(year, monthOfYear + 1, dayOfMonth);
            }

            public DateTime Date { get; private set; }
        }
    }
}
