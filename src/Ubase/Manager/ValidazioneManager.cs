/*
 * Valida overloads decide whether an entity is acceptable: a Sito is accepted even when null and
 * gets "---" for a blank owner or address, an Impianto is always accepted, a Centrale needs a
 * positive ID, and a Ricevente needs a non-blank eight-character code.
 */
namespace TELVIDEX.Ubase.Manager {
	using TELVIDEX.Ubase.Entita;

	public class ValidazioneManager {
		public static bool Valida(Sito sito) {
			if(sito == null) {
				return true;
			}

			if(string.IsNullOrWhiteSpace(sito.Proprietario)) {
				sito.Proprietario = "---";
			}
			if(string.IsNullOrWhiteSpace(sito.Indirizzo)) {
				sito.Indirizzo = "---";
			}

			return true;
        }

		public static bool Valida(Impianto impianto) {
			if(impianto == null) {
				return true;
			}

			return impianto != null;
        }

        public static bool Valida(Centrale centrale) {
			if(centrale == null) {
				return false;
			}

			return centrale.ID > 0;
		}

		public static bool Valida(Ricevente ricevente) {
			if(ricevente == null) {
				return false;
			}

			return !(string.IsNullOrWhiteSpace(ricevente.CodiceRicevitore) || ricevente.CodiceRicevitore.Length != 8);
        }
	}
}
