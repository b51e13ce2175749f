/*
 * Keeps Parametri's texts as public static String auto-properties; every member is a null slot
 * until code assigns it, and then one value is shared by all readers in the process. The members
 * come in parallel families: 24 names ending in _motore_1, the same 24 stems ending in _motore_2,
 * and the same 24 stems again with no motor suffix. Nothing links the families, so filling one
 * leaves the matching names in the others null.
 */
using System;

namespace TELVIDEX.Ubase.Traduzioni
{
    /// <summary>
    /// Outside Testi the simple name Parametri refers to this class; inside Testi it binds to
    /// Testi's own Parametri property instead.
    /// </summary>
    public class Parametri
    {
        /// <summary>
        /// Choosing by motor number means picking the _motore_1 or _motore_2 name. A name built as
        /// stem + "_motore_" + n and looked up through reflection finds a property only for n of 1
        /// or 2: "Forza_motore_" + 2 gives Forza_motore_2, and "Forza_motore_" + 3 gives null.
        /// </summary>
        public static String Velocita_motore_1 { get; set; }

        public static String Velocita_rallentamento_motore_1 { get; set; }

        public static String Forza_motore_1 { get; set; }

        public static String Forza_rall_motore_1 { get; set; }

        public static String Spazio_rallentamento_motore_1 { get; set; }

        public static String Spazio_decel_motore_1 { get; set; }

        public static String Tempo_rallentamento_motore_1 { get; set; }

        public static String Tempo_lavoro_motore_1 { get; set; }

        public static String Velocita_apertura_motore_1 { get; set; }

        public static String Velocita_chiusura_motore_1 { get; set; }

        public static String Velocita_rallentamento_apertura_motore_1 { get; set; }

        public static String Velocita_rallentamento_chiusura_motore_1 { get; set; }

        public static String Forza_apertura_motore_1 { get; set; }

        public static String Forza_chiusura_motore_1 { get; set; }

        public static String Forza_rall_apertura_motore_1 { get; set; }

        public static String Forza_rall_chiusura_motore_1 { get; set; }

        public static String Spazio_rallentamento_apertura_motore_1 { get; set; }

        public static String Spazio_rallentamento_chiusura_motore_1 { get; set; }

        public static String Spazio_decel_apertura_motore_1 { get; set; }

        public static String Spazio_decel_chiusura_motore_1 { get; set; }

        public static String Tempo_rallentamento_apertura_motore_1 { get; set; }

        public static String Tempo_rallentamento_chiusura_motore_1 { get; set; }

        public static String Tempo_lavoro_apertura_motore_1 { get; set; }

        public static String Tempo_lavoro_chiusura_motore_1 { get; set; }

        /// <summary>
        /// Mirrors the _motore_1 block name for name and in the same order; a stem added to only
        /// one block leaves a reflection lookup for the other motor number finding no property.
        /// </summary>
        public static String Velocita_motore_2 { get; set; }

        public static String Velocita_rallentamento_motore_2 { get; set; }

        public static String Forza_motore_2 { get; set; }

        public static String Forza_rall_motore_2 { get; set; }

        public static String Spazio_rallentamento_motore_2 { get; set; }

        public static String Spazio_decel_motore_2 { get; set; }

        public static String Tempo_rallentamento_motore_2 { get; set; }

        public static String Tempo_lavoro_motore_2 { get; set; }

        public static String Velocita_apertura_motore_2 { get; set; }

        public static String Velocita_chiusura_motore_2 { get; set; }

        public static String Velocita_rallentamento_apertura_motore_2 { get; set; }

        public static String Velocita_rallentamento_chiusura_motore_2 { get; set; }

        public static String Forza_apertura_motore_2 { get; set; }

        public static String Forza_chiusura_motore_2 { get; set; }

        public static String Forza_rall_apertura_motore_2 { get; set; }

        public static String Forza_rall_chiusura_motore_2 { get; set; }

        public static String Spazio_rallentamento_apertura_motore_2 { get; set; }

        public static String Spazio_rallentamento_chiusura_motore_2 { get; set; }

        public static String Spazio_decel_apertura_motore_2 { get; set; }

        public static String Spazio_decel_chiusura_motore_2 { get; set; }

        public static String Tempo_rallentamento_apertura_motore_2 { get; set; }

        public static String Tempo_rallentamento_chiusura_motore_2 { get; set; }

        public static String Tempo_lavoro_apertura_motore_2 { get; set; }

        public static String Tempo_lavoro_chiusura_motore_2 { get; set; }

        public static String TCA_attivo { get; set; }

        public static String Tempo_allarme { get; set; }

        public static String Ice { get; set; }

        public static String Tipo_motori { get; set; }

        public static String Tempo_spunto { get; set; }

        public static String Colpo_ariete_apertura { get; set; }

        public static String Colpo_ariete_chiusura { get; set; }

        public static String Blocca_impulsi_apertura { get; set; }

        public static String Blocca_impulsi_chiusura { get; set; }

        public static String Blocca_impulsi_TCA { get; set; }

        public static String Semaforo_rosso_fix { get; set; }

        public static String Prelamp_semaforo { get; set; }

        public static String Motori_attivi { get; set; }

        public static String Logic_83 { get; set; }

        /// <summary>
        /// Velocita here and Testi.Velocita are separate slots, as are Indirizzo and Manutenzione
        /// below and their namesakes in Testi; setting one leaves the other as it was.
        /// </summary>
        public static String Velocita { get; set; }

        public static String Forza { get; set; }

        public static String Modo_seriale { get; set; }

        public static String Conf_serratura { get; set; }

        /// <summary>
        /// Conf_uscita_AUX0 to AUX3 count from 0, while Conf_usc_EXPO1 and EXPO2 and the Conf_ingr_
        /// series count from 1. Building an AUX name from a 1-based number needs 1 subtracted
        /// first, so position 1 maps to Conf_uscita_AUX0 and position 4 to AUX3.
        /// </summary>
        public static String Conf_uscita_AUX0 { get; set; }

        public static String Conf_uscita_AUX1 { get; set; }

        public static String Conf_uscita_AUX2 { get; set; }

        public static String Conf_uscita_AUX3 { get; set; }

        public static String Conf_usc_EXPO1 { get; set; }

        public static String Conf_usc_EXPO2 { get; set; }

        public static String Apprend_radio { get; set; }

        public static String Forza_rall { get; set; }

        public static String Forza_apertura { get; set; }

        public static String Forza_chiusura { get; set; }

        public static String Forza_rall_apertura { get; set; }

        public static String Forza_rall_chiusura { get; set; }

        public static String Velocita_apertura { get; set; }

        public static String Velocita_chiusura { get; set; }

        public static String Velocita_rallentamento { get; set; }

        public static String Velocita_rallentamento_apertura { get; set; }

        public static String Velocita_rallentamento_chiusura { get; set; }

        /// <summary>
        /// Velocita_AP_M1 to Velocita_rall_CH_M2 are eight slots of their own beside
        /// Velocita_apertura_motore_1 and its kin. The two naming forms share no storage, so code
        /// that fills one form and reads the other gets null.
        /// </summary>
        public static String Velocita_AP_M1 { get; set; }

        public static String Velocita_AP_M2 { get; set; }

        public static String Velocita_CH_M1 { get; set; }

        public static String Velocita_CH_M2 { get; set; }

        public static String Velocita_rall_AP_M1 { get; set; }

        public static String Velocita_rall_AP_M2 { get; set; }

        public static String Velocita_rall_CH_M1 { get; set; }

        public static String Velocita_rall_CH_M2 { get; set; }

        public static String Spazio_rallentamento { get; set; }

        public static String Spazio_decel { get; set; }

        public static String Tempo_rallentamento { get; set; }

        public static String Tempo_lavoro { get; set; }

        public static String Spazio_rallentamento_apertura { get; set; }

        public static String Spazio_rallentamento_chiusura { get; set; }

        public static String Spazio_decel_apertura { get; set; }

        public static String Spazio_decel_chiusura { get; set; }

        public static String Tempo_rallentamento_apertura { get; set; }

        public static String Tempo_rallentamento_chiusura { get; set; }

        public static String Tempo_lavoro_apertura { get; set; }

        public static String Tempo_lavoro_chiusura { get; set; }

        public static String Tempo_sfasamento_apertura { get; set; }

        public static String Tempo_sfasamento_chiusura { get; set; }

        public static String Tempo_sgombero { get; set; }

        public static String Tempo_apertura_parziale { get; set; }

        public static String Spazio_apertura_parziale { get; set; }

        public static String Tempo_ch_autom { get; set; }

        public static String Codice_fisso { get; set; }

        public static String Calcolo_tempi { get; set; }

        public static String Chiusura_rapida { get; set; }

        public static String Frenatura { get; set; }

        public static String Frenatura_emergenza { get; set; }

        /// <summary>
        /// Char_perc_41 to Char_perc_45 are five separate slots; their trailing numbers are only
        /// part of the names, so a reflection lookup built from a number finds a property for 41
        /// through 45 and none outside that range.
        /// </summary>
        public static String Char_perc_41 { get; set; }

        public static String Char_perc_42 { get; set; }

        public static String Char_perc_43 { get; set; }

        public static String Char_perc_44 { get; set; }

        public static String Char_perc_45 { get; set; }

        /// <summary>
        /// The Conf_ingr_ names use upper-case IC, SAFE and EXPI, while IngressiUscite uses IC1,
        /// Safe1 and ExpI1. Since C# names are case-sensitive, a name carried from one class to the
        /// other must change its case as well as its prefix: Safe3 becomes Conf_ingr_SAFE3, and
        /// ExpI2 becomes Conf_ingr_EXPI2.
        /// </summary>
        public static String Conf_ingr_IC1 { get; set; }

        public static String Conf_ingr_IC2 { get; set; }

        public static String Conf_ingr_IC3 { get; set; }

        public static String Conf_ingr_IC4 { get; set; }

        public static String Conf_ingr_SAFE1 { get; set; }

        public static String Conf_ingr_SAFE2 { get; set; }

        public static String Conf_ingr_SAFE3 { get; set; }

        public static String Conf_ingr_SAFE4 { get; set; }

        public static String Conf_ingr_SAFE5 { get; set; }

        public static String Conf_ingr_SAFE6 { get; set; }

        public static String Conf_ingr_EXPI1 { get; set; }

        public static String Conf_ingr_EXPI2 { get; set; }

        public static String Mov_passo_passo { get; set; }

        public static String Manutenzione { get; set; }

        public static String Indirizzo { get; set; }

        public static String Inv_log_AP_CH { get; set; }

        public static String Inv_log_M1_M2 { get; set; }

        public static String Mantenimento_blocco { get; set; }

        public static String Preallarme { get; set; }

        public static String Preriscaldo_motore { get; set; }

        public static String Pressione_CH { get; set; }

        public static String Uomo_presente { get; set; }
    }
}
