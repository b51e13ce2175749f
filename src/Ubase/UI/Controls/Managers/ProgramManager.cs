/*
 * Holds static app-wide state: a progress dialog fed by the Bluetooth and TCP connectors' Progress
 * events, two timers that check licence and internet status through WsCloud, and the shutdown
 * path. The static constructor wires the handler, creates both timers and the shared
 * EditViewModel, and AvviaTimerLicenza then starts the checks. A failed licence check, or too long
 * offline, ends in Spegni, which stops the timers, counts down through the same dialog and calls
 * Esci to exit. Dialog and navigation work dereferences ActivityCorrente, so it must be set first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;

using Android.App;
using Android.Content;
using Android.Views.InputMethods;
using Android.Widget;

using Timer = System.Timers.Timer;

using TELVIDEX.Ubase.Cloud.Client;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.IConnector;
using TELVIDEX.Ubase.Manager;
using TELVIDEX.Ubase.Traduzioni;
using TELVIDEX.Ubase.UI.ViewModel;
using TELVIDEX.Ubase.Utility;
using TELVIDEX.Andorid.Ubase.UI.ViewModel;

namespace TELVIDEX.Ubase.UI.Controls.Managers
{
    public class ProgramManager : TELVIDEX.Android.Utility.ProgramManagerBase
    {
        /// <summary>
        /// Last non-empty progress message; an event with a null or empty message reuses it.
        /// </summary>
        static String messaggio;
        static ProgramManager()
        {
            // The event can be raised from a timer thread (see Spegni), so all dialog work is
            // posted to the UI thread of ActivityCorrente.
            ProgressHandler p=new ProgressHandler((impianto, i, max, msg) =>
              {
                  ActivityCorrente.RunOnUiThread(() =>
                  {
                      var d = ProgressCorrente;
                      // The dialog is rebuilt when it is missing, hidden or owned by an older
                      // activity, so it never shows over a finished activity. A hidden one of this
                      // activity is dismissed, so its window does not stay with the activity.
                      if (d == null || !d.IsShowing || d.OwnerActivity != ActivityCorrente)
                      {
                          // A dialog owned by a different activity is only hidden, not dismissed.
                          if (d != null && d.OwnerActivity == ActivityCorrente) d.Dismiss();
                          else if (d != null) d.Hide();
                          d = new ProgressDialog(ActivityCorrente);
                          d.OwnerActivity = ActivityCorrente;
                          ProgressCorrente = d;
                          d.SetCancelable(false);
                      }
                      // A max of -1 asks for the dialog to be hidden, so it returns before Show
                      // and leaves the message unchanged.
                      if (max == -1) { d.Hide(); return; }
                      d.Show();
                      if (String.IsNullOrEmpty(msg)) msg = messaggio;
                      else messaggio = msg;
                      // A finished step (i equal to max, e.g. 4 of 4) shows the message with no
                      // percentage and an indeterminate bar.
                      if (i == max)
                      {
                          d.SetMessage(msg + "... ");
                          d.Indeterminate = true;
                      }
                      else
                      {
                          // For i = 1 and max = 4 the bar gets Max 4 and Progress 1, and the text
                          // adds Funzioni.GetPercentuale(1, 4) and a percent sign.
                          d.SetMessage(msg + "... " + Funzioni.GetPercentuale(i, max) + "%");
                          d.Indeterminate = false;
                          d.Max = max;
                          d.Progress = i;
                      }
                  });
              });

            ConnectorManager.BlueTooth.Progress += p;
            ConnectorManager.TCP.Progress += p;

            // Licence checks every 30 s and internet checks every 60 s; neither starts until
            // AvviaTimerLicenza.
            timerLicenza = new Timer(30*1000);
            timerConnessione = new Timer(60 * 1000);

            // Both timers share one handler, which tells them apart by sender.
            timerLicenza.Elapsed += new System.Timers.ElapsedEventHandler(timerConnessione_Elapsed);
            timerConnessione.Elapsed += new System.Timers.ElapsedEventHandler(timerConnessione_Elapsed);
            editModel = new EditViewModel();
        }

        /// <summary>
        /// Set while a check runs, so a tick from either timer arriving during a slow WsCloud call
        /// returns at once.
        /// </summary>
        static bool timerUpdating;

        static void timerConnessione_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (timerUpdating) return;
            timerUpdating = true;
            // While the discovery model has a command in progress the tick does nothing, and the
            // next tick tries again.
            if (!ModelsManager.DiscoveryModel.CommandBusy)
                if (sender == timerLicenza) ControllaLicenza(); else ControllaInternet(true);
            timerUpdating = false;
        }

        public static void AvviaTimerLicenza()
        {
            timerLicenza.Start();
            timerConnessione.Start();
        }

        /// <summary>
        /// Asks WsCloud for the key tied to the stored credentials, the Bluetooth MAC and the
        /// machine name. Invalid credentials, no activation or an internal error show an error and
        /// shut down; NonSelfRegistered clears IsActivated and opens the activation page unless it
        /// is already current. Other states change nothing.
        /// </summary>
        public static void ControllaLicenza()
        {
            var modit = ConnectorManager.BlueTooth.Impostazioni.MAC;
            var ch = WsCloud.GetChiave(AttivazioneManager.Username, AttivazioneManager.Password, modit, Environment.MachineName, AttivazioneManager.CodiceCD, AttivazioneManager.SerialNumber);
            switch (ch.Stato)
            {
                case TELVIDEX.Android.Cloud.Client.CloudServiceReference.StatoOperazione.CredenzialiNonValide:
                case TELVIDEX.Android.Cloud.Client.CloudServiceReference.StatoOperazione.NonAttivato:
                case TELVIDEX.Android.Cloud.Client.CloudServiceReference.StatoOperazione.ErroreInterno:
                    ErroreManager.Errore(Testi.ExceptionAttivazione);
                    Spegni();
                    break;
                case TELVIDEX.Android.Cloud.Client.CloudServiceReference.StatoOperazione.NonSelfRegistered:
                    IsActivated = false;
                    if (ActivityCorrente.GetType() != typeof(TELVIDEX.Android.Ubase.UI.AttivazionePage))
                        TELVIDEX.Android.Ubase.UI.Managers.NavigationManager.Naviga(typeof(TELVIDEX.Android.Ubase.UI.AttivazionePage));
                    break;
            }
        }


        /// <summary>
        /// Tracks offline time in Impostazioni.SenzaInternet: an online or demo state resets it to
        /// zero, OKoffline adds one minute when aggiornaOre is true, matching the 60 s timer, and
        /// the other states leave it alone.
        /// </summary>
        public static void ControllaInternet(bool aggiornaOre)
        {
            var modit = ConnectorManager.BlueTooth.Impostazioni.MAC;
            var ch = WsCloud.GetChiave(AttivazioneManager.Username, AttivazioneManager.Password, modit, Environment.MachineName, AttivazioneManager.CodiceCD, AttivazioneManager.SerialNumber);
            switch (ch.Stato)
            {
                case TELVIDEX.Android.Cloud.Client.CloudServiceReference.StatoOperazione.DemoDellamico:
                case TELVIDEX.Android.Cloud.Client.CloudServiceReference.StatoOperazione.OKfull:
                case TELVIDEX.Android.Cloud.Client.CloudServiceReference.StatoOperazione.DemoScaduta:
                    Android.Managers.ImpostazioniManager.Impostazioni.SenzaInternet = new TimeSpan(0, 0, 0);
                    Android.Managers.ImpostazioniManager.Salva();
                    break;
                case TELVIDEX.Android.Cloud.Client.CloudServiceReference.StatoOperazione.OKoffline:
                    if (aggiornaOre)
                    {
                        Android.Managers.ImpostazioniManager.Impostazioni.SenzaInternet = Android.Managers.ImpostazioniManager.Impostazioni.SenzaInternet.Add(TimeSpan.FromMinutes(1));
                        Android.Managers.ImpostazioniManager.Salva();
                    }
                    // TotalHours is truncated, e.g. 90 offline ticks give 1 h 30 min and
                    // oreutilizzate 1; shutdown needs the whole hours to reach
                    // Costanti.maxOreSenza.
                    var oreutilizzate = (int)Android.Managers.ImpostazioniManager.Impostazioni.SenzaInternet.TotalHours;
                    var orerimanenti = TimeSpan.FromHours(Costanti.maxOreSenza) - Android.Managers.ImpostazioniManager.Impostazioni.SenzaInternet;
                    if (oreutilizzate >= Costanti.maxOreSenza)
                    {
                        ErroreManager.Errore(Testi.AttivazioneTempoScaduto);
                        Spegni();
                    }
                    break;
                case TELVIDEX.Android.Cloud.Client.CloudServiceReference.StatoOperazione.NonAttivato:
                case TELVIDEX.Android.Cloud.Client.CloudServiceReference.StatoOperazione.NonSelfRegistered:
                case TELVIDEX.Android.Cloud.Client.CloudServiceReference.StatoOperazione.CredenzialiNonValide:
                case TELVIDEX.Android.Cloud.Client.CloudServiceReference.StatoOperazione.ErroreInterno:
                    break;
            }


        }
        /// <summary>
        /// Stopping the timers first keeps new checks from starting during shutdown. The calling
        /// thread then blocks about 7 s: a 3 s pause, then four steps (0 to 3 of max 4) one second
        /// apart with Testi.Esci; since j never reaches max, each step shows a percentage.
        /// </summary>
        private static void Spegni()
        {
            timerLicenza.Stop();
            timerConnessione.Stop();
            Java.Lang.Thread.Sleep(3000);
            int max = 4;
            for (var j = 0; j < max; j++)
            {
                ConnectorManager.Attivo.RaiseProgress(null, j, max, Testi.Esci);
                Java.Lang.Thread.Sleep(1000);
            }
            Esci();
        }



        public static DateTime LastDiscovery { get; set; }
        public static TipoOggetto LastPagina { get; set; }
        public static Boolean IsLoggedIn { get; set; }
        public static Boolean IsActivated { get; set; }
        static Boolean isdemo = false;
        public static Boolean IsDemo { get { return isdemo; } set { isdemo = value; } }
        public static TipoLogin LoginTipo { get; set; }

        public static IEnumerable<String> GetRisorse()
        {
            // Uses the calling assembly, so each caller lists its own embedded resources, not
            // those of this class's assembly.
            var assemblyChiamante = Assembly.GetCallingAssembly();
            return assemblyChiamante.GetManifestResourceNames();
        }

        public static Stream GetRisorse(String nome)
        {
            var assemblyChiamante = Assembly.GetCallingAssembly();
            // Matches by suffix, so a bare file name finds a namespaced resource; the first match
            // in manifest order wins, and First throws InvalidOperationException when none ends
            // with nome.
            var nomeRisorsa = assemblyChiamante.GetManifestResourceNames().First(ax => ax.EndsWith(nome));
            return assemblyChiamante.GetManifestResourceStream(nomeRisorsa);
        }

        static EditViewModel editModel;
        static System.Timers.Timer timerLicenza;
        static System.Timers.Timer timerConnessione;

        public static EditViewModel EditViewModel { get { return editModel; } }

        internal static void NascondiTastiera()
        {
            if (ActivityCorrente.CurrentFocus == null) return;
            InputMethodManager imm = (InputMethodManager)ActivityCorrente.GetSystemService(Context.InputMethodService);
            // NotAlways leaves the keyboard up if it was shown with the forced flag.
            imm.HideSoftInputFromWindow(ActivityCorrente.CurrentFocus.WindowToken, HideSoftInputFlags.NotAlways);
        }

        /// <summary>
        /// Turns off the Bluetooth client, finishes the current activity and those below it with
        /// the same affinity, then ends the process with code 0, so nothing after this call runs.
        /// </summary>
        internal static void Esci()
        {
            TELVIDEX.Android.BlueTooth.BlueToothClient.Spegni();
            ActivityCorrente.Finish();
            ActivityCorrente.FinishAffinity();
            ActivityCorrente.Dispose();
            Java.Lang.JavaSystem.Exit(0);
        }

        public static bool IsOrizzontale { get; set; }
    }
}
