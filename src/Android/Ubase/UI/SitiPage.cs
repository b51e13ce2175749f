/*
 * Activity that lists sites (Sito) from SitoViewModel, with search, creation, deletion and cloud
 * operations (extract, sync, archive, cancel). OnLoad binds the views and loads the sites from
 * storage if the model is empty. It then starts a background cloud check that refreshes the list
 * on the UI thread and wires every button handler. A long press swaps the operazioniNormali
 * toolbar for operazioniSito and highlights the row through tmp; CloudButtonOut undoes both. Cloud
 * commands share one pattern: progress dialog, timer-driven progress bar, disabled list, then UI
 * restore in the command's completion callback.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Locations;
using Android.Media;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using TELVIDEX.Andorid.Ubase.UI.ViewModel;
using TELVIDEX.Android.Cloud.Client.CloudServiceReference;
using TELVIDEX.Android.Managers;
using TELVIDEX.Android.Ubase.UI.Adapters;
using TELVIDEX.Android.Ubase.UI.Controlli;
using TELVIDEX.Android.Ubase.UI.Entita;
using TELVIDEX.Android.Ubase.UI.Managers;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.Manager;
using TELVIDEX.Ubase.Traduzioni;
using TELVIDEX.Ubase.UI.Controls.Managers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Timers;

namespace TELVIDEX.Android.Ubase.UI
{
    [Activity]
    public class SitiPage : BaseForm
    {
        /// <summary>
        /// Captured at construction; MostraSiti() reassigns it from ModelsManager before every full
        /// refresh.
        /// </summary>
        SitoViewModel model = ModelsManager.SitoModel;
        UProgViewModel modelUprog = ModelsManager.UProgModel;

        #region Variabili

        Button nuovoButton;
        Button cercaButton;
        Button DiscoveryUprogButton;
        TextView titoloLabel;
        TextView titoloBenvenuto;
        ListView sitiListView;
        EditText cercaTextBox;
        ProgressBar myProgressBar;
        Button Cloudsync;
        /// <summary>
        /// Elapsed fires every 50 ms on a thread-pool thread, so the handler in OnLoad marshals the
        /// progress update to the UI thread.
        /// </summary>
        System.Timers.Timer progressbarTimer = new System.Timers.Timer(50);

        public override TELVIDEX.Ubase.Entita.TipoOggetto Tipo
        {
            get
            {
                return TELVIDEX.Ubase.Entita.TipoOggetto.SitiPage;
            }
        }
        SitoAdapter sitoadapter;
        LinearLayout operazioniNormali;
        LinearLayout operazioniSito;
        /// <summary>
        /// Holds the row highlighted by a long press; OnLoad first sets it to a detached View so
        /// CloudButtonOut can reset its colour even before any long press.
        /// </summary>
        View tmp;
        #endregion

        public override int ContentView
        {
            get
            {
                return Resource.Layout.SitiPage;
            }
        }
        /// <summary>
        /// Back while the cloud toolbar is shown only closes it. Otherwise it asks for confirmation
        /// before exiting, but only when the runtime type is exactly SitiPage, so subclasses ignore
        /// back here.
        /// </summary>
        public override void OnBackPressed()
        {
            if (operazioniSito.Visibility == ViewStates.Visible)
            {
                CloudButtonOut();
            }
            else
            {
                if (this.GetType() == typeof(SitiPage))
                {
                    MostraAlert(GetString(Resource.String.UscitaTitolo), Resource.Drawable.icona, () =>
                    {
                        ProgramManager.Esci();
                        OnDestroy();
                    });
                }
            }
        }

        public override void OnLoad()
        {
            tmp = new View(this);
            #region Static Variable


            operazioniSito = FindViewById<LinearLayout>(Resource.Id.OperazioniSito);
            operazioniNormali = FindViewById<LinearLayout>(Resource.Id.OperazioniNormali);

            Button cancButton = FindViewById<Button>(Resource.Id.Cancel);
            Button Cloudestrai = FindViewById<Button>(Resource.Id.CloudEstrai);

            Button Cloudarchivia = FindViewById<Button>(Resource.Id.CloudArchivia);

            Cloudsync = FindViewById<Button>(Resource.Id.CloudSyncID);

            Button Cloudannulla = FindViewById<Button>(Resource.Id.CloudAnnulla);

            DiscoveryUprogButton = FindViewById<Button>(Resource.Id.butDiscoveryID);

            // The cloud toolbar starts hidden and appears only after a long press.
            operazioniSito.Visibility = ViewStates.Gone;

            nuovoButton = FindViewById<Button>(Resource.Id.NuovoButton);
            sitiListView = FindViewById<ListView>(Resource.Id.SitiListView);
            titoloLabel = FindViewById<TextView>(Resource.Id.SitiListTitoloText);
            titoloBenvenuto = FindViewById<TextView>(Resource.Id.SitiTitoloText);
            cercaTextBox = FindViewById<EditText>(Resource.Id.CercaTextBox);
            cercaButton = FindViewById<Button>(Resource.Id.CercaButton);
            cercaTextBox.Visibility = ViewStates.Gone;

            myProgressBar = FindViewById<ProgressBar>(Resource.Id.myProgressBar);
            myProgressBar.Visibility = ViewStates.Gone;
            #endregion

            // Storage is read only when the model has no sites, so returning to the page keeps the
            // list the model already holds.
            if (model.Items == null || model.Items.Count == 0)
                model.Items = StorageManager.Siti.ToList();

            #region RicaricaPagina
            // CloudModel.Check runs off the UI thread; the refresh that follows must go through
            // RunOnUiThread because it touches views.
            ThreadManager.Start(() =>
            {
                ModelsManager.CloudModel.Check();
                RunOnUiThread(() =>
                {
                    MostraSiti();
                });

            });

            #endregion
            // Runs on the UI thread and may log in to the cloud synchronously with the stored
            // credentials.
            CheckCloud();

            #region MostraSiti
            // Shows the current list at once, before the background check refreshes it again.
            MostraSiti();
            #endregion

            #region progressbar
            // Shared by the timer handler and the cloud-command callbacks, which reset it to 0
            // when an operation ends.
            int counter = 0;

            // Counter cycles through the bar's range: with Max 100 it climbs from 1 to 100, and at
            // 101 it wraps to 0.
            progressbarTimer.Elapsed += (oo, ee) =>
            {
                counter++;
                if (counter > myProgressBar.Max)
                {
                    counter = 0;
                }
                RunOnUiThread(() =>
                {
                    if (myProgressBar != null)
                    {
                        myProgressBar.Progress = counter;
                    }
                });
            };
            #endregion

            #region Eventi bottoni

            #region Nuovo button
            nuovoButton.Click += (o, e) =>
            {
                // With cloud enabled, CheckOpearazione(Insert) returning false blocks creation and
                // shows the maximum-sites message.
                if (ImpostazioniManager.Impostazioni.Cloud && !CloudManager.CheckOpearazione(TipoOperazione.Insert))
                {
                    Toast.MakeText(this, CloudString.ErroreSitiMassimi, ToastLength.Long).Show();
                    return;
                }
                model.NuovoCommand.Execute(null, () =>
                {
                    MostraSiti();
                });
            };
            #endregion

            #region siti List View
            // While the cloud toolbar is visible, a tap only dismisses it and does not open the
            // site.
            sitiListView.ItemClick += (o, e) =>
            {
                // elemento selezionato dalla lista
                if (operazioniSito.Visibility == ViewStates.Visible)
                {
                    CloudButtonOut();
                }
                else
                {
                    // Position indexes the list shown, which after a search is the filtered subset.
                    model.ItemCorrente = sitoadapter[e.Position];

                    NavigationManager.Naviga(typeof(SitoCorrentePage));
                }
            };

            // Long press selects the site. With a cloud username, it shows the per-site toolbar
            // and sets each button's state through the converters. Without one, it goes straight
            // to the delete confirmation via cancButton.PerformClick.
            sitiListView.ItemLongClick += (o, e) =>
            {
                model.ItemCorrente = sitoadapter[e.Position];
                if (!string.IsNullOrEmpty(ImpostazioniManager.Impostazioni.CloudUsername))
                {
                    operazioniNormali.Visibility = ViewStates.Gone;
                    operazioniSito.Visibility = ViewStates.Visible;
                    tmp = e.View;
                    tmp.SetBackgroundColor(Color.LightGray);
                    cancButton.Enabled = CloudAbilitazioneSitoConverter.Convert(model.ItemCorrente, null);
                    Cloudestrai.Visibility = CloudVisibilityConverter.Convert(model.ItemCorrente, "Estrai");
                    cancButton.Visibility = CloudVisibilityConverter.Convert(model.ItemCorrente, "Elimina");
                    Cloudarchivia.Visibility = CloudVisibilityConverter.Convert(model.ItemCorrente, "Archivia");
                    // Uses the same "Archivia" key as Cloudarchivia, so the two buttons are always
                    // shown or hidden together.
                    Cloudannulla.Visibility = CloudVisibilityConverter.Convert(model.ItemCorrente, "Archivia");

                }
                else
                {
                    cancButton.PerformClick();
                }
            };


            #endregion
            #region Cancella Sito
            // Confirming deletes the selected site and closes the toolbar; cancelling only closes
            // the toolbar.
            cancButton.Click += (o, e) =>
            {
                var Popup = new ConfermaPopup(this, model.ItemCorrente, ConfermaPopup.PopupTipo.SitoElimina);
                Popup.EventoOk += (oo, ee) =>
                {
                    cancella(model.ItemCorrente);
                    CloudButtonOut();
                };

                Popup.EventoCancel += (oo, ee) =>
                {
                    CloudButtonOut();
                };
            };
            #endregion
            #region Estrai sito dal cloud (Coltivatore, Contadino)
            // CloudButtonOut runs as soon as Execute returns, before the callback. The list is
            // therefore redrawn once immediately and again when the callback calls MostraSiti.
            Cloudestrai.Click += (o, e) =>
            {

                var Dialog = ProgressDialog.Show(this, "", "Downloading...", false);
                progressbarTimer.Start();
                myProgressBar.Visibility = ViewStates.Visible;
                sitiListView.Enabled = false;
                ModelsManager.SitoModel.EstraiCommand.Execute(model.ItemCorrente, () =>
                {
                    sitiListView.Enabled = true;
                    counter = 0;
                    myProgressBar.Visibility = ViewStates.Gone;
                    progressbarTimer.Stop();
                    MostraSiti();
                    Dialog.Dismiss();
                });
                CloudButtonOut();
            };
            #endregion
            #region Sincronizza (solo per Contadino)
            // Sync works on all sites, passes no item and leaves the toolbar alone, unlike the
            // per-site commands.
            Cloudsync.Click += (o, e) =>
            {
                var Dialog = ProgressDialog.Show(this, "", "Synchronizing...", false);
                progressbarTimer.Start();
                myProgressBar.Visibility = ViewStates.Visible;
                sitiListView.Enabled = false;
                ModelsManager.SitoModel.SyncCommand.Execute(null, () =>
                {
                    sitiListView.Enabled = true;
                    counter = 0;
                    myProgressBar.Visibility = ViewStates.Gone;
                    progressbarTimer.Stop();
                    MostraSiti();
                    Dialog.Dismiss();
                });

            };
            #endregion
            #region Archivia
            Cloudarchivia.Click += (o, e) =>
            {
                var Dialog = ProgressDialog.Show(this, "", "DownLoading...", false);
                progressbarTimer.Start();
                myProgressBar.Visibility = ViewStates.Visible;
                sitiListView.Enabled = false;
                ModelsManager.SitoModel.ArchiviaCommand.Execute(model.ItemCorrente, () =>
                {
                    sitiListView.Enabled = true;
                    counter = 0;
                    myProgressBar.Visibility = ViewStates.Gone;
                    progressbarTimer.Stop();
                    MostraSiti();
                    Dialog.Dismiss();
                });
                CloudButtonOut();
            };
            #endregion
            #region Annulla
            Cloudannulla.Click += (o, e) =>
            {
                var Dialog = ProgressDialog.Show(this, "", "DownLoading...", false);
                progressbarTimer.Start();
                myProgressBar.Visibility = ViewStates.Visible;
                sitiListView.Enabled = false;
                ModelsManager.SitoModel.AnnullaCommand.Execute(model.ItemCorrente, () =>
                {
                    sitiListView.Enabled = true;
                    counter = 0;
                    myProgressBar.Visibility = ViewStates.Gone;
                    progressbarTimer.Stop();
                    MostraSiti();
                    Dialog.Dismiss();
                });
                CloudButtonOut();
            };
            #endregion
            #region Cerca button
            // Toggles search mode. If the box is hidden, it shows the box with the full list and
            // hides the discovery and sync buttons. If the box is visible, it filters, hides the
            // box, and restores discovery (only when UProgName is set) and sync (through
            // CheckCloud).
            cercaButton.Click += (o, e) =>
            {
                var texttocerca = cercaTextBox.Text;
                Drawable d = Resources.GetDrawable(Resource.Drawable.icona_cerca_white_48);
                if (cercaTextBox.Visibility == ViewStates.Visible)
                {
                    if (string.IsNullOrEmpty(texttocerca))
                    {
                        MostraSiticerca(model.Items);
                    }
                    else
                    {
                        // Case-insensitive substring match over Nome, Proprietario, Citta,
                        // Indirizzo and Descrizione, skipping null fields; for example "rom"
                        // matches a site whose Citta is "Roma".
                        MostraSiticerca(model.Items.Where(x => (x.Nome != null && x.Nome.IndexOf(texttocerca, StringComparison.CurrentCultureIgnoreCase) >= 0) ||
                                                               (x.Proprietario != null && x.Proprietario.IndexOf(texttocerca, StringComparison.CurrentCultureIgnoreCase) >= 0) ||
                                                               (x.Citta != null && x.Citta.IndexOf(texttocerca, StringComparison.CurrentCultureIgnoreCase) >= 0) ||
                                                               (x.Indirizzo != null && x.Indirizzo.IndexOf(texttocerca, StringComparison.CurrentCultureIgnoreCase) >= 0) ||
                                                               (x.Descrizione != null && x.Descrizione.IndexOf(texttocerca, StringComparison.CurrentCultureIgnoreCase) >= 0)));
                        // The icon changes to IconaScrivi48 only when a filter was actually
                        // applied; an empty search leaves the search icon.
                        d = Resources.GetDrawable(Resource.Drawable.IconaScrivi48);
                    }
                    // The filtered list stays on screen after the box closes, until the next call
                    // to MostraSiti or CloudButtonOut.
                    cercaTextBox.Text = "";
                    cercaTextBox.Visibility = ViewStates.Gone;
                    DiscoveryUprogButton.Visibility = ViewStates.Visible;

                    if (ImpostazioniManager.Impostazioni.UProgName == null || ImpostazioniManager.Impostazioni.UProgName == string.Empty)
                    {
                        DiscoveryUprogButton.Visibility = ViewStates.Gone;
                    }

                    CheckCloud();
                    cercaButton.SetCompoundDrawablesWithIntrinsicBounds(d, null, null, null);
                }
                else
                {
                    MostraSiticerca(model.Items);
                    cercaButton.SetCompoundDrawablesWithIntrinsicBounds(d, null, null, null);
                    cercaTextBox.Visibility = ViewStates.Visible;
                    DiscoveryUprogButton.Visibility = ViewStates.Gone;
                    Cloudsync.Visibility = ViewStates.Gone;

                }
            };

            #endregion
            #region DiscoveryUprog
            // The icon reflects UProgDiscovery: wifi when off, IconaScrivi48 when on. The button
            // is hidden when UProgName is null or empty.
            Drawable img = Resources.GetDrawable(Resource.Drawable.icona_wifi_48);

            if (ImpostazioniManager.Impostazioni.UProgName == null || ImpostazioniManager.Impostazioni.UProgName == string.Empty)
            {
                DiscoveryUprogButton.Visibility = ViewStates.Gone;
            }
            else
            {
                if (ImpostazioniManager.Impostazioni.UProgDiscovery)
                {
                    img = Resources.GetDrawable(Resource.Drawable.IconaScrivi48);
                }
                DiscoveryUprogButton.Visibility = ViewStates.Visible;
            }
            DiscoveryUprogButton.SetCompoundDrawablesWithIntrinsicBounds(img, null, null, null);

            // Demo mode hides the button whatever the settings say.
            if (ProgramManager.IsDemo) DiscoveryUprogButton.Visibility = ViewStates.Gone;

            DiscoveryUprogButton.Click += (o, e) =>
            {

                // Flips the discovery setting in place. Turning it off also hides the Notifiche
                // button.
                ImpostazioniManager.Impostazioni.UProgDiscovery = !ImpostazioniManager.Impostazioni.UProgDiscovery;
                if (ImpostazioniManager.Impostazioni.UProgDiscovery)
                {
                    img = Resources.GetDrawable(Resource.Drawable.IconaScrivi48);
                }
                else
                {
                    img = Resources.GetDrawable(Resource.Drawable.icona_wifi_48);
                    FindViewById<ImageButton>(Resource.Id.Notifiche).Visibility = ViewStates.Gone;

                }
                DiscoveryUprogButton.SetCompoundDrawablesWithIntrinsicBounds(img, null, null, null);
            };

            #endregion
            #endregion Eventi Bottoni

        }

        /// <summary>
        /// Deletes a site through EliminaCommand; in the completion callback it calls save_Click,
        /// shows a toast naming the owner and refreshes the list.
        /// </summary>
        private void cancella(Sito sito)
        {
            // Captured before deletion so the toast can still name the owner; a null owner becomes
            // empty text.
            string testoMessaggio = sito.Proprietario ?? string.Empty;
            model.EliminaCommand.Execute(sito, () =>
            {
                save_Click(null, null);
                Toast.MakeText(this, GetString(Resource.String.SitoCorrenteCancellatoPrefix) + " " + testoMessaggio, ToastLength.Long).Show();
                MostraSiti();
            });


        }
        /// <summary>
        /// Re-reads SitoModel from ModelsManager so the list reflects the current shared model,
        /// then shows all its items.
        /// </summary>
        void MostraSiti()
        {
            // Inizializza modello dati dalla classe modello (loader)
            model = ModelsManager.SitoModel;
            MostraSiti(model.Items);
        }
        /// <summary>
        /// Builds a new adapter on every call; click positions index this adapter, so it always
        /// matches the list on screen.
        /// </summary>
        void MostraSiti(IEnumerable<Sito> siti)
        {
            sitoadapter = new SitoAdapter(this, siti);
            sitoadapter.NotifyDataSetChanged();
            sitiListView.Adapter = sitoadapter;
            sitiListView.FocusableInTouchMode = true;
            // Moving focus to the welcome title and hiding the keyboard keeps the search box from
            // holding input.
            titoloBenvenuto.RequestFocus();
            ProgramManager.NascondiTastiera();
            // With a null sequence, the title keeps its previous text.
            if (siti != null)
                titoloLabel.Text = GetString(Resource.String.ListaDeiSiti) + ": " + siti.Count();
        }
        /// <summary>
        /// Like MostraSiti, but it focuses the list and resets the title before adding the count,
        /// so a search never appends to an old count.
        /// </summary>
        void MostraSiticerca(IEnumerable<Sito> siti)
        {
            sitoadapter = new SitoAdapter(this, siti);
            sitiListView.Adapter = sitoadapter;
            sitiListView.FocusableInTouchMode = true;
            sitiListView.RequestFocus();
            ProgramManager.NascondiTastiera();
            titoloLabel.Text = GetString(Resource.String.ListaDeiSiti);
            if (siti != null)
                titoloLabel.Text = titoloLabel.Text + ": " + siti.Count();

        }
        #region ICloud
        /// <summary>
        /// The sync button is visible only when cloud is on and the user is logged in, after a
        /// login attempt with stored credentials if needed. With cloud on, the new button is
        /// visible only for Contadino users; with cloud off, its visibility is left unchanged.
        /// </summary>
        void CheckCloud()
        {
            var c = ImpostazioniManager.Impostazioni;
            Cloudsync.Visibility = ViewStates.Gone;
            if (c.Cloud)
            {
                var logged = CloudManager.IsLogged;
                if (!CloudManager.IsLogged)
                    logged = CloudManager.Login(c.CloudUsername, c.CloudPassword);
                if (logged)
                {
                    Cloudsync.Visibility = ViewStates.Visible;
                }
            }

            if (c.Cloud)
            {
                if (CloudManager.UtenteTipo == TipoUtente.Contadino)
                {
                    nuovoButton.Visibility = ViewStates.Visible;
                }
                else
                {
                    nuovoButton.Visibility = ViewStates.Gone;
                }
            }

        }
        #endregion
        /// <summary>
        /// Restores the normal toolbar, clears the row highlight and redraws the full model.Items,
        /// which also drops any active search filter.
        /// </summary>
        public void CloudButtonOut()
        {
            operazioniSito.Visibility = ViewStates.Gone;
            operazioniNormali.Visibility = ViewStates.Visible;
            tmp.SetBackgroundColor(Color.White);

            MostraSiti(model.Items);
        }
        static System.Timers.Timer RefreshSitiPage = new System.Timers.Timer(35000);
    }
}
