/*
 * Holds one device reply: the raw framed text, the payload cut out of it, and whether its checksum
 * matched.
 */
namespace TELVIDEX.Ubase.IConnector.Entita
{
    public class RispostaDispositivo
    {
        public override string ToString()
        {
            return ValoreGrezzo;
        }
        public bool Ok { get; set; }
        public string Valore { get; set; }
        public string ValoreGrezzo { get; set; }
    }

  
}
