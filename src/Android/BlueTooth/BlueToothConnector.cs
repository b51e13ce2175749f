namespace TELVIDEX.Android.BlueTooth
{
	using System;
	using System.Collections.Generic;
	using global::Android.Bluetooth;
	using TELVIDEX.Ubase.ConnectorBase;
	using TELVIDEX.Ubase.Entita;
	using TELVIDEX.Ubase.IConnector;
	using TELVIDEX.Ubase.Traduzioni;
	using TELVIDEX.Ubase.Utility;

	/// <summary>
	/// Connettore BlueTooth: the paired devices, reached over RFCOMM (the U-Prog).
	/// </summary>
	public class BlueToothConnector : BaseConnector, IImpiantoConnector
	{
		#region Properties

		private Connettore impostazioni;

		public BlueToothConnector ()
		{
		}

		public override TipoConnettore Tipo {
			get {
				return TipoConnettore.BlueTooth;
			}
		}

		/// <summary>
		/// Null without an adapter or with Bluetooth off.
		/// </summary>
		public override BaseClient GetClient ()
		{
			var adapter = BluetoothAdapter.DefaultAdapter;
			if (adapter == null || !adapter.IsEnabled) {
				return null;
			}
			if (client == null) {
				client = new BlueToothClient ();
			}
			return client;
		}

		public override Connettore Impostazioni {
			get {
				if (impostazioni == null) {
					impostazioni = new Connettore ();
					impostazioni.Tipo = TipoConnettore.BlueTooth;
					impostazioni.Versione = "1.0";
					impostazioni.Utente = Environment.MachineName;
					impostazioni.Descrizione = "Connector BlueTooth";
					impostazioni.Protocollo = "U-link";
					impostazioni.Nome = impostazioni.Descrizione;
				}
				var adapter = BluetoothAdapter.DefaultAdapter;
				if (adapter != null) {
					impostazioni.MAC = adapter.Address;
				}
				return impostazioni;
			}
			set {
				impostazioni = value;
			}
		}
		#endregion

		#region ImpiantiConnector implementation

		/// <summary>
		/// Every paired device is a candidate U-Prog; the ping that follows keeps those that answer.
		/// </summary>
		public override IList<Impianto> DiscoveryImpianti ()
		{
			var impiantiTrovati = new List<Impianto> ();

			RaiseProgress (null, Testi.DiscoveryImpianti);

			var adapter = BluetoothAdapter.DefaultAdapter;
			if (adapter != null && adapter.IsEnabled) {
				foreach (var dispositivo in adapter.BondedDevices) {
					CheckAnnulla ();
					// No ID until the ping reads one: a device that does not answer stays
					// unidentified, and GetDisponibili drops it.
					impiantiTrovati.Add (new Impianto {
						ID = -1,
						Nome = dispositivo.Name,
						Uri = dispositivo.Address,
						TipoConnettore = TipoConnettore.BlueTooth,
						Tipo = TipoImpianto.UProg
					});
				}
			}
			FineProgress ();
			return impiantiTrovati;
		}
		#endregion

		#region Gestione connessione

		public override void RipristinaConnessione (Scheda s, bool skipRisposta)
		{
			int i = Costanti.Tentativi;
			int j = 0;
			while ((client == null || !client.Connected) && j < i + 1) {
				try {
					client = new BlueToothClient ();
					client.Connect (s.Impianto);
				} catch (Exception e) {
					LogManager.Write ("ERRORE RipristinaConnessione: " + e.Message);
				}
				++j;
			}
		}

		public override void ChiudiTutto ()
		{
			try {
				client.Close ();
				client = null;
			} catch (Exception ex) {
				LogManager.Write ("ERRORE ChiudiTutto: " + ex.Message);
			}
		}
		#endregion
	}
}
