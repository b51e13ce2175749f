/*
 * Declares an abstract connection contract with no shared state or call order of its own:
 * subclasses supply the stream, connection state and lifecycle, AES encoding and decoding of
 * strings with a password and TipoImpianto, and reading a stream into bytes.
 */
using TELVIDEX.Ubase.Entita;
using System.Collections.Generic;

namespace TELVIDEX.Ubase.ConnectorBase
{
    public  abstract class  BaseClient
    {
        public abstract System.IO.Stream GetStream();
        public abstract int Available { get; }
        public abstract bool Connected { get; }
        public abstract void Close();
        public abstract string RemoteEndPoint { get; }
        public abstract  void Connect(Impianto impianto);
        public abstract string DecodeAES(string ricevuto, string pws, bool nrdati, TipoImpianto tipoconn);
        public abstract string EncodeAES(string dainviare, string pws, TipoImpianto tipoconn);
        public abstract List<byte> leggiStream(System.IO.Stream stream);
        /// <summary>
        /// Takes the same TipoImpianto type as the AES methods.
        /// </summary>
        public abstract void SetLenghtBufferAES(TipoImpianto tipo);
    }
}
