/*
 * Lists receivers for U-Prog, each row showing the site, the plant, and the card's description
 * with the receiver on a second line, plus the on or off receiver icon.
 */
namespace TELVIDEX.Android.Ubase.UI.Adapters
{
	using System.Collections.Generic;

	using global::Android.App;
	using global::Android.Views;
	using global::Android.Widget;

	using TELVIDEX.Android.Ubase.UI.Controlli;
	using TELVIDEX.Ubase.Entita;

	public class UProgRiceventiAdapter : BaseListAdapter<Ricevente>
	{
		public UProgRiceventiAdapter(Activity context, IEnumerable<Ricevente> items)
			: base(context, items)
		{
			this.NotifyDataSetChanged();
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var item = this[position];
			View view = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.TemplateUProgRicevente, parent, false) as LinearLayout;
			// A null plant description shows as an empty name rather than null.
			var nome = string.Empty;
			if (item.Scheda.Impianto.Descrizione != null)
				nome = item.Scheda.Impianto.Descrizione;
			ImageView img1 = view.FindViewById<ImageView>(Resource.Id.imgsito);
			view.FindViewById<TextView>(Resource.Id.ricevente_uprog_sito).Text = "\t " + item.Scheda.Impianto.Sito;
			view.FindViewById<TextView>(Resource.Id.ricevente_uprog_impianto).Text = "\t " + nome;
			// Each text starts with a tab; this one also breaks after the description, so it spans
			// two lines.
			view.FindViewById<TextView>(Resource.Id.ricevente_uprog_descrizione).Text = "\t " + item.Scheda.Descrizione + "\t\n\t" + item.Scheda.Ricevente.ToString();
			img1.SetImageResource(new ImmagineControl(context, item).idImmagine);
			return view;
		}
	}


}
