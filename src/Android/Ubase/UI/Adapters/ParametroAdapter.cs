/*
 * Binds each logic parameter to a row inflated from TemplateParametro, reusing a recycled row when
 * the list passes one in, and fills its description and value text fields.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using TELVIDEX.Andorid.Ubase.UI.ViewModel;
using TELVIDEX.Ubase.Entita;

namespace TELVIDEX.Android.Ubase.UI.Adapters
{
    /// <summary>
    /// Adapter for logic parameters, showing a description and a value.
    /// </summary>
    public class ParametroAdapter : BaseListAdapter<ParametroLogica>
    {
        public ParametroAdapter(Activity context, IEnumerable<ParametroLogica> items)
            : base(context, items)
        {
            NotifyDataSetChanged();
        }

        public override View
         GetView(int position, View convertView, ViewGroup parent)
        {
            var item = this[position];
            // A recycled row is reused as it is; if the layout root were not a LinearLayout the
            // cast would give null and the next line would throw.
            var view = (convertView ??
                        context.LayoutInflater.Inflate(
                            Resource.Layout.TemplateParametro,
                            parent,
                            false)) as LinearLayout;
            // Both text fields are overwritten on every bind, so a recycled row keeps no text from
            // its earlier item.
            view.FindViewById<TextView>(Resource.Id.ParametroTitolo).Text = item.Descrizione;
            // Valore is shown with its default ToString formatting.
            view.FindViewById<TextView>(Resource.Id.ParametroValore).Text = item.Valore.ToString();
            return view;
        }
    }
}
