/*
 * Activation view model: CheckCommand verifies that the active connector works and that the cloud
 * service answers a ping. LoginCommand asks the cloud service for an activation key with the
 * entered credentials and device data, then saves settings and the activation record on success.
 * Both commands are created lazily on first access, and each sets IsWorking around its work. Both
 * report status text through the active connector's progress event.
 */
using System;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.Manager;
using TELVIDEX.Ubase.UI.Controls.Models;
using TELVIDEX.Ubase.UI.Controls.Managers;
using TELVIDEX.Ubase.Cloud.Client;
using TELVIDEX.Android.Cloud.Client.CloudServiceReference;

namespace TELVIDEX.Android.Ubase.UI.ViewModel
{
    public class AttivazioneViewModel : ViewModelBase<Impianto>
    {
        #region BaseTypes

        public bool IsConnesso { get; set; }
        public string CodiceCD { get; set; }
        public string SerialNumber { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        #endregion

        #region Commands

        RelayCommand checkCommand;
        RelayCommand loginCommand;

        /// <summary>
        /// Reads ConnectorManager.Attivo on every access, so an active connector must exist when
        /// LoginCommand runs.
        /// </summary>
        Connettore Impostazioni
        {
            get { return ConnectorManager.Attivo.Impostazioni; }

        }


        public RelayCommand CheckCommand
        {
            get
            {
                if (checkCommand == null)
                    checkCommand = new RelayCommand((x) =>
                    {
                        this.IsWorking = true;
                        RaiseEvent(TELVIDEX.Ubase.Traduzioni.Testi.CheckConnettivita);
                        try
                        {
                            // An exception from the connector check is treated as not connected
                            // rather than propagated.
                            IsConnesso = ConnectorManager.Attivo != null && ConnectorManager.Attivo.IsFunzionante;
                        }
                        catch { IsConnesso = false; }
                        if (IsConnesso)
                        {
                            // The internet ping runs only after the connector works. A failed ping
                            // reports the internet error; a failed connector reports the connector
                            // error instead.
                            IsConnesso = TELVIDEX.Ubase.Cloud.Client.WsCloud.Ping();
                            if (!IsConnesso)
                                RaiseError(new Exception(TELVIDEX.Ubase.Traduzioni.Testi.ExceptionInternet));
                        }
                        else
                            RaiseError(new Exception(TELVIDEX.Ubase.Traduzioni.Testi.ExceptionConnettore));

                        IsWorking = false;
                    });
                return checkCommand;
            }
        }

        public RelayCommand LoginCommand
        {
            get
            {
                if (loginCommand == null)
                    loginCommand = new RelayCommand((x) =>
                    {
                        this.IsWorking = true;
                        RaiseEvent(TELVIDEX.Ubase.Traduzioni.Testi.Attivazione);

                        // The device description and the application name are joined with CRLF
                        // into one text sent to the service.
                        var risposta = WsCloud.GetChiave(Username, Password, Impostazioni.MAC, Impostazioni.DescrizioneEstesa + "\r\n" + TELVIDEX.Ubase.Utility.Costanti.NomeApplicazione, CodiceCD, SerialNumber);

                        // Both OK and Pagamento count as successful activation.
                        if (risposta.Stato == StatoOperazione.OK || risposta.Stato == StatoOperazione.Pagamento)
                        {
                            // Empty text clears the progress message before settings are saved.
                            RaiseEvent("");
                            ProgramManager.IsActivated = true;
                            TELVIDEX.Android.Managers.ImpostazioniManager.Impostazioni.Password = Password;
                            TELVIDEX.Android.Managers.ImpostazioniManager.Impostazioni.Connettore = Impostazioni;
                            TELVIDEX.Android.Managers.ImpostazioniManager.Salva();
                            TELVIDEX.Ubase.Utility.AttivazioneManager.SalvaRegistro(CodiceCD, risposta.Chiave, Password, Username, SerialNumber);
                        }
                        else if (risposta.Stato == StatoOperazione.PasswordErrata)
                        {
                            TELVIDEX.Ubase.Utility.ErroreManager.Errore(TELVIDEX.Ubase.Traduzioni.Testi.ExceptionLogin);
                        }
                        else
                        {
                            // Any other state is shown as the translation of the enum name.
                            TELVIDEX.Ubase.Utility.ErroreManager.Errore(TELVIDEX.Ubase.Traduzioni.TraduzioniManager.Traduci(risposta.Stato.ToString()));
                        }

                        IsWorking = false;

                    });
                return loginCommand;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Progress is raised with null and zero counters, so only the text carries information.
        /// </summary>
        private void RaiseEvent(string testo)
        {
            ConnectorManager.Attivo.RaiseProgress(null, 0, 0, testo);
        }

        private void RaiseError(Exception ex)
        {
            ConnectorManager.Attivo.RaiseProgress(null, 0, 0, ex.Message);
        }

        #endregion
    }
}
