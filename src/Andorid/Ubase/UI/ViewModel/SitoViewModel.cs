/*
 * Holds the list of sites and the currently selected site, and exposes commands that create, sync,
 * archive, discover and disconnect the systems and boards under it. Choosing a site through
 * ItemCorrente rebuilds the nested system view model, which in turn exposes the board view model,
 * so site, system and board selection form one chain. Discovery walks every usable connector,
 * merges the systems and boards it finds into the stored tree by ID, and then re-assigns
 * ItemCorrente to refresh the views. The saving methods validate first and write to storage only
 * outside demo mode.
 */
using System;
using System.Collections.Generic;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.IConnector;
using TELVIDEX.Ubase.Manager;
using TELVIDEX.Ubase.Traduzioni;
using TELVIDEX.Ubase.UI.Controls.Models;
using TELVIDEX.Ubase.UI.ViewModel;
using TELVIDEX.Ubase.Utility;
using System.Linq;
using TELVIDEX.Android.Managers;
using TELVIDEX.Android.Ubase.UI.Managers;
using TELVIDEX.Ubase.UI.Controls.Managers;
using Android.App;

namespace TELVIDEX.Andorid.Ubase.UI.ViewModel
{
	public class SitoViewModel : ViewModelBase<Sito>
	{
		/// <summary>
		/// Replaced with a new instance each time a non-null site is selected, so any reference to
		/// the old instance held elsewhere stops following the selection.
		/// </summary>
		private ImpiantoViewModel impiantoModel = new ImpiantoViewModel() ;

		private RelayCommand nuovoCommand;
		private RelayCommand syncCommand;
		protected RelayCommand estraiCommand;
		protected RelayCommand archiviaCommand;
		protected RelayCommand annullaCommand;
		private RelayCommand discoveryCommand;
		private RelayCommand disconnettiCommand;
		private RelayCommand stampaCommand;
		public ImpiantoViewModel ImpiantoModel
		{
			get { return impiantoModel; }
		}
		public SchedaViewModel SchedaModel
		{
			// Forwards to the current system view model, so the board selection changes whenever
			// ImpiantoModel is rebuilt.
			get { return ImpiantoModel == null ? null : ImpiantoModel.SchedaModel; }
		}
		public bool IsDiscovering { get; set; }
		#region SitoViewModel
		public override Sito ItemCorrente
		{
			get
			{
				return base.ItemCorrente;
			}
			set
			{
				// A null value is stored but raises no notifications here and keeps the previous
				// system view model.
				base.ItemCorrente = value;
				if (value != null)
				{
					// A fresh view model drops the system and board selection from the previous
					// site before the new site's systems are loaded.
					impiantoModel = new ImpiantoViewModel();
					ImpiantoModel.Items = value.Impianti;
					RaiseChanged("ItemCorrente");
					RaiseChanged("ImpiantoModel");
					// SchedeDaManutenzione is computed from the current site, so it must be
					// re-announced whenever the site changes.
					RaiseChanged("SchedeDaManutenzione");
				}
			}
		}
		#endregion

		#region NuovoCommand
		public RelayCommand NuovoCommand
		{
			get
			{
				if (this.nuovoCommand == null)
				{
					this.nuovoCommand = new RelayCommand((x) =>
					{
						// Placeholder values mark the new site as not yet filled in, and the cloud
						// state records that it has never been uploaded.
						var sito = new Sito()
						{
							DataCreazione = System.DateTime.Now,
							Proprietario = "---" + Testi.Proprietario,
							Indirizzo = "---",
							Citta = "---",
							CloudStato = CloudStatoSync.NonPresenteInCloud
						};
						Aggiungi(sito);
						// Selecting the site right after adding it loads its empty system list
						// into ImpiantoModel before the cloud check runs.
						ItemCorrente = sito;

						ModelsManager.CloudModel.Check();
					});
				}
				return this.nuovoCommand;
			}
		}
		#endregion

		#region SyncCommand
		public RelayCommand SyncCommand
		{
			get
			{
				if (this.syncCommand == null)
				{
					this.syncCommand = new RelayCommand((x) =>
					{
						ModelsManager.CloudModel.Check();
					});
				}
				return this.syncCommand;
			}
		}
		#endregion

		#region EstraiCommand
		public RelayCommand EstraiCommand
		{
			get
			{
				if (this.estraiCommand == null)
				{
					this.estraiCommand = new RelayCommand((x) =>
					{
						CloudManager.Estrai(ItemCorrente);
					});
				}
				return this.estraiCommand;
			}
		}
		#endregion

		#region ArchiviaCommand
		public RelayCommand ArchiviaCommand
		{
			get
			{
				if (this.archiviaCommand == null)
				{
					this.archiviaCommand = new RelayCommand((x) =>
					{
						CloudManager.Archivia(ItemCorrente);
					});
				}
				return this.archiviaCommand;
			}
		}
		#endregion

		#region AnnullaCommand
		public RelayCommand AnnullaCommand
		{
			get
			{
				if (this.annullaCommand == null)
				{
					this.annullaCommand = new RelayCommand((x) =>
					{
						CloudManager.RollBack(ItemCorrente);
					});
				}
				return this.annullaCommand;
			}
		}
		#endregion

		#region DiscoveryCommand
		public RelayCommand DiscoveryCommand
		{
			get
			{
				if (this.discoveryCommand == null)
				{
					this.discoveryCommand = new RelayCommand((p) =>
					{
						// Re-entry is refused while a discovery or another operation is running,
						// so a second tap does nothing.
						if (IsDiscovering || IsWorking || ItemCorrente == null)
							return;

						IsDiscovering = true;
						IsWorking = true;

						if (ItemCorrente.Impianti == null)
							ItemCorrente.Impianti = new List<Impianto>();
						// Known systems are taken from every site, not only the current one, so a
						// system already stored under another site is updated in place rather than
						// added twice.
						var impiantiTrovati = GetImpianti().ToList();

						var connettori = ConnectorManager.GetAll();
						foreach (var connettore in connettori)
						{
							// Connectors that fail IsConnettoreAttivo are skipped; each accepted
							// one becomes the active connector before its systems are listed.
							if (IsConnettoreAttivo(connettore))
							{
								ConnectorManager.Attivo = connettore;
								foreach (var item in ImpiantoManager.GetDisponibili(TipoImpianto.Generico, true))
								{
									var x = impiantiTrovati.FirstOrDefault(y => y.ID == item.ID);
									// Only a system with an unknown ID is attached to the current
									// site; a match keeps its existing site.
									if (x == null)
									{
										x = item;
										x.Sito = ItemCorrente;
										ItemCorrente.Impianti.Add(x);
										impiantiTrovati.Add(x);
									}
									// Address, name, connector type and power state always take
									// the scanned values; the pure and port fields are written
									// only when they differ.
									x.Uri = item.Uri;
									if (item.PwsUri != x.PwsUri)
										x.PwsUri = item.PwsUri;
									x.Nome = item.Nome;
									x.TipoConnettore = item.TipoConnettore;
									if (item.Porta != x.Porta)
										x.Porta = item.Porta;
									x.IsAcceso = item.IsAcceso;
									if (x.Schede == null)
										x.Schede = new List<Scheda>();

									//#73 19-11-2018: condition so that the new ones are added
									foreach (var schedaDiscovered in item.Schede)
									{
										// A board already stored keeps its stored data and only
										// takes the power state from the scan; a board not yet
										// known is moved onto the matched system.
										var schedaInPersistente = x.Schede?.FirstOrDefault(y => y != null && y.ID == schedaDiscovered.ID);

										// For example, if the scan reports boards 1 and 2 and
										// board 1 is already stored, board 1 only gets its power
										// state updated and board 2 is added to the matched
										// system.
										if (schedaInPersistente != null)
										{
											schedaInPersistente.IsAccesa = schedaDiscovered.IsAccesa;
										}
										else
										{
											schedaDiscovered.Impianto = x;
											x.Schede.Add(schedaDiscovered);
										}
									}
								}
							}
						}
						// Reports progress on whichever connector is active after the loop ends,
						// with null and a value of -1.
						ConnectorManager.Attivo.RaiseProgress(null, 0, -1, null);
						CacheManager.Clear();
						// Re-assigning the same site runs the setter again, rebuilding
						// ImpiantoModel from the merged system list and raising the change
						// notifications.
						ItemCorrente = ItemCorrente;
						IsDiscovering = false;
						IsWorking = false;
					}, (x) => ItemCorrente != null);
				}
				return this.discoveryCommand;
			}
		}

		public IEnumerable<Impianto> GetImpianti()
		{
			var ret = new List<Impianto>();

			// Reads the sites of the shared SitoModel rather than this instance's Items; sites
			// with a null system list are skipped.
			var imp = ModelsManager.SitoModel.Items.Select(x => x.Impianti);
			foreach (var item in imp)
			{
				if (item != null)
					ret.AddRange(item);
			}

			return ret;
		}
		/// <summary>
		/// Returns false for a null or non-working connector. The per-type switches apply only when
		/// a connector is configured in the settings; for example, a Bluetooth connector with
		/// AttivaBT off is rejected, while with no configured connector any working connector is
		/// accepted.
		/// </summary>
		public bool IsConnettoreAttivo(IImpiantoConnector connettore)
		{
			bool attivo = true;

			if (connettore == null || !connettore.IsFunzionante)
				attivo = false;

			if (attivo && ImpostazioniManager.Impostazioni.Connettore != null)
			{
				if (connettore.Tipo == TipoConnettore.U_Link || connettore.Tipo == TipoConnettore.EE_Link)
				{
					if (!ImpostazioniManager.Impostazioni.Attiva485)
					{
						attivo = false;
					}
				}
				if (connettore.Tipo == TipoConnettore.Bluetooth && !ImpostazioniManager.Impostazioni.AttivaBT)
				{
					attivo = false;
				}
				if (connettore.Tipo == TipoConnettore.Tcp && !ImpostazioniManager.Impostazioni.AttivaTCP)
				{
					attivo = false;
				}
			}
			return attivo;
		}

		public RelayCommand DisconnettiCommand
		{
			get
			{
				if (disconnettiCommand == null)
				{
					// The working flag is set and cleared around creating the command, not around
					// running it.
					IsWorking = true;
					disconnettiCommand = new RelayCommand((p) =>
					{
						Disconnetti();
						// Re-assigning the site rebuilds the system view model so the cleared
						// power states are shown.
						ItemCorrente = ItemCorrente;
					});
					IsWorking = false;
				}
				return disconnettiCommand;
			}
		}

		/// <summary>
		/// Disconnects every system of every site in Items and marks each system and its boards as
		/// off. An exception from any step ends the loop at that point and is not passed to the
		/// caller.
		/// </summary>
		public void Disconnetti()
		{
			try
			{
				var imp = this.Items.Select(x => x.Impianti);
				foreach (var item in imp)
				{
					if (item != null)
						foreach (var impianto in item)
						{
							ImpiantoManager.Disconnetti(impianto);
							impianto.IsAcceso = false;
							foreach (var sch in impianto.Schede)
							{
								sch.IsAccesa = false;
							}
						}
				}
			}
			catch (Exception)
			{
			}
		}

		public RelayCommand StampaCommand
		{
			get
			{
				if (this.stampaCommand == null)
				{
					this.stampaCommand = new RelayCommand((param) =>
					{
						System.Windows.Controls.StampaPage.Mostra(TipoOggetto.Sito);
					}, (x) => this.ItemCorrente != null);
				}
				return this.stampaCommand;
			}
		}
		#endregion

		#region SalvaOffline
		/// <summary>
		/// Saves the currently selected site; see the overload below.
		/// </summary>
		public bool SalvaOffline(Activity context)
		{
			return SalvaOffline(context, this.ItemCorrente);
		}

		/// <summary>
		/// The returned flag comes from validating the site itself, while the save happens only if
		/// all of its systems pass validation, so the method can return true without writing
		/// anything. After the site is written, each system is saved through the next overload.
		/// </summary>
		public bool SalvaOffline(Activity context, Sito item)
		{
			bool valido = ValidazioneManager.Valida(item);
			// The modification time is updated even when validation fails and nothing is saved.
			item.SysUltimaModifica = System.DateTime.Now;
			if (this.Valida(item, context))
			{
				if (!ProgramManager.IsDemo)
					StorageManager.Salva(item);
				if (item.Impianti != null)
				{
					foreach (var i in item.Impianti)
						this.SalvaOffline(context, i);
				}
			}
			return valido;
		}

		/// <summary>
		/// Returns the validation result; storage is skipped in demo mode even when the system is
		/// valid.
		/// </summary>
		internal bool SalvaOffline(Activity context, Impianto item)
		{
			bool valido = ValidazioneManager.Valida(item);
			if (this.Valida(item, context))
			{
				if (!ProgramManager.IsDemo)
					StorageManager.Salva(item);
			}
			
			return valido;
		}

		/// <summary>
		/// Validity comes from the board's system, and the whole system is written because boards
		/// are stored as part of it.
		/// </summary>
		internal bool SalvaOffline(Activity context, Scheda scheda)
		{
			bool valido = Valida(scheda.Impianto, context);
			if (valido)
			{
				// A board flagged NonAggiornareDataModifica keeps its previous modification time.
				if (!scheda.NonAggiornareDataModifica)
					scheda.SysUltimaModifica = System.DateTime.Now;
				if (!ProgramManager.IsDemo)
					StorageManager.Salva(scheda.Impianto);
			}
			if (valido)
				this.SchedaModel.ItemCorrente = this.SchedaModel.ItemCorrente;
			return valido;
		}
		#endregion
		#region Valida
		public bool Valida(Activity context)
		{
			return Valida(this.ItemCorrente, context);
		}
		/// <summary>
		/// Returns true for a null site or one without systems; otherwise stops at the first system
		/// that fails.
		/// </summary>
		public bool Valida(Sito item, Activity context)
		{
			bool ret = true;
			if ((item != null) && (item.Impianti != null))
			{
				foreach (var imp in item.Impianti)
				{
					ret = this.Valida(imp, context);
					if (!ret) break;
				}
			}
			return ret;
		}

		public bool Valida(Impianto i, Activity context)
		{
			return ValidazioneManager.Valida(i);
		}
		#endregion

		#region Metodi
		/// <summary>
		/// Requires both a current site and a current system; adds the system to the site only if
		/// no system with the same ID is already there.
		/// </summary>
		public void AssociaImpianto()
		{
			this.impiantoModel.ItemCorrente.Sito = ItemCorrente;
			if (ItemCorrente.Impianti == null)
				ItemCorrente.Impianti = new List<Impianto>();
			if (ItemCorrente.Impianti.FirstOrDefault(x => x.ID == impiantoModel.ItemCorrente.ID) == null)
				ItemCorrente.Impianti.Add(this.impiantoModel.ItemCorrente);
		}

		/// <summary>
		/// Discovery is halted while the selection changes and restarted afterwards. The previously
		/// selected system is disconnected only when the board belongs to a different one.
		/// </summary>
		public void ApriScheda(Scheda s)
		{
			if (s == null)
				return;
			
			ModelsManager.DiscoveryModel.Arresta();
			if (ImpiantoModel != null && ImpiantoModel.ItemCorrente != s.Impianto)
			{
				ImpiantoManager.Disconnetti(ImpiantoModel.ItemCorrente);
			}
			// The site changes only when none is selected or the board's system belongs to another
			// known site.
			if (ItemCorrente == null || (s.Impianto.Sito != null && ItemCorrente != s.Impianto.Sito))
				ItemCorrente = s.Impianto.Sito;
			ImpiantoModel.ItemCorrente = s.Impianto;
			ImpiantoModel.SchedaModel.ItemCorrente = s;
			ModelsManager.DiscoveryModel.Avvia();
		}

		/// <summary>
		/// Selects the board, then decides where to go. A powered board on a system whose site type
		/// is not Utilizzo, whose system is not logged in and which the cloud reports as editable,
		/// sends the user to the login page with the target page as parameter.
		/// </summary>
		public void ApriScheda (Type pagina , Scheda s)
		{
			if (s == null)
				return;

			Type p = null;
			ApriScheda(s);
			s.IsSelezionato = true;

			var u = ImpiantoModel.ItemCorrente.TipoSito == TipoSito.Utilizzo;

			if (s.IsAccesa && !u)
			{
				if (!s.Impianto.IsLogged)
				{

					bool modificabile = CloudManager.IsModificabile(s);
					if(modificabile)
					{
						ProgramManager.LoginTipo = TipoLogin.Eeprom;
						NavigationManager.Naviga(typeof(TELVIDEX.Android.Ubase.UI.LoginPage), pagina);
						return;
					}
				}
			}

			if (this.ImpiantoModel.ItemCorrente != null)
			{
				// A board modified more than 15 seconds after its last read counts as unsynced.
				// For example, a board last read and then modified 20 seconds later, while
				// powered, sends the user to the sync page, which receives the requested page as
				// its parameter.
				var sch = this.ImpiantoModel.ItemCorrente.Schede.FirstOrDefault(x => (x.SysUltimaModifica - x.SysUltimaLettura).TotalSeconds > 15);
				if (sch != null && sch.IsAccesa)
				{
					p = pagina;
					pagina = typeof(TELVIDEX.Android.Ubase.UI.SyncPage);
				}
				NavigationManager.Naviga(pagina, p);
			}

		}

		/// <summary>
		/// Builds a new system with one board for the chosen mapping and adds it to the site
		/// selected in the shared SitoModel.
		/// </summary>
		internal void NuovoEElink(TELVIDEX.Ubase.Manager.EElinkManager.TipoScheda scelta)
		{
			if (scelta == null)
				return;
			var sito = ModelsManager.SitoModel.ItemCorrente;
			var impianto = new Impianto();
			impianto.Nome = "U-Prog";
			impianto.Sito = sito;
			impianto.ID = Funzioni.GetGuid();
			impianto.Tipo = TipoImpianto.EElink;
			impianto.TipoSito = TipoSito.Utilizzo;
			impianto.Uri = ImpostazioniManager.Impostazioni.UProgURI;
			if (ImpostazioniManager.Impostazioni.Connettore != null)
			{
				impianto.Connettore = ImpostazioniManager.Impostazioni.Connettore;

				if (impianto.Connettore != null)
					impianto.TipoConnettore = impianto.Connettore.Tipo;
			}

			EEpromParser parser = new TELVIDEX.Ubase.IConnector.EEpromParser(TipoProtocollo.Legacy);
			var scheda = new Scheda(impianto);
			scheda.TipoMappatura = scelta.Tipo;
			scheda.Ricevente = new Ricevente(scheda);
			// Fixed community and receiver codes are set before the schema is read, because the
			// schema and EEPROM are built from this board.
			scheda.Ricevente.CodiceComunita = "00";
			scheda.Ricevente.CodiceRicevitore = "FFFFFFFF";
			scheda.Schema = parser.GetEepromSchema(scheda);
			scheda.Ricevente.TelecomandiNumero = scheda.Schema.Ricevente.TelecomandiNumero;
			scheda.Ricevente.TelecomandiMax = scheda.Schema.Ricevente.TelecomandiMax;
			// The EEPROM image is generated from an empty string using the legacy protocol parser.
			scheda.Eeprom = parser.GetEEPROM(string.Empty, scheda).ToString();

			impianto.Schede = new List<Scheda>();
			impianto.Schede.Add(scheda);

			if (sito.Impianti == null)
				sito.Impianti = new List<Impianto>();
			sito.Impianti.Add(impianto);
			this.Refresh();
			// Re-assigning the site refreshes the system list so the new system appears.
			ModelsManager.SitoModel.ItemCorrente = sito;
		}

		public void RefreshItems()
		{
			if (this.Items == null)
				return;
			// Rebuilds the list in descending ID order, which also replaces the Items reference.
			this.Items = new List<Sito>(this.Items.OrderByDescending(x => x.ID));
		}

		/// <summary>
		/// Collects the control units of every board in Items that holds a remote with the same
		/// label, serial number and seed as the given one.
		/// </summary>
		public IEnumerable<Ricevente> Cerca(Telecomando telecomando)
		{
			var ret = new List<Ricevente>();
			var sitiImp = Items.Select(x => x.Impianti);
			foreach (var impianti in sitiImp)
			{
				if (impianti == null)
					continue;
				var schedeImp = impianti.Select(x => x.Schede);
				foreach (var schede in schedeImp)
				{
					if (schede == null)
						continue;
					var lista = schede.Where(x => x.Ricevente != null && x.Ricevente.Telecomandi != null && x.Ricevente.Telecomandi.FirstOrDefault(t => t.Etichetta == telecomando.Etichetta && t.SerialNumber == telecomando.SerialNumber && t.Seed == telecomando.Seed) != null).Select(x => x.Ricevente);
					if (lista != null && lista.Count() > 0)
						ret.AddRange(lista.ToArray());
				}
			}
			return ret;
		}

		/// <summary>
		/// An empty or null text accepts every site. Otherwise a site is kept if any of its name,
		/// owner, city, address or description contains the text, ignoring case; for example, "mil"
		/// matches a city of "Milano".
		/// </summary>
		public bool GetFiltro(Sito sito, string txt)
		{
			bool add = true;
			if (!string.IsNullOrEmpty(txt))
			{
				if (((sito.Nome == null || sito.Nome.IndexOf(txt, StringComparison.CurrentCultureIgnoreCase) < 0) &&
					(sito.Proprietario == null || sito.Proprietario.IndexOf(txt, StringComparison.CurrentCultureIgnoreCase) < 0) &&
					(sito.Citta == null || sito.Citta.IndexOf(txt, StringComparison.CurrentCultureIgnoreCase) < 0) &&
					(sito.Indirizzo == null || sito.Indirizzo.IndexOf(txt, StringComparison.CurrentCultureIgnoreCase) < 0) &&
					(sito.Descrizione == null || sito.Descrizione.IndexOf(txt, StringComparison.CurrentCultureIgnoreCase) < 0)
					))
					add = false;
			}
			return add;
		}

		/// <summary>
		/// Accepts a system whose name contains the text, or one with a board holding a remote
		/// whose label, owner or serial number contains it; a null system is rejected once a text
		/// is given.
		/// </summary>
		private bool GetFiltroImpianti(Impianto impianto, string txt)
		{
			bool add = true;
			if (!string.IsNullOrEmpty(txt))
			{
				add =
					 impianto != null && ((!string.IsNullOrEmpty(impianto.Nome) && impianto.Nome.IndexOf(txt, StringComparison.CurrentCultureIgnoreCase) >= 0) ||
					 impianto.Schede.FirstOrDefault(s => s.Ricevente != null && s.Ricevente.Telecomandi != null &&
					s.Ricevente.Telecomandi.FirstOrDefault(t => (t.Etichetta.IndexOf(txt, StringComparison.CurrentCultureIgnoreCase) >= 0) ||
					 (!string.IsNullOrEmpty(t.Proprietario) && t.Proprietario.IndexOf(txt, StringComparison.CurrentCultureIgnoreCase) >= 0) ||
					 (t.SerialNumber.IndexOf(txt, StringComparison.CurrentCultureIgnoreCase) >= 0)
					) != null) != null);
			}
			return add;
		}
		#endregion
		#region SchedeDaManutenzione
		/// <summary>
		/// Per estrarre un lista di schede da manutenzione.
		/// </summary>
		public List<Scheda> SchedeDaManutenzione
		{
			get
			{
				// Returns null, not an empty list, when no site or no system list is present. A
				// system that has at least one board with a next maintenance date contributes all
				// its boards that hold a control unit.
				if (this.ItemCorrente == null || this.ItemCorrente.Impianti == null) return null;
				// For example, a system whose boards are A (next maintenance date set), B (control
				// unit, no date) and C (no control unit) contributes A and B.
				var ret = new List<Scheda>();
				var s =
				(
				from x in this.ItemCorrente.Impianti
				where x.Schede != null && x.Schede.FirstOrDefault(sc => sc.Centrale != null && sc.Centrale.DataManutenzioneProssima > DateTime.MinValue) != null
				select x.Schede.Where(sc => sc.Centrale != null)
				);
				foreach (var item in s)
				{
					ret.AddRange(item);
				}
				return ret;
			}
		}
		#endregion

	}

}
