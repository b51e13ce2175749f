/*
 * Binds each Scheda to a TemplateScheda row with buttons that open CentralePage or RiceventePage,
 * an editor for its Nome, an enabled line and its last read and change times. Each button keeps
 * its row's position in Tag. Handlers are attached once per view and look the item up through that
 * Tag when tapped, so a recycled view acts on the item it currently shows. The editable list holds
 * a per-position edit flag that GetView and the edit handler share. Confirming an edit writes
 * Nome, saves the Impianto through StorageManager and raises EditChanged.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using TELVIDEX.Andorid.Ubase.UI.ViewModel;
using TELVIDEX.Android.Managers;
using TELVIDEX.Android.Ubase.UI.Controlli;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.Manager;

namespace TELVIDEX.Android.Ubase.UI.Adapters
{
     public class SchedaAdapter : BaseListAdapter<Scheda>
     {
         /// <summary>
         /// Arguments of ItemClick: the kind of object and the row position.
         /// </summary>
         public class SchedaAdapterEventArgs:EventArgs
         {
             public TipoOggetto Tipo { get; set; }
             public int Posizione { get; set; }
         }
         public event EventHandler<SchedaAdapterEventArgs> ItemClick;
         public event EventHandler EditChanged;
         /// <summary>
         /// These three fields are overwritten with the controls of whichever row GetView bound
         /// last. The click handlers work from their sender and their own row view instead.
         /// </summary>
         private Button centraleButton;
         private Button riceventeButton;
         private Button EditBtn;
         /// <summary>
         /// One flag per item, indexed by position: true while that row's Descrizione field is open
         /// for editing.
         /// </summary>
         private List<Boolean> editable = new List<bool>();
         private Dictionary<Int32, ControlEditButton> bottoni = new Dictionary<int, ControlEditButton>();
         private Dictionary<Int32, Boolean> toggle = new Dictionary<int, bool>();

         private LinearLayout panelProprietario;
         private LinearLayout layoutEdit;
         private EditText txtDescrizione;

         public SchedaAdapter(Activity context, IEnumerable<Scheda> items)
             : base(context, items)
         {
            // Every row starts locked. The list must have as many flags as there are items, since
            // GetView and the edit handler index it by position.
            foreach (Scheda item in items) {
                editable.Add(false);
            }
             NotifyDataSetChanged();
         }
         public override View GetView(int position,View convertView,ViewGroup parent)
         {
             var item = this[position];
             var view = (convertView ??
                         context.LayoutInflater.Inflate(
                             Resource.Layout.TemplateScheda,
                             parent,
                             false)) as LinearLayout;
             view.FindViewById<TextView>(Resource.Id.idEsteso).Text = item.IDEsteso;

             centraleButton = view.FindViewById<Button>(Resource.Id.centrale_btn);
             riceventeButton = view.FindViewById<Button>(Resource.Id.ricevente_btn);

             // Both buttons start hidden and are shown only for the parts the Scheda has, so a
             // recycled row keeps none of another item's buttons.
             centraleButton.Visibility = ViewStates.Gone;
             riceventeButton.Visibility = ViewStates.Gone;
             
             // With SoloRiceventi on, the central button stays hidden even when a Centrale exists.
             // For example, a Scheda with both parts then shows only the receiver button.
             if (item.Centrale != null && !ImpostazioniManager.Impostazioni.SoloRiceventi)
             {
                 
                 if (item.Ricevente == null)
                 {
                     riceventeButton.Visibility = ViewStates.Gone;
                 }
                 centraleButton.Visibility = ViewStates.Visible;
                 
                        centraleButton.Text=
                            item.Centrale.Nome+"\r\n"+item.Centrale.Descrizione;
                        var imgCentrale =
                            context.Resources.GetDrawable(new ImmagineControl(context, item.Centrale).idImmagine);
                        // The image goes on the left side at its own size, and the other three
                        // sides get none.
                        centraleButton.SetCompoundDrawablesWithIntrinsicBounds(imgCentrale, null, null, null);
                        // A recycled row is bound again, so the handler is added only while the
                        // button has no Tag yet, and opens the item at the position that the Tag
                        // holds when tapped.
                        if (centraleButton.Tag == null)
                            centraleButton.Click += (o, e) =>
                            {
                                // The item comes from the button's Tag at tap time, not from the
                                // position captured when the handler was attached.
                                ModelsManager.SitoModel.ApriScheda(typeof (CentralePage), this[(Int32)(o as Button).Tag]);
                            };
                        centraleButton.Tag = position;
                    }

             if (item.Ricevente != null)
             {
                 if (item.Centrale == null)
                 {
                     centraleButton.Visibility = ViewStates.Gone;
                 }
                 riceventeButton.Visibility = ViewStates.Visible;
                        riceventeButton.Text=
                            item.Ricevente.Descrizione+"\r\n"+item.Ricevente.CodiceRicevitore;

                        Drawable img=context.Resources.GetDrawable(Resource.Drawable.uprog);
                        // When IsAccesa is false the disabled drawable is used, so the receiver
                        // button's icon shows whether the Scheda is enabled.
                        if (!item.IsAccesa)
                        {
                            img = context.Resources.GetDrawable(Resource.Drawable.uprog_disabled);
                        }
                        riceventeButton.SetCompoundDrawablesWithIntrinsicBounds(img, null, null, null);
                        // Added once, as for the central button.
                        if (riceventeButton.Tag == null)
                            riceventeButton.Click += (o, e) =>
                            {
                                // Opens RiceventePage for the item at the tapped button's Tag.
                                ModelsManager.SitoModel.ApriScheda(typeof(RiceventePage), this[(Int32)(o as Button).Tag]);
                            };
                        riceventeButton.Tag = position;
             }

            txtDescrizione=view.FindViewById<EditText>(Resource.Id.Descrizione);
             EditBtn = view.FindViewById<Button>(Resource.Id.coneikhmEditIcon);
             
                    // The Nome editor appears only when the Impianto's Tipo name is exactly
                    // "aaaa". For any other type the field and its button are hidden.
                    if(item.Impianto.Tipo.ToString()=="aaaa")
                    {
                        // The field is reset to Nome on every bind, so text typed but not
                        // confirmed by the second tap is lost when the row is bound again.
                        txtDescrizione.Text=item.Nome;
                        // A recycled row may come from one that hid them.
                        txtDescrizione.Visibility = EditBtn.Visibility = ViewStates.Visible;
                                         
                        Drawable img=null;
                        // The stored flag, not the view, sets the icon and whether the field takes
                        // input, so a rebound row shows the edit state of its own item.
                        if (!editable[position])
                        {
                            img = context.Resources.GetDrawable(Resource.Drawable.coneikhm_uprog);
                            EditBtn.SetCompoundDrawablesWithIntrinsicBounds(img, null, null, null);
                            txtDescrizione.Enabled = false;
                        }
                        else
                        {
                            img = context.Resources.GetDrawable(Resource.Drawable.coneikhm_edit);
                            EditBtn.SetCompoundDrawablesWithIntrinsicBounds(img, null, null, null);
                            txtDescrizione.Enabled = true;
                        }
                        // Added once per row view, as for the central button; it acts on the
                        // button and the field of its own row.
                        if (EditBtn.Tag == null)
                            EditBtn.Click += (o, e) =>{
                                Drawable img0=null;
                                // view is the row this handler was attached to, which is the row
                                // holding the tapped button.
                                EditText txt = view.FindViewById<EditText>(Resource.Id.Descrizione);
                                // The position is read from Tag at tap time because the row may
                                // since have been bound to another item.
                                Int32 pos=(Int32)(o as Button).Tag;
                                // The first tap enables the field. The second disables it, copies
                                // the text into Nome and saves the plant.
                                if(!editable[pos])
                                {
                                    editable[pos]=true;
                                    img0 = context.Resources.GetDrawable(Resource.Drawable.coneikhm_edit);
                                    (o as Button).SetCompoundDrawablesWithIntrinsicBounds(img0, null, null, null);
                                    txt.Enabled = true;
                                }
                                else
                                {
                                    img0 = context.Resources.GetDrawable(Resource.Drawable.coneikhm_uprog);
                                    (o as Button).SetCompoundDrawablesWithIntrinsicBounds(img0, null, null, null);
                                    txt.Enabled = false;
                                    editable[pos]=false;
                                    // Only here does the Scheda change: Nome takes the field's
                                    // text, and its whole Impianto is passed to
                                    // StorageManager.Salva.
                                    this[pos].Nome = txt.Text;
                                    StorageManager.Salva(this[pos].Impianto);
                                }
                                // Raised after both taps, with null EventArgs.
                                if(EditChanged!=null)
                                    EditChanged(this,null);
                            };
                        EditBtn.Tag = position;
                    }
                    else
                    {
                        txtDescrizione.Visibility=ViewStates.Gone;
                        EditBtn.Visibility=ViewStates.Gone;
                    }
             layoutEdit = view.FindViewById<LinearLayout>(Resource.Id.layout_edit);
             TextView page_title = view.FindViewById<TextView>(Resource.Id.page_title);
            // Reads as the SistemaAbilitato string, a colon, then the Si or No string chosen by
            // IsAccesa.
            page_title.Text =context.Resources.GetString(Resource.String.SistemaAbilitato)+":"
                             +(item.IsAccesa ? context.Resources.GetString(Resource.String.Si) 
                             : context.Resources.GetString(Resource.String.No));
            // Times are shown only for enabled boards. A DateTime.MinValue time leaves its text
            // empty, as a recycled row may hold another item's time.
            if (!item.IsAccesa)
            {
                (view.FindViewById<LinearLayout>(Resource.Id.Lastupdate)).Visibility = ViewStates.Gone;
            }
            else
            {
                (view.FindViewById<LinearLayout>(Resource.Id.Lastupdate)).Visibility = ViewStates.Visible;
                (view.FindViewById<TextView>(Resource.Id.LastScan)).Text = (view.FindViewById<TextView>(Resource.Id.LastUpdate)).Text = "";
                if (item.SysUltimaLettura > DateTime.MinValue)
                {
                    (view.FindViewById<TextView>(Resource.Id.LastScan)).Text = context.Resources.GetString(Resource.String.UltimaLettura) + " " + item.SysUltimaLettura;
                }
                if (item.SysUltimaModifica > DateTime.MinValue)
                {
                    (view.FindViewById<TextView>(Resource.Id.LastUpdate)).Text = context.Resources.GetString(Resource.String.UltimaModifica) + " " + item.SysUltimaModifica;
                }
            }
            return view;
        }

        private void MostraProprietario(Scheda item)
        {
            MostraProprietario(item, false);
        }
        private void MostraProprietario(Scheda item, bool forza)
        {
                             
            if ((!string.IsNullOrEmpty(item.Proprietario) || !string.IsNullOrEmpty(item.Telefono)) | forza)
            {
                panelProprietario.LayoutParameters.Height = 80;
            }
            else
            {
                panelProprietario.LayoutParameters.Height = 0;
            }

        }

        private void MostraDettagli(TipoOggetto tipoOggetto,int position)
        {
            if (ItemClick!=null)
            {
                SchedaAdapterEventArgs args = new SchedaAdapterEventArgs();
                args.Tipo = tipoOggetto;
                args.Posizione = position;
                ItemClick(this, args);
            }


        }
    }
}
