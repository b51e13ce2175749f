/*
 * Manages plants through the connector ConnectorManager supplies for each one. Discovery lists
 * reachable plants and pings the matching ones; LeggiInfo reads the plant ID and board 0 and can
 * assign a new ID; Login authenticates and then reads info; DiscoveryRete scans a board address
 * range and merges the boards it finds via AggiungiSchede. Ping combines these and temporarily
 * changes the shared Costanti.Tentativi and the plant ID, then restores the retry count and any
 * positive previous ID.
 */
namespace TELVIDEX.Ubase.Manager {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using TELVIDEX.Ubase.Entita;
    using TELVIDEX.Ubase.IConnector;
    using TELVIDEX.Ubase.Traduzioni;
    using TELVIDEX.Ubase.Utility;

    public class ImpiantoManager {
        private static Random rnd = new Random();
		public static IEnumerable<Impianto> GetAll() {
			return new List<Impianto>();
		}

		public static Impianto Get(int id) {
			return GetAll().FirstOrDefault(i => i.ID == id);
		}

		public static bool Salva(Impianto impianto) {
            StorageManager.Salva(impianto);
            return true;
		}

        /// <summary>
        ///     Ricerca dispositivi disponibili.
        /// </summary>
        public static List<Impianto> GetDisponibili(TipoImpianto tipo) {
            // Scans only board address 0, without progress display.
            return GetDisponibili(tipo, 0, false);
        }

        /// <summary>
        ///     Ricerca dispositivi disponibili.
        /// </summary>
        public static List<Impianto> GetDisponibili(TipoImpianto tipo, bool tutto) {
            return GetDisponibili(tipo, 120, true);
        }

        /// <summary>
        ///     Ricerca dispositivi disponibili.
        /// </summary>
        public static List<Impianto> GetDisponibili(TipoImpianto tipo, int discoverySchede, bool progress) {
            IList<Impianto> impianti = null;

            try {
                impianti = ConnectorManager.Attivo.DiscoveryImpianti();
            }
            catch(Exception ex) {
                ErroreManager.Errore(ex);
            }

            if(impianti != null) {
                // (x.Tipo | tipo) == tipo keeps plants whose type flags all lie within tipo: with
                // tipo = A|B, a plant of type A passes and one of type C does not. Each match is
                // pinged, disconnected afterwards, and its IsAcceso set from the result.
                foreach(Impianto impianto in impianti.Where(x => (x.Tipo | tipo) == tipo)) {
                    impianto.IsAcceso = Ping(impianto, true, discoverySchede, progress);
                }

                // Plants with a negative ID are left out, even though they were pinged.
                return impianti.Where(x => x.ID > -1 && (x.Tipo | tipo) == tipo).ToList();
            }
            else {
                return new List<Impianto>();
            }
        }

        /// <summary>
        ///     Leggi info su impianto.
        /// </summary>
        public static bool LeggiInfo(Impianto impianto, bool battezza) {
            bool ok = false;

            // A null argument becomes a local instance, so the caller learns only the return
            // value.
            if(impianto == null) {
                impianto = new Impianto();
            }

            if(impianto.Schede == null) {
                impianto.Schede = new List<Scheda>();
            }

            Scheda scheda = null;

            var m = ConnectorManager.Get(impianto);
            try {
                impianto.ID = m.GetImpiantoID(impianto);
                if(impianto.ID >= 0) {
                    scheda = m.GetInfoScheda(impianto, 0);
                    if(scheda != null && impianto.Schede.FirstOrDefault(x => x != null && x.ID == scheda.ID) == null) {
                        impianto.Schede.Add(scheda);
                    }
                }

                // With battezza, a plant reporting ID 0 gets ddMM + random 10..98 + HHmm. For
                // example, "0503", 42 and "0907" give "0503420907"; its leading zero becomes 9,
                // and 9503420907 is parsed and written to the device. The replacement keeps all
                // ten digits, which long.Parse would otherwise reduce to nine.
                if(impianto.ID == 0 && battezza) {
                    int casuale = rnd.Next(10, 99);
                    var name = DateTime.Now.ToString("ddMM") + casuale + DateTime.Now.ToString("HHmm");
                    if(name[0] == '0') {
                        name = "9" + name.Substring(1);
                    }
                    impianto.ID = long.Parse(name);
                    m.ScriviID(impianto);
                }
                // Success means a non-negative ID; an exception is logged with the ID and yields
                // false.
                ok = impianto.ID >= 0;

            }
            catch(Exception ex) {
                ok = false;
                LogManager.Write("[" + impianto.ID + "] ERROR: " + ex);
            }

            return ok;
        }

        /// <summary>
        ///     Login su impianto di manovra.
        /// </summary>
        public static TipoRispostaLogin Login(Impianto impianto) {
            IImpiantoConnector m = ConnectorManager.Get(impianto);
            var result = m == null ? TipoRispostaLogin.NonConnesso : m.Login(impianto);
            switch(result) {
                case TipoRispostaLogin.Fallito:
                ErroreManager.Errore(new Exception(Testi.ExceptionLogin));
                break;

                case TipoRispostaLogin.Blocco:
                ErroreManager.Errore(new Exception(Testi.ExceptionLoginTentativi));
                break;

                // After a successful login the connector is refreshed and info is read with
                // battezza set, so a plant with ID 0 is given a new ID; LeggiInfo's result is not
                // checked. Other results, such as NonConnesso, are returned without a report.
                case TipoRispostaLogin.Success:
                impianto.Connettore = m.GetImpiantoConnettore(impianto);
                LeggiInfo(impianto, true);
                break;
            }

            return result;
        }

        /// <summary>
        ///     Ricerca dispositivi su rete LAN.
        /// </summary>
        public static void DiscoveryRete(Impianto impianto, int start, int end) {
            var m = ConnectorManager.Get(impianto);
            try {
                // Stored info is loaded before the found boards are merged. The list is then
                // sorted by ID, and each board is linked back to the plant. Any failure, including
                // a missing connector, is only logged.
                var schede = m.DiscoveryRete(impianto, start, end);

                StorageManager.GetInfo(impianto);
                AggiungiSchede(impianto, schede);

                impianto.Schede = impianto.Schede.OrderBy(x => x.ID).ToList();
                foreach(Scheda scheda in impianto.Schede) {
                    scheda.Impianto = impianto;
                }
            }
            catch(Exception ex) {
                LogManager.Write("[" + impianto.ID + "] ERROR: " + ex);
            }
        }

        public static void AggiungiSchede(Impianto impianto, IEnumerable<Scheda> schede) {
            if(schede == null) {
                return;
            }

            if(impianto.Schede == null) {
                impianto.Schede = new List<Scheda>();
            }

            foreach(var scheda in schede) {
                // Boards are matched by ID. A known board keeps its object and takes only the new
                // IsAccesa; an unknown one is linked to the plant and appended.
                var myscheda = impianto.Schede.FirstOrDefault(x => x.ID == scheda.ID);
                if(myscheda == null) {
                    scheda.Impianto = impianto;
                    impianto.Schede.Add(scheda);
                }
                else {
                    myscheda.IsAccesa = scheda.IsAccesa;
                }
            }
        }

		/// <summary>
		/// Logoff dall'impianto.
		/// </summary>
		/// <param name="impianto">Impianto.</param>
		public static void Disconnetti(Impianto impianto) {
            Disconnetti(impianto, false);
        }

        /// <summary>
        /// Logoff dall'impianto.
        /// </summary>
        public static void Disconnetti(Impianto impianto, bool skipMessaggio) {
			if(impianto == null) {
				return;
			}

            var m = ConnectorManager.Get(impianto);
            if(m != null) {
                m.Disconnetti(skipMessaggio, impianto);
                impianto.IsLogged = false;
            }
		}

		public static bool Ping(Scheda scheda) {
			// Scans exactly one address, the board's own ID cast to int, then returns the board's
			// IsAccesa flag.
			var id = (int)scheda.ID;
			ImpiantoManager.DiscoveryRete(scheda.Impianto, id, id);

			return scheda != null && scheda.IsAccesa;
		}

		public static bool Ping(Impianto impianto) {
			return Ping(impianto, false, 1, true);
		}
		public static bool Ping(Impianto impianto, bool disconnetti, int schede, bool progress) {
			// The global retry count is 3 for the duration of the ping.
			int old_tentativi = Costanti.Tentativi;
			Costanti.Tentativi = 3;

			bool isAcceso = impianto.IsAcceso;
			long oldId = impianto.ID;

			var c = ConnectorManager.Get(impianto);
			try {
				isAcceso = false;
                c.DisabilitaProgress = !progress || impianto.Tipo == TipoImpianto.UProg; //U-prog ha progress gestito in autonomia
                // battezza is false, so a ping never assigns an ID.
                isAcceso = ImpiantoManager.LeggiInfo(impianto, false);
				// A plant known by a positive ID that now reports a different one counts as off:
				// an old ID of 9503420907 against a reported 123 gives false.
				if(isAcceso && oldId > 0) {
					isAcceso = oldId == impianto.ID;
				}
				if(isAcceso) {
					ImpiantoManager.DiscoveryRete(impianto, 0, schede);
				}
				else {
					// When the plant is off, its stored boards are loaded and all marked off.
					StorageManager.GetInfo(impianto);
					if(impianto.Schede != null) {
						foreach(Scheda scheda in impianto.Schede) {
							scheda.IsAccesa = false;
						}
					}
				}

				if(disconnetti) {
					c.Disconnetti(false, impianto);
				}
            }
            catch(Exception ex) {
                LogManager.Write("ERRORE in PING " + impianto + ": " + ex.Message);
            }

            // Elimina progress
            c.DisabilitaProgress = false;

			Costanti.Tentativi = old_tentativi;

			// LeggiInfo overwrote the ID, so a positive previous ID is put back; otherwise the
			// value read stays.
			if(oldId > 0) {
				impianto.ID = oldId;
			}

			return isAcceso;
		}
	}
}
