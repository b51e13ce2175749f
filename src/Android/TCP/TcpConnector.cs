/*
 * Implements the TCP connector: it scans a configured list of addresses for Beba units and manages
 * one shared TcpBaseClient connection. DiscoveryImpianti reads RangeItems from the settings and
 * tries a short-timeout connect to each distinct entry. It asks each reachable unit for its
 * greeting through TcpBaseClient.GetNome and turns valid replies into Impianto records.
 * RipristinaConnessione and ChiudiTutto rebuild or close the client held in the inherited client
 * field, which GetClient creates lazily.
 */
namespace TELVIDEX.Android.TCP
{
	using System;
	using System.Net.Sockets;
	using System.Collections.Generic;
	using System.Security.Cryptography;
	using System.Linq;
	using System.Threading;
	using TELVIDEX.Ubase.ConnectorBase;
	using TELVIDEX.Ubase.Entita;
	using TELVIDEX.Ubase.IConnector;
	using TELVIDEX.Ubase.Traduzioni;
	using TELVIDEX.Ubase.Utility;
	using TELVIDEX.Ubase.Connector.TCP;
	
	/// <summary>
	/// Connettore TCP
	/// </summary>
	public class TcpConnector : BaseConnector,IImpiantoConnector
	{
		#region Global
		
		private const string keypws = "KEYPWS_PLACEHOLDER";
		
		#endregion
		
		#region Properties
		
		private Connettore impostazioni;
		
		public TcpConnector ()
		{
		}

		public override TipoConnettore Tipo {
			get {
				return TipoConnettore.TCP;
			}
		}

		/// <summary>
		/// Lazily creates the shared client, so callers reuse one instance until ChiudiTutto or
		/// RipristinaConnessione replaces it.
		/// </summary>
		public override BaseClient GetClient ()
		{
			if (client == null) {
				client = new TcpBaseClient ();
			}
			return client;
		}

		/// <summary>
		/// Builds default TCP settings on the first read. The MAC field is refreshed with the
		/// joined local IP list on every read, so two addresses become "a , b".
		/// </summary>
		public override Connettore Impostazioni {
			get {
				if (impostazioni == null) {
					impostazioni = new Connettore ();
					impostazioni.Tipo = TipoConnettore.TCP;
					impostazioni.Versione = "1.0";
					impostazioni.Utente = Environment.MachineName;
					impostazioni.MAC = string.Join (" , ", ReteManager.GetIP ());
					impostazioni.Descrizione = "Connector TCP";
					impostazioni.Protocollo = "U-link";
					impostazioni.Nome = impostazioni.Descrizione;
				} else {
					impostazioni.MAC = string.Join (" , ", ReteManager.GetIP ());
				}
				return impostazioni;
			}
			set {
				impostazioni = value;
			}
		}
		#endregion
		
		#region ImpiantiConnector implementation
		
		public override IList<Impianto> DiscoveryImpianti ()
		{
			var impiantiTrovati = new List<Impianto> ();
			
			RaiseProgress (null, Testi.DiscoveryImpianti);
			
			TcpClient client;
			List<IpItem> ipList = new List<IpItem> ();
			
			
			// Reading through the property first makes sure the impostazioni field is set before
			// the loop below uses the field directly.
			IList<IpItem> range = Impostazioni.RangeItems;
			if (range == null) {
				return impiantiTrovati.ToArray ();
			}
			// Repeated entries are dropped using IpItem's own equality, so each target is probed
			// once.
			foreach (var ip in impostazioni.RangeItems) {
				if (!ipList.Contains (ip)) {
					ipList.Add (ip);
				}
			}
			
			foreach (var item in ipList) {				
				string uri;
				bool connected = false;
				int port = 1111;
				string pp = "";
				bool check = false;
				
				CheckAnnulla ();
				
				RaiseProgress (null, Testi.Discovery + " " + item.Ip);
				
				// An entry such as "host:2000" yields uri "host" and port 2000, and an empty part
				// after the colon keeps port 1111. Only this form carries a password (pp), with
				// NUL characters removed. Entries without a colon use port 1111 and an empty
				// password.
				if (item.Ip != null && item.Ip.Contains (":")) {
					check = true;
					string[] tmp = item.Ip.Split (':');
					uri = tmp [0];
					string tmpport = tmp [1];
					string tmppp = item.pp;
					if (tmpport != "") {
						port = Convert.ToInt32 (tmpport);
					}
					if (tmppp != "") {
						pp = tmppp.Replace ("\0", "");
					}
				} else {
					uri = item.Ip;
				}
				
				RaiseProgress (null, Testi.Connessione + " " + uri);
				
				client = new TcpClient ();
				int tentativi = 0;
				try {
					// Makes one attempt plus up to three retries, each waiting one second, so an
					// unreachable host costs about four seconds plus the three-second pause below.
					var result = client.BeginConnect (uri, port, null, null);
					var success = result.AsyncWaitHandle.WaitOne (TimeSpan.FromSeconds (1));
					while (tentativi < 3 && !success) {
						try {
							++tentativi;
							result = client.BeginConnect (uri, port, null, null);
							success = result.AsyncWaitHandle.WaitOne (TimeSpan.FromSeconds (1));
						} catch {
							Thread.Sleep (100);
						}
					}
					if (!success) {
						client.Close ();
						RaiseProgress (null, Testi.Connessione + " " + Testi.Errore);
						Thread.Sleep (3000);
						connected = false;
					} else {		
						connected = client.Connected;
					}				
				} catch (Exception e) {
					RaiseProgress (null, Testi.Connessione + " " + Testi.Errore);
					Thread.Sleep (3000);
					ErrorList.Instance.AddError (new ErrorWrapper () { Metodo = "DiscoveryImpianti()", Classe = typeof(TcpConnector).Name, Errore = e.ToString () });
				}		
				
				if (connected) {
					Impianto imp = new Impianto ();
					imp.Uri = uri;
					imp.Porta = port.ToString ();
					imp.TipoConnettore = TipoConnettore.TCP;
					imp.Tipo = TipoImpianto.Beba;

					// The password is encrypted here because DecodeAES decrypts it before deriving
					// the AES key. An "Error" first field means the greeting could not be decoded,
					// so the unit is skipped.
					string[] tmp = TcpBaseClient.GetNome (client.Client, Encryption.Encrypt (pp), true);
					if (tmp [0] == "Error") {
						client.Close ();
						continue;
					} else {
						// The reported name decides the unit type: BebaTCP when it contains that
						// text, otherwise BebaWIFI.
						if (tmp [0].Contains ("BebaTCP")) {
							imp.Tipo = TipoImpianto.BebaTCP;
						} else {
							imp.Tipo = TipoImpianto.BebaWIFI;
						}
						new TcpBaseClient ().SetLenghtBufferAES (imp.Tipo);
						int len = 0;
						if (tmp.Count () > len) {
							imp.Nome = tmp [len];
							imp.Nome = imp.Nome.Replace ("\0", "");
							len++;
						}
						client.Close ();
						// With an explicit port, the unit is kept only when the second field of
						// its reply matches the supplied password, and duplicates are judged by
						// name, address and port. Without a port, it is kept with no stored
						// password and duplicates are judged by name only.
						if (check) {
							if (tmp.Length==2&&DecritCrypt(tmp[1]) == pp) {								
								imp.PwsUri = Encryption.Encrypt (DecritCrypt (tmp [1]));
								if (!impiantiTrovati.Contains (imp) && impiantiTrovati.FirstOrDefault (x => x.Nome == imp.Nome && x.Uri == imp.Uri && x.Porta == imp.Porta) == null) {
									impiantiTrovati.Add (imp);
								}
							} else {
								imp.PwsUri = Encryption.Encrypt (pp);
							}
							check = false;
						} else {
							imp.PwsUri = null;
							if (!impiantiTrovati.Contains (imp) && impiantiTrovati.FirstOrDefault (x => x.Nome == imp.Nome) == null) {
								impiantiTrovati.Add (imp);
							}
						}
					}
				} else {
					client.Close ();
				}
			}		
			ipList.Clear ();
			RaiseProgress (null, Testi.CheckConnettivita);
			FineProgress ();
			return impiantiTrovati.ToArray ();
		}

		public static string DecritCrypt (string datastring)
		{
			return datastring;
		}
		#endregion
		#region Gestione connessione
		
		public override void RipristinaConnessione (Scheda s, bool skipRisposta)
		{
			int i = Costanti.Tentativi;
			bool status = false;
			int j = 0;
			// Makes up to Costanti.Tentativi + 1 attempts, each with a freshly created client. A
			// failed logon or socket error is logged before the next attempt, and the loop stops
			// as soon as the client reports connected.
			while (!status && j < i + 1) {
				try {
					if (client != null) {
						client.Close ();
						client = null;
					}
					client = new TcpBaseClient ();
					client.Connect (s.Impianto);
				} catch (Exception e) {
					LogManager.Write ("ERRORE RipristinaConnessione: " + e.Message);
				}
				++j;
				status = client.Connected;
			}
		}

		public override void ChiudiTutto ()
		{
			try {					
				// After this, GetClient builds a new client on its next call.
				client.Close ();
				client = null;
			} catch (Exception ex) {
				LogManager.Write ("ERRORE ChiudiTutto: " + ex.Message);
			}
		}
		#endregion
	}
}
