/*
 * Login tests covering the app password at start, the board login command and page, and the
 * password change page. The Host returns a screen after each command, and Riavvio.Esegui returns
 * one screen per command after a restart over the stored settings.
 */
using TELVIDEX.Android.Managers;
using TELVIDEX.Android.Ubase.UI;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.UI.ViewModel;
using TELVIDEX.Ubase.UI.Controls.Managers;
using Xunit;

namespace TELVIDEX.Tests
{
    [Collection("Schermo")]
    public class LoginTests
    {
        [Fact]
        public void WrongOrEmptyPasswordIsRefusedAndTheRightOneLeadsToTheSites()
        {
            using (var schermo = new Schermo())
            {
                // The password as a successful activation leaves it.
                Riavvio.Avvio(schermo);
                ImpostazioniManager.Impostazioni.Password = "segreta";
                // Saved so that the restart below reads the password from storage.
                ImpostazioniManager.Salva();

                // Screens by index: 0 is the login page, 1 an empty password refused, 3 the wrong
                // password refused, 5 the right one reaching HomePage, and 6 the sites page after
                // Continue.
                var schermate = Riavvio.Esegui(schermo.Cartella, "tap continuaButton", "tap loginButton",
                    "type editPass sbagliata", "tap loginButton", "type editPass segreta", "tap loginButton", "tap continuaButton");
                Assert.Contains("activity: LoginPage", schermate[0]);
                Assert.Contains("Wrong username or password", schermate[1]);
                Assert.Contains("Wrong username or password", schermate[3]);
                Assert.Contains("activity: HomePage", schermate[5]);
                Assert.Contains("activity: SitiPage", schermate[6]);
            }
        }

        [Fact]
        public void BoardLoginWaitsForAnInstallation()
        {
            var modello = new ImpiantoViewModel();
            // CanExecute stays false until the model has a current installation.
            Assert.False(modello.LoginCommand.CanExecute(null));
            modello.ItemCorrente = new Impianto();
            Assert.True(modello.LoginCommand.CanExecute(null));
        }

        [Fact]
        public void BoardLoginWithoutPasswordLeavesBackFree()
        {
            using (var schermo = new Schermo())
            {
                PagineTests.SitoCorrente();
                var tipo = ProgramManager.LoginTipo;
                // The login type is switched to Eeprom for this test and set back at its end.
                ProgramManager.LoginTipo = TipoLogin.Eeprom;
                schermo.Host.Start(typeof(LoginPage));
                // With no password typed, the board login is refused, and back from
                // ImpiantoCorrentePage then leads to the site page instead of the login page.
                Assert.Contains("Wrong username or password", schermo.Host.Run("tap loginButton"));
                schermo.Host.Run("start ImpiantoCorrentePage");
                Assert.Contains("activity: SitoCorrentePage", schermo.Host.Run("back"));
                ProgramManager.LoginTipo = tipo;
            }
        }

        [Fact]
        public void PasswordChangeChecksTheCurrentOneAndTheConfirmationThenSavesTheNewOne()
        {
            using (var schermo = new Schermo())
            {
                Riavvio.Avvio(schermo);
                // no password stored yet, as on a new storage: none that is typed matches it
                ImpostazioniManager.Impostazioni.Password = null;
                schermo.Host.Start(typeof(PasswordPage));
                // With a null stored password, even empty fields are refused as a wrong current
                // password.
                Assert.Contains("The current password is wrong", schermo.Host.Run("tap confermaButton"));

                ImpostazioniManager.Impostazioni.Password = "segreta";
                schermo.Host.Run("type passwordTextBox altra");
                schermo.Host.Run("type passwordNuovaTextBox nuova1");
                schermo.Host.Run("type passwordConfermaTextBox nuova1");
                Assert.Contains("The current password is wrong", schermo.Host.Run("tap confermaButton"));

                // The upper-case form of the stored password passes as the current one, so the
                // error moves to the confirmation; the new password field still holds nuova1.
                schermo.Host.Run("type passwordTextBox SEGRETA");
                schermo.Host.Run("type passwordConfermaTextBox nuova2");
                Assert.Contains("The new passwords do not match", schermo.Host.Run("tap confermaButton"));
                // A failed change leaves the stored password as it was.
                Assert.Equal("segreta", ImpostazioniManager.Impostazioni.Password);

                schermo.Host.Run("type passwordConfermaTextBox nuova1");
                // Matching fields save the new password and lead to LoginPage.
                Assert.Contains("activity: LoginPage", schermo.Host.Run("tap confermaButton"));
                Assert.Equal("nuova1", ImpostazioniManager.Impostazioni.Password);
            }
        }
    }
}
