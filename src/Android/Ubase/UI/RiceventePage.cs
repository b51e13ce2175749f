/*
 * An Android activity that shows and edits one receiver, the Ricevente of the current item in the
 * shared SchedaViewModel, together with its list of remote controls. OnLoad finds the views,
 * decides whether to read the receiver automatically and then fills the screen through
 * MostraDettagli, which every later change calls again to rebuild the fields and the list adapter.
 * Reads and writes go through model commands: remote sites run them at once, other sites only
 * after a confirmation popup. DiscoveryModel.CommandBusy stays true while a command runs, which
 * blocks back navigation. A shared 5 s timer keeps the visibility of the read and write buttons up
 * to date, and field edits are copied back and saved offline when edit mode is left through the
 * edit button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using TELVIDEX.Ubase.Entita;
using TELVIDEX.Android.Ubase.UI;
using TELVIDEX.Ubase.UI.Controls.Managers;
using TELVIDEX.Andorid.Ubase.UI.ViewModel;
using TELVIDEX.Android.Ubase.UI.Controlli;
using TELVIDEX.Android.Ubase.UI.Managers;
using TELVIDEX.Android.Ubase.UI.Adapters;
using TELVIDEX.Ubase.Manager;
using TELVIDEX.Android.Ubase.UI.Entita;
using System.Timers;
using TELVIDEX.Ubase.Traduzioni;

namespace TELVIDEX.Android.Ubase.UI
{
    [Activity]
    public class RiceventePage : BaseForm
    {
        /// <summary>
        /// Taken from ModelsManager when the page is constructed; its ItemCorrente is the item
        /// shown on this page.
        /// </summary>
        private TELVIDEX.Ubase.UI.ViewModel.SchedaViewModel model = ModelsManager.SitoModel.ImpiantoModel.SchedaModel;
        private UProgViewModel modelUprog = ModelsManager.UProgModel;
        private Ricevente ricevente;
        private static Timer refreshIconaUprog = new Timer(5000);
        /// <summary>
        /// Holds the lambda attached to the shared timer so that OnDestroy can pass this same
        /// delegate instance to -=; a new lambda with the same body would not be removed.
        /// </summary>
        private ElapsedEventHandler refreshIcona;
        /// <summary>
        /// Select-all flag. It is flipped by all_checkbox, cleared after a delete and passed to
        /// every new TelecomandoAdapter.
        /// </summary>
        private Boolean checkall;
        private ListView telecomandiListView;
        private ControlTextBox txtCodice;
        private ControlTextBox txtCapacita;
        private ControlTextBox txtCodiceComunita;
        private ControlTextBox txtUscita1;
        private ControlTextBox txtUscita2;
        private ControlTextBox txtUscita3;
        private ControlTextBox txtUscita4;
        private ControlTextBox txtTasto1;
        private ControlTextBox txtTasto2;
        private ControlTextBox txtTasto3;
        private ControlTextBox txtTasto4;
        private ControlEditButton editButton;
        private TextView titoloLabel;
        private TextView tastiLabel;
        private TextView usciteLabel;
        private TextView telecomandiLabel;
        private TextView space;
        private Button leggiButton;
        private Button scriviButton;
        private Button nuovoButton;
        private Button eliminaButton;
        private ImageView ImgRicevente;
        private CheckBox all_checkbox;
        private TelecomandoAdapter telAdapter;
        private Button clonaButton;
        private Button cercaButton;
        private EditText cercaTextBox;
        private ControlTabContainer tabs;
        private ControlTabItem tabGenerale;
        private ControlTabItem tabCloni;
        private ControlTabItem tabTelecomandi;

        private ProgressBar myProgressBar;
        /// <summary>
        /// Ticks every 50 ms while a command runs to animate myProgressBar.
        /// </summary>
        private Timer progressbarTimer = new Timer(50);
        /// <summary>
        /// Progress value advanced by progressbarTimer and set back to 0 when a command finishes.
        /// </summary>
        private int counter;
        /// <summary>
        /// Site type cached by mostraIconaUprog and read by the automatic-read check in OnLoad.
        /// </summary>
        private TipoSito tipo;

        /// <summary>
        /// Override of the base form's member; reports that this page handles a receiver.
        /// </summary>
        public override TipoOggetto Tipo
        {
            get { return TipoOggetto.Ricevente; }
        }


        /// <summary>
        /// Layout resource id for this page, returned through the base form's override.
        /// </summary>
        public override int ContentView
        {
            get
            {
                return Resource.Layout.RiceventePage;
            }
        }

        /// <summary>
        /// While a read or write command runs, CommandBusy is true, so the back key is ignored
        /// instead of leaving the page in the middle of the command.
        /// </summary>
        public override void OnBackPressed()
        {
            if (ModelsManager.DiscoveryModel.CommandBusy == false)
                NavigationManager.Back();
        }

        protected override void OnDestroy()
        {
            refreshIconaUprog.Elapsed -= refreshIcona;
            base.OnDestroy();
        }

        public override void OnLoad()
        {
            // ricevente is the same object as model.ItemCorrente.Ricevente, so every edit below
            // changes the model's receiver directly.
            ricevente = model.ItemCorrente.Ricevente;
            leggiButton = FindViewById<Button>(TELVIDEX.Android.Ubase.UI.Resource.Id.LeggiRiceventeButton);
            scriviButton = FindViewById<Button>(TELVIDEX.Android.Ubase.UI.Resource.Id.ScriviRiceventeButton);
            nuovoButton = FindViewById<Button>(Resource.Id.NuovoRiceventeButton);
            editButton = new ControlEditButton(this, Resource.Id.ModificaRiceventeButton);
            eliminaButton = FindViewById<Button>(Resource.Id.EliminaRiceventeButton);
            // Delete, the select-all box and the spacer start hidden; AbilitaModifica shows them
            // only in edit mode while the remote-controls tab is visible.
            eliminaButton.Visibility = ViewStates.Gone;
            all_checkbox = FindViewById<CheckBox>(TELVIDEX.Android.Ubase.UI.Resource.Id.check);
            all_checkbox.Text = GetString(TELVIDEX.Android.Ubase.UI.Resource.String.d_seleziona_tutti);
            all_checkbox.Visibility = ViewStates.Gone;

            telecomandiListView = FindViewById<ListView>(TELVIDEX.Android.Ubase.UI.Resource.Id.RiceventeTelecomandiListView);


            titoloLabel = FindViewById<TextView>(TELVIDEX.Android.Ubase.UI.Resource.Id.RiceventeTitoloLabel);
            space = FindViewById<TextView>(TELVIDEX.Android.Ubase.UI.Resource.Id.RSpace);
            space.Visibility = ViewStates.Gone;
            telecomandiLabel = FindViewById<TextView>(TELVIDEX.Android.Ubase.UI.Resource.Id.RiceventeTelecomandiLabel);
            ImgRicevente = FindViewById<ImageView>(Resource.Id.RiceventeImageView);
            // Capacity is display only; MostraDettagli fills it with the receiver's capacity for
            // remote controls.
            txtCapacita = new ControlTextBox(this, Resource.Id.RiceventeTelecomandiText, GetString(Resource.String.d_capacita));
            txtCapacita.IsReadOnly = true;
            // The receiver code is limited to 8 digits and the community code to 2, the same
            // lengths as the "FFFFFFFF" and "FF" values that ColorTxt writes.
            txtCodice = new ControlTextBox(this, Resource.Id.RiceventeCodiceText, GetString(Resource.String.d_codice));
            txtCodice.MaxLenght = 8;
            txtCodice.SoloNumeri = true;
            txtCodiceComunita = new ControlTextBox(this, Resource.Id.RiceventeCodiceComunitaText, GetString(Resource.String.d_comunita))
            {
                MaxLenght = 2,
                SoloNumeri = true
            };

            // The timer is static, so it is shared by every instance of this page; each page
            // removes its own handler in OnDestroy. Elapsed fires off the UI thread, which is why
            // the refresh is marshalled with RunOnUiThread. The direct call right after Start sets
            // the buttons and tipo at once instead of waiting the first 5 s.
            refreshIconaUprog.Start();
            // This call also sets tipo, which the automatic-read check further down reads, so it
            // has to stay before that check.
            mostraIconaUprog();
            refreshIconaUprog.Elapsed += refreshIcona = (oo, ee) =>
            {
                RunOnUiThread(() =>
                {
                    mostraIconaUprog();
                });
            };

            // Output fields are combos over TipoUscita that also receive ricevente.
            // ValorePosizione carries the enum's integer value and is cast back to the enum when
            // saving, so combo positions and enum values correspond.
            txtUscita1 = new ControlTextBox(this, Resource.Id.RiceventeUscita1Text, GetString(Resource.String.d_usc1), typeof(TipoUscita), ControlTextBox.TipoTextBox.Combo, ricevente);
            txtUscita2 = new ControlTextBox(this, Resource.Id.RiceventeUscita2Text, GetString(Resource.String.d_usc2), typeof(TipoUscita), ControlTextBox.TipoTextBox.Combo, ricevente);
            txtUscita3 = new ControlTextBox(this, Resource.Id.RiceventeUscita3Text, GetString(Resource.String.d_usc3), typeof(TipoUscita), ControlTextBox.TipoTextBox.Combo, ricevente);
            txtUscita4 = new ControlTextBox(this, Resource.Id.RiceventeUscita4Text, GetString(Resource.String.d_usc4), typeof(TipoUscita), ControlTextBox.TipoTextBox.Combo, ricevente);
            txtUscita1.ValorePosizione = (int)ricevente.Uscita1;
            txtUscita2.ValorePosizione = (int)ricevente.Uscita2;
            txtUscita3.ValorePosizione = (int)ricevente.Uscita3;
            txtUscita4.ValorePosizione = (int)ricevente.Uscita4;

            // Key fields are combos over TipoTasto and are filled the same way from the receiver's
            // Tasto values.
            txtTasto1 = new ControlTextBox(this, Resource.Id.RiceventeTasto1Text, GetString(Resource.String.d_usc1), typeof(TipoTasto));
            txtTasto2 = new ControlTextBox(this, Resource.Id.RiceventeTasto2Text, GetString(Resource.String.d_usc2), typeof(TipoTasto));
            txtTasto3 = new ControlTextBox(this, Resource.Id.RiceventeTasto3Text, GetString(Resource.String.d_usc3), typeof(TipoTasto));
            txtTasto4 = new ControlTextBox(this, Resource.Id.RiceventeTasto4Text, GetString(Resource.String.d_usc4), typeof(TipoTasto));
            txtTasto1.ValorePosizione = (int)ricevente.Tasto1;
            txtTasto2.ValorePosizione = (int)ricevente.Tasto2;
            txtTasto3.ValorePosizione = (int)ricevente.Tasto3;
            txtTasto4.ValorePosizione = (int)ricevente.Tasto4;

            // Disables editing and the action buttons when the cloud permission check fails,
            // before any click handler is attached.
            SetAbilitazioneCloud();

            myProgressBar = FindViewById<ProgressBar>(TELVIDEX.Android.Ubase.UI.Resource.Id.pbar2);
            myProgressBar.Visibility = ViewStates.Gone;

            counter = 0;

            // Runs on the timer's thread: counter climbs to myProgressBar.Max and then wraps to 0,
            // and only the assignment to the bar is posted to the UI thread. With a Max of 100,
            // one sweep takes about 5 s.
            progressbarTimer.Elapsed += (oo, ee) =>
            {
                counter = counter + 1;
                if (counter > myProgressBar.Max)
                    counter = 0;
                RunOnUiThread(() =>
                {
                    if (myProgressBar != null)
                        myProgressBar.Progress = counter;
                });
            };

            // Tabs must exist before the Conferma check and the edit handlers below, which use
            // tabTelecomandi.
            GeneraTabs();


            // ImmagineControl picks the image resource id from the receiver.
            ImgRicevente.SetImageResource(new ImmagineControl(this, ricevente).idImmagine);

            //carico automaticamente i dati se non ci sono già in cache
            bool deveCaricare = (!model.ItemCorrente.IsLetta) && model.ItemCorrente.IsAccesa && model.ItemCorrente.Impianto.IsLogged;
            // Parametro "LEGGI" asks for a read, but the conditions below still apply; "SCRIVI"
            // starts a write at once and rules out the read.
            if (NavigationManager.Parametro == "LEGGI")
                deveCaricare = true;
            if (NavigationManager.Parametro == "SCRIVI")
            {
                deveCaricare = false;
                ScriviRicevente();
            }
            // The read runs only if the model is not already working, the site is not LOCALE, the
            // page was not reached by going back, and CacheManager reports the item as due for
            // reading. For example, LEGGI on a remote site with the model idle still reads nothing
            // when the user arrives through back navigation.
            if ((deveCaricare) &&
                    (!model.IsWorking) &&
                    (tipo != TipoSito.LOCALE) &&
                    !NavigationManager.IsBack &&
                    CacheManager.IsDaLeggere(model.ItemCorrente))
            {
                LeggiRicevente();
            }
            // Fills the screen from the receiver now; a remote read calls this again in its
            // completion callback.
            MostraDettagli();


            leggiButton.Click += (o, e) =>
            {
                LeggiRicevente();
            };
            scriviButton.Click += (o, e) =>
            {
                ScriviRicevente();
            };
            editButton.Click += (o, e) =>
            {
                AbilitaModifica();
            };
            // Azione "Conferma" is used only once, because it is reset to an empty string. It
            // reopens the page on the remote-controls tab with edit mode off.
            if (NavigationManager.Azione == "Conferma")
            {
                NavigationManager.Azione = "";
                tabs.Select(tabTelecomandi);
                editButton.Edit(false);
            }
            nuovoButton.Click += (o, e) =>
            {
                // The popup gets model.UProgConnesso and the mode "NUOVO"; the sender of its OK
                // event is the chosen RadioButton, and that button's Tag picks the target.
                AddtelecomandoPopUp popup = new AddtelecomandoPopUp(this, model.UProgConnesso, "NUOVO");

                popup.EventoOk += (oo, ee) =>
                {
                    RadioButton rbn = oo as RadioButton;
                    Type page = typeof(UProgPage);
                    Type stackCancelPage = typeof(RiceventePage);
                    UProgPage.Operazione operazione = null;
                    // With no radio button or no tag, nothing happens.
                    if ((rbn == null) || (rbn.Tag == null))
                        return;
                    // The default is UProgPage with no operation. ETICHETTA switches to
                    // NuovoTelecomandoPage, UPROG1 to UPROG4 add by radio on that key number, and
                    // CLONEFILO and CLONERADIO set the clone operations. An unmatched tag still
                    // navigates to UProgPage with a null operation.
                    switch (rbn.Tag.ToString())
                    {
                        case "ETICHETTA":
                            page = typeof(NuovoTelecomandoPage);
                            break;
                        case "UPROG1":
                            operazione = new UProgPage.Operazione(this, UProgPage.TipoOperazione.AggiuntaRadio);
                            operazione.Tasto = 1;
                            break;
                        case "UPROG2":
                            operazione = new UProgPage.Operazione(this, UProgPage.TipoOperazione.AggiuntaRadio);
                            operazione.Tasto = 2;
                            break;
                        case "UPROG3":
                            operazione = new UProgPage.Operazione(this, UProgPage.TipoOperazione.AggiuntaRadio);
                            operazione.Tasto = 3;
                            break;
                        case "UPROG4":
                            operazione = new UProgPage.Operazione(this, UProgPage.TipoOperazione.AggiuntaRadio);
                            operazione.Tasto = 4;
                            break;
                        case "CLONEFILO":
                            operazione = new UProgPage.Operazione(this, UProgPage.TipoOperazione.ClonaAggiunta);
                            break;
                        case "CLONERADIO":
                            operazione = new UProgPage.Operazione(this, UProgPage.TipoOperazione.ClonaRadio);
                            break;
                    }
                    NavigationManager.Naviga(page, operazione, stackCancelPage);
                };

            };

            eliminaButton.Click += (o, e) =>
            {
                // For each selected label, only the first remote control with that label is
                // removed. The removal stays in memory until the edit button leaves edit mode and
                // AbilitaModifica saves the item offline.
                foreach (string etichetta in telAdapter.Selezionati)
                {
                    Telecomando telecomandoToRemove = ricevente.Telecomandi.FirstOrDefault(x => x.Etichetta == etichetta);
                    if (telecomandoToRemove != null)
                        ricevente.Telecomandi.Remove(telecomandoToRemove);
                }
                // Clears select-all so that the rebuilt adapter starts with no rows selected.
                all_checkbox.Checked = checkall = false;
                MostraDettagli();
            };
            checkall = false;
            all_checkbox.Click += (o, e) =>
            {
                // The box's own checked state is overridden by checkall, which MostraDettagli
                // passes to the new adapter as its select-all flag.
                this.checkall = !this.checkall;
                this.all_checkbox.Checked = this.checkall;
                MostraDettagli();
            };
            telecomandiListView.ItemClick += (o, e) =>
            {
                // e.Position indexes ricevente.Telecomandi directly. This matches the rows because
                // MostraDettagli replaces that list with its sorted copy and gives the same list
                // to the adapter. The chosen control is handed to the edit page through
                // ProgramManager.EditViewModel.
                ProgramManager.EditViewModel.Telecomando = ricevente.Telecomandi[e.Position];
                NavigationManager.Naviga(typeof(EditTelecomandoPage));
            };
        }

        private void SetAbilitazioneCloud()
        {
            // A single permission result sets Enabled on the edit button and on the read, write,
            // new and delete buttons; mostraIconaUprog changes only their visibility.
            bool cloudModificabile = CloudAbilitazioneSitoConverter.Convert(model.ItemCorrente, null);
            editButton.Enabled(cloudModificabile);
            leggiButton.Enabled =
                scriviButton.Enabled =
                nuovoButton.Enabled =
                eliminaButton.Enabled = cloudModificabile;
        }

        private void mostraIconaUprog()
        {
            // Read and write are shown when the receiver is on or the model allows UProg read and
            // write, and hidden otherwise.
            leggiButton.Visibility =
                scriviButton.Visibility = ((ricevente.IsAccesa == true) || (model.UProgReadWrite == true)) ? ViewStates.Visible : ViewStates.Gone;
            tipo = model.ItemCorrente.Impianto.TipoSito;
            // On remote sites, write is hidden again when the current item is off or CloudManager
            // says it cannot be modified; read keeps the visibility set above.
            if (model.ItemCorrente.Impianto.TipoSito == TipoSito.REMOTO)
            {
                if ((model.ItemCorrente.IsAccesa == false) || (tipo == TipoSito.LOCALE) || (CloudManager.IsModificabile(model.ItemCorrente) == false))
                    scriviButton.Visibility = ViewStates.Gone;
            }
        }

        private void LeggiRicevente()
        {
            TraduzioniManager.Traduci(model.ItemCorrente);

            // Remote sites read at once through LeggiCommand; other sites ask for confirmation
            // first and use UProgLeggiCommand.
            if (model.ItemCorrente.Impianto.TipoSito == TipoSito.REMOTO)
            {
                // Until the completion callback runs, the bar animates, both buttons are disabled
                // and CommandBusy blocks back navigation.
                progressbarTimer.Start();
                myProgressBar.Visibility = ViewStates.Visible;
                leggiButton.Enabled =
                    scriviButton.Enabled = false;
                ModelsManager.DiscoveryModel.CommandBusy = true;
                model.LeggiCommand.Execute(null, new Action(() =>
                {
                    counter = 0;
                    myProgressBar.Visibility = ViewStates.Gone;
                    progressbarTimer.Stop();
                    // Enabled again only as far as the cloud permission allows, as on load.
                    leggiButton.Enabled =
                        scriviButton.Enabled = CloudAbilitazioneSitoConverter.Convert(model.ItemCorrente, null);
                    // Redraws the screen with the data just read.
                    MostraDettagli();

                    ModelsManager.DiscoveryModel.CommandBusy = false;
                }));

            }
            else
            {
                ConfermaPopup popup = new ConfermaPopup(this, null, ConfermaPopup.PopupTipo.UProgLeggiScrivi);
                popup.EventoOk += (oo, ee) =>
                {
                    progressbarTimer.Start();
                    myProgressBar.Visibility = ViewStates.Visible;
                    leggiButton.Enabled =
                        scriviButton.Enabled = false;
                    ModelsManager.DiscoveryModel.CommandBusy = true;
                    model.UProgLeggiCommand.Execute(null, new Action(() =>
                    {
                        counter = 0;
                        myProgressBar.Visibility = ViewStates.Gone;
                        leggiButton.Enabled =
                            scriviButton.Enabled = true;
                        progressbarTimer.Stop();
                        ModelsManager.DiscoveryModel.CommandBusy = false;

                        // After a confirmed UProg read, the page is opened again through
                        // NavigationManager instead of being refreshed in place.
                        NavigationManager.Naviga(typeof(RiceventePage));

                    }));
                };
                // Cancel runs nothing, so no command starts and the buttons stay as they were.
                popup.EventoCancel += (oo, ee) => { };
            }
        }

        private void ScriviRicevente()
        {
            // Writes follow the same pattern as reads: remote sites send at once through
            // SalvaRiceventeCommand, and other sites confirm first and use UProgScriviCommand.
            if (model.ItemCorrente.Impianto.TipoSito == TipoSito.REMOTO)
            {
                progressbarTimer.Start();
                myProgressBar.Visibility = ViewStates.Visible;
                leggiButton.Enabled =
                    scriviButton.Enabled = false;
                ModelsManager.DiscoveryModel.CommandBusy = true;
                model.SalvaRiceventeCommand.Execute(null, new Action(() =>
                {
                    counter = 0;
                    myProgressBar.Visibility = ViewStates.Gone;
                    progressbarTimer.Stop();
                    leggiButton.Enabled =
                        scriviButton.Enabled = true;

                    ModelsManager.DiscoveryModel.CommandBusy = false;
                    // When the command has completed, the item is also saved offline; the UProg
                    // path below does the same.
                    ModelsManager.SitoModel.SalvaOffline(this, model.ItemCorrente);
                }));
            }
            else
            {
                ConfermaPopup popup = new ConfermaPopup(this, null, ConfermaPopup.PopupTipo.UProgLeggiScrivi);
                popup.EventoOk += (oo, ee) =>
                {
                    progressbarTimer.Start();
                    myProgressBar.Visibility = ViewStates.Visible;
                    leggiButton.Enabled =
                        scriviButton.Enabled = false;
                    ModelsManager.DiscoveryModel.CommandBusy = true;
                    model.UProgScriviCommand.Execute(null, new Action(() =>
                    {
                        counter = 0;
                        myProgressBar.Visibility = ViewStates.Gone;
                        progressbarTimer.Stop();
                        leggiButton.Enabled =
                            scriviButton.Enabled = true;
                        ModelsManager.DiscoveryModel.CommandBusy = false;
                        ModelsManager.SitoModel.SalvaOffline(this, model.ItemCorrente);

                    }));
                };
                popup.EventoCancel += (oo, ee) => { };
            }
        }

        /// <summary>
        /// Handler for the edit button; this is the only path that passes salva as true, so leaving
        /// edit mode here saves the fields.
        /// </summary>
        private void AbilitaModifica()
        {
            AbilitaModifica(true);
        }
        /// <summary>
        /// Tab clicks pass false, which only updates what is editable and visible and writes
        /// nothing back.
        /// </summary>
        private void AbilitaModifica(bool salva)
        {
            var mod = editButton.IsEdit;
            txtCodice.Edit(mod);
            txtCodiceComunita.Edit(mod);

            // Delete appears only in edit mode while the remote-controls tab is visible; the
            // select-all box and the spacer copy its visibility.
            if (mod == true)
            {
                eliminaButton.Visibility = ViewStates.Visible;
                if (tabTelecomandi.Visible == false)
                    eliminaButton.Visibility = ViewStates.Gone;
            }
            else
            {
                eliminaButton.Visibility = ViewStates.Gone;
            }

            all_checkbox.Visibility = eliminaButton.Visibility;
            space.Visibility = eliminaButton.Visibility;
            txtTasto1.Edit(mod);
            txtTasto2.Edit(mod);
            txtTasto3.Edit(mod);
            txtTasto4.Edit(mod);
            // Outputs stay read-only for the TEATRALE, DOMOTICA and IMPIANTIDISICUREZZA mappings,
            // although their values are still copied back below.
            var tipoMappatura = model.ItemCorrente.TipoMappatura;
            if ((tipoMappatura != TipoMappatura.TEATRALE) &&
                (tipoMappatura != TipoMappatura.DOMOTICA) &&
                (tipoMappatura != TipoMappatura.IMPIANTIDISICUREZZA))
            {
                txtUscita1.Edit(mod);
                txtUscita2.Edit(mod);
                txtUscita3.Edit(mod);
                txtUscita4.Edit(mod);
            }
            if ((mod == false) & (salva))
            {
                ricevente.CodiceComunita = txtCodiceComunita.Valore;
                ricevente.CodiceRicevitore = txtCodice.Valore;
                // A negative ValorePosizione leaves the receiver's value unchanged; for example,
                // -1 in the first key box keeps the previous Tasto1.
                if (txtTasto1.ValorePosizione >= 0)
                    ricevente.Tasto1 = (TipoTasto)txtTasto1.ValorePosizione;
                if (txtTasto2.ValorePosizione >= 0)
                    ricevente.Tasto2 = (TipoTasto)txtTasto2.ValorePosizione;
                if (txtTasto3.ValorePosizione >= 0)
                    ricevente.Tasto3 = (TipoTasto)txtTasto3.ValorePosizione;
                if (txtTasto4.ValorePosizione >= 0)
                    ricevente.Tasto4 = (TipoTasto)txtTasto4.ValorePosizione;
                if (txtUscita1.ValorePosizione >= 0)
                    ricevente.Uscita1 = (TipoUscita)txtUscita1.ValorePosizione;
                if (txtUscita2.ValorePosizione >= 0)
                    ricevente.Uscita2 = (TipoUscita)txtUscita2.ValorePosizione;
                if (txtUscita3.ValorePosizione >= 0)
                    ricevente.Uscita3 = (TipoUscita)txtUscita3.ValorePosizione;
                if (txtUscita4.ValorePosizione >= 0)
                    ricevente.Uscita4 = (TipoUscita)txtUscita4.ValorePosizione;
                // Saves only offline; no command is sent to the device here.
                ModelsManager.SitoModel.SalvaOffline(this, model.ItemCorrente);

            }
            MostraDettagli();
        }

        private void GeneraTabs()
        {
            // Three tabs in the order Generale, Cloni, Telecomandi; the new button is shown only
            // while tabTelecomandi is the clicked tab.
            tabGenerale = new ControlTabItem(this, Resource.Id.RiceventeTabGenerale, GetString(Resource.String.d_generale));
            tabCloni = new ControlTabItem(this, Resource.Id.RiceventeTabCloni, GetString(Resource.String.d_cloni));
            tabTelecomandi = new ControlTabItem(this, Resource.Id.RiceventeTabTelecomandi, GetString(Resource.String.d_telecomandi));

            tabs = new ControlTabContainer(this, Resource.Id.RiceventeTabContainer);
            tabs.Add(new ControlTabItem[] { tabGenerale, tabCloni, tabTelecomandi });
            nuovoButton.Visibility = ViewStates.Gone;
            tabs.Click += (o, e) =>
            {
                ControlTabItem tab = o as ControlTabItem;
                bool visibile = (tab == tabTelecomandi);
                nuovoButton.Visibility = visibile ? ViewStates.Visible : ViewStates.Gone;
                // Re-evaluates the delete and select-all visibility for the new tab without saving
                // any edits.
                AbilitaModifica(false);
            };


            // The null check guards the Equals call; on a match the page opens on the
            // remote-controls tab.
            if (NavigationManager.Parametro != null && NavigationManager.Parametro.Equals(TipoParametroBack.BackStackSeleziona))
            {
                tabs.Select(tabTelecomandi);
            }
        }

        private void MostraDettagli()
        {
            // All of the work is posted with RunOnUiThread, so callers that are not on the UI
            // thread can use this method.
            RunOnUiThread(() =>
            {
                titoloLabel.Text = ricevente.ToString();
                txtCapacita.Valore = ricevente.TelecomandiNumero + " " + GetString(Resource.String.d_telecomandi);
                txtCodice.Valore = ricevente.CodiceRicevitore;
                txtCodiceComunita.Valore = ricevente.CodiceComunita;
                txtUscita1.ValorePosizione = (int)ricevente.Uscita1;
                txtUscita2.ValorePosizione = (int)ricevente.Uscita2;
                txtUscita3.ValorePosizione = (int)ricevente.Uscita3;
                txtUscita4.ValorePosizione = (int)ricevente.Uscita4;
                txtTasto1.ValorePosizione = (int)ricevente.Tasto1;
                txtTasto2.ValorePosizione = (int)ricevente.Tasto2;
                txtTasto3.ValorePosizione = (int)ricevente.Tasto3;
                txtTasto4.ValorePosizione = (int)ricevente.Tasto4;


                // num stays 0 when the list is null. Otherwise the list is replaced by a new list
                // sorted by Etichetta, and later index lookups see this order.
                int num = 0;
                if (ricevente.Telecomandi != null)
                {
                    num = ricevente.Telecomandi.Count;
                    var lista = from x in ricevente.Telecomandi orderby x.Etichetta select x;
                    ricevente.Telecomandi = lista.ToList();
                }
                // ColorTxt chooses the colour of the count and, when the list is empty, also
                // resets the receiver's codes.
                telecomandiLabel.SetTextColor(ColorTxt());
                // Shows the count over the capacity, for example 12/20.
                telecomandiLabel.Text = GetString(Resource.String.d_telecomandi) + ": " + num + "/" + ricevente.TelecomandiNumero;
                // A new adapter is built on every refresh with the current checkall, and its
                // MostraCheck follows the edit mode.
                telAdapter = new TelecomandoAdapter(this, ricevente.Telecomandi, checkall);
                telAdapter.MostraCheck = editButton.IsEdit;

                // Delete is enabled only while at least one row is selected; the
                // SelezionatiChanged handler keeps it in step.
                eliminaButton.Enabled = telAdapter.Selezionati.Count() <= 0 ? false : true;
                all_checkbox.Enabled = telecomandiListView.Count <= 0 ? false : true;
                telAdapter.SelezionatiChanged += (o, e) =>
                {
                    eliminaButton.Enabled = telAdapter.Selezionati.Count() <= 0 ? false : true;
                };

                telAdapter.NotifyDataSetChanged();
                telecomandiListView.Adapter = telAdapter;
                ProgramManager.NascondiTastiera();
            });
        }

        private Color ColorTxt()
        {
            int num;
            Color colore = Color.Green;
            // soglia is the capacity minus 5. With a capacity of 20, fewer than 15 controls gives
            // green, 15 to 19 gives blue, exactly 20 gives red, and more than 20 gives blue. With
            // a capacity of 5 or less, soglia is not positive and the colour stays green.
            int soglia = model.ItemCorrente.Ricevente.TelecomandiNumero - 5;

            if (model.ItemCorrente.Ricevente.Telecomandi == null)
                num = 0;
            else
                num = model.ItemCorrente.Ricevente.Telecomandi.Count;

            if (soglia > 0)
            {
                if (num < soglia)
                {
                    colore = Color.Green;
                }
                //il massimo dei telecomandi inseriti
                else if (num == model.ItemCorrente.Ricevente.TelecomandiNumero)
                {
                    colore = Color.Red;
                }
                else
                    colore = Color.Blue;
            }
            // With no controls, the receiver's codes are reset to "FFFFFFFF" and "FF" as a side
            // effect of choosing the colour.
            if (num == 0)
            {
                model.ItemCorrente.Ricevente.CodiceRicevitore = "FFFFFFFF";
                model.ItemCorrente.Ricevente.CodiceComunita = "FF";
            }

            return colore;
        }

        private void MostraTelecomandoCerca(IEnumerable<Telecomando> telecomandi)
        {
            // Shows the given subset through its own adapter without replacing
            // ricevente.Telecomandi, then moves focus to the list and hides the keyboard.
            TelecomandoAdapter telAdapterCerca = new TelecomandoAdapter(this, telecomandi, checkall);

            telAdapterCerca.NotifyDataSetChanged();

            telecomandiListView.Adapter = telAdapterCerca;
            telecomandiListView.FocusableInTouchMode = true;
            telecomandiListView.RequestFocus();

            ProgramManager.NascondiTastiera();

            eliminaButton.Enabled = telAdapterCerca.Selezionati.Count() <= 0 ? false : true;
            all_checkbox.Enabled = telecomandiListView.Count <= 0 ? false : true;

            telAdapterCerca.SelezionatiChanged += (o, e) =>
            {
                eliminaButton.Enabled = telAdapterCerca.Selezionati.Count() <= 0 ? false : true;
            };

            // The subset's count is written into the title label, while the colour still comes
            // from the full list through ColorTxt.
            if (telecomandi != null)
            {
                telecomandiLabel.SetTextColor(ColorTxt());
                titoloLabel.Text = GetString(Resource.String.d_telecomandi) + ": " + telecomandi.Count() + "/" + ricevente.TelecomandiNumero;
            }

        }

        /// <summary>
        /// An empty override: this page saves in AbilitaModifica and after write commands.
        /// </summary>
        public override void save_Click(object sender, EventArgs e)
        {
        }

        private void ev()
        {
            // The saved toast appears only when SalvaOffline returns true.
            if (ModelsManager.SitoModel.SalvaOffline(this, model.ItemCorrente))
                Toast.MakeText(this, GetString(TELVIDEX.Android.Ubase.UI.Resource.String.d_salvato), ToastLength.Long).Show();
        }
    }
}
