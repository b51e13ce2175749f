/*
 * Drives a remote-programming unit from a view model: each operation started by Avvia runs on a
 * worker thread, opens the connection through a lazily built UProgManager, sends a start command,
 * then polls the unit with "FF" and reacts to the two-character code at the start of each reply.
 * Replies update the bound properties Messaggio, Immagine, MostraRipeti and ConReplay, which raise
 * change notifications for the UI, and some operations store the remote on the current receiver
 * through SchedaManager. The worker and the UI share the flags fine and restart, the last reply in
 * feedback, and a ManualResetEvent: AttendiConferma blocks the worker until the UI calls Conferma,
 * Restart reruns an operation while keeping the receiver and seed, and Uscita or Arresta end it.
 * Arresta must run before any wait or confirmation, and Avvia calls it first to make sure of this.
 * Leggi, Scrivi, Ping and the discovery command run on the caller's thread instead.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using TELVIDEX.Ubase.UI.Controls.Managers;

using TELVIDEX.Ubase.UI.Controls.Models;
using TELVIDEX.Ubase.UI.ViewModel;

using TELVIDEX.Ubase.IConnector.Entita;
using TELVIDEX.Ubase.IConnector;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.Utility;
using TELVIDEX.Ubase.Manager;

using TELVIDEX.Android.Managers;
using System.Threading;
using TELVIDEX.Ubase.Traduzioni;

namespace TELVIDEX.Andorid.Ubase.UI.ViewModel
{
    /// <summary>
    /// Extends ImpiantoViewModel with the U-Prog workflows, overrides DiscoveryCommand and
    /// IsWorking, and raises property changes by name through RaiseChanged, so each name string
    /// must match its property exactly for bindings to update.
    /// </summary>
    public class UProgViewModel : ImpiantoViewModel
    {
        /// <summary>
        /// Static, so every instance of this view model shares one manager. The getter builds it
        /// from ImpostazioniManager's URI, password and connector on first use, so changed settings
        /// take effect only after the field is set back to null, as Ping does.
        /// </summary>
        private static UProgManager man;
        public UProgManager Manager
        {
            get
            {
                if (man == null)
                {
                    man = new UProgManager(ImpostazioniManager.Impostazioni.UProgURI, ImpostazioniManager.Impostazioni.UProgPassword, ImpostazioniManager.Impostazioni.UProgConnettore);
                }

                return man;
            }
            set
            {
                man = value;
            }
        }

        /// <summary>
        /// Backs Messaggio, whose setter notifies only when the text actually changes. Assigning
        /// the same text again therefore raises no event, while the += appends in LeggiTelecomando
        /// always produce a new string and always notify.
        /// </summary>
        private string msg;
        public string Messaggio
        {
            get
            {
                return msg;
            }
            set
            {
                if (msg != value)
                {
                    msg = value;
                    RaiseChanged("Messaggio");
                }
            }
        }

        /// <summary>
        /// Unlike Messaggio, the ConReplay setter raises a change on every assignment, even when
        /// the value is unchanged.
        /// </summary>
        private bool conReplay;
        public bool ConReplay
        {
            get
            {
                return conReplay;
            }
            set
            {
                conReplay = value;
                RaiseChanged("ConReplay");
            }
        }

        private string daFare;
        public string OperazioneDaFare
        {
            get
            {
                return daFare;
            }
            set
            {
                if (daFare != value)
                {
                    daFare = value;
                    RaiseChanged("OperazioneDaFare");
                }
            }
        }

        private bool confermaRichiesta;
        public bool ConfermaRichiesta
        {
            get
            {
                return confermaRichiesta;
            }

            set
            {
                if (confermaRichiesta != value)
                {
                    confermaRichiesta = value;
                    RaiseChanged("ConfermaRichiesta");
                }
            }
        }

        /// <summary>
        /// Starts true and is reset to true by Arresta. Operations lower it while they run, and the
        /// end of each worker run in Avvia copies it into MostraRipetiView, so the view sees the
        /// final value only after the operation has finished.
        /// </summary>
        private bool mostraRipeti = true;
        public bool MostraRipeti
        {
            get
            {
                return mostraRipeti;
            }

            set
            {
                if (mostraRipeti != value)
                {
                    mostraRipeti = value;
                    RaiseChanged("MostraRipeti");
                }
            }
        }

        /// <summary>
        /// Reset to false by Arresta and set only at the end of each worker run, so it stays false
        /// while an operation is in progress.
        /// </summary>
        private bool mostraRipetiview = false;
        public bool MostraRipetiView
        {
            get
            {
                return mostraRipetiview;
            }

            set
            {
                if (mostraRipetiview != value)
                {
                    mostraRipetiview = value;
                    RaiseChanged("MostraRipetiView");
                }
            }
        }


        /// <summary>
        /// The setter also asks SitoModel's SchedaModel to refresh UProgReadWrite and
        /// UProgConnesso, so the card screen's bindings follow the connection state. It does this
        /// only when both models exist.
        /// </summary>
        private bool isConnesso = false;
        public bool IsConnesso
        {
            get
            {
                // A connection counts only when the program is activated, or in debug mode.
                return isConnesso && (TELVIDEX.Ubase.UI.Controls.Managers.ProgramManager.IsActivated || Costanti.DebugMode);
            }
            set
            {
                isConnesso = value;
                RaiseChanged("IsConnesso");
                if (ModelsManager.SitoModel != null && ModelsManager.SitoModel.SchedaModel != null)
                {
                    ModelsManager.SitoModel.SchedaModel.RaiseChanged("UProgReadWrite");
                    ModelsManager.SitoModel.SchedaModel.RaiseChanged("UProgConnesso");
                }
            }
        }

        /// <summary>
        /// Holds a bare picture name. The getter passes it through GetImmagine, so a read always
        /// returns at least the "drawable/uprog_" prefix, even after Arresta stores an empty
        /// string.
        /// </summary>
        private string immagine;
        public string Immagine
        {
            get
            {
                return GetImmagine(immagine);
            }
            set
            {
                immagine = value;
                RaiseChanged("Immagine");
            }
        }

        /// <summary>
        /// Builds a drawable resource path and lowercases the whole result. For example "Errore"
        /// gives "drawable/uprog_errore", and a null or empty name gives "drawable/uprog_".
        /// </summary>
        public static string GetImmagine(string immagine)
        {
            return ("drawable/uprog_" + immagine).ToLower();
        }

        private bool mostraDatiRicevente = false;
        public bool MostraDatiRicevente
        {
            get
            {
                return mostraDatiRicevente;
            }
            set
            {
                mostraDatiRicevente = value;
                RaiseChanged("MostraDatiRicevente");
            }
        }

        /// <summary>
        /// Filled only by the search mode of LeggiTelecomando with the site's receivers that know
        /// the remote just read. Arresta sets it back to null.
        /// </summary>
        private IEnumerable<Ricevente> riceventiTrovate;
        public IEnumerable<Ricevente> RiceventiTrovate
        {
            get
            {
                return riceventiTrovate;
            }
            set
            {
                riceventiTrovate = value;
                RaiseChanged("RiceventiTrovate");
            }
        }

        public TipoTasto tipoTasto { get; set; }

        /// <summary>
        /// Created once on first access and reused. Its action returns at once while IsWorking is
        /// true, clears Items, runs a Bluetooth discovery synchronously on the calling thread and
        /// then assigns the new list, and its can-execute predicate always allows it.
        /// </summary>
        private RelayCommand discoveryCommand;
        /// <summary>
        /// Gets the discovery command.
        /// </summary>
        public override RelayCommand DiscoveryCommand
        {
            get
            {
                return discoveryCommand
                    ?? (discoveryCommand = new RelayCommand(
                    param =>
                    {
                        if (IsWorking)
                        {
                            return;
                        }

                        IsWorking = true;

                        if (Items != null)
                        {
                            Items.Clear();
                        }

                        List<Impianto> imps = new List<Impianto>();
                        GetDiscovery(ConnectorManager.BlueTooth, imps);

                        Items = imps;
                        IsWorking = false;
                    },
                    x => true));
            }
        }

        /// <summary>
        /// Switches ConnectorManager's active connector to the one given before asking
        /// ImpiantoManager for available UPROG systems, and that connector stays active afterwards.
        /// A null or empty result leaves the list unchanged.
        /// </summary>
        private void GetDiscovery(IImpiantoConnector connettore, List<Impianto> imps)
        {
            ConnectorManager.Attivo = connettore;
            List<Impianto> ret = TELVIDEX.Ubase.Manager.ImpiantoManager.GetDisponibili(TipoImpianto.UPROG);
            if (ret != null && ret.Count > 0)
            {
                imps.AddRange(ret);
            }
        }

        /// <summary>
        /// Own receiver for the running operation. Master cloning and code cloning create a fresh
        /// one, and Arresta clears it unless a restart is in progress, after which the getter falls
        /// back to the card's selected item.
        /// </summary>
        private Ricevente ric;
        public Ricevente RiceventeCorrente
        {
            get
            {
                // With no receiver of its own, the item currently selected on the card is used.
                // This needs SitoModel and SchedaModel to be non-null.
                if (ric == null && ModelsManager.SitoModel.SchedaModel.ItemCorrente != null)
                {
                    return ModelsManager.SitoModel.SchedaModel.ItemCorrente.Ricevente;
                }
                else
                {
                    return ric;
                }
            }
            private set
            {
                ric = value;
                RaiseChanged("RiceventeCorrente");
            }
        }

        /// <summary>
        /// When this field is unset the getter returns a new empty Ricevente on every call, so
        /// changes made to that returned object are not kept.
        /// </summary>
        private Ricevente rrfake;
        public Ricevente RiceventeCorrenteFaKe
        {
            get
            {
                if (rrfake != null)
                {
                    return rrfake;
                }

                return new Ricevente();
            }
            set
            {
                rrfake = value;
            }
        }

        /// <summary>
        /// Fallback remote used only when no current receiver exists. The setter writes both the
        /// receiver's remote and this field, and the getter prefers the receiver's remote.
        /// </summary>
        private Telecomando tt;
        public Telecomando TelecomandoCorrente
        {
            get
            {
                if (RiceventeCorrente != null)
                {
                    return RiceventeCorrente.TelecomandoCorrente;
                }
                else
                {
                    return tt;
                }
            }
            private set
            {
                if (RiceventeCorrente != null)
                {
                    RiceventeCorrente.TelecomandoCorrente = value;
                }

                tt = value;
            }
        }

        /// <summary>
        /// Fallback community code, with "00" as the default. With no receiver code available,
        /// GetParametroComando therefore inserts "0" at both of its community positions.
        /// </summary>
        private string cc = "00";
        public string CodiceComunita
        {
            get
            {
                if (RiceventeCorrente != null && !string.IsNullOrEmpty(RiceventeCorrente.CodiceComunita))
                {
                    return RiceventeCorrente.CodiceComunita;
                }
                else
                {
                    return cc;
                }
            }
            private set
            {
                if (RiceventeCorrente != null)
                {
                    RiceventeCorrente.CodiceComunita = value;
                }

                cc = value;
            }
        }

        private string ultimoSeed;
        public string UltimoSeed
        {
            get
            {
                // With no seed kept from a previous replacement, the current remote's seed is
                // used. Arresta clears it unless a restart is in progress, so consecutive
                // replacements increment from the last seed written.
                if (string.IsNullOrEmpty(ultimoSeed))
                {
                    // TelecomandoCorrente must be non-null here. This happens in practice through
                    // the master read or the card's selected remote.
                    return TelecomandoCorrente.Seed;
                }
                else
                {
                    return ultimoSeed;
                }
            }
            set
            {
                ultimoSeed = value;
            }
        }

        /// <summary>
        /// Pause in milliseconds used throughout. Uscita sleeps it and then calls Arresta, which
        /// sleeps it again, so a stop blocks its caller for at least 2 seconds. Restart blocks for
        /// the same amount before the new worker starts.
        /// </summary>
        private int attesa = 1000;
        /// <summary>
        /// Held only while the worker is handed to ThreadManager.Start, not for the duration of the
        /// operation itself.
        /// </summary>
        private object thisLock = new object();

        /// <summary>
        /// Set by Restart. It makes Arresta keep the receiver and seed, and makes the
        /// master-cloning and code-cloning routines skip their set-up prompts. Avvia clears it at
        /// the end of each run.
        /// </summary>
        private bool restart = false;
        /// <summary>
        /// Stop flag for every polling loop. The loops set it on terminal codes, and Uscita and
        /// Restart set it from outside.
        /// </summary>
        private bool fine = false;

        /// <summary>
        /// Last reply text and last device response, kept as fields so MostraMessaggio(Telecomando)
        /// can read the community code from the same reply in debug mode.
        /// </summary>
        private string feedback = null;
        private RispostaDispositivo risposta = null;
        /// <summary>
        /// Replaced on every call to Arresta. Conferma or AttendiConferma used before the first
        /// Arresta would dereference null, which Avvia avoids by stopping before it starts.
        /// </summary>
        private ManualResetEvent confermaPremuta;
        private Android.Ubase.UI.UProgPage.Operazione OperazioneInCorso { get; set; }
        public void Avvia(Android.Ubase.UI.UProgPage.Operazione operazione)
        {
            // Assigned before Arresta, so Arresta's LeggiTelecomandoVeloce check looks at the
            // operation now being started. A null operation clears it.
            OperazioneInCorso = operazione;
            // Arresta runs before the null check, so Avvia(null) works as a plain stop.
            Arresta();
            if (operazione == null)
            {
                return;
            }

            lock (thisLock)
            {
                // The body runs on the worker thread. Every routine it calls blocks that thread on
                // device commands, pauses and AttendiConferma, and the property changes it makes
                // are raised from there.
                ThreadManager.Start(() =>
                {
                    Messaggio = Testi.CheckConnettivita;
                    OperazioneDaFare = operazione.Tipo.ToString();
                    ConReplay = operazione.WithReplay;
                    try
                    {
                        // Maps each operation type to a routine and its flags. ClonaRadio adds the
                        // cloned remote over radio. ClonaAggiunta does the same over cable.
                        // ClonaMasterCavo reaches ClonaAggiunta(true, false, true). ClonaFisso
                        // goes through the master flow in replacement mode. A type with no case
                        // ends the run at once.
                        switch (operazione.Tipo)
                        {
                            case Android.Ubase.UI.UProgPage.TipoOperazione.AggiuntaRadio:
                                AggiuntaRadio(operazione.Tasto);
                                break;
                            case Android.Ubase.UI.UProgPage.TipoOperazione.ClonaRadio:
                                ClonaAggiunta(false, true, false);
                                break;
                            case Android.Ubase.UI.UProgPage.TipoOperazione.ClonaAggiunta:
                                ClonaAggiunta(true, true, false);
                                break;
                            case Android.Ubase.UI.UProgPage.TipoOperazione.SostituzioneRadio:
                                // Hides the repeat option for the replacement run. Sostituzione
                                // then sets MostraRipeti to its fixed-code flag before it polls.
                                MostraRipeti = false;
                                Sostituzione(false, false);
                                break;
                            case Android.Ubase.UI.UProgPage.TipoOperazione.SostituzioneFilo:
                                MostraRipeti = false;
                                Sostituzione(true, false);
                                break;
                            case Android.Ubase.UI.UProgPage.TipoOperazione.LeggiTelecomando:
                                LeggiTelecomando();
                                break;
                            case Android.Ubase.UI.UProgPage.TipoOperazione.LeggiTelecomandoVeloce:
                                MostraRipeti = false;
                                LeggiTelecomandoVeloce();
                                break;
                            case Android.Ubase.UI.UProgPage.TipoOperazione.CercaTelecomando:
                                LeggiTelecomando(true);
                                break;

                            case Android.Ubase.UI.UProgPage.TipoOperazione.ClonaConCodice:
                                ClonaConCodice(false);
                                break;

                            case Android.Ubase.UI.UProgPage.TipoOperazione.ClonaConCodiceCavo:
                                ClonaConCodice(true);
                                break;

                            case Android.Ubase.UI.UProgPage.TipoOperazione.ClonaMaster:
                                ClonaAggiuntaMaster(false);
                                break;

                            case Android.Ubase.UI.UProgPage.TipoOperazione.ClonaMasterCavo:
                                ClonaAggiuntaMaster(true);
                                break;

                            case Android.Ubase.UI.UProgPage.TipoOperazione.ClonaFisso:
                                ClonaFisso(false);
                                break;

                            case Android.Ubase.UI.UProgPage.TipoOperazione.ClonaFissoCavo:
                                ClonaFisso(true);
                                break;
                        }
                    }
                    catch (Exception E)
                    {
                        if (Manager != null)
                        {
                            Manager.Disconnetti();
                        }

                        Arresta();

                        LogManager.Write(E);
                    }

                    // The restart flag lasts only one run, so the next Arresta clears the receiver
                    // and seed again.
                    restart = false;

                    MostraRipetiView = MostraRipeti;
                });
            }
        }

        /// <summary>
        /// Clears restart so the following Arresta also drops the receiver and the last seed,
        /// ending the session completely.
        /// </summary>
        public void Uscita()
        {
            fine = true;
            restart = false;
            // Pauses so the running loop can see `fine` before the thread is stopped.
            Thread.Sleep(attesa);
            Arresta();
        }

        /// <summary>
        /// Returns every bound flag to its idle value and installs a fresh confirmation event. It
        /// is called by Avvia before each start, by Uscita, and by the worker's exception handler.
        /// </summary>
        public void Arresta()
        {
            // On a restart the receiver and the last seed are kept so the operation can resume
            // where it left off.
            if (!restart)
            {
                UltimoSeed = "";
                RiceventeCorrente = null;
            }

            ThreadManager.Kill();

            RiceventiTrovate = null;

            MostraDatiRicevente = false;
            MostraRipeti = true;
            MostraRipetiView = false;
            Immagine = "";

            fine = false;
            ConfermaRichiesta = false;

            ConReplay = false;

            if (confermaPremuta != null)
            {
                confermaPremuta.Reset();
            }

            // A new event is created on every stop, so a thread still waiting on the old one is
            // never released by Conferma.
            confermaPremuta = new ManualResetEvent(false);

            try
            {
                // For the fast read, ATTESA_COMANDI is sent to bring the unit out of continuous
                // key reading. Any failure here, including one from building or using the manager,
                // is swallowed so the remaining resets still run.
                if (OperazioneInCorso != null && OperazioneInCorso.Tipo == Android.Ubase.UI.UProgPage.TipoOperazione.LeggiTelecomandoVeloce)
                {
                    Manager.Esegui(UProgManager.FS_RD__ATTESA_COMANDI);
                }
            }
            catch { }

            IsWorking = false;
            ThreadManager.Kill();
            Thread.Sleep(attesa);
        }

        /// <summary>
        /// Calls Connetti only when IsConnesso reads false. Because the getter also requires
        /// activation or debug mode, an unactivated program calls Connetti on every check, still
        /// reads as disconnected and gets the connection error message, so no operation proceeds.
        /// </summary>
        private bool CheckConnessione()
        {
            // `fine` is set during connecting and cleared afterwards, so every polling loop starts
            // with `fine` false.
            fine = true;

            if (!IsConnesso)
            {
                IsConnesso = Manager.Connetti();
                if (!IsConnesso)
                {
                    Messaggio = Testi.ExceptionConnessione + " U-Prog";
                }
            }

            fine = false;

            return IsConnesso;
        }

        /// <summary>
        /// Fills a remote in place from one reply, so the same Telecomando can be refilled by later
        /// replies.
        /// </summary>
        private void FillInfo(Telecomando tel, string feedback)
        {
            // Replies are hex strings whose first two characters are a response code. The codes
            // "6F" and "71" mark a replay remote, and any code starting with "7" is taken as 868
            // MHz, everything else as 433 MHz.
            tel.IsReplay = feedback.StartsWith("6F") || feedback.StartsWith("71");
            tel.Frequenza = feedback.StartsWith("7") ? 868 : 433;
            // Fixed offsets into the reply: the seed is characters 2–9 and the serial number is
            // characters 11–15. Character 16 holds the key pressed and character 17 half of the
            // community code. A reply shorter than 24 characters for a replay remote, or 17
            // otherwise, throws here.
            tel.Seed = feedback.Substring(2, 8);
            tel.SerialNumber = feedback.Substring(11, 5);
            // The label is computed before the replay swap below, so for a replay remote it is
            // based on the serial read at offset 11.
            tel.Etichetta = ProtocolloManager.GetEtichetta(tel);
            tel.IsNonCancellabile = false;

            // For a replay remote the serial read at offset 11 is kept as SerialNumberReplay, and
            // the remote's own serial comes from offset 19.
            tel.SerialNumber = feedback.Substring(11, 5);
            if (tel.IsReplay)
            {
                tel.SerialNumberReplay = tel.SerialNumber;
                tel.SerialNumber = feedback.Substring(19, 5);
            }

            // The key character is converted through two Telecomando.GetTasto overloads: first
            // from the one-character string, then from the resulting TipoTasto into the value
            // stored in TastoPremuto.
            TipoTasto tasto = Telecomando.GetTasto(feedback.Substring(16, 1));
            tel.TastoPremuto = Telecomando.GetTasto(tasto);
            tel.IsNonCancellabile = false;
        }

        private string GetParametroComando(string seed, string serialNumber)
        {
            // Parameter layout: seed, second community character, serial, the literal "E", then
            // the first community character. With seed "A1B2C3D4", community "5F" and serial
            // "12345" it is "A1B2C3D4F12345E5". CodiceComunita must hold at least two characters.
            return seed + CodiceComunita.Substring(1, 1) + serialNumber + "E" + CodiceComunita.Substring(0, 1);
        }

        /// <summary>
        /// For example, a reply whose character 17 is "5" and character 10 is "F" gives "5F".
        /// </summary>
        private string GetCodiceComunita(string feedback)
        {
            // The community code is read as character 17 followed by character 10.
            // GetParametroComando splits it back in reverse order, with index 1 before the serial
            // and index 0 after the "E".
            return feedback.Substring(17, 1) + feedback.Substring(10, 1);
        }

        /// <summary>
        /// Copies the receiver's four output keys onto the cloned remote before saving it. This
        /// requires a resolvable RiceventeCorrente and is reached only from ClonaAggiunta on a
        /// successful finish when aggiungiCorrente is set.
        /// </summary>
        private void AggiungiTelecomando(Telecomando tel)
        {
            tel.Uscita1 = RiceventeCorrente.Tasto1;
            tel.Uscita2 = RiceventeCorrente.Tasto2;
            tel.Uscita3 = RiceventeCorrente.Tasto3;
            tel.Uscita4 = RiceventeCorrente.Tasto4;

            tel.IsNonCancellabile = true;
            // The remote is added at index 0 with the receiver's outputs copied onto it, and
            // marked as not deletable.
            TELVIDEX.Ubase.Manager.SchedaManager.AggiungiTelecomandi(RiceventeCorrente, tel.Etichetta, 1, tel, 0);
        }

        /// <summary>
        /// Builds the multi-line text describing a remote that was read. The replay line appears
        /// only for replay remotes, and debug mode adds the label, the seed and the community code
        /// parsed from the shared feedback field, so this must follow the poll that produced that
        /// reply.
        /// </summary>
        private void MostraMessaggio(Telecomando tel)
        {
            Messaggio =
                    Testi.Telecomando + " : " + tel.SerialNumber + "\r\n" +
                    (tel.IsReplay ? ComandiUProg.ReplayDi + " : " + tel.SerialNumberReplay + "\r\n" : "") +
                    Testi.Tasti + " : " + tel.TastoPremuto + "\r\n" +
                    Testi.Frequenza + " : " + tel.Frequenza + " MHz\r\n" +
                    (Costanti.DebugMode ? "\r\n" + Testi.Etichetta + " : " + tel.Etichetta + "\r\nSeed : " + tel.Seed + "\r\n" + Testi.CodiceComunita + " : " + GetCodiceComunita(feedback) : "");
        }

        /// <summary>
        /// Derives the message and picture from the reply's first two characters and the current
        /// operation. The reply must hold at least two characters and OperazioneInCorso must be
        /// set. The closing one-second pause is what paces most polling loops, since they call this
        /// once per pass.
        /// </summary>
        private void MostraMessaggio(string feedback)
        {
            // While a confirmation is pending the on-screen prompt is left untouched.
            if (ConfermaRichiesta)
            {
                return;
            }

            string codice = feedback.Substring(0, 2);
            bool aggImmagine = true;
            switch (OperazioneInCorso.Tipo)
            {
                case Android.Ubase.UI.UProgPage.TipoOperazione.ClonaRadio:
                case Android.Ubase.UI.UProgPage.TipoOperazione.ClonaConCodice:
                    // For radio and code cloning, replay stays offered for every reply except
                    // FS_ClonaCodice. The first call from ClonaConCodice with that code therefore
                    // turns it off.
                    ConReplay = feedback != UProgManager.FS_ClonaCodice;
                    break;
                case Android.Ubase.UI.UProgPage.TipoOperazione.AggiuntaRadio:
                    // Adding a remote: codes "65" and "67" show the repeat option together with
                    // the "32" picture, and the picture for the code itself is skipped.
                    MostraRipeti = codice == UProgManager.FS_RD__TIPO_TX_STANDARD || codice == UProgManager.FS_RD__TIPO_TX_CLONIX_PART;
                    aggImmagine = !MostraRipeti;
                    if (MostraRipeti)
                    {
                        Immagine = UProgManager.GetImmagine(UProgManager.FS_RD__PROGR_RADIOCOMANDO_OK);
                    }

                    break;
                case Android.Ubase.UI.UProgPage.TipoOperazione.SostituzioneRadio:
                case Android.Ubase.UI.UProgPage.TipoOperazione.SostituzioneFilo:
                    if (codice == UProgManager.FS_RD__PROGR_RADIOCOMANDO_OK)
                    {
                        MostraRipeti = false;
                    }

                    break;
                // Master cloning leaves MostraRipeti as the calling routine set it.
                case Android.Ubase.UI.UProgPage.TipoOperazione.ClonaMaster:
                    break;
                // For other operations the repeat option appears only on PROGR_RADIOCOMANDO_OK, so
                // it is hidden again on every later non-success reply.
                default:
                    MostraRipeti = codice == UProgManager.FS_RD__PROGR_RADIOCOMANDO_OK;
                    break;
            }


            // The text is chosen after MostraRipeti has been settled for this reply, because that
            // value is passed to GetTesto.
            Messaggio = UProgManager.GetTesto(feedback, MostraRipeti);

            if (aggImmagine)
            {
                Immagine = UProgManager.GetImmagine(feedback);
            }

            if (!string.IsNullOrEmpty(Immagine))
            {
                // An image name ending in "errore" always enables the repeat button.
                MostraRipeti = MostraRipeti || Immagine.EndsWith("errore", StringComparison.OrdinalIgnoreCase);
            }

            Thread.Sleep(attesa);
        }

        /// <summary>
        /// Reruns an operation without starting over. With restart set, the Arresta inside Avvia
        /// keeps the receiver and seed, and the cloning routines skip their set-up steps. Together
        /// with Avvia's own stop this blocks the caller for about 2 seconds.
        /// </summary>
        internal void Restart(Android.Ubase.UI.UProgPage.Operazione operazione)
        {
            restart = true;
            fine = true;
            Messaggio = ComandiUProg.Ricomincia;
            // Pauses before restarting so the worker loop can see `fine` and leave.
            Thread.Sleep(attesa);
            fine = false;
            Avvia(operazione);
        }

        /// <summary>
        /// Blocks the worker thread until Conferma is called from the UI.
        /// </summary>
        private void AttendiConferma()
        {
            // Raising ConfermaRichiesta first shows the confirmation to the UI and makes
            // MostraMessaggio(string) leave the prompt alone. The Reset means a Conferma pressed
            // before the prompt appeared is discarded rather than releasing this wait early.
            ConfermaRichiesta = true;
            confermaPremuta.Reset();
            confermaPremuta.WaitOne();
            ConfermaRichiesta = false;
        }


        /// <summary>
        /// Releases a worker blocked in AttendiConferma. When no wait is pending the signal is
        /// cleared by the next AttendiConferma, so it has no effect.
        /// </summary>
        internal void Conferma()
        {
            confermaPremuta.Set();
        }

        /// <summary>
        /// Assigns the key to one of the four outputs. Any value outside 1 to 4 leaves the remote
        /// unchanged.
        /// </summary>
        private void SetTasto(Telecomando tel, int uscita, TipoTasto tasto)
        {
            switch (uscita)
            {
                case 1:
                    tel.Uscita1 = tasto;
                    break;
                case 2:
                    tel.Uscita2 = tasto;
                    break;
                case 3:
                    tel.Uscita3 = tasto;
                    break;
                case 4:
                    tel.Uscita4 = tasto;
                    break;
            }
        }

        /// <summary>
        /// Runs on the caller's thread. It reads the unit's own receiver info, checks that its
        /// mapping is compatible with the target through IsUguale, and only then reads into the
        /// given receiver. A null or incompatible reading gives RicevitoreErrato, and a failed read
        /// gives LetturaSbagliata.
        /// </summary>
        public TipoErroreScheda Leggi (Ricevente ricevente)
        {
            TipoErroreScheda ret = TipoErroreScheda.Nessuno;

            IsWorking = true;

            Ricevente r = Manager.GetInfo();
            if (IsUguale(r, ricevente))
            {
                if (!Manager.Leggi(ricevente))
                {
                    ret = TipoErroreScheda.LetturaSbagliata;
                }
            }
            else
            {
                ret = TipoErroreScheda.RicevitoreErrato;
            }

            IsWorking = false;

            return ret;
        }

        /// <summary>
        /// Same flow as Leggi, but writing the given receiver to the unit. A failed write is also
        /// reported as LetturaSbagliata.
        /// </summary>
        public TipoErroreScheda Scrivi(Ricevente ricevente)
        {
            TipoErroreScheda ret = TipoErroreScheda.Nessuno;

            IsWorking = true;

            Ricevente r = Manager.GetInfo();
            if (IsUguale(r, ricevente))
            {
                if (!Manager.Scrivi(ricevente))
                {
                    ret = TipoErroreScheda.LetturaSbagliata;
                }
            }
            else
            {
                ret = TipoErroreScheda.RicevitoreErrato;
            }

            IsWorking = false;

            return ret;
        }

        private bool IsUguale(Ricevente r, Ricevente ricevente)
        {
            // A receiver matches when the mappings are equal or form an accepted pair: F2 or
            // F2_2021 on the device with FCC expected, or FACTORY on the device with
            // CLONE_RICETRASMETTITORE expected. A null device reading never matches.
            if (r != null && 
                (r.Scheda.TipoMappatura == TipoMappatura.MAPPATURA_F2 && ricevente.Scheda.TipoMappatura == TipoMappatura.MAPPATURA_FCC ||
                 r.Scheda.TipoMappatura == ricevente.Scheda.TipoMappatura ||
                 r.Scheda.TipoMappatura == TipoMappatura.MAPPATUTA_F2_2021 && ricevente.Scheda.TipoMappatura == TipoMappatura.MAPPATURA_FCC ||
                 ricevente.Scheda.TipoMappatura == TipoMappatura.CLONE_RICETRASMETTITORE && r.Scheda.TipoMappatura == TipoMappatura.FACTORY))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// While busy it only re-raises IsConnesso so bindings refresh with the current value.
        /// Otherwise it discards the shared manager, forces the Bluetooth connector type on the new
        /// one, and stores the ping result as the connection state.
        /// </summary>
        public void Ping()
        {
            if (IsWorking)
            {
                RaiseChanged("IsConnesso");
                return;
            }

            IsWorking = true;
            // Setting Manager to null makes the getter build a new manager from the current
            // settings before the ping.
            Manager = null;
            Manager.Tipo = TipoConnettore.Bluetooth;
            IsConnesso = Manager.Ping();
            IsWorking = false;
        }

        /// <summary>
        /// The IsWorking override stores the flag without raising a change notification, unlike the
        /// other bound properties here.
        /// </summary>
        private bool isw = false;
        public override bool IsWorking
        {
            get
            {
                return isw;
            }

            set
            {
                isw = value;
            }
        }

        /// <summary>
        /// Plain master cloning that adds the remote. ClonaFisso reaches the same flow with
        /// replacement turned on.
        /// </summary>
        public void ClonaAggiuntaMaster(bool cavo)
        {
            ClonaAggiuntaMaster(cavo, false);
        }

        /// <summary>
        /// Prompts for the cable or radio link, reads the master remote into a new receiver, and
        /// derives the receiver code from its seed. Over radio it then prompts for the destination
        /// remote before either replacing with a fixed code or cloning with master byte order. On a
        /// restart the reading steps are skipped and the kept receiver is reused.
        /// </summary>
        public void ClonaAggiuntaMaster(bool cavo, bool sostituisci)
        {
            ConReplay = false;

            MostraRipeti = false;

            if (!restart)
            {
                MostraMessaggio(UProgManager.FS_CavoRadio);
                AttendiConferma();

                RiceventeCorrente = new Ricevente();
                // Because the receiver was just created, the setter stores the read remote both on
                // it and in the fallback field. If the connection fails the returned remote has no
                // seed, and the Substring below throws, which Avvia's handler catches.
                TelecomandoCorrente = LeggiTelecomando(false);
                // The receiver code is built from the first 8 characters of the master remote's
                // seed, unchanged. ClonaAggiunta later byte-reverses it when needed.
                RiceventeCorrente.CodiceRicevitore = 
                    TelecomandoCorrente.Seed.Substring(0, 2) + 
                    TelecomandoCorrente.Seed.Substring(2, 2) + 
                    TelecomandoCorrente.Seed.Substring(4, 2) + 
                    TelecomandoCorrente.Seed.Substring(6, 2);
            }

            if (!cavo)
            {
                // This branch runs only when `cavo` is false, so the "XR" picture is always
                // chosen.
                Immagine = UProgManager.GetImmagine(cavo ? UProgManager.FS_CollegaCavo : UProgManager.FS_ClonaRadio);
                Messaggio = Messaggio + "\r\n\r\n" + ComandiUProg.ClonaMasterTelecomandoDestinazioneRadio;
                AttendiConferma();
            }

            if (sostituisci)
            {
                Sostituzione(cavo, true);
            }
            else
            {
                ClonaAggiunta(cavo, false, true);
            }

            MostraRipeti = true;
        }

        /// <summary>
        /// Shows the receiver fields so the installer can type the receiver and community codes,
        /// then clones without adding the remote and sends the receiver code unchanged. The
        /// receiver code needs at least 8 characters and the community code at least 2, or the
        /// cloning loop throws.
        /// </summary>
        private void ClonaConCodice(bool cavo)
        {
            MostraRipeti = false;
            MostraDatiRicevente = true;

            MostraMessaggio(UProgManager.FS_ClonaCodice);

            if (!restart)
            {
                if (RiceventeCorrente == null)
                {
                    RiceventeCorrente = new Ricevente();

                    RiceventeCorrente.CodiceRicevitore = string.Empty;
                    RiceventeCorrente.CodiceComunita = string.Empty;
                }

                // Waits for the installer to enter receiver and community codes before cloning.
                AttendiConferma();
            }

            // Cleared before cloning starts. Avvia clears it again when the run ends.
            restart = false;
            ClonaAggiunta(cavo, false, false);
            MostraRipeti = true;
        }

        /// <summary>
        /// Master cloning in fixed-code replacement mode: the remote is saved at its own index with
        /// the master's seed, not added as a new one.
        /// </summary>
        private void ClonaFisso(bool cavo)
        {
            ClonaAggiuntaMaster(cavo, true);
        }

        private void ClonaAggiunta(bool cavo, bool aggiungiCorrente, bool daMaster)
        {
            // Collects the remote's data from a TIPO_TX reply. If the success code arrives without
            // such a reply first, an empty remote is the one saved.
            Telecomando t = new Telecomando();

            // A failed connection returns quietly, leaving the error message set by
            // CheckConnessione.
            if (!CheckConnessione())
            {
                return;
            }

            // Replay is offered only for radio cloning, and never for ClonaMasterCavo or
            // ClonaAggiunta.
            ConReplay = !cavo && OperazioneInCorso.Tipo != Android.Ubase.UI.UProgPage.TipoOperazione.ClonaMasterCavo && OperazioneInCorso.Tipo != Android.Ubase.UI.UProgPage.TipoOperazione.ClonaAggiunta;

            if (cavo)
            {
                MostraMessaggio(daMaster ? UProgManager.FS_CollegaClone : UProgManager.FS_CollegaCavo);
                AttendiConferma();

                // Over cable the installer first confirms the connection and only then is the unit
                // told to start recognition by cable.
                risposta = Manager.Esegui(UProgManager.FS_RD__ATTIVA_RICON_RADIOCOMANDO_VIA_CAVO);
            }
            else
            {
                risposta = Manager.Esegui(UProgManager.FS_RD__ATTIVA_RICON_RADIOCOMANDO_VIA_RADIO);
            }

            // Polling loop: the command "FF" fetches the unit's current state until a terminal
            // code sets `fine`. The "6x" codes end the loop, as does "32", which commits. `fine`
            // is also set from outside by Uscita and Restart to end the loop.
            while (!fine)
            {
                risposta = Manager.Esegui("FF");

                feedback = risposta.Valore;

                // An empty or 1-character reply throws here. The exception is caught in Avvia,
                // which disconnects and stops. Only LeggiTelecomandoVeloce skips empty replies.
                switch (feedback.Substring(0, 2))
                {
                    case UProgManager.FS_RD__TIPO_TX_STANDARD:
                    case UProgManager.FS_RD__TIPO_TX_CLONIX_PART:
                        FillInfo(t, feedback);
                        // The receiver code is reversed in 2-character steps to form the seed:
                        // "11223344" becomes "44332211". The receiver code must hold at least 8
                        // characters, or Substring throws.
                        t.Seed = RiceventeCorrente.CodiceRicevitore.Substring(6, 2) + RiceventeCorrente.CodiceRicevitore.Substring(4, 2) + RiceventeCorrente.CodiceRicevitore.Substring(2, 2) + RiceventeCorrente.CodiceRicevitore.Substring(0, 2);

                        string seed = RiceventeCorrente.CodiceRicevitore;
                        // In master cloning the byte-reversed seed is sent. Otherwise the receiver
                        // code is sent unchanged.
                        if (daMaster)
                        {
                            seed = t.Seed;
                        }

                        // Programming goes by radio unless cavo is set, independently of the
                        // recognition command sent above.
                        string comando = UProgManager.FS_RD__ATTIVA_PROGR_RADIOCOMANDO_VIA_RADIO;
                        if (cavo)
                        {
                            comando = UProgManager.FS_RD__ATTIVA_PROGR_RADIOCOMANDO_VIA_CAVO;
                        }

                        Thread.Sleep(attesa);

                        // The serial sent is the one just read from the remote being programmed,
                        // taken from the reply.
                        string parametro = GetParametroComando(seed, t.SerialNumber);
                        risposta = Manager.Esegui(comando, parametro);
                        Thread.Sleep(attesa);
                        break;
                    case UProgManager.FS_RD__TIPO_TX_INTRIC_PERS:
                    case UProgManager.FS_RD__TIPO_TX_NON_TELVIDEX:
                    case UProgManager.FS_RD__ERR_SEED_NON_RX:
                    case UProgManager.FS_RD__ERR_T1_NON_RX:
                    case UProgManager.FS_RD__ERR_VERIFICA_NON_RX:
                    case UProgManager.FS_RD__ERR_VERIFICA_SN:
                    case UProgManager.FS_RD__ERR_VERIFICA_DECODE:
                    case UProgManager.FS_RD__ERR_3_PRESSIONI_NON_FATTE:
                        // Every terminal code other than "32" sends "00" and stops without saving
                        // the remote.
                        risposta = Manager.Esegui(UProgManager.FS_RD__ATTESA_COMANDI);
                        fine = true;
                        break;
                    case UProgManager.FS_RD__PROGR_RADIOCOMANDO_OK:
                        risposta = Manager.Esegui(UProgManager.FS_RD__ATTESA_COMANDI);
                        if (aggiungiCorrente)
                        {
                            AggiungiTelecomando(t);
                        }

                        MostraRipeti = true;
                        fine = true;
                        break;
                    // Code "28" over radio waits for the installer to confirm before sending "2D"
                    // to continue. Over cable the code is ignored.
                    case UProgManager.FS_RD__PROGR_RADIOCOMANDO_3_PRESSIONI_TASTI:
                        if (!cavo)
                        {
                            MostraMessaggio(feedback);
                            AttendiConferma();
                            risposta = Manager.Esegui(UProgManager.FS_RD__PROGR_RADIOCOMANDO_IN_CORSO);
                        }

                        break;

                    // In-progress and start codes need no action here and just reach the message
                    // update below.
                    case UProgManager.FS_RD__ATTIVA_RICON_RADIOCOMANDO_VIA_RADIO:
                    break;
                    case UProgManager.FS_RD__ATTIVA_RICON_RADIOCOMANDO_VIA_CAVO:
                    break;
                    case UProgManager.FS_RD__ATTESA_RX_SEED_IN_CORSO:
                    break;
                    case UProgManager.FS_RD__ATTESA_RILASCIO_SEED:
                    break;
                    case UProgManager.FS_RD__ATTESA_RX_T1_IN_CORSO:
                    break;
                    case UProgManager.FS_RD__PROGR_RADIOCOMANDO_IN_CORSO:
                    break;
                }


                MostraMessaggio(feedback);
            }
        }

        /// <summary>
        /// Reprograms the current remote on the current receiver, polling the same way as
        /// ClonaAggiunta. Rolling mode writes a seed one higher than the last, while fixed mode
        /// keeps the seed and saves the remote as it is.
        /// </summary>
        public void Sostituzione(bool cavo, bool codiceFisso)
        {
            string seed = "";
            string tempSeed = "";

            if (!CheckConnessione())
            {
                return;
            }

            // The same replay rule as ClonaAggiunta: never over cable, and never for
            // ClonaMasterCavo or ClonaAggiunta.
            ConReplay = !cavo && OperazioneInCorso.Tipo != Android.Ubase.UI.UProgPage.TipoOperazione.ClonaMasterCavo && OperazioneInCorso.Tipo != Android.Ubase.UI.UProgPage.TipoOperazione.ClonaAggiunta;
            if (cavo)
            {
                MostraMessaggio(codiceFisso ? UProgManager.FS_CollegaClone : UProgManager.FS_CollegaCavo);
                AttendiConferma();

                risposta = Manager.Esegui(UProgManager.FS_RD__ATTIVA_RICON_RADIOCOMANDO_VIA_CAVO);
            }
            else
            {
                risposta = Manager.Esegui(UProgManager.FS_RD__ATTIVA_RICON_RADIOCOMANDO_VIA_RADIO);
            }

            // Fixed-code replacement shows the repeat option from the start, while rolling
            // replacement stays hidden until the end.
            MostraRipeti = codiceFisso;
            while (!fine)
            {
                risposta = Manager.Esegui("FF");

                feedback = risposta.Valore;

                switch (feedback.Substring(0, 2))
                {
                    case UProgManager.FS_RD__TIPO_TX_STANDARD:
                    case UProgManager.FS_RD__TIPO_TX_CLONIX_PART:
                        // In fixed mode the seed is used as it is. With master seed "A1B2C3D4" it
                        // becomes receiver code "D4C3B2A1", the same value ClonaAggiunta sends in
                        // master mode. The seed must be 8 valid hex digits, or Parse or Substring
                        // throws.
                        seed = UltimoSeed;
                        if (!codiceFisso)
                        {
                            // A new seed for the replacement is the last seed plus one, kept as 8
                            // hex digits. For example "0000FFFF" becomes "00010000". tempSeed
                            // keeps it so the remote is updated only after the unit confirms with
                            // "32".
                            seed = Funzioni.GetHEX(int.Parse(seed, NumberStyles.HexNumber) + 1, 8);
                            tempSeed = seed;
                            Thread.Sleep(attesa);
                        }

                        // The seed is byte-reversed before it is sent as the receiver code, the
                        // same swap ClonaAggiunta applies in the other direction.
                        string codiceRicevitore = seed.Substring(6, 2) + seed.Substring(4, 2) + seed.Substring(2, 2) + seed.Substring(0, 2);
                        Thread.Sleep(attesa);

                        // Unlike ClonaAggiunta, the serial comes from the current remote rather
                        // than from this reply.
                        string parametro = GetParametroComando(codiceRicevitore, TelecomandoCorrente.SerialNumber);
                        if (cavo)
                        {
                            risposta = Manager.Esegui(UProgManager.FS_RD__ATTIVA_PROGR_RADIOCOMANDO_VIA_CAVO, parametro);
                            // Only the cable path pauses after sending. Over radio the next pass
                            // starts once MostraMessaggio's own pause ends.
                            Thread.Sleep(attesa);
                        }
                        else
                        {
                            risposta = Manager.Esegui(UProgManager.FS_RD__ATTIVA_PROGR_RADIOCOMANDO_VIA_RADIO, parametro);
                        }
                        break;
                    case UProgManager.FS_RD__TIPO_TX_INTRIC_PERS:
                    case UProgManager.FS_RD__TIPO_TX_NON_TELVIDEX:
                    case UProgManager.FS_RD__ERR_SEED_NON_RX:
                    case UProgManager.FS_RD__ERR_T1_NON_RX:
                    case UProgManager.FS_RD__ERR_VERIFICA_NON_RX:
                    case UProgManager.FS_RD__ERR_VERIFICA_SN:
                    case UProgManager.FS_RD__ERR_VERIFICA_DECODE:
                    case UProgManager.FS_RD__ERR_3_PRESSIONI_NON_FATTE:
                        risposta = Manager.Esegui(UProgManager.FS_RD__ATTESA_COMANDI);
                        fine = true;
                        break;
                    // The rolling seed is committed only here. A run that ends on an error code
                    // leaves the remote and UltimoSeed unchanged, so the next attempt reuses the
                    // same increment.
                    case UProgManager.FS_RD__PROGR_RADIOCOMANDO_OK:
                        if (!codiceFisso)
                        {
                            TelecomandoCorrente.Seed = tempSeed;
                            UltimoSeed = TelecomandoCorrente.Seed;
                            TelecomandoCorrente.IsSNlinkToSeed = false;
                            // IsSNlinkToSeed is set only when the new seed matches the one derived
                            // from the remote itself.
                            if (TelecomandoCorrente.Seed == ProtocolloManager.GetSeed(TelecomandoCorrente))
                            {
                                TelecomandoCorrente.IsSNlinkToSeed = true;
                            }

                            TelecomandoCorrente.IsNonCancellabile = false;
                        }

                        // The replaced remote is saved at its own index.
                        SchedaManager.AggiungiTelecomandi(RiceventeCorrente, TelecomandoCorrente.Etichetta, 1, TelecomandoCorrente, TelecomandoCorrente.Indice);
                        risposta = Manager.Esegui(UProgManager.FS_RD__ATTESA_COMANDI);
                        fine = true;
                        break;
                    case UProgManager.FS_RD__PROGR_RADIOCOMANDO_3_PRESSIONI_TASTI:
                        if (!cavo)
                        {
                            MostraMessaggio(feedback);
                            AttendiConferma();
                            risposta = Manager.Esegui(UProgManager.FS_RD__PROGR_RADIOCOMANDO_IN_CORSO);
                        }

                        break;

                    case UProgManager.FS_RD__ATTIVA_RICON_RADIOCOMANDO_VIA_RADIO:
                    break;
                    case UProgManager.FS_RD__ATTESA_RX_SEED_IN_CORSO:
                    break;
                    case UProgManager.FS_RD__ATTESA_RILASCIO_SEED:
                    break;
                    case UProgManager.FS_RD__ATTESA_RX_T1_IN_CORSO:
                    break;
                    case UProgManager.FS_RD__PROGR_RADIOCOMANDO_IN_CORSO:
                    break;
                }

                MostraMessaggio(feedback);
            }
        }

        /// <summary>
        /// Adds a remote that is read over radio to the current receiver, assigning the pressed key
        /// to the given output. It saves at index 0 as soon as a TIPO_TX reply arrives, without
        /// waiting for a success code, and then ends the loop.
        /// </summary>
        public void AggiuntaRadio(int uscita)
        {
            Telecomando t = new Telecomando();

            if (!CheckConnessione())
            {
                return;
            }

            risposta = Manager.Esegui(UProgManager.FS_RD__ATTIVA_RICON_RADIOCOMANDO_VIA_RADIO);

            while (!fine)
            {
                risposta = Manager.Esegui("FF");

                feedback = risposta.Valore;

                switch (feedback.Substring(0, 2))
                {
                    case UProgManager.FS_RD__TIPO_TX_STANDARD:
                    case UProgManager.FS_RD__TIPO_TX_CLONIX_PART:
                        FillInfo(t, feedback);
                        // The output is set from the key character at offset 16 of the reply.
                        SetTasto(t, uscita, Telecomando.GetTasto(feedback.Substring(16, 1)));
                        // RiceventeCorrente must resolve here, either from the kept receiver or
                        // from the card's selected item.
                        SchedaManager.AggiungiTelecomandi(RiceventeCorrente, t.Etichetta, 1, t, 0);

                        Thread.Sleep(attesa);
                        risposta = Manager.Esegui(UProgManager.FS_RD__ATTESA_COMANDI);
                        fine = true;
                        break;
                    case UProgManager.FS_RD__TIPO_TX_INTRIC_PERS:
                    case UProgManager.FS_RD__TIPO_TX_NON_TELVIDEX:
                    case UProgManager.FS_RD__ERR_SEED_NON_RX:
                    case UProgManager.FS_RD__ERR_T1_NON_RX:
                    case UProgManager.FS_RD__ERR_VERIFICA_NON_RX:
                    case UProgManager.FS_RD__ERR_VERIFICA_SN:
                    case UProgManager.FS_RD__ERR_VERIFICA_DECODE:
                    case UProgManager.FS_RD__ERR_3_PRESSIONI_NON_FATTE:
                        risposta = Manager.Esegui(UProgManager.FS_RD__ATTESA_COMANDI);
                        fine = true;
                        break;
                    case UProgManager.FS_RD__PROGR_RADIOCOMANDO_OK:
                        risposta = Manager.Esegui(UProgManager.FS_RD__ATTESA_COMANDI);
                        fine = true;
                        break;
                    case UProgManager.FS_RD__ATTIVA_RICON_RADIOCOMANDO_VIA_RADIO:
                    break;
                    case UProgManager.FS_RD__ATTESA_RX_SEED_IN_CORSO:
                    break;
                    case UProgManager.FS_RD__ATTESA_RILASCIO_SEED:
                    break;
                    case UProgManager.FS_RD__ATTESA_RX_T1_IN_CORSO:
                    break;
                    case UProgManager.FS_RD__PROGR_RADIOCOMANDO_IN_CORSO:
                    break;
                    default:
                    break;
                }
                MostraMessaggio(feedback);
            }
        }

        /// <summary>
        /// Plain read used by LeggiTelecomando operations. Its result is only shown, not saved.
        /// </summary>
        private void LeggiTelecomando()
        {
            LeggiTelecomando(false);
        }

        /// <summary>
        /// Reads one remote and returns it, with an empty remote when the connection fails. The
        /// loop ends at the first TIPO_TX reply or terminal code. Before a read, each pass waits
        /// about 2 seconds: one pause here and one inside MostraMessaggio.
        /// </summary>
        private Telecomando LeggiTelecomando(bool cerca)
        {
            Telecomando t = new Telecomando();

            if (!CheckConnessione())
            {
                return t;
            }

            risposta = Manager.Esegui(UProgManager.FS_RD__ATTIVA_RICON_RADIOCOMANDO_VIA_RADIO);

            bool letto = false;
            while (!fine)
            {
                risposta = Manager.Esegui("FF");

                feedback = risposta.Valore;
                switch (feedback.Substring(0, 2))
                {
                    case UProgManager.FS_RD__TIPO_TX_STANDARD:
                    case UProgManager.FS_RD__TIPO_TX_CLONIX_PART:
                        FillInfo(t, feedback);
                        MostraMessaggio(t);
                        // Writing CodiceComunita also updates the current receiver's code when one
                        // exists.
                        CodiceComunita = GetCodiceComunita(feedback);
                        if (cerca)
                        {
                            // Searches the site for receivers that know the read remote. An empty
                            // result appends a "not found" note to the message instead of
                            // replacing it.
                            RiceventiTrovate = ModelsManager.SitoModel.Cerca(t);
                            if (RiceventiTrovate == null || RiceventiTrovate.Count() <= 0)
                            {
                                Messaggio += "\r\n\r\n" + ComandiUProg.TelecomandoNonTrovato;
                            }

                            MostraRipeti = true;
                        }
                        letto = true;
                        fine = true;
                        break;
                    case UProgManager.FS_RD__TIPO_TX_INTRIC_PERS:
                    case UProgManager.FS_RD__TIPO_TX_NON_TELVIDEX:
                    case UProgManager.FS_RD__ERR_SEED_NON_RX:
                    case UProgManager.FS_RD__ERR_T1_NON_RX:
                    case UProgManager.FS_RD__ERR_VERIFICA_NON_RX:
                    case UProgManager.FS_RD__ERR_VERIFICA_SN:
                    case UProgManager.FS_RD__ERR_VERIFICA_DECODE:
                    case UProgManager.FS_RD__ERR_3_PRESSIONI_NON_FATTE:
                        risposta = Manager.Esegui(UProgManager.FS_RD__ATTESA_COMANDI);
                        fine = true;
                        break;
                    case UProgManager.FS_RD__PROGR_RADIOCOMANDO_OK:
                        risposta = Manager.Esegui(UProgManager.FS_RD__ATTESA_COMANDI);
                        fine = true;
                        break;
                    case UProgManager.FS_RD__ATTIVA_RICON_RADIOCOMANDO_VIA_RADIO:
                    break;
                    case UProgManager.FS_RD__ATTESA_RX_SEED_IN_CORSO:
                    break;
                    case UProgManager.FS_RD__ATTESA_RILASCIO_SEED:
                    break;
                    case UProgManager.FS_RD__ATTESA_RX_T1_IN_CORSO:
                    break;
                    case UProgManager.FS_RD__PROGR_RADIOCOMANDO_IN_CORSO:
                    break;
                    default:
                    break;
                }

                Thread.Sleep(attesa);

                // Once a remote is read its details stay on screen instead of being overwritten by
                // the generic text for the code.
                if (!letto)
                {
                    MostraMessaggio(feedback);
                }
            }

            return t;
        }

        /// <summary>
        /// Continuous read: it arms the key-reading mode and, for any of the four key codes, shows
        /// the remote with the first key's picture. Avvia discards the returned remote, so the
        /// result reaches the UI only through Messaggio and Immagine.
        /// </summary>
        private Telecomando LeggiTelecomandoVeloce()
        {
            Telecomando t = new Telecomando();
            bool first = false;

            if (!CheckConnessione())
            {
                return t;
            }

            risposta = Manager.Esegui(UProgManager.FS_RD__ATTIVA_RICON_RADIOCOMANDO_VIA_RADIO_TASTOQUALSIASI);

            bool letto = false;
            // The fast read keeps running after the first read. Each code from "6E" to "71" shows
            // the remote, then "3C" is sent again to re-arm, so the loop ends only through `fine`
            // set from outside. Arresta sends "00" for this operation to stop it.
            while (!fine)
            {
                risposta = Manager.Esegui("FF");

                feedback = risposta.Valore;

                // Empty replies are skipped here because this loop polls without pause until a
                // remote is read.
                if (string.IsNullOrEmpty(feedback))
                {
                    continue;
                }

                switch (feedback.Substring(0, 2))
                {
                    case UProgManager.FS_RD__ATTIVA_RICON_RADIOCOMANDO_VIA_RADIO:
                    break;
                    case UProgManager.FS_RD__ATTESA_RX_SEED_IN_CORSO:
                    break;
                    case UProgManager.FS_RD__ATTESA_RILASCIO_SEED:
                    break;
                    case UProgManager.FS_RD__ATTESA_RX_T1_IN_CORSO:
                    break;
                    case UProgManager.FS_RD__PROGR_RADIOCOMANDO_IN_CORSO:
                    break;
                    case UProgManager.FS_RD__TIPO_TX_STANDARD:
                    case UProgManager.FS_RD__TIPO_TX_CLONIX_PART:
                    case UProgManager.FS_RD__ATTESA_TASTO_QUALSIASI:
                    case UProgManager.FS_RD__TIPO_TX_INTRIC_PERS:
                    case UProgManager.FS_RD__TIPO_TX_NON_TELVIDEX:
                    case UProgManager.FS_RD__ERR_SEED_NON_RX:
                    case UProgManager.FS_RD__ERR_T1_NON_RX:
                    case UProgManager.FS_RD__ERR_VERIFICA_NON_RX:
                    case UProgManager.FS_RD__ERR_VERIFICA_SN:
                    case UProgManager.FS_RD__ERR_VERIFICA_DECODE:
                    case UProgManager.FS_RD__ERR_3_PRESSIONI_NON_FATTE:
                    case UProgManager.FS_RD__PROGR_RADIOCOMANDO_OK:
                    break;
                    case UProgManager.FS_RD__RICEVUTO_TASTO1:
                    case UProgManager.FS_RD__RICEVUTO_TASTO2:
                    case UProgManager.FS_RD__RICEVUTO_TASTO3:
                    case UProgManager.FS_RD__RICEVUTO_TASTO4:
                        // The same remote object is refilled on every key received, so the message
                        // always shows the latest one.
                        FillInfo(t, feedback);
                        MostraMessaggio(t);
                        Immagine = UProgManager.GetImmagine(UProgManager.FS_RD__RICEVUTO_TASTO1);
                        first = true;
                        letto = true;
                        break;
                    default:
                    break;
                }

                // Until a remote has been read each reply is shown at once. After the first read
                // the pause and the re-arm apply on every pass.
                if (!letto)
                {
                    // Before the first read, the pause inside MostraMessaggio paces the polling.
                    // Only empty replies skip it.
                    MostraMessaggio(feedback);
                    continue;
                }

                Thread.Sleep(attesa);

                // The key-reading mode is re-armed once after each read. Later passes with no new
                // key just pause and poll again.
                if (first)
                {
                    risposta = Manager.Esegui(UProgManager.FS_RD__ATTIVA_RICON_RADIOCOMANDO_VIA_RADIO_TASTOQUALSIASI);
                    first = false;
                }
            }

            return t;
        }
    }
}
