/*
 * Two activities: a launcher that fills global constants, language and storage paths, then opens
 * the home page, and a page that runs one selected programming operation. The launcher counts
 * ticks of a 500 ms timer and, after storage permissions are confirmed, loads the site list and
 * navigates away on the third tick. The operation page reads an Operazione from
 * NavigationManager.Parametro and hands it to the shared UProgViewModel. A 300 ms timer then
 * repaints images, labels and buttons from that model until back is pressed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Text;
using System.Timers;
using TELVIDEX.Android.Ubase.UI.Controlli;
using TELVIDEX.Android.Ubase.UI.Entita;
using TELVIDEX.Android.Ubase.UI.Managers;
using TELVIDEX.Andorid.Ubase.UI.ViewModel;
using TELVIDEX.Android.BlueTooth;
using TELVIDEX.Android.Utility;
using TELVIDEX.Android.Managers;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.Utility;
using TELVIDEX.Ubase.Manager;
using TELVIDEX.Ubase.Cloud.Client;

namespace TELVIDEX.Android.Ubase.UI
{
	[Activity(Label = "U-Base2", MainLauncher = true, Icon = "@drawable/telvidex")]
	public class StartupPage : Activity
	{
		public static int REQUEST_READWRITE_EXTERNAL_STORAGE = 104;

		bool aggiornato = false;

		/// <summary>
		/// Ticks every 500 ms once started; it is started from OnCreate when permissions are
		/// already fine, or from OnRequestPermissionsResult after the dialog.
		/// </summary>
		System.Timers.Timer t = new System.Timers.Timer(500);

		public override void OnRequestPermissionsResult(int requestCode, string[] permissions, global::Android.Content.PM.Permission[] grantResults)
		{
			if (requestCode == REQUEST_READWRITE_EXTERNAL_STORAGE)
			{
				// Only the first result is checked, so a grant of read storage alone is enough to
				// continue. Any refusal ends the program instead of starting the timer.
				if (grantResults.Length == 2 && grantResults[0] == global::Android.Content.PM.Permission.Granted)
				{
					//Permission granted.
					global::Android.Widget.Toast.MakeText(this, "Permission has now been granted", global::Android.Widget.ToastLength.Long).Show();
					t.Start();
				}
				else
				{
					global::Android.Widget.Toast.MakeText(this, "Permission was NOT granted", global::Android.Widget.ToastLength.Long).Show();
					TELVIDEX.Ubase.UI.Controls.Managers.ProgramManager.Esci();
				}
			}
			else
			{
				// Results for other request codes still start the timer, so startup goes on.
				base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
				t.Start();
			}
		}

		protected override void OnCreate(Bundle bundle)
		{

			base.OnCreate(bundle);
			
			SetContentView(Resource.Layout.StartupPage);
			ProgramManagerBase.ActivityCorrente = this;

			// The version name shown in lblVersione comes from the installed package, not from a
			// constant.
			Costanti.Versione = PackageManager.GetPackageInfo(PackageName, 0).VersionName;

			Costanti.NomeApplicazione = "U-Base2";
			Costanti.Tentativi = 3;
			Costanti.BetaReleased = false;

			StorageManager.FullPath = Funzioni.GetPathLocale();
			// The language must be stored before TraduzioniManager.Imposta reads it back on the
			// next line.
			TELVIDEX.Android.Managers.ImpostazioniManager.Impostazioni.Lingua = Java.Util.Locale.Default.Language;
			TELVIDEX.Ubase.Traduzioni.TraduzioniManager.Imposta(TELVIDEX.Android.Managers.ImpostazioniManager.Impostazioni.Lingua);
			TELVIDEX.Android.Managers.ImpostazioniManager.Impostazioni.UProgDiscovery = false;
			Costanti.maxOreSenza = 20;
			
			var versione = FindViewById<TextView>(Resource.Id.lblVersione);
            versione.Text = Costanti.NomeApplicazione + " " + Costanti.Versione;
			
			BlueToothClient.Spegni();
			int max = 3;
			int i = 0;
			// The handler captures the locals i and max, so the count lives as long as the timer.
			// With max = 3, ticks one and two only increment i; the third, about 1.5 s after
			// start, stops the timer, runs Avvia and opens HomePage. System.Timers.Timer raises
			// Elapsed on a thread-pool thread, so this work runs off the UI thread.
			t.Elapsed += (o, e) =>
			{
				if (++i >= max)
				{
					t.Stop();
					Avvia();

                    NavigationManager.Naviga(typeof(HomePage));
				}
			};
			// When permissions must be requested, the timer is not started here;
			// OnRequestPermissionsResult starts it.
			if (CheckAppPermissions())
			{
				t.Start();
			}

		}

		bool CheckAppPermissions()
		{
			// Below Android 6.0 (API 23) permissions are granted at install time, so no runtime
			// request is made.
			if (Build.VERSION.SdkInt < BuildVersionCodes.M)
			{
				return true;
			}
			else
			{
				// The request is made only when both permissions are missing. If either one is
				// already granted, the method returns true and startup continues.
				if (PackageManager.CheckPermission(global::Android.Manifest.Permission.ReadExternalStorage, PackageName) != Permission.Granted
					&& PackageManager.CheckPermission(global::Android.Manifest.Permission.WriteExternalStorage, PackageName) != Permission.Granted)
				{
					//Permission is not granted and must be requested.

					//Finally, request permissions.
					string[] permessi =
					{
						global::Android.Manifest.Permission.ReadExternalStorage,
						global::Android.Manifest.Permission.WriteExternalStorage
					};

					RequestPermissions(permessi, REQUEST_READWRITE_EXTERNAL_STORAGE);
					return false;
				}
				else
				{
					//Permission already granted...
					return true;
				}
			}
		}

		void Avvia()
		{
			// The cloud ping is skipped when there is no connection; the site list is loaded
			// either way.
			if (Funzioni.CheckInternet())
			{
				WsCloud.Ping();
			}

            // DirectorySiti is set from the cloud key before StorageManager.Siti is read into the
            // site model.
            StorageManager.DirectorySiti = TELVIDEX.Android.Managers.ImpostazioniManager.Impostazioni.CloudChiave;

            ModelsManager.SitoModel.Items = StorageManager.Siti;

        }

    }


    /// <summary>
    /// Page that runs one programming operation. It stops device discovery while the operation runs
    /// and restarts it on back.
    /// </summary>
    [Activity]
	public class UProgPage : BaseForm
	{
		ListView riceventiListView;
		/// <summary>
		/// Repaint timer; each tick posts mostraUprogPage to the UI thread. It is started in Start
		/// and stopped in OnBackPressed.
		/// </summary>
		Timer refreshpage = new Timer(300);
		TextView labelreplay;
		TextView labelmsg;
		TextView labelCodRicevente;
		TextView labelCodComunita;
		TextView labeltitolo;
		Button ripetiButton;
		Button confermaButton;
		ImageView ImgUprog;
		ControlTextBox txtCodice;
		ControlTextBox txtCodiceComunita;
		/// <summary>
		/// Set by the confirm button and cleared by mostraUprogPage, so the code boxes are shown
		/// again only once after a confirmation.
		/// </summary>
		bool once;
		UProgViewModel model = ModelsManager.UProgModel;

		public UProgPage() : base() { }

		public enum TipoOperazione
		{
			ClonaRadio,
			AggiuntaRadio,
			ClonaAggiunta,
			SostituzioneRadio,
			SostituzioneFilo,
			LeggiTelecomando,
			CercaTelecomando,
			ClonaConCodice,
			ClonaConCodiceCavo,
			ClonaMasterCavo,
			ClonaMaster,
            LeggiTelecomandoVeloce,
            ClonaFissoCavo, 
			ClonaFisso

		}

		/// <summary>
		/// Describes a requested operation: its kind, translated title and whether it waits for a
		/// replay. The title comes from the string resource of the same name.
		/// </summary>
		public class Operazione
		{
			public Operazione(Activity context, TipoOperazione tipo)
			{
				Tipo = tipo;
				string title = "";
				bool waitreplay = true;
				switch (Tipo)
				{
					case TipoOperazione.ClonaRadio:
						title = context.GetString(Resource.String.ClonaRadio);
						break;
					case TipoOperazione.AggiuntaRadio:
						title = context.GetString(Resource.String.AggiuntaRadio);
						waitreplay = false;
						break;
					case TipoOperazione.ClonaAggiunta:
						title = context.GetString(Resource.String.ClonaAggiunta);
						waitreplay = false;
						break;
					case TipoOperazione.SostituzioneRadio:
						title = context.GetString(Resource.String.SostituzioneRadio);
						waitreplay = false;
						break;
					case TipoOperazione.SostituzioneFilo:
						title = context.GetString(Resource.String.SostituzioneFilo);
						waitreplay = false;
						break;
					case TipoOperazione.LeggiTelecomando:
						title = context.GetString(Resource.String.LeggiTelecomando);
						waitreplay = false;
						break;
                    case TipoOperazione.LeggiTelecomandoVeloce:
                        title = context.GetString(Resource.String.LeggiTelecomandoVeloce);
                        waitreplay = false;
                        break;
					case TipoOperazione.CercaTelecomando:
						title = context.GetString(Resource.String.CercaTelecomando);
						waitreplay = false;
						break;
					case TipoOperazione.ClonaConCodice:
						title = context.GetString(Resource.String.ClonaConCodice);
						break;
					case TipoOperazione.ClonaConCodiceCavo:
						title = context.GetString(Resource.String.ClonaConCodiceCavo);
						waitreplay = false;
						break;
					case TipoOperazione.ClonaMaster:
						title = context.GetString(Resource.String.ClonaMaster);
						break;
					case TipoOperazione.ClonaMasterCavo:
						title = context.GetString(Resource.String.ClonaMasterCavo);
						waitreplay = false;
						break;
					case TipoOperazione.ClonaFisso:
						title = context.GetString(Resource.String.ClonaFisso);
						break;
					case TipoOperazione.ClonaFissoCavo:
						title = context.GetString(Resource.String.ClonaFissoCavo);
						waitreplay = false;
						break;
				}
				// WithReplay stays true only for ClonaRadio, ClonaConCodice, ClonaMaster and
				// ClonaFisso; every other listed kind sets it false.
				WithReplay = waitreplay;
				traduzione = title;
			}
			public TipoOperazione Tipo { get; set; }
			public int Tasto { get; set; }
			public string traduzione { get; set; }
			public bool WithReplay { get; set; }
		}

		public override TipoOggetto Tipo => TipoOggetto.Uprog;


		public override int ContentView => Resource.Layout.UProgPage;

		public override void OnBackPressed()
		{
			// The dialog is shown and the repaint timer stopped before model.Uscita, so no tick
			// repaints the page while the model exits.
			ProgressDialog.Show(this, Costanti.NomeApplicazione, GetString(Resource.String.msgcrc) + "\t\n" + GetString(Resource.String.msgchiusura), false);
			refreshpage.Stop();
			model.Uscita();
            ModelsManager.DiscoveryModel.Avvia();
            NavigationManager.Back();
		}


		/// <summary>
		/// Discovery is stopped and, after a one-second pause, the repaint timer and the model are
		/// started for the chosen operation.
		/// </summary>
		public void Start()
		{
			ModelsManager.DiscoveryModel.Arresta();
			// Blocks the calling thread for one second between stopping discovery and starting the
			// operation.
			System.Threading.Thread.Sleep(1000);
			refreshpage.Start();
			model.Avvia(operazione);
		}
		Operazione operazione;
		public override void OnLoad()
		{
			// The as cast yields null for a missing parameter or one of another type. In both
			// cases the user is sent to UProgBottoniPage and no view is set up.
			operazione = NavigationManager.Parametro as Operazione;

			if (operazione != null)
			{
				Start();
			}
			else
			{
				NavigationManager.Naviga(typeof(UProgBottoniPage));
				return;
			}

            // Parametro is replaced only after the operation has been read from it.
            if (NavigationManager.OldPage != null) NavigationManager.Parametro = NavigationManager.OldPage;

			// Ticks arrive on a thread-pool thread, so repainting is marshalled to the UI thread
			// before views are touched.
			refreshpage.Elapsed += (oo, ee) =>
			{
				RunOnUiThread(() =>
				{
					mostraUprogPage(operazione);
				});
			};

			ripetiButton = FindViewById<Button>(Resource.Id.ripetiButton);
			confermaButton = FindViewById<Button>(Resource.Id.confermaButton);
			labelreplay = FindViewById<TextView>(Resource.Id.labelreplay);
			labelmsg = FindViewById<TextView>(Resource.Id.labelmsg);
			labeltitolo = FindViewById<TextView>(Resource.Id.labeltitolo);
			ImgUprog = FindViewById<ImageView>(Resource.Id.imgUprog);
			labelreplay.Visibility = model.ConReplay ? ViewStates.Visible : ViewStates.Gone;
			riceventiListView = FindViewById<ListView>(Resource.Id.riceventiListView);

			// The receiver code accepts up to 8 digits and the community code up to 2. Both start
			// filled with zeros so confirming without typing still gives a value.
			txtCodice = new ControlTextBox(this, Resource.Id.txtCodice, GetString(Resource.String.codice)) { MaxLenght = 8, SoloNumeri = true };
			txtCodiceComunita = new ControlTextBox(this, Resource.Id.txtCodiceComunita, GetString(Resource.String.codiceComunita)) { MaxLenght = 2, SoloNumeri = true };

			txtCodice.Edit(true);
			txtCodiceComunita.Edit(true);
			txtCodice.Valore = "00000000";
			txtCodiceComunita.Valore = "00";
			mostraUprogPage(operazione);

			labeltitolo.Text = operazione.traduzione;
			labelmsg.Text = model.Messaggio;
			ripetiButton.Visibility = model.MostraRipetiView ? ViewStates.Visible : ViewStates.Gone;

			
			txtCodice.Visible(false);
			txtCodiceComunita.Visible(false);


			// Only the two code-based cloning kinds let the user enter codes; the boxes stay
			// hidden for every other kind.
			if (operazione.Tipo == TipoOperazione.ClonaConCodiceCavo || operazione.Tipo == TipoOperazione.ClonaConCodice)
			{
				txtCodice.Visible(true);
				txtCodiceComunita.Visible(true);
			}

			confermaButton.Click += (o, e) =>
			{
				// Typed codes only fill fields that are null or empty, so codes the current
				// receiver already has are kept.
				if (model.RiceventeCorrente != null)
				{
					if (string.IsNullOrEmpty(model.RiceventeCorrente.CodiceRicevitore))
						model.RiceventeCorrente.CodiceRicevitore = txtCodice.Valore;
					if (string.IsNullOrEmpty(model.RiceventeCorrente.CodiceComunita))
						model.RiceventeCorrente.CodiceComunita = txtCodiceComunita.Valore;
				}

				model.Conferma();
				txtCodice.Visible(false);
				txtCodiceComunita.Visible(false);
				// The boxes come back once when the repeat button shows.
				once = true;
			};
			ripetiButton.Click += (o, e) =>
			{
				model.Restart(operazione);
			};
			riceventiListView.ItemClick += (o, e) =>
			{
				// Position e.Position is looked up in a fresh list of RiceventiTrovate. This
				// relies on the sequence keeping the order the adapter was built with at the last
				// repaint.
				var riceventePrescelta = model.RiceventiTrovate.ToList()[e.Position];
				ModelsManager.SitoModel.ApriScheda(typeof(RiceventePage), riceventePrescelta.Scheda);					
			};
		}

		void MostraRiceventitrovate(IEnumerable<Ricevente> riceventi)
		{
			// A new adapter is built on every call, so during CercaTelecomando the list is rebuilt
			// on each 300 ms tick.
			riceventiListView.Adapter = new TELVIDEX.Android.Ubase.UI.Adapters.UProgRiceventiAdapter(this, riceventi);
			riceventiListView.Visibility = ViewStates.Visible;
		}
		private void mostraUprogPage(Operazione operazione)
		{
			// GetIdentifier is given no default type, so model.Immagine must name the resource
			// with its type, such as drawable/name.
			ImgUprog.SetImageResource(Resources.GetIdentifier(model.Immagine, null, PackageName));
			labelreplay.Visibility = model.ConReplay ? ViewStates.Visible : ViewStates.Gone;
			ripetiButton.Visibility = model.MostraRipetiView ? ViewStates.Visible : ViewStates.Gone;
			confermaButton.Visibility = model.ConfermaRichiesta ? ViewStates.Visible : ViewStates.Gone;
			labeltitolo.Text = operazione.traduzione;
			labelmsg.Text = model.Messaggio;
			if (operazione.Tipo == TipoOperazione.CercaTelecomando)
			{
				MostraRiceventitrovate(model.RiceventiTrovate);
			}
			// Example: after confirm, once is true and the boxes are hidden. On the first tick
			// where the repeat button is visible they reappear and once turns false. Later ticks
			// leave them as they are.
			if (operazione.Tipo == TipoOperazione.ClonaConCodiceCavo || operazione.Tipo == TipoOperazione.ClonaConCodice)
			{
				if (ripetiButton.Visibility == ViewStates.Visible)
				{
					if (once)
					{
						once = false;
						txtCodice.Visible(true);
						txtCodiceComunita.Visible(true);
					}
				}
			}
		}
	}
}
