/*
 * Android activity for the current site: editable detail fields, a list of its Impianti and a list
 * of maintenance cards, arranged under three tabs. OnLoad binds the views, wires every handler and
 * starts a static 35-second timer whose handler redraws the page through MostraDettagli on the UI
 * thread. OnDestroy detaches that handler, and OnBackPressed and editing stop the timer. Data
 * comes from ModelsManager.SitoModel and its ImpiantoModel. After extract, new item and discovery,
 * the modelImpianto field is re-read before the page is redrawn.
 */
using System;
using System.Linq;
using System.Timers;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using TELVIDEX.Andorid.Ubase.UI.ViewModel;
using TELVIDEX.Android.Ubase.UI.Adapters;
using TELVIDEX.Android.Ubase.UI.Controlli;
using TELVIDEX.Android.Ubase.UI.Entita;
using TELVIDEX.Android.Ubase.UI.Managers;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.Manager;
using TELVIDEX.Ubase.UI.Controls.Managers;
using TELVIDEX.Ubase.UI.ViewModel;

namespace TELVIDEX.Android.Ubase.UI
{
    [Activity]
    public class SitoCorrentePage : BaseForm
    {
        private ListView ImpiantiListView;
        private ListView ManutenzioneListView;

        private Button discoveryButton;
        private Button nuovoButton;
        private Button cercaButton;
        private Button EstraiButton;
        private Button ArchiviaButton;

        private TextView titoloLabel;
        private TextView cercaLabel;
        private ControlTextBox txtProprietario;
        private ControlTextBox txtIndirizzo;
        private ControlTextBox txtCitta;
        private ControlTextBox txtDescrizione;
        private ControlTextBox txtID;
        private EditText cercaTextBox;

        private ProgressBar myProgressBar;
        private LinearLayout NormalLayer;
        //Timer di aggiornamento pagina
        private static Timer RefreshSitoPage = new Timer(35000);   //intervallo aggiornamento

        /// <summary>
        /// Read once when the page is constructed; every handler works on this same site model
        /// instance.
        /// </summary>
        private SitoViewModel model = ModelsManager.SitoModel;
        /// <summary>
        /// Cached reference that the handlers reassign after Estrai, Archivia, NuovoEElink and
        /// discovery, so MostraDettagli draws from whatever ImpiantoModel the site model holds at
        /// that moment.
        /// </summary>
        private ImpiantoViewModel modelImpianto = ModelsManager.SitoModel.ImpiantoModel;
        /// <summary>
        /// Handler attached to the static RefreshSitoPage timer. It is kept in a field so OnDestroy
        /// can detach exactly this delegate, because the static timer outlives any single activity
        /// instance.
        /// </summary>
        private ElapsedEventHandler refreshSito;
        /// <summary>
        /// Ticks every 50 ms while discovery runs, to animate myProgressBar.
        /// </summary>
        private Timer progressbarTimer = new Timer(50);
        private ControlEditButton editButton;
        /// <summary>
        /// Guards both list click handlers so that a second tap after navigation has begun is
        /// ignored.
        /// </summary>
        private bool navigating;

        public override TipoOggetto Tipo => TipoOggetto.Sito;

        public override int ContentView
        {
            get { return Resource.Layout.SitoCorrentePage; }
        }

        /// <summary>
        /// The shared refresh timer is stopped even when back is swallowed. Back only navigates
        /// while ImpiantiListView is enabled, and EnableDisableCtrl turns it off for the whole
        /// discovery run.
        /// </summary>
        public override void OnBackPressed()
        {
            RefreshSitoPage.Stop(); //Stops the Timer
            if (this.ImpiantiListView.Enabled)
                NavigationManager.Back();
        }

        protected override void OnDestroy()
        {
            // Without this the static timer would keep invoking the handler, and so RunOnUiThread,
            // on a destroyed activity.
            RefreshSitoPage.Elapsed -= refreshSito;
            base.OnDestroy();
        }

        public override void OnLoad()
        {
            this.ImpiantiListView = FindViewById<ListView>(Resource.Id.ImpiantiListView);
            this.ManutenzioneListView = FindViewById<ListView>(Resource.Id.ManutenzioneListView);
            NormalLayer = FindViewById<LinearLayout>(Resource.Id.NormalLayer);
            this.discoveryButton = FindViewById<Button>(Resource.Id.discoveryButton);
            this.nuovoButton = FindViewById<Button>(Resource.Id.nuovoButton);
            this.EstraiButton = FindViewById<Button>(Resource.Id.EstraiButton);

            this.ArchiviaButton = FindViewById<Button>(Resource.Id.ArchiviaButton);
            // These forced-visible states are provisional: ViewButton, called from GeneraTabs,
            // resets Estrai and Archivia visibility from the current site.
            EstraiButton.Visibility = ViewStates.Visible;
            ArchiviaButton.Visibility = ViewStates.Visible;
            NormalLayer.Visibility = ViewStates.Visible;

            this.editButton = new ControlEditButton(this, Resource.Id.editButton);


            this.titoloLabel = FindViewById<TextView>(Resource.Id.titoloLabel);
            this.cercaLabel = FindViewById<TextView>(Resource.Id.cercaLabel);

            this.txtProprietario = new ControlTextBox(this, Resource.Id.txtProprietario, this.GetString(Resource.String.TabellaSito_Proprietario));
            this.txtIndirizzo = new ControlTextBox(this, Resource.Id.txtIndirizzo, this.GetString(Resource.String.TabellaSito_Indirizzo));
            this.txtCitta = new ControlTextBox(this, Resource.Id.txtCitta, this.GetString(Resource.String.TabellaSito_Citta));
            this.txtDescrizione = new ControlTextBox(this, Resource.Id.txtDescrizione, this.GetString(Resource.String.TabellaSito_Descrizione));
            this.txtID = new ControlTextBox(this, Resource.Id.txtID, this.GetString(Resource.String.TabellaSito_ID));
            // The ID is shown but never edited; AbilitaModifica leaves it out of the Edit calls.
            this.txtID.IsReadOnly = true;
            this.myProgressBar = FindViewById<ProgressBar>(Resource.Id.progressBar1);
            this.myProgressBar.Visibility = ViewStates.Gone;

            this.cercaTextBox = FindViewById<EditText>(Resource.Id.cercaTextBox);
            this.cercaButton = FindViewById<Button>(Resource.Id.cercaButton);
            // The search box starts hidden; cercaButton toggles it.
            this.cercaTextBox.Visibility = ViewStates.Gone;
            RefreshSitoPage.Start();   // start the timer 
            // Elapsed fires on a thread-pool thread, so the refresh must be marshalled onto the UI
            // thread before touching views. The handler is kept so that OnDestroy takes it off the
            // shared timer.
            refreshSito = (o, e) =>
                RunOnUiThread(() => MostraDettagli()); // do refresh device-list
            RefreshSitoPage.Elapsed += refreshSito;

            // Shared by the progress timer and the discovery completion callback, which resets it
            // to 0 when discovery ends.
            int counter = 0;
            progressbarTimer.Elapsed += (oo, ee) =>
            {
                counter++;
                // Wraps the animation. For example, with Max = 100 the bar goes 1..100, then back
                // to 0, a full sweep roughly every 5 seconds at 50 ms per tick.
                if (counter > this.myProgressBar.Max)
                {
                    counter = 0;
                }
                RunOnUiThread(() =>
                {
                    // The timer runs on a pool thread, so progress is applied on the UI thread.
                    if (this.myProgressBar != null)
                        this.myProgressBar.Progress = counter;
                });
            };
            // Two-press toggle. While the box is hidden, a press shows it and restores the full
            // list. While it is visible, a press applies the text as a filter, or restores the
            // full list when the text is empty, then clears and hides the box. The icon is the
            // cancel drawable after a filter is applied and the magnifier otherwise.
            this.cercaButton.Click += (o, e) =>
                {
                    var txt = this.cercaTextBox.Text;
                    Drawable img = Resources.GetDrawable(Resource.Drawable.lente);
                    if (this.cercaTextBox.Visibility == ViewStates.Visible)
                    {
                        if (string.IsNullOrEmpty(txt))
                        {
                            MostraImpianti(model.ItemCorrente.Impianti);
                        }
                        else
                        {
                            // Case-insensitive substring match against Nome, Descrizione, any
                            // Scheda's Descrizione, receiver code, TipoMappatura name (only for
                            // schede with a Ricevente) or any telecomando Etichetta. For example
                            // "abc" matches an item named "xABCy". Null strings are treated as no
                            // match. The periodic refresh replaces this filtered list with the
                            // full one.
                            MostraImpianti(
                                model.ItemCorrente.Impianti.Where(
                                    x =>
                                            (x.Nome ?? "").IndexOf(txt, StringComparison.OrdinalIgnoreCase) >= 0 ||
                                            (x.Descrizione ?? "").IndexOf(txt, StringComparison.OrdinalIgnoreCase) >= 0 ||
                                            (x.Schede != null && x.Schede.FirstOrDefault(s => s.Descrizione != null && s.Descrizione.IndexOf(txt, StringComparison.OrdinalIgnoreCase) >= 0) != null) ||
                                            (x.Schede != null && x.Schede.FirstOrDefault(s => s.Ricevente != null && s.Ricevente.CodiceRicevitore != null && s.Ricevente.CodiceRicevitore.IndexOf(txt, StringComparison.OrdinalIgnoreCase) >= 0) != null) ||
                                            (x.Schede != null && x.Schede.FirstOrDefault(s => s.Ricevente != null && s.TipoMappatura.ToString().IndexOf(txt, StringComparison.OrdinalIgnoreCase) >= 0) != null) ||
                                            (x.Schede != null && x.Schede.FirstOrDefault(s => s.Ricevente != null && s.Ricevente.Telecomandi != null && s.Ricevente.Telecomandi.Count(t => (t.Etichetta ?? "").IndexOf(txt, StringComparison.OrdinalIgnoreCase) >= 0) > 0) != null)
                                ));
                            img = Resources.GetDrawable(Resource.Drawable.cancel);
                        }
                        this.cercaTextBox.Text = "";
                        this.cercaTextBox.Visibility = ViewStates.Gone;
                        this.cercaButton.SetCompoundDrawablesWithIntrinsicBounds(img, null, null, null);
                    }
                    else
                    {
                        MostraImpianti(model.ItemCorrente.Impianti);
                        this.cercaTextBox.Visibility = ViewStates.Visible;
                        this.cercaButton.SetCompoundDrawablesWithIntrinsicBounds(img, null, null, null);
                        this.cercaTextBox.Visibility = ViewStates.Visible;
                    }
                };
            // Must run after editButton and the Estrai and Archivia buttons exist, because it sets
            // editButton.Visible and calls ViewButton.
            GeneraTabs();

            this.editButton.Click += (o, e) => AbilitaModifica();
            this.EstraiButton.Click += (o, e) =>
            {
                // The dialog is created with cancelable set to false, so it blocks interaction
                // while the extraction runs off the UI thread.
                var Dialog = ProgressDialog.Show(this, "", "Loading...", false);
                ThreadManager.Start(() =>
                {
                    CloudManager.Estrai(this.model.ItemCorrente);
                    modelImpianto = ModelsManager.SitoModel.ImpiantoModel;
                    Dialog.Dismiss();
                    RunOnUiThread(() =>
                    {
                        // Both the details and the button states are redrawn on the UI thread once
                        // the extraction finishes.
                        MostraDettagli();
                        ViewButton();
                    });
                });
            };
            this.ArchiviaButton.Click += (o, e) =>
             {
                 // Same pattern as Estrai, but afterwards only the buttons are refreshed and the
                 // lists are not redrawn.
                 var Dialog = ProgressDialog.Show(this, "", "Loading...", false);
                 ThreadManager.Start(() =>
                 {
                     CloudManager.Archivia(this.model.ItemCorrente);
                     modelImpianto = ModelsManager.SitoModel.ImpiantoModel;
                     Dialog.Dismiss();
                     RunOnUiThread(ViewButton);
                 });
             };
            this.nuovoButton.Click += (o, e) =>
            {
                var popup = new AddriceventePopUp(this);
                popup.EventoOk += (oo, ee) =>
                    {
                        var btn = oo as RadioButton;
                        if (btn != null && btn.Tag != null)
                        {
                            // The chosen RadioButton's Tag holds an index into
                            // EElinkManager.Tipologie. The new item is added, the site is saved
                            // offline and the page is redrawn.
                            ModelsManager.SitoModel.NuovoEElink(EElinkManager.Tipologie.ToArray()[(int)btn.Tag]);
                            this.modelImpianto = ModelsManager.SitoModel.ImpiantoModel;
                            this.model.SalvaOffline(this, this.model.ItemCorrente);
                            MostraDettagli();
                        }
                    };
                popup.EventoOk += (oo, ee) => { };
            };
            // Discovery first disables the controls and marks DiscoveryModel busy. It then runs
            // Disconnetti and starts Discovery from its completion callback. The inner callback
            // undoes each of these steps and redraws with the re-read ImpiantoModel.
            this.discoveryButton.Click += (o, e) =>
            {
                progressbarTimer.Start();
                myProgressBar.Visibility = ViewStates.Visible;
                this.EnableDisableCtrl(false);
                ModelsManager.DiscoveryModel.CommandBusy = true;
                ModelsManager.SitoModel.DisconnettiCommand.Execute(null,
                    () => ModelsManager.SitoModel.DiscoveryCommand.Execute(null,
                        () =>
                        {
                            counter = 0;
                            myProgressBar.Visibility = ViewStates.Gone;
                            progressbarTimer.Stop();

                            this.EnableDisableCtrl(true);
                            this.modelImpianto = ModelsManager.SitoModel.ImpiantoModel;
                            MostraDettagli();
                            ModelsManager.DiscoveryModel.CommandBusy = false;
                        })
                    );
            };

            // Initial draw, done after all handlers are attached.
            this.MostraDettagli();
            this.ImpiantiListView.ItemLongClick += (o, e) =>
            {
                // Position indexes the list shown, which after a search is the filtered subset.
                this.modelImpianto.ItemCorrente = ((ImpiantoAdapter)this.ImpiantiListView.Adapter)[e.Position];
                // Same check ViewButton uses to enable editing. Deletion needs confirmation, and
                // otherwise only a toast is shown.
                if (CloudAbilitazioneSitoConverter.Convert(model.ItemCorrente, null))
                {
                    var popup = new ConfermaPopup(this, modelImpianto.ItemCorrente, ConfermaPopup.PopupTipo.ImpiantoElimina);
                    popup.EventoOk += (oo, ee) =>
                    {
                        // After deletion, every item still in modelImpianto.Items is persisted
                        // unless ProgramManager.IsDemo, then the lists are redrawn.
                        this.modelImpianto.EliminaCommand.Execute(null, () =>
                        {
                            foreach (var item in this.modelImpianto.Items)
                            {
                                if (ProgramManager.IsDemo == false)
                                    StorageManager.Salva(item);
                            }
                            this.MostraDettagli();
                        });
                    };
                    popup.EventoCancel += (oo, ee) => { };
                }
                else
                {
                    Toast.MakeText(this, "Operanzione Long Clock non consentita", ToastLength.Long).Show();
                }
            };
            this.ImpiantiListView.ItemClick += (o, e) =>
            {
                if (this.navigating)
                    return;
                this.navigating = true;
                // As with long click, the position refers to the adapter currently shown, so a
                // filtered list selects the right item.
                this.modelImpianto.ItemCorrente = ((ImpiantoAdapter)this.ImpiantiListView.Adapter)[e.Position];
                NavigationManager.Naviga(typeof(ImpiantoCorrentePage));
            };
            this.ManutenzioneListView.ItemClick += (o, e) =>
                {
                    if (this.navigating)
                        return;
                    this.navigating = true;
                    // Positions line up with the adapter because MostraDettagli builds
                    // SchedeDaManutenzioneAdapter from this same SchedeDaManutenzione list.
                    ModelsManager.SitoModel.ApriScheda(typeof(CentralePage), this.model.SchedeDaManutenzione[e.Position]);
                };
        }

        /// <summary>
        /// Disabling the list also blocks OnBackPressed, which tests ImpiantiListView.Enabled.
        /// </summary>
        private void EnableDisableCtrl(bool abilita)
        {
            this.ImpiantiListView.Enabled = abilita;
            this.nuovoButton.Enabled = abilita;
            this.discoveryButton.Enabled = abilita;
        }

        private void GeneraTabs()
        {
            // setup tab navigation controls
            var tabGenerale = new ControlTabItem(this, Resource.Id.tabLayout0, GetString(Resource.String.SitoCorrente_Tab_General));
            var tabDispositivi = new ControlTabItem(this, Resource.Id.tabLayout1, GetString(Resource.String.tabDispositivi));
            var tabManutenzione = new ControlTabItem(this, Resource.Id.tabLayout2, GetString(Resource.String.tabManutenzione));
            tabGenerale.Text = GetString(Resource.String.tabGenerale);
            tabDispositivi.Text = GetString(Resource.String.tabDispositivi);
            tabManutenzione.Text = GetString(Resource.String.tabManutenzione);

            var tabs = new ControlTabContainer(this, Resource.Id.tabTabs);
            tabs.Add(tabGenerale, tabDispositivi, tabManutenzione);
            // The devices tab is selected first, so the edit button starts hidden to match the
            // rule applied in the tab click handler.
            tabs.Select(tabDispositivi);
            this.editButton.Visible = false;
            ViewButton();
            // Edit is visible only on the general tab and search only on the devices tab. The
            // page-wide timer keeps running whichever tab is shown.
            tabs.Click += (o, e) =>
            {
                ControlTabItem tabitem = o as ControlTabItem;
                this.editButton.Visible = tabitem == tabGenerale;
                if (tabitem == tabDispositivi)
                {
                    this.cercaButton.Visibility = ViewStates.Visible;
                }
                else
                {
                    this.cercaButton.Visibility = ViewStates.Gone;
                }
                // Copies the search visibility to EstraiButton and NormalLayer. ViewButton then
                // overrides EstraiButton again from the converter, so only NormalLayer keeps the
                // copied value.
                this.EstraiButton.Visibility = this.NormalLayer.Visibility = this.cercaButton.Visibility;
                ViewButton();
            };
        }

        /// <summary>
        /// Recomputed from the current site each time. Editing, discovery and new item are all
        /// enabled by the same isOwner check.
        /// </summary>
        void ViewButton()
        {
            var isOwner = CloudAbilitazioneSitoConverter.Convert(model.ItemCorrente, null);
            this.editButton.Enabled(isOwner);
            this.discoveryButton.Enabled = this.nuovoButton.Enabled = isOwner;
            this.EstraiButton.Visibility = CloudVisibilityConverter.Convert(model.ItemCorrente, "Estrai");
            this.ArchiviaButton.Visibility = CloudVisibilityConverter.Convert(model.ItemCorrente, "Archivia");
        }

        /// <summary>
        /// Called after the edit button toggles. When IsEdit is true the fields become editable.
        /// When it turns false, their values are written into the current site, saved offline, and
        /// the refresh timer restarts.
        /// </summary>
        private void AbilitaModifica()
        {
            var setEdit = this.editButton.IsEdit;
            this.txtProprietario.Edit(setEdit);
            this.txtIndirizzo.Edit(setEdit);
            this.txtCitta.Edit(setEdit);
            this.txtDescrizione.Edit(setEdit);
            // Stopped in both directions so a refresh cannot overwrite text the user is typing;
            // MostraDettagli writes every field's Valore.
            RefreshSitoPage.Stop();

            if (setEdit == false)
            {
                var sito = ModelsManager.SitoModel.ItemCorrente;
                sito.Proprietario = this.txtProprietario.Valore;
                sito.Indirizzo = this.txtIndirizzo.Valore;
                sito.Citta = this.txtCitta.Valore;
                sito.Descrizione = this.txtDescrizione.Valore;
                model.SalvaOffline(this);
                RefreshSitoPage.Start();
            }
        }

        private void MostraDettagli()
        {
            // Both adapters are rebuilt from scratch on every call, which drops any search filter
            // that is showing.
            ImpiantoAdapter adapter = new ImpiantoAdapter(this, this.modelImpianto.Items);
            adapter.NotifyDataSetChanged();

            this.ImpiantiListView.Adapter = adapter;
            this.cercaLabel.Text = this.GetString(Resource.String.SitoCorrente_Tab_DEVICES);
            if (this.modelImpianto.Items != null)
            {
                // With three items the label reads the SitoCorrente_Tab_DEVICES text followed by
                // ": 3".
                this.cercaLabel.Text += $": {this.modelImpianto.Items.Count()}";
            }

            this.ManutenzioneListView.Adapter = new SchedeDaManutenzioneAdapter(this, model.SchedeDaManutenzione);
            
            var item = model.ItemCorrente;
            // With no current site the detail fields keep their previous values.
            if (item != null)
            {
                this.titoloLabel.Text = item.Nome;
                this.txtProprietario.Valore = item.Proprietario;
                this.txtIndirizzo.Valore = item.Indirizzo;
                this.txtCitta.Valore = item.Citta;
                this.txtDescrizione.Valore = item.Descrizione;
                this.txtID.Valore = item.ID.ToString();
            }
        }

        /// <summary>
        /// Shows the given sequence without changing the model. When it is the lazy Where query
        /// from the search, both the adapter and Count() evaluate it.
        /// </summary>
        private void MostraImpianti(System.Collections.Generic.IEnumerable<Impianto> impianti)
        {
            ImpiantoAdapter adapter = new ImpiantoAdapter(this, impianti);

            this.ImpiantiListView.Adapter = adapter;
            this.ImpiantiListView.FocusableInTouchMode = true;
            this.ImpiantiListView.RequestFocus();
            // Focus moves to the list and the keyboard is hidden after a search.
            ProgramManager.NascondiTastiera();
            this.cercaLabel.Text = this.GetString(Resource.String.SitoCorrente_Tab_DEVICES);
            if (impianti != null)
            {
                this.cercaLabel.Text += $": {impianti.Count()}";
            }
        }
    }
}
