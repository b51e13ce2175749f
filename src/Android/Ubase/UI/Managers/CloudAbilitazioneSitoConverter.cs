/*
 * Decides whether an entity or view model may be edited, based on the site it belongs to and the
 * cloud setting. The value is walked up its parent chain (Telecomando, Ricevente, Scheda,
 * Impianto, Sito). View models, and a Scheda or Centrale without a parent, fall back to the
 * current site. With cloud off any resolved site is editable, with cloud on the site's sync state
 * and CloudManager decide, and with no site the answer is false.
 */
using System;
using Android.Views;
using Android.Widget;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.Manager;
using TELVIDEX.Ubase.UI.ViewModel;
using TELVIDEX.Android.Managers;
using TELVIDEX.Android.Cloud.Client.CloudServiceReference;
using TELVIDEX.Ubase.Utility;
using CloudStatoSync = TELVIDEX.Ubase.Entita.CloudStatoSync;

namespace TELVIDEX.Android.Ubase.UI.Managers
{
    public class CloudAbilitazioneSitoConverter
    {
        public static bool Convert(object value, object parameter)
        {
            Sito item = null;
            // Stays true for everything except a Sito itself. For those values the cloud answer
            // comes from CloudManager.IsModificabile instead of the sync state.
            bool change = true;

            if (value is Sito)
            {
                change = false;
                item = value as Sito;
            }
            if (value is Impianto)
            {
                item = (value as Impianto).Sito;
            }
            if (value is TELVIDEX.Ubase.Entita.Scheda)
            {
                var scheda = value as TELVIDEX.Ubase.Entita.Scheda;
                if (scheda.Impianto != null)
                {
                    item = scheda.Impianto.Sito;                    
                }                
                else
                {
                    item = TELVIDEX.Andorid.Ubase.UI.ViewModel.ModelsManager.SitoModel.ItemCorrente;
                }
            }
            if (value is TELVIDEX.Ubase.Entita.Centrale)
            {
                var centrale = value as TELVIDEX.Ubase.Entita.Centrale;
                // Both the board and its installation must exist to reach the site.
                if (centrale.Scheda != null && centrale.Scheda.Impianto != null)
                {
                    item = centrale.Scheda.Impianto.Sito;
                }
                else
                {                    
                    item = TELVIDEX.Andorid.Ubase.UI.ViewModel.ModelsManager.SitoModel.ItemCorrente;
                }
            }
            if (value is Ricevente)
            {
                item = (value as Ricevente).Scheda.Impianto.Sito;
            }
            if (value is TELVIDEX.Ubase.Entita.Telecomando)
            {
                item = (value as Telecomando).Ricevente.Scheda.Impianto.Sito;
            }
            if (value is TELVIDEX.Andorid.Ubase.UI.ViewModel.SitoViewModel ||
                value is TELVIDEX.Ubase.UI.ViewModel.ImpiantoViewModel ||
                value is TELVIDEX.Ubase.UI.ViewModel.SchedaViewModel ||
                value is TELVIDEX.Andorid.Ubase.UI.ViewModel.UProgViewModel
                )
            {
                item = TELVIDEX.Andorid.Ubase.UI.ViewModel.ModelsManager.SitoModel.ItemCorrente;
            }

            bool result = false;
            if (item != null)
            {
                result = ImpostazioniManager.Impostazioni.Cloud;
                if (result)
                {
                    // Under cloud, a site counts only when it is synced or in conflict, so an
                    // Archived Sito gives false.
                    result = item.CloudStato == CloudStatoSync.SyncOn || item.CloudStato == CloudStatoSync.Conflicted;
                    if (change)
                    {
                        // For a child entity this replaces the sync-state result. For example, an
                        // Impianto of a Conflicted site gets whatever IsModificabile returns.
                        result = TELVIDEX.Andorid.Ubase.UI.ViewModel.CloudManager.IsModificabile(item);
                    }
                }
                else
                {
                    // With cloud off, every resolved site is editable.
                    result = true;
                }
            }
            return result;
        }
    }
    
}
