/*
 * Opening the page greets the stored cloud user, logs in only when there is no session, and fills
 * the list through MostraSiti. The archive button hands the ticked sites to a worker thread behind
 * a progress dialog, then returns to the UI thread. There it either goes on to SitiPage or, when
 * the account limit stopped the loop, warns and refills the list with further ticks blocked.
 * MostraSiti replaces the list and its adapter, which the button handler then reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Widget;

using TELVIDEX.Andorid.Ubase.UI.ViewModel;
using TELVIDEX.Android.Cloud.Client.CloudServiceReference;
using TELVIDEX.Android.Managers;
using TELVIDEX.Android.Ubase.UI.Adapters;
using TELVIDEX.Android.Ubase.UI.Entita;
using TELVIDEX.Android.Ubase.UI.Managers;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.Manager;
using TELVIDEX.Ubase.Traduzioni;
using TELVIDEX.Ubase.Utility;


namespace TELVIDEX.Android.Ubase.UI
{
    /// <summary>
    /// Archives local sites in the cloud account: lists the offline sites (StorageManager.GetOffline)
    /// that the cloud does not hold yet, and archives the ticked ones through CloudManager while the
    /// account may add sites. Back goes to CloudLoginPage (NavigationManager).
    /// </summary>
    [Activity]
    public class CloudImportaPage : BaseForm
    {
        #region Variabili

        private Button CloudArchiviaBtn;
        private TextView titoloBenvenuto;
        private TextView titoloLabel;
        private ListView CloudSitiListView;
        private SitoCloudAdapter sitoCloudAdapter;
        /// <summary>
        /// Replaced together with sitoCloudAdapter on each MostraSiti, so the ticks are always
        /// matched against the list shown.
        /// </summary>
        private List<Sito> siti;

        #endregion

        public override TipoOggetto Tipo => TipoOggetto.CloudImporta;

        public override int ContentView => Resource.Layout.CloudImportaPage;

        public override void OnLoad()
        {
            this.CloudArchiviaBtn = FindViewById<Button>(Resource.Id.CloudArchiviaBtn);
            this.titoloBenvenuto = FindViewById<TextView>(Resource.Id.titoloBenvenuto);
            this.titoloLabel = FindViewById<TextView>(Resource.Id.titoloLabel);
            this.CloudSitiListView = FindViewById<ListView>(Resource.Id.CloudSitiListView);

            var impostazioni = ImpostazioniManager.Impostazioni;
            titoloBenvenuto.Text = CloudString.Benvenuti + " " + impostazioni.CloudUsername;

            // As SitiPage.CheckCloud: log in only when there is no session.
            if (!CloudManager.IsLogged)
            {
                CloudManager.Login(impostazioni.CloudUsername, impostazioni.CloudPassword);
            }

            // The first fill allows ticking freely; the limit flag is set only after an archive
            // run has hit it.
            MostraSiti(false);

            #region Archivia
            CloudArchiviaBtn.Click += delegate
            {
                // Selezionati holds IDs as strings, so a site with ID 12 counts as ticked when it
                // contains "12". With nothing ticked no dialog or thread starts.
                var selezionati = siti.Where(x => sitoCloudAdapter.Selezionati.Contains(x.ID.ToString())).ToList();
                if (selezionati.Count == 0)
                {
                    return;
                }

                // Written on the worker thread and read only in the UI callback posted after the
                // loop ends.
                bool limite = false;
                var Dialog = ProgressDialog.Show(this, "", CloudString.Archivia + "...", false);
                ThreadManager.Start(() =>
                {
                    try
                    {
                        // Each site is an insert for the account, so the limit is asked again
                        // before each one.
                        foreach (var sito in selezionati)
                        {
                            // If the check fails on the second of three ticked sites, the first
                            // stays archived and the other two are not sent.
                            if (!CloudManager.CheckOpearazione(TipoOperazione.Insert))
                            {
                                limite = true;
                                break;
                            }
                            CloudManager.Archivia(sito);
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception ends the loop but still reaches the UI callback, so the
                        // dialog closes and, with limite false, the page moves on to SitiPage.
                        ErroreManager.Errore(ex);
                    }

                    RunOnUiThread(() =>
                    {
                        Dialog.Dismiss();
                        if (limite)
                        {
                            Toast.MakeText(this, CloudString.ErroreSitiMassimi, ToastLength.Long).Show();
                            // The rebuilt list applies the same filter again, and its adapter
                            // blocks new ticks.
                            MostraSiti(true);
                            return;
                        }
                        NavigationManager.Naviga(typeof(SitiPage));
                    });
                });
            };
            #endregion
        }

        /// <summary>
        /// Offline sites whose ID is neither in the cloud headers nor among the account's sites.
        /// With limite set no more sites can be ticked (SitoCloudAdapter.LimiteCheck).
        /// </summary>
        private void MostraSiti(bool limite)
        {
            var headers = CloudManager.GetHeaders();
            // No headers counts as no site in the cloud.
            var nelCloud = headers == null ? new List<string>() : headers.Select(h => h.Sito).ToList();
            var sitiAccount = ModelsManager.SitoModel.Items ?? new List<Sito>();

            // A site drops out when its ID, as text, is a header's Sito or equals an account
            // site's ID.
            siti = StorageManager.GetOffline()
                .Where(s => !nelCloud.Contains(s.ID.ToString()) && !sitiAccount.Any(x => x.ID == s.ID))
                .ToList();

            sitoCloudAdapter = new SitoCloudAdapter(this, siti);
            sitoCloudAdapter.LimiteCheck = limite;
            sitoCloudAdapter.SelezionatiChanged += (o, e) =>
            {
                CloudArchiviaBtn.Enabled = sitoCloudAdapter.Selezionati.Any();
            };
            CloudSitiListView.Adapter = sitoCloudAdapter;
            // A new adapter starts with nothing ticked, so the button waits for
            // SelezionatiChanged.
            CloudArchiviaBtn.Enabled = false;
            titoloLabel.Text = GetString(Resource.String.ListaDeiSiti) + ": " + siti.Count;
        }
    }
}
