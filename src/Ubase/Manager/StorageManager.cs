/*
 * Stores sites as XML files, one "<ID>.Impianti.xml" per site under FullPath combined with
 * DirectorySiti, and connector settings as "<Tipo>.Info.xml" directly under FullPath. Siti loads
 * and caches every site file; Build then sets the back references between site, plant, board,
 * receiver and remotes and reparses boards from their EEPROM text. Saving a list deletes site
 * files no longer listed and calls Refresh, so the next Siti read reloads from disk. The GetInfo
 * overloads find saved objects by ID through CercaImpianto and copy their data onto live objects.
 * GetOffline reads the site files at the root folder by emptying DirectorySiti for the duration of
 * the read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.IConnector;
using TELVIDEX.Ubase.Traduzioni;
using TELVIDEX.Ubase.Utility;

namespace TELVIDEX.Ubase.Manager
{
    public class StorageManager
    {
        /// <summary>
        /// Root folder; when empty it is filled from Funzioni.GetPathLocale on the next read.
        /// </summary>
        private static string fullPath;
        /// <summary>
        /// Site cache; null means the next Siti read loads from disk.
        /// </summary>
        private static List<Sito> siti;

        /// <summary>
        /// One parser shared by every board, built for the TELVIDEX protocol.
        /// </summary>
        private static EEpromParser parser = new EEpromParser(TipoProtocollo.TELVIDEX);

        public static string GetPath()
        {
            // A null folder becomes "", and Path.Combine with "" returns FullPath, so site files
            // then sit at the root.
            if (String.IsNullOrEmpty(DirectorySiti))
                DirectorySiti = "";

            // This local shadows the field; the folder is created on any call that finds it
            // missing.
            string fullPath = System.IO.Path.Combine(FullPath, DirectorySiti);
            if (!System.IO.Directory.Exists(fullPath))
                System.IO.Directory.CreateDirectory(fullPath);
            return fullPath;
        }

        public static string GetPath(Sito s)
        {
            // A site with ID 7 maps to "7.Impianti.xml" in the site folder.
            return Path.Combine(GetPath(), s.ID + ".Impianti.xml");
        }

        private static string GetPath(TipoConnettore tipo)
        {
            // The enum's name is used, so TCP maps to "TCP.Info.xml"; this file ignores
            // DirectorySiti.
            return System.IO.Path.Combine(FullPath, tipo + ".Info.xml");
        }

        public static string FullPath
        {
            get
            {
                if (String.IsNullOrEmpty(fullPath))
                    fullPath = Funzioni.GetPathLocale();

                return fullPath;
            }
            set
            {
                fullPath = value;
            }
        }

        public static string DirectoryPath
        {
            get
            {
                // Returns the parent of FullPath, not FullPath itself.
                return Path.GetDirectoryName(FullPath);
            }
        }

        private static IEnumerable<string> GetFilesImpianti()
        {
            // The pattern matches every name ending in ".Impianti.xml", which is what
            // GetPath(Sito) produces.
            return System.IO.Directory.GetFiles(GetPath(), "*.*Impianti.xml");
        }

        public static string DirectorySiti
        {
            get;
            set;
        }

        /// <summary>
        /// Deletes site files that are not in the given list, writes the rest, and drops the cache.
        /// The result is false when any site failed to be written.
        /// </summary>
        public static bool Salva(IEnumerable<Sito> siti)
        {
            bool ret = true;

            var files = GetFilesImpianti();
            var listafiles = siti.Select(x => GetPath(x));

            // Except compares paths as exact strings; both sides come from GetPath(), so a listed
            // site's file always matches and is kept.
            var dacanc = files.Except(listafiles);
            foreach (var f in dacanc)
                Elimina(f);

            foreach (var s in siti)
                ret &= Salva(s);

            Refresh();
            return ret;

        }
        public static bool Salva(Sito item)
        {
            bool ret = true;

            var path = GetPath(item);

            try
            {
                XmlManager.Save<Sito>(path, item);
            }
            catch (Exception e)
            {
                // A failed write is reported and returns false instead of throwing.
                ErroreManager.Errore(e);
                ret = false;
            }



            return ret;
        }

        public static bool Salva(Impianto i)
        {
            // Saves the whole site the plant belongs to; null gives false.
            return i == null ? false : Salva(i.Sito);
        }

        public static void Salva(Connettore connettore)
        {
            var path = GetPath(connettore.Tipo);

            try
            {
                XmlManager.Save<Connettore>(path, connettore);
            }
            catch (Exception e)
            {
                // Failures are only reported; the caller gets no result.
                ErroreManager.Errore(e);
            }
        }

        public static List<Sito> Siti
        {
            get
            {
                if (siti == null)
                {
                    try
                    {
                        siti = LeggiStorage();
                    }
                    catch
                    {
                        // Any read error leaves an empty list in the cache, and it stays until
                        // Refresh.
                        siti = new List<Sito>();
                    }
                }

                return siti;
            }
        }

        private static List<Sito> LeggiStorage()
        {
            var list = new List<Sito>();

            var files = GetFilesImpianti();
            foreach (var file in files)
            {
                Sito sito = XmlManager.Get<Sito>(file);
                // Files that deserialize to null are skipped.
                if (sito != null)
                {
                    list.Add(sito);

                    Build(sito);
                }
            }

            // Oldest sites first; OrderBy is stable, so equal dates keep file order.
            list = list.OrderBy(x => x.DataCreazione).ToList();

            return list;
        }

        /// <summary>
        /// A board with EEPROM text is replaced by a new Scheda parsed from it, so only what the
        /// parser fills survives; each board is then linked to its plant, translated and given its
        /// parameter limits before the receiver and remote back references are set.
        /// </summary>
        public static void Build(Sito sito)
        {
            if (sito.Impianti == null)
                sito.Impianti = new List<Impianto>();

            foreach (Impianto i in sito.Impianti)
            {
                i.Sito = sito;
                
                if (i.Schede != null)
                {
                    for (int j = 0; j < i.Schede.Count; j++)
                    {
                        Scheda scheda = i.Schede[j];
                        if (!string.IsNullOrEmpty(scheda.Eeprom))
                            scheda = parser.GetScheda(scheda.Eeprom);

                        scheda.Impianto = i;

                        TELVIDEX.Ubase.Traduzioni.TraduzioniManager.Traduci(scheda);

                        parser.GetParametriLimiti(scheda);

                        if (scheda.Centrale != null)
                            scheda.Centrale.Scheda = scheda;

                        if (scheda.Ricevente != null)
                        {
                            scheda.Ricevente.Scheda = scheda;

                            if (scheda.Ricevente.Telecomandi != null)
                            {
                                foreach (Telecomando t in scheda.Ricevente.Telecomandi)
                                    t.Ricevente = scheda.Ricevente;
                            }
                        }

                        // Stores the board back, because parsing may have replaced the instance
                        // read from XML.
                        i.Schede[j] = scheda;
                    }
                }
            }
        }

        public static bool Elimina(Sito sito)
        {
            return Elimina(GetPath(sito));
        }

        public static bool Elimina(string file)
        {
            // File.Delete does not throw for a missing file but does on access or IO errors, so a
            // return is always true.
            File.Delete(file);

            return true;
        }

        public static void GetInfo(Sito item)
        {
            if (item == null) return;

            // Descriptive fields are copied only when a cached site has the same ID.
            Sito sito = Siti.FirstOrDefault(x => x.ID == item.ID);
            if (sito != null)
            {
                item.Descrizione = sito.Descrizione;
                item.DataInstallazione = sito.DataInstallazione;
                item.Indirizzo = sito.Indirizzo;
                item.Citta = sito.Citta;
                item.Proprietario = sito.Proprietario;

                foreach (Impianto i in item.Impianti)
                    GetInfo(i);
            }
        }

        public static void GetInfo(Impianto item)
        {
            if (item == null)
                return;

            Impianto impianto = CercaImpianto(item);

            if (impianto != null)
            {
                item.Descrizione = impianto.Descrizione;

                if (item.Schede == null)
                    item.Schede = new List<Scheda>();

                // Existing boards get their saved data first; the saved boards are then handed to
                // ImpiantoManager.AggiungiSchede.
                foreach (Scheda scheda in item.Schede)
                    GetInfo(scheda);

                ImpiantoManager.AggiungiSchede(item, impianto.Schede);
            }
        }

        public static void GetInfo(Scheda scheda)
        {
            GetInfo(scheda, false);
        }

        public static void GetInfo(Scheda scheda, bool rileggi)
        {
            if (scheda == null)
                return;

            // With rileggi true the sites are read from disk, bypassing the cache and leaving it
            // untouched.
            Impianto impianto = CercaImpianto(scheda.Impianto, rileggi);
            if (impianto == null || impianto.Schede == null) return;

            Scheda salvata = impianto.Schede.FirstOrDefault(x => x.ID == scheda.ID);
            if (salvata == null) return;

            // The password index, on state and last read time are taken before CloneProperties and
            // put back after, so the live values survive the copy from the saved board.
            string pi = scheda.Impianto.PasswordIndice;
            bool accesa = scheda.IsAccesa;
            DateTime sdll = scheda.SysUltimaLettura;
            Funzioni.CloneProperties(salvata, scheda);
            scheda.SysUltimaLettura = sdll;
            scheda.Impianto.PasswordIndice = pi;
            scheda.IsAccesa = accesa;

            if (!String.IsNullOrEmpty(scheda.Eeprom))
            {
                // The schema is rebuilt only when missing or lacking a receiver.
                if (scheda.Schema == null || scheda.Schema.Ricevente == null)
                {
                    // Two characters per byte, so 512 characters give a capacity of 256.
                    scheda.CapacitaEeprom = scheda.Eeprom.Length / 2;
                    scheda.TipoMappatura = parser.GetTipoMappatura(scheda.Eeprom);
                    scheda.Schema = parser.GetEepromSchema(scheda);
                }
            }
        }

        public static Connettore GetInfo(TipoConnettore tipo)
        {
            Connettore connettore = XmlManager.Get<Connettore>(GetPath(tipo));

            // A record without a MAC counts as no saved settings.
            if (connettore == null || String.IsNullOrEmpty(connettore.MAC))
                connettore = null;

            return connettore;
        }

        public static Impianto CercaImpianto(Impianto i)
        {
            return CercaImpianto(i, false);
        }

        public static Impianto CercaImpianto(Impianto i, bool rileggi)
        {
            if (i == null || i.Sito == null) return null;

            IEnumerable<Sito> siti;
            if (!rileggi)
                siti = Siti;
            else
                siti = LeggiStorage();

            Sito sito = siti.FirstOrDefault(x => x.ID == i.Sito.ID);

            if (sito == null) return null;

            // Impianti is never null for a site that went through Build.
            return sito.Impianti.FirstOrDefault(x => x.ID == i.ID);
        }

        public static void Refresh()
        {
            siti = null;
        }

        public static List<Sito> GetOffline()
        {
            string old = DirectorySiti;
            DirectorySiti = "";

            List<Sito> ret;
            try
            {
                ret = LeggiStorage();
            }
            finally
            {
                // finally restores the folder even when the read throws.
                DirectorySiti = old;
            }

            // The cache is dropped so the next Siti read reloads from the restored folder.
            Refresh();
            return ret;
        }
    }
}
