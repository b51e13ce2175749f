/*
 * Shows one remote control taken from the shared edit view model and lets the user change its
 * owner and four outputs, delete it, or start an output replacement. OnLoad wraps the layout
 * views, wires three buttons, then calls MostraDettagli to fill the fields from the object. The
 * edit button drives AbilitaModifica: while in edit mode the fields are editable and delete is
 * shown, and leaving edit mode writes the field values back and sets NavigationManager.Azione to
 * "Conferma". Delete removes the remote from the current receiver's list and goes back, while
 * replacement opens a popup whose choice selects the UProgPage operation.
 */
namespace TELVIDEX.Android.Ubase.UI
{
using System;
using System.Collections.Generic;
using global::Android.App;
using global::Android.Content;
using global::Android.OS;
using global::Android.Runtime;
using global::Android.Views;
using global::Android.Widget;

using TELVIDEX.Android.Ubase.UI.Controlli;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.UI.ViewModel;
using TELVIDEX.Android.Managers;
using TELVIDEX.Android.Ubase.UI.Entita;
using TELVIDEX.Android.Ubase.UI.Managers;
using TELVIDEX.Ubase.UI.Controls.Managers;

using TELVIDEX.Android.Traduzioni;
    using TELVIDEX.Andorid.Ubase.UI.ViewModel;
    using System.Linq;

[Activity]
public class EditTelecomandoPage : BaseForm
{
    Telecomando telecomando;

        ControlTextBox txtProprietario;
        ControlTextBox txtEtichetta;
        ControlTextBox txtPosizione;
        ControlTextBox txtUscita1;
        ControlTextBox txtUscita2;
        ControlTextBox txtUscita3;
        ControlTextBox txtUscita4;
        ControlEditButton editButton;
    Button sostituisciButton;
    Button deleteButton;

    TextView titoloLabel;

    public override TipoOggetto Tipo
    {
        get
        {
            return TipoOggetto.TELECOMANDO;
        }
    }

    public override int ContentView
    {
        get
        {
            return Resource.Layout.EditTelecomandoPage;
        }
    }

    /// <summary>
    /// These are read from the static managers when the page object is constructed, so
    /// model.Telecomando must already be set when OnLoad runs.
    /// </summary>
    EditViewModel model = ProgramManager.EditViewModel;
        SchedaViewModel modelscheda = ModelsManager.SitoModel.ImpiantoModel.SchedaModel;
        UProgViewModel modelUprog = ModelsManager.UProgModel;

    // Override this method to implement the form initialization.  This method is called by FormActivity at the end of the onCreate() method.
    public override void OnLoad()
    {
        telecomando = model.Telecomando;

            editButton = new ControlEditButton(this, Resource.Id.editButton);
    
        deleteButton = FindViewById<Button> (Resource.Id.deleteButton);

        titoloLabel = FindViewById<TextView> (Resource.Id.titoloLabel);
        titoloLabel.Text = telecomando.SerialNumber;

            txtProprietario = new ControlTextBox(this, Resource.Id.txtProprietario, GetString (Resource.String.testo_proprietario));
            txtEtichetta = new ControlTextBox(this, Resource.Id.txtEtichetta, GetString (Resource.String.testo_etichetta));
            txtPosizione = new ControlTextBox(this, Resource.Id.txtPosizione, GetString (Resource.String.testo_posizione));
            // Label and position are display-only; AbilitaModifica never puts them into edit mode.
            txtEtichetta.IsReadOnly = true;
            txtPosizione.IsReadOnly = true;

        // Sostituisci Uscite
        sostituisciButton = FindViewById<Button> (Resource.Id.sostituisciButton);
            // Connection state is read once at load, so the replace button's visibility does not
            // follow later changes.
            sostituisciButton.Visibility = modelUprog.IsConnesso ? ViewStates.Visible : ViewStates.Gone;
            // Delete stays hidden until AbilitaModifica enters edit mode.
            deleteButton.Visibility = ViewStates.Gone;

            // The outputs are exchanged as int positions through ValorePosizione, cast to and from
            // TipoTasto in MostraDettagli and AbilitaModifica.
            txtUscita1 = new ControlTextBox(this, Resource.Id.txtUscita1, GetString (Resource.String.testo_uscita1), typeof(TipoTasto));
            txtUscita2 = new ControlTextBox(this, Resource.Id.txtUscita2, GetString (Resource.String.testo_uscita2), typeof(TipoTasto));
            txtUscita3 = new ControlTextBox(this, Resource.Id.txtUscita3, GetString (Resource.String.testo_uscita3), typeof(TipoTasto));
            txtUscita4 = new ControlTextBox(this, Resource.Id.txtUscita4, GetString (Resource.String.testo_uscita4), typeof(TipoTasto));           

        editButton.Click += delegate {
                AbilitaModifica();   
        };

        deleteButton.Click += delegate {
                // Removes the remote from the receiver of the current item, then Torna reports
                // "Conferma" to the previous page.
                ModelsManager.SitoModel.ImpiantoModel.SchedaModel.ItemCorrente.Ricevente.Telecomandi.Remove(telecomando);
                Torna();
        };

        sostituisciButton.Click += delegate {

                AddtelecomandoPopUp popup = new AddtelecomandoPopUp(this, modelscheda.UProgConnesso,"SOSTITUISCI");
                popup.EventoOk += (oo, ee) =>
                {
                    // The target remote is set before the sender is checked, so the UProg page
                    // finds it as the current remote.
                    modelUprog.RiceventeCorrente.TelecomandoCorrente = telecomando;
                        RadioButton rb = oo as RadioButton;
                        // Only a RadioButton carrying a tag leads on to navigation.
                        if (rb == null || rb.Tag == null) return;
                        UProgPage.Operazione operazione = null;
                        // For example, tag "FILO" gives SostituzioneFilo and "RADIO" gives
                        // SostituzioneRadio; any other tag leaves operazione null, and Naviga
                        // still runs.
                        switch (rb.Tag.ToString())
                        {
                            case "FILO":
                                operazione =  new UProgPage.Operazione(this,UProgPage.TipoOperazione.SostituzioneFilo);
                                break;
                            case "RADIO":
                                operazione = new UProgPage.Operazione(this, UProgPage.TipoOperazione.SostituzioneRadio);
                                break;
                        }

                        NavigationManager.Naviga(typeof(UProgPage),operazione,typeof(RiceventePage));

                };

        };

        MostraDettagli();
    }

    void Torna()
    {
        // Azione is set before Back so the page returned to can read it.
        NavigationManager.Azione = "Conferma";
        NavigationManager.Back();
    }
    
    // Manage the enabling/disabling of fields and button actions
    void AbilitaModifica()
    {

            // When edit is true, the editable fields are enabled and delete is shown. When it is
            // false, they are disabled, delete is hidden, and the values are copied into
            // telecomando.
            var edit = editButton.IsEdit;

            txtProprietario.Edit(edit);
            txtUscita1.Edit(edit);
            txtUscita2.Edit(edit);
            txtUscita3.Edit(edit);
            txtUscita4.Edit(edit);

            // Set visible first and hidden again in the false branch, so delete shows only while
            // edit is true.
            deleteButton.Visibility = ViewStates.Visible;

            if (!edit)
            {
                telecomando.Proprietario = txtProprietario.Valore;
                deleteButton.Visibility = ViewStates.Gone;
                telecomando.Uscita1 = (TipoTasto)txtUscita1.ValorePosizione;
                telecomando.Uscita2 = (TipoTasto)txtUscita2.ValorePosizione;
                telecomando.Uscita3 = (TipoTasto)txtUscita3.ValorePosizione;
                telecomando.Uscita4 = (TipoTasto)txtUscita4.ValorePosizione;
                // The receiver page saves the confirmed edit on return, as after Delete.
                NavigationManager.Azione = "Conferma";
            }


        
    }

    // Display the data from model on the form
    void MostraDettagli()
    {
        titoloLabel.Text = telecomando.SerialNumber;

            txtProprietario.Valore = telecomando.Proprietario;

            // The label is shown only when the serial is linked to a seed; otherwise the
            // placeholder "..." is shown.
            if (telecomando.IsSNlinkToSeed)
            {
                txtEtichetta.Valore = telecomando.Etichetta;
            }
            else
            {
                txtEtichetta.Valore = "...";
            }

            txtPosizione.Valore = telecomando.Posizione.ToString();
            
            txtUscita1.ValorePosizione = (int)telecomando.Uscita1;
            txtUscita2.ValorePosizione = (int)telecomando.Uscita2;
            txtUscita3.ValorePosizione = (int)telecomando.Uscita3;
            txtUscita4.ValorePosizione = (int)telecomando.Uscita4;

            // Whether editing is allowed depends on the converter's result for this remote, called
            // with a null parameter.
            editButton.Enabled(CloudAbilitazioneSitoConverter.Convert(telecomando, null));

        // The keyboard is hidden after the fields are filled.
        ProgramManager.NascondiTastiera();
    }
}

}
