using TELVIDEX.Ubase.Entita;

namespace TELVIDEX.Ubase.IConnector.Entita
{
    public class ConnettoreImpostazioni
    {
        /// <summary>
        /// Shows the device's extended description, falling back to the type name when no device is
        /// set.
        /// </summary>
        public override string ToString()
        {
            if (PerifericaDaUsare != null)
                return PerifericaDaUsare.DescrizioneEstesa;
            return base.ToString();
        }
        /// <summary>
        /// In caso di dispositivi multipli codificare una convezione come ad esempio ip:port;ip:port;ip:port
        /// </summary>
        public Connettore PerifericaDaUsare { get; set; }
    }
}
