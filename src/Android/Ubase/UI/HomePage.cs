using System;
using Android.App;
using Android.Widget;

using TELVIDEX.Android.Ubase.UI.Entita;
using TELVIDEX.Android.Ubase.UI.Managers;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.UI.Controls.Managers;


namespace TELVIDEX.Android.Ubase.UI
{
    /// <summary>
    /// Landing page after the splash: it leads to the user login and, once logged in, to the sites.
    /// </summary>
    [Activity]
    public class HomePage : BaseForm
    {
        public override TipoOggetto Tipo => TipoOggetto.HomePage;

        public override int ContentView => Resource.Layout.HomePage;

        public override void OnLoad()
        {
            var continuaButton = FindViewById<Button>(Resource.Id.continuaButton);
            continuaButton.Click += (o, e) =>
            {
                if (ProgramManager.IsLoggedIn)
                {
                    NavigationManager.Naviga(typeof(SitiPage));
                    return;
                }

                ProgramManager.LoginTipo = TipoLogin.User;
                NavigationManager.Naviga(typeof(LoginPage));
            };
        }
    }
}
