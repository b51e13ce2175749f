/*
 * Binds each Impianto to a TemplateImpianto row and reuses a recycled view when one is passed. The
 * texts come from the item's Descrizione, Nome, TipoSito and Uri. When Tipo reads "Uprog" they
 * come instead from its first Scheda and that Scheda's Ricevente. The images are cleared and then
 * chosen through ImmagineControl, depending on whether the first Scheda has a Ricevente, a
 * Centrale or both.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using TELVIDEX.Android.Ubase.UI.Controlli;
using TELVIDEX.Android.Ubase.UI;
using TELVIDEX.Ubase.Entita;

namespace TELVIDEX.Android.Ubase.UI.Adapters
{
    public class ImpiantoAdapter : BaseListAdapter<Impianto>
    {

        public TipoOggetto Tipo { get; set; }
        public int Posizione { get; set; }
        public ImpiantoAdapter(Activity context, IEnumerable<Impianto> items)
            : base(context, items)
        {
            NotifyDataSetChanged();
        }

        public override View
         GetView(int position, View convertView, ViewGroup parent)
        {
            var item = this[position];
            // A new row is inflated with attachToRoot false, because the list view attaches the
            // row itself.
            var view = (convertView ??
                        context.LayoutInflater.Inflate(
                            Resource.Layout.TemplateImpianto,
                            parent,
                            false)) as LinearLayout;
            string Titolo = item.Descrizione;
            string sottoTitolo = item.Nome;
            string info = item.TipoSito + " " + item.Uri;

            // Tipo is compared by its string form, so this branch runs only when the value's name
            // is exactly "Uprog". In that case info becomes CodiceRicevitore, " - ", then
            // CodiceComunita.
            if (item.Tipo.ToString() == "Uprog")
            {
                Titolo = item.Schede[0].Nome;
                sottoTitolo = item.Schede[0].Ricevente.ToString();
                info = item.Schede[0].Ricevente.CodiceRicevitore + " - " + item.Schede[0].Ricevente.CodiceComunita;                
            }
            
            view.FindViewById<TextView>(Resource.Id.Titolo).Text=Titolo; 
            view.FindViewById<TextView>(Resource.Id.SottoTitolo).Text=sottoTitolo; 
            view.FindViewById<TextView>(Resource.Id.info).Text = info;

            ImageView imgPreview=view.FindViewById<ImageView>(Resource.Id.imgPreview);
            ImageView imgRic=view.FindViewById<ImageView>(Resource.Id.imgRicevente);
            ImageView imgCon=view.FindViewById<ImageView>(Resource.Id.imgConnessione);
            // A recycled row may hold another site's images.
            imgPreview.SetImageResource(0);
            imgRic.SetImageResource(0);
            imgCon.SetImageResource(0);
            // Schede[0] is read for every item, so each Impianto needs at least one Scheda. With a
            // Ricevente, the row shows the connector image, the uprog drawable looked up by name,
            // and the receiver image.
            if (item.Schede[0].Ricevente != null)
            {              
                imgCon.SetImageResource(new ImmagineControl(context, item.TipoConnettore).idImmagine);
                imgPreview.SetImageResource(context.Resources.GetIdentifier("drawable/uprog", null, context.PackageName));
                imgRic.SetImageResource(new ImmagineControl(context, item.Schede[0].Ricevente).idImmagine);
            }
            // When both parts exist, this runs last and its preview image replaces the receiver
            // one. If neither exists, the row shows no images.
            if (item.Schede[0].Centrale!=null)
            { 
                imgPreview.SetImageResource(new ImmagineControl(context,item).idImmagine);
                imgCon.SetImageResource(new ImmagineControl(context,item.TipoConnettore).idImmagine);
            }                                   
            return view;
        }

    }

}
