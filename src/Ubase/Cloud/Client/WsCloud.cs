/*
 * Wraps a remote cloud service for one process through static members that share a single lazily
 * built proxy, the session token and a busy flag. Login must run first, because it stores the
 * Token that every other call except GetChiave passes back to the service. Credentials and ids are
 * encrypted with the shared key before each call, and sites travel as encrypted XML turned into
 * bytes. Estrai, Archivias, RollBack and Salva raise the busy flag so that GetHeaders declines to
 * fetch while they run. Most failures are caught and come back as null, an empty object or a
 * default response rather than an exception.
 */
using System;
using System.Collections.Generic;
using TELVIDEX.Android.Cloud.Client.CloudServiceReference;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.Utility;
using TELVIDEX.Ubase.Manager;
using TELVIDEX.Android.Managers;
using CloudServiceReference = TELVIDEX.Android.Cloud.Client.CloudServiceReference;
using SitoHeader = TELVIDEX.Ubase.Entita.SitoHeader;
using CloudStatoSync = TELVIDEX.Ubase.Entita.CloudStatoSync;
using Sito = TELVIDEX.Ubase.Entita.Sito;

namespace TELVIDEX.Ubase.Cloud.Client
{
    #region WsCloud

    public class WsCloud 
    {
        /// <summary>
        /// Used both to encrypt outgoing values and, in GetSito, to decrypt the site XML received,
        /// so one value covers both directions.
        /// </summary>
        private const string
            cryptKey = "<ENCRYPTION_KEY>";

        /// <summary>
        /// Applied only when the proxy is first created in Client, so it governs every call made
        /// through that shared instance.
        /// </summary>
        private const int
            webclientprotocol_timeout = 100000;

        /// <summary>
        /// Sent encrypted with Login and GetChiave; it is a separate value from the Token the
        /// service returns.
        /// </summary>
        private static string
            loginToken = "<LOGIN_TOKEN>";

        /// <summary>
        /// Static and shared by every caller; it is read only by GetHeaders.
        /// </summary>
        private static bool
            isWorking = false;

        #region Properties

        private static BasicHttpsBinding_ICloudService
            client;

        /// <summary>
        /// The first access creates the proxy and sets its timeout, and later accesses reuse that
        /// same instance.
        /// </summary>
        private static BasicHttpsBinding_ICloudService
            Client
        {
            get
            {
                if (client == null)
                {
                    client = new BasicHttpsBinding_ICloudService();
                    client.Timeout = webclientprotocol_timeout;
                }

                return client;
            }
        }

        /// <summary>
        /// Null until a Login call succeeds; a failing Login leaves whatever value was already
        /// there.
        /// </summary>
        public static CloudToken
            Token
        {
            get;
            set;
        }

        #endregion

        #region Click Methods

        /// <summary>
        /// Empty or null credentials return null without touching Token. A service error is
        /// swallowed and the earlier Token is returned, so the result may belong to an older
        /// session or be null. The machine name is sent along with the credentials.
        /// </summary>
        public static CloudToken
            Login(string username, string password)
        {
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
            {
                return null;
            }
            else
            {
                try
                {
                    String
                        u = Encryption.Encrypt(username,cryptKey),
                        p = Encryption.Encrypt(password,cryptKey),
                        m = Encryption.Encrypt(Environment.MachineName,cryptKey),
                        t = Encryption.Encrypt(loginToken,cryptKey);
                    
                    // Stored before returning so that later calls in this class send the new
                    // token.
                    Token = Client.LoginMobile(u, p, m,t);

                    return Token;
                }
                catch (Exception e)
                {
                }
            }

            // Reached only after an exception from encryption or the service call.
            return Token;
        }

        //get list di headers
        public static List<SitoHeader>
            GetHeaders()
        {
            List<SitoHeader>
                headers = new List<SitoHeader>();
            IEnumerable<CloudServiceReference.SitoHeader>
                remoteList = new List<CloudServiceReference.SitoHeader>();
            
            try
            {
                // Returns null rather than an empty list while Estrai, Archivias, RollBack or
                // Salva is running, or when the call fails, so callers can tell "busy" or "failed"
                // apart from "no sites".
                if (!isWorking)
                {
                    string
                        u = Encryption.Encrypt(ImpostazioniManager.Impostazioni.CloudUsername, cryptKey);
                    
                    // The username comes from the saved settings, not from the credentials given
                    // to Login.
                    remoteList = Client.GetHeadersMobile(Token, u);

                    // A null list from the service makes this loop throw, which the catch turns
                    // into a null result.
                    foreach (CloudServiceReference.SitoHeader h in remoteList)
                    {
                        SitoHeader
                            mobileSitoHeader = new SitoHeader();

                        mobileSitoHeader.Sito = h.Sito;
                        mobileSitoHeader.SitoHeaderNome = h.SitoHeaderNome;
                        mobileSitoHeader.SitoHeaderDescrizione = h.SitoHeaderDescrizione;
                        mobileSitoHeader.SitoHeaderSysUltimaModifica = h.SitoHeaderSysUltimaModifica;
                        mobileSitoHeader.Utente = h.Utente;
						
                        // Maps each remote state to the local state of the same name; a value
                        // missing from this switch leaves Stato at the default of the new
                        // SitoHeader.
                        switch (h.Stato)
                        {
                            case CloudServiceReference.CloudStatoSync.errore:
                                mobileSitoHeader.Stato = CloudStatoSync.errore;
                                break;

                            case CloudServiceReference.CloudStatoSync.unlocked:
                                mobileSitoHeader.Stato = CloudStatoSync.unlocked;
                                break;

                            case CloudServiceReference.CloudStatoSync.locked:
                                mobileSitoHeader.Stato = CloudStatoSync.locked;
                                break;
                                
                            case CloudServiceReference.CloudStatoSync.locking:
                                mobileSitoHeader.Stato = CloudStatoSync.locking;
                                break;

                            case CloudServiceReference.CloudStatoSync.operazione:
                                mobileSitoHeader.Stato = CloudStatoSync.operazione;
                                break;
								
							case CloudServiceReference.CloudStatoSync.deleting:
                                mobileSitoHeader.Stato = CloudStatoSync.deleting;
                                break;
							
							case CloudServiceReference.CloudStatoSync.unlocking:
                                mobileSitoHeader.Stato = CloudStatoSync.unlocking;
                                break;

                            case CloudServiceReference.CloudStatoSync.nullo:
                                mobileSitoHeader.Stato = CloudStatoSync.nullo;
                                break;

                        }

                        headers.Add(mobileSitoHeader);
                    }
                }
                else
                {
                    headers = null;
                }
            }
            catch (Exception e)
            {
                headers = null;
            }

            return headers;
        }

        public static CloudRisposta
            Estrai(Sito s)
        {
            // Raised before any work and lowered at the end; since the catch handles every
            // exception, the flag is cleared on every path.
            isWorking = true;
            CloudServiceReference.CloudRisposta
                risposta = new CloudServiceReference.CloudRisposta();
            
            try
            {
                String
                    i = Encryption.Encrypt(s.ID.ToString(), cryptKey),
                    u = Encryption.Encrypt(ImpostazioniManager.Impostazioni.CloudUsername,cryptKey);

                // chiama l'estrai lato server
                risposta = Client.EstraiMobile(i, u, Token);
                
                // After a successful extraction the site is read back from the server and saved as
                // unlocked; the answer is that of the save. If GetSito returns null, the next line
                // throws and the call answers with a failed response.
                if (risposta.Tipo == TipoErroreCloud.Ok)
                {
                    // Rebinds only the local parameter, so the Sito object the caller passed in is
                    // not updated with the server copy or the unlocked state.
                    s = GetSito(s.ID);
                    s.CloudStato = CloudStatoSync.unlocked;
                    risposta = Salva(s);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Estrai()-> " + e.Message);
                // Discards any partial answer and returns a new response object, with whatever
                // defaults that type has.
                risposta = new CloudServiceReference.CloudRisposta();
            }

            isWorking = false;
            return risposta;
        }

        /// <summary>
        /// Marks the site as locking, pushes it to the server through Salva, and asks the server to
        /// archive it only if that save returned Ok. The state change is made on the caller's own
        /// object.
        /// </summary>
        public static CloudRisposta
            Archivias(Sito s)
        {
            isWorking = true;
            CloudServiceReference.CloudRisposta
                risp = new CloudServiceReference.CloudRisposta();

            s.CloudStato = CloudStatoSync.nullo;

            try
            {
                // imposta locking
                s.CloudStato = CloudStatoSync.locking;
                // salva
                risp = Salva(s);

                if (risp.Tipo == TipoErroreCloud.Ok)
                {
                    // chiama l'archivias lato server
                    String
                        i = Encryption.Encrypt(s.ID.ToString(),cryptKey),
                        u = Encryption.Encrypt(ImpostazioniManager.Impostazioni.CloudUsername,cryptKey);

                    risp = Client.ArchiviaMobile(i, u, Token);
                }
                else
                {
                    // A rejected save resets the state on the caller's object. If an exception is
                    // thrown instead, the state stays at locking.
                    s.CloudStato = CloudStatoSync.nullo;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Archivias()-> " + e.Message);
                risp = new CloudServiceReference.CloudRisposta();
            }

            isWorking = false;
            return risp;
        }

        #region RollBack Methods

        /// <summary>
        /// Marks the caller's object as locking and repeats the server archive call without the
        /// Salva step beforehand. The service answer and any exception are both discarded, so the
        /// caller cannot tell whether it worked.
        /// </summary>
        public static void
            RollBack(Sito s)
        {
            isWorking = true;
            s.CloudStato = CloudStatoSync.locking;
            
            try
            {
                // chiama l'archivias lato server
                String
                    i = Encryption.Encrypt(s.ID.ToString(),cryptKey),
                    u = Encryption.Encrypt(TELVIDEX.Android.Managers.ImpostazioniManager.Impostazioni.CloudUsername,cryptKey);

                // chiama l'archivias lato server
                Client.ArchiviaMobile(i, u, Token);
            }
            catch (Exception e)
            {
                Console.WriteLine("RollBack()-> " + e.Message);
            }

            isWorking = false;
        }

        #endregion

        public static void Elimina(Sito sito)
        {
        }

        #endregion
        /// <summary>
        /// Stamps the local time onto the site before serializing it, so the timestamp travels
        /// inside the XML.
        /// </summary>
        public static CloudRisposta
            Salva(Sito s)
        {
            // Sets the busy flag itself and puts back the value it found, so when called from
            // Estrai or Archivias the flag stays set until they end.
            bool
                occupato = isWorking;
            isWorking = true;
            s.SysUltimaModifica = DateTime.Now;
            
            // xml/bytes/crypt
            CloudServiceReference.CloudRisposta
                risposta = new CloudServiceReference.CloudRisposta();

            // Serialization and encryption run outside the try, so errors here reach the caller;
            // Estrai and Archivias catch them themselves.
            String
                xml = Encryption.Encrypt(XmlManager.GetXml(s),cryptKey);
            
            // Start time, used only to log how many milliseconds a failed call took.
            Int64
                prima = Environment.TickCount;
            
            // GetSito decodes with the same Encoding.Default, so both ends of the byte conversion
            // have to stay in step.
            Byte[]
                b = System.Text.Encoding.Default.GetBytes(xml);
            
            try
            {
                String
                    u = Encryption.Encrypt(ImpostazioniManager.Impostazioni.CloudUsername,cryptKey);

                risposta = Client.SalvaMobile(b, u, Token);
            }
            catch (Exception e)
            {
                Int64
                    tempo = System.Environment.TickCount - prima;
                Console.WriteLine("salva()-> " + e.Message + "_ " + tempo);
            }

            // Restores the flag value found on entry rather than clearing it, so a surrounding
            // Estrai or Archivias remains marked busy.
            isWorking = occupato;
            return risposta;
        }

        /// <summary>
        /// Returns null when the service throws or sends no payload. Otherwise it decodes the
        /// bytes, decrypts them and deserializes a Sito, then passes it to StorageManager.Build
        /// before returning it.
        /// </summary>
        public static Sito
            GetSito(Int64 id)
        {
            Byte[]
                xml = null;

            try
            {
                String
                    i = Encryption.Encrypt(id.ToString(),cryptKey),
                    u = Encryption.Encrypt(ImpostazioniManager.Impostazioni.CloudUsername,cryptKey);

                xml = Client.GetSitoMobile(i, u, Token);
            }
            catch (Exception e)
            {

            }

            if (xml == null)
            {
                return null;
            }
            else
            {
                Sito
                    sito = XmlManager.Get<Sito>(Encryption.Decrypt(System.Text.Encoding.Default.GetString(xml),cryptKey),true);
                
                StorageManager.Build(sito);
                
                return sito;
            }
        }

        /// <summary>
        /// On failure this returns a new empty CloudAttivazione instead of null, so callers cannot
        /// detect the error by a null check.
        /// </summary>
        public static CloudAttivazione
            GetLicenza()
        {
            CloudAttivazione
                licenza = new CloudAttivazione();
            try
            {
                
                licenza = Client.GetLicenzeMobile(Token);
            }
            catch (Exception e)
            {
            }

            return licenza;
        }

        #region utilities methods

        // ping servizio
        public static bool Ping()
        {
            bool
                ok = true;

            try
            {
                ok = Client.Ping() != null;
            }
            catch
            {
                ok = false;
            }


            return ok;
        }
        // verifica che l'operazione sia consentita
        public static bool CheckOperazione(TipoOperazione op)
        {
            bool
                success,
                specified;

            // Not wrapped in try, so connection errors reach the caller. The specified output and
            // the op argument are not used.
            Client.CheckOperazioneMobile(Token, out success, out specified);
            return success;

        }
        // genera chiave dai parametri inseriti per parametro
        public static CloudRisposta GetChiave(string username, string password, string mac, string device, string codiceCD, string serialNumber)
        {
            CloudRisposta
                ris = new CloudRisposta();
            
            try
            {
                String
                    u = Encryption.Encrypt(username, cryptKey),
                    p = Encryption.Encrypt(password, cryptKey),
                    cd = Encryption.Encrypt(codiceCD, cryptKey),
                    sn = Encryption.Encrypt(serialNumber, cryptKey),
                    m = Encryption.Encrypt(mac, cryptKey),
                    d = Encryption.Encrypt(device, cryptKey),
                    t = Encryption.Encrypt(loginToken, cryptKey);
                
                ris = Client.GetChiaveMobile(u, p, cd, sn, m, d, t);
            }
            catch (Exception ecc)
            {
                // If encryption throws, ris is still the object created above; if the service call
                // throws, ris was never replaced. Either way the error flag is set on a new
                // object.
                ris.Stato = StatoOperazione.ErroreConnessione;
            }

            return ris;
        }

        
		#endregion
    }

    #endregion
}
