/*
 * Decodes an EEPROM dump into the control board (Centrale) and receiver (Ricevente) objects of a
 * Scheda. The dump is a string of hex digit pairs, one pair per byte. Every read goes through
 * GetValore, which turns a byte location and length, mostly taken from the board's EEpromSchema,
 * into a substring. That substring is then read as text, as a big-endian hex number, or as
 * concatenated decimal byte values. GetCentrale fills name, version, maintenance date, counters,
 * serial number and logic parameters, while GetRicevente reads the receiver header, detects the
 * memory mapping from a signature byte and walks the 12-byte remote-control slots. Both reuse the
 * objects already on the Scheda when present, so earlier data such as remote owners carries over.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using TELVIDEX.Ubase.Entita;

namespace TELVIDEX.Ubase.IConnector
{
    public partial class EEpromParser
    {
        #region Campi

        private readonly TipoProtocollo tipo;

        #endregion Campi

        public EEpromParser(TipoProtocollo tipo)
        {
            this.tipo = tipo;
        }

        #region Metodi

        #region String

        public string GetString(string eeprom, EEpromRange range)
        {
            string valore = this.GetValore(eeprom, range);
            return this.GetString(valore);
        }

        /// <summary>
        /// Decodes hex pairs to characters until a '^' byte, which ends the text and is not
        /// included; NUL bytes are dropped and 0xFF becomes a space through GetChar. Example:
        /// "41420042" gives "ABB" and "415E42" gives "A". The input needs an even length, or the
        /// last Substring throws.
        /// </summary>
        public string GetString(string eeprom)
        {
            StringBuilder stringa = new StringBuilder();

            for (int i = 0; i < eeprom.Length; i += 2)
            {
                char carattere = this.GetChar(eeprom.Substring(i, 2));
                if (carattere == '^')
                {
                    break;
                }
                if (carattere != 0)
                {
                    stringa.Append(carattere);
                }
            }

            return stringa.ToString();
        }

        private string GetString(string eeprom, int locazione, double bytes)
        {
            string valore = this.GetValore(eeprom, locazione, bytes);
            return this.GetString(valore);
        }

        #endregion String

        #region Generali

        private string GetValore(string eeprom, EEpromRange range)
        {
            return this.GetValore(eeprom, range.Inizio, range.Lunghezza);
        }

        /// <summary>
        /// Location and length are in bytes and are doubled to index the hex string, so location 5
        /// with 1 byte reads characters 10–11. A location past the end of the string falls back to
        /// byte 1, and a range that still overruns the string makes Substring throw. A fractional
        /// length is truncated after doubling, so 1.5 bytes reads 3 characters.
        /// </summary>
        private string GetValore(string eeprom, int locazione, double bytes)
        {
            locazione *= 2;
            if (locazione > eeprom.Length)
            {
                locazione = 2;
            }

            bytes *= 2;
            return eeprom.Substring(locazione, (int)bytes);
        }

        /// <summary>
        /// Two hex digits become the character with that code; 0xFF is returned as a space rather
        /// than as character 255.
        /// </summary>
        private char GetChar(string dato)
        {
            int i = int.Parse(dato, System.Globalization.NumberStyles.HexNumber);
            if (i == 0xFF)
            {
                return ' ';
            }
            return (char)i;
        }

        private int GetSomma(string eeprom, EEpromRange range)
        {
            return this.GetSomma(eeprom, range.Inizio, range.Lunghezza);
        }

        /// <summary>
        /// Reads one byte as its plain decimal value, e.g. "1F" gives 31.
        /// </summary>
        private int GetSomma(string eeprom, int locazione)
        {
            return this.GetSomma(eeprom, locazione, 1);
        }

        private int GetSomma(string eeprom, int locazione, double bytes)
        {
            string valore = this.GetValore(eeprom, locazione, bytes);
            return this.GetSomma(valore);
        }

        /// <summary>
        /// Concatenates the decimal value of each byte and parses the result, so bytes act as
        /// decimal digit groups rather than hex weights: "0C1F" gives "12" + "31" = 1231, and
        /// "0005" gives "05", which is 5. An empty string or a result above int.MaxValue makes
        /// int.Parse throw.
        /// </summary>
        private int GetSomma(string dato)
        {
            string somma = String.Empty;
            for (int i = 0; i < dato.Length; i += 2)
            {
                somma += int.Parse(dato.Substring(i, 2), System.Globalization.NumberStyles.HexNumber).ToString();
            }

            return int.Parse(somma);
        }

        private int GetInt(string eeprom, EEpromRange range)
        {
            return this.GetInt(eeprom, range.Inizio, range.Lunghezza);
        }

        private int GetInt(string eeprom, int locazione, double bytes)
        {
            string valore = this.GetValore(eeprom, locazione, bytes);
            return this.GetInt(valore);
        }

        /// <summary>
        /// Reads the whole range as one big-endian hex number, so "0102" gives 258. More than eight
        /// hex digits overflow int and throw.
        /// </summary>
        private int GetInt(string dato)
        {
            return int.Parse(dato, System.Globalization.NumberStyles.HexNumber);
        }

        #endregion Generali

        #region Centrale

        /// <summary>
        /// Fills the Scheda's existing Centrale, or a new one, from the byte ranges in
        /// s.Schema.Centrale, so s.Schema must be set before the call.
        /// </summary>
        public Centrale GetCentrale(Scheda s, string eeprom)
        {
            Centrale c = s.Centrale ?? new Centrale(s);
            EEpromSchema schema = s.Schema;

            //Nome e versione scheda
            string nome = this.GetString(eeprom, schema.Centrale.Nome);
            if (!String.IsNullOrEmpty(nome))
            {
                // "ABC v1.2" gives Nome "ABC " (with the trailing space added back) and Versione
                // "v1.2". Text without " v" becomes Nome entirely and leaves Versione unchanged,
                // and any later " v" pieces are ignored.
                string[] v = Regex.Split(nome, " v");
                if (v[0] != null)
                {
                    c.Nome = v[0] + " ";
                }
                if (v.Length > 1 && v[1] != null)
                {
                    c.Versione = "v"+v[1];
                }
            }
            //Descrizione scheda
            c.Descrizione = this.GetString(eeprom, schema.Centrale.Descrizione);
            //Data ultima manutenzione
            int gg = this.GetSomma(eeprom, schema.Centrale.Data.Inizio);
            // Out-of-range values are clamped here so DateTime does not throw: a month of 0 or over
            // 12 becomes 12, and a day of 0 or past the end of its month becomes 1.
            if(gg > 31)
            {
                gg = 1;
            }
            int MM = this.GetSomma(eeprom, schema.Centrale.Data.Inizio + 1);
            if(MM < 1 || MM > 12)
            {
                MM = 12;
            }
            // The year byte is a decimal offset from 2000, so byte 0x18 gives 2024. A single byte
            // is at most 255, and 255 (year 2255) falls back to 2000.
            int aa = 2000 + this.GetSomma(eeprom, schema.Centrale.Data.Inizio + 2);
            if(aa >= 2255)
            {
                aa = 2000;
            }
            // The day is checked against the month length only after year and month are final, so
            // 29 February survives only in leap years.
            if(gg < 1 || gg > DateTime.DaysInMonth(aa, MM))
            {
                gg = 1;
            }
            c.DataManutenzione = new DateTime(aa, MM, gg);
            //Numero manovre
            c.ManovreAllaUltimaManutenzione = this.GetInt(eeprom, schema.Centrale.ManovreAllaUltimaManutenzione);
            c.Manovre = this.GetInt(eeprom, schema.Centrale.Manovre);
            //Numero seriale scheda
            string dato = this.GetValore(eeprom, schema.Centrale.NumeroSerie);
            // The serial range is parsed as one hex number and SerialNumber is its decimal text:
            // "0001E240" gives ID 123456 and "123456".
            c.ID = int.Parse(dato, System.Globalization.NumberStyles.HexNumber);
            c.SerialNumber = c.ID.ToString();
            // This local tipo is the mapping detected from the dump and shadows the constructor's
            // field; it decides which parameter table GetParametri builds.
            TipoMappatura tipo = this.GetTipoMappatura(eeprom);
            c.ParametriLogiche = this.GetParametri(tipo, eeprom);
            c.Allarmi = this.GetAllarmi(s, eeprom);
            // MotoriCollegati changes only when a ControlloMotore parameter exists. It becomes 1,
            // or 2 when that parameter is valid and its value converts to 0.
            if (c.ParametriLogiche!=null)
            {
                var p = c.ParametriLogiche.FirstOrDefault<ParametroLogica>(x => x.NomeUnivoco == TipoParametroNome.ControlloMotore);
                if(p!=null)
                {
                    c.MotoriCollegati = 1;
                    if(p.IsValido && Utility.Funzioni.Converter.ToInt32(p.Valore)==0)
                    {
                        c.MotoriCollegati = 2;
                    }
                }
            }

            // Keeps the raw hex of the whole board range beside the decoded fields.
            c.EEpromParziale = this.GetValore(eeprom, s.Schema.Centrale.Range);
            return c;
        }

        /// <summary>
        /// Restituisce la lista completa dei parametri logici, in base al tipo di mappatura
        /// </summary>
        /// <param name="eeprom"></param>
        /// <returns></returns>
        public List<ParametroLogica> GetParametri(TipoMappatura tipo, string eeprom)
        {
            List<ParametroLogica> parametri = new List<ParametroLogica>();
            //Nuovi protocolli
            switch (tipo)
            {
                case TipoMappatura.Standard:
                case TipoMappatura.Beta:
                    parametri.AddRange(this.GetParametriStandard(eeprom, tipo));
                    break;
                case TipoMappatura.Bit2010:
                case TipoMappatura.AC2023Plus:
                case TipoMappatura.ProtocolloRS485:
                    parametri.AddRange(this.GetParametri2010(eeprom, tipo));
                    break;
                // Mappings other than the five listed yield an empty list, never null.
                default:
                    break;
            }
            
            return parametri;
        }
        #endregion Centrale

        #region Ricevente

        public Ricevente GetRicevente(Scheda s, string eeprom)
        {
            string t = "";
            // Header fields are reset to all-FF text and the capacity copied from the schema
            // first, so an unprogrammed receiver returned below carries these defaults instead of
            // stale values.
            if (s.Ricevente != null)
            {
                s.Ricevente.CodiceRicevitore = "FFFFFFFF";
                s.Ricevente.CodiceComunita = "FF";
                s.Ricevente.TelecomandiNumero = s.Schema.Ricevente.TelecomandiNumero;
                s.Ricevente.TelecomandiMax = s.Schema.Ricevente.TelecomandiMax;
            }

            // A programmed receiver starts with byte 80. Otherwise its remote list is emptied and
            // the existing Ricevente, possibly null, is returned without reading anything else.
            if (!eeprom.StartsWith("80"))
            {
                //La ricevente non è programmata
                if (s.Ricevente != null && s.Ricevente.Telecomandi != null)
                {
                    s.Ricevente.Telecomandi.Clear();
                }
                return s.Ricevente;
            }

            EEpromSchemaRicevente schema = s.Schema.Ricevente;

            Ricevente r = s.Ricevente ?? new Ricevente(s);

            // Bytes 1–4 hold the receiver code and byte 5 the community code, both kept as raw hex
            // text of 8 and 2 characters.
            r.CodiceRicevitore = this.GetValore(eeprom, 1, 4);
            r.CodiceComunita = this.GetValore(eeprom, 5, 1);
            // Sets TelecomandiNumero from the mapping detected in this dump, replacing the schema
            // value copied above.
            this.GetRiceventeTipo(r, eeprom);

            // These mappings store no per-output mode, so all four outputs are fixed to impulse.
            // The others read one code byte per output at the schema locations.
            if (s.TipoMappatura == TipoMappatura.Standard || s.TipoMappatura == TipoMappatura.Beta || s.TipoMappatura == TipoMappatura.Bit2010)
            {
                r.Uscita1 = TipoUscita.PerImpulsi;
                r.Uscita2 = TipoUscita.PerImpulsi;
                r.Uscita3 = TipoUscita.PerImpulsi;
                r.Uscita4 = TipoUscita.PerImpulsi;
            }
            else
            {
                t = this.GetValore(eeprom, s.Schema.Ricevente.Uscita1, 1);
                r.Uscita1 = GetUscita(t, 1);

                t = this.GetValore(eeprom, s.Schema.Ricevente.Uscita2, 1);
                r.Uscita2 = GetUscita(t, 2);

                t = this.GetValore(eeprom, s.Schema.Ricevente.Uscita3, 1);
                r.Uscita3 = GetUscita(t, 3);

                t = this.GetValore(eeprom, s.Schema.Ricevente.Uscita4, 1);
                r.Uscita4 = GetUscita(t, 4);
            }
            // Key assignments come from bytes 10–11 of the receiver dump, decoded per key by
            // Telecomando.GetTasto.
            r.Tasto1 = this.GetTasto(eeprom, 1);
            r.Tasto2 = this.GetTasto(eeprom, 2);
            r.Tasto3 = this.GetTasto(eeprom, 3);
            r.Tasto4 = this.GetTasto(eeprom, 4);


            List<Telecomando> telecomandi = new List<Telecomando>();

            // Each remote takes a 12-byte slot from Telecomandi.Inizio up to, but not including,
            // Fine. Slots whose first hex digit is neither 0 nor 2 give null and are skipped.
            int step = 0xC;
            int fine = s.Schema.Ricevente.Telecomandi.Fine;

            for (int i = schema.Telecomandi.Inizio; i < fine; i += step)
            {
                string dato = this.GetValore(eeprom, i, step);
                Telecomando tel = this.GetTelecomando(dato);

                if (tel != null)
                {
                    tel.Ricevente = s.Ricevente;
                    //L'ID del telecomando è la sua locazione in memoria
                    tel.ID = i;
                    //Per alcune mappature la posizione iniziale non è quella dell'indice, mi serve per poter cancellare
                    tel.Posizione = i / step;
                    // For the AC2023 Compatible and Standard mappings the index is bytes 4–5 of
                    // the slot read big-endian ("0102" gives 258). Otherwise it equals Posizione,
                    // so a slot at byte 48 gives 48 / 12 = 4.
                    if(s.TipoMappatura == TipoMappatura.AC2023Compatible || s.TipoMappatura == TipoMappatura.AC2023Standard)
                    {
                        tel.Indice = int.Parse(dato.Substring(8, 2), System.Globalization.NumberStyles.HexNumber) * 256;
                        tel.Indice += int.Parse(dato.Substring(10, 2), System.Globalization.NumberStyles.HexNumber);
                    }
                    else
                    {
                        tel.Indice = tel.Posizione;
                    }


                    tel.IsSNlinkToSeed = false;
                    //FLAG PER TEST ESTERNI, SERIALIZZA TELECOMANDI ASSOCIATI (SEED = PROGRAM CODE)
                    if (tel.Seed == ProtocolloManager.GetSeed(tel))
                    {
                        tel.IsSNlinkToSeed = true;
                    }
                    telecomandi.Add(tel);
                }
            }

            //Se ho recuperato in precedenza i dati sui proprietari dei telecomandi,
            //vengono aggiornati
            if (s.Ricevente != null && s.Ricevente.Telecomandi != null)
            {
                // Owners are copied to every new remote with the same SerialNumber and Etichetta.
                // This must run before r.Telecomandi is replaced: when r is s.Ricevente, doing it
                // afterwards would match the new list against itself and the old owners would be
                // lost.
                foreach (Telecomando tel in s.Ricevente.Telecomandi)
                {
                    var q = from x in telecomandi where ((x.SerialNumber == tel.SerialNumber) && (x.Etichetta == tel.Etichetta)) select x;

                    if (q != null)
                    {
                        foreach (Telecomando trovato in q)
                        {
                            trovato.Proprietario = tel.Proprietario;
                        }
                    }
                }
            }

            r.Telecomandi = telecomandi;

            r.EEpromParziale = this.GetValore(eeprom, s.Schema.Ricevente.Range);

            return r;
        }

        /// <summary>
        /// Picks one signature byte and maps it, in either nibble order, to a mapping. Dumps of
        /// 4096, 0x4000, 0x10000 or 0x11000 hex characters read a fixed byte near the end, and for
        /// 4096, byte 2040 replaces byte 2041 when the latter is "07". Any other input uses its
        /// first byte. Null, empty and unrecognised values, including lowercase hex, give Bit2010.
        /// </summary>
        public TipoMappatura GetRiceventeTipo(String eeprom)
        {
            if (String.IsNullOrEmpty(eeprom))
            {
                return TipoMappatura.Bit2010;
            }
            String valore = eeprom;

            if (eeprom.Length > 8)
            {
                if (eeprom.Length == 4096)
                {
                    valore = this.GetValore(eeprom, 2041, 1);
                    if (valore == "07")
                    {
                        valore = this.GetValore(eeprom, 2040, 1);
                    }
                }

                if (eeprom.Length == 0x4000)
                {
                    valore = this.GetValore(eeprom, 0x1FF9, 1);
                }

                if (eeprom.Length == 0x10000)
                {
                    valore = this.GetValore(eeprom, 0x7FF9, 1);
                }

                if (eeprom.Length == 0x11000)
                {
                    valore = this.GetValore(eeprom, 0x7FF9, 1);
                }
            }

            // A single character is padded with '0', so "C" is read as "C0" and gives Bit2010.
            if (eeprom.Length < 2)
            {
                valore = eeprom.PadRight(2, '0');
            }

            valore = valore.Substring(0, 2);

            switch (valore)
            {
                case "C0":
                case "0C":
                    return TipoMappatura.Bit2010;
                case "F0":
                case "0F":
                    return TipoMappatura.AllmaticPlus;
                case "A0":
                case "0A":
                    return TipoMappatura.Linked;
                case "80":
                case "08":
                    return TipoMappatura.Allmatic;
                case "8C":
                case "C8":
                    return TipoMappatura.AC2023Plus;
                case "60":
                case "06":
                    return TipoMappatura.AC2023Standard;
                case "50":
                case "05":
                    return TipoMappatura.AC2023Compatible;
                default:
                    return TipoMappatura.Bit2010;
            }
        }

        /// <summary>
        /// Sets the remote capacity from the mapping detected in the given dump. Beta, Standard and
        /// any unlisted mapping share the default of 63.
        /// </summary>
        public void GetRiceventeTipo(Ricevente ricevente, string tipo)
        {
            switch (this.GetRiceventeTipo(tipo))
            {
                default:
                case TipoMappatura.Beta:
                case TipoMappatura.Standard:
                case TipoMappatura.Bit2010:
                    ricevente.TelecomandiNumero = 63;
                    break;
                case TipoMappatura.AllmaticPlus:
                    ricevente.TelecomandiNumero = 128;
                    break;
                case TipoMappatura.Linked:
                case TipoMappatura.AC2023Standard:
                    ricevente.TelecomandiNumero = 512;
                    break;
                case TipoMappatura.Allmatic:
                case TipoMappatura.AC2023Compatible:
                case TipoMappatura.AC2023Plus:
                    ricevente.TelecomandiNumero = 2048;
                    break;
            }
        }

        /// <summary>
        /// Decodes one 12-byte slot of 24 hex characters. The first digit is a flag: 0 for a normal
        /// remote, 2 for one marked non-erasable, and anything else an empty slot. The serial is
        /// digit 1, then byte 2, then byte 1, so "0ABCDE…" gives "ADEBC". The seed is bytes 9 down
        /// to 6, which reverses their stored order.
        /// </summary>
        private Telecomando GetTelecomando(string eeprom)
        {
            //ATTENZIONE IN QUESTA FUNZIONE NON VIENE MAPPATA NESSUNA PROPRIETA' CHE DERIVA DALLA CLASSE BASE

            Telecomando t = new Telecomando();
            if (!eeprom.StartsWith("0") && !eeprom.StartsWith("2"))
            {
                return null;
            }

            t.IsNonCancellabile = eeprom.StartsWith("2");

            t.SerialNumber += eeprom.Substring(1, 1);
            t.SerialNumber += eeprom.Substring(4, 2);
            t.SerialNumber += eeprom.Substring(2, 2);

            t.Seed += this.GetValore(eeprom, 9, 1);
            t.Seed += this.GetValore(eeprom, 8, 1);
            t.Seed += this.GetValore(eeprom, 7, 1);
            t.Seed += this.GetValore(eeprom, 6, 1);

            // Etichetta is derived only after serial and seed are filled in.
            t.Etichetta = ProtocolloManager.GetEtichetta(t);

            // Key assignments come from bytes 10–11 of the slot.
            t.Uscita1 = this.GetTasto(eeprom, 1);
            t.Uscita2 = this.GetTasto(eeprom, 2);
            t.Uscita3 = this.GetTasto(eeprom, 3);
            t.Uscita4 = this.GetTasto(eeprom, 4);

            return t;
        }

        /// <summary>
        /// Builds a 24-character slot in the layout GetTelecomando reads. It writes the flag digit,
        /// serial character 0, serial characters 3–4 then 1–2, "FFFFFF" for bytes 3–5, the seed's
        /// bytes reversed ("11223344" becomes "44332211"), and one hex digit per output key.
        /// SerialNumber needs at least 5 and Seed at least 8 characters, or Substring throws.
        /// </summary>
        private string GetTelecomandoStringa(Telecomando t)
        {
            string valore = t.IsNonCancellabile ? "2" : "0";

            valore += t.SerialNumber.Substring(0, 1);
            valore += t.SerialNumber.Substring(3, 2);
            valore += t.SerialNumber.Substring(1, 2);

            valore += "FFFFFF";

            valore += t.Seed.Substring(6, 2);
            valore += t.Seed.Substring(4, 2);
            valore += t.Seed.Substring(2, 2);
            valore += t.Seed.Substring(0, 2);
            valore += this.GetTastoStringa(t.Uscita1) + this.GetTastoStringa(t.Uscita2) + this.GetTastoStringa(t.Uscita3) + this.GetTastoStringa(t.Uscita4);

            return valore;
        }

        //FC: % IMPULSI
        //FD: PASSO-PEDONALE
        //FE: TEMPORIZZATO
        //CC
        //CD

        private TipoUscita GetUscita(string eeprom, int indice)
        {
            // Codes not listed, including FF, give Indefinita.
            TipoUscita u = TipoUscita.Indefinita;
            switch (eeprom)
            {
                case "FC":
                    u = TipoUscita.PerImpulsi;
                    break;
                case "FD":
                    u = TipoUscita.Pedonale;
                    break;
                case "FE":
                    u = TipoUscita.Temporizzato;
                    break;
                case "CC":
                    u = TipoUscita.Allarme;
                    break;
                case "CD":
                    u = TipoUscita.Luminoso;
                    break;
            }
            return u;
        }

        /// <summary>
        /// Reverses GetUscita; Indefinita and any other value are written as FF.
        /// </summary>
        private string GetUscitaStringa(TipoUscita uscita)
        {
            string valore = "FF";
            switch (uscita)
            {
                case TipoUscita.PerImpulsi:
                    valore = "FC";
                    break;
                case TipoUscita.Pedonale:
                    valore = "FD";
                    break;
                case TipoUscita.Temporizzato:
                    valore = "FE";
                    break;
                case TipoUscita.Allarme:
                    valore = "CC";
                    break;
                case TipoUscita.Luminoso:
                    valore = "CD";
                    break;
            }
            return valore;
        }


        /// <summary>
        /// Always reads bytes 10–11 of the string it is given, so it serves both a whole receiver
        /// dump and a single remote slot. The index only selects which key Telecomando.GetTasto
        /// decodes.
        /// </summary>
        public TipoTasto GetTasto(string eeprom, int indice)
        {
            string tasti = this.GetValore(eeprom, 10, 2);
            return Telecomando.GetTasto(tasti, indice);
        }

        /// <summary>
        /// Each key becomes one hex digit: 2, 4, 8 or 1 for keys 1–4, and F for anything else, so
        /// four outputs fill two bytes.
        /// </summary>
        private string GetTastoStringa(TipoTasto tasto)
        {
            string valore = "F";
            switch (tasto)
            {
                case TipoTasto.Tasto1:
                    valore = "2";
                    break;
                case TipoTasto.Tasto2:
                    valore = "4";
                    break;
                case TipoTasto.Tasto3:
                    valore = "8";
                    break;
                case TipoTasto.Tasto4:
                    valore = "1";
                    break;
            }
            return valore;
        }

        #endregion Ricevente
        #region Nuove mappature
        /// <summary>
        /// Costruisce tutti i parametri logici a partire della stringa delle eeprom.
        /// </summary>
        /// <param name="eeprom"></param>
        /// <returns></returns>
        private IEnumerable<ParametroLogica> GetParametri2010(String eeprom, TipoMappatura tipo)
        {
            // AC2023Plus parameters are addressed from 0x8000, the other 2010-style mappings from
            // 0. The overload taking the offset supplies the list, and each entry's Locazione and
            // NumeroBytes are read here.
            int offset = 0;
            switch(tipo)
            {
                case TipoMappatura.AC2023Plus:
                    offset = 0x8000;
                    break;
                case TipoMappatura.Bit2010:
                case TipoMappatura.ProtocolloRS485:
                    offset = 0;
                    break;
            }
            IList<ParametroLogica> lista = this.GetParametri2010(offset, tipo);
            foreach (ParametroLogica p in lista)
            {
                // A parameter is hidden when its bytes read FF or FFFF. Positions 128 to 169 are
                // also hidden except for AC2023Plus and RS485, and ControlloMotore is hidden on
                // RS485.
                string dato = this.GetValore(eeprom, p.Locazione, p.NumeroBytes);
                p.Nascondi = (dato == "FF" || dato == "FFFF");
                if (tipo != TipoMappatura.AC2023Plus && tipo != TipoMappatura.ProtocolloRS485 && p.Posizione> 127 && p.Posizione < 170)
                {
                    p.Nascondi = true;
                }
                if (tipo == TipoMappatura.ProtocolloRS485 && p.NomeUnivoco==TipoParametroNome.ControlloMotore)
                {
                    p.Nascondi = true;
                }
                // Two-byte values are big-endian hex divided by 10 with integer division ("04D2" =
                // 1234 gives 123). Other sizes go through GetSomma ("1E" gives 30). Hidden
                // parameters get the text "FFFF" whatever their size.
                if (p.NumeroBytes == 2)
                {
                    if (!p.Nascondi)
                    {
                        p.Valore = (int.Parse(dato.Substring(0, 4), System.Globalization.NumberStyles.HexNumber) / 10);
                    }
                    else
                    {
                        p.Valore = "FFFF";
                    }
                }
                else
                {
                    if (!p.Nascondi)
                    {
                        p.Valore = this.GetSomma(dato);
                    }
                    else
                    {
                        p.Valore = "FFFF";
                    }
                }
            }
            // Description changes run only for Bit2010 and AC2023Plus, after every value has been
            // read.
            if (tipo == TipoMappatura.Bit2010 || tipo == TipoMappatura.AC2023Plus)
            {
                FixDescrizioni(lista);
            }
            return lista;
        }

        #endregion Nuove mappature
        #endregion Metodi
    }
}
