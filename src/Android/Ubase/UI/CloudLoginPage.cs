/*
 * Binds the cloud account controls to the stored settings. OnLoad finds every view and then calls
 * MostraCloud, which fills the boxes from ImpostazioniManager.Impostazioni and switches the
 * controls by its Cloud flag. Log in hands the typed credentials and the remember choice to
 * ImpostazioniPage.Accedi, and redraws only when that returns true. Log out clears WsCloud.Token
 * and stores empty credentials through ImpostazioniPage.ImpostaCredenziali, then redraws. The
 * archive button leaves for CloudImportaPage.
 */
using System;
using Android.App;
using Android.Views;
using Android.Widget;

using TELVIDEX.Andorid.Ubase.UI.ViewModel;
using TELVIDEX.Android.Managers;
using TELVIDEX.Android.Ubase.UI.Entita;
using TELVIDEX.Android.Ubase.UI.Managers;
using TELVIDEX.Ubase.Cloud.Client;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.Manager;
using TELVIDEX.Ubase.Traduzioni;


namespace TELVIDEX.Android.Ubase.UI
{
    /// <summary>
    /// Cloud account, opened from the menu: log in and out as the cloud tab of the settings does,
    /// and, once logged in, go on to archive the local sites in the cloud (CloudImportaPage).
    /// </summary>
    [Activity]
    public class CloudLoginPage : BaseForm
    {
        #region Variabili

        private Button CloudArchiviaBtn;
        private Button logInButton;
        private Button logOutButton;
        private TextView titolbenvenutoCloud;
        private EditText usernameTextBox;
        private EditText passwordTextBox;
        private CheckBox ricordaCheckBox;
        private TextView CloudArchiviaLabel;

        #endregion

        public override TipoOggetto Tipo => TipoOggetto.CloudLogin;

        public override int ContentView => Resource.Layout.CloudLoginPage;

        public override void OnLoad()
        {
            this.CloudArchiviaBtn = FindViewById<Button>(Resource.Id.CloudArchiviaBtn);
            this.logInButton = FindViewById<Button>(Resource.Id.logInButton);
            this.logOutButton = FindViewById<Button>(Resource.Id.logOutButton);
            this.titolbenvenutoCloud = FindViewById<TextView>(Resource.Id.titolbenvenutoCloud);
            this.usernameTextBox = FindViewById<EditText>(Resource.Id.usernameTextBox);
            this.passwordTextBox = FindViewById<EditText>(Resource.Id.passwordTextBox);
            this.ricordaCheckBox = FindViewById<CheckBox>(Resource.Id.ricordaCheckBox);
            this.CloudArchiviaLabel = FindViewById<TextView>(Resource.Id.CloudArchiviaLabel);

            // All the views must be found before this first call, because MostraCloud writes to
            // each of them; the page opens in the state that the stored settings give.
            MostraCloud();

            #region Eventi bottoni

            logInButton.Click += delegate
            {
                // A missing username or password does nothing and shows no message.
                if (string.IsNullOrEmpty(usernameTextBox.Text) || string.IsNullOrEmpty(passwordTextBox.Text))
                {
                    return;
                }

                // The title shows the user_error string after a failure, and nothing is reloaded,
                // so the boxes keep what was typed.
                if (ImpostazioniPage.Accedi(usernameTextBox.Text, passwordTextBox.Text, ricordaCheckBox.Checked))
                {
                    // Redrawing reloads both boxes from the settings, so after a success they show
                    // the stored values rather than the typed ones.
                    MostraCloud();
                }
                else
                {
                    titolbenvenutoCloud.Text = GetString(Resource.String.user_error);
                }
            };

            logOutButton.Click += delegate
            {
                // The session token and the stored credentials are both cleared. The redraw then
                // reads back whatever the settings hold after ImpostaCredenziali, which decides
                // which branch of MostraCloud is shown.
                WsCloud.Token = null;
                ImpostazioniPage.ImpostaCredenziali("", "", "", true);
                MostraCloud();
            };

            CloudArchiviaBtn.Click += delegate
            {
                NavigationManager.Naviga(typeof(CloudImportaPage));
            };

            #endregion
        }

        /// <summary>
        /// A stored cloud username counts as logged in, as on the settings' cloud tab: the boxes are
        /// locked, Logout and Archive are shown.
        /// </summary>
        private void MostraCloud()
        {
            var impostazioni = ImpostazioniManager.Impostazioni;
            usernameTextBox.Text = impostazioni.CloudUsername;
            passwordTextBox.Text = impostazioni.CloudPassword;

            // Both branches come after the boxes are filled from the settings. When Cloud is
            // false, any stored username and password therefore still appear, but they can be
            // edited.
            if (impostazioni.Cloud)
            {
                titolbenvenutoCloud.Text = CloudString.Benvenuti + " " + impostazioni.CloudUsername;
                logInButton.Visibility = ViewStates.Gone;
                ricordaCheckBox.Visibility = ViewStates.Gone;
                logOutButton.Visibility = ViewStates.Visible;
                // The chained assignment shows or hides the archive button and its label together,
                // so the two never differ.
                CloudArchiviaBtn.Visibility = CloudArchiviaLabel.Visibility = ViewStates.Visible;
                usernameTextBox.Enabled = passwordTextBox.Enabled = false;
            }
            else
            {
                titolbenvenutoCloud.Text = "";
                logInButton.Visibility = ViewStates.Visible;
                ricordaCheckBox.Visibility = ViewStates.Visible;
                logOutButton.Visibility = ViewStates.Gone;
                CloudArchiviaBtn.Visibility = CloudArchiviaLabel.Visibility = ViewStates.Gone;
                usernameTextBox.Enabled = passwordTextBox.Enabled = true;
            }
        }
    }
}
