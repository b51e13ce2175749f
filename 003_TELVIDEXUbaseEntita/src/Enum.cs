namespace TELVIDEX.Ubase.Entita
{
    /// <summary>
    /// These enums are persisted as XML attributes by member name, so renaming a member breaks
    /// stored data.
    /// </summary>
    public enum TipoBrand
    {
        TELVIDEX, Sacs, OeO
    }

    public enum TipoConnettore
    {
        BlueTooth,
        RS485,
        HID,
        None,
        TCP,
        Sacs
    }
    public enum TipoConnessione
    {
        Auto,
        OnDemand
    }
    public enum TipoDiagnosticaIngresso
    {
        Stop,
        StartEsterno,
        StartInterno,
        Pedonale,
        Open,
        Close,
        Timer,
        Preriscaldo,
        Phot,
        PhotOpen,
        PhotClose,
        Bar,
        FaultPhot,
        FaultPhotOpen,
        FaultPhotClose,
        FaultBar,
        SwC1,
        SwC2,
        SwO1,
        SwO2
    }
    /// <summary>
    /// Order defines the index of each input, so new members go at the end.
    /// </summary>
    public enum TipoDiagnosticaIngresso2
    {
        IC1,
        IC2,
        IC3,
        IC4,
        Safe1,
        Fault1,
        Safe2,
        Fault2,
        Safe3,
        Fault3,
        Safe4,
        Fault4,
        Safe5,
        Fault5,
        Safe6,
        Fault6,
        SwC1,
        SwC2,
        SwO1,
        SwO2,
        Stop,
        ExpI1,
        ExpI2
    }

    public enum TipoDiagnosticaIngressoUltra
    {
        /// <summary>
        /// Positional map of diagnostic input bits; the nullN entries keep later names at their bit
        /// position, so entries must not be removed or reordered.
        /// </summary>
        PDM, Close, PDM_Open, Start, Photocell, AUX, FRAC, null2, UPS,
        Press1, Press2, null5, null6, null7, null8, null9, FCC, null10, FCA, null11, Stop, null12, null13, null14,
        null24, null25, null26, RXCH1, RXCH2, null29, null30, null31
    };

    public enum TipoDiagnosticaUscita
    {
        Aux0,
        VSafe,
        Aux3,
        Lock,
        Aux1,
        Aux2,
        Expo1,
        Expo2,
        outputrele1,
        outputrele2,
        outputrele3
    }

    public enum TipoDiagnosticaUscitaUltra
    {
        /// <summary>
        /// Same positional rule as the Ultra inputs: each member's ordinal is its output bit.
        /// </summary>
        OutLamp, Led, Buzzer, Light, Ev1, Ev2,
        Breake, null7, null8, null9, null10, null11, null12, null13, null14, null15, null16, null17, null18, null19,
        null20, null21, null22, null23, Out2, Out3, Out4, Out5, OutRed, OutGnd
    };

    public enum TipoErroreScheda
    {
        Nessuno,
        Connessione,
        Mappatura
    }

    public enum TipoLetturaScrittura
    {
        Tutto,
        Centrale,
        Ricevente
    }

    public enum TipoLogin
    {
        Programma,
        Impianto
    }

    /// <summary>
    /// Ordinal order matters where the numeric value is stored; Telecomando.MostraIndice also
    /// depends on the RTD name prefix.
    /// </summary>
    public enum TipoMappatura
    {
        EElinkC8,
        EElinkC16,
        EElink2010,
        Clonix128,
        Clonix512,
        Clonix2048,
        RTD512,
        RTD2048,
        ClonixUlink,
        Ultra,
        Sconosciuta
    }

    public enum TipoOggetto
    {
        Nessuno,
        StartupPage,
        MainPage,
        HomePage,
        AddImpianto,
        Scheda,
        Centrale,
        Ricevente,
        Telecomando,
        Impianto,
        Impostazioni,
        Offline,
        Discovery,
        Messaggio,
        Stampa,
        Login,
        Attivazione,
        UProg,
        Sito,
        Sync,
        UProgOperazioni,
        Cerca,
        Cloud,
        Eula,
        Help
    }

    public enum TipoParametroBack
    {
        Parametri,
        Telecomandi,
        Schede,
        Impianti,
        UProg
    }

    /// <summary>
    /// English and Italian names are aliases of the same values: Logica equals Logic at 1 and
    /// Parametro equals Parameter at 0.
    /// </summary>
    public enum TipoParametroLogica
    {
        Parameter,
        Logic,
        Logica = 1,
        Parametro = 0
    }

    /// <summary>
    /// Implicit ordinals follow declaration order; inserting a member shifts every later value, and
    /// the deceleration and force entries list M2 before M1 on purpose of that order.
    /// </summary>
    public enum TipoParametroNome
    {
        Sconosciuto,
        TempoAperturaM1,
        TempoAperturaM2,
        TempoChiusuraM1,
        TempoChiusuraM2,
        TempoAperturaParziale,
        TempoSfasamentoApertura,
        TempoSfasamentoChiusura,
        TempoRallentaAperturaM1,
        TempoRallentaAperturaM2,
        TempoRallentaChiusuraM1,
        TempoRallentaChiusuraM2,
        TCA,
        Sgombero,
        Spunto,
        TempoAllarme,
        SpazioRallentaAperturaM1,
        SpazioRallentaAperturaM2,
        SpazioRallentaChiusuraM1,
        SpazioRallentaChiusuraM2,
        SpazioDecelleraAperturaM1,
        SpazioDecelleraAperturaM2,
        SpazioDecelleraChiusuraM2,
        SpazioDecelleraChiusuraM1,
        SpazioAperturaParziale,
        CharPerc41,
        CharPerc42,
        CharPerc43,
        CharPerc44,
        CharPerc45,
        CharPerc46,
        ForzaAperturaM1,
        ForzaAperturaM2,
        ForzaChiusuraM2,
        ForzaChiusuraM1,
        ForzaRallentaAperturaM1,
        ForzaRallentaAperturaM2,
        ForzaRallentaChiusuraM1,
        ForzaRallentaChiusuraM2,
        ForzaFreno,
        ForzaFrenoEmergenza,
        Preriscaldo,
        VelocitaAperturaM1,
        VelocitaAperturaM2,
        VelocitaChiusuraM2,
        VelocitaChiusuraM1,
        VelocitaRallentaAperturaM1,
        VelocitaRallentaAperturaM2,
        VelocitaRallentaChiusuraM1,
        VelocitaRallentaChiusuraM2,
        TCAAttivo,
        ChiusuraRapida,
        PassoPasso,
        Logica83,
        Preallarme,
        UomoPresente,
        BloccaImpulsiApertura,
        BloccaImpulsiTCA,
        BloccaImpulsiChiusura,
        ArieteApertura,
        ArieteChiusura,
        MantieniBlocco,
        PressioneCH,
        CalcoloTempi,
        ICE,
        MotoriNumero,
        MotoriTipo,
        MotoriInversione,
        MotoriInversioneAPCH,
        ConfiguraSAFE1,
        ConfiguraSAFE2,
        ConfiguraSAFE3,
        ConfiguraSAFE4,
        ConfiguraSAFE5,
        ConfiguraSAFE6,
        ConfiguraAUX3,
        ConfiguraAUX2,
        ConfiguraAUX1,
        ConfiguraSerratura,
        SemaforoPrelampeggio,
        SemaforoRossoFisso,
        CodiceFisso,
        ApprendimentoRadio,
        ModoSeriale,
        Indirizzo,
        ConfiguraEXPO1,
        ConfiguraEXPO2,
        ConfiguraIC1,
        ConfiguraIC2,
        ConfiguraIC3,
        ConfiguraIC4,
        ConfiguraEXPing1,
        ConfiguraEXPing2,
        Lingua,
        Manutenzione,
        ConfiguraAUX0,
        Logica72,
        Logica73,
        Logica74,
        Logica75,
        Logica76,
        Logica77,
        Logica78,
        Parametro59,
        Parametro60,
        Parametro61,
        Parametro20,
        Parametro24,
        Parametro22,
        Parametro30,
        Parametro28,
        Parametro26,
        TipoIndirizzamentoSlot1,
        MappaturaOpenSlot1,
        MappaturaStartSlot1,
        MappaturaStopSlot1,
        MappaturaPedonaleSlot1,
        MappaturaCloseSlot1,
        Mappatura2ChRadioSlot1,
        MappaturaExtraSlot1,
        RemoteAddresSlot1,
        TempoUscita1,
        TempoUscita2,
        TempoUscita3,
        TempoUscita4,
        TipoIndirizzamentoSlot2,
        MappaturaOpenSlot2,
        MappaturaStartSlot2,
        MappaturaStopSlot2,
        MappaturaPedonaleSlot2,
        MappaturaCloseSlot2,
        Mappatura2ChRadioSlot2,
        MappaturaExtraSlot2,
        RemoteAddresSlot2,
        TipoIndirizzamentoSlot3,
        MappaturaOpenSlot3,
        MappaturaStartSlot3,
        MappaturaStopSlot3,
        MappaturaPedonaleSlot3,
        MappaturaCloseSlot3,
        Mappatura2ChRadioSlot3,
        MappaturaExtraSlot3,
        RemoteAddresSlot3,
        LO,
        CL,
        FT,
        EC,
        ES,
        PF,
        LB,
        TP,
        DF,
        TL,
        SR,
        NT,
        NL,
        O2,
        O3,
        O4,
        O5,
        TE,
        UP,
        AS,
        PD,
        P2,
        P3,
        P4,
        P5,
        RS,
        OS,
        CS,
        FP,
        FR,
        COM,
        UMO,
        MID,
        MSP,
        TOT,
        ERR,
        OB,
        PO,
        PC,
        LD,
        BU,
        PR,
        FC,
        EF,
        CR,
        LT,
        PP,
        PE,
        PA,
        CP,
        FPB,
        R1,
        HT,
        PB,
        CO,
        CC,
    }

    /// <summary>
    /// Level and Livello pairs alias the same values, 0 and 1.
    /// </summary>
    public enum TipoParametroPericolisita
    {
        Level1,
        Level2,
        Livello1 = 0,
        Livello2 = 1
    }

    public enum TipoProtocollo
    {
        UniLink,
        Eedbase
    }

    public enum TipoRispostaLogin
    {
        Errore,
        Ok,
        TentativiSuperati
    }

    public enum TipoScheda
    {
        CancelloBattente,
        CancelloScorrevole,
        PortaAutomatica,
        PortaSliding,
        PortaIndustriale,
        PortadaGarage,
        Barriera,
        Dissuasore,
        Centrale
    }

    public enum TipoSito
    {
        Ulink,
        EElink
    }

    /// <summary>
    /// Nessuno is 0 and so is the default for unset outputs.
    /// </summary>
    public enum TipoTasto
    {
        Nessuno,
        Tasto1,
        Tasto2,
        Tasto3,
        Tasto4
    }
    /// <summary>
    /// TS is the fallback returned when no numbered button matches.
    /// </summary>
    public enum TipoTastoPremuto
    {
        T1,
        T2,
        T3,
        T4,
        TS
    }

    public enum TipoUscita
    {
        Nessuno,
        Monostabile,
        Bistabile,
        Temporizzata,
        Antiaggressione,
        ControlloAccessi
    }

    /// <summary>
    /// Explicit values with a gap at 3; stored numbers rely on these exact values.
    /// </summary>
    public enum TipoImpianto
    {
        Unibase = 1, Uniser = 2, Uprog = 4, Wifi = 5
    }
}
