/*
 * Drives the settings screen, whose four tabs cover general settings, connections, UProg device
 * and cloud account. OnLoad binds the views, fills them from the shared settings object and the
 * active connector, and wires every click handler. Connector choice, the saved address list and
 * the UProg target are changed in place on shared managers and are written to storage only when
 * the save button is pressed. The save handler then fires the cloud login, which goes through the
 * static Accedi and ImpostaCredenziali helpers; the logout handler also uses ImpostaCredenziali.
 * OnLoad raises the discovery model's busy flag and OnBackPressed clears it again.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using TELVIDEX.Android.Ubase.UI.Adapters;
using TELVIDEX.Android.Ubase.UI.Controlli;
using TELVIDEX.Android.Ubase.UI.Entita;
using TELVIDEX.Android.Ubase.UI.Managers;
using System.Collections.Generic;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Andorid.Ubase.UI.ViewModel;
using TELVIDEX.Ubase.Manager;
using TELVIDEX.Ubase.Utility;
using TELVIDEX.Android.Cloud.Client;
using TELVIDEX.Ubase.Cloud.Client;
using TELVIDEX.Ubase.Traduzioni;
using TELVIDEX.Ubase.UI.Controls.Managers;
using TELVIDEX.Android.Managers;
using Android.Graphics;

namespace TELVIDEX.Android.Ubase.UI
{
    [Activity]
    public class ImpostazioniPage : BaseForm
    {
        /// <summary>
        /// Settings of the connector picked last in the TCP or BT layout; its extended description
        /// fills lbldesc.
        /// </summary>
        private TELVIDEX.Ubase.Entita.Connettore connettoreimpostazioni;
        private ListView UprogListView;
        private ListView IPListView;        //list IPv4 recent
        private CheckBox ricordaCheckBox, chkTCP, chkBT;
        private EditText usernameTextBox, passwordTextBox;
        private EditText ipTextBox, pwsTextBox, ipPortaTextBox;
        private Button logInButton;
        private Button logOutButton;
        private Button addIP;
        private Button delIP;

        private ControlTabItem TabImpostazioni;
        private ControlTabItem TabConnessioni;
        private ControlTabItem TabUProg;
        private ControlTabItem Tabcloud;

        /// <summary>
        /// LayoutDesc and LayoutRange start hidden and appear when a connector layout is clicked;
        /// LayerCloud and LayerUprog are hidden in demo mode by GeneraTabs.
        /// </summary>
        LinearLayout LayoutDesc, LayoutRange, LayoutTcp, LayoutBT, LayoutListaIP, LayerCloud,LayerUprog;
        TextView lbltitolo, lbldesc, CloudpasswordLabelError;

        /// <summary>
        /// Rebuilt on every MostraIPListView call instead of being refilled.
        /// </summary>
        IPAdapter ipadapter;

        public override TipoOggetto Tipo
        {
            get { return TipoOggetto.ImpostazioniPage; }
        }

        public override int ContentView
        {
            get { return Resource.Layout.ImpostazioniPage; }
        }

        /// <summary>
        /// Clears the busy flag set in OnLoad before leaving, so the discovery model is not left
        /// marked busy after this page closes.
        /// </summary>
        public override void OnBackPressed()
        {
            ModelsManager.DiscoveryModel.CommandBusy = false;
            NavigationManager.Back();
        }

        public override void OnLoad()
        {
            // Makes sure a Connettore exists, because its MAC is read further down and the save
            // handler checks it.
            if (impostazioni.Connettore == null)
            {
                impostazioni.Connettore = new TELVIDEX.Ubase.Entita.Connettore();
            }
            ModelsManager.DiscoveryModel.CommandBusy = true;
            TabImpostazioni = new ControlTabItem(this, Resource.Id.TabPageImpostazioni, GetString(Resource.String.settings_page));
            TabConnessioni = new ControlTabItem(this, Resource.Id.TabConn, GetString(Resource.String.connections));
            TabUProg = new ControlTabItem(this, Resource.Id.TabPageUProg, GetString(Resource.String.UProg));
            Tabcloud = new ControlTabItem(this, Resource.Id.TabCloud, GetString(Resource.String.cloud));

            var btnSavePreference = FindViewById<Button>(Resource.Id.buttonSavePref);
            var btneula = FindViewById<Button>(Resource.Id.buttoneula);
            addIP = FindViewById<Button>(Resource.Id.buttonaddip);         //addIP
            ipTextBox = FindViewById<EditText>(Resource.Id.ipaddress);      //addIP ip
            pwsTextBox = FindViewById<EditText>(Resource.Id.password);      //addIP pw
            ipPortaTextBox = FindViewById<EditText>(Resource.Id.ipport);      //addIP port
            IPListView = FindViewById<ListView>(Resource.Id.impIPListView);	//salvati ip e password
            // Shows the saved addresses of whichever connector is active now; the connector switch
            // below reloads the list for the connector actually selected.
            MostraIPListView(ConnectorManager.Attivo.Impostazioni.RangeItems);
            lbltitolo = FindViewById<TextView>(Resource.Id.textViewLibraryVersionAndroidPaketa);
            CloudpasswordLabelError = FindViewById<TextView>(Resource.Id.passwordLabelError);
            var btnpass = FindViewById<Button>(Resource.Id.buttonpass);
            CloudpasswordLabelError.Text = "";
            chkBT = FindViewById<CheckBox>(Resource.Id.chkbox_bt);		//attiva BT solo uprog
            chkTCP = FindViewById<CheckBox>(Resource.Id.chkbox_tcp);   //attiva TCP solo uprog
            LayoutBT = FindViewById<LinearLayout>(Resource.Id.layoutBT);
            LayoutTcp = FindViewById<LinearLayout>(Resource.Id.layoutTCP);
            LayoutDesc = FindViewById<LinearLayout>(Resource.Id.layoutDesc);
            LayoutRange = FindViewById<LinearLayout>(Resource.Id.layoutRange);
            lbldesc = FindViewById<TextView>(Resource.Id.txtDesc);
            LayerCloud = FindViewById<LinearLayout>(Resource.Id.layercloud);
            LayerUprog = FindViewById<LinearLayout>(Resource.Id.layerUprog);
            // Both panels stay hidden until one of the connector layouts is clicked, either by the
            // user or by the automatic click further down.
            LayoutDesc.Visibility = ViewStates.Gone;
            LayoutRange.Visibility = ViewStates.Gone;
            
            chkBT.Checked = impostazioni.AttivaBT;
            chkTCP.Checked = impostazioni.AttivaTCP;

            usernameTextBox = FindViewById<EditText>(Resource.Id.usernameText);
            passwordTextBox = FindViewById<EditText>(Resource.Id.passwordText);
            ricordaCheckBox = FindViewById<CheckBox>(Resource.Id.ricordaCheckBox);
            logInButton = FindViewById<Button>(Resource.Id.butLoginCloud);
            logOutButton = FindViewById<Button>(Resource.Id.butLogOutCloud);

            var prodotto = FindViewById<TextView>(Resource.Id.textproduttore);
            // Appends the device MAC on a new line after the text the layout already holds.
            prodotto.Text += "\r\n" + impostazioni.Connettore.MAC;
            var prodottoCodice = FindViewById<TextView>(Resource.Id.edtscadenza);
            // An empty activation code is shown as a free demo; otherwise the code follows the
            // label.
            if (AttivazioneManager.CodiceCD == "")
            {
                prodottoCodice.Text += ": Free Demo";
            }
            else
            {
                prodottoCodice.Text += ": " + AttivazioneManager.CodiceCD;
            }  
            var txtlibver = FindViewById<TextView>(Resource.Id.textLibraryVersionBlindSuiteExtendedProduct);
            txtlibver.Text = Costanti.NomeApplicazione + ": " + Costanti.Versione;

            var UprogList = FindViewById<TextView>(Resource.Id.buttonImpRefresh);
            var pressRefreshList = FindViewById<Button>(Resource.Id.btnDiscovery);
            var chkSoloRiceventi = FindViewById<CheckBox>(Resource.Id.chkbox_soloriceventi);

            // The UProg connector type is reset to BT_SPP on every load; saving with a selected
            // item replaces it with that item's own connector type.
            impostazioni.UProgConnettore = TipoConnettore.BT_SPP;
            var salvaUri = impostazioni.UProgURI;
            var salvaNome = impostazioni.UProgName;
            UprogList.SetBackgroundColor(Color.LightGray);

            // Builds the tab strip and opens the general settings tab first.
            GeneraTabs(TabImpostazioni);

            // With a saved URI, a one-item list is rebuilt from the saved name and URI, so the
            // current target shows and can be saved again without running discovery.
            if (!string.IsNullOrEmpty(salvaUri))
            {
                model.ItemCorrente = new Impianto() { Nome = salvaNome, Uri = salvaUri };
                model.Items = new List<Impianto>() { model.ItemCorrente };
                UprogList.Text = model.ItemCorrente.Nome;
            }
            chkSoloRiceventi.Checked = impostazioni.SoloRiceventi;

            btnpass.Click += delegate
            {
                NavigationManager.Naviga(typeof(PasswordPage));
            };
            btneula.Click += delegate
            {
                NavigationManager.Naviga(typeof(EulaPage));
            };
            // Choosing TCP shows both the description and the address range panel, switches the
            // global active connector and reloads the address list from its RangeItems.
            LayoutTcp.Click += delegate
            {
                LayoutDesc.Visibility = ViewStates.Visible;
                LayoutRange.Visibility = ViewStates.Visible;
                ConnectorManager.Attivo = ConnectorManager.TCP;
                connettoreimpostazioni = ConnectorManager.Attivo.Impostazioni;
                MostraIPListView(ConnectorManager.Attivo.Impostazioni.RangeItems);
                lbldesc.Text = connettoreimpostazioni.DescrizioneEstesa;
            };
            // Choosing Bluetooth shows the description but hides the address range panel.
            LayoutBT.Click += delegate
            {
                LayoutDesc.Visibility = ViewStates.Visible;
                LayoutRange.Visibility = ViewStates.Gone;
                ConnectorManager.Attivo = ConnectorManager.BlueTooth;
                connettoreimpostazioni = ConnectorManager.Attivo.Impostazioni;
                MostraIPListView(ConnectorManager.Attivo.Impostazioni.RangeItems);
                lbldesc.Text = connettoreimpostazioni.DescrizioneEstesa;                
            };
            // Clicking either checkbox toggles its own tick and also selects that connector's
            // layout, so the panels and active connector follow the last box touched.
            chkBT.Click += delegate
            {
                LayoutBT.PerformClick();
            };
            chkTCP.Click += delegate
            {
                LayoutTcp.PerformClick();
            };
            // tutte le impostazioni dentro settings: after the handlers above, so the active
            // connector's description and addresses show at load
            switch (ConnectorManager.Attivo.Tipo)
            {
                // Replays the click for the connector already active so its panels and list are
                // shown at load; any other connector type leaves the panels hidden.
                case TipoConnettore.BT_SPP:
                    LayoutBT.PerformClick();
                    break;
                case TipoConnettore.TCP:
                    LayoutTcp.PerformClick();
                    break;
            }
            // The label turns green while discovery runs; the callback then shows the result.
            pressRefreshList.Click += delegate
            {
                UprogList.SetBackgroundColor(Color.LightGreen);
                // When discovery finds devices the first one becomes the current target, which the
                // save button then persists.
                model.DiscoveryCommand.Execute(null, () =>
                {
                    if (model.Items.Count() > 0)
                    {
                        model.ItemCorrente = model.Items.First();
                        UprogList.SetBackgroundColor(Color.LightGreen);
                        UprogList.Text = model.ItemCorrente.Nome;
                    }
                    else
                    {
                        // Red with an ellipsis marks a discovery that found nothing; ItemCorrente
                        // keeps its previous value.
                        UprogList.SetBackgroundColor(Color.Red);
                        UprogList.Text = "...";
                    }
                });
            };

#region salvataggio
            // The order matters: fields are copied into the settings object, then settings and
            // connector settings are saved, the language is applied, and finally a cloud login is
            // attempted.
            btnSavePreference.Click += delegate
            {
                if (impostazioni.Connettore != null)
                {
                    impostazioni.AttivaBT = chkBT.Checked;
                    impostazioni.Attiva485 = false; /*sempre false*/
                    impostazioni.AttivaTCP = chkTCP.Checked;
                }
                if (model.ItemCorrente != null)
                {
                    impostazioni.UProgURI = model.ItemCorrente.Uri;
                    impostazioni.UProgName = model.ItemCorrente.Nome;
                    impostazioni.UProgConnettore = model.ItemCorrente.TipoConnettore;
                    // The UProg model's Manager is dropped whenever a target item is saved.
                    ModelsManager.UProgModel.Manager = null;
                }
                impostazioni.SoloRiceventi = chkSoloRiceventi.Checked;
                ImpostazioniManager.Salva();
                ConnectorManager.SalvaImpostazioni();
                TraduzioniManager.Imposta(impostazioni.Lingua);
                // Reuses the login handler; with an empty username or password it returns without
                // doing anything, so saving still completes and shows the toast.
                logInButton.PerformClick();
                Toast.MakeText(this, GetString(Resource.String.saved), ToastLength.Long).Show();
            };
            // login/refresh cloud 
            logInButton.Click += delegate
            {
                // Both fields are required; nothing is shown when one is empty.
                if (string.IsNullOrEmpty(usernameTextBox.Text) || string.IsNullOrEmpty(passwordTextBox.Text))
                {
                    return;
                }

                // The remember checkbox decides whether the credentials are written to storage or
                // only kept in memory.
                if (Accedi(usernameTextBox.Text, passwordTextBox.Text, ricordaCheckBox.Checked))
                {
                    GeneraTabs(Tabcloud);
                    RefreshCloud();
                    CloudpasswordLabelError.Text = "";
                }
                else
                {
                    // Any failed login, whether there is no token or the token has an empty key,
                    // shows the same user error text.
                    CloudpasswordLabelError.Text = GetString(Resource.String.user_error);
                }
            };
            logOutButton.Click += delegate
            {
                // Clears the token, then blanks username, password and key and saves them, so the
                // cleared state also survives a restart.
                WsCloud.Token = null;
                ImpostaCredenziali("", "", "", true);
                GeneraTabs(Tabcloud);
                RefreshCloud();
            };
            // add su lista range
            addIP.Click += addIP_Click;
            // remove da lista range
            IPListView.ItemClick += (o, e) =>
            {
                // List entries are "ip:port" strings, the same form addIP_Click builds.
                selectedFromList = (string)IPListView.GetItemAtPosition(e.Position);
                // A tap on an entry removes it at once; delIP_Click reads selectedFromList instead
                // of its arguments, so nulls are passed.
                delIP_Click(null, null);
            };
#endregion
        }

        /// <summary>
        /// Field initializers run when the activity is constructed, before OnLoad, and hold
        /// references to the shared UProg model and settings object; changes made through them are
        /// made on those shared objects.
        /// </summary>
        TELVIDEX.Andorid.Ubase.UI.ViewModel.UProgViewModel model = ModelsManager.UProgModel;
        TELVIDEX.Android.Managers.Impostazioni impostazioni = ImpostazioniManager.Impostazioni;

        /// <summary>
        /// aggiunge ip su lista nel dialog 
        /// </summary>
        private void addIP_Click(object sender, System.EventArgs e)
        {
            // Creates the list on first use so the Add below has something to add to.
            if (ConnectorManager.Attivo.Impostazioni.RangeItems == null)
                ConnectorManager.Attivo.Impostazioni.RangeItems = new List<IpItem>();

            // Without an IP nothing is added; the port may be empty.
            if (!string.IsNullOrEmpty(ipTextBox.Text))
            {
                IpItem tmpitem = new IpItem();
                tmpitem.Ip = ipTextBox.Text + ":" + ipPortaTextBox.Text;
                tmpitem.pp = pwsTextBox.Text;

                // Duplicates are detected by Ip alone, so adding an existing address with a new
                // password keeps the old entry unchanged.
                if (ConnectorManager.Attivo.Impostazioni.RangeItems.FirstOrDefault(x => x.Ip == tmpitem.Ip) == null)
                    ConnectorManager.Attivo.Impostazioni.RangeItems.Add(tmpitem);

                MostraIPListView(ConnectorManager.Attivo.Impostazioni.RangeItems);
            }
        }
        /// <summary>
        /// Set by the list item tap just before delIP_Click runs.
        /// </summary>
        string selectedFromList;  // current ip selezionato dalla lista

        /// <summary>
        /// rimuove da lista su dialog, se visualizzato, o con click qualsiasi 
        /// </summary>
        private void delIP_Click(object sender, System.EventArgs e)
        {
            if (selectedFromList != null)
            {
                if (selectedFromList == null)
                    return;

                // The removed address and port are copied back into the text boxes, so the user
                // can edit them and add them again.
                string[] ipp = selectedFromList.Split(':');
                ipTextBox.Text = ipp[0];
                ipPortaTextBox.Text = ipp[1];
                // The entry is found by its full "ip:port" string; when no entry matches, the list
                // is left as it is and only redrawn.
                var IPdel = ConnectorManager.Attivo.Impostazioni.RangeItems.FirstOrDefault(x => x.Ip == selectedFromList);
                if (ConnectorManager.Attivo.Impostazioni.RangeItems != null && IPdel != null)
                    ConnectorManager.Attivo.Impostazioni.RangeItems.Remove(IPdel);

                MostraIPListView(ConnectorManager.Attivo.Impostazioni.RangeItems);
            }
        }

        /// <summary>
        /// recent IP, Uprogs, items
        /// </summary>
        private void MostraIPListView(IEnumerable<IpItem> item)
        {
            // A new adapter is bound each time, then the view is resized to fit every row, since
            // the list does not scroll on its own height.
            ipadapter = new IPAdapter(this, item);
            IPListView.Adapter = ipadapter;
            setListViewHeightBasedOnChildren(IPListView);
            ipadapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// Sets the list height from the row count: each row adds 85, plus one divider between each
        /// pair of rows.
        /// </summary>
        public static void setListViewHeightBasedOnChildren(ListView listView)
        {
            IListAdapter listAdapter = listView.Adapter;
            if (listAdapter == null)
                return;

            int totalHeight = 0;
            for (int i = 0; i < listAdapter.Count; i++)
            {
                View listItem = listAdapter.GetView(i, null, listView);
                listItem.Measure(0, 0);
                totalHeight += 85;
            }
            ViewGroup.LayoutParams parametri = listView.LayoutParameters;
            // E.g. 3 rows with divider height 2: 3 × 85 + 2 × 2 = 259; with no rows the height is
            // 0.
            parametri.Height = totalHeight + (listView.DividerHeight * Math.Max(listAdapter.Count - 1, 0));
            listView.LayoutParameters = parametri;
        }

        /// <summary>
        /// Each call builds a new tab container over the same layout and attaches a new click
        /// handler to it.
        /// </summary>
        private void GeneraTabs(ControlTabItem TabSelected)
        {
            var tabs = new ControlTabContainer(this, Resource.Id.TabLayout);
            tabs.Add(TabImpostazioni, TabConnessioni, TabUProg, Tabcloud);

            // Demo mode hides the cloud and UProg layers; otherwise both are shown.
            if (ProgramManager.IsDemo)
            {
                LayerCloud.Visibility = ViewStates.Gone;
                LayerUprog.Visibility = ViewStates.Gone;
            }
            else
            {
                LayerCloud.Visibility = ViewStates.Visible;
                LayerUprog.Visibility = ViewStates.Visible;
            }
            tabs.Select(TabSelected);

            // Login and logout buttons are hidden after each rebuild; RefreshCloud shows the
            // logout button again when a username is stored.
            logInButton.Visibility = ViewStates.Gone;
            logOutButton.Visibility = ViewStates.Gone;
            tabs.Click += delegate (object o, EventArgs e)
            {
                // Opening the cloud tab reloads the stored credentials; any other tab hides both
                // buttons.
                if ((o as ControlTabItem) == Tabcloud)
                {
                    RefreshCloud();
                }
                else
                {
                    logInButton.Visibility = ViewStates.Gone;
                    logOutButton.Visibility = ViewStates.Gone;
                }
            };
        }

        /// <summary>
        /// Fills the fields from stored settings; a stored username counts as logged in, which
        /// locks the fields and offers logout, while an empty one unlocks them and shows the
        /// remember checkbox.
        /// </summary>
        private void RefreshCloud()
        {
            usernameTextBox.Text = ImpostazioniManager.Impostazioni.CloudUsername;
            passwordTextBox.Text = ImpostazioniManager.Impostazioni.CloudPassword;
            if (!string.IsNullOrEmpty(usernameTextBox.Text))
            {
                ricordaCheckBox.Visibility = ViewStates.Gone;
                logOutButton.Visibility = ViewStates.Visible;
                usernameTextBox.Enabled = passwordTextBox.Enabled = false;
            }
            else
            {
                logOutButton.Visibility = ViewStates.Gone;
                ricordaCheckBox.Visibility = ViewStates.Visible;
                usernameTextBox.Enabled = passwordTextBox.Enabled = true;
            }
        }

        /// <summary>
        /// Logs in to the cloud and, when the account answers with its key, keeps the credentials.
        /// </summary>
        internal static bool Accedi(string user, string pass, bool salva)
        {
            // With no token or an empty key the method returns false and stored credentials are
            // left untouched.
            var token = WsCloud.Login(user, pass);
            if (token == null || string.IsNullOrEmpty(token.Chiave))
                return false;
            ImpostaCredenziali(user, pass, token.Chiave, salva);
            return true;
        }

        /// <summary>
        /// Stores the credentials, then refreshes storage, points the site directory at the account
        /// key and reloads the site list and cloud model, so the key must be set before those
        /// calls.
        /// </summary>
        internal static void ImpostaCredenziali(string user, string pass, string chiave, bool salva)
        {
            var settings = ImpostazioniManager.Impostazioni;
            settings.CloudUsername = user;
            settings.CloudPassword = pass;
            settings.CloudChiave = chiave;
            StorageManager.Refresh();
            StorageManager.DirectorySiti = settings.CloudChiave;
            ModelsManager.SitoModel.Items = StorageManager.Siti;
            ModelsManager.SitoModel.Refresh();
            ModelsManager.CloudModel.Check();

            // Without salva the new values live only in the in-memory settings and are lost unless
            // saved later.
            if (salva)
            {
                ImpostazioniManager.Salva();
            }
        }
    }
}
