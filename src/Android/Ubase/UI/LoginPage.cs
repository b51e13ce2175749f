/*
 * Puts a login step in front of opening a board, and the step behaves differently depending on
 * ProgramManager.LoginTipo. In User mode the typed password is compared with the stored settings
 * password, and a match switches the program to Installer mode and goes to HomePage. In Installer
 * mode the password is set on the current installation and checked by LoginCommand. An installer
 * success, an existing login or the skip button all end in Continua, which opens the board on the
 * page type passed as the navigation parameter.
 */
using TELVIDEX.Andorid.Ubase.UI.ViewModel;
using System;
using TELVIDEX.Android.Ubase.UI.Entita;
using Android.App;
using Android.Views;
using TELVIDEX.Android.Ubase.UI;
using TELVIDEX.Android.Ubase.UI.Managers;
using Android.Widget;
using TELVIDEX.Android.Managers;
using TELVIDEX.Ubase.Manager;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.UI.Controls.Managers;
using TELVIDEX.Ubase.UI.ViewModel;
using Android.Graphics;
using Android.Text;


namespace TELVIDEX.Android.Ubase.UI
{
	[Activity]
	public class LoginPage : BaseForm
	{
		public override TipoOggetto Tipo
		{
			get
			{
				return TipoOggetto.Login;
			}
		}

		public override int ContentView
		{
			get
			{

				return Resource.Layout.LoginPage;
			}
		}

		private EditText pass;
		private TextView lblMessaggio;

		private ImpiantoViewModel model = ModelsManager.SitoModel.ImpiantoModel;

		Type pagina;
		/// <summary>
		/// Opens the current board on pagina, so OnLoad must read pagina from the navigation
		/// parameter before any path reaches here.
		/// </summary>
		private void Continua()
		{
			ModelsManager.SitoModel.AssociaImpianto();
			ModelsManager.SitoModel.ApriScheda(pagina, model.SchedaModel.ItemCorrente);
		}

		/// <summary>
		/// OnLoad calls this with false, so an installer who is already logged in moves on without
		/// any message.
		/// </summary>
		private void ApriImpianto(bool visualizza)
		{
			model.IsWorking = false;

			if (model.IsLoggedin)
			{
				Continua();
				return;
			}

			if (visualizza && ProgramManager.LoginTipo == TipoLogin.User)
			{
				lblMessaggio.Text = GetString(Resource.String.username_pass_non_corretti);
			}
		}

		public override void OnLoad()
		{
			pagina = NavigationManager.Parametro as Type;

			var loginButton = FindViewById<Button>(Resource.Id.loginButton);
			var skiplogin = FindViewById<Button>(Resource.Id.loginSkip);

			pass = FindViewById<EditText>(Resource.Id.editPass);

			lblMessaggio = FindViewById<TextView>(Resource.Id.labelErrore);
			NascondiEccezioni = true;

			if (ProgramManager.LoginTipo == TipoLogin.Installer)
			{
				pass.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(4) });
				lblMessaggio.Text += " " + model.ItemCorrente;

				if (model.IsLoggedin)
				{
					ApriImpianto(false);
				}
			}

			loginButton.Click += loginButton_Click;
			skiplogin.Click += skiplogin_Click;

			// The skip button appears only in Installer mode, and only when the current board's
			// Centrale has a name.
			if (ProgramManager.LoginTipo == TipoLogin.Installer)
			{
				if (model.SchedaModel.ItemCorrente.Centrale.Nome != null)
				{
					skiplogin.Visibility = ViewStates.Visible;
				}
				else
				{
					skiplogin.Visibility = ViewStates.Gone;
				}
			}
			else
			{
				skiplogin.Visibility = ViewStates.Gone;
			}

		}

		void skiplogin_Click(object sender, EventArgs e)
		{
			// Skipping marks the current board as not on before opening it.
			model.SchedaModel.ItemCorrente.IsAccesa = false;
			Continua();
		}

		/// <summary>
		/// Counts login presses over the page's life; the installer retry below depends on it.
		/// </summary>
		int i = 0;
		void loginButton_Click(object sender, EventArgs e)
		{
			ProgramManager.NascondiTastiera();
			i++;
			ModelsManager.DiscoveryModel.CommandBusy= true;

			if (ProgramManager.LoginTipo == TipoLogin.User)
			{
				ThreadManager.Start(() =>
				{
					ProgramManager.ControllaInternet(false);
					ProgramManager.ControllaLicenza();
				});
			}

			// An empty password returns here, clearing CommandBusy so back navigation is free
			// again.
			if (string.IsNullOrEmpty(pass.Text))
			{
				ModelsManager.DiscoveryModel.CommandBusy = false;
				lblMessaggio.Text = GetString(Resource.String.username_pass_non_corretti);
				lblMessaggio.SetTextColor(Color.Red);
				return;
			}

			var password = ImpostazioniManager.Impostazioni.Password;

			if (ProgramManager.LoginTipo == TipoLogin.User)
			{
				if (password != pass.Text)
				{
					ModelsManager.DiscoveryModel.CommandBusy = false;
					lblMessaggio.Text = GetString(Resource.String.username_pass_non_corretti);
					lblMessaggio.SetTextColor(Color.Red);
					return;
				}

				// A correct user password switches LoginTipo to Installer before navigating, so
				// later logins take the installer path.
				ProgramManager.AvviaTimerLicenza();

				ProgramManager.IsLoggedIn = true;

				ProgramManager.LoginTipo = TipoLogin.Installer;

				NavigationManager.Naviga(typeof(HomePage), typeof(LoginPage));

				return;
			}

			model.ItemCorrente.Password = pass.Text;
			model.LoginCommand.Execute(null, () =>
			{
				if (model.IsLoggedin)
				{
					ModelsManager.DiscoveryModel.CommandBusy = false;
					Continua();
					return;
				}

				// A failed installer login is retried once. The first press sets i to 1 and fails,
				// then the recursive call sets it to 2, so a second failure shows the error. Later
				// presses already have i at 3 or more and report failure at once.
				if (i < 2)
                {
					loginButton_Click(this, null);
                    return;
                }

				ModelsManager.DiscoveryModel.CommandBusy = false;
				lblMessaggio.Text = GetString(Resource.String.username_pass_non_corretti);
				lblMessaggio.SetTextColor(Color.Red);
			});
		}
	}
}
