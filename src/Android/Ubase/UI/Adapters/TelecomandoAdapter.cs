/*
 * Shows Telecomando items in TemplateTelecomando rows and tracks the checked ones by Etichetta in
 * a list exposed as Selezionati. The constructor copies the items and, when checkall is true,
 * starts with every label selected. Each checkbox tap adds or removes its label and raises
 * SelezionatiChanged. MostraCheck decides whether the checkboxes show.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using TELVIDEX.Ubase.Entita;
using System.Linq;
using TELVIDEX.Ubase.Traduzioni;
using TELVIDEX.Android.Ubase.UI.Controlli;

namespace TELVIDEX.Android.Ubase.UI.Adapters
{
    public class TelecomandoAdapter:BaseAdapter<Telecomando>
    {
        protected TelecomandoAdapter()
            : base()
        {
        }

        protected Activity context;
        protected List<Telecomando> items = new List<Telecomando>();
        protected bool flagcheckall;
        public event EventHandler SelezionatiChanged;
        #region metodi publici
        public TelecomandoAdapter(Activity context, IEnumerable<Telecomando> items,bool checkall): base()
        {
            this.context = context;
            // A null items leaves the list empty and nothing selected.
            if (items != null)
            {
                this.items.AddRange(items);
                flagcheckall = checkall;
                if (flagcheckall)
                {
                    foreach (Telecomando item in items)
                    {
                        // Labels are the selection key, so items that share an Etichetta are
                        // checked and unchecked together.
                        selezionati.Add(item.Etichetta);
                    }
                }
                else
                {
                    foreach (Telecomando item in items)
                    {
                        selezionati.Remove(item.Etichetta);
                    }
                }
                
            }
            NotifyDataSetChanged();
        }

        public override Telecomando this[int position]
        {
            get { return items[position]; }
        }
        #endregion
        #region proprietà
        /// <summary>
        /// Holds labels rather than positions or IDs, so a selection stays with its item when rows
        /// are recycled.
        /// </summary>
        private List<string> selezionati=new List<string>();
        public IEnumerable<String> Selezionati
        {
            get { return selezionati; }
        }
        public bool MostraCheck { get; set; }
        #endregion
        #region metodi virtuali
        public override int Count
        {
            get { return items.Count; }
        }

        public override long GetItemId(int position)
        {

            // The row id is the Telecomando's ID, not its position.
            return this[position].ID;
            
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {   
            var item = this[position];
            // A recycled row is reused as it is; a new one is inflated with attachToRoot false.
            var lay = convertView ?? context.LayoutInflater.Inflate(
                Resource.Layout.TemplateTelecomando,
                parent,
                false) as LinearLayout;
            TextView textEtichetta = lay.FindViewById<TextView>(Resource.Id.Etichetta);
            lay.FindViewById<TextView>(Resource.Id.Proprietario).Text = item.Proprietario;
            lay.FindViewById<TextView>(Resource.Id.SerialNumber).Text = item.SerialNumber;
            lay.FindViewById<TextView>(Resource.Id.Uscita1).Text = TraduzioniManager.Traduci(item.Uscita1);
            lay.FindViewById<TextView>(Resource.Id.Uscita2).Text = TraduzioniManager.Traduci(item.Uscita2);
            lay.FindViewById<TextView>(Resource.Id.Uscita3).Text = TraduzioniManager.Traduci(item.Uscita3);
            lay.FindViewById<TextView>(Resource.Id.Uscita4).Text = TraduzioniManager.Traduci(item.Uscita4);
            lay.FindViewById<TextView>(Resource.Id.Posizione).Text = item.Posizione.ToString();
            lay.FindViewById<ImageView>(Resource.Id.Img).SetImageResource(new ImmagineControl(context, item).idImmagine);
            // Without IsSNlinkToSeed the label text shows "...", but the checkbox Tag still holds
            // the real Etichetta.
            if (item.IsSNlinkToSeed)
            {
                textEtichetta.Text = item.Etichetta;
            }
            else
            {
                textEtichetta.Text = "...";
            }
            CheckBox chkSelezionato = lay.FindViewById<CheckBox>(Resource.Id.chkSelezionato);
            chkSelezionato.Tag = item.Etichetta;
            // Checked exactly when the label is in selezionati.
            chkSelezionato.Checked = selezionati.FirstOrDefault(x => x == item.Etichetta) != null;
            chkSelezionato.Click += (o, e) =>
                {
                    var chk=o as CheckBox;
                    var etichetta=chk.Tag.ToString();
                    // A checked box adds the label once. An unchecked one removes every copy,
                    // including duplicates added by the constructor.
                    if(chkSelezionato.Checked)
                    {
                        if(!selezionati.Contains(etichetta))
                            selezionati.Add(etichetta);
                    }
                    else
                        selezionati.RemoveAll(x=>x==etichetta);
                    // Raised with null EventArgs after each tap.
                    if (SelezionatiChanged != null)
                        SelezionatiChanged(this, null);
                };
            // Not focusable, so the checkbox does not take focus away from the list row.
            chkSelezionato.Focusable = false;
            // MostraCheck is read at bind time, so a change to it shows only after the rows are
            // bound again.
            chkSelezionato.Visibility = MostraCheck ? ViewStates.Visible : ViewStates.Gone;
            return lay;
        }
        #endregion
    }
}
