/*
 * Turns a bound value and a string key passed as parameter into Visible or Gone for cloud-related
 * controls. The base answer is whether cloud is enabled. For a Sito the key picks a rule on the
 * site's sync state, an Archived site hides every one of them, and the key "Nega" inverts the
 * final result.
 */
using System;
using Android.Views;
using Android.Widget;
using TELVIDEX.Android.Managers;

namespace TELVIDEX.Android.Ubase.UI.Managers
{
    public class CloudVisibilityConverter
    {
        public static ViewStates Convert(object value, object parameter)
        {
            var result = ViewStates.Gone;

            // A null value hides the control whatever the key.
            if (value == null)
            {
                return result;
            }

            var impostazioni = ImpostazioniManager.Impostazioni;

            // This is also false while the settings are not loaded.
            bool cloudOperative = impostazioni != null && impostazioni.Cloud;

         

            // Elimina is decided here whether cloud is on or off.
            if ((cloudOperative || parameter.ToString() == "Elimina") && value is TELVIDEX.Ubase.Entita.Sito)
            {
                var sito = value as TELVIDEX.Ubase.Entita.Sito;

                // Archivia and NuovoImpianto are shown only for synced sites, Estrai only for
                // sites that are not synced, and Elimina only when cloud is off.
                if (parameter.ToString() == "Archivia")
                {
                    cloudOperative = sito.CloudStato == TELVIDEX.Ubase.Entita.CloudStatoSync.SyncOn;
                }
                if (parameter.ToString() == "Estrai")
                {
                    cloudOperative = sito.CloudStato != TELVIDEX.Ubase.Entita.CloudStatoSync.SyncOn;
                }

                if (parameter.ToString() == "NuovoImpianto")
                {
                    cloudOperative = sito.CloudStato == TELVIDEX.Ubase.Entita.CloudStatoSync.SyncOn;
                }
                if (parameter.ToString() == "Elimina")
                {
                    cloudOperative = !impostazioni.Cloud;
                }
                // Applied after the key rules, so an archived site hides every site action,
                // Elimina included.
                if (sito.CloudStato == TELVIDEX.Ubase.Entita.CloudStatoSync.Archived)
                {
                    cloudOperative = false;
                }
            }

            // Example: with cloud on and a value that is not a Sito, "Nega" gives Gone, so the
            // control is shown only while cloud is off.
            if (parameter.ToString() == "Nega")
            {
                cloudOperative = !cloudOperative;
            }
            
            result = (cloudOperative) ? ViewStates.Visible : ViewStates.Gone;
            return result;

        }

        /// <summary>
        /// Returns the value as it is, and null stays null.
        /// </summary>
        public static object ConvertBack(object value, object parameter)
        {
            if (value == null)
            {
                return null;
            }
            return value;
        }
    }
}
