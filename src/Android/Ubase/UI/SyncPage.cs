/*
 * Before opening a target page for the current site, asks whether to read ("LEGGI") or to
 * overwrite ("SCRIVI"). The target page type arrives as NavigationManager.Parametro and is opened
 * with one of those modes or with none. On load, the current site is swapped for its stored copy
 * while keeping the live connection fields. Its boards are then checked for edits made since their
 * last read. When those edits do not include the current board, the page navigates on at once
 * without asking.
 */
using System;
using System.Linq;
using System.Timers;

using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using TELVIDEX.Andorid.Ubase.UI.ViewModel;
using TELVIDEX.Android.Ubase.UI.Controlli;
using TELVIDEX.Android.Ubase.UI.Entita;
using TELVIDEX.Android.Ubase.UI.Managers;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.Manager;
using TELVIDEX.Ubase.UI.ViewModel;
using TELVIDEX.Ubase.Utility;
using static TELVIDEX.Ubase.Utility.Funzioni;

using Android.Content;
using Android.Content.PM;
using Android.Util;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Support.V7.App;

using TELVIDEX.Andorid.Ubase.UI;
using TELVIDEX.Android.Traduzioni;
using TELVIDEX.Ubase.UI.Controls.Managers;



namespace TELVIDEX.Android.Ubase.UI
{
    [Activity]
    public class SyncPage : BaseForm
    {

        public override TipoOggetto Tipo => TipoOggetto.SyncPage;

        public override int ContentView => Resource.Layout.SyncPage;

        private LinearLayout leggiButton;
        private LinearLayout sovrascriviButton;
        private TextView dettagliLabel;
        private ProgressBar myProgressBar;

        private ImpiantoViewModel model = ModelsManager.SitoModel.ImpiantoModel;

        /// <summary>
        /// Page type to open next, taken from the navigation parameter; null if the parameter is
        /// not a Type.
        /// </summary>
        private Type pagina;

        /// <summary>
        /// Ticks every 50 ms; its handler steps counter through the progress bar's range.
        /// </summary>
        System.Timers.Timer progressbarTimer = new System.Timers.Timer(50);

        int counter;

        /// <summary>
        /// Back is ignored while the discovery model reports a command in progress.
        /// </summary>
        public override void OnBackPressed()
        {
            if (!ModelsManager.DiscoveryModel.CommandBusy)
            {
                NavigationManager.Back();
            }
        }

        public override void OnLoad()
        {

            pagina = NavigationManager.Parametro as Type;

            this.leggiButton = FindViewById<LinearLayout>(Resource.Id.leggiButton);
            this.sovrascriviButton = FindViewById<LinearLayout>(Resource.Id.sovrascriviButton);
            this.dettagliLabel = FindViewById<TextView>(Resource.Id.dettaglilabel);

            this.myProgressBar = FindViewById<ProgressBar>(Resource.Id.myProgressBar);

            myProgressBar.Visibility = ViewStates.Gone;

            counter = 0;
            // Elapsed is raised on a thread-pool thread, so the bar is updated through
            // RunOnUiThread; counter wraps to 0 once it passes the bar's Max.
            progressbarTimer.Elapsed += delegate (object oo, ElapsedEventArgs ee)
            {
                counter ++;
                if (counter > myProgressBar.Max)
                {
                    counter = 0;
                }
                RunOnUiThread (()=>{
                    if (myProgressBar != null)
                        myProgressBar.Progress = counter;
                });

            };

            // The stored copy of the site replaces the current item, but the connection fields and
            // names from the live session are kept and written back onto it. A site made in this
            // session is not in the storage cache, and its item stays as it is.
            string vecchiaPassword = model.ItemCorrente.Password;
            string vecchiaPasswordIndice = model.ItemCorrente.PasswordIndice;
            string nomeCorrente = model.ItemCorrente.Nome;
            string uriCorrente=model.ItemCorrente.Uri;
            Connettore tmpConn = model.ItemCorrente.Connettore;
            model.ItemCorrente=StorageManager.CercaImpianto(model.ItemCorrente) ?? model.ItemCorrente;
            model.ItemCorrente.Uri = uriCorrente;
            model.ItemCorrente.Nome = nomeCorrente;
            model.ItemCorrente.Connettore = tmpConn;
            model.ItemCorrente.Password = vecchiaPassword;
            model.ItemCorrente.PasswordIndice = vecchiaPasswordIndice;
            
            // Set after the swap, so the flag lands on whichever object is now the current site.
            model.ItemCorrente.IsAcceso = true;

            // Offline sites skip the choice and go straight to the target page with no mode; the
            // checks below, which would navigate again, are not for them.
            if (model.ItemCorrente.TipoSito==TipoSito.Offline)
            {
                offline_Click(null,null);
                return;
            }

            leggiButton.Click += continua_Click;
            sovrascriviButton.Click += sovrascrivi_Click;

            if (model.ItemCorrente.Schede!=null && model.ItemCorrente.Schede.Count>0)
            {
                // A board counts as modified only when its last change is more than 5 seconds
                // after its last read, so 8 seconds later counts and 3 does not.
                var schedeModificate = model.ItemCorrente.Schede.Where(x => (x.SysUltimaModifica > x.SysUltimaLettura) && (x.SysUltimaModifica - x.SysUltimaLettura).TotalSeconds>5);

                // The choice is offered only when there are modified boards and the current board
                // is one of them. The site's last save then becomes the latest of their change
                // times, and the label lists those boards.
                if (schedeModificate.Count() > 0 && schedeModificate.Count(x => x.ID == model.SchedaModel.ItemCorrente.ID) == 1)
                {
                    model.ItemCorrente.UltimoSalvataggio=schedeModificate.Max(x => x.SysUltimaModifica);
                    dettagliLabel.Text = dettagliLabel.Text + " " + string.Join(" , ", schedeModificate.Select(x => x.ToString()));
                }
                else
                {
                    NienteDaAggiornare();
                }
            }
            else
            {
                NienteDaAggiornare();
                // Clearing the label here replaces the message that NienteDaAggiornare has just
                // set.
                dettagliLabel.Text = "";
            }
        }

        /// <summary>
        /// Shows that nothing changed, hides the overwrite option and moves straight on to the
        /// target page with no mode.
        /// </summary>
        private void NienteDaAggiornare()
        {

            dettagliLabel.Text = " * "+GetString(Resource.String.nessuna_modifica_impianto);
            sovrascriviButton.Visibility = ViewStates.Gone;
            offline_Click(null, null);
        }

        /// <summary>
        /// Opens the target page in overwrite mode; continua_Click below opens it in read mode.
        /// </summary>
        void sovrascrivi_Click(object sender, EventArgs e)
        {
            NavigationManager.Naviga(pagina, "SCRIVI");
        }

        void continua_Click(object sender, EventArgs e)
        {
            NavigationManager.Naviga(pagina, "LEGGI");
        }

        /// <summary>
        /// Used for offline sites and when there is nothing to update; the target page gets no mode
        /// parameter.
        /// </summary>
        void offline_Click(object sender, EventArgs e)
        {
            NavigationManager.Naviga(pagina);
        }

    }

}
