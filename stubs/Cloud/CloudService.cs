// Stand-in of the cloud service: the app's own ICloudService, answered from the users given on the
// command line and the sites stored in the data folder. Never grants an activation or a licence.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using TELVIDEX.Android.Cloud.Client.CloudServiceReference;
using TELVIDEX.Ubase.Utility;
using Sito = TELVIDEX.Ubase.Entita.Sito;

namespace TELVIDEX.Stubs.Cloud
{
    public class CloudService : ICloudService
    {
        // The same constants as WsCloud: every string argument and the site payload are encrypted
        // with cryptKey, and LoginMobile carries loginToken. Placeholders, kept as they are.
        private const string
            cryptKey = "<ENCRYPTION_KEY>",
            loginToken = "<LOGIN_TOKEN>";

        private readonly IReadOnlyDictionary<string, string> utenti;
        private readonly SitiStore store;

        public CloudService(IReadOnlyDictionary<string, string> utenti, SitiStore store)
        {
            this.utenti = utenti;
            this.store = store;
        }

        /// <summary>
        /// A token for a known user with the right password and the app's login token; null otherwise.
        /// </summary>
        public CloudToken LoginMobile(string username, string password, string machine, string loginToken)
        {
            string u = Encryption.Decrypt(username, cryptKey), p = Encryption.Decrypt(password, cryptKey);
            string pw;
            if (Encryption.Decrypt(loginToken, cryptKey) != CloudService.loginToken
                || !utenti.TryGetValue(u, out pw) || pw != p)
            {
                return null;
            }
            // Every user may add sites, so every user is a Contadino (the app shows "New site" only to them).
            return new CloudToken { Chiave = Chiave(u, pw), Utente = u, UtenteTipo = TipoUtente.Contadino };
        }

        public SitoHeader[] GetHeadersMobile(CloudToken token, string username)
        {
            string utente = Sessione(token, username);
            if (utente == null) return null;
            return store.Elenco(utente).Select(s => new SitoHeader
            {
                Sito = s.ID.ToString(),
                SitoHeaderNome = s.Nome,
                SitoHeaderDescrizione = s.Descrizione,
                SitoHeaderSysUltimaModifica = s.SysUltimaModifica,
                Utente = s.EstrattoDa ?? "",
                Stato = s.Stato,
            }).ToArray();
        }

        /// <summary>Check-out: the site is locked by this user.</summary>
        public CloudRisposta EstraiMobile(string sito, string username, CloudToken token)
        {
            return Blocca(sito, username, token, true);
        }

        /// <summary>Check-in: the check-out is released; the payload stays as last saved.</summary>
        public CloudRisposta ArchiviaMobile(string sito, string username, CloudToken token)
        {
            return Blocca(sito, username, token, false);
        }

        /// <summary>
        /// Decrypts and parses the &lt;Sito&gt; as the app's GetSito does, and stores the bytes as received
        /// with the site's header fields; the lock state of a site already stored is kept.
        /// </summary>
        public CloudRisposta SalvaMobile(byte[] xml, string username, CloudToken token)
        {
            string utente = Sessione(token, username);
            if (utente == null || xml == null) return Risposta(TipoErroreCloud.Errore);
            string testo = Encryption.Decrypt(Encoding.Default.GetString(xml), cryptKey);
            // XmlManager gives a blank Sito (ID 0) for anything that is not a site.
            Sito s = string.IsNullOrEmpty(testo) ? null : XmlManager.Get<Sito>(testo, true);
            if (s == null || s.ID == 0) return Risposta(TipoErroreCloud.Errore);

            store.Salva(utente, new SitoCloud
            {
                ID = s.ID,
                Nome = s.Nome,
                Descrizione = s.Descrizione,
                SysUltimaModifica = s.SysUltimaModifica,
                Payload = xml,
            });
            return Risposta(TipoErroreCloud.Ok);
        }

        /// <summary>The payload as it was uploaded; null for a missing site or an invalid session.</summary>
        public byte[] GetSitoMobile(string sito, string username, CloudToken token)
        {
            string utente = Sessione(token, username);
            long id;
            if (utente == null || !long.TryParse(Encryption.Decrypt(sito, cryptKey), out id)) return null;
            SitoCloud s = store.Leggi(utente, id);
            return s != null ? s.Payload : null;
        }

        /// <summary>A licence server's stand-in: nothing is ever granted.</summary>
        public CloudAttivazione GetLicenzeMobile(CloudToken token)
        {
            return new CloudAttivazione();
        }

        public string Ping()
        {
            return "OK";
        }

        /// <summary>Any operation is allowed within a valid session.</summary>
        public bool CheckOperazioneMobile(CloudToken token)
        {
            return Utente(token) != null;
        }

        /// <summary>A licence server's stand-in: never activates, whatever the input.</summary>
        public CloudRisposta GetChiaveMobile(string username, string password, string codiceCD, string serialNumber, string mac, string device, string loginToken)
        {
            return new CloudRisposta { Stato = StatoOperazione.NonAttivato };
        }

        private CloudRisposta Blocca(string sito, string username, CloudToken token, bool estrai)
        {
            string utente = Sessione(token, username);
            long id;
            if (utente == null || !long.TryParse(Encryption.Decrypt(sito, cryptKey), out id)) return Risposta(TipoErroreCloud.Errore);
            bool trovato = store.Modifica(utente, id, s =>
            {
                s.Stato = estrai ? CloudStatoSync.locked : CloudStatoSync.unlocked;
                s.EstrattoDa = estrai ? utente : null;
            });
            return Risposta(trovato ? TipoErroreCloud.Ok : TipoErroreCloud.Eliminato);
        }

        private static CloudRisposta Risposta(TipoErroreCloud tipo)
        {
            return new CloudRisposta { Tipo = tipo };
        }

        /// <summary>
        /// Stable per user, a valid folder name (the app keeps its site files in a folder of this name),
        /// and not computable without the password: 32 hex digits of HMAC-SHA256(password, user).
        /// </summary>
        private static string Chiave(string utente, string password)
        {
            byte[] h = HMACSHA256.HashData(Encoding.UTF8.GetBytes(password), Encoding.UTF8.GetBytes(utente));
            return Convert.ToHexString(h, 0, 16).ToLowerInvariant();
        }

        /// <summary>The user of a token this server issued; null for any other token.</summary>
        private string Utente(CloudToken token)
        {
            string pw;
            if (token == null || token.Utente == null || !utenti.TryGetValue(token.Utente, out pw)) return null;
            return token.Chiave == Chiave(token.Utente, pw) ? token.Utente : null;
        }

        /// <summary>The token's user, when the encrypted user name sent with it names the same user.</summary>
        private string Sessione(CloudToken token, string username)
        {
            string utente = Utente(token);
            return utente != null && Encryption.Decrypt(username, cryptKey) == utente ? utente : null;
        }
    }
}
