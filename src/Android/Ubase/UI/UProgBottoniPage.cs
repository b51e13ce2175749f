/*
 * Menu page where each of five entries opens UProgPage with an Operazione built from this page and
 * the chosen operation kind. The entries are search, fast read, and three clone modes. Each entry
 * responds the same way to a tap on its row layout or on its icon: it grays both before
 * navigating. The clone entries first clear the site's current board, then pick the Cavo or plain
 * variant from the two radio buttons. OnLoad starts the discovery model before anything else, and
 * the enable state of the button area is fixed at load.
 */
using System;
using TELVIDEX.Android.Ubase.UI.Entita;
using Android.App;
using Android.Views;
using Android.Widget;
using TELVIDEX.Andorid.Ubase.UI.ViewModel;
using TELVIDEX.Android.Ubase.UI;
using TELVIDEX.Android.Ubase.UI.Managers;
using Android.Graphics;
using TELVIDEX.Android.Ubase.UI.Controlli;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.UI.Controls.Managers;

namespace TELVIDEX.Android.Ubase.UI
{
	[Activity]
	public class UProgBottoniPage : BaseForm
	{
		public override int ContentView
		{
			get { return Resource.Layout.UProgBottoniPage; }
		}

		public override TipoOggetto Tipo
		{
			get { return TipoOggetto.UprogMenuPrincipale; }
		}

		/// <summary>
		/// Read from ModelsManager when the page object is built; OnLoad passes it to
		/// CloudAbilitazioneSitoConverter.
		/// </summary>
		UProgViewModel model = ModelsManager.UProgModel;

		// comuni
		TextView testocerca,Labelleggi, testoleggi, LabelProgrammazione, labelstart, Labelclonacodice, testoclonacodice,
				 Labelclonamaster, testoclonamaster, Labelclonafisso, testoclonafisso;
		ImageButton imgcerca, imgleggi, imgclonacodice, imgclonamaster, imgclonafisso;
		RadioButton uniflat, replay;
		RadioGroup radioGroup;
		LinearLayout layoutcerca, layoutleggi, layoutclonafisso, layoutclonacodice, layoutclonamaster;
		LinearLayout mainlayer;

		/// <summary>
		/// Overridden with an empty body, so a call to Finish does not close this activity.
		/// </summary>
		public override void Finish()
		{
		}
			

		public override void OnLoad()
		{
			// Discovery is started on every load, before any control is looked up.
			ModelsManager.DiscoveryModel.Avvia();

			labelstart = FindViewById<TextView>(Resource.Id.labelstartUPROG);
			testocerca = FindViewById<TextView>(Resource.Id.testoricercatelecomando);
			imgcerca = FindViewById<ImageButton>(Resource.Id.imgricercatelecomando);
			Labelleggi= FindViewById<TextView>(Resource.Id.Labelleggiprogrammatore);
			testoleggi = FindViewById<TextView>(Resource.Id.testoleggiprogrammatore);
			imgleggi = FindViewById<ImageButton>(Resource.Id.imgleggiprogrammatore);

			layoutcerca = FindViewById<LinearLayout>(Resource.Id.layoutricerca);
			layoutleggi = FindViewById<LinearLayout>(Resource.Id.layoutleggi);
			layoutclonafisso = FindViewById<LinearLayout>(Resource.Id.layoutClonaTelecomandomemoriafissa);
			layoutclonacodice = FindViewById<LinearLayout>(Resource.Id.layoutClonaTelecomandConCodice);
			layoutclonamaster = FindViewById<LinearLayout>(Resource.Id.layoutClonaTelecomandoMaster);
			mainlayer= FindViewById<LinearLayout>(Resource.Id.bottoni);
			// The whole button area follows the enable state of the current site, if any, read once
			// at load; a later change is not picked up here.
			mainlayer.Enabled = ModelsManager.SitoModel.ItemCorrente == null || CloudAbilitazioneSitoConverter.Convert(model, null);

			imgclonacodice = FindViewById<ImageButton>(Resource.Id.imgClonaTelecomandoConCodice);
			imgclonamaster = FindViewById<ImageButton>(Resource.Id.imgClonamaster);
			imgclonafisso = FindViewById<ImageButton>(Resource.Id.imgClonamemoriafissa);
			Labelclonacodice = FindViewById<TextView>(Resource.Id.Labelclonacodice);
			testoclonacodice = FindViewById<TextView>(Resource.Id.TestoClonaTelecomandconcodice);
			Labelclonamaster= FindViewById<TextView>(Resource.Id.LabelClonaTelecomandomaster);
			testoclonamaster = FindViewById<TextView>(Resource.Id.TestoclonaTelecomandomaster);
			Labelclonafisso= FindViewById<TextView>(Resource.Id.LabelclonatelecomandoMemoriafissa);
			testoclonafisso = FindViewById<TextView>(Resource.Id.TestoclonatelecomandoMemoriafissa);
			// A disabled layout leaves its children enabled, so each entry and its icon follow it.
			foreach (View voce in new View[] { layoutcerca, imgcerca, layoutleggi, imgleggi, layoutclonacodice, imgclonacodice, layoutclonamaster, imgclonamaster, layoutclonafisso, imgclonafisso })
				voce.Enabled = mainlayer.Enabled;


			FindViewById<TextView>(Resource.Id.Labelldisment);
			FindViewById<TextView>(Resource.Id.testoctyellWhitesmentU);
			LabelProgrammazione = FindViewById<TextView>(Resource.Id.LabelProgrammazione);
			radioGroup = FindViewById<RadioGroup>(Resource.Id.segment_text);
			uniflat = FindViewById<RadioButton>(Resource.Id.uniflatgreen);
			replay = FindViewById<RadioButton>(Resource.Id.replayblue);

			GeneraTabs();

			// Search entry. The row handler and the icon handler are identical, so a change to one
			// must be repeated in the other. Both gray the row and open CercaTelecomando.
			layoutcerca.Click += delegate
			{
				imgcerca.SetBackgroundColor(Color.LightGray);
				layoutcerca.SetBackgroundColor(Color.LightGray);
				Vai(UProgPage.TipoOperazione.CercaTelecomando);
			};
			imgcerca.Click += delegate
			{
				imgcerca.SetBackgroundColor(Color.LightGray);
				layoutcerca.SetBackgroundColor(Color.LightGray);
				Vai(UProgPage.TipoOperazione.CercaTelecomando);
			};
			// Read entry, paired the same way, opening LeggiTelecomandoVeloce; neither search nor
			// read touches the current board.
			layoutleggi.Click += delegate
			{
				imgleggi.SetBackgroundColor(Color.LightGray);
				layoutleggi.SetBackgroundColor(Color.LightGray);
				Vai(UProgPage.TipoOperazione.LeggiTelecomandoVeloce);
			};
			imgleggi.Click += delegate
			{
				imgleggi.SetBackgroundColor(Color.LightGray);
				layoutleggi.SetBackgroundColor(Color.LightGray);
				Vai(UProgPage.TipoOperazione.LeggiTelecomandoVeloce);
			};
			// The clone handlers clear the shared current board first, so UProgPage starts without
			// one. If uniflat is checked the Cavo variant is chosen, and if replay is checked the
			// plain one is. If neither is checked, the row still turns gray but nothing opens.
			layoutclonacodice.Click += delegate
			{
				TELVIDEX.Andorid.Ubase.UI.ViewModel.ModelsManager.SitoModel.SchedaModel.ItemCorrente = null;
				imgclonacodice.SetBackgroundColor(Color.LightGray);
				layoutclonacodice.SetBackgroundColor(Color.LightGray);
				if (uniflat.Checked) { Vai(UProgPage.TipoOperazione.ClonaConCodiceCavo); }
				if (replay.Checked) { Vai(UProgPage.TipoOperazione.ClonaConCodice); }

			};
			imgclonacodice.Click += delegate
			{
				TELVIDEX.Andorid.Ubase.UI.ViewModel.ModelsManager.SitoModel.SchedaModel.ItemCorrente = null;
				imgclonacodice.SetBackgroundColor(Color.LightGray);
				layoutclonacodice.SetBackgroundColor(Color.LightGray);
				if (uniflat.Checked) { Vai(UProgPage.TipoOperazione.ClonaConCodiceCavo); }
				if (replay.Checked) { Vai(UProgPage.TipoOperazione.ClonaConCodice); }
			};

			// The master clone follows the same rule: ClonaMasterCavo for uniflat and ClonaMaster
			// for replay.
			layoutclonamaster.Click += delegate
			{
				TELVIDEX.Andorid.Ubase.UI.ViewModel.ModelsManager.SitoModel.SchedaModel.ItemCorrente = null;
				layoutclonamaster.SetBackgroundColor(Color.LightGray);
				imgclonamaster.SetBackgroundColor(Color.LightGray);
				if (uniflat.Checked) { Vai(UProgPage.TipoOperazione.ClonaMasterCavo); }
				if (replay.Checked) { Vai(UProgPage.TipoOperazione.ClonaMaster); }

			};
			imgclonamaster.Click += delegate
			{
				TELVIDEX.Andorid.Ubase.UI.ViewModel.ModelsManager.SitoModel.SchedaModel.ItemCorrente = null;
				layoutclonamaster.SetBackgroundColor(Color.LightGray);
				imgclonamaster.SetBackgroundColor(Color.LightGray);
				if (uniflat.Checked) { Vai(UProgPage.TipoOperazione.ClonaMasterCavo); }
				if (replay.Checked) { Vai(UProgPage.TipoOperazione.ClonaMaster); }

			};
			// The Fisso clone entry works the same way: ClonaFissoCavo for uniflat and ClonaFisso
			// for replay.
			layoutclonafisso.Click += delegate
			{
				TELVIDEX.Andorid.Ubase.UI.ViewModel.ModelsManager.SitoModel.SchedaModel.ItemCorrente = null;
				layoutclonafisso.SetBackgroundColor(Color.LightGray);
				imgclonafisso.SetBackgroundColor(Color.LightGray);
				if (uniflat.Checked) { Vai(UProgPage.TipoOperazione.ClonaFissoCavo); }
				if (replay.Checked) { Vai(UProgPage.TipoOperazione.ClonaFisso); }
			};
			imgclonafisso.Click += delegate
			{
				TELVIDEX.Andorid.Ubase.UI.ViewModel.ModelsManager.SitoModel.SchedaModel.ItemCorrente = null;
				layoutclonafisso.SetBackgroundColor(Color.LightGray);
				imgclonafisso.SetBackgroundColor(Color.LightGray);
				if (uniflat.Checked) { Vai(UProgPage.TipoOperazione.ClonaFissoCavo); }
				if (replay.Checked) { Vai(UProgPage.TipoOperazione.ClonaFisso); }
			};

		}
		/// <summary>
		/// Builds the two header tabs. The click handler is empty and no tab is selected here, so
		/// which tab shows first is left to ControlTabContainer.
		/// </summary>
		private void GeneraTabs()
		{
			var tabbottoni = new ControlTabItem(this, Resource.Id.linear_layout_header_menu, GetString(Resource.String.principale));
			var tabdisment = new ControlTabItem(this, Resource.Id.linear_layout_header_disment, GetString(Resource.String.disment));

			var ctabcontainer = new ControlTabContainer(this, Resource.Id.linear_layout_header);
			ctabcontainer.Add(new ControlTabItem[] { tabbottoni, tabdisment});
			ctabcontainer.Click += delegate
			{ };
		}

		/// <summary>
		/// The Operazione carries this page and the chosen kind, and it is passed to UProgPage as
		/// the navigation parameter.
		/// </summary>
		void Vai(UProgPage.TipoOperazione tipo)
		{
			var operazione = new UProgPage.Operazione(this, tipo);
			NavigationManager.Naviga(typeof(UProgPage), operazione);
		}
	}
}
