/*
 * Feeds a list view with alarm entries: the constructor copies the given alarms into the adapter's
 * own list, and GetView fills one row template per entry with its index, error text, manoeuvre and
 * description.
 */
namespace TELVIDEX.Android.Ubase.UI.Adapters
{
	using System.Collections.Generic;

	using global::Android.App;
	using global::Android.Views;
	using global::Android.Widget;

	using TELVIDEX.Ubase.Entita;

	public class AllarmeAdapter : BaseAdapter<Allarme>
	{
		protected Activity context;
		/// <summary>
		/// The adapter's own copy of the entries; a null sequence passed to the constructor leaves
		/// it empty, so Count is 0.
		/// </summary>
		protected List<Allarme> items = new List<Allarme>();

		protected AllarmeAdapter()
		{

		}
		public AllarmeAdapter(Activity context, IEnumerable<Allarme> items)
		{
			this.context = context;
			if (items != null)
				this.items.AddRange(items);
		}

		public override Allarme this[int position]
		{
			get
			{
				return items[position];
			}
		}

		public override int Count
		{
			get
			{
				return items.Count;
			}
		}

		/// <summary>
		/// The row id is the alarm's Indice rather than its position.
		/// </summary>
		public override long GetItemId(int position)
		{
			return items[position].Indice;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var item = this[position];
			View view = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.TemplateAllarme, parent, false) as LinearLayout;

			view.FindViewById<TextView>(Resource.Id.TxtIndice).Text = item.Indice.ToString();
			view.FindViewById<TextView>(Resource.Id.TxtData).Text = item.Errore;
			view.FindViewById<TextView>(Resource.Id.TxtManovra).Text = item.Manovra.ToString();
			view.FindViewById<TextView>(Resource.Id.TxtNome).Text = item.Descrizione;
			return view;
		}
	}
}
