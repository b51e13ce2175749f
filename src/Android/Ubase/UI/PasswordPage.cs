/*
 * Changes the app password. The current password must match the stored one, and the new one must
 * be typed twice the same and must not be empty. On success the new value is saved through
 * ImpostazioniManager, the login state is reset and the user is sent to LoginPage.
 */
using System;
using Android.App;

using TELVIDEX.Android.Managers;
using TELVIDEX.Android.Ubase.UI.Controlli;
using TELVIDEX.Android.Ubase.UI.Entita;
using TELVIDEX.Android.Ubase.UI.Managers;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.UI.Controls.Managers;


namespace TELVIDEX.Android.Ubase.UI
{
    [Activity]
    public class PasswordPage : BaseForm
    {
        public override TipoOggetto Tipo => TipoOggetto.PasswordPage;

        public static TipoLogin TipoLog { get; set; }

        public override int ContentView => Resource.Layout.PasswordPage;

        private global::Android.Widget.Button confermaButton;
        private global::Android.Widget.TextView outputLabel;
        private ControlTextBox passwordTextBox;
        private ControlTextBox passwordNuovaTextBox;
        private ControlTextBox passwordConfermaTextBox;

        public override void OnLoad()
        {
            this.confermaButton = FindViewById<global::Android.Widget.Button>(Resource.Id.confermaButton);
            this.outputLabel = FindViewById<global::Android.Widget.TextView>(Resource.Id.lblMessage);
            this.passwordTextBox = new ControlTextBox(this, Resource.Id.passwordTextBox, GetString(Resource.String.password));
            this.passwordNuovaTextBox= new ControlTextBox(this, Resource.Id.passwordNuovaTextBox, GetString(Resource.String.cambio_password));
            this.passwordConfermaTextBox = new ControlTextBox(this, Resource.Id.passwordConfermaTextBox, GetString(Resource.String.conferma_password));
            this.passwordTextBox.IsPassword = true;
            this.passwordTextBox.Edit(true);

            this.passwordNuovaTextBox.IsPassword = true;
            this.passwordNuovaTextBox.Edit(true);

            this.passwordConfermaTextBox.IsPassword = true;
            this.passwordConfermaTextBox.Edit(true);           
            confermaButton.Click += delegate
            {

                // A null entry becomes an empty string so the upper-case comparison below cannot
                // fail on it.
                string valore = passwordTextBox.Valore;
                if (String.IsNullOrEmpty(valore))
                {
                    valore = "";
                }

                string password = ImpostazioniManager.Impostazioni.Password;
                // The comparison ignores case, so the current password is accepted in any letter
                // case. Without a stored password (set by the activation) no entry matches.
                if (password == null || valore.ToUpper() != password.ToUpper())
                {
                    outputLabel.Text = "* " + GetString(Resource.String.pocedure_login_passwordPage2);
                    return;
                }

                // The checks run in this order, so two empty new fields pass the match check and
                // are then turned away by the emptiness check.
                if (passwordConfermaTextBox.Valore != passwordNuovaTextBox.Valore)
                {
                    outputLabel.Text = "* " + GetString(Resource.String.pocedure_login_passwordPage1);
                    return;
                }

                if (String.IsNullOrEmpty(passwordConfermaTextBox.Valore))
                {
                    outputLabel.Text = "* " + GetString(Resource.String.pocedure_login_passwordPage3);
                    return;
                }

                // The new password is stored exactly as typed; only the comparison on later
                // changes ignores case.
                ImpostazioniManager.Impostazioni.Password = passwordNuovaTextBox.Valore;
                ImpostazioniManager.Salva();

                // Login state is cleared before going to LoginPage, so the session does not stay
                // logged in under the old password.
                ProgramManager.IsLoggedIn = false;
                ProgramManager.LoginTipo = TipoLogin.Nessuno;

                NavigationManager.Naviga(typeof(LoginPage));
            };
        }
    }
}
