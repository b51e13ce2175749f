/*
 * A view model for one board (Scheda) that gives bound views its visible parameters, logics and
 * alarms. It offers commands that read the board or write all of it, only the central part or only
 * the receiving part, plus UProg commands that read or write the receiving part. Each command sets
 * IsWorking, passes ItemCorrente to a manager or model, and then assigns ItemCorrente to itself.
 * That self-assignment runs the setter, which raises change notifications, re-links the board to
 * the current plant and stores a fresh clone in ItemUltimaLettura. Commands are built lazily on
 * first access and cached in their fields.
 */
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.Manager;
using TELVIDEX.Ubase.Utility;
using TELVIDEX.Ubase.UI.Controls.Models;
using System.Collections.Generic;
using System.Linq;
using TELVIDEX.Ubase.Traduzioni;
using TELVIDEX.Andorid.Ubase.UI.ViewModel;

namespace TELVIDEX.Ubase.UI.ViewModel
{
    public class SchedaViewModel : ViewModelBase<Scheda>
    {
        #region Our own Commands

        /// <summary>
        /// Each field stays null until its property getter first runs; the getter then builds the
        /// RelayCommand once and returns that same instance afterwards.
        /// </summary>
        RelayCommand leggiCommand;
        RelayCommand scriviCommand;
        RelayCommand scriviCentrale;
        RelayCommand scriviRicevente;
        RelayCommand uprogLeggiCommand;
        RelayCommand uprogScriviCommand;

        #endregion

        /// <summary>
        /// Besides notifying bindings, this clears IsWorking, so every pass through the
        /// ItemCorrente setter ends the busy state.
        /// </summary>
        void RaiseChanged()
        {
            RaiseChanged("ItemCorrente");
            RaiseChanged("Parametri");
            RaiseChanged("Logiche");
            RaiseChanged("Telecomandi");
            RaiseChanged("Diagnostica");

            IsWorking = false;
        }

        public override Scheda ItemCorrente
        { 
            get
            {
                return base.ItemCorrente;
            }
            set
            {
                // The base value is stored before notifying, so listeners read the new item, and
                // the clone is taken after Impianto is assigned, so the snapshot carries the plant
                // link.
                base.ItemCorrente = value;
                RaiseChanged();
                if (ItemCorrente != null)
                    ItemCorrente.Impianto = ModelsManager.SitoModel.ImpiantoModel.ItemCorrente;
                ItemUltimaLettura = Funzioni.CloneObject(ItemCorrente);
            }
        }

        /// <summary>
        /// Holds the clone made in the ItemCorrente setter, so it reflects the item as of its most
        /// recent selection, read or successful UProg read.
        /// </summary>
        public Scheda ItemUltimaLettura { get; set; }

        /// <summary>
        /// Board read and write commands are enabled only when nothing is running, an item is
        /// selected and that item reports IsAccesa as true.
        /// </summary>
        bool VerificaAbilitazione()
        {
            return !IsWorking && ItemCorrente != null && ItemCorrente.IsAccesa;
        }

        /// <summary>
        /// Builds a new list on each get, keeping non-hidden entries of kind Parametro; it returns
        /// null when the item, its Centrale or ParametriLogiche is missing, so bindings must accept
        /// null.
        /// </summary>
        public IEnumerable<ParametroLogica> Parametri
        {
            get
            {
                if (ItemCorrente != null && ItemCorrente.Centrale != null && ItemCorrente.Centrale.ParametriLogiche != null)
                    return ItemCorrente.Centrale.ParametriLogiche.Where(p => p.Tipo == TipoParametroLogica.Parametro && !p.Nascondi).ToList();

                return null;
            }
        }

        /// <summary>
        /// Same rule as Parametri, but keeps entries of kind Logica.
        /// </summary>
        public IEnumerable<ParametroLogica> Logiche
        {
            get
            {
                if (ItemCorrente != null && ItemCorrente.Centrale != null && ItemCorrente.Centrale.ParametriLogiche != null)
                    return ItemCorrente.Centrale.ParametriLogiche.Where(p => p.Tipo == TipoParametroLogica.Logica && !p.Nascondi).ToList();

                return null;
            }
        }

        /// <summary>
        /// Returns the Centrale's Allarmi directly, with no filter or copy; null without an item or
        /// Centrale.
        /// </summary>
        public IEnumerable<Allarme> Allarmi
        {
            get
            {
                if (ItemCorrente != null && ItemCorrente.Centrale != null)
                    return ItemCorrente.Centrale.Allarmi;

                return null;
            }
        }
        
        public override RelayCommand LeggiCommand
        {
            get
            {
                if (leggiCommand == null)
                    leggiCommand = new RelayCommand((x) => 
                        {
                            // The order is: mark busy, read through SchedaManager, reassign the
                            // item to renew notifications and the snapshot, then Refresh. The
                            // setter has already cleared IsWorking, and the last line keeps it
                            // false after Refresh.
                            IsWorking = true;
                            SchedaManager.Leggi(ItemCorrente);
                            ItemCorrente = ItemCorrente;
                            Refresh();

                            IsWorking = false;
                        }, 
                        (x) => { return VerificaAbilitazione(); });

                return leggiCommand;
            }
        }

        public override RelayCommand SalvaCommand
        {
            get
            {
                if (scriviCommand == null)
                    scriviCommand = new RelayCommand((x) => 
                        { 
                            IsWorking = true;
                            // Writes every section (Tutto); the two commands below differ only in
                            // the section they pass.
                            SchedaManager.Scrivi(ItemCorrente, TipoLetturaScrittura.Tutto);
                            ItemCorrente = ItemCorrente; 
                            IsWorking = false;
                        }, 
                        (x) => { return VerificaAbilitazione(); });

                return scriviCommand;
            }
        }
        public RelayCommand SalvaCentraleCommand
        {
            get
            {
                if (scriviCentrale == null)
                    scriviCentrale = new RelayCommand((x) =>
                    {
                        IsWorking = true;
                        SchedaManager.Scrivi(ItemCorrente, TipoLetturaScrittura.Centrale);
                        ItemCorrente = ItemCorrente;
                        IsWorking = false;
                    },
                        (x) => { return VerificaAbilitazione(); });

                return scriviCentrale;
            }
        }
        public RelayCommand SalvaRiceventeCommand
        {
            get
            {
                if (scriviRicevente == null)
                    scriviRicevente = new RelayCommand((x) =>
                    {
                        IsWorking = true;
                        SchedaManager.Scrivi(ItemCorrente, TipoLetturaScrittura.Ricevente);
                        ItemCorrente = ItemCorrente;
                        IsWorking = false;
                    },
                        (x) => { return VerificaAbilitazione(); });

                return scriviRicevente;
            }
        }

        public void RollBack()
        {
        }
        
        public RelayCommand UProgLeggiCommand
        {
            get
            {
                if (uprogLeggiCommand == null)
                    uprogLeggiCommand = new RelayCommand((x) =>
                    {
                        IsWorking = true;
                        // This is enabled whenever the view model is idle with an item, without
                        // checking the board power or the programmer connection.
                        TipoErroreScheda res = ModelsManager.UProgModel.Leggi(ItemCorrente.Ricevente);
                        // Any result other than NoErrori shows an error: the mapping text for
                        // UProgErroreMappatura and the connection text for every other failure. On
                        // failure the item is not reassigned, so ItemUltimaLettura keeps its
                        // earlier snapshot.
                        if (res != TipoErroreScheda.NoErrori)
                        {
                            string errore = Testi.ExceptionConnessione;
                            if (res == TipoErroreScheda.UProgErroreMappatura)
                                errore = Testi.ExceptionMappatura;
                            ErroreManager.Errore(errore);
                        }
                        else
                        {                            
                            ItemCorrente = ItemCorrente;
                            Refresh();                                                        
                        }
                        IsWorking = false;

                    }, (x) => { return !IsWorking && ItemCorrente != null; });

                return uprogLeggiCommand;
            }
        }

        public RelayCommand UProgScriviCommand
        {
            get
            {
                if (uprogScriviCommand == null)
                    uprogScriviCommand = new RelayCommand((x) =>
                    {
                        IsWorking = true;
                        // Only a successful write stores the item's plant through StorageManager.
                        // Either way, only ItemCorrente is notified, not the derived lists, and
                        // the snapshot is not renewed.
                        TipoErroreScheda res = ModelsManager.UProgModel.Scrivi(ItemCorrente.Ricevente);
                        if (res != TipoErroreScheda.NoErrori)
                        {
                            string errore = Testi.ExceptionConnessione;
                            if (res == TipoErroreScheda.UProgErroreMappatura)
                                errore = Testi.ExceptionMappatura;
                            ErroreManager.Errore(errore);
                        }
                        else
                        {
                            StorageManager.Salva(ItemCorrente.Impianto);
                        }
                        RaiseChanged("ItemCorrente");
                        IsWorking = false;
                    }, (x) => { return !IsWorking && ItemCorrente != null; });

                return uprogScriviCommand;
            }
        }
        
        /// <summary>
        /// True only when UProg reports a connection, an item is selected and its plant is of type
        /// M_MGR; without a connection the item is never inspected.
        /// </summary>
        public bool UProgReadWrite
        {
            get 
            {
                if (!ModelsManager.UProgModel.IsConnesso)
                    return false;

                return ItemCorrente != null && ItemCorrente.Impianto.Tipo == TipoImpianto.M_MGR;
            }
        }

        public bool UProgConnesso
        {
            get
            {
                // Read live on each get; this class raises no change notification for it, so views
                // see a new value only when they query it again.
                return ModelsManager.UProgModel.IsConnesso;
            }
        }
    }
}
