/*
 * Edits one integer logic parameter, taken from the shared EditViewModel, with a seek bar and plus
 * and minus buttons. OnLoad fills the labels and wires the handlers, but all three controls stay
 * disabled until the edit button is toggled. While editing, a 200 ms System.Timers timer refreshes
 * the value label. When editing is turned off, the slider's value is written into the parameter,
 * NavigationManager.Azione is set to "Conferma", and the page goes back.
 */
using System;

using Android.Widget;

using TELVIDEX.Android.Ubase.UI.Adapters;
using TELVIDEX.Android.Ubase.UI.Controlli;
using TELVIDEX.Android.Ubase.UI.Entita;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.Manager;
using TELVIDEX.Ubase.UI.ViewModel;

using Timers = System.Timers;
using Android.App;
using TELVIDEX.Android.Ubase.UI.Managers;
using TELVIDEX.Ubase.UI.Controls.Managers;

using static TELVIDEX.Ubase.Utility.Funzioni;

namespace TELVIDEX.Android.Ubase.UI
{
    [Activity]
    public class EditParametroLogicaPage : BaseForm
    {
        public override TipoOggetto Tipo => TipoOggetto.EditParametroLogica;

        public override int ContentView => Resource.Layout.EditParametroLogicaPage;

        /// <summary>
        /// This is the model's own object, so a value written to it at the end of editing changes
        /// the model's object.
        /// </summary>
        private ParametroLogica parametro;

        /// <summary>
        /// This is read when the activity object is built, so ProgramManager.EditViewModel and its
        /// ParametroLogica must be set before this page is opened.
        /// </summary>
        private EditViewModel model = ProgramManager.EditViewModel;
        private ControlEditButton editButton;

        private TextView lblNome;
        private TextView lblMin;
        private TextView lblMax;
        private TextView lblValore;

        private SeekBar valoreSeeker;
        private Button menoButton;
        private Button piuButton;
        /// <summary>
        /// Elapsed runs on a thread-pool thread, which is why MostraValore goes through
        /// RunOnUiThread.
        /// </summary>
        private Timers.Timer timer = new Timers.Timer(200);

        protected override void OnDestroy()
        {
            // Leaving with Back while editing never ends the edit, so the timer stops here.
            timer.Stop();
            base.OnDestroy();
        }

        public override void OnLoad()
        {
            parametro = model.ParametroLogica;
            // The parameter's Tipo is published through NavigationManager.Parametro for as long as
            // this page is shown.
            NavigationManager.Parametro = parametro.Tipo;



            editButton = new ControlEditButton(this, Resource.Id.editParametriLogica);
            lblNome = FindViewById<TextView>(Resource.Id.nomeParametro);
            lblMin = FindViewById<TextView>(Resource.Id.labelMin);
            lblMax = FindViewById<TextView>(Resource.Id.labelMax);
            lblValore = FindViewById<TextView>(Resource.Id.labelValore);
            valoreSeeker = FindViewById<SeekBar>(Resource.Id.valore);
            piuButton = FindViewById<Button>(Resource.Id.piuButton);
            menoButton = FindViewById<Button>(Resource.Id.menoButton);

            lblNome.Text = parametro.Descrizione;
            lblMin.Text = GetString(Resource.String.minimo)+": "+ parametro.Min.ToString();
            lblMax.Text = GetString(Resource.String.massimo) + ": " + parametro.Max.ToString();
            piuButton.Text = "+";
            menoButton.Text = "-";

            // The buttons and the seek bar stay disabled until AbilitaModifica enables them.
            piuButton.Enabled = false;
            menoButton.Enabled = false;

            // The seek bar starts at 0, so values under Min are pushed back up in ProgressChanged.
            valoreSeeker.Max = parametro.Max;
            // The ProgressChanged handler is not attached yet, so a stored value below Min is
            // shown as it is until the slider first moves.
            valoreSeeker.Progress = Converter.ToInt32(parametro.Valore);

            valoreSeeker.Enabled = false;

            MostraValore();

            // The label is refreshed every 200 ms while editing instead of on each change.
            this.timer.Elapsed += delegate
            {
                MostraValore();
            };




           bool updating=false;

            valoreSeeker.ProgressChanged += delegate
            {

                if (!updating)
                {

                    // Setting Progress here fires ProgressChanged again; the second pass finds the
                    // value in range.
                    if (valoreSeeker.Progress < parametro.Min)
                    {
                        valoreSeeker.Progress = parametro.Min;

                    }

                    if (valoreSeeker.Progress > parametro.Max)
                    {
                        valoreSeeker.Progress = parametro.Max;

                    }

                }
                updating = false;

            };

            editButton.Click += delegate
            {
                AbilitaModifica();
            };

            piuButton.Click += delegate
            {
                valoreSeeker.Progress++;
            };

            menoButton.Click += delegate
            {
                // Like the plus button, this goes through ProgressChanged. For example, with Min 5
                // and Progress 5, pressing minus gives 4, and the handler sets it back to 5.
                valoreSeeker.Progress--;

            };
        }

        private void MostraValore()
        {
            RunOnUiThread(() =>
            {
                // The label reads the seek bar, not the parameter, so it shows the value being
                // edited before it is saved.
                lblValore.Text = GetString(Resource.String.valore) + @" : " + valoreSeeker.Progress;
            });

        }

        private void AbilitaModifica()
        {
            // Started on both toggles; when editing ends it is stopped right after.
            timer.Start();
            // The state reported by the edit button decides whether editing is switched on or
            // finished.
            bool abilitata = editButton.IsEdit;

            valoreSeeker.Enabled = abilitata;
            piuButton.Enabled = abilitata;
            menoButton.Enabled = abilitata;

            if (!abilitata)
            {
                timer.Stop();

                // The value is written back only when editing is turned off.
                parametro.Valore = valoreSeeker.Progress;

                // Azione is set before Back is called, so it is already in place when navigation
                // returns.
                NavigationManager.Azione = "Conferma";

                NavigationManager.Back();
            }
        }
    }
}
