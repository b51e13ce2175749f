namespace TELVIDEX.Android.BlueTooth
{
	using System;
	using System.IO;
	using System.Linq;
	using System.Collections.Generic;
	using global::Android.Bluetooth;
	using TELVIDEX.Ubase.ConnectorBase;
	using TELVIDEX.Ubase.Entita;
	using TELVIDEX.Ubase.Utility;

	/// <summary>
	/// Client di connessione BlueTooth (RFCOMM, Serial Port Profile): the frames travel in clear, with no AES.
	/// </summary>
	public class BlueToothClient : BaseClient
	{
		#region Properties
		private static readonly Java.Util.UUID SPP = Java.Util.UUID.FromString ("00001101-0000-1000-8000-00805F9B34FB");

		/// <summary>
		/// One link at a time, kept static so that Spegni can close it from anywhere.
		/// </summary>
		private static BluetoothSocket socket;

		private static string indirizzo;
		#endregion

		#region Override Stream
		public override Stream GetStream ()
		{
			return socket != null ? socket.OutputStream : null;
		}

		/// <summary>
		/// An RFCOMM stream does not tell how many bytes wait: 0 while connected, -1 without a link.
		/// </summary>
		public override int Available {
			get {
				return Connected ? 0 : -1;
			}
		}

		public override bool Connected {
			get {
				return socket != null && socket.IsConnected;
			}
		}

		public override void Close ()
		{
			Spegni ();
		}

		public override string RemoteEndPoint {
			get {
				return Connected ? indirizzo : "";
			}
		}
		#endregion

		#region Override Connect
		public override void Connect (Impianto impianto)
		{
			var dispositivo = BluetoothAdapter.DefaultAdapter.BondedDevices.FirstOrDefault (x => x.Address == impianto.Uri);
			if (dispositivo == null) {
				throw new InvalidOperationException ("Device not paired " + impianto.Uri);
			}
			Spegni ();
			socket = dispositivo.CreateRfcommSocketToServiceRecord (SPP);
			socket.Connect ();
			indirizzo = dispositivo.Address;
		}

		/// <summary>
		/// Closes the link to the U-Prog left open, at start and at exit.
		/// </summary>
		public static void Spegni ()
		{
			try {
				if (socket != null) {
					socket.Close ();
				}
			} catch (Exception ex) {
				LogManager.Write ("ERRORE Spegni: " + ex.Message);
			}
			socket = null;
		}

		/// <summary>
		/// No AES over Bluetooth: the buffers keep no fixed length.
		/// </summary>
		public override void SetLenghtBufferAES (TipoImpianto tipo)
		{
		}

		/// <summary>
		/// The reply is the frame itself, from its opening bracket.
		/// </summary>
		public override string DecodeAES (string ricevuto, string pws, bool nrdati, TipoImpianto tipoconn)
		{
			int inizio = ricevuto.IndexOf ('(');
			return inizio < 0 ? ricevuto : ricevuto.Substring (inizio);
		}

		public override string EncodeAES (string dainviare, string pws, TipoImpianto tipoconn)
		{
			return dainviare;
		}
		#endregion

		#region leggiStream
		/// <summary>
		/// Reads up to the closing bracket of the frame, or until the time-out.
		/// </summary>
		public override List<byte> leggiStream (Stream stream)
		{
			var ricevuti = new List<byte> ();
			var input = socket.InputStream;
			if (input.CanTimeout) {
				input.ReadTimeout = 1500;
			}
			try {
				int ch;
				while ((ch = input.ReadByte ()) != -1) {
					ricevuti.Add ((byte)ch);
					if (ch == ')') {
						break;
					}
				}
			} catch (IOException) {
				Console.WriteLine ("Time-out LeggiSteam");
			}
			return ricevuti;
		}
		#endregion
	}
}
