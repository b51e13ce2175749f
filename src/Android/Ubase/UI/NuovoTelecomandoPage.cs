/*
 * Lets the user add a run of remote controls to the receiver of the current board. The receiver is
 * read once on load. A masked serial gives a fixed prefix and a two-digit start index. The user
 * then picks either an end index or a count, and GetNumeroFinale builds both lists, capped by the
 * receiver's free slots. Confirming works out how many remotes to add and checks the serial's
 * address and node. It then hands everything, with the four output key choices, to SchedaManager
 * and goes back.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Views;
using Android.Widget;

using TELVIDEX.Andorid.Ubase.UI.ViewModel;
using TELVIDEX.Android.Ubase.UI.Adapters;
using TELVIDEX.Android.Ubase.UI.Controlli;
using TELVIDEX.Android.Ubase.UI.Entita;
using TELVIDEX.Android.Ubase.UI.Managers;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.Manager;
using TELVIDEX.Ubase.UI.ViewModel;
using TELVIDEX.Ubase.Utility;
using static TELVIDEX.Ubase.Utility.Funzioni;

namespace TELVIDEX.Android.Ubase.UI
{
    [Activity]
    public class NuovoTelecomandoPage : BaseForm
    {

        public override TipoOggetto Tipo => TipoOggetto.NuovoTelecomandoPage;

        public override int ContentView => Resource.Layout.NuovoTelecomandoPage;

        /// <summary>
        /// Receiver taken from the current board's item on load; the lists and the save step all
        /// read its free slot count from here.
        /// </summary>
        private Ricevente ricevente;

        private SchedaViewModel model = ModelsManager.SitoModel.ImpiantoModel.SchedaModel;
        private ControlTextBox txtUscita1;
        private ControlTextBox txtUscita2;
        private ControlTextBox txtUscita3;
        private ControlTextBox txtUscita4;

        private Button confermaButton;

        private RadioButton numeroRadioButton;
        private RadioButton finaleRadioButton;

        private ControlTextBox inizialeTextBox;

        private TextView titoloLabel;
        private TextView titoloSottoLabel;
        private TextView erroreLabel;

        private TextView finaleTextBox;

        private Spinner finaleComboBox;
        private Spinner numeroComboBox;

        /// <summary>
        /// Highest Indice among the receiver's existing remotes, or 0 when it has none; shown as
        /// progress in the subtitle and passed to SchedaManager when saving.
        /// </summary>
        private int conto;

        public override void OnLoad()
        {

            ricevente = ModelsManager.SitoModel.ImpiantoModel.SchedaModel.ItemCorrente.Ricevente;
            conto = 0;
            if (ricevente.Telecomandi != null && ricevente.Telecomandi.Count > 0)
            {
                conto = ricevente.Telecomandi.Max(x => x.Indice);
            }

            this.confermaButton = FindViewById<Button>(Resource.Id.confermaButton);

            this.titoloLabel = FindViewById<TextView>(Resource.Id.titololabel);
            titoloLabel.Text = GetString(Resource.String.telecomando_append) + " " + model.ItemCorrente.Ricevente;
            this.titoloSottoLabel = FindViewById<TextView>(Resource.Id.titololabel2);


            titoloSottoLabel.Text = GetString(Resource.String.telecomando_append_quanti) + " " + conto + "/" + ricevente.TelecomandiNumero;

            inizialeTextBox = new ControlTextBox(this, Resource.Id.inizialeTextBox, GetString(Resource.String.serialTelecomando), null, ControlTextBox.TipoTextBox.Etichetta);

            this.finaleTextBox = FindViewById<TextView>(Resource.Id.finaleTextBox);
            this.finaleComboBox = FindViewById<Spinner>(Resource.Id.finaleComboBox);

            inizialeTextBox.ValueChanged += delegate
            {
                // The last two characters of the serial are the index; the rest is shown as the
                // fixed prefix. A shorter value (the box cleared, before the mask fills it again)
                // waits for the mask's own change.
                if (inizialeTextBox.Valore.Length < 2)
                    return;
                finaleTextBox.Text = inizialeTextBox.Valore.Substring(0, inizialeTextBox.Valore.Length - 2);

                finaleComboBox.Adapter = null;
                // The end list starts at the typed index, so its first entry, selected next, gives
                // a range of a single remote.
                finaleComboBox.Adapter = new StringAdapter(this, GetNumeroFinale(GetValoreIniziale(), false));

                finaleComboBox.SetSelection(0);

                // In count mode the count list follows the start index too.
                if (numeroRadioButton != null && numeroRadioButton.Checked)
                    numeroComboBox.Adapter = new StringAdapter(this, GetNumeroFinale(GetValoreIniziale(), true));
            };

            // The current value is assigned back after the handler is attached, so any change
            // notice it raises fills the prefix and the end list. The radio buttons are not looked
            // up yet at this point, which is why the handler checks numeroRadioButton for null.
            inizialeTextBox.Valore = inizialeTextBox.Valore;

            this.erroreLabel = FindViewById<TextView>(Resource.Id.errorelable);

            this.numeroRadioButton = FindViewById<RadioButton>(Resource.Id.numeroRadioButton);
            this.finaleRadioButton = FindViewById<RadioButton>(Resource.Id.finaleRadiobutton);
            this.numeroComboBox = FindViewById<Spinner>(Resource.Id.numeroComboBox);
            // End-index mode is the default: the count list starts disabled and the end radio
            // button checked.
            numeroComboBox.Enabled = false;
            
            finaleRadioButton.Checked = true;

            finaleRadioButton.Text = GetString(Resource.String.serialIndirizzoFinale);
            numeroRadioButton.Text = GetString(Resource.String.telecomando_append_numero);

            // Runs on both check and uncheck. Each time, the count list is rebuilt from the
            // current start index and only one of the two lists is left enabled.
            numeroRadioButton.CheckedChange += delegate
            {
                numeroComboBox.Enabled = numeroRadioButton.Checked;

                numeroComboBox.Adapter = new StringAdapter(this, GetNumeroFinale(GetValoreIniziale(),true));
                finaleComboBox.Enabled= !numeroComboBox.Enabled;
            };

            this.txtUscita1 = new ControlTextBox(this, Resource.Id.txtUscita1, GetString(Resource.String.tastoUscita1), typeof(TipoTasto));
            this.txtUscita2 = new ControlTextBox(this, Resource.Id.txtUscita2, GetString(Resource.String.tastoUscita2), typeof(TipoTasto));
            this.txtUscita3 = new ControlTextBox(this, Resource.Id.txtUscita3, GetString(Resource.String.tastoUscita3), typeof(TipoTasto));
            this.txtUscita4 = new ControlTextBox(this, Resource.Id.txtUscita4, GetString(Resource.String.tastoUscita4), typeof(TipoTasto));

            // Each output's default key is its own position, 1 to 4; SalvaDati casts these
            // positions to TipoTasto.
            txtUscita1.ValorePosizione = 1;
            txtUscita2.ValorePosizione = 2;
            txtUscita3.ValorePosizione = 3;
            txtUscita4.ValorePosizione = 4;

            this.inizialeTextBox.Edit(true);
            this.txtUscita1.Edit(true);
            this.txtUscita2.Edit(true);
            this.txtUscita3.Edit(true);
            this.txtUscita4.Edit(true);

            confermaButton.Click += delegate
            {
                SalvaDati();
            };
        }

        /// <summary>
        /// The serial from SchedaManager is split on dots, with the second part as the address and
        /// the third as the node. It fails when the address is above 6 or the node is negative, so
        /// "x.7.3" fails on address 7.
        /// </summary>
        private bool ValidaDati()
        {
            string[] sn = SchedaManager.GetSerialNumber(inizialeTextBox.Valore).Split('.');
            short indirizzo = Convert.ToInt16(sn[1]);
            short nodo = Convert.ToInt16(sn[2]);
            

            if (indirizzo > 6)
            {
                return false;
            }

            if (nodo < 0)
            {
                return false;
            }

            return true;
        }

        private void SalvaDati()
        {

            // With no free slots left on the receiver, the press does nothing and no error is
            // shown.
            if (ricevente != null && ricevente.TelecomandiDisponibili <= 0)
            {
                return;
            }

            // Count mode takes the count straight from its list; end-index mode overwrites it
            // below.
            int numero = Converter.ToInt32(numeroComboBox.SelectedItem);

            if (finaleRadioButton.Checked)
            {
                int IndiceIniziale = GetValoreIniziale();

                int IndiceFinale = Converter.ToInt32(finaleComboBox.SelectedItem);

                // An end of 0 is read as 100, and so is a start of 0, so the range stays forward:
                // start and end both "00" become 100 to 100, one remote.
                if (IndiceFinale == 0)
                {
                    IndiceFinale = 100;
                    if (IndiceIniziale == 0)
                    {
                        IndiceIniziale = 100;
                    }
                }

                // Inclusive range: start 05 and end 12 give 12 - 5 + 1 = 8 remotes.
                numero = IndiceFinale - IndiceIniziale + 1;

            }

            if (numero > 0 && ValidaDati())
            {
                Telecomando matrice = new Telecomando();

                matrice.Uscita1 = (TipoTasto)txtUscita1.ValorePosizione;
                matrice.Uscita2 = (TipoTasto)txtUscita2.ValorePosizione;
                matrice.Uscita3 = (TipoTasto)txtUscita3.ValorePosizione;
                matrice.Uscita4 = (TipoTasto)txtUscita4.ValorePosizione;

                // A starting index above the receiver's total is set back to 0 before it is passed
                // on.
                if (conto > ricevente.TelecomandiNumero)
                {
                    conto = 0;
                }

                SchedaManager.AggiungiTelecomandi(ricevente, inizialeTextBox.Valore, numero,matrice,conto);

                // Marks the action as confirmed for the page being returned to.
                NavigationManager.Azione = "Conferma";

                NavigationManager.Back();

            }
            else
            {
                this.erroreLabel.Text = GetString(Resource.String.serialTelecomando) +" "+GetString(Resource.String.message_01);

            }
        }

        /// <summary>
        /// Start index from the last two characters of the serial, with the mask's '_' read as 0,
        /// so "…_7" gives 7. A value that is too short or not numeric gives 0 instead of an
        /// exception.
        /// </summary>
        private int GetValoreIniziale()
        {
            try 
            { 
                return int.Parse(inizialeTextBox.Valore.Substring(inizialeTextBox.Valore.Length - 2, 2).PadLeft(2, '0').Replace('_','0'));
            }catch
            {
                return 0;
            
            }
        }

        /// <summary>
        /// Builds up to TelecomandiDisponibili two-digit entries counting from inizio. Reaching 100
        /// adds "100" and stops, so start 97 with 5 free slots gives 97, 98, 99, 100. With numero
        /// set, a list of the same length is returned as counts, here 01 to 04. No free slots gives
        /// an empty list.
        /// </summary>
        public IEnumerable<string> GetNumeroFinale(int inizio,bool numero)
        {
            var lista = new List<string>();

            for (int i = 0; i < ricevente.TelecomandiDisponibili; i++)
            {
                int indice = inizio + i;

                if (indice < 100)
                {

                    lista.Add(indice.ToString().PadLeft(2, '0'));
                }
                else
                {
                    lista.Add("100");
                    break;
                }
            }


            if (numero)
            {
                int tot = lista.Count;
                lista.Clear();

                for (int i = 1; i <= tot; i++)
                {
                    lista.Add(i.ToString().PadLeft(2, '0'));
                }


            }



            return lista;
        }

    }
}
