using System;
using Android.App;
using Android.Widget;

using TELVIDEX.Android.Ubase.UI.Entita;
using TELVIDEX.Android.Ubase.UI.Managers;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.Traduzioni;
using TELVIDEX.Ubase.Utility;


namespace TELVIDEX.Android.Ubase.UI
{
    /// <summary>
    /// Licence terms, opened from the settings. The acceptance is kept by AttivazioneManager, and
    /// Continue goes back to the settings only once the terms are accepted; Back stays here
    /// (NavigationManager).
    /// </summary>
    [Activity]
    public class EulaPage : BaseForm
    {
        #region Variabili

        private Button continuaButton;
        private TextView descrizioneLabel;
        private CheckBox accettoCheckBox;

        #endregion

        public override TipoOggetto Tipo => TipoOggetto.Eula;

        public override int ContentView => Resource.Layout.EulaPage;

        public override void OnLoad()
        {
            this.continuaButton = FindViewById<Button>(Resource.Id.continuaButton);
            this.descrizioneLabel = FindViewById<TextView>(Resource.Id.descrizioneLabel);
            this.accettoCheckBox = FindViewById<CheckBox>(Resource.Id.accettoCheckBox);

            // Testi has no EULA title, so titoloLabel keeps the layout text.
            this.descrizioneLabel.Text = Testi.EulaCondizioni;

            this.accettoCheckBox.Checked = AttivazioneManager.IsAccettato();
            this.continuaButton.Enabled = this.accettoCheckBox.Checked;

            accettoCheckBox.Click += delegate
            {
                // The check box value is stored and read back, so the button follows what was saved.
                continuaButton.Enabled = AttivazioneManager.IsAccettato(accettoCheckBox.Checked);
            };

            continuaButton.Click += delegate
            {
                if (!AttivazioneManager.IsAccettato())
                {
                    return;
                }

                NavigationManager.Naviga(typeof(ImpostazioniPage));
            };
        }
    }
}
