/*
 * Reads a board's diagnostics through SchedaManager and exposes them for binding: input and output
 * states, alarms, motor count and a history of readings for two motors. InitIngressiUscite must
 * run first, since it sets the Ingressi and Uscite collections that Leggi iterates and updates in
 * place. Each Leggi also passes both motors' readings to SalvaValore, which appends them to a
 * per-motor queue while dropping repeats. IsWorking disables the commands while a read runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.Manager;
using TELVIDEX.Ubase.Traduzioni;
using TELVIDEX.Ubase.UI.Controls.Models;
using TELVIDEX.Ubase.Utility;


namespace TELVIDEX.Ubase.UI.ViewModel
{
    public class DiagnosticaViewModel : ViewModelBase<Diagnostica>
    {
        public Scheda Scheda { get; set; }
        private IEnumerable<DiagnosticaIngresso> ingressi;
        public IEnumerable<DiagnosticaIngresso> Ingressi
        {
            get
            {
                return ingressi;
            }
            set
            {
                ingressi = value;
                RaiseChanged("Ingressi");
            }
        }
        private IEnumerable<DiagnosticaUscita> uscite;
        public IEnumerable<DiagnosticaUscita> Uscite
        {
            get
            {
                return uscite;
            }
            set
            {
                uscite = value;
                RaiseChanged("Uscite");
            }
        }

        private RelayCommand leggiCommand;
        public override RelayCommand LeggiCommand
        {
            get
            {
                // Enabled only when idle and an item is loaded; a read that returns null leaves
                // ItemCorrente null, which keeps this command and the alarms command disabled
                // until ItemCorrente is set again.
                if (leggiCommand == null)
                    leggiCommand = new RelayCommand(x => Leggi(), x => (!IsWorking && ItemCorrente != null));
                return leggiCommand;
            }
        }

        private RelayCommand leggiAllarmiCommand;
        public RelayCommand LeggiAllarmiCommand
        {
            get
            {
                if (leggiAllarmiCommand == null)
                    leggiAllarmiCommand = new RelayCommand(x =>
                    {
                        // The null check comes before IsWorking is set, so a null Scheda does not
                        // leave the command disabled.
                        if (Scheda == null) return;
                        IsWorking = true;
                        SchedaManager.GetAllarmi(Scheda);
                        // Allarmi reads Scheda.Centrale.Allarmi on each get, so this notification
                        // makes bindings fetch it again after SchedaManager.GetAllarmi.
                        RaiseChanged("Allarmi");
                        IsWorking = false;
                    }, x => (!IsWorking && ItemCorrente != null));
                return leggiAllarmiCommand;
            }
        }

        /// <summary>
        /// Null when Scheda or its Centrale is null; MotoriCollegati falls back to 0 the same way.
        /// </summary>
        public IEnumerable<Allarme> Allarmi
        {
            get
            {
                if (Scheda != null && Scheda.Centrale != null)
                    return Scheda.Centrale.Allarmi;
                else
                    return null;
            }
        }

        public int MotoriCollegati
        {
            get
            {
                if (Scheda != null && Scheda.Centrale != null)
                    return Scheda.Centrale.MotoriCollegati;
                else return 0;
            }
        }

        readonly Queue<DiagnosticaMotore> codaM1 = new Queue<DiagnosticaMotore>();
        public Queue<DiagnosticaMotore> Motore1Valori
        {
            get { return codaM1; }
        }

        readonly Queue<DiagnosticaMotore> codaM2 = new Queue<DiagnosticaMotore>();
        public Queue<DiagnosticaMotore> Motore2Valori
        {
            get { return codaM2; }
        }

        public bool IsAttiva { get; set; }

        public void InitIngressiUscite()
        {
            ItemCorrente = SchedaManager.GetDiagnostica(Scheda);
            if (ItemCorrente != null)
            {
                Ingressi = ItemCorrente.Ingressi;
                Uscite = ItemCorrente.Uscite;
                TraduzioniManager.Traduci(ItemCorrente);
            }
        }

        /// <summary>
        /// Returns false without reading when there is no Scheda or a read is already running, and
        /// after a null read, resetting IsWorking before it returns.
        /// </summary>
        public Boolean Leggi()
        {
            if (Scheda == null) return false;
            if (IsWorking) return false;

            IsWorking = true;
            ItemCorrente = SchedaManager.GetDiagnostica(Scheda);
            if (ItemCorrente == null) { IsWorking = false; return false; }
            SalvaValore(ItemCorrente.Motore1, codaM1, ref ugualiM1);
            SalvaValore(ItemCorrente.Motore2, codaM2, ref ugualiM2);

            // Only Attivo is copied, onto the existing objects matched by Nome, so bound items
            // keep their identity; an item with no match in the new reading keeps its previous
            // state.
            foreach (var i in Ingressi)
            {
                if (ItemCorrente != null)
                {
                    var s = ItemCorrente.Ingressi.FirstOrDefault(y => y.Nome == i.Nome);
                    if (s != null)
                        i.Attivo = s.Attivo;
                }
            }
            foreach (var i in Uscite)
            {
                if (ItemCorrente != null)
                {
                    var s = ItemCorrente.Uscite.FirstOrDefault(y => y.Nome == i.Nome);
                    if (s != null)
                        i.Attivo = s.Attivo;
                }
            }
            IsWorking = false;
            return true;
        }

        /// <summary>
        /// The first reading is always queued. After that, a reading at an intermediate position
        /// (not 0 or 100) resets uguali and is dropped only if it equals the last one. A reading
        /// that repeats the last end position 0 or 100 is counted, and from the eighth repeat on it
        /// is dropped, so a motor resting at an end stop adds at most seven duplicates.
        /// </summary>
        private void SalvaValore(DiagnosticaMotore mot, Queue<DiagnosticaMotore> coda, ref int uguali)
        {
            if (coda.Count == 0) coda.Enqueue(mot);
            else
                if (coda.Count > 0)
                {
                    var last = coda.Last();
                    if (mot.Posizione != 0 && mot.Posizione != 100) uguali = 0;
                    if (last.Posizione == mot.Posizione)
                    {
                        if (mot.Posizione != 0 && mot.Posizione != 100) return;
                        else
                        {
                            uguali++;
                            if (uguali > 7) return;
                        }
                    }
                    // Ritorno is true for a move to a lower position or a repeat: last 60 and new
                    // 40 give true, while 60 to 80 gives false.
                    mot.Ritorno = mot.Posizione <= last.Posizione;
                    coda.Enqueue(mot);
                    Console.Write("Diag MOT :" + mot);
                    LogManager.Write("Diag MOT :" + mot, true);
                }
        }
        /// <summary>
        /// One repeat counter per motor, so readings from one motor do not reset or advance the
        /// count for the other.
        /// </summary>
        int ugualiM1 = 0, ugualiM2 = 0;
    }
}
