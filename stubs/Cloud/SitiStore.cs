// Stand-in of the cloud service: each user's sites, one file per site in the user's folder under
// the data folder, holding the payload as the app sent it, its header fields and its lock state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using TELVIDEX.Android.Cloud.Client.CloudServiceReference;

namespace TELVIDEX.Stubs.Cloud
{
    /// <summary>
    /// One stored site: the header fields read from the uploaded &lt;Sito&gt; XML, who holds the
    /// check-out (null when checked in) and the payload bytes exactly as SalvaMobile received them.
    /// </summary>
    [XmlRoot("SitoCloud")]
    public class SitoCloud
    {
        [XmlAttribute] public long ID { get; set; }
        [XmlAttribute] public string Nome { get; set; }
        [XmlAttribute] public string Descrizione { get; set; }
        [XmlAttribute] public DateTime SysUltimaModifica { get; set; }
        [XmlAttribute] public CloudStatoSync Stato { get; set; } = CloudStatoSync.unlocked;
        [XmlAttribute] public string EstrattoDa { get; set; }
        public byte[] Payload { get; set; }
    }

    /// <summary>
    /// &lt;data&gt;/&lt;user&gt;/&lt;ID&gt;.xml. One lock for every read and write, so a check-out and an
    /// upload of the same site never interleave.
    /// </summary>
    public class SitiStore
    {
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(SitoCloud));
        private readonly string cartella;
        private readonly object blocco = new object();

        public SitiStore(string cartella)
        {
            this.cartella = Path.GetFullPath(cartella);
            Directory.CreateDirectory(this.cartella);
        }

        public string Cartella { get { return cartella; } }

        public List<SitoCloud> Elenco(string utente)
        {
            lock (blocco)
            {
                string dir = CartellaUtente(utente);
                if (!Directory.Exists(dir)) return new List<SitoCloud>();
                return Directory.GetFiles(dir, "*.xml").Select(Carica).Where(s => s != null).OrderBy(s => s.ID).ToList();
            }
        }

        /// <summary>Null when the user has no site with this ID.</summary>
        public SitoCloud Leggi(string utente, long id)
        {
            lock (blocco)
            {
                string file = FileSito(utente, id);
                return File.Exists(file) ? Carica(file) : null;
            }
        }

        /// <summary>Applies a change to the stored site and writes it back; false when it does not exist.</summary>
        public bool Modifica(string utente, long id, Action<SitoCloud> modifica)
        {
            lock (blocco)
            {
                SitoCloud s = Leggi(utente, id);
                if (s == null) return false;
                modifica(s);
                Scrivi(utente, s);
                return true;
            }
        }

        /// <summary>Stores an uploaded site; a site already stored keeps its lock state.</summary>
        public void Salva(string utente, SitoCloud s)
        {
            lock (blocco)
            {
                SitoCloud vecchio = Leggi(utente, s.ID);
                if (vecchio != null)
                {
                    s.Stato = vecchio.Stato;
                    s.EstrattoDa = vecchio.EstrattoDa;
                }
                Scrivi(utente, s);
            }
        }

        /// <summary>Creates or replaces the site's file; written aside and moved, so a file is never half written.</summary>
        private void Scrivi(string utente, SitoCloud s)
        {
            lock (blocco)
            {
                Directory.CreateDirectory(CartellaUtente(utente));
                string file = FileSito(utente, s.ID), tmp = file + ".tmp";
                using (FileStream f = File.Create(tmp))
                {
                    serializer.Serialize(f, s);
                }
                File.Move(tmp, file, true);
            }
        }

        private static SitoCloud Carica(string file)
        {
            try
            {
                using (FileStream f = File.OpenRead(file))
                {
                    return (SitoCloud)serializer.Deserialize(f);
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("cloud stand-in: unreadable " + file + ": " + e.Message);
                return null;
            }
        }

        private string FileSito(string utente, long id)
        {
            return Path.Combine(CartellaUtente(utente), id.ToString() + ".xml");
        }

        /// <summary>
        /// The user name itself when it is a plain file name (and does not start with "u-"), otherwise "u-" and its UTF-8 bytes in hex.
        /// </summary>
        private string CartellaUtente(string utente)
        {
            bool semplice = utente.Length > 0 && utente != "." && utente != ".." && !utente.StartsWith("u-")
                && utente.All(c => (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '.' || c == '_' || c == '-');
            return Path.Combine(cartella, semplice ? utente : "u-" + Convert.ToHexString(Encoding.UTF8.GetBytes(utente)));
        }
    }
}
