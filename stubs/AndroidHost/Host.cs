// The Android host's driving logic, shared by the console (Program) and the tests: it runs the UI
// thread, starts the app's activities, carries out one command at a time as a user would, waits
// for the UI thread to go idle and renders the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Android.App;
using Android.Runtime;
using Android.Text.Method;
using Android.Views;
using Android.Widget;

namespace AndroidHost
{
    /// <summary>
    /// Commands (one a line): screen | tap &lt;id&gt; | type &lt;id&gt; &lt;text&gt; | check &lt;id&gt; |
    /// item &lt;id&gt; &lt;n&gt; | hold &lt;id&gt; &lt;n&gt; | select &lt;id&gt; &lt;n&gt; | back | menu &lt;id&gt; | dialog &lt;button&gt; |
    /// start &lt;Activity&gt; | wait &lt;seconds&gt; | quit. An &lt;id&gt; is a Resource.Id name; tap and
    /// check also take a view's text, and a trailing number n picks the n-th match (0 first), as
    /// for a button repeated in the rows of a list.
    /// </summary>
    public sealed class Host : IDisposable
    {
        readonly Assembly app;
        Thread ui;
        int toastMostrati;

        public Host(Assembly app)
        {
            this.app = app;
            Timeout = TimeSpan.FromSeconds(30);
        }

        /// <summary>How long a command waits for the UI thread to go idle.</summary>
        public TimeSpan Timeout { get; set; }

        /// <summary>The code that the app gave JavaSystem.Exit, or null while it runs.</summary>
        public int? ExitCode
        {
            get { return StandIn.ExitCode; }
        }

        /// <summary>Thrown by Start and Run when an exception went uncaught on the UI thread, as an app crashes.</summary>
        public sealed class CrashException : Exception
        {
            public CrashException(Exception crash)
                : base("The app crashed: " + crash.Message, crash)
            {
            }
        }

        /// <summary>The activity marked [Activity(MainLauncher = true)].</summary>
        public static Type Launcher(Assembly app)
        {
            var tipo = app.GetTypes().FirstOrDefault(t =>
            {
                var attributo = t.GetCustomAttribute<ActivityAttribute>(false);
                return attributo != null && attributo.MainLauncher;
            });
            if (tipo == null)
            {
                throw new InvalidOperationException("No activity with MainLauncher = true in " + app.GetName().Name);
            }
            return tipo;
        }

        /// <summary>Starts the UI thread and the launcher activity; gives the screen once idle.</summary>
        public string Start()
        {
            return Start(Launcher(app));
        }

        /// <summary>Starts the UI thread and this activity (a test may begin at any page); gives the screen once idle.</summary>
        public string Start(Type activity)
        {
            StandIn.Reset();
            toastMostrati = 0;
            ui = new Thread(StandIn.RunLoop);
            ui.IsBackground = true;
            ui.Name = "UI thread";
            ui.Start();
            StandIn.Start(activity);
            return Dopo(null);
        }

        /// <summary>Carries out one command; gives the screen after it (with a "! ..." line when the command could not be done).</summary>
        public string Run(string command)
        {
            var riga = command.Trim();
            var spazio = riga.IndexOf(' ');
            var verbo = spazio < 0 ? riga : riga.Substring(0, spazio);
            var resto = spazio < 0 ? "" : riga.Substring(spazio + 1).Trim();
            string esito;
            switch (verbo)
            {
                case "screen":
                    esito = null;
                    break;
                case "wait":
                    Thread.Sleep(TimeSpan.FromSeconds(double.Parse(resto, CultureInfo.InvariantCulture)));
                    esito = null;
                    break;
                case "start":
                    esito = Avvia(resto);
                    break;
                case "quit":
                    StandIn.Stop();
                    return "";
                case "tap":
                case "type":
                case "check":
                case "item":
                case "hold":
                case "select":
                case "back":
                case "menu":
                case "dialog":
                    esito = SuUi(() => Esegui(verbo, resto));
                    break;
                default:
                    esito = "unknown command: " + verbo;
                    break;
            }
            return Dopo(esito);
        }

        /// <summary>The screen: the activity and its visible views, the dialogs over it, the popup menu, the toasts since the last screen.</summary>
        public string Screen()
        {
            if (StandIn.Stopped)
            {
                return Disegna();
            }
            string schermo = null;
            StandIn.Post(() => schermo = Disegna());
            StandIn.WaitIdle(Timeout);
            return schermo ?? Disegna();
        }

        public void Dispose()
        {
            StandIn.Stop();
            if (ui != null)
            {
                ui.Join(Timeout);
            }
        }

        string Avvia(string nome)
        {
            var tipo = app.GetTypes().FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && !t.IsAbstract && (t.Name == nome || t.FullName == nome));
            if (tipo == null)
            {
                return "no activity " + nome;
            }
            StandIn.Start(tipo);
            return null;
        }

        string SuUi(Func<string> azione)
        {
            string esito = null;
            StandIn.Post(() => esito = azione());
            StandIn.WaitIdle(Timeout);
            return esito;
        }

        string Dopo(string esito)
        {
            var inattivo = StandIn.WaitIdle(Timeout);
            if (StandIn.Crash != null)
            {
                throw new CrashException(StandIn.Crash);
            }
            var testo = new StringBuilder();
            if (esito != null)
            {
                testo.AppendLine("! " + esito);
            }
            if (!inattivo)
            {
                testo.AppendLine("! the UI thread is still busy");
            }
            testo.Append(Screen());
            return testo.ToString();
        }

        /// <summary>Runs on the UI thread: what a user's touch or key does.</summary>
        string Esegui(string verbo, string resto)
        {
            if (verbo == "back")
            {
                StandIn.Back();
                return null;
            }
            if (verbo == "menu")
            {
                var voce = StandIn.MenuItems.FirstOrDefault(v => NomeId(v.ItemId) == resto || v.TitleFormatted.ToString() == resto);
                if (voce == null)
                {
                    return "no menu item " + resto + " shown";
                }
                StandIn.ClickMenuItem(voce.ItemId);
                return null;
            }
            if (verbo == "dialog")
            {
                return Dialogo(resto);
            }
            string errore;
            if (verbo == "type")
            {
                var spazio = resto.IndexOf(' ');
                var campo = Trova<TextView>(spazio < 0 ? resto : resto.Substring(0, spazio), out errore, typeof(EditText));
                if (campo != null)
                {
                    StandIn.Type(campo, spazio < 0 ? "" : resto.Substring(spazio + 1));
                }
                return errore;
            }
            if (verbo == "item" || verbo == "hold" || verbo == "select")
            {
                var parti = resto.Split(' ');
                var lista = verbo != "select" ? Trova<ListView>(parti[0], out errore) : Trova<AdapterView>(parti[0], out errore);
                int n;
                if (lista == null)
                {
                    return errore;
                }
                if (parti.Length < 2 || !int.TryParse(parti[1], out n) || n < 0 || n >= lista.Count)
                {
                    return parti[0] + " has no row " + (parti.Length < 2 ? "" : parti[1]);
                }
                var righe = lista as ListView;
                if (righe == null)
                {
                    lista.SetSelection(n);
                }
                else if (verbo == "hold")
                {
                    StandIn.LongClickItem(righe, n);
                }
                else
                {
                    righe.PerformItemClick(righe.GetChildAt(n), n, righe.Adapter.GetItemId(n));
                }
                return null;
            }
            var vista = verbo == "check" ? Trova<CompoundButton>(resto, out errore) : Trova<View>(resto, out errore);
            if (vista != null && !vista.PerformClick() && vista is ViewGroup)
            {
                // a container that takes no click stands for the one button inside it
                vista = Dentro(vista, typeof(Button), resto, out errore);
                if (vista != null)
                {
                    vista.PerformClick();
                }
            }
            return errore;
        }

        /// <summary>Presses a button of the top dialog: one of its own (OK, Cancel), or a button, radio button or check box of its content, by text.</summary>
        string Dialogo(string testo)
        {
            var dialogo = StandIn.Dialogs.LastOrDefault();
            if (dialogo == null)
            {
                return "no dialog shown";
            }
            if (StandIn.Press(dialogo, testo))
            {
                return null;
            }
            var pulsante = Visibili(StandIn.ContentOf(dialogo)).OfType<Button>().FirstOrDefault(b => b.Text == testo);
            if (pulsante == null)
            {
                return "the dialog has no button " + testo;
            }
            if (!pulsante.Enabled)
            {
                return testo + " is disabled";
            }
            pulsante.PerformClick();
            return null;
        }

        /// <summary>The view named (by id, or by text) among those shown: in the top dialog when one shows, else in the activity; null, with the reason, when there is none that a user could touch.</summary>
        T Trova<T>(string nome, out string errore, Type tipo = null) where T : View
        {
            var dialogo = StandIn.Dialogs.LastOrDefault();
            var radice = dialogo != null ? StandIn.ContentOf(dialogo) : StandIn.ContentOf(StandIn.Current);
            var viste = Visibili(radice).ToList();
            var trovate = viste.Where(v => Nomi(v).Contains(nome)).ToList();
            var indice = 0;
            var m = Regex.Match(nome, @"^(.*) (\d+)$");
            if (trovate.Count == 0 && m.Success)
            {
                trovate = viste.Where(v => Nomi(v).Contains(m.Groups[1].Value)).ToList();
                indice = int.Parse(m.Groups[2].Value);
            }
            errore = null;
            if (indice >= trovate.Count)
            {
                errore = "no view " + nome + " shown" + (dialogo != null ? " in the dialog" : "");
            }
            else if (!(trovate[indice] is T) && trovate[indice] is ViewGroup)
            {
                return (T)Dentro(trovate[indice], tipo ?? typeof(T), nome, out errore);
            }
            else if (!(trovate[indice] is T))
            {
                errore = nome + " is a " + trovate[indice].GetType().Name;
            }
            else if (!trovate[indice].Enabled)
            {
                errore = nome + " is disabled";
            }
            return errore == null ? (T)trovate[indice] : null;
        }

        /// <summary>
        /// The one view of a kind inside a container named (the field or button that the app's
        /// controls add to their placeholder without id); null, with the reason, when there is none
        /// or more than one, or it is disabled.
        /// </summary>
        View Dentro(View contenitore, Type tipo, string nome, out string errore)
        {
            var dentro = Visibili(contenitore).Skip(1).Where(tipo.IsInstanceOfType).ToList();
            errore = dentro.Count != 1 ? nome + " holds " + dentro.Count + " " + tipo.Name + " views"
                : !dentro[0].Enabled ? nome + " is disabled" : null;
            return errore == null ? dentro[0] : null;
        }

        /// <summary>The names by which a view can be named: its id's, and its text.</summary>
        IEnumerable<string> Nomi(View vista)
        {
            var nome = NomeId(vista.Id);
            if (nome != null)
            {
                yield return nome;
            }
            var testo = vista as TextView;
            if (testo != null && testo.Text.Length > 0)
            {
                yield return testo.Text;
            }
        }

        /// <summary>The view and those below it, in order, leaving out what is not visible.</summary>
        static IEnumerable<View> Visibili(View vista)
        {
            if (vista == null || vista.Visibility != ViewStates.Visible)
            {
                yield break;
            }
            yield return vista;
            var gruppo = vista as ViewGroup;
            if (gruppo == null)
            {
                yield break;
            }
            for (int i = 0; i < gruppo.ChildCount; i++)
            {
                foreach (var figlia in Visibili(gruppo.GetChildAt(i)))
                {
                    yield return figlia;
                }
            }
        }

        /// <summary>The Resource.Id name of an id, "#n" for an id that has none, null for no id.</summary>
        string NomeId(int id)
        {
            if (id == View.NoId)
            {
                return null;
            }
            return StandIn.ResourceName(app, "Id", id) ?? "#" + id;
        }

        string Disegna()
        {
            var testo = new StringBuilder();
            if (StandIn.ExitCode != null)
            {
                testo.AppendLine("exited: " + StandIn.ExitCode);
            }
            var activity = StandIn.Current;
            testo.AppendLine("activity: " + (activity == null ? "(none)" : activity.GetType().Name));
            if (activity != null)
            {
                Disegna(testo, StandIn.ContentOf(activity), 1);
            }
            foreach (var dialogo in StandIn.Dialogs)
            {
                var riga = "dialog: " + dialogo.GetType().Name;
                if (StandIn.TitleOf(dialogo) != null)
                {
                    riga += " \"" + Una(StandIn.TitleOf(dialogo)) + "\"";
                }
                if (StandIn.MessageOf(dialogo) != null)
                {
                    riga += " message \"" + Una(StandIn.MessageOf(dialogo)) + "\"";
                }
                if (StandIn.ButtonsOf(dialogo).Count > 0)
                {
                    riga += " buttons [" + string.Join("] [", StandIn.ButtonsOf(dialogo)) + "]";
                }
                testo.AppendLine(riga);
                Disegna(testo, StandIn.ContentOf(dialogo), 1);
            }
            var voci = StandIn.MenuItems;
            if (voci.Count > 0)
            {
                testo.AppendLine("menu: " + string.Join(" | ", voci.Select(v => NomeId(v.ItemId) + " \"" + v.TitleFormatted + "\"")));
            }
            var toasts = StandIn.Toasts;
            for (; toastMostrati < toasts.Count; toastMostrati++)
            {
                testo.AppendLine("toast: " + Una(toasts[toastMostrati]));
            }
            return testo.ToString();
        }

        /// <summary>One line a view: id name, type, text, state and background colour; a container without id gives no line of its own.</summary>
        void Disegna(StringBuilder testo, View vista, int livello)
        {
            if (vista == null || vista.Visibility != ViewStates.Visible)
            {
                return;
            }
            var descrizione = Descrivi(vista);
            if (descrizione != null)
            {
                testo.Append(' ', livello * 2).AppendLine(descrizione);
                livello++;
            }
            var gruppo = vista as ViewGroup;
            if (gruppo == null || vista is Spinner)
            {
                return;
            }
            for (int i = 0; i < gruppo.ChildCount; i++)
            {
                if (vista is ListView)
                {
                    testo.Append(' ', livello * 2).AppendLine("[" + i + "]");
                    Disegna(testo, gruppo.GetChildAt(i), livello + 1);
                }
                else
                {
                    Disegna(testo, gruppo.GetChildAt(i), livello);
                }
            }
        }

        string Descrivi(View vista)
        {
            var parti = new List<string>();
            var nome = NomeId(vista.Id);
            if (nome != null)
            {
                parti.Add(nome);
            }
            parti.Add(vista.GetType().Name);
            var spunta = vista as CompoundButton;
            if (spunta != null)
            {
                parti.Add(spunta.Checked ? "[x]" : "[ ]");
            }
            var testo = vista as TextView;
            if (testo != null)
            {
                var mostrato = testo.TransformationMethod is PasswordTransformationMethod ? new string('*', testo.Text.Length) : testo.Text;
                parti.Add("\"" + Una(mostrato) + "\"");
            }
            var immagine = vista as ImageView;
            if (immagine != null && StandIn.ImageOf(immagine) != null)
            {
                parti.Add("image " + StandIn.ImageOf(immagine));
            }
            var barra = vista as ProgressBar;
            if (barra != null)
            {
                parti.Add(barra.Progress + "/" + barra.Max);
            }
            var spinner = vista as Spinner;
            if (spinner != null)
            {
                var elementi = Enumerable.Range(0, spinner.Count).Select(i => Una(spinner.GetItemAtPosition(i).ToString()));
                parti.Add("selected " + spinner.SelectedItemPosition + " of [" + string.Join(" | ", elementi) + "]");
            }
            var lista = vista as ListView;
            if (lista != null)
            {
                parti.Add("(" + lista.Count + " rows)");
            }
            if (!vista.Enabled)
            {
                parti.Add("disabled");
            }
            if (StandIn.BackgroundOf(vista) != null)
            {
                parti.Add("background " + StandIn.BackgroundOf(vista));
            }
            var contenitore = vista is ViewGroup && !(vista is AdapterView);
            return contenitore && nome == null ? null : string.Join(" ", parti);
        }

        static string Una(string testo)
        {
            return testo.Replace("\r", "").Replace("\n", "\\n");
        }
    }
}
