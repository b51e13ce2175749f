/*
 * Shows a confirmation dialog before an action on a site, a plant or a UProg transfer, filling the
 * shared popup layout according to the PopupTipo passed in. The constructor wires both buttons,
 * sets the title and texts for the chosen type and shows the dialog. The caller subscribes to
 * EventoOk and EventoCancel afterwards. Each button raises its event with the popup as sender and
 * then closes the dialog, but does nothing while its event has no subscriber.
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
    public class ConfermaPopup : Activity
    {
        public Dialog Dialog { get; set; }

        public string Text { get; set;}

        public int Id { get; set; }

        /// <summary>
        /// Only SitoElimina, ImpiantoElimina and UProgLeggiScrivi change the layout; the other
        /// values show the layout's own texts and images.
        /// </summary>
        public enum PopupTipo
        {
            ImpiantoSovrascrivi = 0,
            ImpiantoElimina = 1,
            SitoElimina = 2,
            TelecomandiDisabilita = 3,
            TelecomandiElimina = 4,
            UProgLeggiScrivi = 5,
            MessaggioDritto = 6
        };

        /// <summary>
        /// Mostra un popup con un messaggio per avvisare l'utente prima di effettuare una determinata azione
        /// </summary>
        /// <param name="context">Activity chiamante</param>
        /// <param name="oggetto">Oggetto a cui si riferisce l'azione (Sito o Impianto)</param>
        /// <param name="tipo">Tipo di popup da mostrare</param>
        public ConfermaPopup(Activity context, object oggetto, PopupTipo tipo)
        {
            Dialog = new Dialog(context);
            Dialog.SetContentView(Resource.Layout.TemplatePopUp);
            // Cancelable, so the back key closes the dialog without raising either event.
            Dialog.SetCancelable(true);

            //Recupero elementi del layout
            Button m_btn_ok = Dialog.FindViewById<Button>(Resource.Id.m_btn_ok);
            Button m_btn_cancel = Dialog.FindViewById<Button>(Resource.Id.m_btn_cancel);
            
            TextView txt_titolo = Dialog.FindViewById<TextView>(Resource.Id.tvMsg);
            TextView m_text_msg_info1 = Dialog.FindViewById<TextView>(Resource.Id.m_text_msg_info1);
            TextView m_text_msg_info2 = Dialog.FindViewById<TextView>(Resource.Id.m_text_msg_info2);
            ImageView m_image_msg_info1 = Dialog.FindViewById<ImageView>(Resource.Id.m_image_msg_info1);
            ImageView m_image_msg_info2 = Dialog.FindViewById<ImageView>(Resource.Id.m_image_msg_info2);
            
            #region Eventi Bottoni
            
            //btn OK
            m_btn_ok.Click += new EventHandler(OkButton_Click);

            //btn CANCEL
            m_btn_cancel.Click += new EventHandler(CancelButton_Click);
            #endregion
            
            #region Configurazione popup in base ai parametri immessi

            // oggetto is read only by the two delete cases; the UProgLeggiScrivi case does not use
            // it.
            switch (tipo)
            {
              case PopupTipo.SitoElimina:
                   // The as cast yields null for any other type, and the lines below read its
                   // fields, so the caller must pass a Sito for this type.
                   TELVIDEX.Ubase.Entita.Sito sitoCorrente = (oggetto as TELVIDEX.Ubase.Entita.Sito); 
                    Dialog.SetTitle(Costanti.NomeApplicazione + " " + context.GetString(Resource.String.Sito));
                    txt_titolo.Text = Testi.Elimina + " " + context.GetString(Resource.String.Sito);
                    // Owner and address go on separate lines, each indented with a tab; the second
                    // info image is hidden in this mode.
                    m_text_msg_info1.Text = "\t " + sitoCorrente.Proprietario;
                    m_text_msg_info2.Text = "\t " + sitoCorrente.Indirizzo;
                    m_image_msg_info2.Visibility = ViewStates.Gone;
                    break;
                case PopupTipo.ImpiantoElimina:
                    // The caller must pass an Impianto for this type, for the same reason as the
                    // Sito case.
                    TELVIDEX.Ubase.Entita.Impianto impiantoCorrente = (oggetto as TELVIDEX.Ubase.Entita.Impianto);
                    Dialog.SetTitle(Costanti.NomeApplicazione + " " + context.GetString(Resource.String.Impianto));
                    txt_titolo.Text = Testi.Elimina + " " + context.GetString(Resource.String.Impianto);
                    m_text_msg_info1.Text = "\t " + impiantoCorrente.Nome;
                    // Only the first entry of Schede is shown, so Schede must hold at least one
                    // entry.
                    m_text_msg_info2.Text = "\t " + impiantoCorrente.Schede[0].Descrizione;
                    m_image_msg_info2.Visibility = ViewStates.Gone;
                    break;

              case PopupTipo.UProgLeggiScrivi:
                    // Here the first image is hidden and the second gets the receiver-link icon,
                    // whose resource name comes from UProgViewModel and is resolved at run time.
                    m_image_msg_info1.Visibility = ViewStates.Gone;
                    m_image_msg_info2.SetImageResource(context.Resources.GetIdentifier(UProgViewModel.GetImmagine("CollegaRicevente"), null, context.PackageName));
                    Dialog.SetTitle(Costanti.NomeApplicazione + " UProg");
                    // Reads as the transfer message followed by " UProg <=> " and the receiver
                    // name.
                    m_text_msg_info2.Text = context.GetString(Resource.String.MessaggioInfoTrasferimentoDatiImpianto) + " UProg <=> " + 
                                            context.GetString(Resource.String.NomeRicevente);
              
        break;


              
                #endregion
            }

            Dialog.Show();
        }   

        /// <summary>
        /// Evento "Cliccato" di OkButton.
        /// </summary>
        private void OkButton_Click(object sender, EventArgs e)
        {
            // With no EventoOk subscriber, the OK click does nothing and the dialog stays open.
            if (EventoOk != null)
            {
                EventoOk(this, null);
                Dialog.Cancel();
            }
        }

        /// <summary>
        /// Evento "Cliccato" di CancelButton.
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            // Unlike AddtelecomandoPopUp, Cancel closes the dialog only after a subscribed handler
            // runs; without one, the button does nothing.
            if (EventoCancel != null)
            {
                EventoCancel(this, null);
                Dialog.Cancel();

            }
        }

        public event EventHandler EventoOk;

        public event EventHandler EventoCancel;
    }
}
