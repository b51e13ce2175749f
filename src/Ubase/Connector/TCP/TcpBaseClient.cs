/*
 * Wraps one IPv4 TCP socket for talking to Beba units with fixed-size AES frames. Connect opens
 * the socket, reads the unit's greeting through GetNome, sets frame sizes from the reported type
 * with SetLenghtBufferAES and checks the password echoed back. EncodeAES and DecodeAES share the
 * key derivation from the stored password and a framing whose first byte gives the payload length.
 * leggiStream and leggiNome read one receive frame of LEN_BUFFER_TCP_RX characters, while Leggi
 * and Scrivi use lines on lazily created reader and writer streams.
 */
namespace TELVIDEX.Ubase.Connector.TCP
{
	using System;
	using System.IO;
	using Entita;
	using System.Collections.Generic;
	using System.Text;
	using ConnectorBase;
	using Utility;
	using System.Net.Sockets;
	using System.Security.Cryptography;

	/// <summary>
	/// Client di connessione TCP
	/// </summary>
	public class TcpBaseClient : BaseClient
	{
		#region Properties
		private Socket socket;
		
		/// <summary>
		/// Accumulates bytes read by leggiStream. It is not cleared here, so successive calls
		/// append to the same list and return it.
		/// </summary>
		private List<byte> _buffer = new List<byte> ();
		
		/// <summary>
		/// Frame lengths in bytes for sending and receiving. The defaults match BebaWIFI, and
		/// SetLenghtBufferAES switches them to 160 and 544 for other unit types.
		/// </summary>
		private int LEN_BUFFER_TCP_TX = 48;
		
		private int LEN_BUFFER_TCP_RX = 192;

		private const bool decode = true;

		public TcpBaseClient ()
		{
			// Read and send calls block for at most 1.5 seconds.
			socket = new Socket (AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			socket.ReceiveTimeout = 1500;
			socket.SendTimeout = 1500;
		}
		#endregion

		#region Override Stream

		public override System.IO.Stream GetStream ()
		{
			NetworkStream stream = null;
			if (socket != null) {
				stream = new NetworkStream (socket);
			}
			return stream;
		}

		public override int Available {
			get {
				if (socket != null) {
					return socket.Available;
				} else {
					return -1;
				}
			}
		}
		
		public override bool Connected {						
			get {
				return socket != null && socket.Connected;
			}
		}
		
		public override void Close ()
		{
			if (socket != null) {
				socket.Close ();
			}
		}
		
		public override string RemoteEndPoint {
			get {
				if (socket != null && socket.RemoteEndPoint != null) {
					return socket.RemoteEndPoint.ToString ();
				} else {
					return "";
				}
			}
		}
		#endregion

		#region Override Connect
		public void Connect (Scheda s)
		{
			Connect (s.Impianto);
		}

		public override void Connect (Impianto impianto)
		{
			if (string.IsNullOrEmpty (impianto.Uri)) {
				return;
			}
			if (impianto.Uri.ToLower () == "localhost") {
				impianto.Uri = "127.0.0.1";
			}
			// Reconnects only when the socket is closed or its remote endpoint text differs from
			// "Uri:Porta". A matching connection is reused without a new handshake.
			if (!socket.Connected || RemoteEndPoint.ToString () != (impianto.Uri + ":" + impianto.Porta)) {
				socket.Connect (impianto.Uri, int.Parse (impianto.Porta));
				string[] tmp = GetNome (socket, impianto.PwsUri, true);
				if (tmp [0].Contains ("BebaTCP")) {
					impianto.Tipo = TipoImpianto.BebaTCP;
				} else {
					impianto.Tipo = TipoImpianto.BebaWIFI;
				}
				SetLenghtBufferAES (impianto.Tipo);
				// A decode failure, or a greeting password that differs from the decrypted PwsUri,
				// disconnects the socket (leaving it reusable) and throws
				// InvalidOperationException.
				if (tmp [0] == "Error" || TELVIDEX.Android.TCP.TcpConnector.DecritCrypt (tmp [1]) != Encryption.Decrypt (impianto.PwsUri)) {
					socket.Disconnect (true);
					throw new InvalidOperationException ("Invalid logon");
				}
			}
		}
		
		public static string[] GetNome (Socket socket, string pws, bool flag)
		{
			string tmp = "";
			// A throwaway client with BebaWIFI sizes reads the greeting, so it is read as a
			// 192-byte frame whatever the unit type. Disposing the NetworkStream leaves the socket
			// open, since the stream is created without socket ownership.
			TcpBaseClient client = new TcpBaseClient ();
			client.SetLenghtBufferAES (TipoImpianto.BebaWIFI);
			NetworkStream clientStream;
			if (socket.Connected) {
				using (clientStream = new NetworkStream (socket)) {
					tmp = client.leggiNome (clientStream);
				}
			}
			// The decoded greeting is comma separated: the unit name, then the password field. For
			// BebaWiFi units that field is cut to 16 characters and its NULs removed. If the
			// socket is not connected, the result is a single empty field.
			string[] ricevuto = client.DecodeAES (tmp, pws, true, TipoImpianto.BebaWIFI).Split (',');
			if (ricevuto [0].Contains ("BebaWiFi")) {
				if (ricevuto [1].Length > 16) {
					ricevuto [1] = ricevuto [1].Substring (0, 16);
					ricevuto [1] = ricevuto [1].Replace ("\0", "");
				}
			}
			return ricevuto;
		}

		public override void SetLenghtBufferAES (TipoImpianto tipo)
		{
			if (tipo == TipoImpianto.BebaWIFI) {
				LEN_BUFFER_TCP_TX = 48;
				LEN_BUFFER_TCP_RX = 192;
			} else {
				LEN_BUFFER_TCP_TX = 160;
				LEN_BUFFER_TCP_RX = 544;
			}
		}

		public string leggiNome (Stream stream)
		{
			List<byte> receiveBuf = new List<byte> (LEN_BUFFER_TCP_RX);
			// Code page 28591 is ISO-8859-1, which maps each byte to one character and back, so
			// the characters read are the raw frame bytes.
			Encoding iso = Encoding.GetEncoding (28591);
			StreamReader rd1 = new StreamReader (stream, iso);
			int ch = 0; 
			int i = 0;
			stream.ReadTimeout = 1500;
			stream.WriteTimeout = 1500;
			try {
				// A timeout ends the loop early through the swallowed exception, and the partial
				// frame read so far is returned.
				for (int end = LEN_BUFFER_TCP_RX; i < end; i++) {
					ch = rd1.Read ();
					receiveBuf.Add ((byte)ch);
				}
				rd1.ReadToEnd ();
			} catch (Exception) {
			}
			byte[] recv1 = receiveBuf.ToArray ();
			return iso.GetString (recv1, 0, recv1.Length);
		}

		/// <summary>
		/// Latin-1 conversions are lossless for every byte value, which lets encrypted bytes travel
		/// as strings.
		/// </summary>
		public static string Byte2String (byte[] b)
		{
			return Encoding.GetEncoding (28591).GetString (b);
		}

		public static byte[] String2Byte (string str)
		{
			return Encoding.GetEncoding (28591).GetBytes (str);
		}

		public override string DecodeAES (string ricevuto, string pws, bool nrdati, TipoImpianto tipoconn)
		{
			if (ricevuto == "") {
				return ricevuto;
			}
			try {
				using (Rijndael rijndael = Rijndael.Create()) {
					pws = Encryption.Decrypt (pws);
					// The key is the decrypted password written twice, cut to 16 characters, with
					// its last byte set to zero. For example, "password" gives "passwordpassword"
					// with the final 'd' zeroed. A password shorter than 8 characters makes
					// Substring throw, and the method returns "Error".
					byte[] key = String2Byte ((pws + pws).Substring (0, 16));
					key [key.Length - 1] = 0;
					rijndael.Key = key;
					rijndael.IV = new byte[16];
					byte[] arra = String2Byte (ricevuto);
					ricevuto = AesEncrypt.DecryptStringFromBytes_Aes (arra, rijndael.Key, rijndael.IV, tipoconn);
					
					// With nrdati, the first character holds the payload length, so "\x05Hello…"
					// yields "Hello". Otherwise the text from index 1 is taken for IndexOf(")")
					// characters.
					if (nrdati) {
						int length = Convert.ToInt32 (String2Byte (ricevuto.Substring (0, 1)) [0]);
						ricevuto = ricevuto.Substring (1, length);
					} else {
						ricevuto = ricevuto.Substring (1, ricevuto.IndexOf (")"));
					}
				}
			} catch (Exception) {
				ricevuto = "Error";
			}
			return ricevuto;
		}

		public override string EncodeAES (string dainviare, string pws, TipoImpianto tipoconn)
		{
			try {
				using (Rijndael rijndael = Rijndael.Create()) {
					pws = Encryption.Decrypt (pws);
					byte[] key = String2Byte ((pws + pws).Substring (0, 16));
					key [key.Length - 1] = 0;
					rijndael.Key = key;
					rijndael.IV = new byte[16];
					// The frame is padded with random bytes from 0 to 254, then byte 0 takes the
					// text length and the text starts at byte 1, matching the nrdati framing in
					// DecodeAES. Text longer than the frame minus one byte, such as 48 characters
					// for a 48-byte frame, makes Array.Copy throw and the result is "Error".
					byte[] data = new byte[LEN_BUFFER_TCP_TX];
					var r = new Random ();
					for (int i = 0; i < data.Length; i++) {
						data [i] = Convert.ToByte (r.Next (255));
					}
					data [0] = Convert.ToByte (dainviare.Length);
					byte[] buf = String2Byte (dainviare);
					Array.Copy (buf, 0, data, 1, buf.Length);
					dainviare = Byte2String (AesEncrypt.EncryptStringToBytes_Aes (Byte2String (data), rijndael.Key, rijndael.IV, tipoconn));
				}
			} catch (Exception) {
				dainviare = "Error";
			}
			return dainviare;
		}
		#endregion

		#region leggiStream
		
		public override List<byte> leggiStream (Stream stream)
		{
			Encoding iso = Encoding.GetEncoding (28591);
			StreamReader rd1 = new StreamReader (stream, iso);
			int ch = 0; 
			int localTime = Environment.TickCount;
			int elapsed = 0;
			byte[] recv1 = new byte[LEN_BUFFER_TCP_RX];
			int i = 0;
			// Polls Available for up to 500 ms so the read below starts once data has arrived.
			while (Available < 1 && elapsed < 500) {
				elapsed = Environment.TickCount - localTime;
			}
			try {
				// Reads one receive frame of LEN_BUFFER_TCP_RX characters. On a timeout, the rest
				// of the stream is drained and the bytes gathered so far are returned.
				for (; i < LEN_BUFFER_TCP_RX; i++) {
					ch = rd1.Read ();
					_buffer.Add ((byte)ch);
				}
			} catch (Exception) {
				Console.WriteLine ("Time-out LeggiSteam");
				try {
					rd1.ReadToEnd ();
				} catch {
				}
				return _buffer;
			}
			return _buffer;
		}
		#endregion

		#region Reader e Writer

		private StreamReader rd;
		
		/// <summary>
		/// Reader and Writer are each created once, over their own NetworkStream on the current
		/// socket, and reused afterwards.
		/// </summary>
		private StreamReader Reader {
			get {
				if (rd == null) {
					rd = new StreamReader (GetStream ());
				}
				return rd;
			}
		}

		private StreamWriter sw;
		
		private StreamWriter Writer {
			get {
				if (sw == null) {
					sw = new StreamWriter (GetStream ());
				}
				return sw;
			}
		}
		
		public string Leggi (Scheda s)
		{
			string result = "";
			// Connect runs first so the line is read from the unit described by the Scheda.
			// Nothing is read if the socket is not connected.
			Connect (s.Impianto);
			if (socket.Connected) {
				result = Reader.ReadLine ();
			}
			return result;
		}
		
		public void Scrivi (Scheda s, string testo)
		{
			Connect (s.Impianto);
			if (socket.Connected) {
				Writer.WriteLine (testo);
				Writer.Flush ();
			}
		}
		#endregion
	}
}
