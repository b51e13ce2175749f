namespace TELVIDEX.Android.Ubase.UI.Adapters
{
	using System.Collections.Generic;

	using global::Android.App;
	using global::Android.Widget;

	/// <summary>
	/// Base of the list adapters: keeps the activity and a copy of the items (none for null); subclasses build the rows.
	/// </summary>
	public abstract class BaseListAdapter<T> : BaseAdapter<T>
	{
		protected Activity context;
		protected List<T> items;

		public BaseListAdapter(Activity context, IEnumerable<T> items)
			: base()
		{
			this.context = context;
			this.items = items == null ? new List<T>() : new List<T>(items);
		}

		public override T this[int position]
		{
			get { return items[position]; }
		}

		public override int Count
		{
			get { return items.Count; }
		}

		public override long GetItemId(int position)
		{
			return position;
		}
	}
}
