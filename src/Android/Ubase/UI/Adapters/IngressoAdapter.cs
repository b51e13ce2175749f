/*
 * Lists input diagnostics, each row showing a translated name and one of two images for active or
 * inactive. The adapter starts empty, and callers fill it through Mostra, which replaces the whole
 * content and tells the list to redraw.
 */
namespace TELVIDEX.Android.Ubase.UI.Adapters
{
	using System.Collections.Generic;
	using global::Android.App;
	using global::Android.Views;
	using global::Android.Widget;
	using TELVIDEX.Ubase.Entita;
	using TELVIDEX.Ubase.Traduzioni;

	public class IngressoAdapter : BaseAdapter<DiagnosticaIngresso>
	{
		#region Variabili

		protected Activity context;
		protected List<DiagnosticaIngresso> items = new List<DiagnosticaIngresso>();

		#endregion

		protected IngressoAdapter()
		{

		}

		public IngressoAdapter(Activity context)
		{
			this.context = context;
			this.NotifyDataSetChanged();
		}

		public override DiagnosticaIngresso this[int position]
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
		/// Row ids are plain positions.
		/// </summary>
		public override long GetItemId(int position)
		{
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var item = this[position];
			View view = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.TemplateDiagnosticaIngresso, parent, false) as LinearLayout;
			ImageView img1 = view.FindViewById<ImageView>(Resource.Id.ImgDiagnosticaAttivo);
			ImageView img2 = view.FindViewById<ImageView>(Resource.Id.ImgDiagnosticaNonAttivo);
			view.FindViewById<TextView>(Resource.Id.TxtDescrizione).Text = TraduzioniManager.Traduci(item.Nome);
			// Exactly one of the two images is visible: when Attivo is true the active image shows
			// and the other is gone, and the reverse when it is false.
			img1.Visibility = item.Attivo ? ViewStates.Visible : ViewStates.Gone;
			img2.Visibility = !item.Attivo ? ViewStates.Visible : ViewStates.Gone;
			return view;
		}

		/// <summary>
		/// Clears before adding, so repeated calls never accumulate entries; valori must not be
		/// null, because AddRange throws on null.
		/// </summary>
		internal void Mostra(IEnumerable<DiagnosticaIngresso> valori)
		{
			items.Clear();
			items.AddRange(valori);
			NotifyDataSetChanged();
		}
	}
}
