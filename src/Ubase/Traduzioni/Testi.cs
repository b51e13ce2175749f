/*
 * Keeps Testi's texts as public static String auto-properties; each starts null, accepts any
 * value, null or empty included, without checks, and once set is shared by every reader in the
 * process. A value read before assignment is null. Concatenation with + or string interpolation
 * turns that null into an empty string, but calling a member on it, such as Length or ToUpper,
 * throws NullReferenceException.
 */
using System;

namespace TELVIDEX.Ubase.Traduzioni
{
    /// <summary>
    /// Testi is an ordinary class, so it can be instantiated, but an instance holds no state; every
    /// property is reached as Testi.Name.
    /// </summary>
    public class Testi
    {
        /// <summary>
        /// Reassigning a property replaces the whole reference; since String is immutable, code
        /// that already read the old value keeps the old text.
        /// </summary>
        public static String Accesa { get; set; }

        public static String Aggiornamento { get; set; }

        public static String Aggiungi { get; set; }

        public static String Allarme { get; set; }

        public static String Allarmi { get; set; }

        public static String Anagrafica { get; set; }

        /// <summary>
        /// Testi.Annulla and CloudString.Annulla are two separate slots; a value put in one isn't
        /// visible through the other.
        /// </summary>
        public static String Annulla { get; set; }

        public static String Antiaggressione { get; set; }

        public static String Apertura { get; set; }

        public static String ApriVersione { get; set; }

        public static String ApriVersioneDescrizione { get; set; }

        public static String Archivio { get; set; }

        public static String Attiva { get; set; }

        public static String Attivazione { get; set; }

        public static String AttivazioneCorretta { get; set; }

        public static String AttivazioneErrore { get; set; }

        public static String AttivazioneTempoScaduto { get; set; }

        public static String Avanti { get; set; }

        public static String Avvio { get; set; }

        public static String Bar { get; set; }

        public static String Benvenuto { get; set; }

        public static String Bistabile { get; set; }

        public static String Cambia { get; set; }

        public static String CapacitaEeprom { get; set; }

        public static String Capienza { get; set; }

        public static String Caricamento { get; set; }

        public static String Centrale { get; set; }

        public static String Cerca { get; set; }

        public static String CheckConnettivita { get; set; }

        public static String Chiusura { get; set; }

        public static String Citta { get; set; }

        public static String ClearValori { get; set; }

        public static String Clona { get; set; }

        public static String Cloni { get; set; }

        public static String Close { get; set; }

        public static String CodiceCD { get; set; }

        public static String CodiceComunita { get; set; }

        public static String CodiceRicevitore { get; set; }

        public static String CodiceSbagliato { get; set; }

        public static String Comandi { get; set; }

        public static String Comando { get; set; }

        public static String Comando2ChRadio { get; set; }

        public static String ComandoClose { get; set; }

        public static String ComandoInvia { get; set; }

        public static String ComandoOpen { get; set; }

        public static String ComandoPedonale { get; set; }

        public static String ComandoRipeti { get; set; }

        public static String ComandoTest { get; set; }

        public static String Conferma { get; set; }

        public static String ConfermaDisabilita { get; set; }

        public static String ConfermaEliminazione { get; set; }

        public static String ConfermaSovrascrivereSito { get; set; }

        public static String ConfermaUscita { get; set; }

        public static String Connessione { get; set; }

        public static String ConnettereUprog { get; set; }

        public static String Connettore { get; set; }

        public static String ConsoleMostra { get; set; }

        public static String ContinuaLettura { get; set; }

        public static String ContinuaLetturaDescrizione { get; set; }

        public static String ControlloAccessi { get; set; }

        public static String Copia { get; set; }

        public static String Corrente { get; set; }

        public static String DataManutenzione { get; set; }

        public static String DataManutenzioneGiorni { get; set; }

        public static String DataManutenzioneProssima { get; set; }

        public static String DefaultCloni { get; set; }

        public static String Descrizione { get; set; }

        public static String Destinazione { get; set; }

        public static String Dettagli { get; set; }

        public static String Diagnostica { get; set; }

        public static String Disabilitato { get; set; }

        public static String Disconnessione { get; set; }

        public static String Discovery { get; set; }

        public static String DiscoveryBackground { get; set; }

        public static String DiscoveryImpianti { get; set; }

        public static String DiscoveryImpiantiID { get; set; }

        public static String DiscoveryRete { get; set; }

        public static String Dispositivi { get; set; }

        public static String Elimina { get; set; }

        public static String Errore { get; set; }

        public static String ErroreValidaImpianto { get; set; }

        public static String Esci { get; set; }

        public static String Esporta { get; set; }

        public static String EsportazioneOk { get; set; }

        public static String Etichetta { get; set; }

        public static String EulaCondizioni { get; set; }

        /// <summary>
        /// The Exception-prefixed members are plain String properties, not exception types.
        /// Throwing with one means passing its text to an exception constructor; a System.Exception
        /// built with a null message reports the default message instead.
        /// </summary>
        public static String ExceptionAnnulla { get; set; }

        public static String ExceptionAttivazione { get; set; }

        public static String ExceptionAttivazioneConnessione { get; set; }

        public static String ExceptionConnessione { get; set; }

        public static String ExceptionConnettore { get; set; }

        public static String ExceptionInternet { get; set; }

        public static String ExceptionLogin { get; set; }

        public static String ExceptionLoginTentativi { get; set; }

        public static String ExceptionMappatura { get; set; }

        public static String ExpireDemo { get; set; }

        public static String FineDemo { get; set; }

        public static String Frequenza { get; set; }

        public static String HomePage { get; set; }

        public static String IDCentraleAssociata { get; set; }

        public static String Identificativo { get; set; }

        public static String IgnoraSovrascrivi { get; set; }

        public static String Impianti { get; set; }

        public static String ImpiantiGestisci { get; set; }

        public static String ImpiantiNelleVicinanze { get; set; }

        public static String ImpiantiVicinanze { get; set; }

        public static String Impianto { get; set; }

        public static String ImpiantoStato { get; set; }

        public static String Importa { get; set; }

        public static String Impostazioni { get; set; }

        public static String Indice { get; set; }

        public static String Indietro { get; set; }

        public static String Indirizzo { get; set; }

        public static String Informazioni { get; set; }

        public static String Ingressi { get; set; }

        public static String Leggi { get; set; }

        public static String Lettura { get; set; }

        public static String Libera { get; set; }

        public static String Lingua { get; set; }

        public static String Locazione { get; set; }

        public static String Logica { get; set; }

        public static String Logiche { get; set; }

        public static String Login { get; set; }

        public static String LoginInCorso { get; set; }

        public static String MacNonTrovato { get; set; }

        public static String Manovre { get; set; }

        public static String ManovreAllaUltimaManutenzione { get; set; }

        public static String ManovreManutenzione { get; set; }

        public static String Manutenzione { get; set; }

        public static String Massimo { get; set; }

        public static String Minimo { get; set; }

        public static String Modifica { get; set; }

        public static String Monostabile { get; set; }

        public static String Motore { get; set; }

        public static String Motori { get; set; }

        public static String MotoriCollegati { get; set; }

        public static String Necessario { get; set; }

        public static String Nessuno { get; set; }

        public static String Nome { get; set; }

        public static String NonCorretto { get; set; }

        public static String NumeroManovra { get; set; }

        public static String NuovaAttivazione { get; set; }

        public static String Nuovo { get; set; }

        public static String NuovoRicevente { get; set; }

        public static String OfflineBottone { get; set; }

        public static String OfflineGestisci { get; set; }

        public static String Open { get; set; }

        /// <summary>
        /// This property shares its name with the Parametri class in the same namespace. Within
        /// Testi the simple name Parametri binds to this property, so reaching the class from here
        /// takes a qualified name such as TELVIDEX.Ubase.Traduzioni.Parametri.
        /// </summary>
        public static String Parametri { get; set; }

        public static String ParametriLimiti { get; set; }

        public static String Parametro { get; set; }

        public static String Password { get; set; }

        public static String PasswordCambia { get; set; }

        public static String PasswordCambiaTitolo { get; set; }

        /// <summary>
        /// PasswordConfema and PasswordConferma are two distinct properties that differ by one
        /// letter; each holds its own value, so text assigned to one is not returned by the other.
        /// </summary>
        public static String PasswordConfema { get; set; }

        public static String PasswordConferma { get; set; }

        public static String PasswordCorrente { get; set; }

        public static String PasswordNonCoincide { get; set; }

        public static String PasswordNonCorrente { get; set; }

        public static String PasswordNulla { get; set; }

        public static String PasswordNuova { get; set; }

        public static String Pedonale { get; set; }

        public static String Porta { get; set; }

        public static String Posizione { get; set; }

        public static String Proprietario { get; set; }

        public static String QuasiSatura { get; set; }

        public static String Ricevente { get; set; }

        public static String RichiestaAttivazione { get; set; }

        public static String Richiesto { get; set; }

        public static String PasswordRicorda { get; set; }

        public static String SaltaLogin { get; set; }

        public static String Salva { get; set; }

        public static String SalvataggioOk { get; set; }

        public static String SalvataggioPresente { get; set; }

        public static String SalvataggioTrovato { get; set; }

        public static String Satura { get; set; }

        public static String Scheda { get; set; }

        public static String Scrittura { get; set; }

        public static String Scrivi { get; set; }

        public static String SelezionaTutto { get; set; }

        public static String SerialNumber { get; set; }

        public static String SerialNumberFinale { get; set; }

        public static String SerialNumberIniziale { get; set; }

        public static String Sito { get; set; }

        public static String SitoEsistente { get; set; }

        public static String Soglia { get; set; }

        public static String SoloRiceventi { get; set; }

        public static String Sorgente { get; set; }

        public static String Sostituisci { get; set; }

        public static String SovraScrivere { get; set; }

        public static String SovraScrivereSito { get; set; }

        public static String Spenta { get; set; }

        public static String Stampa { get; set; }

        public static String Start { get; set; }

        public static String StartEsterno { get; set; }

        public static String StartInterno { get; set; }

        public static String Statistiche { get; set; }

        public static String Stato { get; set; }

        public static String Stop { get; set; }

        public static String SyncDettagli { get; set; }

        public static String SyncNessuna { get; set; }

        public static String SysUltimaLettura { get; set; }

        public static String SysUltimaModifica { get; set; }

        public static String Tasti { get; set; }

        /// <summary>
        /// Tasto1 to Tasto4, and Uscita1 to Uscita4 below, are fixed separate slots with no
        /// indexer. Choosing one from a 1-based number means naming it directly or building the
        /// name for reflection: "Tasto" + 4 finds Tasto4, while "Tasto" + 0 or "Tasto" + 5 finds
        /// none.
        /// </summary>
        public static String Tasto1 { get; set; }

        public static String Tasto2 { get; set; }

        public static String Tasto3 { get; set; }

        public static String Tasto4 { get; set; }

        public static String Telecomandi { get; set; }

        public static String Telecomando { get; set; }

        public static String TelecomandoAggiungi { get; set; }

        public static String TelecomandoAttuali { get; set; }

        public static String TelecomandoNumero { get; set; }

        public static String Temporizzata { get; set; }

        public static String TrasferisciImpianto { get; set; }

        public static String TrasferisciImpiantoDescrizione { get; set; }

        public static String Unibase { get; set; }

        public static String UProg { get; set; }

        public static String UProgOperazioni { get; set; }

        public static String Uscita1 { get; set; }

        public static String Uscita2 { get; set; }

        public static String Uscita3 { get; set; }

        public static String Uscita4 { get; set; }

        public static String Uscite { get; set; }

        public static String Username { get; set; }

        public static String Uservice { get; set; }

        public static String Valore { get; set; }

        public static String Valori { get; set; }

        public static String Velocita { get; set; }

        public static String Versione { get; set; }

        public static String VersioneUlink { get; set; }

        public static String Visualizza { get; set; }

        /// <summary>
        /// Barriera through PortaSliding are eight more independent slots; like every member here
        /// they have no default, so each reads null until it is assigned.
        /// </summary>
        public static String Barriera { get; set; }

        public static String CancelloBattente { get; set; }

        public static String CancelloScorrevole { get; set; }

        public static String Dissuasore { get; set; }

        public static String PortaAutomatica { get; set; }

        public static String PortadaGarage { get; set; }

        public static String PortaIndustriale { get; set; }

        public static String PortaSliding { get; set; }
    }
}
