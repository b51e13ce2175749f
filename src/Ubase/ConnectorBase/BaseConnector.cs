/*
 * Implements the shared request and reply logic of a connector that talks to the boards (Scheda)
 * of an installation (Impianto) over a client that derived classes provide. Discovery, login,
 * board probing, EEPROM reads and writes, and parameter, alarm and diagnostic reads all go through
 * the five-argument GetRisposta. That method connects on demand, builds the frame through
 * ProtocolloManager, encrypts it with the client, writes it, then reads, decrypts and validates
 * the reply. When the device asks for a password, it logs in and resends the command. EEPROM data
 * is held as hex strings of two characters per byte: reads fill an F-initialized image range by
 * range, and writes send only the 8-byte blocks that differ from Scheda.EepromBefore, so that
 * baseline must be set before ScriviEeprom runs. RaiseProgress and FineProgress report progress
 * and also toggle the isWorking flag, which decides when CheckAnnulla turns a cancel from
 * AnnullaOperazione into an exception.
 */
namespace TELVIDEX.Ubase.ConnectorBase
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;

    using Ubase.Entita;
    using Ubase.Traduzioni;
    using Ubase.IConnector;
    using Ubase.IConnector.Entita;
    using Ubase.Utility;

    /// <summary>
    /// Derived classes supply the transport through Tipo, GetClient, Impostazioni, discovery,
    /// reconnection and stream shutdown. This class keeps the per-instance connection state and
    /// builds the protocol operations on top of it.
    /// </summary>
    public abstract class BaseConnector
    {
        /// <summary>
        /// Occorre utilizzare questa sessione per facilitare l'aggiornamento delle informazioni riguardanti l'utilizzo 
        /// dell'app.
        /// 
        /// Dal momento che la session è superiore all'impianto, che a sua volta contiene le schede, l'id dovrebbe essere 
        /// univoco anche per ogni singolo dispositivo su qualsiasi device. 
        /// </summary>
        public Guid ID { get; set; }

        /// <summary>
        /// Transport used by every request. IsFunzionante creates it through GetClient when it is
        /// null. Connetti calls RipristinaConnessione when it is null or disconnected, and reports
        /// success only if it is then non-null and connected.
        /// </summary>
        protected BaseClient client;
        /// <summary>
        /// A single parser, created with the Standard protocol, is reused for every board and every
        /// read on this connector.
        /// </summary>
        private EEpromParser parser = new EEpromParser(TipoProtocollo.Standard);
        /// <summary>
        /// True while an operation may be cancelled. RaiseProgress sets it to max &gt;= i, so a
        /// (0,0) or (i,max) progress call turns it on and the (0,-1) end signal turns it off;
        /// several methods also set it directly.
        /// </summary>
        private bool isWorking = false;
        /// <summary>
        /// Static, so a cancel request is shared by every connector instance. It stays pending
        /// until CheckAnnulla finds this instance working; then it is cleared and thrown once.
        /// </summary>
        private static bool annulla = false;
        /// <summary>
        /// Command and parameters are saved here before an automatic login, so that the interrupted
        /// request can be resent afterwards.
        /// </summary>
        private Comando ultimoComando;
        private string ultimoParametro;
        private string ultimoParametro2;
        /// <summary>
        /// Counts exceptions raised while talking to the stream. It is not reset on success, so it
        /// counts failures over the instance's life; on the fifth one the client is closed and the
        /// count restarts from zero.
        /// </summary>
        private int counter = 0;
        /// <summary>
        /// Consecutive-failure limit for block reads, block writes and limit requests. It starts
        /// from Costanti.Tentativi and can be changed through Ritenta.
        /// </summary>
        private int ritenta = Costanti.Tentativi;
        /// <summary>
        /// Raw bytes of the last reply. The list is cleared before each request and then replaced
        /// by the one returned from leggiStream.
        /// </summary>
        private List<byte> buffer = new List<byte>();

        public abstract TipoConnettore Tipo { get; }
        public abstract BaseClient GetClient();
        /// <summary>
        /// Creates the client on first access if it is missing. True means a client object exists,
        /// not that it is connected.
        /// </summary>
        public virtual bool IsFunzionante
        {
            get
            {
                if (client == null)
                {
                    client = GetClient();
                }

                return client != null;
            }
        }

        /// <summary>
        /// Normalmente utilizzato per tentare di inviare i pacchetti più volte.
        /// </summary>
        public virtual int Ritenta
        {
            get
            {
                return ritenta;
            }

            set
            {
                ritenta = value;
            }
        }

        public abstract Connettore Impostazioni { get; set; }

        /// <summary>
        /// Ricerca indirizzi IP
        /// </summary>
        /// <returns></returns>
        public abstract IList<Impianto> DiscoveryImpianti();

        /// <summary>
        /// Il connettore ogni tanto va in lock. Riaprire però il socket ed effettuare una nuova connessione. 
        /// </summary>
        public abstract void RipristinaConnessione(Scheda s, bool skipRisposta);

        /// <summary>
        /// Chiude tutti gli stream aperti.
        /// </summary>
        public abstract void ChiudiTutto();

        /// <summary>
        /// Possibilità di poter cambiare il sito pws e quindi l'aggiornamento
        /// </summary>
        public String PwsUri { get; set; }

        public virtual bool DisabilitaProgress { get; set; }

#region EventiProgress

        /// <summary>
        /// Invocato per aggiornare l'avanzamento delle operazioni
        /// </summary>
        public event ProgressHandler Progress;

        /// <summary>
        /// A fresh Impianto is used as the event sender when no installation is at hand.
        /// </summary>
        protected void FineProgress()
        {
            FineProgress(new Impianto());
        }

        /// <summary>
        /// Resets OperazioniInCorso and raises the (0,-1) end signal. That signal also clears
        /// isWorking, because -1 is less than 0.
        /// </summary>
        protected void FineProgress(Impianto impianto)
        {
            OperazioniInCorso = 0;
            RaiseProgress(impianto, 0, -1, "");
        }

        protected void RaiseProgress(Impianto impianto, string testo)
        {
            RaiseProgress(impianto, 0, 0, testo); // 0,0 -> barra circolare infinita
        }

        /// <summary>
        /// Marks an operation as running the first time progress is raised after FineProgress.
        /// Subscribers are notified unless DisabilitaProgress is set; that flag affects only the
        /// event, since isWorking and OperazioniInCorso are updated anyway.
        /// </summary>
        public void RaiseProgress(Impianto impianto, int i, int max, string testo)
        {
            isWorking = max >= i;

            if (OperazioniInCorso == 0)
            {
                OperazioniInCorso = 1;
            }

            if (this.Progress != null && !DisabilitaProgress)
            {
                this.Progress(impianto, i, max, testo);
            }
        }
#endregion 

        /// <summary>
        /// Set to 1 by the first progress call after an end and back to 0 by FineProgress; nothing
        /// here raises it above 1.
        /// </summary>
        public int OperazioniInCorso { get; set; }

#region Metodi Connessione

        /// <summary>
        /// Finds which board IDs in [start, end) answer by asking the access point for an occupancy
        /// bitmap, eight IDs per request. Each present board is then read with GetInfoScheda.
        /// Perimetral-security installations skip the scan; they only log in and return the boards
        /// already listed.
        /// </summary>
        public virtual IEnumerable<Scheda> DiscoveryRete(Impianto impianto, int start, int end)
        {
            if (impianto.Tipo == TipoImpianto.SicurezzaPerimetrale)
            {
                Login(impianto);

                return impianto.Schede;
            }

            if (impianto.TipoConnettore == TipoConnettore.BFTwifi)
            {
                // Before any request, BFT wifi clients are given the AES buffer length for this
                // installation type.
                client.SetLenghtBufferAES(impianto.Tipo);
            }

            if (end == start)
            {
                // An empty range is widened so that at least one request is sent.
                end = start + 1;
            }

            LogManager.Write("[" + impianto.ID + "] Start " + Testi.DiscoveryRete + ": " + start + "-" + end);
            List<Scheda> ret = new List<Scheda>();
            Scheda apScheda = this.GetAccessPoint(impianto);
            string conv = string.Empty;

            // errori counts consecutive failed requests. After more than Costanti.Tentativi of
            // them the scan stops and keeps only the bits gathered so far.
            int errori = 0;
            int passo = 8;
            // Each reply is one hex byte whose bits mark the eight IDs starting at i. Example:
            // start 1 and end 17 send requests for 1 and 9; a first reply of A0 is 160, binary
            // 10100000, so IDs 1 and 3 are present.
            for (int i = start; i < end; i += passo)
            {
                RispostaDispositivo r = this.GetRisposta(apScheda, Comando.DiscoveryRete, i.ToString(), null);
                LogManager.Write("[ a->" + r.Valore + "] *********");

                if (!r.Ok || string.IsNullOrEmpty(r.Valore))
                {
                    Thread.Sleep(1000);
                    // Subtracting passo cancels the loop increment, so the same block is asked for
                    // again after a one-second pause.
                    i -= passo;
                    errori++;
                    if (errori > Costanti.Tentativi)
                    {
                        break;
                    }

                    continue;
                }

                errori = 0;
                int hex = Int32.Parse(r.Valore, NumberStyles.HexNumber);
                // Bits are appended in request order, so character k of conv maps to ID start + k.
                conv = conv + Convert.ToString(hex, 2).PadLeft(8, '0');

                // Cancellation is checked between blocks. It throws only while isWorking is true,
                // which the progress call of the previous block has set.
                CheckAnnulla();

                RaiseProgress(impianto, i, end, Testi.DiscoveryRete + " " + impianto);
            }

            // Each set bit triggers a board read, retried once when the first attempt returns
            // null.
            for (int i = 0; i < conv.Length; i++)
            {
                if (conv[i] == '1')
                {
                    Scheda s = this.GetInfoScheda(impianto, i + start);

                    if (s == null)
                    {
                        s = this.GetInfoScheda(impianto, i + start);
                    }

                    if (s != null)
                    {
                        ret.Add(s);
                        LogManager.Write("[ b->" + s.ID + "] *********");
                    }
                }
            }

            // Every board already known is marked off and each one just found is marked on. The
            // found list is returned; it is not stored on the installation.
            if (impianto.Schede != null)
            {
                foreach (Scheda old in impianto.Schede.Where(x => x != null))
                {
                    old.IsAccesa = false;
                }
            }

            foreach (Scheda s in ret.Where(x => x != null))
            {
                s.IsAccesa = true;
            }

            FineProgress(impianto);

            LogManager.Write("[" + impianto.ID + "] End " + Testi.DiscoveryRete);

            return ret;
        }

        /// <summary>
        /// Two-step login: ReqIndiceCrypt yields a key index taken from the raw reply, then Login
        /// sends the installation password together with that index. Exceptions are logged, and the
        /// last result computed is returned.
        /// </summary>
        public virtual TipoRispostaLogin Login(Impianto impianto)
        {
            TipoRispostaLogin ret = TipoRispostaLogin.Fallito;
            Scheda s = this.GetAccessPoint(impianto);

            try
            {
                RaiseProgress(impianto, Testi.LoginInCorso);

                if (s.Impianto != impianto)
                {
                    s.Impianto = impianto;
                }

                RispostaDispositivo r = this.GetRisposta(s, Comando.ReqIndiceCrypt);

                // LOCK
                ret = ProtocolloManager.IsPasswordOk(r, impianto);
                // A blacklisted installation stops here, without the password being tried.
                if (ret == TipoRispostaLogin.BlackList)
                {
                    FineProgress(impianto);
                    return ret;
                }

                if (r.Ok)
                {
                    // The two hex digits just before the last character select the index position:
                    // that number modulo 8, doubled, plus 7, which gives an offset from 7 to 21.
                    // Example: digits 1B are 27; 27 % 8 = 3, and 3 * 2 + 7 = 13, so PasswordIndice
                    // is the two characters at offset 13.
                    int i = Int32.Parse(r.ValoreGrezzo.Substring(r.ValoreGrezzo.Length - 3, 2), NumberStyles.HexNumber);
                    i %= 8;
                    i *= 2;
                    i += 7;

                    s.Impianto.PasswordIndice = r.ValoreGrezzo.Substring(i, 2);
                    LogManager.Write("[" + impianto.ID + "] keyK= " + s.Impianto.PasswordIndice, true);
                }
                else
                {
                    ret = TipoRispostaLogin.Fallito;
                    FineProgress(impianto);
                    return ret;
                }

                // Without a password, only the index is obtained, and the result of the first step
                // is returned.
                if (s.Impianto.Password == null)
                {
                    return ret;
                }

                // Password and index travel as the two protocol parameters. GetRisposta hides both
                // from the console output for this command.
                r = this.GetRisposta(s, Comando.Login, s.Impianto.Password, s.Impianto.PasswordIndice);
                ret = ProtocolloManager.IsPasswordOk(r, impianto);
            }
            catch (Exception e)
            {
                LogManager.Write("[" + impianto.ID + "] ERROR " + e.Message);
                LogManager.Write(this.GetType().Name + "||" + MethodBase.GetCurrentMethod().Name + "()" + e.Message);
            }

            FineProgress(impianto);

            return ret;
        }

        /// <summary>
        /// Returns -1 when the access point gives no valid reply. Otherwise it returns the first
        /// ten characters of the value read as a decimal number; a value that is too short or not
        /// numeric leaves 0.
        /// </summary>
        public long GetImpiantoID(Impianto impianto)
        {
            this.isWorking = true;

            LogManager.Write("[" + impianto.ID + "] GetImpiantoID");
            this.RaiseProgress(impianto, Testi.DiscoveryImpiantiID + " " + impianto);

            Scheda s = this.GetAccessPoint(impianto);

            RispostaDispositivo r = this.GetRisposta(s, Comando.IDImpianto);

            long ret = 0;
            if (r == null || !r.Ok)
            {
                ret = -1;
            }
            else
            {
                try
                {
                    ret = Int64.Parse(r.Valore.Substring(0, 10));
                }
                catch
                {
                }
            }

            LogManager.Write("[" + impianto.ID + "] End GetImpiantoID");
            this.FineProgress();

            return ret;
        }

        /// <summary>
        /// Probes one board. The Init reply is passed to the parser to build the schema, a
        /// Ricevente is added when the schema has one, and likewise a Centrale. The Centrale is
        /// named from its EEPROM only on logged-in installations that are not perimetral security.
        /// Returns null when neither part exists.
        /// </summary>
        public virtual Scheda GetInfoScheda(Impianto impianto, int id)
        {
            this.RaiseProgress(impianto, Testi.Informazioni + " " + impianto);

            Scheda ret = new Scheda(impianto);
            ret.ID = id;

            string eeprom = string.Empty;
            int controllo = 10;

            RispostaDispositivo r = GetRisposta(ret, Comando.Init);
            int errori = 0;
            // A reply is retried after one second when it fails, is empty or is longer than
            // controllo characters. The loop gives up after Costanti.Tentativi + 1 retries, that
            // is, Costanti.Tentativi + 2 requests in total.
            while (!r.Ok || string.IsNullOrEmpty(r.Valore) || r.Valore.Length > controllo)
            {
                Thread.Sleep(1000);
                if (errori++ > Costanti.Tentativi)
                {
                    break;
                }

                r = GetRisposta(ret, Comando.Init);
            }

            // After the loop gives up, a reply that is Ok is still used even if it was too long.
            // An empty value leaves the board without a schema.
            if (r.Ok)
            {
                eeprom = r.Valore;
            }

            if (!string.IsNullOrEmpty(eeprom))
            {
                ret.Schema = this.parser.GetEepromSchema(ret, eeprom);

                // Il ricevente esiste sempre
                if (ret.Schema.Ricevente != null)
                {
                    ret.Ricevente = new Ricevente(ret);
                    ret.Ricevente.Descrizione = Testi.Ricevente;
                }

                // Se c'è la centrale cerco di leggere il descrittivo delle centrali
                if (ret.Schema.Centrale != null)
                {
                    try
                    {
                        // When the name is not read, or reading it throws, a placeholder Centrale
                        // with the generic description is attached instead.
                        if (ret.Impianto.Tipo != TipoImpianto.SicurezzaPerimetrale && ret.Impianto.IsLogged)
                        {
                            this.EsisteCentrale(ret);
                        }
                        else
                        {
                            ret.Centrale = new Centrale(ret);
                            ret.Centrale.Descrizione = Testi.Centrale;
                        }
                    } 
                    catch
                    {
                        ret.Centrale = new Centrale(ret);
                        ret.Centrale.Descrizione = Testi.Centrale;
                    }
                }
            }

            // A board that answered but exposes neither part is discarded.
            if (ret != null && ret.Centrale == null && ret.Ricevente == null)
            {
                ret = null;
            }
            else 
            {
                ret.IsAccesa = true;
            }

            this.FineProgress(null);

            return ret;
        }

        /// <summary>
        /// Names the Centrale from the text in its Nome range, keeping what precedes the first ' v'
        /// plus a trailing space; for example 'X200 v3.1' gives 'X200 '. An empty text gives an
        /// empty name.
        /// </summary>
        private bool EsisteCentrale(Scheda s)
        {
            string eeprom = this.LeggiEeprom(s, s.Schema.Centrale.Nome);
            string nome = string.Empty;
            var name = this.parser.GetString(eeprom);

            if (!string.IsNullOrEmpty(name))
            {
                nome = Regex.Split(name, " v").FirstOrDefault() + " ";
            }

            s.Centrale = new Centrale();
            s.Centrale.Nome = nome;

            return s.Centrale != null;
        }

        /// <param name="tipo">
        /// In caso di lettura parziale potrebbero essere compilati solamente Ricevente o Centrale
        /// </param>
        public virtual void Leggi(Scheda s, TipoLetturaScrittura tipo)
        {
            // Reads the selected parts of a board into an image of two hex characters per byte,
            // initialized to F so that areas not read keep that value. Parsed objects replace the
            // board's Ricevente and Centrale.
            LogManager.Write("[" + s.Impianto.ID + "] Start " + Testi.Lettura + " " + s);
            StringBuilder eeprom = new StringBuilder(new string('F', s.CapacitaEeprom * 2));
            this.RaiseProgress(s.Impianto, Testi.Lettura + " " + s);

            bool ric = true;
            bool cen = true;
            // Tutto, and any other value, reads both parts; Centrale or Ricevente reads only that
            // part.
            switch (tipo)
            {
                case TipoLetturaScrittura.Centrale:
                    ric = false;
                    break;
                case TipoLetturaScrittura.Ricevente:
                    cen = false;
                    break;
            }

            // The receiver part is read only when the board already has a Ricevente object. The
            // Centrale part is read when the schema has one, and that read also loads the
            // parameters and their limits.
            if (ric && s.Ricevente != null)
            {
                this.GetEepromRicevente(s, eeprom);
                s.Ricevente = this.parser.GetRicevente(s, eeprom.ToString());
            }

            if (cen && s.Schema.Centrale != null)
            {
                this.GetEepromCentrale(s, eeprom);
                s.Centrale = this.parser.GetCentrale(s, eeprom.ToString());

                GetParametri(s);
            }

            // For a full read, the first 4 bytes of the password area are masked with F's before
            // the image is stored, so the stored EEPROM never carries them (a receiver-only board
            // has no password area).
            if (tipo == TipoLetturaScrittura.Tutto)
            {
                for (int i = 0; s.Schema.Password != null && i < 8; i++)
                {
                    eeprom[s.Schema.Password.Inizio * 2 + i] = 'F';
                }

                s.Eeprom = eeprom.ToString();
            }

            LogManager.Write("[" + s.Impianto.ID + "] End " + Testi.Lettura + " " + s);
            this.FineProgress();
        }

        /// <summary>
        /// Writes the installation ID into the access point's ID range, keeping whatever follows
        /// the ID digits in that range.
        /// </summary>
        public virtual void ScriviID(Impianto impianto)
        {
            Scheda ap = this.GetAccessPoint(impianto);
            string id = impianto.ID.ToString();

            int inizio = ap.Schema.ID.Inizio;
            int fine = ap.Schema.ID.Fine;

            // leggo gli altri parametri contenuti nella stessa scheda
            string oldVal = this.LeggiEeprom(ap, ap.Schema.ID);
            // The new ID replaces only the leading characters of the current value. Example: a
            // current value of 0000000000AB and ID 123 give 1230000000AB. An ID longer than the
            // current value makes Substring throw.
            id += oldVal.Substring(id.Length, oldVal.Length - id.Length);
            StringBuilder eeprom = new StringBuilder();

            if (!string.IsNullOrEmpty(ap.Eeprom))
            {
                eeprom = new StringBuilder(ap.Eeprom);
            }
            else
            {
                eeprom = new StringBuilder(new string('F', ap.CapacitaEeprom * 2));
            }

            // The unmodified image becomes EepromBefore, so ScriviEeprom sends only the blocks
            // that the ID changes.
            ap.EepromBefore = eeprom.ToString();

            // al byte corretto della nuova eeprom scrivo l'id e gli altri parametri precedenti
            for (int i = 0; i < id.Length; i++)
            {
                // ID characters go at character offset inizio * 2 of the image.
                eeprom[inizio * 2 + i] = id[i];
            }

            this.ScriviEeprom(ap, eeprom.ToString(), ap.Schema.ID);
        }

        /// <param name="tipo">
        /// In caso di lettura parziale potrebbero essere compilati solamente Ricevente o Centrale
        /// </param>
        public virtual bool Scrivi(Scheda s, TipoLetturaScrittura tipo)
        {
            // Serializes the board model through the parser and writes the selected areas, sending
            // only blocks that differ from the stored image. Throws when the connection cannot be
            // opened.
            if (!this.Connetti(s))
            {
                throw new Exception(Testi.ExceptionConnessione);
            }

            // The image stored on the board is the baseline. When there is none, an all-F baseline
            // of the same length is used, so every block that is not all F gets written.
            s.EepromBefore = s.Eeprom;
            string eep = this.parser.GetEEPROM(s.Eeprom, s).ToString();
            StringBuilder eeprom = new StringBuilder(new string('F', eep.Length));

            if (s.Eeprom == null)
            {
                s.EepromBefore = eeprom.ToString();
            }
            EEpromSchema e = s.Schema;

            bool ric = false;
            bool cen = false;
            bool patch = false;
            bool stato = false;

            // Unlike Leggi, a value other than Tutto, Centrale or Ricevente writes nothing.
            switch (tipo)
            {
                case TipoLetturaScrittura.Tutto:
                    ric = true;
                    cen = true;
                    break;
                case TipoLetturaScrittura.Centrale:
                    cen = true;
                    break;
                case TipoLetturaScrittura.Ricevente:
                    ric = true;
                    break;
            }

            LogManager.Write("[" + s.Impianto.ID + "] Start " + Testi.Scrittura + " eeprom");

            if (ric && s.Schema.Ricevente != null)
            {
                this.RaiseProgress(s.Impianto, s.Impianto + "-" + s.IDEsteso + "  " + Testi.Scrittura + " " + Testi.Ricevente);

                this.ScriviEeprom(s, eep, new EEpromRange(s.Schema.Ricevente.Range.Inizio, s.Schema.Ricevente.Range.Fine));
            }

            // The Centrale is written as four separate ranges: Parametri, Descrizione,
            // ManovreAllaUltimaManutenzione and Data.
            if (cen && e.Centrale != null)
            {
                this.RaiseProgress(s.Impianto, s.Impianto + "-" + s.IDEsteso + "  " + Testi.Scrittura + " " + Testi.Centrale);
                this.ScriviEeprom(s, eep, e.Parametri);
                this.ScriviEeprom(s, eep, e.Centrale.Descrizione);
                this.ScriviEeprom(s, eep, e.Centrale.ManovreAllaUltimaManutenzione);
                this.ScriviEeprom(s, eep, e.Centrale.Data);
            }

            if (stato)
            {
                this.RaiseProgress(s.Impianto, s.Impianto + "-" + s.IDEsteso + " " + Testi.Scrittura + " " + Testi.Statistiche);
                this.ScriviEeprom(s, eep, s.Schema.Statistiche);
            }

            if (patch)
            {
                this.ScriviEeprom(s, eep, s.Schema.Tragitto);
            }

            LogManager.Write("[" + s.Impianto.ID + "] End " + Testi.Scrittura + " eeprom");
            this.FineProgress();

            return true;
        }

        /// <summary>
        /// Reads the connector text through the access point and splits it at ' v'. For example,
        /// 'X200 v2.0' gives Nome 'X200 ', Versione 'v2.0', and the whole text as Descrizione. The
        /// text must contain that separator, because the second part is indexed without a check.
        /// </summary>
        public Connettore GetImpiantoConnettore(Impianto impianto)
        {
            Connettore ret = new Connettore();

            LogManager.Write("[" + impianto.ID + "] GetImpiantoConnettor", true);
            Scheda s = this.GetAccessPoint(impianto);
            RispostaDispositivo r = null;

            // With no key index yet, a CentraleVersione request is made first. GetRisposta writes
            // nothing for that command and only reads what the stream delivers.
            if (string.IsNullOrEmpty(s.Impianto.PasswordIndice))
            {
                r = GetRisposta(s, Comando.CentraleVersione);
            }

            r = GetRisposta(s, Comando.CentraleConnettore);
            string tipo = parser.GetString(r.Valore);
            if (!string.IsNullOrEmpty(tipo))
            {
                string[] val = Regex.Split(tipo, " v");
                ret.Nome = val[0] + " ";
                ret.Versione = "v" + val[1];
                ret.Descrizione = tipo;
            }

            LogManager.Write("[" + impianto.ID + "] End GetImpiantoConnettor");
            FineProgress();

            return ret;
        }

        /// <summary>
        /// Sets the shared cancel flag and raises the end signal. Because that signal sets
        /// isWorking to false on this instance, the cancel is thrown only after work is marked
        /// again, by a progress call with max &gt;= i or by a method that sets isWorking.
        /// </summary>
        public void AnnullaOperazione()
        {
            annulla = true;
            RaiseProgress(new Impianto(), 0, -1, Testi.ExceptionAnnulla);
        }

        protected void CheckAnnulla()
        {
            // The flag is cleared before throwing, so one cancel aborts one operation.
            if (annulla && isWorking)
            {
                annulla = false;

                throw new Exception(Testi.ExceptionAnnulla);
            }
        }

        /// <summary>
        /// Returns null unless the reply is Ok and its raw text is exactly 40 characters long.
        /// </summary>
        public virtual Diagnostica GetDiagnostica(Scheda s)
        {
            this.isWorking = true;
            Diagnostica ret = null;

            RispostaDispositivo r = this.GetRisposta(s, Comando.Diagnostica);
            if (r.Ok && !string.IsNullOrEmpty(r.ValoreGrezzo) && r.ValoreGrezzo.Length == 40)
            {
                ret = this.parser.GetDiagnostica(s, r.Valore);
            }

            this.isWorking = false;
            return ret;
        }

        /// <summary>
        /// Reads the Parametri range, lets the parser map it by the board's TipoMappatura, then
        /// requests the limits group by group. The concatenated limits are handed to the parser
        /// together with ParametriLogiche.
        /// </summary>
        public void GetParametri(Scheda s)
        {
            this.isWorking = true;
            this.RaiseProgress(s.Impianto, s.IDEsteso + " " + Testi.Lettura + " " + Testi.Parametri);

            StringBuilder eeprom = new StringBuilder(new string('F', s.CapacitaEeprom * 2));

            this.GetEepromVal(s, eeprom, s.Schema.Parametri);

            if (s.Centrale == null)
            {
                s.Centrale = new Centrale();
            }

            s.Centrale.ParametriLogiche = this.parser.GetParametri(s.TipoMappatura, eeprom.ToString());

            StringBuilder data = new StringBuilder();
            int max = s.Centrale.ParametriLogiche.Count;
            int errori = 0;
            // Limits are fetched 4 parameters per request. A failed request repeats the same index
            // until Ritenta failures in a row, then an exception is thrown.
            for (int i = 0; i < max; i += 4)
            {
                this.RaiseProgress(s.Impianto, i, max, Testi.ParametriLimiti);

                RispostaDispositivo r = this.GetRisposta(s, Comando.ParametriLimiti, i.ToString(), null);
                if (r.Ok)
                {
                    data.Append(r.Valore);
                    errori = 0;
                }
                else
                {
                    errori++;
                    // Example with Ritenta 3: the first and second consecutive failures repeat
                    // index i, and the third throws.
                    if (errori < this.Ritenta)
                    {
                        i -= 4;
                    }
                    else
                    {
                        throw new Exception(Testi.ExceptionConnessione);
                    }
                }
            }

            s.Centrale.ParametriLimiti = data.ToString();
            this.parser.GetParametriLimiti(s.Centrale.ParametriLogiche, s.Centrale.ParametriLimiti);
            this.isWorking = false;
        }

        /// <summary>
        /// Sends one command without parameters while cancellable, and passes the reply to
        /// ProtocolloManager.IsRispostaCorretta before returning it.
        /// </summary>
        public virtual RispostaDispositivo Esegui(Scheda s, Comando comando)
        {
            LogManager.Write("[" + s.Impianto.ID + "] Execute " + comando + " on " + s);
            this.isWorking = true;
            RispostaDispositivo r = this.GetRisposta(s, comando);
            ProtocolloManager.IsRispostaCorretta(comando, r);
            this.isWorking = false;
            return r;
        }

        public virtual void GetManovreUltimaManutenzione(Scheda s)
        {
            // Read without progress reports; the same parser method as GetNumeroManovre turns the
            // hex into the counter.
            LogManager.Write("[" + s.Impianto.ID + "] Start " + Testi.ManovreAllaUltimaManutenzione + " " + s);
            string eeprom = this.LeggiEeprom(s, s.Schema.Centrale.ManovreAllaUltimaManutenzione, false);
            s.Centrale.ManovreAllaUltimaManutenzione = this.parser.GetNumeroManovre(s, eeprom);
        }

        public virtual void GetNumeroManovre(Scheda s)
        {
            LogManager.Write("[" + s.Impianto.ID + "] Start " + Testi.Manovre + " " + s);
            string eeprom = this.LeggiEeprom(s, s.Schema.Centrale.Manovre, false);
            s.Centrale.Manovre = this.parser.GetNumeroManovre(s, eeprom);
        }

        /// <summary>
        /// Creates an empty Centrale when it is missing, so alarms can be stored on a board read
        /// without its Centrale part.
        /// </summary>
        public virtual void GetAllarmi(Scheda s)
        {
            LogManager.Write("[" + s.Impianto.ID + "] Start " + Testi.Allarmi + " " + s);
            string eeprom = LeggiEeprom(s, s.Schema.Allarmi, false);
            if (s.Centrale == null)
            {
                s.Centrale = new Centrale();
            }

            s.Centrale.Allarmi = parser.GetAllarmi(s, eeprom);
            FineProgress();
        }

        private bool Equal(object a, object b)
        {
            if (a == null && b == null)
            {
                return true;
            }
            else if (a == null || b == null)
            {
                return false;
            }
            else if (a.GetType() != b.GetType())
            {
                return false;
            }

            foreach (PropertyInfo prop in a.GetType().GetProperties())
            {
                object valA = prop.GetValue(a, null);
                if (valA == null)
                {
                    valA = string.Empty;
                }

                object valB = prop.GetValue(b, null) ?? string.Empty;
                if (valA.ToString() != valB.ToString())
                {
                    prop.SetValue(a, prop.GetValue(a, null), null);
                }
            }

            return true;
        }

        public virtual RispostaDispositivo AzioneUprog(Impianto impianto, string azione, string dati)
        {
            // Uses a new Scheda for the installation rather than the access point from
            // GetAccessPoint, and waits for the reply.
            Scheda s = new Scheda(impianto);

            return GetRisposta(s, Comando.Uprog, azione, dati, false);
        }

        public virtual RispostaDispositivo Esegui(Scheda s, string comandoCustom)
        {
            RispostaDispositivo risposta = new RispostaDispositivo();
            return risposta;
        }
#endregion

#region LeggiScriviEEprom 
        public string LeggiEeprom(Scheda s, EEpromRange range)
        {
            return this.LeggiEeprom(s, range, true);
        }

        /// <summary>
        /// Reads use 15-byte chunks.
        /// </summary>
        public string LeggiEeprom(Scheda s, EEpromRange range, bool mostraProgress)
        {
            return LeggiEeprom(s, range, mostraProgress, 15);
        }

        /// <summary>
        /// Reads a range in chunks of len bytes. The step follows each reply's length, half its
        /// character count, so the next request starts right after the bytes actually received.
        /// </summary>
        private string LeggiEeprom(Scheda s, EEpromRange range, bool mostraProgress, int len)
        {
            StringBuilder eep = new StringBuilder(range.Fine * 2);
            int passo = len;
            int errori = 0;
            string prec = string.Empty;

            // Example: a range from 0 to 30 with len 15 and full 30-character replies requests
            // addresses 0 and 15.
            for (int i = range.Inizio; i < range.Fine; i += passo)
            {
                RispostaDispositivo r = this.GetRisposta(s, Comando.Lettura, i.ToString(), len.ToString());

                // An all-F reply of (len + 1) * 2 characters, 32 for len 15, clears the previous
                // reply, so consecutive erased blocks are not taken for a repeat.
                if (r.Valore == new string('F', (len + 1) * 2))
                {
                    prec = string.Empty;
                }

                // A reply identical to the previous one counts as a failure. Because prec is then
                // cleared, a truly repeated block is accepted on the retry, at the cost of one
                // extra request.
                if (r.Ok && prec != r.Valore)
                {
                    prec = r.Valore;
                    passo = r.Valore.Length / 2;
                    eep.Append(r.Valore);
                    errori = 0;
                }
                else
                {
                    errori++;
                    prec = string.Empty;
                    if (errori < this.Ritenta)
                    {
                        // A zero step keeps i on the same address for the retry.
                        passo = 0;
                    }
                    else
                    {
                        ErrorList.Instance.AddError(new ErrorWrapper { Metodo = "LeggiEeprom(Scheda s, EEpromRange range, bool mostraProgress)", Classe = typeof(BaseConnector).Name, Errore = "Errore lettura EEprom" });
                        throw new Exception(Testi.ExceptionConnessione);
                    }
                }

                if (mostraProgress)
                {
                    // Progress is the offset into the range, measured against the range length
                    // minus the last step.
                    this.RaiseProgress(s.Impianto, i - range.Inizio, range.Lunghezza - passo, Testi.Lettura + " " + s);
                }
            }
            return eep.ToString();
        }

        /// <param name="eeprom">
        /// EEprom completa
        /// </param>
        /// <param name="range">
        /// deve essere un range Hexadecimal compreso tra 0 e 50 (32 x 8)
        /// </param>
        public bool ScriviEeprom(Scheda s, string eeprom, EEpromRange range)
        {
            // Walks the range in 8-byte blocks and compares each with the same block of
            // s.EepromBefore. Only changed blocks are sent, and a write counts only when the
            // device echoes the same hex back. Both images must reach the end of the last block,
            // which can pass range.Fine, or Substring throws.
            int passo = 8;
            int errori = 0;
            for (int i = range.Inizio; i < range.Fine; i += passo)
            {
                string myOldEep = s.EepromBefore.Substring(i * 2, passo * 2);
                string myNewEep = eeprom.Substring(i * 2, passo * 2);
                if (myOldEep != myNewEep)
                {
                    RispostaDispositivo r = this.GetRisposta(s, Comando.Scrittura, i.ToString(), myNewEep);

                    if (r.Ok && r.Valore == myNewEep)
                    {
                        errori = 0;
                    }
                    else
                    {
                        errori++;
                        if (errori < this.Ritenta)
                        {
                            // Stepping back by passo retries the same block. errori is not reset
                            // by unchanged blocks, so failures separated only by unchanged blocks
                            // still add up.
                            i -= passo;
                        }
                        else
                        {
                            throw new Exception(Testi.ExceptionConnessione);
                        }
                    }
                }

                this.RaiseProgress(s.Impianto, i - range.Inizio, range.Lunghezza - passo, string.Empty);
            }

            // The full new image, including parts not written, becomes the board's stored image;
            // EepromBefore is left as it was.
            s.Eeprom = eeprom;
            return true;
        }

        private void GetEepromRicevente(Scheda s, StringBuilder eeprom)
        {
            this.RaiseProgress(s.Impianto, s.Impianto + "-" + s.IDEsteso + " " + Testi.Lettura + " " + Testi.Ricevente);
            // Receiver data spans two ranges, the main range and the options, both copied into the
            // same image.
            this.GetEepromVal(s, eeprom, s.Schema.Ricevente.Range);
            this.GetEepromVal(s, eeprom, s.Schema.Ricevente.Opzioni);
        }

        private void GetEepromCentrale(Scheda s, StringBuilder eeprom)
        {
            this.RaiseProgress(s.Impianto, s.Impianto + "-" + s.IDEsteso + " " + Testi.Lettura + " " + Testi.Centrale);

            this.GetEepromVal(s, eeprom, s.Schema.Centrale.Range);
        }

        /// <summary>
        /// Reads a range in 63-byte chunks and copies the hex into the image from character offset
        /// Inizio * 2. The image must be long enough for the returned text, or the StringBuilder
        /// indexer throws.
        /// </summary>
        private void GetEepromVal(Scheda s, StringBuilder eeprom, EEpromRange range)
        {
            int index = range.Inizio;
            string val = this.LeggiEeprom(s, range, true, 63);

            index *= 2;
            foreach (char c in val)
            {
                eeprom[index++] = c;
            }
        }
#endregion

        protected BaseConnector()
        {

        }

        /// <summary>
        /// The access point is the board with ID 0. When none is listed, a new Scheda for the
        /// installation is returned without being added to Schede; Schede is only created, empty,
        /// if it was null.
        /// </summary>
        public Scheda GetAccessPoint(Impianto impianto)
        {
            Scheda s = null;

            if (impianto.Schede != null && impianto.Schede.Count > 0)
            {
                s = impianto.Schede.FirstOrDefault(scheda => scheda != null && scheda.ID == 0);
            }

            if (s == null)
            {
                if (impianto.Schede == null)
                {
                    impianto.Schede = new List<Scheda>();
                }

                s = new Scheda(impianto);
            }

            return s;
        }


        #region MetodiAvanzati
        private RispostaDispositivo GetRisposta(Scheda s, Comando comando)
        {
            return this.GetRisposta(s, comando, false);
        }

        private RispostaDispositivo GetRisposta(Scheda s, Comando comando, bool skipRisposta)
        {
            return this.GetRisposta(s, comando, null, null, skipRisposta);
        }

         private RispostaDispositivo GetRisposta(Scheda s, Comando comando, string parametro, string parametro2)
        {
            return this.GetRisposta(s, comando, parametro, parametro2, false);
        }

        /// <summary>
        /// Core exchange behind the device calls: connect, check for cancellation, build and
        /// encrypt the frame, write it, read and decrypt the reply, validate it through
        /// ProtocolloManager, and handle a password request.
        /// </summary>
        protected virtual RispostaDispositivo GetRisposta(Scheda s, Comando comando, string parametro, string parametro2, bool skipRisposta)
        {
            if (!this.Connetti(s, skipRisposta))
            {
                throw new Exception(Testi.ExceptionConnessione + " " + s.Impianto);
            }

            // A pending cancel never interrupts a write request; it is raised at the next request
            // of another kind.
            if (comando != Comando.Scrittura)
            {
                this.CheckAnnulla();
            }

            string stringaDaInviare = ProtocolloManager.GetStringaDaInviare(s, comando, parametro, parametro2);

            string inviareEnc = this.client.EncodeAES(stringaDaInviare, s.Impianto.PwsUri, s.Impianto.Tipo);
            // For Login, both parameters and the whole frame are replaced by *** on the console.
            bool nascondi = comando == Comando.Login;
            Console.WriteLine("inviareDec:->" + comando + (nascondi ? "***" : parametro + "/" + parametro2));
            Console.WriteLine("inviareDec:->" + (nascondi ? "***" : stringaDaInviare));
            string ricevuto = "";
            RispostaDispositivo res = null;
            this.buffer.Clear();
            // Code page 28591 is ISO-8859-1, which maps each character from 0 to 255 to one byte
            // and back, so the encrypted text keeps its values through the byte conversion.
            Encoding enc = Encoding.GetEncoding(28591);
            byte[] ba = enc.GetBytes(inviareEnc);
            try
            {
                var stream = client.GetStream();
                // For CentraleVersione nothing is written; whatever reply arrives on the stream is
                // read as is.
                if (comando != Comando.CentraleVersione)
                {
                    stream.Write(ba, 0, ba.Length);
                    stream.Flush();
                    if (!skipRisposta)
                    {
                        LogManager.Write("[" + s.Impianto.ID + "] Send =>" + enc.GetString(ba, 0, ba.Length), true);
                    }
                }

                // With skipRisposta, null is returned right after the send, and the password check
                // below is skipped.
                if (skipRisposta)
                {
                    return null;
                }

                this.buffer = this.client.leggiStream(stream);//legge lo stream che arriva prima

                var byteArr = this.buffer.ToArray();
                ricevuto = enc.GetString(byteArr, 0, byteArr.Length);
                if (ricevuto.Contains("ÿÿÿÿÿÿÿÿÿ") || ricevuto == null || ricevuto == string.Empty)
                {
                    Console.WriteLine("asdasdasdasdasdas");
                }

                string ricevutoDec = this.client.DecodeAES(ricevuto, s.Impianto.PwsUri, false, s.Impianto.Tipo);
                res = ProtocolloManager.GetRispostaValida(s, comando, ricevutoDec);
                Console.WriteLine("RicevutoDec:->" + res.Valore);
                LogManager.Write("[" + s.Impianto.ID + "] Received after  rides <=" + ricevuto, true);
            }
            catch (Exception e)
            {
                // Any exception during the exchange is logged and turned into a reply carrying the
                // error text in ValoreGrezzo, rather than being rethrown; counter decides when the
                // client is closed.
                LogManager.Write("[" + s.Impianto.ID + "] ERROR: " + e);
                this.counter++;
                res = new RispostaDispositivo() { ValoreGrezzo = "ERROR: " + e.Message + " " + e.StackTrace };
                if (this.counter > 4)
                {
                    this.counter = 0;
                    client.Close();
                }
            }

            // When the device asks for a password, the request is saved and Login runs, going back
            // through this method. After a successful login the saved command is resent, except
            // for CentraleVersione; a blacklisted or failed login throws.
            if (ProtocolloManager.IsPasswordRichiesta(res))
            {
                this.ultimoComando = comando;
                this.ultimoParametro = parametro;
                this.ultimoParametro2 = parametro2;

                switch (this.Login(s.Impianto))
                {
                    case TipoRispostaLogin.Loggato:
                        if (comando != Comando.CentraleVersione)
                        {
                            res = this.GetRisposta(s, this.ultimoComando, this.ultimoParametro, this.ultimoParametro2);
                        }

                        break;
                    case TipoRispostaLogin.BlackList:
                        throw new Exception(Testi.ExceptionLoginTentativi);
                    case TipoRispostaLogin.Fallito:
                        throw new Exception(Testi.ExceptionLogin);
                }
            }

            return res;
        }

        /// <summary>
        /// Conneziona, ma prima controlla se la connesione è già avvenuta
        /// </summary>
        public bool Connetti(Impianto impianto)
        {
            Scheda s = this.GetAccessPoint(impianto);
            return this.Connetti(s);
        }

        public bool Connetti(Scheda s)
        {
            return this.Connetti(s, false);
        }

        /// <summary>
        /// Reconnects only when there is no client or it is not connected. The return value
        /// reflects the state after RipristinaConnessione.
        /// </summary>
        public bool Connetti(Scheda s, bool skipRisposta)
        {
            if (this.client == null || !(client.Connected))
            {
                RaiseProgress(s.Impianto, Testi.Connessione);
                this.RipristinaConnessione(s, skipRisposta);
            }

            return (this.client != null && client.Connected);
        }

        /// <summary>
        /// Agisce solo se il client di connessione è valido
        /// </summary>
        public void Disconnetti()
        {
            this.Disconnetti(false);
        }

        /// <summary>
        /// Agisce solo se il client di connessione è valido
        /// </summary>
        public void Disconnetti(bool skipMessaggio)
        {
            this.Disconnetti(skipMessaggio, null);
        }

        /// <summary>
        /// Agisce solo se il client di connessione è valido
        /// </summary>
        public void Disconnetti(bool skipMessaggio, Impianto imp)
        {
            // Sends Disconnessione through the first listed board of the given installation, or
            // through a placeholder installation built from the client's remote endpoint when none
            // is given. Nothing is done when there is no client or no remote endpoint.
            LogManager.Write(Testi.Disconnessione);
            if (this.client == null || string.IsNullOrEmpty(this.client.RemoteEndPoint))
            {
                return;
            }

            Impianto i; 
            Scheda s ;

            if (imp == null)
            {
                i = new Impianto { Uri = this.client.RemoteEndPoint };
                s = new Scheda(i);
            }
            else
            {
                i = imp;

                if (imp.Schede.Count == 0)
                {
                    s = new Scheda(i);
                }
                else
                {
                    s = imp.Schede[0];
                }
            }

            if (!skipMessaggio)
            {
                RaiseProgress(i, Testi.Disconnessione + " " + Testi.Impianti);
            }

            // Sends the disconnect without waiting for a reply, then closes the streams, also when
            // the send fails. Failures are ignored so that shutdown always completes.
            try
            {
                this.GetRisposta(s, Comando.Disconnessione, true);
            }
            catch
            {
            }
            finally
            {
                this.ChiudiTutto();
            }

            if (!skipMessaggio)
            {
                this.FineProgress();
            }
        }
#endregion
    }
}
