/*
 * Static gateway between the app and the cloud client WsCloud: it checks the token and Ping before
 * each check-in, extraction or rollback of a site. It then writes the result to local storage and
 * swaps it into the shared site list of ModelsManager.SitoModel through Refresh. Logins are cached
 * per username in a static dictionary, while IsLogged and UtenteTipo read the token held by
 * WsCloud. Every site fetched through GetSito passes CheckEstrazione, which may mark it Bloccato.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using TELVIDEX.Android.Cloud.Client;
using TELVIDEX.Android.Cloud.Client.CloudServiceReference;
using TELVIDEX.Android.Managers;
using TELVIDEX.Ubase.Cloud.Client;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.Manager;
using TELVIDEX.Ubase.UI.Controls.Models;
using SitoHeader = TELVIDEX.Ubase.Entita.SitoHeader;
using CloudStatoSync = TELVIDEX.Ubase.Entita.CloudStatoSync;

namespace TELVIDEX.Andorid.Ubase.UI.ViewModel
{
    public class CloudManager
    {
        /// <summary>
        /// Filled by Login under a lock on this dictionary; a username already present skips the
        /// service call on later logins.
        /// </summary>
        static Dictionary<string, CloudToken> logins = new Dictionary<string, CloudToken>();
        public static Boolean IsLogged { get { return WsCloud.Token != null; } }
        /// <summary>
        /// Falls back to TipoUtente.Utente while no token is held.
        /// </summary>
        public static TipoUtente UtenteTipo { get { return WsCloud.Token != null ? WsCloud.Token.UtenteTipo : TipoUtente.Utente; } }
        public static void Archivia(Sito sito)
        {

            // Ping is evaluated last, so it is only called when a site is given and a token
            // exists.
            if (sito != null && IsLogged && Ping())
            {
                CloudRisposta risposta = WsCloud.Archivias(sito);
                // An Eliminato answer deletes the local copy instead of saving it, yet Refresh
                // still puts the passed site into the list.
                if (risposta.Tipo == TipoErroreCloud.Eliminato)
                {
                    StorageManager.Elimina(sito);
                }
                else
                {
                    StorageManager.Salva(sito);
                }
                Refresh(sito);
            }
        }
        public static void Estrai(Sito sito)
        {
            if (sito != null && IsLogged && Ping())
            {
                CloudRisposta risposta = WsCloud.Estrai(sito);
                // The site is re-read through GetSito, so the saved and displayed copy has already
                // passed CheckEstrazione.
                sito = GetSito(new SitoHeader(sito, CloudStatoSync.Estratto));
                // Saved locally, as Archivia does, unless the service answered Eliminato or the
                // re-read site is missing.
                if (risposta.Tipo != TipoErroreCloud.Eliminato && sito != null)
                {
                    StorageManager.Salva(sito);
                }
                // Refresh returns at once on null, so a missing site leaves the list untouched.
                Refresh(sito);
            }
        }
        public static void RollBack(Sito sito)
        {
            if (sito != null && IsLogged && Ping())
            {
                WsCloud.RollBack(sito);
                sito = GetSito(new SitoHeader(sito, CloudStatoSync.Estratto));
                // The cloud copy still carries the state it was extracted with; the rollback has
                // checked it in (locking, as WsCloud.RollBack sets it). It replaces the local file,
                // as Archivia saves it.
                if (sito != null)
                {
                    sito.CloudStato = CloudStatoSync.locking;
                    StorageManager.Salva(sito);
                }
                Refresh(sito);
            }
        }
        public static Boolean CheckOpearazione(TipoOperazione tipo) { return WsCloud.CheckOperazione(tipo); }
        public static CloudRisposta Salva(Sito s) {
            // A null site yields an empty answer without calling the service.
            if (s == null) return new CloudRisposta();
            return WsCloud.Salva(s); }
        public static Boolean Ping() { return WsCloud.Ping(); }
        public static Sito GetSito(SitoHeader h)
        {
            // Int64.Parse throws if the header's Sito text is not a whole number; CheckEstrazione
            // also accepts a null result.
            Sito sito = WsCloud.GetSito(Int64.Parse(h.Sito));
            CheckEstrazione(sito);
            return sito;
        }
        public static bool Login(String username, String password)
        {
            // Empty credentials return false without contacting the service; a failed service
            // login caches nothing, so the next call retries.
            if (String.IsNullOrEmpty(username) || String.IsNullOrEmpty(password))
            {
                return false;
            }
            lock (logins)
            {
                if (!logins.ContainsKey(username))
                {
                    CloudToken login = WsCloud.Login(username, password);
                    if (login != null && !String.IsNullOrEmpty(login.Chiave))
                    {
                        logins.Add(username, login);
                    }
                    else
                    {
                        return false;
                    }

                }
            }
            // Reached only when the username is cached, since a failed service login has already
            // returned false.
            return !String.IsNullOrEmpty(logins[username].Chiave);
        }
        public static List<SitoHeader> GetHeaders()
        {
            return WsCloud.GetHeaders();
        }
        public static CloudAttivazione GetLicenza()
        {
            return WsCloud.GetLicenza();
        }
        #region Private



        /// <summary>
        /// Replaces the list entry that has the same ID with the new object at the same position,
        /// or appends through Aggiungi if none matches. Before the swap, IsAcceso of each plant and
        /// IsAccesa of each card are copied from the old object by matching ID, so these flags
        /// survive; plants or cards that exist only in the new site keep their own values.
        /// </summary>
        internal static void Refresh(Sito s)
        {
            if (s == null) return;
            SitoViewModel m = ModelsManager.SitoModel;
            m.IsWorking = true;
            int index = m.Items.FindIndex((Sito x) => x.ID == s.ID);
            if (index >= 0)
            {
                Sito t = m.Items[index];
                foreach (Impianto imp in s.Impianti)
                {
                    Impianto timp = t.Impianti.FirstOrDefault((Impianto x) => x.ID == imp.ID);
                    if (timp != null)
                    {
                        imp.IsAcceso = timp.IsAcceso;
                        foreach (Scheda sc in imp.Schede)
                        {
                            Scheda tsc = timp.Schede.FirstOrDefault((Scheda x) => x.ID == sc.ID);
                            if (tsc != null)
                            {
                                sc.IsAccesa = tsc.IsAccesa;
                            }
                        }
                    }
                }
                m.Items.RemoveAt(index);
                m.Items.Insert(index, s);
            }
            else
            {
                m.Aggiungi(s);
            }
            m.RefreshItems();
            // Clearing first means the next assignment always changes the value from null, even if
            // the same site was current.
            m.ItemCorrente = null;
            m.ItemCorrente = s;
            m.IsWorking = false;
        }
        internal static void Clear()
        {
            // The list is emptied and Check then fills it again from the service headers.
            ModelsManager.SitoModel.Items = new List<Sito>();

            ModelsManager.CloudModel.Check();
        }
        internal static void CheckEstrazione(Sito s)
        {
            // Ping runs whatever the site, before the null test.
            Ping();
            if (s == null) return;
            // An Archiviato site whose CloudUtente is set and differs from the token's user text
            // becomes Bloccato; e.g. CloudUtente "7" with token user 12 gives Bloccato, with user
            // 7 it stays Archiviato.
            if(s.CloudStato == CloudStatoSync.Archiviato && !String.IsNullOrEmpty(s.CloudUtente))
            {
                if(WsCloud.Token.Utente.ToString() != s.CloudUtente)
                {
                    s.CloudStato = CloudStatoSync.Bloccato;
                }
            }
        }
        /// <summary>
        /// The Scheda and Impianto overloads climb to the owning Sito, so editability is decided
        /// per site.
        /// </summary>
        public static Boolean IsModificabile(Scheda scheda)
        {
            return IsModificabile(scheda.Impianto);
        }
        public static Boolean IsModificabile(Impianto impianto)
        {
            return IsModificabile(impianto.Sito);
        }
        public static Boolean IsModificabile(Sito sito)
        {
            // True whenever the cloud setting is off; with it on, only an Archiviato site is
            // editable.
            return !ImpostazioniManager.Impostazioni.Cloud || (ImpostazioniManager.Impostazioni.Cloud && sito.CloudStato == CloudStatoSync.Archiviato);
        }
        #endregion
    }
}
