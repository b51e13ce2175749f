// Stand-in of Mono.Android's Android.Runtime namespace, and the UI thread that the host runs:
// its queue, the activities started, the dialogs and menu shown, the toasts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Widget;

namespace Android.Runtime
{
    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    public static class ResourceIdManager
    {
        /// <summary>The ids are the generated constants as they are; there is nothing to update.</summary>
        public static void UpdateIdValues()
        {
        }
    }

    /// <summary>The UI thread (a queue run by the host's loop) and what it shows.</summary>
    internal static class Ui
    {
        static readonly object sync = new object();
        static readonly Queue<Action> coda = new Queue<Action>();
        static Thread thread;
        static bool occupato;
        static bool fermo;
        static int generazione;

        internal static readonly List<Activity> Attivita = new List<Activity>();
        internal static readonly List<Dialog> Dialoghi = new List<Dialog>();
        internal static readonly List<string> Toasts = new List<string>();
        internal static PopupMenu Menu;
        internal static int? CodiceUscita;
        internal static Exception Crash;

        internal static object Sync
        {
            get { return sync; }
        }

        internal static bool SuThreadUi
        {
            get { return Thread.CurrentThread == thread; }
        }

        internal static void Azzera()
        {
            lock (sync)
            {
                generazione++;
                Monitor.PulseAll(sync);
                coda.Clear();
                thread = null;
                occupato = false;
                fermo = false;
                Attivita.Clear();
                Dialoghi.Clear();
                Toasts.Clear();
                Menu = null;
                CodiceUscita = null;
                Crash = null;
            }
            Android.Content.Res.Pacchetto.DimenticaTutti();
        }

        internal static void Posta(Action azione)
        {
            lock (sync)
            {
                coda.Enqueue(azione);
                Monitor.PulseAll(sync);
            }
        }

        /// <summary>As runOnUiThread: at once on the UI thread, posted from any other.</summary>
        internal static void Esegui(Action azione)
        {
            if (SuThreadUi)
            {
                azione();
            }
            else
            {
                Posta(azione);
            }
        }

        /// <summary>
        /// Runs the queue on the calling thread until Ferma, an exit, an exception that nothing
        /// caught (the app crashed), or Azzera (which hands the queue to the next loop).
        /// </summary>
        internal static void Ciclo()
        {
            int mia;
            lock (sync)
            {
                thread = Thread.CurrentThread;
                mia = generazione;
            }
            while (true)
            {
                Action azione;
                lock (sync)
                {
                    while (coda.Count == 0 && !fermo && mia == generazione)
                    {
                        Monitor.Wait(sync);
                    }
                    if (fermo || mia != generazione)
                    {
                        Monitor.PulseAll(sync);
                        return;
                    }
                    azione = coda.Dequeue();
                    occupato = true;
                }
                Exception crash = null;
                try
                {
                    azione();
                }
                catch (StandIn.ExitException)
                {
                }
                catch (Exception e)
                {
                    // Where Android would kill the app, the exception is only kept in Crash and
                    // the loop stops, while every other thread keeps running.
                    crash = e;
                }
                lock (sync)
                {
                    if (mia == generazione)
                    {
                        occupato = false;
                        if (crash != null)
                        {
                            Crash = crash;
                            fermo = true;
                        }
                    }
                    Monitor.PulseAll(sync);
                }
            }
        }

        internal static void Ferma()
        {
            lock (sync)
            {
                fermo = true;
                Monitor.PulseAll(sync);
            }
        }

        internal static bool Fermo
        {
            get
            {
                lock (sync)
                {
                    return fermo;
                }
            }
        }

        /// <summary>Waits until nothing is queued or running on the UI thread (or the loop has stopped).</summary>
        internal static bool AttendiInattivo(TimeSpan attesa)
        {
            var fine = DateTime.UtcNow + attesa;
            lock (sync)
            {
                while ((coda.Count > 0 || occupato) && !fermo)
                {
                    var resta = fine - DateTime.UtcNow;
                    if (resta <= TimeSpan.Zero || !Monitor.Wait(sync, resta))
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        internal static void Esci(int codice)
        {
            bool parcheggia;
            lock (sync)
            {
                CodiceUscita = codice;
                fermo = true;
                Monitor.PulseAll(sync);
                parcheggia = thread != null && thread.IsAlive && Thread.CurrentThread != thread;
            }
            Console.Out.Flush();
            if (parcheggia)
            {
                // Unlike an exit on Android, the process goes on: a caller on another thread,
                // while the loop's thread is alive, sleeps here forever; any other caller gets an
                // ExitException, which Ciclo catches when it is thrown on the UI thread.
                Thread.Sleep(Timeout.Infinite);
            }
            throw new StandIn.ExitException(codice);
        }

        internal static Activity Corrente
        {
            get
            {
                lock (sync)
                {
                    return Attivita.LastOrDefault();
                }
            }
        }

        internal static void Avvia(Type tipo)
        {
            Posta(() =>
            {
                var attivita = (Activity)Activator.CreateInstance(tipo);
                lock (sync)
                {
                    Attivita.Add(attivita);
                }
                attivita.Crea();
            });
        }

        internal static void Termina(Activity attivita)
        {
            Posta(() => Distruggi(attivita));
        }

        /// <summary>The activity and those started before it.</summary>
        internal static void TerminaFinoA(Activity attivita)
        {
            Posta(() =>
            {
                List<Activity> sotto;
                lock (sync)
                {
                    var indice = Attivita.IndexOf(attivita);
                    sotto = Attivita.Take(indice + 1).ToList();
                }
                foreach (var a in sotto)
                {
                    Distruggi(a);
                }
            });
        }

        /// <summary>The activity goes, with its dialogs and menu; then OnDestroy.</summary>
        static void Distruggi(Activity attivita)
        {
            lock (sync)
            {
                if (!Attivita.Remove(attivita))
                {
                    return;
                }
                foreach (var dialogo in Dialoghi.Where(d => d.Context == attivita).ToList())
                {
                    dialogo.IsShowing = false;
                    Dialoghi.Remove(dialogo);
                }
                if (Menu != null && Menu.Contesto == attivita)
                {
                    Menu = null;
                }
            }
            attivita.Distruggi();
        }

        internal static void MostraDialogo(Dialog dialogo)
        {
            lock (sync)
            {
                Dialoghi.Remove(dialogo);
                Dialoghi.Add(dialogo);
                dialogo.IsShowing = true;
            }
        }

        internal static void ChiudiDialogo(Dialog dialogo)
        {
            lock (sync)
            {
                Dialoghi.Remove(dialogo);
                dialogo.IsShowing = false;
            }
        }

        internal static void MostraMenu(PopupMenu menu)
        {
            lock (sync)
            {
                Menu = menu;
            }
        }

        internal static bool ChiudiMenu(PopupMenu menu)
        {
            lock (sync)
            {
                if (Menu != menu)
                {
                    return false;
                }
                Menu = null;
                return true;
            }
        }

        internal static void Toast(string testo)
        {
            lock (sync)
            {
                Toasts.Add(testo);
            }
            // The toast is only recorded and written to the console: nothing is shown, and it
            // never expires as on Android.
            Console.WriteLine("toast: " + testo);
        }
    }
}
