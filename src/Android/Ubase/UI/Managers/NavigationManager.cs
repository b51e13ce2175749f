/*
 * Moves between pages by activity type and keeps the navigation state in static properties: the
 * current page type, the previous page, a parameter for the next page and whether the move was a
 * Back. Naviga finishes the current activity and starts the new one from it. The new page's
 * BaseForm.OnCreate then registers itself as current and reads these values. Back picks a fixed
 * parent page for each activity type and goes there through Naviga.
 */
using System;
using TELVIDEX.Ubase.UI.Controls.Managers;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Android.Utility;
using TELVIDEX.Android.Ubase.UI.Entita;

namespace TELVIDEX.Android.Ubase.UI.Managers
{
    public class NavigationManager
    {
        /// <summary>
        /// Records the page the caller came from before navigating, for pages that need to return
        /// to it.
        /// </summary>
        public static void Naviga(Type nuova, object parametro, Type old)
        {
            NavigationManager.OldPage = old;
            Naviga(nuova, parametro);
        }

        public static void Naviga(Type nuova, object parametro)
        {
            // Stored before the activity switch, so the new page can read it in its OnCreate or
            // OnLoad.
            Parametro = parametro;
            Current = nuova;
            // The finishing activity still starts the next one, and because it is finished, pages
            // do not pile up on the Android back stack.
            ProgramManagerBase.ActivityCorrente.Finish();
            ProgramManagerBase.ActivityCorrente.StartActivity(nuova);
        }

        public static void Naviga(Type nuova)
        {
            Naviga(nuova, null);
        }

        /// <summary>
        /// Type of the page last navigated to. BaseForm checks it against the login page.
        /// </summary>
        public static Type Current
        {
            get;
            set;
        }

        public static Type OldPage
        {
            get;
            set;
        }

        /// <summary>
        /// Passes on the parameter the current page was opened with.
        /// </summary>
        public static void Back()
        {
            if (Parametro != null)
            {
                Back(Parametro);
                return;
            }
            Back(null);
        }

        /// <summary>
        /// The checks are not exclusive and run in order, so a later match wins. Example: on
        /// LoginPage the login check picks LoginPage, and when logged in the next check overrides
        /// it with SitoCorrentePage. Any page not listed goes to SitiPage, and the activation and
        /// EULA pages reload themselves.
        /// </summary>
        public static void Back(object parametro)
        {
            Parametro = parametro;
            Type current = ProgramManagerBase.ActivityCorrente.GetType();
            Type nuova = typeof(SitiPage);
            if (current == typeof(SitoCorrentePage))
            {
                nuova = typeof(SitiPage);
            }
            if (current == typeof(LoginPage))
            {
                nuova = typeof(LoginPage);
            }
            if (current == typeof(ImpiantoCorrentePage) || (current == typeof(LoginPage) && ProgramManager.IsLoggedIn))
            {
                nuova = typeof(SitoCorrentePage);
            }
            if (current == typeof(ImpostazioniPage))
            {
                if (ProgramManager.IsLoggedIn || ProgramManager.IsDemo)
                {
                    nuova = typeof(SitiPage);
                }
                else
                {
                    nuova = typeof(HomePage);
                }
            }
            if (current == typeof(CentralePage) || current == typeof(RiceventePage))
            {
                nuova = typeof(ImpiantoCorrentePage);
                // Tells the installation page what kind of return this is, replacing the parameter
                // received.
                Parametro = TipoParametroBack.Elemento;
            }
            if (current == typeof(EditTelecomandoPage) || current == typeof(NuovoTelecomandoPage))
            {
                Parametro = TipoParametroBack.Prima;
                nuova = typeof(RiceventePage);
            }
            if (current == typeof(EditParametroLogicaPage))
            {
                nuova = typeof(CentralePage);
            }
            if (current == typeof(PasswordPage))
            {
                if (ProgramManager.LoginTipo == TipoLogin.Login)
                {
                    nuova = typeof(ImpostazioniPage);
                }
                else
                {
                    nuova = typeof(LoginPage);
                }
            }
            if (current == typeof(SyncPage))
            {
                nuova = typeof(ImpiantoCorrentePage);
            }
            if (current == typeof(UProgBottoniPage))
            {
                nuova = typeof(SitiPage);
            }
            if (current == typeof(UProgPage))
            {
                nuova = typeof(UProgBottoniPage);
                // Compares the argument. A caller passing typeof(RiceventePage) returns to the
                // receiver page with OldPage cleared; otherwise UProgPage returns to the button
                // page.
                if (parametro == typeof(RiceventePage))
                {
                    nuova = typeof(RiceventePage);
                    NavigationManager.OldPage = null;
                }
            }
            if (current == typeof(AttivazionePage))
            {
                nuova = typeof(AttivazionePage);
            }
            if (current == typeof(EulaPage))
            {
                nuova = typeof(EulaPage);
            }
            if (current == typeof(CloudImportaPage))
            {
                nuova = typeof(CloudLoginPage);
            }
            // Set before navigating. BaseForm clears it after the new page's OnLoad.
            NavigationManager.IsBack = true;
            Naviga(nuova, Parametro);
        }

        /// <summary>
        /// Shared between the page being left and the page arriving. Naviga(Type) sets it to null.
        /// </summary>
        public static object Parametro { get; set; }
        public static string Azione { get; set; }
        
        public static bool IsBack { get; set; }
    }
}
