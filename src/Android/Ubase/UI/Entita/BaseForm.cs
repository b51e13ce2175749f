/*
 * Serves as the base activity for the app's pages. It sets the layout a subclass names, registers
 * itself as the current activity and wires shared header parts before handing over to the
 * subclass's OnLoad. The shared parts are the error alert, the offline/licence label, the button
 * shown while a UProg device is connected, and the settings popup with save, settings, cloud and
 * logout. Two static timers refresh the licence state and the UProg button, the orientation is
 * fixed from the screen size, and Back is routed to NavigationManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using TELVIDEX.Android.Ubase.UI.Managers;
using TELVIDEX.Andorid.Ubase.UI.ViewModel;
using TELVIDEX.Android.Cloud.Client.CloudServiceReference;
using TELVIDEX.Android.Managers;
using TELVIDEX.Android.Utility;
using TELVIDEX.Ubase.Cloud.Client;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.Manager;
using TELVIDEX.Ubase.Traduzioni;
using TELVIDEX.Ubase.Utility;
using TELVIDEX.Android.Traduzioni;
using TELVIDEX.Ubase.UI.Controls.Managers;
using TELVIDEX.Android.BlueTooth;
using CloudStatoSync = TELVIDEX.Ubase.Entita.CloudStatoSync;


namespace TELVIDEX.Android.Ubase.UI.Entita
{
    [Activity]
   public abstract class BaseForm : Activity
    {
        ImageButton connectUprog;
        TextView tempoRimanenteOffline;
        /// <summary>
        /// Taken from ModelsManager when the form is created and read by mostraUprog.
        /// </summary>
        private UProgViewModel modelUprog = ModelsManager.UProgModel;
        public new abstract TipoOggetto Tipo { get; }
        /// <summary>
        /// Intervals are in milliseconds: 900000 is 15 minutes and 10000 is 10 seconds. The timers
        /// are static and shared by all forms, and each OnCreate starts them and attaches its own
        /// handlers.
        /// </summary>
        private static System.Timers.Timer refreshlicenza = new System.Timers.Timer(900000);
        private static System.Timers.Timer refreshlUprog = new System.Timers.Timer(10000);

        public abstract int ContentView { get; }

        public abstract void OnLoad();

        public bool NascondiEccezioni { get; set; }

        SitoViewModel model = ModelsManager.SitoModel;


        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);


            SetContentView(ContentView);
            // Set early because NavigationManager and mostraInfo read the current activity.
            ProgramManagerBase.ActivityCorrente = this;

            // The alert is posted with RunOnUiThread so an error can be reported from any thread.
            // NascondiEccezioni lets a page silence these alerts.
            ErroreManager.ErroreAvvenuto = (ex) =>
            {
                if (ex != null && !NascondiEccezioni)
                {
                    RunOnUiThread(() => MostraAlert(ex.Message));
                }                    
            };

            tempoRimanenteOffline = FindViewById<TextView>(Resource.Id.textRimaste);
            connectUprog = FindViewById<ImageButton>(Resource.Id.ImageButtonConnectUprog);
            refreshlicenza.Start();
            refreshlUprog.Start();
           // The licence key is requested at creation only when navigation has just gone to the
           // login page with no parameter. Otherwise the request waits for the licence timer.
           if (NavigationManager.Current == typeof(LoginPage) && NavigationManager.Parametro == null)
           {
               UpDateInfo();// call webservice x request key 
           }
            mostraInfo();
            mostraUprog();
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so views are touched
            // only inside RunOnUiThread.
            refreshlicenza.Elapsed += (oo, ee) => RunOnUiThread(() => { UpDateInfo(); mostraInfo(); }); //call UpDateInfo() x request key (if authenticate exist) 
            refreshlUprog.Elapsed += (oo, ee) => RunOnUiThread(() => { mostraUprog(); });
            TextView txtTipoElementoSelezionato = FindViewById<TextView>(Resource.Id.txtTipoElementoSelezionato);

            if (txtTipoElementoSelezionato != null)
                txtTipoElementoSelezionato.Text = Costanti.NomeApplicazione + ": " + Tipo.ToString().Traduci();

            // Phones are locked to portrait and larger screens to landscape. IsOrizzontale records
            // the choice, and the menu code below uses it to decide whether to shorten the
            // username.
            if (IsPhone()) 
            {
                TELVIDEX.Ubase.UI.Controls.Managers.ProgramManager.IsOrizzontale = false;
                RequestedOrientation = global::Android.Content.PM.ScreenOrientation.Portrait;
            }
            else
            {
                TELVIDEX.Ubase.UI.Controls.Managers.ProgramManager.IsOrizzontale = true;
                RequestedOrientation = global::Android.Content.PM.ScreenOrientation.Landscape;
            }

            // dropdown works
            ImageButton settingsform = FindViewById<ImageButton>(Resource.Id.ImageButtonSettingsForm);

            PopupMenu dropDownSettings = new PopupMenu(this, settingsform);
            dropDownSettings.Inflate(Resource.Menu.menu_main);

            dropDownSettings.MenuItemClick += (s1, arg1) =>
            {
                switch (arg1.Item.ItemId)
                {
                    case Resource.Id.menu_main_save:
                        save_Click(null, null);
                        break;
                    case Resource.Id.menu_main_settings:
                        NavigationManager.Naviga(typeof(ImpostazioniPage));
                        break;
                    case Resource.Id.menu_main_cloud:
                            NavigationManager.Naviga(typeof(CloudLoginPage));
                        break;
                    case Resource.Id.menu_main_logout:
                        ProgramManager.Esci();
                        break;

                }
                Console.WriteLine("{0} selected", arg1.Item.TitleFormatted);
            };
            dropDownSettings.DismissEvent += (s2, arg2) =>
            {
                Console.WriteLine("menu dismissed");
            };

            settingsform.Click += (s, arg) =>
            {
                    // popup/dialog
                 var itemsave = dropDownSettings.Menu.FindItem(Resource.Id.menu_main_save);
                 var itemimpostazioni = dropDownSettings.Menu.FindItem(Resource.Id.menu_main_settings);
                 var itemcloud = dropDownSettings.Menu.FindItem(Resource.Id.menu_main_cloud);
                // The menu items are updated on every click, so they reflect the current settings,
                // demo mode and page.
                string logoCloud = "";

                if (!ProgramManager.IsOrizzontale)
                {
                    if (ImpostazioniManager.Impostazioni.CloudUsername != null)
                    {
                        logoCloud = ImpostazioniManager.Impostazioni.CloudUsername;
                        // In portrait a long cloud username is cut to 7 characters plus "...", so
                        // "abcdefghij" becomes "abcdefg...".
                        if (logoCloud.Length > 7) logoCloud = logoCloud.Substring(0, 7) + "...";
                    }
                }
                else
                {
                    logoCloud = ImpostazioniManager.Impostazioni.CloudUsername;
                }

                // visibility
                    itemsave.SetVisible(!ProgramManager.IsDemo);
                    // A null username adds nothing after the space in the title.
                    itemcloud.SetTitle(GetString(Resource.String.menu_main_cloud) + " " + logoCloud);
                itemcloud.SetVisible(ImpostazioniManager.Impostazioni.Cloud);

                //esci
                if (Tipo == TipoOggetto.Login || Tipo == TipoOggetto.Settings || Tipo == TipoOggetto.CloudLogin || Tipo == TipoOggetto.CloudImporta)
                {
                    itemsave.SetVisible(false);
                    itemimpostazioni.SetVisible(false);
                    itemcloud.SetVisible(false);
                }

                    dropDownSettings.Show();             
            };


            // Subclass setup runs after the common header is ready. IsBack is cleared only
            // afterwards, so OnLoad can still tell whether the page was reached through Back.
            OnLoad();
            NavigationManager.IsBack = false;
            connectUprog.Click += delegate
            {
                NavigationManager.Naviga(typeof(UProgBottoniPage));
            };
           

        }


        /// <summary>
        /// Shows a cancelable alert titled with the app name. An OK button is added only when
        /// okAction is given; without one the dialog is closed by cancelling. The text is passed
        /// through Funzioni.Tronca with a limit of 500.
        /// </summary>
        public void MostraAlert(string testo, int icona = Resource.Drawable.warning, Action okAction = null)
        {
            var dlg = new AlertDialog.Builder(this).Create();
            dlg.SetTitle(Costanti.NomeApplicazione);
            dlg.SetCancelable(true);
            if (okAction != null)
            {
                dlg.SetButton("OK", (o, evt) =>
               {
                   okAction();
               });
            }
         
            dlg.SetMessage(Funzioni.Tronca(testo, 500));
            dlg.SetIcon(icona);
            dlg.Show();

        }

        /// <summary>
        /// Classifies the device by its screen diagonal in density-independent pixels, and anything
        /// below 1150 dp counts as a phone. Example: 360x640 dp gives about 734 dp, a phone, while
        /// 1280x800 dp gives about 1509 dp, a tablet.
        /// </summary>
        public bool IsPhone()
        {          
            var metrics = new global::Android.Util.DisplayMetrics();
            var display = this.WindowManager.DefaultDisplay;

            display.GetMetrics(metrics);
            float widthInDp = metrics.WidthPixels / metrics.Density;
            float heightInDp = metrics.HeightPixels / metrics.Density;

            float screenSizeMin = 1150;

            double diagonaleDp = Math.Sqrt(Math.Pow(widthInDp, 2) + Math.Pow(heightInDp, 2));

            return diagonaleDp < screenSizeMin;
        }

        /// <summary>
        /// Replaces the default behaviour, so Back goes to the page NavigationManager picks for the
        /// current one.
        /// </summary>
        public override void OnBackPressed()
        {
            NavigationManager.Back();
        }

        /// <summary>
        /// Validates and stores all sites, or only the synced ones when cloud is on, and does
        /// nothing in demo mode. The first site that fails validation stops the loop with a toast
        /// carrying its ID, and nothing is stored.
        /// </summary>
        public virtual void save_Click(object sender, EventArgs e)
        {
            if (ProgramManager.IsDemo) return;
            IEnumerable<Sito> items = model.Items;

            if (ImpostazioniManager.Impostazioni.Cloud)
            {
                items = model.Items.Where(x => x.CloudStato == CloudStatoSync.SyncOn);
            }

            foreach (Sito item in items)
            {
                if (!model.Valida(item, this))
                {
                    Toast.MakeText(this, " (" + GetString(Resource.String.msgNode) + 
                        " " + item.ID + ")", ToastLength.Long).Show();
                    return;
                }
            }

            // A successful save is followed by a cloud check and a confirmation toast.
            StorageManager.Salva(items);

            TELVIDEX.Andorid.Ubase.UI.ViewModel.ModelsManager.CloudModel.Check();

            var message = GetString(Resource.String.DatiSalvati);
            Toast.MakeText(this, message, ToastLength.Long).Show();

        }
        
     
        /// <summary>
        /// Called at creation and then every 10 seconds by the UProg timer.
        /// </summary>
        public void mostraUprog()
        {
            if (modelUprog.IsConnesso)
            {
                connectUprog.Visibility = (ViewStates.Visible);
            }
            else
            {
                connectUprog.Visibility = (ViewStates.Gone);
            }
            
        }

        public void mostraInfo()
        {
            // In the Expire state the label shows the time still allowed offline, which is the
            // hour limit minus the time already spent without internet. Example: with a 48 hour
            // limit and 10 hours offline, the text receives the TimeSpan 1.14:00:00.
            if (ImpostazioniManager.Impostazioni.Stato == StatoOperazione.Expire.ToString())
            {

                TimeSpan passate = TimeSpan.FromHours(TELVIDEX.Ubase.Utility.Costanti.maxOreSenza) - ImpostazioniManager.Impostazioni.SenzaInternet;
                this.tempoRimanenteOffline.Visibility = (ViewStates.Visible);
                this.tempoRimanenteOffline.Text = string.Format(Testi.ExceptionAttivazioneConnessione, passate);
            }
            if (ImpostazioniManager.Impostazioni.Stato == StatoOperazione.DemoOperative.ToString())
            {
                // The demo notice is not written on the activation page.
                if (ProgramManagerBase.ActivityCorrente.GetType() != typeof(AttivazionePage))
                {
                    this.tempoRimanenteOffline.Text = Testi.ExpireDemo;
                }

            }
            else { this.tempoRimanenteOffline.Visibility = (ViewStates.Gone); }
        }

        /// <summary>
        /// Skipped while the discovery model has a command running. The state is set to Expire
        /// before the web service call, so it stays Expire if GetChiave throws; otherwise it
        /// becomes the state returned.
        /// </summary>
        public void UpDateInfo()
        {
            
            if (!ModelsManager.DiscoveryModel.CommandBusy)
            {
                ImpostazioniManager.Impostazioni.Stato = StatoOperazione.Expire.ToString();
                // Taken from the Bluetooth connector settings and passed as the MAC argument of
                // the key request.
                string wifimac = ConnectorManager.BlueTooth.Impostazioni.MAC;
                CloudRisposta r = WsCloud.GetChiave(AttivazioneManager.Username, AttivazioneManager.Password, wifimac, System.Environment.MachineName, AttivazioneManager.CodiceCD, AttivazioneManager.SerialNumber);
                ImpostazioniManager.Impostazioni.Stato = r.Stato.ToString();
            }
        }

    }
}
