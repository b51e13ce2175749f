/*
 * Lists cards due for maintenance: each row shows the plant, the card name, the last and next
 * maintenance dates and the days left, with the days cell coloured by how close the date is.
 */
namespace TELVIDEX.Android.Ubase.UI.Adapters
{
	using System;
	using System.Collections.Generic;

	using global::Android.App;
	using global::Android.Graphics;
	using global::Android.Views;
	using global::Android.Widget;

	using TELVIDEX.Ubase.Entita;
	using TELVIDEX.Ubase.Utility;

	public class SchedeDaManutenzioneAdapter : BaseListAdapter<Scheda>
	{
		public SchedeDaManutenzioneAdapter(Activity context, List<Scheda> items)
			: base(context, items)
		{
			this.NotifyDataSetChanged();
		}
		public override Scheda this[int position]
		{
			get { return this.items[position]; }
		}
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var item = this[position];
			View view = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.TemplateManutenzione, parent, false) as LinearLayout;
			TextView giorni = view.FindViewById<TextView>(Resource.Id.TxtGiorni);
			var nome = view.FindViewById<TextView>(Resource.Id.TxtImpianto);
			var scheda = view.FindViewById<TextView>(Resource.Id.TxtScheda);
			var data = view.FindViewById<TextView>(Resource.Id.TxtDataDiManutenzione);
			var datap = view.FindViewById<TextView>(Resource.Id.TxtDataPrevista);
			// All fields are read through item.Centrale.Scheda, so each card needs a Centrale that
			// links to a Scheda with an Impianto.
			nome.Text = item.Centrale.Scheda.Impianto.Descrizione;
			scheda.Text = item.Centrale.Scheda.Nome + " " + item.Centrale.Scheda.ToString();
			data.Text = Funzioni.GetDataStringa(item.Centrale.DataManutenzione);
			datap.Text = Funzioni.GetDataStringa(item.Centrale.DataManutenzioneProssima);
			giorni.Text = item.Centrale.DataManutenzioneGiorni.ToString();
			// Colour bands by days left: above 15 stays white; 8 to 15 gives 255,239,140; 1 to 7
			// gives 255,147,76; below 0 gives 255,99,99. For example, 10 days falls in the 8 to 15
			// band.
			int giorniRestanti = item.Centrale.DataManutenzioneGiorni;
			// The colour is given as red, green and blue; for example 0, 148, 255 is blue.
			int r = 255, g = 255, b = 255;
			if ((giorniRestanti <= 15) && (giorniRestanti > 7))
			{
				r = 255;
				g = 239;
				b = 140;
			}
			else
				if ((giorniRestanti <= 7) && (giorniRestanti >= 1))
				{
					r = 255;
					g = 147;
					b = 76;
				}
				else
					if (giorniRestanti < 0)
					{
						r = 255;
						g = 99;
						b = 99;
					}
			// Zero matches none of the bands above, since each one excludes it, so it stays white
			// until this separate check paints it 0,148,255.
			if(giorniRestanti == 0)
			{
				r = 0;
				g = 148;
				b = 255;
			}
			giorni.SetBackgroundColor(Color.Rgb(r, g, b));
			return view;
		}
	}
}
