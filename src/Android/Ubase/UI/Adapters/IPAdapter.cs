/*
 * Shows a list of IP addresses, one text row per IpItem; the constructor copies the items into the
 * adapter's own list.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using TELVIDEX.Ubase.Entita;
using Android.App;
using Android.Runtime;

namespace TELVIDEX.Android.Ubase.UI.Adapters
{
	public class IPAdapter:BaseAdapter
	{
		protected Activity context;
		protected List<IpItem> items = new List<IpItem>();
		public IPAdapter(Activity context, IEnumerable<IpItem> items)
		{
			this.context = context;
			if (items != null)
				this.items.AddRange(items);
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var item = items[position];
			View view = convertView ?? this.context.LayoutInflater.Inflate(Resource.Layout.TemplateIPListView, parent, false) as LinearLayout;

			view.FindViewById<TextView>(Resource.Id.TxtIP).Text = item.Ip;
			return view;
		}

		/// <summary>
		/// Row ids are plain positions, not values taken from the items.
		/// </summary>
		public override long GetItemId(int position)
		{
			return position;
		}
		public override int Count
		{
			get
			{
				return this.items.Count;
			}
		}

		/// <summary>
		/// Hands back the address string itself, converted to a Java object, rather than the
		/// IpItem.
		/// </summary>
		public override Java.Lang.Object GetItem(int position)
		{
			return this.items[position].Ip;
		}
	}
}
