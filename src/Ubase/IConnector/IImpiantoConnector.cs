using System;
using System.Collections.Generic;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.IConnector.Entita;

namespace TELVIDEX.Ubase.IConnector
{
    public delegate void ProgressHandler(Impianto impianto, int i, int max, string msg);

    public enum Comando
    {
        InviaPassword,
        LeggiEEprom,
        ComandoDiretto,
        Chiudi,
        ScriviEEprom,
        InfoScheda,
        DiscoveryRete,
        StatoConnessione,
        ImpiantoID,
        LeggiSenzaScrivere,
        Diagnostica,
        InfoConnettore,
        ReqIndiceCrypt,
        Start,
        Stop,
        Open,
        Close,
        Pedonale,
        ChRadio,
        LimitiParametriLogiche,
        Reset,
        AzioneUprog,        //apre la specifica di TELVIDEX UProg
        AzioneCustom,
        Lettura = LeggiEEprom,
        Scrittura = ScriviEEprom,
        Login = InviaPassword,
        IDImpianto = ImpiantoID,
        Init = InfoScheda,
        CentraleConnettore = InfoConnettore,
        CentraleVersione = LeggiSenzaScrivere,  //non viene inviato, si legge solo quanto in attesa
        ParametriLimiti = LimitiParametriLogiche,
        Uprog = AzioneUprog,
        Disconnessione = Chiudi,
        Comando0x14 = Reset,                    //Reset vale 0x14
        Apertura1 = Start,
        Apertura2 = Open,
        ApriPedonale = Pedonale,
        Arresto = Stop,
        Chiusura1 = Close,
        Chiusura2 = ChRadio
    }

    public interface IImpiantoConnector
    {
        event ProgressHandler Progress;
        Guid ID { get; set; }
        bool DisabilitaProgress { get; set; }
        bool IsFunzionante { get; }
        int Ritenta { get; set; }
        int OperazioniInCorso { get; set; }
        /// <summary>
        /// Utilizzato per dare la possibilita di leggere la password per ethernet
        /// </summary>
        string PwsUri { get; set; }
        TELVIDEX.Ubase.Entita.TipoConnettore Tipo { get; }
		IList<Impianto> DiscoveryImpianti();
		IEnumerable<Scheda> DiscoveryRete(Impianto impianto, int start, int end);
        /// <summary>
        /// Connette Fisicamente ma non restituisce le eventuali operazioni di login.
        /// per ottenerle utilizzare il metodo Login
        /// </summary>
        /// <param name="impianto"></param>
        /// <returns></returns>
        bool Connetti(Impianto impianto);
        TipoRispostaLogin Login(Impianto impianto);

        /// <summary>
        /// Invia comando di scrittura e ne restituisce l'esito
        /// </summary>
        /// <param name="s"></param>
        /// <param name="tipo"></param>
        /// <returns>True se è riuscito false se non è riuscito</returns>
        bool Scrivi(Scheda s, TipoLetturaScrittura tipo);
        bool ScriviEeprom(Scheda s, string valore, EEpromRange range);
        /// <summary>
        /// Scrive sull'impianto il numero di serie nel formato ipd
        /// Es 14.7.24
        /// </summary>
        /// <param name="impianto"></param>
        void ScriviID(Impianto impianto);
        /// <summary>
        /// Esegue comando di lettura
        /// </summary>
        /// <param name="s"></param>
        void Leggi(Scheda s, TipoLetturaScrittura tipo);
        /// <summary>
        /// Le locazioni globali vanno da 0 a 2071
        /// In quanto locazioni assolute
        /// La scheda ha implementato un sistema di paginazione per lavorare sulle Eeprom, 
        /// quindi le 'locazioni' fatte di due Bytes vanno intese in base alla pagina.
        /// Queste sono le pagine delle 24 eeprom
        /// 0 → impianto
        /// 1 → diagnostica
        /// 2 → azioni
        /// 3 → limiti_parametri
        /// 4 → parametri
        /// 5 → personalizzazioni
        /// 6 → telecomandi 1-120
        /// 7 → telecomandi 121-240
        /// 8 → telecomandi 241-360
        /// 9 → telecomandi 361-480
        /// 10 → telecomandi 481-600
        /// 11 → telecomandi 601-720
        /// 12 → telecomandi 721-840
        /// L’accesso alle locazioni è di una locazione da 8 bit alla volta
        /// 
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        string LeggiEeprom(Scheda s, EEpromRange range);
        /// <summary>
        /// Utilizzato per passare parametri del connettore
        /// </summary>
        Connettore Impostazioni { get; set; }
        /// <summary>
        /// Annulla l'operazione in corso
        /// </summary>
        void AnnullaOperazione();
        /// <summary>
        /// Si disconnette
        /// </summary>
        /// <returns></returns>
        void Disconnetti();
        void Disconnetti(bool skipMessaggio);
        void Disconnetti(bool skipMessaggio, Impianto impianto);
        Scheda GetInfoScheda(Impianto impianto, int idScheda);
        long GetImpiantoID(Impianto item);
        Diagnostica GetDiagnostica(Scheda s);
        RispostaDispositivo Esegui(Scheda s, Comando comando);
        RispostaDispositivo AzioneUprog(Impianto impianto, string azione, string dati);

        /// <summary>
        /// Fa in modo che il connettore legga allarmi, parametri, manovre totali e manovre manutenzione.
        /// </summary>
        /// <param name="s"></param>
        void GetAllarmi(Scheda s);
        void GetParametri(Scheda scheda);
        void GetManovreUltimaManutenzione(Scheda scheda);
        void GetNumeroManovre(Scheda scheda);
        /// <summary>
        /// Il connettore deve creare una copia del connettore per la sessione e gestirne la persistenza campi compressi in byte
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        Connettore GetImpiantoConnettore(Impianto i);
        //trapela dei dettagli interni del connettore rischio
        void RaiseProgress(Impianto impianto, int val, int max, string messaggio);
    }
}
