/*
 * A plain holder, with no change notification, for edit selections and flags; ProgramManager keeps
 * one shared instance.
 */
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.UI.Controls.Models;
using System;

namespace TELVIDEX.Ubase.UI.ViewModel
{
    public class EditViewModel
    {
        public Telecomando Telecomando { get; set; }
        public ParametroLogica ParametroLogica { get; set; }
        public Boolean ImpiantoSovrascrivi { get; set; }
        public Boolean ImpiantoLeggi { get; set; }
    }      
}
