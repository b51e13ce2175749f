/*
 * Drives reads and writes of a board (Scheda) through the connector that ConnectorManager picks
 * for it, then updates the board's timestamps, read flag and CacheManager state. Full writes and
 * raw EEPROM writes wait 5 seconds after success and then send Reset so the device applies the new
 * values. Single-parameter writes read a hex window of EEPROM, change its leading bytes, write it
 * back and read it again to check. The remote-control (Telecomando) methods build new remotes from
 * a template and give each a free position and index. When a remote with the same label already
 * exists, its outputs are merged into that remote instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using TELVIDEX.Ubase.Entita;

namespace TELVIDEX.Ubase.Manager
{
    public class SchedaManager
    {
        /// <summary>
        /// Reads the whole board, translates the measures, then syncs its remotes with the other
        /// boards of the same system. The board is marked read and cached only when every step
        /// succeeds; any exception goes to ErroreManager and leaves IsLetta and SysUltimaLettura
        /// unchanged.
        /// </summary>
        public static void Leggi(Scheda s)
        {
            var connector = ConnectorManager.Get(s);
            if (s == null || s.IsAccesa == false || connector == null)
                return;
            try
            {
                connector.Leggi(s, TipoLetturaScrittura.TuttoInScrittura);
                // Traduzione delle misure rilevate
                Traduzioni.TraduzioniManager.Traduci(s);
                // se il ricevente fa parte di un impianto aggiorna la configurazione dei telecomandi se necessario (compatibilità)
                Impianto imp = StorageManager.CercaImpianto(s.Impianto);
                if (imp != null && imp.Schede != null && s.Ricevente != null && s.Ricevente.Telecomandi != null)
                {
                    // For each board in the system that has remotes, every remote of this board
                    // takes the Proprietario of the remote there with the same label.
                    // IsSNlinkToSeed is recomputed on each pass.
                    foreach (Scheda scheda in imp.Schede.Where(x => x.Ricevente != null && x.Ricevente.Telecomandi != null))
                    {
                        foreach (var t in s.Ricevente.Telecomandi)
                        {
                            var skT = scheda.Ricevente.Telecomandi.FirstOrDefault(x => x.Etichetta == t.Etichetta);
                            if (skT != null)
                                t.Proprietario = skT.Proprietario;
                            t.IsSNlinkToSeed = false;
                            // The flag is true only when the stored seed equals the one
                            // ProtocolloManager derives from the remote itself.
                            if (t.Seed == Ubase.IConnector.ProtocolloManager.GetSeed(t))
                                t.IsSNlinkToSeed = true;
                        }
                        s.IsAccesa = true;
                    }
                }

                s.IsLetta = true;
                s.SysUltimaLettura = DateTime.Now;
                CacheManager.Letto(s);
            }
            catch (Exception exc)
            {
                Ubase.Utility.ErroreManager.Errore(exc);
            }
        }

        /// <summary>
        /// Reads only the central-unit section and marks just s.Centrale as read in the cache; the
        /// board's own IsLetta and timestamp are left alone.
        /// </summary>
        public static void LeggiCentrale(Scheda s)
        {
            if (s == null || s.IsAccesa == false)
                return;
            try
            {
                var connector = ConnectorManager.Get(s);
                connector.Leggi(s, TipoLetturaScrittura.SoloCentraleInScrittura);
                CacheManager.Letto(s.Centrale);
            }
            catch (Exception exc)
            {
                Ubase.Utility.ErroreManager.Errore(exc);
            }
        }

        /// <summary>
        /// Reads only the receiver section and marks just s.Ricevente as read in the cache. Nothing
        /// happens when no connector is found.
        /// </summary>
        public static void LeggiRicevente(Scheda s)
        {
            if (s == null || s.IsAccesa == false)
                return;
            var connector = ConnectorManager.Get(s);
            if (connector != null)
            {
                try
                {
                    connector.Leggi(s, TipoLetturaScrittura.SoloRiceventeInScrittura);
                    CacheManager.Letto(s.Ricevente);
                }
                catch (Exception exc)
                {
                    Ubase.Utility.ErroreManager.Errore(exc);
                }
            }
        }

        public static bool Scrivi(Scheda s)
        {
            return Scrivi(s, TipoLetturaScrittura.TuttoInScrittura);
        }

        /// <summary>
        /// Returns true only when the connector reports a successful write. A board that is null or
        /// switched off returns false before anything is changed.
        /// </summary>
        public static bool Scrivi(Scheda s, TipoLetturaScrittura tipo)
        {
            bool ok = false;
            if (s == null || s.IsAccesa == false)
                return ok;

            // The maintenance date and counter snapshot are set before the write, so they go to
            // the device along with the rest of the data.
            if (s.Centrale != null)
            {
                s.Centrale.DataManutenzione = System.DateTime.Now;
                s.Centrale.ManovreAllaUltimaManutenzione = s.Centrale.Manovre;
                if (s.TipoMappatura == Ubase.Entita.TipoMappatura.Automazione_Bidone_riparazioni)
                {
                    // per evitare che nello storico salvi Manovre_con_difetto_nell_ultima_settimana
                    s.Centrale.ManovreAllaUltimaManutenzione = 0;
                }
            }

            var connector = ConnectorManager.Get(s);
            if (connector != null)
            {
                try
                {
                    ok = connector.Scrivi(s, tipo);
                    // The timestamps and IsLetta change only on success, and both timestamps get
                    // the same instant.
                    if (ok)
                    {
                        s.SysUltimaModifica = DateTime.Now;
                        s.SysUltimaLettura = s.SysUltimaModifica;
                        s.IsLetta = true;
                    }
                    // N.B.: adesso che sappiamo quando viene modificato l'oggetto settargli lo stato letto
                    if (tipo == TipoLetturaScrittura.SoloCentraleInScrittura || tipo == TipoLetturaScrittura.TuttoInScrittura)
                    {
                        CacheManager.Letto(s.Centrale);
                    }
                    if (tipo == TipoLetturaScrittura.SoloRiceventeInScrittura || tipo == TipoLetturaScrittura.TuttoInScrittura)
                    {
                        CacheManager.Letto(s.Ricevente);
                    }
                }
                catch (Exception exc)
                {
                    Ubase.Utility.ErroreManager.Errore(exc);
                }
            }

            // reset the device to apply the changes
            if (ok)
            {
                // Wait 5 s, then send Reset so the board picks up the new values. The call
                // blocks the calling thread for that time.
                System.Threading.Thread.Sleep(5000);
                SchedaManager.EseguiComando(s, Ubase.IConnector.Comando.Reset);
            }

            return ok;
        }

        // nuova funzione che viene invocata solo da li parametrizzazioni
        public static bool Scrivi(Scheda scheda, ParametroLogica parametro)
        {
            if (!parametro.IsValido)
                return false;
            int locazione = parametro.Locazione;
            int valore = Ubase.Utility.Funzioni.Converter.ToInt32(parametro.Valore);
            var range = new EEpromRange(locazione, locazione + 8); // leggerne qualcuno in più
            string memoria = Leggi(scheda, range);
            if (string.IsNullOrEmpty(memoria))
                return false;
            memoria = valore.ToString("X2") + memoria.Substring(2);
            bool ok = Scrivi(scheda, memoria, range);

            // verificare effettiva scrittura
            string leggi = Leggi(scheda, range);
            if (leggi.Substring(0, 2) != memoria.Substring(0, 2))
                ok = false;
            return ok;
        }

        // nuova funzione che viene invocata solo da li parametrizzazioni
        public static bool ScriviRange(Scheda scheda, EEpromRange range, object valore)
        {
            int valoreInt = Ubase.Utility.Funzioni.Converter.ToInt32(valore);
            var range2 = new EEpromRange(range.Inizio, range.Inizio + 8); // leggerne qualcuno in più
            string memoria = Leggi(scheda, range2);
            if (string.IsNullOrEmpty(memoria))
                return false;
            memoria = valoreInt.ToString("X2").PadLeft(range.Lunghezza * 2, '0') + memoria.Substring(range.Lunghezza * 2);
            bool ok = Scrivi(scheda, memoria, range2);

            // verificare effettiva scrittura
            string leggi = Leggi(scheda, range2);
            if (leggi.Substring(0, range.Lunghezza * 2) != memoria.Substring(0, range.Lunghezza * 2))
                ok = false;
            return ok;
        }

        /// <summary>
        /// Adds each remote one by one, through the single-label overload with a count of 1 and the
        /// remote's own Indice. A remote that throws is logged and skipped. The result counts only
        /// remotes added as new entries, not merges into existing ones.
        /// </summary>
        public static int AggiungiTelecomandi(Ricevente ricevente, IEnumerable<Telecomando> telecomandi)
        {
            int aggiunti = 0;
            if (telecomandi == null || telecomandi.Count() <= 0)
                return aggiunti;
            foreach (var item in telecomandi)
            {
                try
                {
                    if (AggiungiTelecomandi(ricevente, item.Etichetta, 1, item, item.Indice))
                        aggiunti++;
                }
                catch (Exception exc)
                {
                    Ubase.Utility.LogManager.Write("ERRORE AggiungiTelecomandi " + item.Etichetta + " - " + exc, true);
                }
            }
            return aggiunti;
        }

        /// <summary>
        /// Creates numero remotes with consecutive labels copied from the template matrice. The
        /// start label must be non-empty, contain no underscore, and the receiver must have at
        /// least numero free slots. The method returns true if at least one remote was added; a
        /// label that already exists only merges its outputs.
        /// </summary>
        public static bool AggiungiTelecomandi(Ricevente ricevente, string etichettaIniziale, int numero, Telecomando matrice, int indiceDesiderato)
        {
            bool aggiornato = false;
            Ubase.Utility.LogManager.Write("AggiungiTelecomandi " + etichettaIniziale + " - " + numero, true);
            if (string.IsNullOrEmpty(etichettaIniziale) || etichettaIniziale.Contains("_") || ricevente.TelecomandiDisponibili < numero)
            {
                Ubase.Utility.LogManager.Write("Skip " + etichettaIniziale, true);
                return false;
            }
            // Commas and non-breaking spaces become dots, so the label must split into at least
            // three dot-separated parts, the third one numeric.
            etichettaIniziale = SchedaManager.GetSerialNumber(etichettaIniziale);
            string[] prefisso = etichettaIniziale.Split('.');

            int indice = int.Parse(prefisso[2]);

            if (ricevente.Telecomandi == null)
            {
                ricevente.Telecomandi = new System.Collections.Generic.List<Telecomando>();
            }

            for (int i = 1; i < numero + 1; i++)
            {
                Telecomando t = new Telecomando(ricevente) { Proprietario = matrice.Proprietario, Uscita1 = matrice.Uscita1, Uscita2 = matrice.Uscita2, Uscita3 = matrice.Uscita3, Uscita4 = matrice.Uscita4, IsNonCancellabile = matrice.IsNonCancellabile };
                // Each label keeps the first two parts and increments the third with two-digit
                // padding. Example: "12.34.05" with numero 2 gives "12.34.05" and "12.34.06".
                t.Etichetta = prefisso[0] + "." + prefisso[1] + "." + (indice++).ToString().PadLeft(2, '0');
                t.SerialNumber = Ubase.IConnector.ProtocolloManager.GetSerial(t);
                if (matrice.Seed == null)
                {
                    t.Seed = Ubase.IConnector.ProtocolloManager.GetSeed(t);
                }
                else
                {
                    t.Seed = matrice.Seed;
                }
                t.IsSNlinkToSeed = false;
                if (t.Seed == Ubase.IConnector.ProtocolloManager.GetSeed(t))
                    t.IsSNlinkToSeed = true;

                #region Nuovo Algoritmo

                if (ricevente.CodiceComunita == "FF")
                {
                    ricevente.CodiceComunita = "00";
                }

                // A receiver code of all F is replaced with the first four bytes of the seed in
                // reverse order. Example: a seed starting "A1B2C3D4" gives "D4C3B2A1".
                if (ricevente.CodiceRicevitore == "FFFFFFFF")
                {
                    string codice = t.Seed.Substring(6, 2) + t.Seed.Substring(4, 2);
                    codice += t.Seed.Substring(2, 2) + t.Seed.Substring(0, 2);
                    ricevente.CodiceRicevitore = codice;
                }

                // When no button is bound at all, button 1 defaults to impulse mode.
                if (ricevente.Tasto1 == TipoTasto.NonBinding && ricevente.Tasto2 == TipoTasto.NonBinding && ricevente.Tasto3 == TipoTasto.NonBinding && ricevente.Tasto4 == TipoTasto.NonBinding)
                {
                    ricevente.Tasto1 = TipoTasto.A_impulsi;
                }

                #region ALGORTIMO MAPPATURA TELECOMANDI

                var esisteGia = ricevente.Telecomandi.FirstOrDefault(x => x.Etichetta == t.Etichetta);
                if (esisteGia == null)
                {
                    // setta la posizione desiderata se disponibile
                    if (ricevente.TelecomandiNumero < 128)
                        t.Posizione = GetMinPosizioneLibera(0, ricevente.Telecomandi, ricevente.TelecomandiMax);
                    else
                    {
                        var base10 = int.Parse(t.SerialNumber, System.Globalization.NumberStyles.HexNumber);
                        t.Posizione = GetMinPosizioneLibera(base10 % ricevente.TelecomandiMax, ricevente.Telecomandi, ricevente.TelecomandiMax);
                    }
                    // setta l'indice desiderato se disponibile
                    t.Indice = GetMinIndiceLibero(indiceDesiderato, ricevente.Telecomandi, ricevente.TelecomandiNumero);
                    ricevente.Telecomandi.Add(t);
                    aggiornato = true;
                }
                else
                {
                    // For an existing label, an output that repeats a different output of the
                    // existing remote is disabled. Each output still enabled then overwrites the
                    // matching output of the existing remote.
                    if (t.Uscita1 != TipoTasto.Disabilitato)
                    {
                        if (t.Uscita1 == esisteGia.Uscita2 || t.Uscita1 == esisteGia.Uscita3 || t.Uscita1 == esisteGia.Uscita4)
                        {
                            t.Uscita1 = TipoTasto.Disabilitato;
                        }
                    }
                    if (t.Uscita2 != TipoTasto.Disabilitato)
                    {
                        if (t.Uscita2 == esisteGia.Uscita1 || t.Uscita2 == esisteGia.Uscita3 || t.Uscita2 == esisteGia.Uscita4)
                        {
                            t.Uscita2 = TipoTasto.Disabilitato;
                        }
                    }
                    if (t.Uscita3 != TipoTasto.Disabilitato)
                    {
                        if (t.Uscita3 == esisteGia.Uscita1 || t.Uscita3 == esisteGia.Uscita2 || t.Uscita3 == esisteGia.Uscita4)
                        {
                            t.Uscita3 = TipoTasto.Disabilitato;
                        }
                    }
                    if (t.Uscita4 != TipoTasto.Disabilitato)
                    {
                        if (t.Uscita4 == esisteGia.Uscita1 || t.Uscita4 == esisteGia.Uscita2 || t.Uscita4 == esisteGia.Uscita3)
                        {
                            t.Uscita4 = TipoTasto.Disabilitato;
                        }
                    }

                    if (t.Uscita1 != TipoTasto.Disabilitato)
                    {
                        esisteGia.Uscita1 = t.Uscita1;
                    }
                    if (t.Uscita2 != TipoTasto.Disabilitato)
                    {
                        esisteGia.Uscita2 = t.Uscita2;
                    }
                    if (t.Uscita3 != TipoTasto.Disabilitato)
                    {
                        esisteGia.Uscita3 = t.Uscita3;
                    }
                    if (t.Uscita4 != TipoTasto.Disabilitato)
                    {
                        esisteGia.Uscita4 = t.Uscita4;
                    }
                }
                #endregion
                #endregion
            }
            // Riordina la lista dei telecomandi (dal punto di vista logico non serve ma per comodità per l'utilizzo dell'array)
            ricevente.Telecomandi = ricevente.Telecomandi.OrderBy(x => x.Posizione).ToList();

            return aggiornato;
        }

        /// <summary>
        /// Returns the first free position from start up to MaxPosizione, then wraps around below
        /// start; valid positions run from 1 to MaxPosizione. Example: Max 4, used {1,3}, start 3
        /// gives 4; start 0 gives 2. When all positions are taken it returns MaxPosizione + 1.
        /// </summary>
        private static int GetMinPosizioneLibera(int start, IEnumerable<Telecomando> lista, int MaxPosizione)
        {
            System.Collections.Generic.IList<int> mappa = new List<int>();
            for (int i = 1; i < MaxPosizione + 1; i++)
            {
                mappa.Add(i);
            }

            foreach (var item in lista)
            {
                mappa.Remove(item.Posizione);
            }

            for (int i = start; i <= MaxPosizione; i++)
            {
                if (mappa.Contains(i))
                    return i;
            }

            for (int i = 0; i < start; i++)
            {
                if (mappa.Contains(i))
                    return i;
            }

            // se sei qua non ci sono posizioni disponibili
            return MaxPosizione + 1;
        }

        /// <summary>
        /// Same search as GetMinPosizioneLibera, but over Indice values 1 to MaxIndice. It returns
        /// MaxIndice + 1 when no index is free.
        /// </summary>
        private static int GetMinIndiceLibero(int start, IEnumerable<Telecomando> lista, int MaxIndice)
        {
            System.Collections.Generic.IList<int> mappa = new List<int>();
            for (int i = 1; i < MaxIndice + 1; i++)
            {
                mappa.Add(i);
            }

            foreach (var item in lista)
            {
                mappa.Remove(item.Indice);
            }

            for (int i = start; i <= MaxIndice; i++)
            {
                if (mappa.Contains(i))
                    return i;
            }

            for (int i = 0; i < start; i++)
            {
                if (mappa.Contains(i))
                    return i;
            }

            // se sei qua non ci sono indici disponibili
            return MaxIndice + 1;
        }

        public static string GetSerialNumber(string serialNumberIniziale)
        {
            return serialNumberIniziale.Replace(",", ".").Replace('\u00A0', '.');
        }

        /// <summary>
        /// Copies the board ID to its central unit and receiver before adding it. The list is
        /// created if missing, and the board is added without checking for duplicates.
        /// </summary>
        public static void AggiungiScheda(Impianto impianto, Scheda s)
        {
            if (s == null)
                return;
            if (impianto.Schede == null)
                impianto.Schede = new List<Scheda>();
            if (s.Centrale != null)
            {
                s.Centrale.ID = s.ID;
            }
            if (s.Ricevente != null)
            {
                s.Ricevente.ID = s.ID;
            }
            impianto.Schede.Add(s);
        }

        /// <summary>
        /// Returns null when the board is null or has no connector.
        /// </summary>
        public static TELVIDEX.Ubase.Entita.Diagnostica GetDiagnostica(Scheda s)
        {
            TELVIDEX.Ubase.Entita.Diagnostica diag = null;
            if (s == null)
                return diag;

            var connector = ConnectorManager.Get(s);
            if (connector != null)
            {
                diag = connector.GetDiagnostica(s);
            }
            return diag;
        }

        public static Ubase.IConnector.Entita.RispostaDispositivo EseguiComando(Scheda s, Ubase.IConnector.Comando comando)
        {
            Ubase.IConnector.Entita.RispostaDispositivo risp = null;
            var connector = ConnectorManager.Get(s);
            if (connector != null)
            {
                risp = connector.Esegui(s, comando);
            }
            return risp;
        }

        public static void GetAllarmi(Scheda s)
        {
            var connector = ConnectorManager.Get(s);
            if (connector != null)
            {
                connector.GetAllarmi(s);
            }
        }

        public static void GetNumeroManovre(Scheda s)
        {
            var connector = ConnectorManager.Get(s);
            if (connector != null)
            {
                connector.GetNumeroManovre(s);
            }
        }

        public static void GetManovreUltimaManutenzione(Scheda s)
        {
            var connector = ConnectorManager.Get(s);
            if (connector != null)
            {
                connector.GetManovreUltimaManutenzione(s);
            }
        }

        /// <summary>
        /// Writes a raw hex string to the EEPROM range. A string shorter than range.Inizio is
        /// prefixed with Inizio*2 'F' characters. EepromBefore is set to all 'F' of the same
        /// length, and on success the reset is sent straight through the connector after a 5-second
        /// block.
        /// </summary>
        public static bool Scrivi(Scheda scheda, string valore, EEpromRange range)
        {
            // padleft con F x far arrivare alla locazione desiderata
            if (valore.Length < range.Inizio)
            {
                valore = new string('F', range.Inizio * 2) + valore;
            }
            scheda.EepromBefore = new string('F', valore.Length);
            var connector = ConnectorManager.Get(scheda);
            bool ok = false;
            if (connector != null)
            {
                ok = connector.ScriviEeprom(scheda, valore, range);
                // reset the device to apply the changes
                if (ok)
                {
                    System.Threading.Thread.Sleep(5000);
                    connector.Esegui(scheda, Ubase.IConnector.Comando.Reset);
                }
            }
            return ok;
        }

        public static string Leggi(Scheda scheda, TELVIDEX.Ubase.Entita.EEpromRange range)
        {
            string eeprom = string.Empty;
            var connector = ConnectorManager.Get(scheda);
            if (connector != null)
            {
                eeprom = connector.LeggiEeprom(scheda, range);
            }
            return eeprom;
        }

        /// <summary>
        /// The connector fills scheda.Centrale.ParametriLogiche, and that same list is returned.
        /// The result is null when no connector is found.
        /// </summary>
        public static System.Collections.Generic.List<ParametroLogica> GetParametri(Scheda scheda)
        {
            var connector = ConnectorManager.Get(scheda);
            if (connector != null)
            {
                connector.GetParametri(scheda);
                // restituisce una lista complessiva dei parametri raccogliendo anche quelli analogici da visualizzare
                return scheda.Centrale.ParametriLogiche;
            }
            return null;
        }


        /// <summary>
        /// Copies Valore onto the central unit's parameters with the same NomeUnivoco. Parameters
        /// with no match are ignored.
        /// </summary>
        public static void CambiaParametroLogica(TELVIDEX.Ubase.Entita.Centrale centrale, System.Collections.Generic.IEnumerable<TELVIDEX.Ubase.Entita.ParametroLogica> logiche)
        {
            if (centrale == null || logiche == null || logiche.Count() <= 0)
                return;
            foreach (var item in logiche)
            {
                var pa = centrale.ParametriLogiche.FirstOrDefault(x => x.NomeUnivoco == item.NomeUnivoco);
                if (pa != null)
                {
                    pa.Valore = item.Valore;
                }
            }
        }
    }
}
