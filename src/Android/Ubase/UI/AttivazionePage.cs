using System;
using Android.App;
using Android.Views;
using Android.Widget;

using TELVIDEX.Android.Ubase.UI.Entita;
using TELVIDEX.Android.Ubase.UI.Managers;
using TELVIDEX.Android.Ubase.UI.ViewModel;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.IConnector;
using TELVIDEX.Ubase.Manager;
using TELVIDEX.Ubase.Traduzioni;
using TELVIDEX.Ubase.UI.Controls.Managers;
using TELVIDEX.Ubase.Utility;


namespace TELVIDEX.Android.Ubase.UI
{
    /// <summary>
    /// Activation, opened by the licence check (ProgramManager.ControllaLicenza). Activate sends
    /// the typed credentials through AttivazioneViewModel.LoginCommand; Continue checks the
    /// connection (CheckCommand) and goes on only once the app is activated. Back stays here
    /// (NavigationManager).
    /// </summary>
    [Activity]
    public class AttivazionePage : BaseForm
    {
        #region Variabili

        private AttivazioneViewModel model = new AttivazioneViewModel();

        private Button continuaButton;
        private Button attivaButton;
        private TextView titoloLabel;
        private EditText usernameTextBox;
        private EditText passwordTextBox;
        private EditText codiceTextBox;
        private EditText serialTextBox;
        private LinearLayout DemoPanel;
        private TextView outputLabel;

        #endregion

        public override TipoOggetto Tipo => TipoOggetto.Attivazione;

        public override int ContentView => Resource.Layout.AttivazionePage;

        public override void OnLoad()
        {
            this.continuaButton = FindViewById<Button>(Resource.Id.continuaButton);
            this.attivaButton = FindViewById<Button>(Resource.Id.attivaButton);
            this.titoloLabel = FindViewById<TextView>(Resource.Id.titoloLabel);
            this.usernameTextBox = FindViewById<EditText>(Resource.Id.usernameTextBox);
            this.passwordTextBox = FindViewById<EditText>(Resource.Id.passwordTextBox);
            this.codiceTextBox = FindViewById<EditText>(Resource.Id.codiceTextBox);
            this.serialTextBox = FindViewById<EditText>(Resource.Id.serialTextBox);
            this.DemoPanel = FindViewById<LinearLayout>(Resource.Id.DemoPanel);
            this.outputLabel = FindViewById<TextView>(Resource.Id.outputLabel);

            this.titoloLabel.Text = Testi.Attivazione ?? this.titoloLabel.Text;
            this.outputLabel.Text = "";

            // Nothing in the code turns demo mode on (ProgramManager.IsDemo), and leaving this page
            // without an activation would defeat the licence check, so the demo panel stays hidden.
            this.DemoPanel.Visibility = ViewStates.Gone;

            // The model reports its errors through ErroreManager; on this page they are shown in
            // outputLabel instead of an alert.
            ErroreManager.ErroreAvvenuto = (ex) =>
            {
                if (ex != null)
                {
                    RunOnUiThread(() => outputLabel.Text = ex.Message);
                }
            };

            #region Eventi bottoni

            continuaButton.Click += delegate
            {
                if (ProgramManager.IsActivated)
                {
                    NavigationManager.Naviga(typeof(HomePage));
                    return;
                }

                // CheckCommand reports a failure only as progress text, so the last text is kept
                // while the command runs.
                outputLabel.Text = "";
                var connettore = ConnectorManager.Attivo;
                string messaggio = null;
                ProgressHandler registra = (impianto, i, max, msg) => messaggio = msg;
                connettore.Progress += registra;
                model.CheckCommand.Execute(null, () =>
                {
                    connettore.Progress -= registra;
                    outputLabel.Text = model.IsConnesso ? Testi.CheckConnettivita + ": OK" : messaggio;
                });
            };

            attivaButton.Click += delegate
            {
                model.Username = usernameTextBox.Text;
                model.Password = passwordTextBox.Text;
                model.CodiceCD = codiceTextBox.Text;
                model.SerialNumber = serialTextBox.Text;

                outputLabel.Text = "";
                model.LoginCommand.Execute(null, () =>
                {
                    // A refusal has already written its reason through ErroreManager.
                    if (string.IsNullOrEmpty(outputLabel.Text))
                    {
                        outputLabel.Text = ProgramManager.IsActivated ? Testi.AttivazioneCorretta : Testi.AttivazioneErrore;
                    }
                });
            };

            #endregion
        }
    }
}
