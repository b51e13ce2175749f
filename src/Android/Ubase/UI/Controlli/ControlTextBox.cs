/*
 * Builds a labelled input row inside a placeholder view of an Android activity: a caption TextView
 * followed by either an EditText variant or a Spinner of translated enum names, laid out
 * horizontally or vertically according to ProgramManager.IsOrizzontale. Every constructor funnels
 * into the six-argument one, which creates the views and appends the row to the placeholder.
 * Afterwards Valore and ValorePosizione read or write either the text or the spinner selection,
 * depending on whether ammessi was filled. Edit enables input unless IsReadOnly is set, and both
 * text changes and spinner selections raise ValueChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.App;
using Android.Graphics;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Android.Ubase.UI.Adapters;

using TELVIDEX.Ubase.Traduzioni;
using TELVIDEX.Ubase.UI.Controls.Managers;

namespace TELVIDEX.Android.Ubase.UI.Controlli
{
    public class ControlTextBox
    {
        /// <summary>
        /// Always created, even for a combo where it is never added to the layout; Edit and Visible
        /// copy its state onto the spinner.
        /// </summary>
        private EditText txt;
        private TextView lbl;
        /// <summary>
        /// Set only for Combo and null otherwise, which Edit and Visible check.
        /// </summary>
        private Spinner spn;
        /// <summary>
        /// Non-null marks the control as a combo; holds the translated captions in spinner order.
        /// </summary>
        private List<string> ammessi;
        private bool isReadOnly;
        private bool isPwd;
        private bool soloNumeri;
        private int maxLen;

        public enum TipoTextBox {Texbox, Etichetta, EtichettaRicevente, Data, Combo }
        public event EventHandler ValueChanged;


        public String Descrizione
        {
            get
            {
                return lbl.Text;
            }
            set
            {
                lbl.Text = value;
            }
        }
        public String Valore
        {
            get 
            {
                if (ammessi != null)
                {
                    // Returns the translated caption shown in the list, not the enum name. ammessi
                    // is non-null only for Combo controls; with nothing selected (an empty list
                    // gives position -1) there is no caption.
                    return spn.SelectedItemPosition < 0 ? null : ammessi[spn.SelectedItemPosition];
                }
                else
                {
                    return txt.Text;
                }
            }
            set
            {
                if (ammessi != null)
                {
                    // The value must match a caption stored in ammessi, not the enum name; an
                    // unknown caption gives IndexOf -1.
                    spn.SetSelection(ammessi.IndexOf(value));
                }
                else
                {
                    txt.Text = value;
                }
            }
        }      
        public int ValorePosizione
        {
            get
            {
                if (ammessi != null)
                {
                    return spn.SelectedItemPosition;
                }
                else
                {
                    // Text controls report 0, so this value is meaningful only for a combo.
                    return 0;
                }
            }
            set
            {
                if (ammessi != null)
                {
                    // Setting a position is ignored for text controls.
                    spn.SetSelection(value);
                }
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return isReadOnly;
            }
            set
            {
                // The flag takes effect at the next Edit call; the background turns transparent
                // whether the value is true or false.
                isReadOnly = value;
                txt.SetBackgroundColor(Color.Transparent);
                
            }
        } 

        /// <summary>
        /// An empty caption means no label is added and no enum type is given, so a plain text box
        /// is built.
        /// </summary>
        public ControlTextBox(Activity context, int placeHolder)
            : this(context, placeHolder, "", null, TipoTextBox.Texbox)
        {
        }

        public ControlTextBox(Activity context, int placeHolder, String caption)
            : this(context, placeHolder, caption, null, TipoTextBox.Texbox)
        {
        }

        /// <summary>
        /// Passing an enum type without a kind selects Combo.
        /// </summary>
        public ControlTextBox(Activity context, int placeHolder, String caption, Type enumValue)
            : this(context, placeHolder, caption, enumValue, TipoTextBox.Combo)
        {

        }

        public ControlTextBox(Activity context, int placeHolder, String caption, Type enumValue, TipoTextBox tipo)
        : this(context, placeHolder, caption, enumValue, tipo, null)
        {
        }

        
        /// <summary>
        /// placeHolder must be the id of a ViewGroup in the activity's current layout, since ph is
        /// used without a check.
        /// </summary>
        public ControlTextBox(Activity context, int placeHolder, String caption, Type enumValue, TipoTextBox tipo, Ricevente r)
        {
            var ph = context.FindViewById<ViewGroup>(placeHolder);
            LinearLayout llgenerale = new LinearLayout(context);
            if (ProgramManager.IsOrizzontale)
                llgenerale.Orientation = Orientation.Horizontal;
            else
                llgenerale.Orientation = Orientation.Vertical;

            // This single LayoutParams object is shared by the row, the input and the placeholder
            // itself.
            var layout = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent, 1.0f);

            llgenerale.LayoutParameters = layout;
            llgenerale.SetPadding(0, 7, 0, 7);
            txt = new EditText(context);
            lbl = new TextView(context);

            // With no caption the label is not added, but lbl still exists, so Descrizione and
            // Visible keep working.
            if (!(String.IsNullOrEmpty(caption)))
            {
                // Fixed label width of 130 only in horizontal layout; vertical rows let the label
                // size itself.
                if (ProgramManager.IsOrizzontale)
                    lbl.SetWidth(130);
                lbl.SetPadding(3,3,3,3);
                lbl.Text = caption;
                llgenerale.AddView(lbl);
            }


            switch (tipo)
            {
                case TipoTextBox.Texbox:
                case TipoTextBox.Etichetta:
                case TipoTextBox.EtichettaRicevente:
                case TipoTextBox.Data:
                    {
                        // Data and Etichetta replace the EditText created above with subclasses;
                        // Texbox and EtichettaRicevente keep the plain one.
                        if (tipo == TipoTextBox.Data)
                            txt = new ControlData(context);
                        if (tipo == TipoTextBox.Etichetta)
                            txt = new ControlEtichetta(context);
                        txt.Enabled = false;
                        txt.LayoutParameters = layout;
                        // Fires on every change, including text set through Valore.
                        txt.TextChanged += (o, e) => { RaiseEvent(); };
                        llgenerale.AddView(txt);
                    } break;

                case TipoTextBox.Combo:
                    {
                        ammessi = new List<string>();
                        // Ricavo solo i nomi della enum
                        if (r != null)
                        {
                            if (r.Scheda != null)
                            {
                                // With names A, ControlloAccessi, B and an AntiAggressione
                                // mapping, the list becomes A, B, so position 1 is B. Positions
                                // match enum order only when nothing is filtered out.
                                // One name per value, so enum aliases do not shift the positions.
                                foreach (var item in Enum.GetValues(enumValue).Cast<object>().Select(x => x.ToString()).Distinct())
                                {
                                    // Comparisons use the raw enum names before translation:
                                    // AntiAggressione hides ControlloAccessi, the RTD mappings
                                    // list everything, any other mapping hides both
                                    // ControlloAccessi and Antiaggressione, with exact case.
                                    if (r.Scheda.TipoMappatura == TipoMappatura.AntiAggressione)
                                    {
                                        if (item != "ControlloAccessi")
                                        {
                                            ammessi.Add(TraduzioniManager.Traduci(item));
                                        }
                                    }
                                    else if (r.Scheda.TipoMappatura == TipoMappatura.RTD512 || r.Scheda.TipoMappatura == TipoMappatura.RTD2048)
                                    {
                                        ammessi.Add(TraduzioniManager.Traduci(item));
                                    }
                                    else
                                    {
                                        if (item != "ControlloAccessi" && item != "Antiaggressione")
                                        {
                                            ammessi.Add(TraduzioniManager.Traduci(item));
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without a Ricevente every distinct enum name is listed; enumValue
                            // must then be a non-null enum type.
                            foreach (var item in Enum.GetValues(enumValue).Cast<object>().Select(x => x.ToString()).Distinct())
                            {
                                ammessi.Add(TraduzioniManager.Traduci(item));
                            }
                        }
                        spn = new Spinner(context);
                        spn.Prompt = caption;
                        spn.Adapter = new Adapters.StringAdapter(context, ammessi);
                        spn.Enabled = false;
                        spn.LayoutParameters = layout;
                        // Also fires for selections made through Valore or ValorePosizione.
                        spn.ItemSelected += (o, e) => { RaiseEvent(); };
                        llgenerale.AddView(spn, layout);
                    } break; 
            }

            ph.LayoutParameters = layout;
            // The row is appended, so building a second control on the same placeholder adds a
            // second row.
            ph.AddView(llgenerale);
        }

        private void RaiseEvent()
        {
            // Handlers receive this control as sender and null event args.
            if (ValueChanged != null)
                ValueChanged(this, null);
        }

        public void Edit(bool siNo)
        {
            // Read-only overrides the request; the spinner mirrors txt.Enabled because txt exists
            // for every kind.
            txt.Enabled = siNo && !isReadOnly;
            if (spn != null)
                spn.Enabled = txt.Enabled;
        }
        public void Visible(bool siNo)
        {
            if (siNo)
            {
                txt.Visibility = ViewStates.Visible;
                lbl.Visibility = ViewStates.Visible;
            }

            else
            {
                txt.Visibility = ViewStates.Gone;
                lbl.Visibility = ViewStates.Gone;
            }
            // A combo shows its spinner, not txt.
            if (spn != null)
                spn.Visibility = txt.Visibility;
        }

        public bool IsPassword
        {
            get
            {
                return isPwd;
            }
            set
            {
                isPwd = value;
                // Null restores plain text display.
                txt.TransformationMethod = value ? PasswordTransformationMethod.Instance : null;
            }
        }

        public bool SoloNumeri
        {
            get 
            {
                return soloNumeri;
            }
            set
            {
                soloNumeri = value;
                // Setting false adds nothing and leaves any earlier FiltraHex filter in place.
                if (soloNumeri)
                    AggiungiFiltri(txt,new FiltraHex());
            }
        }

        public int MaxLenght
        {
            get
            {
                return maxLen;
            }
            set
            {
                maxLen = value;
                // Each set adds another length filter while earlier ones stay, so every limit
                // applies at once.
                if (maxLen > 0)
                    AggiungiFiltri(txt,new InputFilterLengthFilter(maxLen));
            }
        }

        private void AggiungiFiltri(EditText txt,IInputFilter filtro)
        {
            // The new filter goes first and existing ones follow, so the array grows with each
            // call.
            List<IInputFilter> filtri = new List<IInputFilter>();
            filtri.Add(filtro);
            IInputFilter[] l = txt.GetFilters();
            if (l != null && l.Count() > 0)
                filtri.AddRange(l);
            txt.SetFilters(filtri.ToArray());
        }
    }
}
