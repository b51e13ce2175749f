/*
 * Shows strings as plain text rows. The values are copied into a private list at construction,
 * Count and the indexer read that list, and each item's id is its position.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;


namespace TELVIDEX.Android.Ubase.UI.Adapters
{
    public class StringAdapter : BaseAdapter<string>
    {
        List<string> items;
        Context context;
        public StringAdapter(Context context, IEnumerable<string> valori)
            : base()
        {
            items = new List<string>(valori);
            this.context = context;
            NotifyDataSetChanged();
        }

        public override string this[int position]
        {
            get
            {
                return items[position];
            }
        }

        public override int Count
        {
            get { return items.Count; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A new TextView with text size 15 and 7-pixel padding is built for every row, and
            // convertView is not reused.
            TextView T = new TextView(context);
            T.TextSize = 15;
            T.SetPadding(7, 7, 7, 7);
            T.Text=this[position];
            return T;
         }
    } 
}
