/*
 * Binds each plant to a row inflated from TemplateUProg, reusing a recycled row when one is given,
 * and fills the title with Nome and the info field with Uri.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using TELVIDEX.Ubase.Entita;

namespace TELVIDEX.Android.Ubase.UI.Adapters
{
    /// <summary>
    /// Adapter for plants, showing Nome and Uri.
    /// </summary>
    public class UProgAdapter : BaseListAdapter<Impianto>
    {
        /// <summary>
        /// The base constructor takes the items; NotifyDataSetChanged then tells attached list
        /// views to redraw.
        /// </summary>
        public UProgAdapter(Activity context, IEnumerable<Impianto> items)
            : base(context, items)
        {
            NotifyDataSetChanged();
        }

        public override View
         GetView(int position, View convertView, ViewGroup parent)
        {
            var item = this[position];
            // Recycled rows skip inflation; every bind writes both fields, so no text carries over
            // from an earlier item.
            var view = (convertView ??
                        context.LayoutInflater.Inflate(
                            Resource.Layout.TemplateUProg,
                            parent,
                            false)) as LinearLayout;
            view.FindViewById<TextView>(Resource.Id.Titolo).Text=item.Nome;
            // Uri is assigned as it is; a null value shows an empty field.
            view.FindViewById<TextView>(Resource.Id.info).Text=item.Uri;
            return view;
        }

    }
}
