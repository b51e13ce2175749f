/*
 * Android activity page for one control board taken from the current site model. It fills the
 * General, parameter, logic, alarm and diagnostic tabs, and lets the user read the board, write it
 * back, edit maintenance data and send motion commands. OnLoad finds the views, builds the tabs,
 * wires every handler and may start a read straight away, depending on the board state and the
 * navigation parameter. Reads and writes run through the model's commands with a looping progress
 * bar, and their callbacks restore the buttons and refresh the details. On the diagnostic tab two
 * System.Timers timers run on pool threads: one polls the diagnostic model, the other moves queued
 * motor samples into two static lists and redraws the outbound and return charts through
 * RunOnUiThread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Views;
using System.Timers;
using TELVIDEX.Android.Ubase.UI.Adapters;
using TELVIDEX.Android.Ubase.UI.Managers;
using TELVIDEX.Andorid.Ubase.UI.ViewModel;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.UI.Controls.Managers;
using TELVIDEX.Ubase.Manager;
using TELVIDEX.Ubase.UI.ViewModel;
using Action = System.Action;
using TELVIDEX.Ubase.Traduzioni;
using TELVIDEX.Android.Ubase.UI.Entita;
using TELVIDEX.Android.Ubase.UI.Controlli;
using TELVIDEX.Ubase.IConnector;
using TELVIDEX.Ubase.Utility;
using Android.Graphics;

namespace TELVIDEX.Android.Ubase.UI
{
    [Activity()]
    public class CentralePage : BaseForm
    {
        ProgressBar myProgressBar;
        /// <summary>
        /// Looping busy indicator: every 50 ms tick advances counter by one and wraps it to 0 once
        /// it passes the bar's Max. With Max 100 a full sweep takes 101 ticks, about 5 s.
        /// </summary>
        private Timer progressbarTimer = new Timer(50);
        int counter;
        /// <summary>
        /// The board on show. It is reassigned after each completed read so the details reflect the
        /// freshly read data.
        /// </summary>
        Centrale centrale = null;

        /// <summary>
        /// Both models are taken once when the page is constructed. OnLoad then links the
        /// diagnostic model to the same selected board.
        /// </summary>
        private SchedaViewModel model = ModelsManager.SitoModel.ImpiantoModel.SchedaModel;
        private DiagnosticaViewModel modelDiagnostica = ModelsManager.DiagnosticaModel;

        ListView parametriListView;
        ListView logicheListView;
        ListView allarmiListView;

        ListView ingressiListView;
        ListView usciteListView;

        ControlTextBox txtVersione;
        ControlTextBox txtDataManutenzione;
        ControlTextBox txtManovre;
        ControlTextBox txtManovreUltimaManutenzione;
        ControlTextBox txtDescrizione;
        ControlTextBox txtDataManutenzioneProssima;

        ControlEditButton editButton;
        Button leggiButton;
        Button scriviButton;
        Button pickDate;

        TextView titoloLabel;
        TextView lblIngressi;
        TextView lblUscite;
        TextView lblComandi;

        TextView progressLabel, correnteLabel, sogliaLabel, velocitaLabel, erroreLabel;
        ImageView imgGraficoAndata;
        ImageView imgGraficoRitorno;
        ImageView ImgCentrale;
        /// <summary>
        /// Shows the last sample's position, which is also printed as a percentage.
        /// </summary>
        ProgressBar progressPosizione;

        View ingressiLayout;
        View chartLayout;
        View graficoLayout;

        /// <summary>
        /// Next-maintenance date shown in its field and offered by the picker. It starts from the
        /// board's stored value.
        /// </summary>
        private DateTime date;
        /// <summary>
        /// Diagnostic poll every 300 ms, chart redraw every 1200 ms, and read/write button
        /// visibility refresh every 5 s. All three raise Elapsed on thread-pool threads.
        /// </summary>
        private Timer timerLettura = new Timer(300);
        private Timer timerGrafico = new Timer(1200);
        private Timer refreshButton = new Timer(5000);

        /// <summary>
        /// stop is set by StopDiagnostica and checked by the poll handler. motore2 picks which
        /// motor's samples are plotted. haLetto holds the last poll result and gates plotting.
        /// </summary>
        private bool stop = false;
        private bool motore2 = false;
        private bool haLetto = false;
        private Bitmap imgAndata;
        private Bitmap imgRitorno;

        private int ultimiPunti;
        /// <summary>
        /// Becomes true after the first plot, so later ticks with an empty sample list return
        /// without redrawing.
        /// </summary>
        private bool giaPassato;

        /// <summary>
        /// Static, so samples survive across page instances until Finish or the clear button
        /// empties them. valoriM1 also serves as the lock object between the redraw timer and the
        /// clear button.
        /// </summary>
        private static List<DiagnosticaMotore> valoriM1 = new List<DiagnosticaMotore>();
        private static List<DiagnosticaMotore> valoriM2 = new List<DiagnosticaMotore>();

        private ControlTabContainer tabControl;
        private ControlTabItem tabGenerale;
        private ControlTabItem tabParametri;
        private ControlTabItem tabLogiche;
        private ControlTabItem tabAllarmi;
        private ControlTabItem tabDiagnostica;

        #region Overrides

        /// <summary>
        /// Stops polling and the button refresh and empties the static sample lists so the next
        /// board opened does not start with this board's points.
        /// </summary>
        public override void Finish()
        {
            timerGrafico.Stop();
            timerLettura.Stop();
            refreshButton.Stop();
            valoriM1.Clear();
            valoriM2.Clear();
            base.Finish();
        }

        public override TipoOggetto Tipo
        {
            get { return TipoOggetto.Centrale; }
        }

        public override int ContentView
        {
            get { return Resource.Layout.CentralePage; }
        }

        public override void OnBackPressed()
        {
            // Back is ignored while a read or write has the discovery model marked busy, so the
            // user cannot leave mid-command.
            if (!TELVIDEX.Andorid.Ubase.UI.ViewModel.ModelsManager.DiscoveryModel.CommandBusy)
            {
                Finish();
                NavigationManager.Back();              
            }
        }

        protected override Dialog OnCreateDialog(int id)
        {
            if (id == 0)
                return new DatePickerDialog(this, OnDateSet, date.Year, date.Month - 1, date.Day);

            return null;
        }

        public override void OnLoad()
        {
            // Points the diagnostic model at the selected board before any polling can start.
            modelDiagnostica.Scheda = model.ItemCorrente;
            centrale = model.ItemCorrente.Centrale;
            /* get controls from layout */
            leggiButton = FindViewById<Button>(Resource.Id.btnLeggi);
            scriviButton = FindViewById<Button>(Resource.Id.btnScrivi);
            editButton = new ControlEditButton(this, Resource.Id.btnEdit);
            parametriListView = FindViewById<ListView>(Resource.Id.parametriListView);
            logicheListView = FindViewById<ListView>(Resource.Id.logicheListView);
            allarmiListView = FindViewById<ListView>(Resource.Id.allarmiListView);
            ingressiListView = FindViewById<ListView>(Resource.Id.ingressiListView);
            usciteListView = FindViewById<ListView>(Resource.Id.usciteListView);

            titoloLabel = FindViewById<TextView>(Resource.Id.titoloLabel);
            progressLabel = FindViewById<TextView>(Resource.Id.progressLabel);
            velocitaLabel = FindViewById<TextView>(Resource.Id.velocitaLabel);
            imgGraficoAndata = FindViewById<ImageView>(Resource.Id.imgAndata);
            imgGraficoRitorno = FindViewById<ImageView>(Resource.Id.imgRitorno);
            ImgCentrale = FindViewById<ImageView>(Resource.Id.imgCentrale);
            progressPosizione = FindViewById<ProgressBar>(Resource.Id.progressPosizione);
            graficoLayout = FindViewById<View>(Resource.Id.graficoLayout);
            ingressiLayout = FindViewById<View>(Resource.Id.ingressiLayout);
            chartLayout = FindViewById<View>(Resource.Id.chartLayout);
            
            /* Controllo del tipo Testo Editabile */
            txtVersione = new ControlTextBox(this, Resource.Id.txtVersione, GetString(Resource.String.lblModello));
            txtDataManutenzione = new ControlTextBox(this, Resource.Id.txtDataManutenzione, GetString(Resource.String.lblDataManutenzione), null, ControlTextBox.TipoTextBox.Data);
            pickDate = FindViewById<Button>(Resource.Id.pickDate);
            txtDataManutenzioneProssima = new ControlTextBox(this, Resource.Id.txtDataManutenzioneProssima, GetString(Resource.String.lblDataManutenzioneProssima), null, ControlTextBox.TipoTextBox.Data);

            // Imposta immagine Centrale
            ImgCentrale.SetImageResource(new ImmagineControl(this, centrale).idImmagine);            

            /* text, current date default */
            date = centrale.DataManutenzioneProssima;
            /* display btn caption */
            UpdateDisplay();

            // The date picker button appears only while editing; AbilitaModifica shows it.
            pickDate.Visibility = ViewStates.Gone;
            /* Controllo del tipo Testo Editabile */
            txtManovre = new ControlTextBox(this, Resource.Id.txtManovre, GetString(Resource.String.txtManovre));
            txtManovreUltimaManutenzione = new ControlTextBox(this, Resource.Id.txtManovreUltimaManutenzione, GetString(Resource.String.txtManovreUltimaManutenzione));
            txtDescrizione = new ControlTextBox(this, Resource.Id.txtDescrizione, GetString(Resource.String.lblDescrizione));

            // Maneuver counts, model version and last maintenance date start out read-only.
            txtManovre.IsReadOnly = true;
            txtManovreUltimaManutenzione.IsReadOnly = true;
            txtVersione.IsReadOnly = true;
            txtDataManutenzione.IsReadOnly = true;

            myProgressBar = FindViewById<ProgressBar>(Resource.Id.myprogress);
            myProgressBar.Visibility = ViewStates.Gone;

            // The return value is ignored here. The call only enables or disables the edit, read
            // and write buttons according to the site's cloud setting.
            SetAbilitazioneCloud();

            pickDate.Click += delegate
            {
                ShowDialog(0);
            };

            counter = 0;
            progressbarTimer.Elapsed += (object oo, ElapsedEventArgs ee) =>
            {
                counter++;
                if (counter > myProgressBar.Max)
                {
                    counter = 0;
                }

                // Elapsed runs on a pool thread, so the bar is updated on the UI thread.
                RunOnUiThread(new Action(() =>
                {
                    if (myProgressBar != null)
                        myProgressBar.Progress = counter;

                }));
            };

            // Legge la centrale se lampeggia o comando leggi dal menu
            bool leggi = !model.ItemCorrente.IsLetta && model.ItemCorrente.IsAccesa && model.ItemCorrente.Impianto.IsLogged;
            if (NavigationManager.Parametro == "LEGGI")
            {
                // The navigation parameter is consumed here, so GeneraTabs later sees null and
                // opens the General tab.
                NavigationManager.Parametro = null;
                leggi = true;
            }

            // A write request starts the write immediately and suppresses the automatic read.
            if (NavigationManager.Parametro == "SCRIVI")
            {
                NavigationManager.Parametro = null;
                leggi = false;
                ScriviCentrale();
            }

            // Aggiunge le Tab
            GeneraTabs();
            // Read and write start visible only if the board is powered on.
            MostraPulsanti(false);

            // Every 5 s this recomputes read/write visibility from the powered state alone.
            refreshButton.Start();
            refreshButton.Elapsed += (oo, ee) =>
            {
                RunOnUiThread(new Action(() =>
                    {
                        MostraPulsanti(false);
                    }));
            };

            // Lettura centrale
            if (leggi &&
                !model.IsWorking &&
                !NavigationManager.IsBack && 
                model.ItemCorrente != null &&
                CacheManager.IsDaLeggere(model.ItemCorrente))
            {
                LeggiCentrale();
            }

            // Details are shown now from current data; a read in progress shows them again when it
            // completes.
            MostraDettagli();

            // EVENT HANDLERS
            leggiButton.Click += delegate
            {
                LeggiCentrale();
            };
            scriviButton.Click += delegate
            {
                ScriviCentrale();
            };
            editButton.Click += delegate
            {
                AbilitaModifica();
            };

            // A pending "Conferma" action is cleared on arrival.
            if (NavigationManager.Azione == "Conferma")
                NavigationManager.Azione = "";


            this.GetBottoniDiagnostica();

            // One handler serves both lists and tells them apart by sender.
            this.parametriListView.ItemClick += parametriListView_ItemClick;
            this.logicheListView.ItemClick += parametriListView_ItemClick;

            // Polls when not stopped, the model is idle and motors are connected. Nubo boards and
            // Ubase3D boards with no motors poll on every tick regardless of those checks.
            timerLettura.Elapsed += delegate
            {
                if ((!stop && !modelDiagnostica.IsWorking && modelDiagnostica.MotoriCollegati > 0) ||
                    (model.ItemCorrente.TipoMappatura == TipoMappatura.Nubo || (model.ItemCorrente.Centrale.MotoriCollegati == 0 && model.ItemCorrente.TipoMappatura == TipoMappatura.Ubase3D)))
                {
                    // A false result keeps MostraGrafico from drawing until a later poll succeeds.
                    haLetto = modelDiagnostica.Leggi();
                }
            };

            // Skips a tick while the previous plot is still running. System.Timers can raise
            // Elapsed again before the last handler has returned, so the plot itself also takes
            // the lock that the clear button holds while it empties the lists.
            bool isPlotting = false;
            timerGrafico.Elapsed += delegate
            {
                if (!isPlotting)
                {
                    isPlotting = true;
                    lock (valoriM1)
                        this.MostraGrafico();
                    isPlotting = false;
                }
            };

            // Above 600 px the chart width is reduced by 323 px, so a 1280 px screen gives 957 px.
            // Narrower screens use the full width.
            int screenWidth = WindowManager.DefaultDisplay.Width;

            if (screenWidth > 600)
            {
                chartLayout.LayoutParameters.Width = screenWidth - 323;
            }
            else
            {
                chartLayout.LayoutParameters.Width = screenWidth;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Stops diagnostics, marks the discovery model busy (which blocks Back) and disables read
        /// and write. The command's completion callback reverses each step, reloads the board and
        /// redraws the details.
        /// </summary>
        private void LeggiCentrale()
        {
            StopDiagnostica();
            progressbarTimer.Start();
            myProgressBar.Visibility = ViewStates.Visible;
            ModelsManager.DiscoveryModel.CommandBusy = true;

            leggiButton.Enabled = scriviButton.Enabled = false;
            model.LeggiCommand.Execute(null, () =>
            {
                counter = 0;
                myProgressBar.Visibility = ViewStates.Gone;
                progressbarTimer.Stop();

                leggiButton.Enabled = scriviButton.Enabled = true;
                ModelsManager.DiscoveryModel.CommandBusy = false;
                centrale = model.ItemCorrente.Centrale;

                MostraDettagli();
            });
        }

        /// <summary>
        /// Same sequence as LeggiCentrale but with the save command. On completion the
        /// last-maintenance field is set to the current time and the site is saved offline.
        /// </summary>
        private void ScriviCentrale()
        {
            StopDiagnostica();
            progressbarTimer.Start();
            myProgressBar.Visibility = ViewStates.Visible;
            ModelsManager.DiscoveryModel.CommandBusy = true;

            leggiButton.Enabled = scriviButton.Enabled = false;
            model.SalvaCentraleCommand.Execute(null, () =>
            {
                counter = 0;
                myProgressBar.Visibility = ViewStates.Gone;
                progressbarTimer.Stop();

                leggiButton.Enabled = scriviButton.Enabled = true;
                ModelsManager.DiscoveryModel.CommandBusy = false;

                // Only the field text changes here; the board's DataManutenzione is not assigned.
                txtDataManutenzione.Valore = DateTime.Now.ToString();
                ModelsManager.SitoModel.SalvaOffline(this, model.ItemCorrente);
            });
        }

        /// <summary>
        /// Runs on the redraw timer thread or from the clear button. It moves new samples into the
        /// static lists, picks the selected motor's list, and hands the drawing to the UI thread.
        /// </summary>
        private void MostraGrafico()
        {
            // Nothing is drawn until a poll has reported success.
            if (!haLetto)
                return;

            // Drains each queue down to its last element, which stays queued. For example, 5
            // queued samples move 4 and leave 1.
            while (modelDiagnostica.Motore1Valori.Count > 1)
            {
                valoriM1.Add(modelDiagnostica.Motore1Valori.Dequeue());
            }

            while (modelDiagnostica.Motore2Valori.Count > 1)
            {
                valoriM2.Add(modelDiagnostica.Motore2Valori.Dequeue());
            }

            IEnumerable<DiagnosticaMotore> data = null;
            if (motore2) // Motore 2
            {
                data = valoriM2;
            }
            else
            {
                data = valoriM1;
            }

            DiagnosticaMotore last = data.LastOrDefault();
            // When there is no last sample, only the very first call goes on to draw (giving empty
            // charts); later calls return early.
            if ((data.Count() >= 0 && last == null) && giaPassato)
                return;

            ultimiPunti = data.Count();
            giaPassato = true;

            // Samples are split by their Ritorno flag into outbound and return runs, each drawn in
            // its own image.
            DiagnosticaMotore[] andata = data.Where(x => !x.Ritorno).ToArray();
            DiagnosticaMotore[] ritorno = data.Where(x => x.Ritorno).ToArray();

            RunOnUiThread(new Action(() =>
            {
                if (last != null)
                {
                    progressPosizione.Progress = last.Posizione;
                    progressLabel.Text = string.Concat(this.GetString(Resource.String.lblPosizione), ": ", last.Posizione, "%");
                    velocitaLabel.Text = string.Concat(
                        this.GetString(Resource.String.lblVelocita), ": ",
                        last.Velocita, "%\r\n",
                        this.GetString(Resource.String.lblCorrente), ": ",
                        last.Corrente, "%\r\n",
                        this.GetString(Resource.String.lblSoglia), ": ",
                        last.Soglia);
                }

                // Adapters are created on first use and then reused, with only their content
                // refreshed.
                if (ingressiListView.Adapter == null)
                {
                    ingressiListView.Adapter = new IngressoAdapter(this);
                }
                (ingressiListView.Adapter as IngressoAdapter).Mostra(modelDiagnostica.Ingressi);

                if (usciteListView.Adapter == null)
                {
                    usciteListView.Adapter = new IngressoAdapter(this);
                }
                (usciteListView.Adapter as IngressoAdapter).Mostra(modelDiagnostica.Uscite.OfType<DiagnosticaIngresso>());


                // Genera takes the bitmap by ref and may replace it. The image view's measured
                // size sets the drawing size.
                GraficoDiagnostica.Genera(ref imgAndata, andata, imgGraficoAndata.MeasuredWidth, imgGraficoAndata.MeasuredHeight);
                imgGraficoAndata.SetImageBitmap(imgAndata);

                GraficoDiagnostica.Genera(ref imgRitorno, ritorno, imgGraficoRitorno.MeasuredWidth, imgGraficoRitorno.MeasuredHeight);
                imgGraficoRitorno.SetImageBitmap(imgRitorno);
            }));
        }

        /// <summary>
        /// Aggiunge a ogni bottone il comando di esecuzione del comando corrispondente
        /// </summary>
        private void GetBottoniDiagnostica()
        {
            Button btnApertura1 = this.FindViewById<Button>(Resource.Id.btnApertura1);
            Button btnApertura2 = this.FindViewById<Button>(Resource.Id.btnApertura2);
            Button btnApriPedonale = this.FindViewById<Button>(Resource.Id.btnApriPedonale);
            Button btnArresto = this.FindViewById<Button>(Resource.Id.btnArresto);
            Button btnChiusura1 = this.FindViewById<Button>(Resource.Id.btnChiusura1);
            Button btnChiusura2 = this.FindViewById<Button>(Resource.Id.btnChiusura2);
            Button btnClearDiagnostica = this.FindViewById<Button>(Resource.Id.btnClearDiagnostica);

            // Apertura 1
            btnApertura1.Click += delegate
            {
                Esegui(Comando.Apertura1);
            };

            // Apertura 2
            btnApertura2.Click += delegate
            {
                Esegui(Comando.Apertura2);
            };
            // Apre pedonale
            btnApriPedonale.Click += delegate
            {
                Esegui(Comando.ApriPedonale);
            };

            // Arresto
            btnArresto.Click += delegate
            {
                Esegui(Comando.Arresto);
            };

            // Chiudi 1
            btnChiusura1.Click += delegate
            {
                Esegui(Comando.Chiusura1);
            };

            // Chiudi 2
            btnChiusura2.Click += delegate
            {
                Esegui(Comando.Chiusura2);

            };

            // Empties both lists under the same lock the redraw takes, then draws blank charts.
            // The MostraGrafico call inside can take the lock again because C# locks are reentrant
            // on the same thread.
            btnClearDiagnostica.Click += delegate
            {
                lock (valoriM1)
                {
                    valoriM1.Clear();
                    valoriM2.Clear();
                    this.ClearGrafici();
                    this.MostraGrafico();
                }
            };

        }

        /// <summary>
        /// Draws charts from one default outbound and one default return sample so both images show
        /// an empty plot. The old bitmaps are set to null first, so Genera receives no previous
        /// bitmap and works at the views' current size.
        /// </summary>
        private void ClearGrafici()
        {
            List<DiagnosticaMotore> valoriVuoti = new List<DiagnosticaMotore>();
            valoriVuoti.Add(new DiagnosticaMotore());
            valoriVuoti.Add(new DiagnosticaMotore() { Ritorno = true });

            imgAndata = null;
            GraficoDiagnostica.Genera(ref imgAndata, valoriVuoti, imgGraficoAndata.Width, imgGraficoAndata.Height);
            imgGraficoAndata.SetImageBitmap(imgAndata);

            imgRitorno = null;
            GraficoDiagnostica.Genera(ref imgRitorno, valoriVuoti, imgGraficoRitorno.Width, imgGraficoRitorno.Height);
            imgGraficoRitorno.SetImageBitmap(imgRitorno);
        }



        /// <summary>
        /// Stores the tapped parameter or logic in the shared edit model by list position, then
        /// navigates to the edit page.
        /// </summary>
        private void parametriListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // open the "Edit" screen
            EditViewModel editModel = ProgramManager.EditViewModel;
            if (sender == parametriListView)
                editModel.ParametroLogica = model.Parametri.ElementAt(e.Position);

            if (sender == logicheListView)
                editModel.ParametroLogica = model.Logiche.ElementAt(e.Position);

            NavigationManager.Naviga(typeof(EditParametroLogicaPage));
        }

        /// <summary>
        /// Called after each edit-button click. IsEdit true enters editing; false leaves it and
        /// saves the fields back to the board and to the site offline.
        /// </summary>
        private void AbilitaModifica()
        {
            bool isAb = editButton.IsEdit;

            txtDataManutenzione.Edit(isAb);
            txtDescrizione.Edit(isAb);
            txtDataManutenzioneProssima.Edit(isAb);
            editButton.Visible = (tabControl.ActiveTab == tabGenerale);

            if (!isAb)
            {
                pickDate.Visibility = ViewStates.Gone;
                
                try
                {
                    // An unparsable last-maintenance date becomes the current time.
                    centrale.DataManutenzione = DateTime.Parse(txtDataManutenzione.Valore);
                }
                catch
                {
                    centrale.DataManutenzione = DateTime.Now;
                }

                centrale.Descrizione = txtDescrizione.Valore;
                // An unparsable next-maintenance date keeps the one stored.
                DateTime prossima;
                if (DateTime.TryParse(txtDataManutenzioneProssima.Valore, out prossima))
                    centrale.DataManutenzioneProssima = prossima;
                ModelsManager.SitoModel.SalvaOffline(this, model.ItemCorrente);
            }
            else
            {
                // Entering edit resets the next-maintenance date to today, replacing the shown
                // value until the user picks another.
                date = DateTime.Now;
                pickDate.Visibility = ViewStates.Visible;
                UpdateDisplay();
            }
        }

        /// <summary>
        /// Builds the five tabs and picks the initial one from the navigation parameter. Tab clicks
        /// are wired to start or stop diagnostics and to toggle the read/write buttons.
        /// </summary>
        private void GeneraTabs()
        {
            tabGenerale = new ControlTabItem(this, Resource.Id.generaleLayout, GetString(Resource.String.lblGenerale));

            string titoloParametri = GetString(Resource.String.titoloParametri);
            string titoloLogiche = GetString(Resource.String.titoloLogiche);
            // Ubase3D boards label the parameter and logic tabs as parts "1/2" and "3" of one
            // title.
            if (model.ItemCorrente.TipoMappatura == TipoMappatura.Ubase3D)
            {
                string professionale = GetString(Resource.String.titoloUbase);
                titoloParametri = professionale + " 1/2";
                titoloLogiche = professionale + " 3";
            }

            tabParametri = new ControlTabItem(this, Resource.Id.parametriLayout, titoloParametri);
            tabLogiche = new ControlTabItem(this, Resource.Id.logicheLayout, titoloLogiche);
            tabAllarmi = new ControlTabItem(this, Resource.Id.allarmiLayout, GetString(Resource.String.titoloAllarmi));
            tabDiagnostica = new ControlTabItem(this, Resource.Id.diagnosticaLayout, GetString(Resource.String.titoloDiagnostica));

            // Diagnostic and alarm tabs are visible only for a powered-on board with cloud
            // enabled. Each call also re-applies the button enabling.
            tabDiagnostica.Visible = (centrale.IsAccesa && SetAbilitazioneCloud());
            tabAllarmi.Visible = (centrale.IsAccesa && SetAbilitazioneCloud());

            tabControl = new ControlTabContainer(this, Resource.Id.tabcontainer);
            tabControl.Add(tabGenerale, tabParametri, tabLogiche, tabDiagnostica, tabAllarmi);
            tabDiagnostica.View.SetPadding(2, 2, 2, 2);

            // Gestisce l'apertura della Tab
            editButton.Visible = false;
            // With a navigation parameter set, the parameter or logic tab opens according to the
            // item held by the edit model. Otherwise the General tab opens and the edit button is
            // shown.
            if (NavigationManager.Parametro != null)
            {
                TipoParametroLogica param = (TipoParametroLogica)NavigationManager.Parametro;
                if ((NavigationManager.Parametro.Equals(TipoParametroLogica.Parametro)) && ProgramManager.EditViewModel.ParametroLogica != null)
                {
                    if (ProgramManager.EditViewModel.ParametroLogica.IsParametro)
                    {
                        tabControl.Select(tabParametri);
                    }
                    else
                    {
                        tabControl.Select(tabLogiche);
                    }
                }
                else
                {
                    editButton.Visible = false;
                    tabControl.Select(tabLogiche);
                }
            }
            else
            {
                editButton.Visible = true;
                tabControl.Select(tabGenerale);
            }

            leggiButton.Visibility = scriviButton.Visibility = ViewStates.Visible;

            // click sulla tab, abilita il tasto Modifica solo in General Tab, gestisce Monitoring
            tabControl.Click += delegate(object o, EventArgs e)
            {
                ControlTabItem item = o as ControlTabItem;
                editButton.Visible = (item == tabGenerale);
                bool isDiag = (item == tabDiagnostica);

                if (isDiag)
                {
                    // With more than one motor, a motor sub-tab bar is built. Choosing a sub-tab
                    // clears the charts and plots motor 2 when its label contains "2".
                    if (modelDiagnostica.Scheda.Centrale.MotoriCollegati > 1)
                    {
                        ControlTabContainer tabMotore = new ControlTabContainer(this, Resource.Id.tabcontainerMonitoring);
                        for (int i = 1; i <= modelDiagnostica.MotoriCollegati; i++)
                        {
                            tabMotore.Add(new ControlTabItem(this, Resource.Id.diagnosticaLayout, GetString(Resource.String.lblMotore) + " " + i));
                        }

                        tabMotore.Click += delegate(object oo, EventArgs ee)
                        {
                            this.ClearGrafici();
                            this.motore2 = (oo as ControlTabItem).Text.Contains("2");
                        };
                    }

                    this.StartDiagnostica();
                }
                else
                {
                    this.StopDiagnostica();
                }

                // Read and write are hidden on the diagnostic and alarm tabs.
                MostraPulsanti(isDiag || (item == tabAllarmi));
            };
        }

        /// <summary>
        /// Reads the site's cloud setting through the converter, applies it to the edit, read and
        /// write buttons, and returns it for tab visibility.
        /// </summary>
        private bool SetAbilitazioneCloud()
        {
            bool isCloudEnabled = CloudAbilitazioneSitoConverter.Convert(model.ItemCorrente, null);
            editButton.Enabled(isCloudEnabled);
            leggiButton.Enabled = scriviButton.Enabled = isCloudEnabled;
            return isCloudEnabled;
        }

        private void MostraPulsanti(bool isDiag)
        {
            leggiButton.Visibility = (centrale.IsAccesa && !isDiag) ? ViewStates.Visible : ViewStates.Gone;
            scriviButton.Visibility = (centrale.IsAccesa && !isDiag) ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// Translates the current item, then refills the adapters and fields on the UI thread, so
        /// it can be called from command callbacks as well as from OnLoad.
        /// </summary>
        private void MostraDettagli()
        {
            TraduzioniManager.Traduci(model.ItemCorrente);

            RunOnUiThread(new Action(() =>
            {
                parametriListView.Adapter = new ParametroAdapter(this, model.Parametri);
                logicheListView.Adapter = new ParametroAdapter(this, model.Logiche);
                allarmiListView.Adapter = new AllarmeAdapter(this, model.Allarmi);

                titoloLabel.Text = centrale.ToString();
                txtVersione.Valore = centrale.Versione;
                txtDataManutenzione.Valore = Funzioni.GetDataStringa(centrale.DataManutenzione);
                txtDescrizione.Valore = centrale.Descrizione;
                txtManovre.Valore = centrale.Manovre.ToString();
                txtManovreUltimaManutenzione.Valore = centrale.ManovreDallaUltimaManutenzione.ToString();
            }));
        }

        /// <summary>
        /// Pauses polling, then waits up to 10 × 100 ms on the calling thread for the diagnostic
        /// model to finish. It then sends the command and restarts polling. If the model is still
        /// busy, the command is not sent and the busy flag is cleared.
        /// </summary>
        private void Esegui(TELVIDEX.Ubase.IConnector.Comando c)
        {
            this.StopDiagnostica();

            // Attesa lampo
            int tentativi = 0;
            while (modelDiagnostica.IsWorking && tentativi < 10)
            {
                tentativi++;
                Java.Lang.Thread.Sleep(100);
            }

            if (!modelDiagnostica.IsWorking)
            {
                SchedaManager.EseguiComando(model.ItemCorrente, c);
                this.StartDiagnostica();
            }
            else
            {
                modelDiagnostica.IsWorking = false;
            }
        }

        /// <summary>
        /// Shows the chart only when motors are connected. Polling starts for boards with motors if
        /// it is not already running, and always for Nubo boards and for Ubase3D boards without
        /// motors. Each start clears stop and reinitialises the inputs and outputs.
        /// </summary>
        private void StartDiagnostica()
        {
            int motoriCollegati = model.ItemCorrente.Centrale.MotoriCollegati;
            if (motoriCollegati == 0)
            {
                chartLayout.Visibility = ViewStates.Gone;
            }
            else
            {
                chartLayout.Visibility = ViewStates.Visible;
            }

            if (motoriCollegati > 0 && !timerLettura.Enabled)
            {
                this.stop = false;
                this.modelDiagnostica.InitIngressiUscite();
                timerLettura.Start();
                timerGrafico.Start();
            }

            if (model.ItemCorrente.TipoMappatura == TipoMappatura.Nubo)
            {
                this.stop = false;
                this.modelDiagnostica.InitIngressiUscite();
                timerLettura.Start();
                timerGrafico.Start();
            }

            if (model.ItemCorrente.Centrale.MotoriCollegati == 0 && model.ItemCorrente.TipoMappatura == TipoMappatura.Ubase3D)
            {
                this.stop = false;
                this.modelDiagnostica.InitIngressiUscite();
                timerLettura.Start();
                timerGrafico.Start();
            }
        }

        private void StopDiagnostica()
        {
            // Setting stop also makes any tick already in flight skip its poll, except for board
            // kinds that are polled regardless.
            stop = true;
            this.timerLettura.Stop();
            this.timerGrafico.Stop();
        }

        /// <summary>
        /// Stores the picked date and shows it in the next-maintenance field; the board itself is
        /// updated only when editing ends.
        /// </summary>
        private void OnDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            date = e.Date;
            UpdateDisplay();
        }

        private void UpdateDisplay()
        {
            txtDataManutenzioneProssima.Valore = Funzioni.GetDataStringa(date);
        }

        public override void save_Click(object sender, EventArgs e)
        {
            // The toast appears only when the offline save reports success.
            if (ModelsManager.SitoModel.SalvaOffline(this, model.ItemCorrente))
                Toast.MakeText(this, GetString(Resource.String.lblCentraleSalvata), ToastLength.Long).Show();
        }

        #endregion
    }
}
