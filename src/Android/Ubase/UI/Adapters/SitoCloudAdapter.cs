/*
 * Lists sites with a checkbox each and keeps the checked sites as ID strings, so a box shows the
 * right state when its row is recycled or scrolled back. Each click updates that set and raises
 * SelezionatiChanged. LimiteCheck lets a caller refuse further checks, and unchecking any box
 * clears it again.
 */
namespace TELVIDEX.Android.Ubase.UI.Adapters
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using global::Android.App;
	using global::Android.Views;
	using global::Android.Widget;

	using TELVIDEX.Android.Ubase.UI.Controlli;
	using TELVIDEX.Ubase.Entita;


	public class SitoCloudAdapter : BaseAdapter<Sito>
	{
		protected Activity context;
		protected List<Sito> items = new List<Sito>();
		/// <summary>
		/// IDs of the checked sites as strings; the Contains check keeps each site in it at most
		/// once.
		/// </summary>
		private List<string> selezionati = new List<string>();
		public SitoCloudAdapter(Activity context, IEnumerable<Sito> items)
		{
			this.context = context;
			if (items != null) this.items.AddRange(items);
			this.LimiteCheck = false;
			NotifyDataSetChanged();
		}

		public override Sito this[int position]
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
		/// Row ids are the site IDs, which are also the keys kept in selezionati.
		/// </summary>
		public override long GetItemId(int position)
		{
			return items[position].ID;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var item = this[position];
			LinearLayout layout = (convertView ?? context.LayoutInflater.Inflate(Resource.Layout.TemplateSitoCloud, parent, false)) as LinearLayout;
			var cliente = item.Proprietario;
			var indirizzo = item.Indirizzo;
			var citta = item.Citta;
			if (string.IsNullOrEmpty(indirizzo))
				indirizzo = "---";
			layout.FindViewById<TextView>(Resource.Id.textNome).Text = cliente;
			layout.FindViewById<TextView>(Resource.Id.textIndirizzo).Text = indirizzo + " " + citta;
			layout.FindViewById<ImageView>(Resource.Id.imgsito).SetImageResource(new ImmagineControl(context, item).idImmagine);
			var chkSelezionato = layout.FindViewById<CheckBox>(Resource.Id.chkSelezionato);
			chkSelezionato.Tag = item.ID.ToString();
			// The box state comes from selezionati rather than from the recycled view, so a reused
			// row shows its own site's state.
			chkSelezionato.Checked = selezionati.FirstOrDefault(x => x == item.ID.ToString()) != null;
			chkSelezionato.Click += (o, e) =>
			{
				var senderCheck = o as CheckBox;
				var etichetta = senderCheck.Tag.ToString();
				if (chkSelezionato.Checked)
				{
					if (!LimiteCheck)
					{
						if (!selezionati.Contains(etichetta))
							selezionati.Add(etichetta);
					}
					else
					{
						// While LimiteCheck is set, a new check is undone at once and its ID is
						// not stored, but SelezionatiChanged is still raised.
						chkSelezionato.Checked = false;
					}
				}
				else
				{
					LimiteCheck = false;
					selezionati.RemoveAll(x => x == etichetta);
				}

				if (this.SelezionatiChanged != null)
					this.SelezionatiChanged(this, null);
			};
			// Kept non-focusable so the list row itself can still take focus and item clicks.
			chkSelezionato.Focusable = false;
			return layout;
		}
		public event EventHandler SelezionatiChanged;

		public IEnumerable<string> Selezionati
		{
			get
			{
				return selezionati;
			}
		}

		public bool LimiteCheck
		{
			get;
			set;
		}
	}
}
