/*
 * Builds and shows a dialog that asks which kind of remote control to add, replace or clone, with
 * radio choices that depend on the mode string and the connection flag. The constructor does all
 * the work: it loads the layout, fills the radio group, wires Cancel, shows the dialog and then
 * wires OK. The caller subscribes to EventoOk and EventoCancel after construction, which is still
 * in time because both are raised only by later clicks. EventoOk receives the checked RadioButton
 * as sender, so the handler reads the choice from that button's Tag.
 */
using System;
using System.Text;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using TELVIDEX.Andorid.Ubase.UI.ViewModel;
using TELVIDEX.Ubase.Traduzioni;
using TELVIDEX.Ubase.Utility;
namespace TELVIDEX.Android.Ubase.UI.Controlli
{
    /// <summary>
    /// Used as a plain object: every view comes from the Dialog and every string from the Activity
    /// passed in, not from this class's own Activity lifecycle.
    /// </summary>
    public class AddtelecomandoPopUp : Activity
    {
        /// <summary>
        /// Created and shown by the constructor; a caller that handles EventoCancel must close it
        /// through this property, because Cancel then leaves it open.
        /// </summary>
        public Dialog Dialog { get; set; }
        /// <summary>
        /// tipo selects the choices: "NUOVO" gives one ETICHETTA option, plus UPROG1 to UPROG4,
        /// CLONEFILO and CLONERADIO when connesso is true; "SOSTITUISCI" and "CLONA" each give FILO
        /// and RADIO. Any other value adds no button, so OK can never report a choice.
        /// </summary>
        public AddtelecomandoPopUp(Activity context, bool connesso,string tipo)
        {

                Dialog = new Dialog(context);
                Dialog.SetContentView(Resource.Layout.TelecomandiAddPopupLayout);
                // Cancelable, so the back key dismisses the dialog without raising either event.
                Dialog.SetCancelable(true);

                //Recupero elementi del layout
                RadioGroup _radiogroup = Dialog.FindViewById<RadioGroup>(Resource.Id.radioCombinazione);
                Button m_btn_ok = Dialog.FindViewById<Button>(Resource.Id.m_btn_ok);
                Button m_btn_cancel = Dialog.FindViewById<Button>(Resource.Id.m_btn_cancel);
                TextView m_text_msg_info1 = Dialog.FindViewById<TextView>(Resource.Id.m_text_msg_info1);
                ImageView m_image_msg_info1 = Dialog.FindViewById<ImageView>(Resource.Id.m_image_msg_info1);
                // The icon is looked up by resource name at run time in the caller's package
                // rather than through a compiled resource id.
                m_image_msg_info1.SetImageResource(context.Resources.GetIdentifier("drawable/telecomando", null, context.PackageName));
                Dialog.SetTitle(Costanti.NomeApplicazione + ": " + context.GetString(Resource.String.ComboMenuAddTelecomando));
                switch (tipo)
                {

                    // Each option is a RadioButton whose Tag carries the code the OK handler will
                    // read; the buttons get no explicit id, and RadioGroup assigns ids to added
                    // children, which CheckedRadioButtonId later returns.
                    case ("NUOVO"):
                        // The leading line break leaves an empty line above the message.
                        m_text_msg_info1.Text = "\r\n" + (context.GetString(Resource.String.MessaggioInfoInserisciTelecomando));
                        RadioButton _radioEtichetta = new RadioButton(Dialog.Context);
                        _radioEtichetta.SetText(context.GetString(Resource.String.TextEtichetta), TextView.BufferType.Normal);
                        _radioEtichetta.Tag = "ETICHETTA";
                        _radioEtichetta.Text = context.GetString(Resource.String.TextEtichetta);
                        _radioEtichetta.SetTextColor(global::Android.Graphics.Color.Black);
                        _radiogroup.AddView(_radioEtichetta);
                        _radiogroup.Visibility = ViewStates.Visible;
                        // The UPROG and clone options are offered only when connesso is true; when
                        // it is false, ETICHETTA is the only choice.
                        if (connesso == true)
                        {
                            _radioEtichetta = new RadioButton(Dialog.Context);
                            _radioEtichetta.SetText(context.GetString(Resource.String.TextUprogFrancia1), TextView.BufferType.Normal);
                            _radioEtichetta.Tag = "UPROG1";
                            _radioEtichetta.Text = context.GetString(Resource.String.TextUprogFrancia1);
                            _radioEtichetta.SetTextColor(global::Android.Graphics.Color.Black);
                            _radiogroup.AddView(_radioEtichetta);
                            _radiogroup.Visibility = ViewStates.Visible;

                            _radioEtichetta = new RadioButton(Dialog.Context);
                            _radioEtichetta.SetText(context.GetString(Resource.String.TextUprogFrancia2), TextView.BufferType.Normal);
                            _radioEtichetta.Tag = "UPROG2";
                            _radioEtichetta.Text = context.GetString(Resource.String.TextUprogFrancia2);
                            _radioEtichetta.SetTextColor(global::Android.Graphics.Color.Black);
                            _radiogroup.AddView(_radioEtichetta);
                            _radiogroup.Visibility = ViewStates.Visible;

                            _radioEtichetta = new RadioButton(Dialog.Context);
                            _radioEtichetta.SetText(context.GetString(Resource.String.TextUprogFrancia3), TextView.BufferType.Normal);
                            _radioEtichetta.Tag = "UPROG3";
                            _radioEtichetta.Text = context.GetString(Resource.String.TextUprogFrancia3);
                            _radioEtichetta.SetTextColor(global::Android.Graphics.Color.Black);
                            _radiogroup.AddView(_radioEtichetta);
                            _radiogroup.Visibility = ViewStates.Visible;

                            _radioEtichetta = new RadioButton(Dialog.Context);
                            _radioEtichetta.SetText(context.GetString(Resource.String.TextUprogFrancia4), TextView.BufferType.Normal);
                            _radioEtichetta.Tag = "UPROG4";
                            _radioEtichetta.Text = context.GetString(Resource.String.TextUprogFrancia4);
                            _radioEtichetta.SetTextColor(global::Android.Graphics.Color.Black);
                            _radiogroup.AddView(_radioEtichetta);
                            _radiogroup.Visibility = ViewStates.Visible;

                            _radioEtichetta = new RadioButton(Dialog.Context);
                            _radioEtichetta.SetText(context.GetString(Resource.String.TextRxFiloClonaUprog), TextView.BufferType.Normal);
                            _radioEtichetta.Tag = "CLONEFILO";
                            _radioEtichetta.Text = context.GetString(Resource.String.TextRxFiloClonaUprog);
                            _radioEtichetta.SetTextColor(global::Android.Graphics.Color.Black);
                            _radiogroup.AddView(_radioEtichetta);
                            _radiogroup.Visibility = ViewStates.Visible;

                            _radioEtichetta = new RadioButton(Dialog.Context);
                            _radioEtichetta.SetText(context.GetString(Resource.String.TextRxRadioClonaUprog), TextView.BufferType.Normal);
                            _radioEtichetta.Tag = "CLONERADIO";
                            _radioEtichetta.Text = context.GetString(Resource.String.TextRxRadioClonaUprog);
                            _radioEtichetta.SetTextColor(global::Android.Graphics.Color.Black);
                            _radiogroup.AddView(_radioEtichetta);
                            _radiogroup.Visibility = ViewStates.Visible;

                        }
                        break;
                    // These tags repeat those of "CLONA", so a handler that serves both modes has
                    // to know which tipo it opened the dialog with.
                    case ("SOSTITUISCI"):
                        m_text_msg_info1.Text = "\r\n" + (context.GetString(Resource.String.DispositivoLabelTelecomandoComando));

                        _radioEtichetta = new RadioButton(Dialog.Context);
                        _radioEtichetta.SetText(context.GetString(Resource.String.TextRxFiloComando), TextView.BufferType.Normal);
                        _radioEtichetta.Tag = "FILO";
                        _radioEtichetta.Text =context.GetString(Resource.String.TextRxFiloComando);
                        _radioEtichetta.SetTextColor(global::Android.Graphics.Color.Black);
                        _radiogroup.AddView(_radioEtichetta);
                        _radiogroup.Visibility = ViewStates.Visible;

                        _radioEtichetta = new RadioButton(Dialog.Context);
                        _radioEtichetta.SetText(context.GetString(Resource.String.TextRxRadioComando), TextView.BufferType.Normal);
                        _radioEtichetta.Tag = "RADIO";
                        _radioEtichetta.Text =context.GetString(Resource.String.TextRxRadioComando);
                        _radioEtichetta.SetTextColor(global::Android.Graphics.Color.Black);
                        _radiogroup.AddView(_radioEtichetta);
                        _radiogroup.Visibility = ViewStates.Visible;
                        break;
                    // Same FILO and RADIO tags as "SOSTITUISCI", but with the clone texts and the
                    // clone message.
                    case ("CLONA"):
                        m_text_msg_info1.Text = "\r\n" + (context.GetString(Resource.String.TelecomandiMessaggioCLONA));

                        _radioEtichetta = new RadioButton(Dialog.Context);
                        _radioEtichetta.SetText(context.GetString(Resource.String.TextRxFiloClonaUprog), TextView.BufferType.Normal);
                        _radioEtichetta.Tag = "FILO";
                        _radioEtichetta.Text = context.GetString(Resource.String.TextRxFiloClonaUprog);
                        _radioEtichetta.SetTextColor(global::Android.Graphics.Color.Black);
                        _radiogroup.AddView(_radioEtichetta);
                        _radiogroup.Visibility = ViewStates.Visible;

                        _radioEtichetta = new RadioButton(Dialog.Context);
                        _radioEtichetta.SetText(context.GetString(Resource.String.TextRxRadioClonaUprog), TextView.BufferType.Normal);
                        _radioEtichetta.Tag = "RADIO";
                        _radioEtichetta.Text = context.GetString(Resource.String.TextRxRadioClonaUprog);
                        _radioEtichetta.SetTextColor(global::Android.Graphics.Color.Black);
                        _radiogroup.AddView(_radioEtichetta);
                        _radiogroup.Visibility = ViewStates.Visible;
                        break;
                }

                //btn CANCEL
                m_btn_cancel.Click += new EventHandler(CancelButton_Click);
                // The dialog is shown before the OK handler is attached; the handler still runs
                // because it can only be triggered by a later user click.
                Dialog.Show();

                //btn OK
                m_btn_ok.Click += (o, e) =>
                {
                    // With nothing checked the id is -1 and FindViewById finds no view: OK then
                    // neither reports nor closes, and the dialog waits for a choice.
                    int _idSelezionato = _radiogroup.CheckedRadioButtonId;
                    // The checked id maps back to one of the buttons added above; the button
                    // itself, with its Tag, is what EventoOk receives.
                    RadioButton _selezionato = Dialog.FindViewById<RadioButton>(_idSelezionato);
                    if (EventoOk != null && _selezionato != null)
                    {
                        // Sender is the chosen RadioButton and the args are null; after the
                        // handlers run, the dialog is closed.
                        EventoOk(_selezionato, null);
                        Dialog.Cancel();
                    }
                };
        }
        /// <summary>
        /// Evento "Cliccato" di CancelButton.
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            // A subscribed EventoCancel takes over the Cancel button entirely, so the dialog stays
            // open until that handler closes it. With no subscriber the dialog simply closes.
            if (EventoCancel != null)
            {
                EventoCancel(this, null);
            }
            else
                Dialog.Cancel();
        }
        /// <summary>
        /// Raised only from OK with a choice checked, and only if a handler is attached at the
        /// moment of the click.
        /// </summary>
        public event EventHandler EventoOk;
        public event EventHandler EventoCancel;
    }
}
