/*
 * Lists sites with owner, address and city, plus two icons: one for the site's on or off state and
 * one for its cloud sync state, both resolved by ImmagineControl.
 */
namespace TELVIDEX.Android.Ubase.UI.Adapters
{
	using System.Collections.Generic;

	using global::Android.App;
	using global::Android.Views;
	using global::Android.Widget;

	using TELVIDEX.Android.Ubase.UI.Controlli;
	using TELVIDEX.Ubase.Entita;

	public class SitoAdapter : BaseListAdapter<Sito>
	{
		public SitoAdapter(Activity context, IEnumerable<Sito> items)
			: base(context, items)
		{
			this.NotifyDataSetChanged();
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var item = this[position];
			View view = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.TemplateSito, parent, false) as LinearLayout;
			var cliente = item.Proprietario;
			var indirizzo = item.Indirizzo;
			var citta = item.Citta;
			// An empty or null address shows as ---, so the line reads --- followed by the city.
			if (string.IsNullOrEmpty(indirizzo))
				indirizzo = "---";
			view.FindViewById<TextView>(Resource.Id.textNome).Text = cliente;
			view.FindViewById<TextView>(Resource.Id.textIndirizzo).Text = indirizzo + " " + citta;
			ImageView img = view.FindViewById<ImageView>(Resource.Id.imgsito);
			ImageView imgCloud = view.FindViewById<ImageView>(Resource.Id.imgCloud);
			img.SetImageResource(new ImmagineControl(context, item).idImmagine);
			// The cloud icon gets an id only when a cloud username is set in the settings;
			// otherwise ImmagineControl leaves the id at 0.
			imgCloud.SetImageResource(new ImmagineControl(context, item.CloudStato).idImmagine);
			return view;
		}
	}
}
