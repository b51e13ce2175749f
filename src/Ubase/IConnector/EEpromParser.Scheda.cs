/*
 * Converts between a board's EEPROM image, held as a string of hex characters with two characters
 * per byte, and the Scheda model. On the read side, GetEepromSchema(s, info) decodes a header
 * string into capacity, automation type and mapping type, and then picks the schema. GetScheda
 * then uses that schema's byte ranges to fill the Centrale, Ricevente and ID fields. GetEEPROM
 * goes the other way: it starts from a blank or existing image and overwrites byte positions
 * through the Inserisci overloads. The Scheda instance carries the mapping type, schema and
 * capacity from one call to the next, so the mapping type must be set before any schema lookup.
 * Other methods decode alarm logs, diagnostic bit fields and parameter limit strings.
 */
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.Utility;
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;

namespace TELVIDEX.Ubase.IConnector
{
    public partial class EEpromParser
    {
        /// <summary>
        /// The mapping type is stored before the overload runs, because GetEepromSchema(s) receives
        /// only the Scheda and so works from what is already on it.
        /// </summary>
        public Scheda GetScheda(string eeprom)
        {
            Scheda s = new Scheda();
            s.TipoMappatura = GetTipoMappatura(eeprom);
            GetScheda(s, eeprom);
            return s;
        }

        /// <summary>
        /// Centrale is parsed before GetSchedaIndirizzo is called, because the board address is
        /// read from the Centrale's logic parameters. Sections whose schema entry is null are left
        /// untouched on s.
        /// </summary>
        public void GetScheda(Scheda s, string eeprom)
        {
            if (s.Eeprom != eeprom)
                s.Eeprom = eeprom;
            s.Schema = GetEepromSchema(s);
            if (s.Schema.Centrale != null)
                s.Centrale = GetCentrale(s, eeprom);
            if (s.Schema.Ricevente != null)
                s.Ricevente = GetRicevente(s, eeprom);
            if (s.Schema.ID != null)
            {
                s.ID = GetSchedaIndirizzo(s);
                // The plant ID is read straight from the image only when no address came from the
                // parameters, an Impianto object exists, and its ID is still 0. An ID that is
                // already set is never overwritten here.
                if (s.ID == 0 && s.Impianto != null && s.Impianto.ID == 0)
                {
                    int inizio = s.Schema.ID.Inizio;
                    int fine = s.Schema.ID.Fine;
                    string val = string.Empty;
                    // Schema bounds are byte offsets, with Fine exclusive, so they are doubled to
                    // get character positions. For example, Inizio 5 and Fine 10 copy characters
                    // 10 to 19, which are the ten characters GetImpiantoID expects.
                    for (int i = inizio * 2; i < fine * 2; i++)
                    {
                        val += eeprom[i];
                    }
                    s.Impianto.ID = GetImpiantoID(val);
                }
            }
        }

        public int GetNumeroManovre(Scheda s, string eeprom)
        {
            return GetInt(eeprom, 0, 3);
        }

        /// <summary>
        /// Reads the alarm area as a ring of fixed-size entries, each parsed from 8 hex characters.
        /// Entries are renumbered relative to the stored write counter so that sorting by Indice
        /// gives a chronological order.
        /// </summary>
        public List<Allarme> GetAllarmi(Scheda s, string eeprom)
        {
            List<Allarme> allarmi = new List<Allarme>();
            string eepromAllarmi = string.Empty;

            int indice = 0;
            int index = s.Schema.Allarmi.Inizio + 1;
            // Each alarm entry takes 4 bytes, so size is the number of ring slots. For example,
            // Inizio 100 and Fine 140 give 10 slots.
            int size = (s.Schema.Allarmi.Fine - s.Schema.Allarmi.Inizio) / 4;
            if (eeprom.Length >= index)
            {
                eepromAllarmi = GetValore(eeprom, index, size * 4);
                // The counter sits at the first byte of the area. A value larger than the slot
                // count is treated as 0, so the renumbering below stays within the ring.
                indice = GetSomma(eeprom, s.Schema.Allarmi.Inizio);
                if (indice > size)
                    indice = 0;
            }
            else
            {
                eepromAllarmi = GetValore(eeprom, index, size * 4);
                indice = GetSomma(eeprom, 0);
                if (indice > size)
                    indice = 0;
            }
            int subLength = 8;
            for (int i = 0; i < eepromAllarmi.Length; i += subLength)
            {
                Allarme _allarme = Allarme.Parse(eepromAllarmi.Substring(i, subLength));
                if (_allarme != null)
                {
                    _allarme.ElencoErrori = s.TipoMappatura;
                    // Indices are computed as the distance back from the counter, wrapping by
                    // size. With size 10 and indice 3, slots 0, 1 and 2 get 4, 3 and 2 after the
                    // increment, and slot 4 gets 3-4+10+1 = 10. The slot equal to the counter
                    // keeps the Indice from Parse, plus one.
                    if (indice > allarmi.Count)
                        _allarme.Indice = indice - allarmi.Count;
                    else if (indice < allarmi.Count)
                        _allarme.Indice = indice - allarmi.Count + size;
                    _allarme.Indice++;
                    // An error code of FF marks an unused slot. It is shown as "--" with zero
                    // maneuvers rather than dropped.
                    if (_allarme.Errore == "FF")
                    {
                        _allarme.Manovra = 0;
                        _allarme.Errore = "--";
                    }
                    // Extra entries beyond the slot count are discarded, so at most size alarms
                    // are returned.
                    if (allarmi.Count < size)
                        allarmi.Add(_allarme);
                }
            }
            return allarmi.OrderBy(x => x.Indice).ToList();
        }

        /// <summary>
        /// Falls back to the current s.ID whenever the parameter list is missing, has no
        /// IndirizzoScheda entry, or holds FFFF. Otherwise the parameter value is parsed as a
        /// decimal number.
        /// </summary>
        private long GetSchedaIndirizzo(Scheda s)
        {
            if (s.Centrale == null || s.Centrale.ParametriLogiche == null)
                return s.ID;
            ParametroLogica parametro = s.Centrale.ParametriLogiche.FirstOrDefault(x => x.NomeUnivoco == TipoParametroNome.IndirizzoScheda);
            if (parametro == null)
                return s.ID;
            string val = parametro.Valore.ToString();
            if (parametro != null && val != "FFFF")
                return long.Parse(val);
            return s.ID;
        }

        /// <summary>
        /// The capacity is chosen from the mapping type before the image is built. Types not listed
        /// keep whatever CapacitaEeprom already holds.
        /// </summary>
        public StringBuilder GetEEPROM(string eepromDiPartenza, Scheda s)
        {
            if (s.TipoMappatura == TipoMappatura.Risco32KU20 || s.TipoMappatura == TipoMappatura.RiscoU20)
                s.CapacitaEeprom = 32768;
            if (s.TipoMappatura == TipoMappatura.RiscoU80 || s.TipoMappatura == TipoMappatura.RiscoU50)
                s.CapacitaEeprom = 8192;
            if (s.TipoMappatura == TipoMappatura.AlettoU20)
                s.CapacitaEeprom = 1024;
            if (s.TipoMappatura == TipoMappatura.RomU80 || s.TipoMappatura == TipoMappatura.RomU20 || s.TipoMappatura == TipoMappatura.RomSerialU20)
                s.CapacitaEeprom = 2048;
            if (s.TipoMappatura == TipoMappatura.U80)
                s.CapacitaEeprom = 34816;
          
            // A blank image is all 'F', two characters per byte of capacity. Bytes that are not
            // written below keep that filler.
            string eeprom = new string('F', s.CapacitaEeprom * 2);
            StringBuilder eep = new StringBuilder(eeprom);
            // A non-empty starting image replaces the blank one and is kept in EepromBefore. The
            // image then keeps its own length rather than the capacity set above.
            if (string.IsNullOrEmpty(eepromDiPartenza) == false)
            {
                eep = new StringBuilder(eepromDiPartenza);
                s.EepromBefore = eep.ToString();
            }
            if (s.Schema.ID != null)
            {
                int inizio = s.Schema.ID.Inizio;
                // The plant ID is written as decimal digits left-padded to 10 characters, so it
                // spans 5 bytes. An ID of 12345 becomes 0000012345, which GetImpiantoID reads back
                // as 12345.
                Inserisci(eep, inizio, s.Impianto.ID, false, 10);
            }
            Ricevente r = s.Ricevente;
            if (r != null)
            {
                // Inserisce la flag tx
                if (r.CodiceRicevitore == "FFFFFFFF" || r.CodiceComunita == "FF")
                    Inserisci(eep, 0, "FF", false);
                else
                    Inserisci(eep, 0, "80", false);

                // Inserisce Comunità e Ricevitore
                Inserisci(eep, 1, r.CodiceRicevitore + r.CodiceComunita, false);

                // Tasti
                Inserisci(eep, 10, GetTastoStringa(r.Tasto1) + GetTastoStringa(r.Tasto2) + GetTastoStringa(r.Tasto3) + GetTastoStringa(r.Tasto4), false);

                // Telecomandi
                int telecomandoRipetizioni = 12;
                int posizionePrimoTelecomando = 0;
                // A count of 0 is replaced by 63 before writing.
                if (r.TelecomandiNumero == 0)
                    r.TelecomandiNumero = 63;

                // A separate buffer covers the span from the end of the receiver code to the end
                // of the remote area. It is filled with 'F', so empty slots stay blank, and it is
                // copied into the image at byte 12.
                StringBuilder telecomandi = new StringBuilder(new string('F', (s.Schema.Ricevente.Telecomandi.Fine - s.Schema.Ricevente.Codice.Fine) * 2));
                if (r.Telecomandi != null)
                {
                    foreach (Telecomando telecomando in r.Telecomandi.OrderBy(x => x.Posizione))
                    {
                        try
                        {
                            // Each remote takes a 12-byte slot, and Posizione is 1-based, so
                            // position 3 starts at byte 24 of the buffer. A remote whose slot
                            // falls outside the buffer makes Inserisci throw, and that remote is
                            // skipped.
                            Inserisci(telecomandi, (telecomando.Posizione * 12 - 12), GetTelecomandoStringa(telecomando), false);
                        }
                        catch { continue; }
                        if (s.TipoMappatura == TipoMappatura.RiscoU20 || s.TipoMappatura == TipoMappatura.RiscoU50)
                        {
                            // Inserisce le codifiche rolling >>
                            string roll1 = Funzioni.GetHEX(telecomando.Indice / 256);
                            // The rolling code stores the high byte and the low byte of Indice,
                            // preceded by their XOR, at bytes 3 and 6 of the slot. For Indice 300,
                            // the bytes are 1 and 44, and their XOR is 45.
                            string roll2 = Funzioni.GetHEX(telecomando.Indice % 256);
                            posizionePrimoTelecomando = int.Parse(roll1, System.Globalization.NumberStyles.HexNumber) ^ int.Parse(roll2, System.Globalization.NumberStyles.HexNumber);
                            string res = Funzioni.GetHEX(posizionePrimoTelecomando);
                            Inserisci(telecomandi, (telecomando.Posizione * 12 - 12 + 3), res + roll1 + roll2, false);
                            Inserisci(telecomandi, (telecomando.Posizione * 12 - 12 + 6), res + roll1 + roll2, false);
                            // Inserisce le codifiche rolling <<
                        }
                        posizionePrimoTelecomando += telecomandoRipetizioni;
                    }
                }
                Inserisci(eep, 12, telecomandi.ToString(), false);

                // Mapping types not listed in the switch keep the FF receiver type.
                string tipoRicevitore = "FF";
                switch (s.TipoMappatura)
                {
                    case TipoMappatura.RiscoU20:
                        tipoRicevitore = "05";
                        break;
                    case TipoMappatura.RiscoU50:
                        tipoRicevitore = "06";
                        break;
                    case TipoMappatura.Risco32KU20:
                    case TipoMappatura.U80:
                        tipoRicevitore = "08";
                        break;
                    case TipoMappatura.RiscoU80:
                        tipoRicevitore = "0A";
                        break;
                    case TipoMappatura.RomU80:
                        tipoRicevitore = "0F";
                        break;
                    case TipoMappatura.RomSerialU20:
                    case TipoMappatura.RomU20:
                    case TipoMappatura.AlettoU20:
                        tipoRicevitore = "0C";
                        break;
                }

                // The four output bytes are written at schema addresses, except for the RomU20,
                // RomSerialU20 and AlettoU20 layouts.
                if (s.TipoMappatura != TipoMappatura.RomU20 && s.TipoMappatura != TipoMappatura.RomSerialU20  && s.TipoMappatura != TipoMappatura.AlettoU20)
                {
                    Inserisci(eep, s.Schema.Ricevente.Uscita1, GetUscitaStringa(s.Ricevente.Uscita1), false);
                    Inserisci(eep, s.Schema.Ricevente.Uscita2, GetUscitaStringa(s.Ricevente.Uscita2), false);
                    Inserisci(eep, s.Schema.Ricevente.Uscita3, GetUscitaStringa(s.Ricevente.Uscita3), false);
                    Inserisci(eep, s.Schema.Ricevente.Uscita4, GetUscitaStringa(s.Ricevente.Uscita4), false);
                }
                // For U80 the receiver-type byte is left as it was.
                if (s.TipoMappatura != TipoMappatura.U80)
                    Inserisci(eep, s.Schema.Ricevente.Tipo, tipoRicevitore, false);
            }

            // Control-unit data is written only when a serial number is present. long.Parse below
            // requires that value to be a decimal number.
            if (s.Centrale != null && !string.IsNullOrEmpty(s.Centrale.SerialNumber))
            {
                // >> Scrittura dati centrale
                Centrale c = s.Centrale;
                // Descrizione
                int pos = s.Schema.Centrale.Descrizione.Inizio;
                // The description gets a trailing ^ and is passed to Funzioni.Tronca with 32
                // before lowercasing. It is then hex-encoded through the default overload.
                Inserisci(eep, pos, Funzioni.Tronca(c.Descrizione + "^", 32).ToLower());
                // Data manutenzione
                pos = s.Schema.Centrale.Data.Inizio;
                // Day, month and two-digit year each go into one consecutive byte through the hex
                // overload.
                Inserisci(eep, pos, c.DataManutenzione.Day);
                Inserisci(eep, pos + 1, c.DataManutenzione.Month);
                Inserisci(eep, pos + 2, int.Parse(c.DataManutenzione.ToString("yy")));
                // Manovre alla manutenzione
                pos = s.Schema.Centrale.ManovreAllaUltimaManutenzione.Inizio;
                // Padding to 6 characters makes the maneuver counters occupy 3 bytes each.
                Inserisci(eep, pos, c.ManovreAllaUltimaManutenzione, 6);
                // Manovre
                pos = s.Schema.Centrale.Manovre.Inizio;
                Inserisci(eep, pos, c.Manovre, 6);
                // Serial number
                long cod = long.Parse(c.SerialNumber);
                pos = s.Schema.Centrale.NumeroSerie.Inizio;
                // Serial number in hex, one byte as NumeroSerie reads it.
                Inserisci(eep, pos, cod.ToString("X2"), false);
                // Mappa
                pos = s.Schema.TipoMappa.Inizio;
                // The map-type byte is always set to 1 when control-unit data is written.
                Inserisci(eep, pos, 1);
                // Parametri
                foreach (ParametroLogica p in c.ParametriLogiche)
                {
                    if (p.Valore == null) continue;
                    string val = p.Valore.ToString();
                    // Parameters without a location, and values that start with F, are left as
                    // they are in the image.
                    if (p.Locazione > 0 && !val.StartsWith("F"))
                    {
                        // Separators are removed before the decimal parse, so "12,5" is written as
                        // 125.
                        val = val.Replace(",", "");
                        val = val.Replace(".", "");
                        val = int.Parse(val).ToString("X2");
                        // Two-byte parameters are stored multiplied by 10, high byte first. A
                        // value of 25 becomes 250, which is padded to four hex digits and split
                        // across Locazione and Locazione + 1.
                        if (p.NumeroBytes == 2)
                        {
                            val = Funzioni.GetHEX(int.Parse(val, System.Globalization.NumberStyles.HexNumber) * 10);
                            // Adds up to four leading zeros until the hex text reaches four
                            // characters. A longer value is left unchanged.
                            for (cod = 0; cod < 4; cod++)
                                if (val.Length < 4)
                                    val = val.Insert(0, "0");
                            Inserisci(eep, p.Locazione, val.Substring(0, 2), false);
                            Inserisci(eep, p.Locazione + 1, val.Substring(2, 2), false);
                        }
                        else
                        {
                            Inserisci(eep, p.Locazione, val, false);
                        }
                    }
                }
                // << Scrittura dati centrale
            }
            return eep;
        }

        /// <summary>
        /// The shorter overloads default to hex encoding and no padding, then forward to the full
        /// overload.
        /// </summary>
        private void Inserisci(StringBuilder eeprom, int locazione, object valore)
        {
            Inserisci(eeprom, locazione, valore, true);
        }
        private void Inserisci(StringBuilder eeprom, int locazione, object valore, bool hex)
        {
            Inserisci(eeprom, locazione, valore, hex, 0);
        }
        private void Inserisci(StringBuilder eeprom, int locazione, object valore, int lunghezza)
        {
            Inserisci(eeprom, locazione, valore, true, lunghezza);
        }
        /// <summary>
        /// locazione is a byte offset, so it is doubled to a character index. Characters are
        /// overwritten in place and never inserted, so the builder's length never changes.
        /// </summary>
        private void Inserisci(StringBuilder eeprom, int locazione, object valore, bool hex, int lunghezza)
        {
            locazione *= 2;
            string val = string.Empty;
            if (valore != null)
                val = valore.ToString();
            // In hex mode the text comes from Funzioni.GetHEX of the original object, and the
            // ToString result is replaced.
            if (hex)
                val = TELVIDEX.Ubase.Utility.Funzioni.GetHEX(valore);
            // lunghezza only pads on the left with '0' and never truncates, so longer values run
            // into the following bytes.
            if (lunghezza > 0)
                val = val.PadLeft(lunghezza, '0');
            // Writing past the end of the builder makes the StringBuilder indexer throw
            // ArgumentOutOfRangeException. Characters already copied stay in place.
            foreach (char c in val)
                eeprom[locazione++] = c;
        }

        /// <summary>
        /// Only the first 10 characters count, and a shorter non-empty string makes Substring
        /// throw. Any uppercase F there, as in the blank pattern, yields 0; otherwise the digits
        /// are parsed as a decimal number, so 0000012345 gives 12345.
        /// </summary>
        public long GetImpiantoID(string val)
        {
            if (!string.IsNullOrEmpty(val))
            {
                val = val.Substring(0, 10);
                if (!val.Contains("F"))
                {
                    return long.Parse(val);
                }
            }
            return 0;
        }

        /// <summary>
        /// Motor 1 values come from positions 0 to 3 and motor 2 from positions 4 to 7. Both are
        /// read through GetSomma with length 1, and the input and output bit fields are decoded
        /// further along the same string.
        /// </summary>
        public Diagnostica GetDiagnostica(Scheda s, string valore)
        {
            // Info motori
            DiagnosticaMotore m1 = new DiagnosticaMotore()
            {
                Motore = 1,
                Posizione = GetSomma(valore, 0, 1),
                Velocita = GetSomma(valore, 1, 1),
                Corrente = GetSomma(valore, 2, 1),
                Soglia = GetSomma(valore, 3, 1)
            };
            DiagnosticaMotore m2 = new DiagnosticaMotore()
            {
                Motore = 2,
                Posizione = GetSomma(valore, 4, 1),
                Velocita = GetSomma(valore, 5, 1),
                Corrente = GetSomma(valore, 6, 1),
                Soglia = GetSomma(valore, 7, 1)
            };
            int i = s.Centrale.MotoriCollegati;

            return new Diagnostica()
            {
                Motore1 = m1,
                Motore2 = m2,
                Ingressi = GetDiagnosticaIngressi(valore, s.TipoMappatura),
                Uscite = GetDiagnosticaUscite(valore, s.TipoMappatura),
            };
        }

        /// <summary>
        /// Decodes characters 16 to 23, which are four bytes, into input flags, naming each bit
        /// from an enum chosen by version and mapping type.
        /// </summary>
        private List<DiagnosticaIngresso> GetDiagnosticaIngressi(string valore, TipoMappatura tipo)
        {
            List<DiagnosticaIngresso> res = new List<DiagnosticaIngresso>();
            bool versione2 = false;
            int inizio = 16;
            int nome = 0;
            int fine = 24;
            // The binary text is not padded, so it starts with "1" for any nonzero byte. versione2
            // is therefore false only when characters 22 and 23 are 00.
            versione2 = Convert.ToString(int.Parse(valore.Substring(22, 2), System.Globalization.NumberStyles.HexNumber), 2).StartsWith("1");
            int tot = Enum.GetValues(typeof(TipoDiagnosticaIngresso)).Length;
            if (versione2)
                tot = Enum.GetValues(typeof(TipoDiagnosticaIngresso2)).Length;
            // For SD32K the count always follows the Ultra enum, but Ultra names are used only
            // when versione2 is also true.
            if (tipo == TipoMappatura.SD32K)
                tot = Enum.GetValues(typeof(TipoDiagnosticaIngressoUltra)).Length;
            for (int i = inizio; i < fine; i += 2)
            {
                string str = Convert.ToString(int.Parse(valore.Substring(i, 2), System.Globalization.NumberStyles.HexNumber), 2).PadLeft(8, '0');
                // Bits are read least significant first, and names advance across bytes. For
                // example, byte 05 gives 00000101, so the first three inputs are active, inactive
                // and active. Reading stops once tot flags have been collected.
                for (int j = str.Length, k = 0; k < j && res.Count < tot; k++)
                {
                    DiagnosticaIngresso ingresso = new DiagnosticaIngresso();
                    ingresso.Attivo = str[j - 1 - k] == '1';
                    if (versione2)
                    {
                        ingresso.Versione = 1;
                        if (tipo == TipoMappatura.SD32K)
                            ingresso.Nome = ((TipoDiagnosticaIngressoUltra)nome).ToString();
                        else
                            ingresso.Nome = ((TipoDiagnosticaIngresso2)nome).ToString();
                    }
                    else
                    {
                        ingresso.Nome = ((TipoDiagnosticaIngresso)nome).ToString();
                    }
                    nome++;
                    res.Add(ingresso);
                }
            }
            List<DiagnosticaIngresso> risultato = new List<DiagnosticaIngresso>();
            foreach (DiagnosticaIngresso ingresso in res)
            {
                // Flags whose name begins with "null" are dropped. The length check keeps
                // Substring from throwing on names shorter than four characters.
                if (ingresso.Nome.Length <= 3 || (ingresso.Nome.Substring(0, 4) != "null"))
                    risultato.Add(ingresso);
            }
            return risultato;
        }

        /// <summary>
        /// Decodes characters 24 to 31 the same way as the inputs, least significant bit first.
        /// There is no version flag here, and SD32K uses the Ultra enum for both the count and the
        /// names.
        /// </summary>
        private List<DiagnosticaUscita> GetDiagnosticaUscite(string valore, TipoMappatura tipo)
        {
            List<DiagnosticaUscita> res = new List<DiagnosticaUscita>();
            int inizio = 24;
            int nome = 0;
            int fine = 32;
            int tot = Enum.GetValues(typeof(TipoDiagnosticaUscita)).Length;
            if (tipo == TipoMappatura.SD32K)
                tot = Enum.GetValues(typeof(TipoDiagnosticaUscitaUltra)).Length;
            for (int i = inizio; i < fine; i += 2)
            {
                string str = Convert.ToString(int.Parse(valore.Substring(i, 2), System.Globalization.NumberStyles.HexNumber), 2).PadLeft(8, '0');
                for (int j = 0; j < str.Length && res.Count < tot; j++)
                {
                    DiagnosticaUscita ingresso = new DiagnosticaUscita();
                    ingresso.Attivo = str[str.Length - 1 - j] == '1';
                    if (tipo == TipoMappatura.SD32K)
                        ingresso.Nome = ((TipoDiagnosticaUscitaUltra)nome++).ToString();
                    else
                        ingresso.Nome = ((TipoDiagnosticaUscita)nome++).ToString();
                    res.Add(ingresso);
                }
            }
            List<DiagnosticaUscita> risultato = new List<DiagnosticaUscita>();
            foreach (DiagnosticaUscita uscita in res)
            {
                if (uscita.Nome.Length <= 3 || (uscita.Nome.Substring(0, 4) != "null"))
                    risultato.Add(uscita);
            }
            return risultato;
        }

        public void GetParametriLimiti(Scheda s)
        {
            if (s.Centrale == null || s.Centrale.ParametriLogiche == null)
                return;
            GetParametriLimiti(s.Centrale.ParametriLogiche, s.Centrale.ParametriLimiti);
        }

        /// <summary>
        /// Each parameter takes 8 characters of the limits string: 4 for Min, then 4 for Max. A
        /// string shorter than 8 characters per parameter makes Substring throw.
        /// </summary>
        public void GetParametriLimiti(IList<ParametroLogica> lista, string limiti)
        {
            // A missing limits string is replaced with all-F text of the required length, so every
            // parameter still gets values.
            if (string.IsNullOrEmpty(limiti))
                limiti = new string('F', lista.Count * 8);
            // Applico i limiti alla centrale
            int indice = 0;
            for (int i = 0; i < lista.Count; i++)
            {
                // The modulo turns a raw value of 65535 into 0.
                lista[i].Min = GetInt(limiti.Substring(indice, 4)) % 65535;
                lista[i].Max = GetInt(limiti.Substring(indice + 4, 4));
                // A Max above 255 is divided by 10, so 2500 becomes 250.
                if (lista[i].Max > 255) lista[i].Max = lista[i].Max / 10;
                indice += 8;
            }
        }

        /// <summary>
        /// Decodes the header: characters 0 and 1 give the capacity, 2 the hardware letter, 3 the
        /// version digit, 4 to 7 the mapping, and 8 to 9 the automation type. s.Impianto must be
        /// non-null. The method finishes by selecting the schema from the resulting mapping type.
        /// </summary>
        public EEpromSchema GetEepromSchema(Scheda s, string infoRicevute)
        {
            s.CapacitaEeprom = GetCapacita(infoRicevute.Substring(0, 2));
            if (infoRicevute.Length > 8)
            {
                // The automation code is matched case-insensitively. Any unlisted code gives
                // Sconosciuto, and headers of 8 characters or fewer leave TipoAutomazione
                // unchanged.
                switch (infoRicevute.Substring(8, 2).ToUpper())
                {
                    case "0A":
                        s.TipoAutomazione = TipoScheda.PowerMini;
                        break;
                    case "1A":
                        s.TipoAutomazione = TipoScheda.PowerMaxi;
                        break;
                    case "2A":
                        s.TipoAutomazione = TipoScheda.Power10M;
                        break;
                    case "3A":
                        s.TipoAutomazione = TipoScheda.PowerAE;
                        break;
                    case "4A":
                        s.TipoAutomazione = TipoScheda.PowerMaxiMono;
                        break;
                    case "5A":
                        s.TipoAutomazione = TipoScheda.PowerCill;
                        break;
                    case "6A":
                        s.TipoAutomazione = TipoScheda.Power400M;
                        break;
                    case "7A":
                        s.TipoAutomazione = TipoScheda.Ultra;
                        break;
                    default:
                        s.TipoAutomazione = TipoScheda.Sconosciuto;
                        break;
                }
            }
            // With capacity 0 and characters 4 and 5 not equal to 0F, the mapping type keeps its
            // previous value.
            if (s.CapacitaEeprom != 0)
                s.TipoMappatura = GetTipoMappatura(infoRicevute.Substring(6, 2));
            else if (infoRicevute.Substring(4, 2) == "0F")
                s.TipoMappatura = TipoMappatura.UTrasparente;
            s.Impianto.VersioneUlink = int.Parse(infoRicevute.Substring(3, 1), System.Globalization.NumberStyles.HexNumber);
            string hd = infoRicevute.Substring(2, 1);
            // An exactly 8-character header with a mapping byte other than FF is decoded again
            // through the two-argument overload, which overrides the result above.
            if (infoRicevute.Length == 8 && infoRicevute.Substring(6, 2) != "FF")
                s.TipoMappatura = GetTipoMappatura(infoRicevute.Substring(6, 2), true);
            // A transparent mapping is resolved from the capacity. These sizes match the
            // capacities that GetEEPROM assigns to AlettoU20, RomU20, RiscoU80 and Risco32KU20;
            // any other size stays UTrasparente.
            if (s.TipoMappatura == TipoMappatura.UTrasparente)
            {
                switch (s.CapacitaEeprom)
                {
                    case 1024:
                        s.TipoMappatura = TipoMappatura.AlettoU20;
                        break;
                    case 2048:
                        s.TipoMappatura = TipoMappatura.RomU20;
                        break;
                    case 8192:
                        s.TipoMappatura = TipoMappatura.RiscoU80;
                        break;
                    case 32768:
                        s.TipoMappatura = TipoMappatura.Risco32KU20;
                        break;
                    // With no capacity, the hardware letter decides the type: C gives U80 and D
                    // gives SD32K. Other letters leave the type as UTrasparente.
                    case 0:
                        switch (hd)
                        {
                            case "C":
                                s.TipoMappatura = TipoMappatura.U80;
                                break;
                            case "D":
                                s.TipoMappatura = TipoMappatura.SD32K;
                                break;
                        }
                        break;
                }
            }
            return GetEepromSchema(s);            
        }
    }
}
