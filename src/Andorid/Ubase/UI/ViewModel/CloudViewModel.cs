/*
 * Periodic cloud synchronisation of the site list: Avvia starts a shared 45-second timer whose
 * ticks run Check. Check logs in with the saved credentials if needed, pulls unknown or newer
 * sites listed in the service headers, and marks local sites absent from the headers as Eliminato.
 * It then acts on each site's state through CloudManager. IsWorking makes a call that arrives
 * while a pass is running return at once.
 */
using TELVIDEX.Ubase.Cloud.Client;
using TELVIDEX.Ubase.UI.Controls.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;

namespace TELVIDEX.Andorid.Ubase.UI.ViewModel
{
    using TELVIDEX.Android.Managers;
    using TELVIDEX.Ubase.Entita;
    using TELVIDEX.Ubase.Manager;
    using TELVIDEX.Android.Cloud.Client;
    using TELVIDEX.Android.Cloud.Client.CloudServiceReference;
    using SitoHeader = TELVIDEX.Ubase.Entita.SitoHeader;
    using CloudStatoSync = TELVIDEX.Ubase.Entita.CloudStatoSync;

    public class CloudViewModel : ViewModelBase<OggettoBase>
    {
        /// <summary>
        /// Static, so every instance shares one timer; System.Timers.Timer raises Elapsed on a
        /// thread-pool thread, so Check can run while another caller is inside it.
        /// </summary>
        static System.Timers.Timer timer = new System.Timers.Timer();
        public Boolean IsAbilitato { get; set; }
        #region Static
        internal void Avvia()
        {
            // 45000 ms gives one sync pass every 45 seconds.
            timer.Interval = 45000;
            timer.Elapsed += (o, e) => Check();
            timer.Start();
        }
        #endregion
        public void Check()
        {
            if (!IsWorking)
            {
                IsWorking = true;
            }
            else
            {
                return;
            }
            // IsWorking is reset in finally, so a pass that throws does not stop every later sync.
            try
            {
                Impostazioni c = ImpostazioniManager.Impostazioni;
                if(!CloudManager.IsLogged) CloudManager.Login(c.CloudUsername, c.CloudPassword);
                if (CloudManager.IsLogged && CloudManager.Ping())
                {
                    List<SitoHeader> headers = CloudManager.GetHeaders();
                    if (headers == null || ModelsManager.SitoModel.Items == null)
                    {
                        IsWorking = false;
                        return;
                    }
                    foreach (SitoHeader h in headers)
                    {
                        // Local sites are matched by ID text against the header's Sito; a known
                        // site takes the header's user and is re-fetched only when the header's
                        // last-change stamp is newer.
                        Sito s = ModelsManager.SitoModel.Items.FirstOrDefault(x => x.ID.ToString() == h.Sito);
                        if (s == null)
                        {
                            s = CloudManager.GetSito(h);
                            CloudManager.Refresh(s);
                        }
                        else
                        {
                            s.CloudUtente = h.Utente;
                            if (h.SitoHeaderSysUltimaModifica > s.SysUltimaModifica)
                            {
                                s = CloudManager.GetSito(h);
                                CloudManager.Refresh(s);
                            }
                        }

                    }
                    // Sites the service no longer lists, except Backup_Eliminato ones, are dropped
                    // by the loop below.
                    foreach (Sito s in ModelsManager.SitoModel.Items.Where(x => x.CloudStato != CloudStatoSync.Backup_Eliminato && !headers.Select(h => h.Sito).Contains(x.ID.ToString())))
                    {
                        s.CloudStato = CloudStatoSync.Eliminato;
                    }
                    List<Sito> u = ModelsManager.SitoModel.Items;
                    for (int i = 0; i < u.Count; i++)
                    {
                        Sito s = u.ElementAt(i);
                        // A site turned Bloccato here matches no case and is left as it is.
                        CloudManager.CheckEstrazione(s);
                        switch (s.CloudStato)
                        {
                            case CloudStatoSync.Modificato_Estratto:
                                CloudManager.Archivia(s);
                                break;
                            case CloudStatoSync.Modificato_NonEstratto:
                                CloudManager.Estrai(s);
                                break;
                            case CloudStatoSync.Eliminato:
                                u.Remove(s);
                                // Keeps the next site from being skipped: removing index 2 of 5
                                // shifts the old index 3 down to 2, which the next pass then
                                // reads.
                                i--;
                                break;
                            case CloudStatoSync.Backup_Eliminato:
                                // The site is uploaded with Salva and then extracted again.
                                CloudManager.Salva(s);
                                CloudManager.Estrai(s);
                                break;

                        }
                    }
                }
                // Runs also when login or Ping fails, but not after the early return above.
                ModelsManager.SitoModel.RefreshItems();
            }
            finally
            {
                IsWorking = false;
            }
        }

        
    }
}
