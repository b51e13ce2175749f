/*
 * Wraps one installation and its boards for the UI. Most commands set IsWorking, call a manager to
 * reach the devices or storage, clear the flag and then call Refresh so the board list is loaded
 * again. Setting ItemCorrente copies its Schede into the child SchedaViewModel, and IsWorking is
 * mirrored into that child, so a busy child also blocks this model's commands, whose can-run
 * checks test !IsWorking. Saving happens in two steps: SalvaOffline validates and stores the
 * installation locally and stamps edited boards, and SalvaCommand later writes only those stamped
 * boards to the devices. Every command except DiscoveryCommand needs ItemCorrente to be set, while
 * DiscoveryCommand fills Items with the installations that are available.
 */
using System;
using System.Diagnostics;
using System.Linq;

using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.Manager;
using TELVIDEX.Ubase.UI.Controls.Models;
using TELVIDEX.Ubase.Utility;
using TELVIDEX.Ubase.Traduzioni;

using TELVIDEX.Ubase.UI.Controls.Managers;

using Application = Android.App.Application;
using System.Collections.Generic;
using Activity = Android.App.Activity;


namespace TELVIDEX.Ubase.UI.ViewModel
{
    /// <summary>
    /// View model for an installation. Its board list lives in a child SchedaViewModel, and the
    /// busy state is shared with that child.
    /// </summary>
    public class ImpiantoViewModel : ViewModelBase<Impianto>
    {
        public override Entita.Impianto ItemCorrente
        {
            get
            {
                return base.ItemCorrente;
            }
            set
            {
                base.ItemCorrente = value;
                // A null value leaves the child's previous board list in place, so clearing the
                // item does not empty the boards.
                if (value != null) schedaModel.Items = value.Schede;
            }
        }

        readonly SchedaViewModel schedaModel = new SchedaViewModel();
        public SchedaViewModel SchedaModel
        {
            get { return schedaModel; }
        }

        /// <summary>
        /// Busy counts when either this model or the board model is working, and setting the value
        /// sets both.
        /// </summary>
        public override bool IsWorking
        {
            get
            {
                if (!base.IsWorking && schedaModel != null) return schedaModel.IsWorking;
                return base.IsWorking;
            }
            set
            {
                base.IsWorking = value;
                schedaModel.IsWorking = value;
                RaiseChanged("IsWorking");
                RaiseChanged("IsWorking");
            }
        }

        public override void Refresh()
        {
            // Assigning the item to itself runs the setter again and reloads the board list.
            // Refresh throws when ItemCorrente is null.
            ItemCorrente = ItemCorrente;
            if (ItemCorrente.Schede != null)
            {
                // A copy is assigned, so the child holds a separate list instance from
                // ItemCorrente.Schede. When Schede is null, the setter's assignment of null
                // remains.
                schedaModel.Items = new List<Scheda>(ItemCorrente.Schede);

            }

            base.Refresh();
        }

        public Boolean IsLoggedin
        {
            get
            {
                // With no current item this is false rather than throwing.
                return ItemCorrente != null && ItemCorrente.IsLogged;
            }
        }


        private RelayCommand leggiCommand;
        public override RelayCommand LeggiCommand
        {
            get
            {
                if (leggiCommand == null)
                    leggiCommand = new RelayCommand(x =>
                    {
                        IsWorking = true;
                        // The value passed here is always true, because the getter returns
                        // base.IsWorking, which was set just above.
                        ImpiantoManager.LeggiInfo(ItemCorrente, IsWorking);
                        IsWorking = false;
                        Refresh();
                    }, x => (!IsWorking && ItemCorrente != null));
                return leggiCommand;
            }
        }

        private RelayCommand salvaCommand;
        public override RelayCommand SalvaCommand
        {
            get
            {
                if (salvaCommand == null)
                    salvaCommand = new RelayCommand(x =>
                    {
                        IsWorking = true;
                        Boolean salva = false;
                        // Only boards modified after their last read are written. The installation
                        // is stored only when at least one write succeeded.
                        foreach (var s in ItemCorrente.Schede.Where(sx => sx.SysUltimaModifica > sx.SysUltimaLettura))
                            if (SchedaManager.Scrivi(s)) salva = true;
                        
                        // When every write fails, or no board is stamped, nothing is stored
                        // locally.
                        if (salva) 
                            StorageManager.Salva(ItemCorrente);

                        IsWorking = false;
                        Refresh();
                    }, x => (!IsWorking && ItemCorrente != null));
                return salvaCommand;
            }
        }

        private RelayCommand discoverySchedeCommand;
        public RelayCommand DiscoverySchedeCommand
        {
            get
            {
                if (discoverySchedeCommand == null)
                    discoverySchedeCommand = new RelayCommand(x =>
                    {
                        IsWorking = true;
                        // Scans network addresses 0 to 120. A true parameter also reads every
                        // board that was found.
                        ImpiantoManager.DiscoveryRete(ItemCorrente, 0, 120);
                        // The command parameter is converted to a bool, so the caller chooses
                        // whether to scan only or to scan and read.
                        if (Funzioni.Converter.ToBoolean(x))
                            foreach (var s in ItemCorrente.Schede)
                                SchedaManager.Leggi(s);

                        IsWorking = false;
                        Refresh();
                    }, x => (!IsWorking && ItemCorrente != null));
                return discoverySchedeCommand;
            }
        }

        private RelayCommand disconnettiCommand;
        public RelayCommand DisconnettiCommand
        {
            get
            {
                if (disconnettiCommand == null)
                    disconnettiCommand = new RelayCommand(x =>
                    {
                        IsWorking = true;
                        ImpiantoManager.Disconnetti(ItemCorrente);
                        IsWorking = false;
                        Refresh();
                    }, x => (!IsWorking && ItemCorrente != null));
                return disconnettiCommand;
            }
        }

        private RelayCommand discoveryCommand;
        public virtual RelayCommand DiscoveryCommand
        {
            get
            {
                if (discoveryCommand == null)
                    discoveryCommand = new RelayCommand(param =>
                    {
                        IsWorking = true;
                        // The list is cleared before the lookup, so a null result from
                        // GetDisponibili leaves it empty instead of showing installations from an
                        // earlier discovery.
                        if (Items != null)
                            Items.Clear();

                        var disponibili = ImpiantoManager.GetDisponibili(TipoImpianto.System);
                        if (disponibili!=null)
                            Items = disponibili.ToList();

                        // The cache is cleared after each discovery so that data from earlier
                        // installations is not reused.
                        TELVIDEX.Ubase.Manager.CacheManager.Clear();
                        IsWorking = false;
                    }, x => (!IsWorking));
                return discoveryCommand;
            }
        }

        private RelayCommand loginCommand;
        public RelayCommand LoginCommand
        {
            get
            {
                if (loginCommand == null)
                    loginCommand = new RelayCommand(param =>
                    {
                        IsWorking = true;
                        // The flag is cleared before the attempt, so a failed login never keeps a
                        // logged state from an earlier session.
                        ItemCorrente.IsLogged = false;
                        var r = ImpiantoManager.Login(ItemCorrente);
                        if (r == TipoRispostaLogin.Ok)
                            ItemCorrente.IsLogged = true;
                        else
                        {
                            // A failed login also closes the connection to the installation.
                            ImpiantoManager.Disconnetti(ItemCorrente);
                            // After a failed login the command is dropped, so the next access
                            // creates a new instance.
                            loginCommand = null;
                        }
                        IsWorking = false;
                    }, x => (!IsWorking && ItemCorrente != null));
                return loginCommand;
            }
        }

        private RelayCommand stampaCommand;
        public RelayCommand StampaCommand
        {
            get
            {
                if (stampaCommand == null)
                    stampaCommand = new RelayCommand(param =>
                    {
                        // This command does not check IsWorking, so printing stays available
                        // during other commands.
                        System.Windows.Controls.StampaPage.Mostra(TipoOggetto.Impianto);
                    }, x => (ItemCorrente != null));
                return stampaCommand;
            }
        }

        internal bool SalvaOffline(Activity context)
        {
            // Saves the current installation and gives the same result as the overload that takes
            // an item.
            return SalvaOffline(context, ItemCorrente);
        }
        internal bool SalvaOffline(Activity context, Impianto item)
        {

            // Returns the validation result, but nothing is saved in demo mode.
            Boolean rit = Ubase.Manager.ValidazioneManager.Valida(item);
            // This overload calls the same validator again, so rit and isvalido come from two runs
            // of ValidazioneManager.Valida on the same item.
            var isvalido = Valida(item, context);
            if (isvalido && !ProgramManager.IsDemo)
                StorageManager.Salva(item);
            return rit;
        }

        internal bool SalvaOffline(Activity context, Scheda scheda)
        {
            // The whole installation that owns the board is validated, not only the board.
            var isvalido = Valida(scheda.Impianto, context);
            if (isvalido)
            {
                // Marks the board as modified, so SalvaCommand will later write it to the device.
                scheda.SysUltimaModifica = DateTime.Now;
                if (!ProgramManager.IsDemo)
                    TELVIDEX.Ubase.Manager.StorageManager.Salva(scheda.Impianto);
            }

            if (isvalido)
                SchedaModel.ItemCorrente = SchedaModel.ItemCorrente;

            // In demo mode the result still reports validity, even though nothing was stored.
            return isvalido;
        }

        public Boolean Valida(Activity context)
        {
            return Valida(ItemCorrente, context);
        }
        public Boolean Valida(Impianto i, Activity context)
        {
            // The activity is not passed to the validator, so the result depends only on the
            // installation.
            return TELVIDEX.Ubase.Manager.ValidazioneManager.Valida(i);
        }
    }
}
