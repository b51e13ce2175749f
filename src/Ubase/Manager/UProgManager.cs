/*
 * Wraps a single U-Prog device as a fixed Impianto, built from a URI, password and connector type.
 * Connetti logs in through ImpiantoManager and binds the receiver's board to that plant. Leggi,
 * Scrivi and GetInfo each connect first, then read or write a Ricevente. Esegui sends a command
 * through the lazily cached connector. The static GetTesto and GetImmagine map the two-character
 * code at the start of a device feedback string to a message and an image name.
 */
namespace TELVIDEX.Ubase.Manager {
    using TELVIDEX.Ubase.Entita;
    using TELVIDEX.Ubase.IConnector;
    using TELVIDEX.Ubase.IConnector.Entita;
    using TELVIDEX.Ubase.Traduzioni;
    using TELVIDEX.Ubase.Utility;
    using System;
    using System.Linq;

    public class UProgManager {
        private Impianto impianto;
        private IImpiantoConnector con;

        public UProgManager(string uri, string password, TipoConnettore tipo) {
            // An empty URI is replaced by "-", so the plant always carries a non-empty Uri.
            if(string.IsNullOrEmpty(uri)) {
                uri = "-";
            }

            // The plant has a fixed positive ID and type UProg; ImpiantoManager.Ping puts this ID
            // back after each ping, whatever the device reports.
            this.impianto = new Impianto {
                ID = 101010101L,
                Uri = uri,
                Password = password,
                TipoConnettore = tipo,
                Tipo = TipoImpianto.UProg,
                Nome = "U-Prog"
            };
        }

        /// <summary>
        /// Reads and writes the connector type stored on the plant itself.
        /// </summary>
        public TipoConnettore Tipo {
            get { return this.impianto.TipoConnettore; }
            set { this.impianto.TipoConnettore = value; }
        }

        /// <summary>
        /// These codes are compared with the first two characters of a device feedback string by
        /// GetTesto and GetImmagine.
        /// </summary>
        public const string FS_ClonaCodice = "XA";
        public const string FS_ClonaRadio = "XR";
        public const string FS_CollegaCavo = "XC";
        public const string FS_ClonaAggiuntaMaster = "XM";
        public const string FS_CavoRadio = "XN";
        public const string FS_CollegaClone = "XO";
        public const string FS_RD__ATTESA_COMANDI = "00";
        public const string FS_RD__ATTIVA_RICON_RADIOCOMANDO_VIA_CAVO = "05";
        public const string FS_RD__ATTIVA_RICON_RADIOCOMANDO_VIA_RADIO = "0A";
        public const string FS_RD__ATTESA_RX_SEED_IN_CORSO = "0F";
        public const string FS_RD__ATTESA_RILASCIO_SEED = "14";
        public const string FS_RD__ATTESA_RX_T1_IN_CORSO = "19";
        public const string FS_RD__ATTIVA_PROGR_RADIOCOMANDO_VIA_CAVO = "1E";
        public const string FS_RD__ATTIVA_PROGR_RADIOCOMANDO_VIA_RADIO = "23";
        public const string FS_RD__PROGR_RADIOCOMANDO_3_PRESSIONI_TASTI = "28";
        public const string FS_RD__PROGR_RADIOCOMANDO_IN_CORSO = "2D";
        public const string FS_RD__PROGR_RADIOCOMANDO_OK = "32";
        public const string FS_RD__TIPO_TX_NON_TELVIDEX = "64";
        public const string FS_RD__TIPO_TX_STANDARD = "65";
        public const string FS_RD__TIPO_TX_INTRIC_PERS = "66";
        public const string FS_RD__TIPO_TX_CLONIX_PART = "67";
        public const string FS_RD__ERR_SEED_NON_RX = "68";
        public const string FS_RD__ERR_T1_NON_RX = "69";
        public const string FS_RD__ERR_VERIFICA_NON_RX = "6A";
        public const string FS_RD__ERR_VERIFICA_SN = "6B";
        public const string FS_RD__ERR_VERIFICA_DECODE = "6C";
        public const string FS_RD__ERR_3_PRESSIONI_NON_FATTE = "6D";
        public const string FS_RD__ATTIVA_RICON_RADIOCOMANDO_VIA_RADIO_TASTOQUALSIASI = "3C";
        public const string FS_RD__ATTESA_TASTO_QUALSIASI = "41";
        public const string FS_RD__RICEVUTO_TASTO1 = "6E";
        public const string FS_RD__RICEVUTO_TASTO2 = "6F";
        public const string FS_RD__RICEVUTO_TASTO3 = "70";
        public const string FS_RD__RICEVUTO_TASTO4 = "71";

        /// <summary>
        /// The connector is fetched once from ConnectorManager for this plant and then cached, so
        /// later changes to Tipo do not replace a connector that was already fetched.
        /// </summary>
        private IImpiantoConnector ConnettoreUProg {
            get {
                if(this.con == null) {
                    this.con = ConnectorManager.Get(this.impianto);
                }

                return this.con;
            }
        }

        public bool Connetti() {
            return this.Connetti(null);
        }
        public bool Connetti(Ricevente ricevente) {
            // The board list is emptied so that, after login, it holds the board being worked on.
            if(this.impianto.Schede != null) {
                this.impianto.Schede.Clear();
            }

            // Without a receiver a new board is used. With one, the receiver's own board is used:
            // its Sito is copied to this plant, then the board is rebound to this plant.
            Scheda scheda = new Scheda(this.impianto);
            if(ricevente != null) {
                scheda = ricevente.Scheda;
            }
            scheda.IsAccesa = true;

            this.impianto.Sito = scheda.Impianto.Sito;
            scheda.Impianto = this.impianto;
            // A plant that is already logged in returns true at once, without a new login.
            if(this.impianto.IsLogged) {
                return true;
            }

            // Login runs ImpiantoManager.LeggiInfo, which may already have added board 0; this is
            // why the ID is checked before adding the board.
            var result = ImpiantoManager.Login(this.impianto);
            if(result == TipoRispostaLogin.Success) {
                scheda.Impianto.IsLogged = true;
                if(ricevente != null) {
                    // With a receiver, the board is re-read from the device as board 0, replacing
                    // the local object.
                    scheda = this.ConnettoreUProg.GetInfoScheda(this.impianto, 0);
                }

                if(this.impianto.Schede.FirstOrDefault(x => x.ID == scheda.ID) == null) {
                    this.impianto.Schede.Add(scheda);
                    scheda.IsAccesa = true;
                }
            }

            return result == TipoRispostaLogin.Success;
        }
        public void Disconnetti() {
            this.ConnettoreUProg.Disconnetti();
        }

        /// <summary>
        /// Leggi Ricevente.
        /// </summary>
        /// <param name="ricevente">Ricevente.</param>
        /// <returns>True, se Ok.</returns>
        public bool Leggi(Ricevente ricevente) {
            bool ok = this.Connetti(ricevente);

            // This is the board that Connetti just rebound to this plant.
            Scheda scheda = ricevente.Scheda;
            if(!ok) {
                return ok;
            }

            // Centrale is cleared before reading, as Scrivi does before writing.
            scheda.Centrale = null;
            try {
                SchedaManager.LeggiRicevente(scheda);
                CacheManager.Letto(scheda);

                // After the read, the EEPROM content is parsed with the LoopDetection protocol,
                // giving the board's schema and a rebuilt EEPROM string.
                EEpromParser ep = new EEpromParser(TipoProtocollo.LoopDetection);
                scheda.Schema = ep.GetEepromSchema(scheda);
                scheda.Eeprom = ep.GetEEPROM(scheda.Eeprom, scheda)
                                  .ToString();
            }
            catch(Exception ex) {
                // Errors are reported and make the result false; the cache is marked as read only
                // when LeggiRicevente itself did not throw.
                ErroreManager.Errore(ex);
                ok = false;
            }

            return ok;
        }

        /// <summary>
        /// Scrivi Ricevente.
        /// </summary>
        /// <param name="ricevente">Ricevente.</param>
        /// <returns>True, se Ok.</returns>
        public bool Scrivi(Ricevente ricevente) {
            bool ok = this.Connetti(ricevente);
            Scheda scheda = ricevente.Scheda;
            if(!ok) {
                return ok;
            }

            // Scrivi Ricevente
            try {
                scheda.Centrale = null; // Caso 16293 - Non scrive IdCentrale
                // Writes only the receiver part of the board.
                ok = SchedaManager.Scrivi(scheda, TipoLetturaScrittura.SoloRiceventeInScrittura);
            }
            catch(Exception ex) {
                ErroreManager.Errore(ex);
                ok = false;
            }

            // The cache is refreshed only when the write succeeded; a thrown exception counts as
            // a failed write.
            if(ok) {
                CacheManager.Letto(scheda);
            }

            return ok;
        }

        /// <summary>
        /// Esegui Comando UProg.
        /// </summary>
        /// <param name="comando">Comando.</param>
        /// <returns>FeedBack.</returns>
        public RispostaDispositivo Esegui(string comando) {
            // A command without a parameter sends an empty string.
            return this.Esegui(comando, string.Empty);
        }

        /// <summary>
        /// Esegui Comando UProg.
        /// </summary>
        /// <param name="comando">Comando.</param>
        /// <param name="parametro">Parametro comando.</param>
        /// <returns>FeedBack.</returns>
        public RispostaDispositivo Esegui(string comando, string parametro) {
            // The feedback comes straight from the connector's AzioneUprog for this plant.
            return this.ConnettoreUProg.AzioneUprog(this.impianto, comando, parametro);
        }

        /// <summary>
        /// Traduci Feedback.
        /// </summary>
        /// <param name="feedback">Feedback Stringa.</param>
        /// <param name="mostra_ripeti">Mostra/Non Mostra "Ripeti produzione...".</param>
        /// <returns>Stringa di Stato.</returns>
        public static string GetTesto(string feedback, bool mostra_ripeti) {
            string testo = "";
            // Only the first two characters select the text. A feedback shorter than two
            // characters throws ArgumentOutOfRangeException, and codes not listed, such as the
            // RICEVUTO_TASTO ones, give an empty string.
            switch (feedback.Substring(0, 2)) {
            case FS_RD__ATTESA_RX_SEED_IN_CORSO:
                testo = ComandiUProg.PremiTastoNascosto;
                break;
            case FS_RD__ATTESA_RILASCIO_SEED:
                testo = ComandiUProg.RilasciaTastoNascosto;
                break;
            case FS_RD__ATTESA_RX_T1_IN_CORSO:
            case FS_RD__ATTESA_TASTO_QUALSIASI:
                testo = ComandiUProg.PremiTastoDesiderato;
                break;
            case FS_RD__TIPO_TX_NON_TELVIDEX:
                testo = ComandiUProg.NonTELVIDEX;
                break;
            case FS_RD__TIPO_TX_STANDARD:
                // Standard feedback carries fields at fixed positions: characters 2–9 are the seed
                // (shown only in debug mode), 11–15 the serial number, and 16 the button code
                // passed to Telecomando.GetTasto. Character 10 is skipped, and a string shorter
                // than 17 characters throws.
                testo =
                    ComandiUProg.TrcOk + "\r\n" +
                    (Costanti.DebugMode ? "\r\nSeed: " + feedback.Substring(2, 8) : "") +
                    "\r\n" + Testi.SerialNumber + ": " + feedback.Substring(11, 5) +
                    "\r\n" + TraduzioniManager.Traduci(Telecomando.GetTasto(feedback.Substring(16, 1)));
                break;
            case FS_RD__TIPO_TX_INTRIC_PERS:
                testo = ComandiUProg.TRCIntricPersonalizzato;
                break;
            case FS_RD__TIPO_TX_CLONIX_PART:
                testo = ComandiUProg.TRCClonixParticolare;
                break;
            case FS_RD__ERR_SEED_NON_RX:
            case FS_RD__ERR_T1_NON_RX:
                testo = ComandiUProg.ErroreTasto;
                break;
            case FS_RD__PROGR_RADIOCOMANDO_IN_CORSO:
                testo = ComandiUProg.Programmazione;
                break;
            case FS_RD__PROGR_RADIOCOMANDO_OK:
                // mostra_ripeti chooses the success text with or without the prompt to repeat.
                if(mostra_ripeti) {
                    testo = ComandiUProg.ProgrammazioneOk;
                }
                else {
                    testo = ComandiUProg.ProgrammazioneOkNoRipeti;
                }

                break;
            case FS_RD__ERR_VERIFICA_NON_RX:
                testo = ComandiUProg.ProgrammazioneErrore53;
                break;
            case FS_RD__ERR_VERIFICA_SN:
                testo = ComandiUProg.ProgrammazioneErrore54;
                break;
            case FS_RD__ERR_VERIFICA_DECODE:
                testo = ComandiUProg.ProgrammazioneErrore55;
                break;
            case FS_RD__ERR_3_PRESSIONI_NON_FATTE:
                testo = ComandiUProg.TelecomandoNonPosizionato;
                break;
            case FS_RD__PROGR_RADIOCOMANDO_3_PRESSIONI_TASTI:
                testo = ComandiUProg.Programmazione3Tasti;
                break;
            case FS_ClonaCodice:
                testo = ComandiUProg.ClonaConCodiceDescrizione;
                break;
            case FS_CollegaCavo:
                testo = ComandiUProg.Collega;
                break;
            case FS_ClonaAggiuntaMaster:
            // These three cloning codes share one text here, but GetImmagine gives each of them a
            // different image.
            case FS_ClonaRadio:
            case FS_CavoRadio:
                testo = ComandiUProg.ClonaMasterTelecomando;
                break;
            case FS_CollegaClone:
                testo = ComandiUProg.ClonaMasterTelecomandoDestinazione;
                break;
            }

            return testo;
        }

        /// <summary>
        /// Get Immagine e Colore.
        /// </summary>
        /// <param name="feedback">Feedback Stringa.</param>
        /// <returns>Stringa di Stato.</returns>
        public static string GetImmagine(string feedback) {
            // Codes not listed, including ATTESA_COMANDI, fall back to "Errore"; the two-character
            // prefix is taken as in GetTesto.
            string img = "Errore";
            switch (feedback.Substring(0, 2)) {
            case FS_RD__ATTESA_RX_SEED_IN_CORSO:
                img = "PremiNascosto";
                break;
            case FS_RD__ATTESA_RILASCIO_SEED:
                img = "Rilascia";
                break;
            case FS_RD__ATTESA_RX_T1_IN_CORSO:
            case FS_RD__ATTESA_TASTO_QUALSIASI:
                img = "PremiDesiderato";
                break;
            case FS_RD__TIPO_TX_NON_TELVIDEX:
                img = "Warning";
                break;
            case FS_RD__TIPO_TX_STANDARD:
            case FS_RD__TIPO_TX_INTRIC_PERS:
            case FS_RD__TIPO_TX_CLONIX_PART:
            // The received-button codes have no text in GetTesto but show the Info image here.
            case FS_RD__RICEVUTO_TASTO1:
            case FS_RD__RICEVUTO_TASTO2:
            case FS_RD__RICEVUTO_TASTO3:
            case FS_RD__RICEVUTO_TASTO4:
                img = "Info";
                break;
            case FS_RD__ERR_SEED_NON_RX:
            case FS_RD__ERR_T1_NON_RX:
                img = "Errore";
                break;
            case FS_RD__PROGR_RADIOCOMANDO_IN_CORSO:
                img = "Programmazione";
                break;
            case FS_RD__PROGR_RADIOCOMANDO_OK:
                img = "Ok";
                break;
            case FS_RD__ERR_VERIFICA_NON_RX:
            case FS_RD__ERR_VERIFICA_SN:
            case FS_RD__ERR_VERIFICA_DECODE:
            case FS_RD__ERR_3_PRESSIONI_NON_FATTE:
                img = "Errore";
                break;
            case FS_RD__PROGR_RADIOCOMANDO_3_PRESSIONI_TASTI:
                img = "TreTasti";
                break;
            case FS_CollegaCavo:
                img = "ClonaCavo";
                break;
            case FS_ClonaRadio:
                img = "Rilascia";
                break;
            case FS_ClonaCodice:
                img = "CodiceRicevitore";
                break;
            case FS_CavoRadio:
                img = "CavoRadio";
                break;
            case FS_ClonaAggiuntaMaster:
                img = "ClonaCavo";
                break;
            case FS_CollegaClone:
                img = "ClonaCavo";
                break;
            }

            return img;
        }

        /// <summary>
        /// Ping U-prog.
        /// </summary>
        /// <returns>True se trova U-Prog.</returns>
        public bool Ping() {
            try {
                // Pings without disconnecting, scans board addresses 0 to 1 and shows no progress;
                // any exception leaves the last IsAcceso value as the result.
                this.impianto.IsAcceso = ImpiantoManager.Ping(this.impianto, false, 1, false);
            }
            catch { }
            return this.impianto.IsAcceso;
        }

        /// <summary>
        /// Get info Ricevente U-Prog.
        /// </summary>
        /// <returns>Ricevente.</returns>
        public Ricevente GetInfo() {
            Ricevente r = null;
            // A temporary receiver whose board points to this plant is passed to Connetti.
            Ricevente ric = new Ricevente();
            ric.Scheda = new Entita.Scheda();
            ric.Scheda.Impianto = this.impianto;
            try {
                // LeggiInfo runs without battezza, so no ID is written. The answer is the
                // Ricevente of the first listed board, or null on any failure.
                if(this.Connetti(ric) && ImpiantoManager.LeggiInfo(ric.Scheda.Impianto, false)) {
                    Scheda scheda = this.impianto.Schede.FirstOrDefault();
                    if(scheda != null) {
                        r = scheda.Ricevente;
                    }
                }
            }
            catch(Exception ex) {
                LogManager.Write(ex);
            }

            return r;
        }
    }


}
