/*
 * Shows the current installation from the shared site model in two tabs: one with its name,
 * description and ID, and one listing its boards. OnLoad wires the controls, the tabs and the
 * handlers, then MostraDettagli fills the fields and the list. The edit button toggles description
 * editing and saves the text. Tapping a board makes it the current board before its page opens.
 * LeggiImpianto raises the discovery model's CommandBusy flag, which also blocks Back, and a 50 ms
 * timer animates the progress bar until the command callbacks clear both.
 */
using System;
using System.Linq;
using System.Timers;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using TELVIDEX.Android.Ubase.UI.Adapters;
using TELVIDEX.Android.Ubase.UI.Controlli;
using TELVIDEX.Android.Ubase.UI.Entita;
using TELVIDEX.Android.Ubase.UI.Managers;
using TELVIDEX.Andorid.Ubase.UI.ViewModel;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.Manager;
using TELVIDEX.Ubase.UI.ViewModel;
using Object = Java.Lang.Object;


namespace TELVIDEX.Android.Ubase.UI
{
	[Activity]
	public class ImpiantoCorrentePage : BaseForm
	{
		public override int ContentView
		{
			get { return Resource.Layout.ImpiantoCorrentePage; }
		}

		/// <summary>
		/// Both models are read from ModelsManager once, when the page object is built, so a later
		/// replacement of those model instances is not seen here.
		/// </summary>
		private ImpiantoViewModel modelImpianto = ModelsManager.SitoModel.ImpiantoModel;
		private SchedaViewModel modelScheda = ModelsManager.SitoModel.ImpiantoModel.SchedaModel;


		public override TipoOggetto Tipo
		{
			get { return TipoOggetto.Impianto; }
		}

		/// <summary>
		/// Raises Elapsed every 50 ms off the UI thread once started; LeggiImpianto starts it and
		/// the command callbacks stop it.
		/// </summary>
		System.Timers.Timer progressbarTimer = new System.Timers.Timer(50);

		private SchedaAdapter schedaAdapter;
		private ListView schedeListView;
		private Button discoveryButton, leggiButton;
		private ControlEditButton editButton;
		private TextView titoloLabel, erroreLabel;
		private ControlTextBox txtDescrizione, txtID, txtNome;
		private ImageView iduprog, idimpianto;
		private ProgressBar myProgressBar;
		int counter;


		/// <summary>
		/// Back is ignored while CommandBusy is set, so the page cannot be left during a read or
		/// discovery started by LeggiImpianto.
		/// </summary>
		public override void OnBackPressed()
		{
			if (!ModelsManager.DiscoveryModel.CommandBusy)
			{
				NavigationManager.Back();
			}
		}

		/// <summary>
		/// Set by the first board tap so that repeated taps cannot start a second navigation.
		/// </summary>
		bool navigating = false;

		public override void OnLoad()
		{
			schedeListView = FindViewById<ListView>(Resource.Id.schedeListView);
			leggiButton = FindViewById<Button>(Resource.Id.leggiButton);
			titoloLabel = FindViewById<TextView>(Resource.Id.titollabel);
			iduprog = FindViewById<ImageView>(Resource.Id.iduprog);
			idimpianto = FindViewById<ImageView>(Resource.Id.idImpianto);
			editButton = new ControlEditButton(this, Resource.Id.editButton);
			txtNome = new ControlTextBox(this, Resource.Id.txtName, GetString(Resource.String.nome));
			txtDescrizione = new ControlTextBox(this, Resource.Id.txtDescrizione, GetString(Resource.String.descrizione));
			txtID = new ControlTextBox(this, Resource.Id.txtID, GetString(Resource.String.identificativo));
			txtNome.IsReadOnly = true;
			txtID.IsReadOnly = true;
			idimpianto.SetImageResource(new ImmagineControl(this, modelImpianto.ItemCorrente).idImmagine);

			myProgressBar = FindViewById<ProgressBar>(Resource.Id.myprogressbar);
			myProgressBar.Visibility = ViewStates.Gone;
			counter = 0;
			// The counter wraps past the bar's maximum. With Max 100 it climbs from 1 to 100, and
			// the tick that makes it 101 resets it to 0, so the fill loops. The update is posted
			// with RunOnUiThread because Elapsed is not raised on the UI thread.
			progressbarTimer.Elapsed += (oo, ee) =>
			{
				counter++;
				if (counter > myProgressBar.Max)
				{
					counter = 0;
				}

				RunOnUiThread(() =>
				{
					if (myProgressBar != null)
					{
						myProgressBar.Progress = counter;
					}
				});
			};

			if (!modelImpianto.ItemCorrente.IsAcceso)
			{
				leggiButton.Visibility = ViewStates.Gone;
			}

			idimpianto.Visibility = ViewStates.Visible;
			iduprog.Visibility = ViewStates.Gone;

			GeneraTabs();
			// Whatever the check above decided, the read button ends up hidden after tab setup.
			leggiButton.Visibility = ViewStates.Gone;

			leggiButton.Click += delegate
			{
				LeggiImpianto(true, false);
			};

			editButton.Click += delegate
			{
				AbilitaModifica();
			};

			MostraDettagli();
		}

		/// <summary>
		/// Leaving edit mode copies the text into the current installation and saves it offline.
		/// For Uprog installations the text also goes to the first board's name, which is where
		/// MostraDettagli reads the description from, so that list must hold at least one board.
		/// </summary>
		private void AbilitaModifica()
		{
			var edit = editButton.IsEdit;
			txtDescrizione.Edit(edit);

			if (edit)
			{
				return;
			}

			var impianto = modelImpianto.ItemCorrente;


			impianto.Descrizione = txtDescrizione.Valore;

			if (impianto.Tipo.ToString() == "Uprog")
			{
				impianto.Schede[0].Nome = txtDescrizione.Valore;
			}

			modelImpianto.SalvaOffline(this);
		}

		private void GeneraTabs()
		{
			var tabGenerale = new ControlTabItem(this, Resource.Id.linear_layout_header_generale, GetString(Resource.String.principale));
			var tabSchede = new ControlTabItem(this, Resource.Id.linear_layout_header_schede, GetString(Resource.String.schede));
			var ctabcontainer = new ControlTabContainer(this, Resource.Id.linear_layout_header);
			ctabcontainer.Add(new ControlTabItem[] { tabGenerale, tabSchede });

			// With no parameter, or with the Scheda back parameter, the boards tab opens with edit
			// hidden; any other parameter keeps the container's default tab.
			if (NavigationManager.Parametro != null)
			{
				if (NavigationManager.Parametro.Equals(TipoParametroBack.Scheda))
				{
					ctabcontainer.Select(tabSchede);
					editButton.Visible = false;
				}
			}
			else
			{
				editButton.Visible = false;
				ctabcontainer.Select(tabSchede);
			}

			ctabcontainer.Click += delegate(object o, EventArgs e)
			{
				var tab = o as ControlTabItem;
				editButton.Visible = tab == tabGenerale;
				editButton.Enabled(CloudAbilitazioneSitoConverter.Convert(modelImpianto.ItemCorrente, null));
			};
		}

		private void MostraDettagli()
		{
			RunOnUiThread(delegate
			{
				schedaAdapter = new SchedaAdapter(this, modelScheda.Items);
				schedaAdapter.NotifyDataSetChanged();
				schedeListView.Adapter = schedaAdapter;

				// The tapped position indexes the same list the adapter was built on. It becomes
				// the current board before navigating, and Radiocomando entries open RiceventePage
				// while all others open CentralePage.
				schedaAdapter.ItemClick += (o, e) =>
				{
					if (navigating)
					{
						return;
					}

					navigating = true;
					var page = typeof(CentralePage);

					if (e.Tipo == TipoOggetto.Radiocomando)
					{
						page = typeof(RiceventePage);
					}
					modelScheda.ItemCorrente = modelScheda.Items[e.Posizione];
					NavigationManager.Naviga(page);
				};


				txtNome.Valore = modelImpianto.ItemCorrente.Nome;
				txtDescrizione.Valore = modelImpianto.ItemCorrente.Descrizione;

				if (modelImpianto.ItemCorrente.Tipo.ToString() == "Uprog")
				{
					txtDescrizione.Valore = modelImpianto.ItemCorrente.Schede[0].Nome;
				}

				txtID.Valore = modelImpianto.ItemCorrente.ID.ToString();
			});
		}

		/// <summary>
		/// The read button calls this with sync false, so the discovery branch runs. With sync true
		/// and a stored installation, the first board modified after its last read decides: a 15 s
		/// gap keeps sync true, and with no such board sync also stays true; either way the bar and
		/// flag are reset and SyncPage opens.
		/// </summary>
		private void LeggiImpianto(bool ancheSchede, bool sync)
		{
			ModelsManager.DiscoveryModel.CommandBusy = true;
			progressbarTimer.Start();
			myProgressBar.Visibility = ViewStates.Visible;

			modelImpianto.LeggiCommand.Execute(null, delegate
			{
				var im = StorageManager.CercaImpianto(modelImpianto.ItemCorrente);
				if (im != null & sync)
				{
					var f = im.Schede.FirstOrDefault(x => x.SysUltimaModifica > x.SysUltimaLettura);

					if (f != null)
					{
						var tt = f.SysUltimaModifica - f.SysUltimaLettura;
						sync = tt.TotalSeconds > 10;
					}

					if (sync)
					{
						counter = 0;
						myProgressBar.Visibility = ViewStates.Gone;
						progressbarTimer.Stop();
						ModelsManager.DiscoveryModel.CommandBusy = false;

						NavigationManager.Naviga(typeof(SyncPage));
						return;
					}
				}
				else
				{
					modelImpianto.DiscoverySchedeCommand.Execute(ancheSchede, delegate
						{
							counter = 0;
							myProgressBar.Visibility = ViewStates.Gone;
							progressbarTimer.Stop();
							ModelsManager.DiscoveryModel.CommandBusy = false;
						}
						);
				}
			});
		}
	}
}
