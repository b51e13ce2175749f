/*
 * A generic view model holds a list of OggettoBase-derived items and a current item, and raises
 * PropertyChanged so bound views reread them. Aggiungi gives an item an ID if it has none, appends
 * it, then re-announces every public property through Refresh. EliminaCommand removes the current
 * item and swaps in a copied list, so the Items setter fires. The nested RelayCommand hands its
 * action to ThreadManager.Start. When the action returns, it calls an optional callback and hides
 * the current progress indicator on the activity's UI thread.
 */
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.Manager;
using TELVIDEX.Ubase.Utility;
using TELVIDEX.Android.Utility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
namespace TELVIDEX.Ubase.UI.Controls.Models
{
    public class ViewModelBase<T> : INotifyPropertyChanged where T : OggettoBase
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public void RaiseChanged(string proprieta)
        {
            // With no subscribers attached, the notification is skipped.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(proprieta));
        }
        private bool isWorking;
        public virtual bool IsWorking
        {
            get
            {
                return this.isWorking;
            }
            set
            {
                this.isWorking = value;
                RaiseChanged("IsWorking");
            }
        }

        public virtual void Refresh()
        {
            // GetType returns the runtime type, so public properties declared in subclasses are
            // announced too, along with IsWorking, ItemCorrente, Items and the three command
            // properties declared here.
            foreach (PropertyInfo proprieta in this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                RaiseChanged(proprieta.Name);
            }
        }
        private T item;
        public virtual T ItemCorrente
        {
            get
            {
                return item;
            }
            set
            {
                item = value;
                RaiseChanged("ItemCorrente");
            }
        }
        private List<T> items;
        public virtual List<T> Items
        {
            get
            {
                return this.items;
            }
            set
            {
                this.items = value;
                RaiseChanged("Items");
            }
        }
        /// <summary>
        /// The base returns no command. A subclass overrides this to provide one.
        /// </summary>
        public virtual RelayCommand SalvaCommand
        {
            get
            {
                return null;
            }
        }
        public virtual RelayCommand LeggiCommand
        {
            get
            {
                return null;
            }
        }
        public void Aggiungi(T i)
        {
            // An ID of zero counts as unassigned and is replaced with the value from
            // Funzioni.GetGuid. Items must already hold a list, or Add throws a
            // NullReferenceException.
            if (i.ID == 0)
            {
                i.ID = Funzioni.GetGuid();
            }
            this.Items.Add(i);
            this.Refresh();
        }
        protected RelayCommand eliminaCommand;
        public RelayCommand EliminaCommand
        {
            get
            {
                if (this.eliminaCommand == null)
                {
                    this.eliminaCommand = new RelayCommand(x =>
                    {
                        this.Items.Remove(this.ItemCorrente);
                        // Remove changes the list in place without raising anything. Assigning a
                        // new copy goes through the Items setter, which raises "Items" and hands
                        // bindings a fresh reference.
                        this.Items = new List<T>(this.Items);
                    },
                    i =>
                    {
                        // Deleting is only possible while an item is selected.
                        return this.ItemCorrente != null;
                    });
                }
                return this.eliminaCommand;
            }
        }


        public class RelayCommand
        {
            readonly Action<object> _execute;
            readonly Predicate<object> _canExecute;
            public RelayCommand(Action<object> execute)
                : this(execute, null)
            {
            }

            public RelayCommand(Action<object> execute, Predicate<object> canExecute)
            {
                if (execute == null)
                    return;

                _execute = execute;
                _canExecute = canExecute;
            }
            [System.Diagnostics.DebuggerStepThrough]
            public bool CanExecute(object parameter)
            {
                // Without a predicate the command is always executable.
                return _canExecute == null ? true : _canExecute(parameter);
            }
            public void Execute()
            {
                this.Execute(null);
            }
            public void Execute(object parameter)
            {
                this.Execute(parameter, null);
            }
            /// <summary>
            /// The callback and the progress hide run only after _execute has returned. The
            /// callback runs first, then the hide, both on the UI thread of
            /// ProgramManagerBase.ActivityCorrente.
            /// </summary>
            public void Execute(object parameter, Action quandoFinisce)
            {
                ThreadManager.Start(new System.Action(() =>
                {
                    _execute(parameter);
                    ProgramManagerBase.ActivityCorrente.RunOnUiThread(new System.Action(() =>
                    {
                        if (quandoFinisce != null)
                            quandoFinisce();
                        if (ProgramManagerBase.ProgressCorrente != null)
                            ProgramManagerBase.ProgressCorrente.Hide();
                    }));
                }));
            }
        }
    }
}
