/*
 * Lists receivers by site and plant description, with an icon chosen by ImmagineControl; the list
 * storage, context and indexer come from BaseListAdapter.
 */
namespace TELVIDEX.Android.Ubase.UI.Adapters
{
	using System.Collections.Generic;

	using global::Android.App;
	using global::Android.Views;
	using global::Android.Widget;

	using TELVIDEX.Android.Ubase.UI.Controlli;
	using TELVIDEX.Ubase.Entita;

	public class RiceventiAdapter : BaseListAdapter<Ricevente>
	{
		public RiceventiAdapter(Activity context, IEnumerable<Ricevente> items)
			: base(context, items)
		{
			this.NotifyDataSetChanged();
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var item = this[position];
			View view = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.Templatericevente, parent, false) as LinearLayout;
			ImageView img1 = view.FindViewById<ImageView>(Resource.Id.imgsito);
			// Each item needs its Scheda, and that card needs its Impianto, set.
			view.FindViewById<TextView>(Resource.Id.textSito).Text = item.Scheda.Impianto.Sito.ToString();
			view.FindViewById<TextView>(Resource.Id.textImpianto).Text = item.Scheda.Impianto.Descrizione;
			// A receiver that is not on gets the grey variant of the receiver icon.
			img1.SetImageResource(new ImmagineControl(context, item).idImmagine);
			return view;
		}
	}


}
