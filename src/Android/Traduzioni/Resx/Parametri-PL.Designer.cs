namespace TELVIDEX.Android.Traduzioni.Resx {
    /// <summary>
    ///   Classe di risorse fortemente tipizzata per la ricerca di stringhe localizzate e così via.
    /// </summary>
    // Questa classe è stata generata automaticamente dalla classe StronglyTypedResourceBuilder
    // tramite uno strumento quale ResGen o Visual Studio.
    // Per aggiungere o rimuovere un membro, modificare il file con estensione ResX ed eseguire nuovamente ResGen
    // con l'opzione /str oppure ricompilare il progetto VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Parametri_PL {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Parametri_PL() {
        }
        
        /// <summary>
        ///   Restituisce l'istanza di ResourceManager nella cache utilizzata da questa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TELVIDEX.Android.Traduzioni.Resx.Parametri-PL", typeof(Parametri_PL).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Esegue l'override della proprietà CurrentUICulture del thread corrente per tutte le
        ///   ricerche di risorse eseguite utilizzando questa classe di risorse fortemente tipizzata.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tabella active: slot1.
        /// </summary>
        internal static string Address_Type_Slot1 {
            get {
                return ResourceManager.GetString("Address_Type_Slot1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tabella active: slot2.
        /// </summary>
        internal static string Address_Type_Slot2 {
            get {
                return ResourceManager.GetString("Address_Type_Slot2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tabella active: slot3.
        /// </summary>
        internal static string Address_Type_Slot3 {
            get {
                return ResourceManager.GetString("Address_Type_Slot3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Apprendimento radio.
        /// </summary>
        internal static string Apprend_radio {
            get {
                return ResourceManager.GetString("Apprend_radio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Blocca impulsi apertura.
        /// </summary>
        internal static string Blocca_impulsi_apertura {
            get {
                return ResourceManager.GetString("Blocca_impulsi_apertura", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Blocca impulsi chiusura.
        /// </summary>
        internal static string Blocca_impulsi_chiusura {
            get {
                return ResourceManager.GetString("Blocca_impulsi_chiusura", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Blocca impulsi in TCA.
        /// </summary>
        internal static string Blocca_impulsi_TCA {
            get {
                return ResourceManager.GetString("Blocca_impulsi_TCA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Calcolo tempi.
        /// </summary>
        internal static string Calcolo_tempi {
            get {
                return ResourceManager.GetString("Calcolo_tempi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a 41_Ile par. w% wpnietych M1.
        /// </summary>
        internal static string Char_perc_41 {
            get {
                return ResourceManager.GetString("Char_perc_41", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a 42_Ile par. w% wpnietych M2.
        /// </summary>
        internal static string Char_perc_42 {
            get {
                return ResourceManager.GetString("Char_perc_42", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a 43_Ile par. w% wysuni w%ciach M1.
        /// </summary>
        internal static string Char_perc_43 {
            get {
                return ResourceManager.GetString("Char_perc_43", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a 44_Ile par. w% wysuni w%ciach M2.
        /// </summary>
        internal static string Char_perc_44 {
            get {
                return ResourceManager.GetString("Char_perc_44", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a 45_Wa c wartoe c ustawie c % wzgle c dna.
        /// </summary>
        internal static string Char_perc_45 {
            get {
                return ResourceManager.GetString("Char_perc_45", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Chiusura rapida.
        /// </summary>
        internal static string Chiusura_rapida {
            get {
                return ResourceManager.GetString("Chiusura_rapida", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Codice fisso.
        /// </summary>
        internal static string Codice_fisso {
            get {
                return ResourceManager.GetString("Codice_fisso", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Colpo ariete apertura.
        /// </summary>
        internal static string Colpo_ariete_apertura {
            get {
                return ResourceManager.GetString("Colpo_ariete_apertura", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Colpo ariete chiusura.
        /// </summary>
        internal static string Colpo_ariete_chiusura {
            get {
                return ResourceManager.GetString("Colpo_ariete_chiusura", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Conf. ingr. EXPI 1.
        /// </summary>
        internal static string Conf_ingr_EXPI1 {
            get {
                return ResourceManager.GetString("Conf_ingr_EXPI1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Conf. ingr. EXPI 2.
        /// </summary>
        internal static string Conf_ingr_EXPI2 {
            get {
                return ResourceManager.GetString("Conf_ingr_EXPI2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Conf. ingr. IC 1.
        /// </summary>
        internal static string Conf_ingr_IC1 {
            get {
                return ResourceManager.GetString("Conf_ingr_IC1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Conf. ingr. IC 2.
        /// </summary>
        internal static string Conf_ingr_IC2 {
            get {
                return ResourceManager.GetString("Conf_ingr_IC2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Conf. ingr. IC 3.
        /// </summary>
        internal static string Conf_ingr_IC3 {
            get {
                return ResourceManager.GetString("Conf_ingr_IC3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Conf. ingr. IC 4.
        /// </summary>
        internal static string Conf_ingr_IC4 {
            get {
                return ResourceManager.GetString("Conf_ingr_IC4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Conf. ingr. SAFE 1.
        /// </summary>
        internal static string Conf_ingr_SAFE1 {
            get {
                return ResourceManager.GetString("Conf_ingr_SAFE1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Conf. ingr. SAFE 2.
        /// </summary>
        internal static string Conf_ingr_SAFE2 {
            get {
                return ResourceManager.GetString("Conf_ingr_SAFE2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Conf. ingr. SAFE 3.
        /// </summary>
        internal static string Conf_ingr_SAFE3 {
            get {
                return ResourceManager.GetString("Conf_ingr_SAFE3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Conf. ingr. SAFE 4.
        /// </summary>
        internal static string Conf_ingr_SAFE4 {
            get {
                return ResourceManager.GetString("Conf_ingr_SAFE4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Conf. ingr. SAFE 5.
        /// </summary>
        internal static string Conf_ingr_SAFE5 {
            get {
                return ResourceManager.GetString("Conf_ingr_SAFE5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Conf. ingr. SAFE 6.
        /// </summary>
        internal static string Conf_ingr_SAFE6 {
            get {
                return ResourceManager.GetString("Conf_ingr_SAFE6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Conf. serratura.
        /// </summary>
        internal static string Conf_serratura {
            get {
                return ResourceManager.GetString("Conf_serratura", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Conf. uscita EXPO 1.
        /// </summary>
        internal static string Conf_usc_EXPO1 {
            get {
                return ResourceManager.GetString("Conf_usc_EXPO1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Conf. uscita EXPO 2.
        /// </summary>
        internal static string Conf_usc_EXPO2 {
            get {
                return ResourceManager.GetString("Conf_usc_EXPO2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Conf. uscita AUX 0.
        /// </summary>
        internal static string Conf_uscita_AUX0 {
            get {
                return ResourceManager.GetString("Conf_uscita_AUX0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Conf. uscita AUX 1.
        /// </summary>
        internal static string Conf_uscita_AUX1 {
            get {
                return ResourceManager.GetString("Conf_uscita_AUX1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Conf. uscita AUX 2.
        /// </summary>
        internal static string Conf_uscita_AUX2 {
            get {
                return ResourceManager.GetString("Conf_uscita_AUX2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Conf. uscita AUX 3.
        /// </summary>
        internal static string Conf_uscita_AUX3 {
            get {
                return ResourceManager.GetString("Conf_uscita_AUX3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Forza.
        /// </summary>
        internal static string Forza {
            get {
                return ResourceManager.GetString("Forza", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Forza apertura.
        /// </summary>
        internal static string Forza_apertura {
            get {
                return ResourceManager.GetString("Forza_apertura", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Forza apertura motore 1.
        /// </summary>
        internal static string Forza_apertura_motore_1 {
            get {
                return ResourceManager.GetString("Forza_apertura_motore_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Forza apertura motore 2.
        /// </summary>
        internal static string Forza_apertura_motore_2 {
            get {
                return ResourceManager.GetString("Forza_apertura_motore_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Forza chiusura.
        /// </summary>
        internal static string Forza_chiusura {
            get {
                return ResourceManager.GetString("Forza_chiusura", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Forza chiusura motore 1.
        /// </summary>
        internal static string Forza_chiusura_motore_1 {
            get {
                return ResourceManager.GetString("Forza_chiusura_motore_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Forza chiusura motore 2.
        /// </summary>
        internal static string Forza_chiusura_motore_2 {
            get {
                return ResourceManager.GetString("Forza_chiusura_motore_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Forza motore 1.
        /// </summary>
        internal static string Forza_motore_1 {
            get {
                return ResourceManager.GetString("Forza_motore_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Forza motore 2.
        /// </summary>
        internal static string Forza_motore_2 {
            get {
                return ResourceManager.GetString("Forza_motore_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Forza rallentamento.
        /// </summary>
        internal static string Forza_rall {
            get {
                return ResourceManager.GetString("Forza_rall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Forza ral. apertura.
        /// </summary>
        internal static string Forza_rall_apertura {
            get {
                return ResourceManager.GetString("Forza_rall_apertura", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Forza ral. apertura motore 1.
        /// </summary>
        internal static string Forza_rall_apertura_motore_1 {
            get {
                return ResourceManager.GetString("Forza_rall_apertura_motore_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Forza ral. apertura motore 2.
        /// </summary>
        internal static string Forza_rall_apertura_motore_2 {
            get {
                return ResourceManager.GetString("Forza_rall_apertura_motore_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Forza ral. chiusura.
        /// </summary>
        internal static string Forza_rall_chiusura {
            get {
                return ResourceManager.GetString("Forza_rall_chiusura", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Forza ral. chiusura motore 1.
        /// </summary>
        internal static string Forza_rall_chiusura_motore_1 {
            get {
                return ResourceManager.GetString("Forza_rall_chiusura_motore_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Forza ral. chiusura motore 2.
        /// </summary>
        internal static string Forza_rall_chiusura_motore_2 {
            get {
                return ResourceManager.GetString("Forza_rall_chiusura_motore_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Forza ral. motore 1.
        /// </summary>
        internal static string Forza_rall_motore_1 {
            get {
                return ResourceManager.GetString("Forza_rall_motore_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Forza ral. motore 2.
        /// </summary>
        internal static string Forza_rall_motore_2 {
            get {
                return ResourceManager.GetString("Forza_rall_motore_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Frenatura.
        /// </summary>
        internal static string Frenatura {
            get {
                return ResourceManager.GetString("Frenatura", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Frenatura di emergenza.
        /// </summary>
        internal static string Frenatura_emergenza {
            get {
                return ResourceManager.GetString("Frenatura_emergenza", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Ice.
        /// </summary>
        internal static string Ice {
            get {
                return ResourceManager.GetString("Ice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Indirizzo id.
        /// </summary>
        internal static string Indirizzo {
            get {
                return ResourceManager.GetString("Indirizzo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Invers. logica AP e CH.
        /// </summary>
        internal static string Inv_log_AP_CH {
            get {
                return ResourceManager.GetString("Inv_log_AP_CH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Invers. logica M1 e M2.
        /// </summary>
        internal static string Inv_log_M1_M2 {
            get {
                return ResourceManager.GetString("Inv_log_M1_M2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Lingua.
        /// </summary>
        internal static string Lingua {
            get {
                return ResourceManager.GetString("Lingua", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a 28_To parametr pozwala zidentyfikowa w&amp;#8230;Brama&amp;nbsp;2 skrzydlowa.
        /// </summary>
        internal static string Logic_83 {
            get {
                return ResourceManager.GetString("Logic_83", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Mantenimento blocco.
        /// </summary>
        internal static string Mantenimento_blocco {
            get {
                return ResourceManager.GetString("Mantenimento_blocco", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Manutenzione.
        /// </summary>
        internal static string Manutenzione {
            get {
                return ResourceManager.GetString("Manutenzione", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Modo seriale.
        /// </summary>
        internal static string Modo_seriale {
            get {
                return ResourceManager.GetString("Modo_seriale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Motori attivi.
        /// </summary>
        internal static string Motori_attivi {
            get {
                return ResourceManager.GetString("Motori_attivi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Mov. passo passo.
        /// </summary>
        internal static string Mov_passo_passo {
            get {
                return ResourceManager.GetString("Mov_passo_passo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Parametro CC.
        /// </summary>
        internal static string Parametro_CC {
            get {
                return ResourceManager.GetString("Parametro_CC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Parametro CO.
        /// </summary>
        internal static string Parametro_CO {
            get {
                return ResourceManager.GetString("Parametro_CO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Parametro PB.
        /// </summary>
        internal static string Parametro_PB {
            get {
                return ResourceManager.GetString("Parametro_PB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Preallarme.
        /// </summary>
        internal static string Preallarme {
            get {
                return ResourceManager.GetString("Preallarme", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Prelamp.semaforo.
        /// </summary>
        internal static string Prelamp_semaforo {
            get {
                return ResourceManager.GetString("Prelamp_semaforo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Preriscaldo motor.
        /// </summary>
        internal static string Preriscaldo_motore {
            get {
                return ResourceManager.GetString("Preriscaldo_motore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Pressione CH.
        /// </summary>
        internal static string Pressione_CH {
            get {
                return ResourceManager.GetString("Pressione_CH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Remapping2ch.radio Slot1.
        /// </summary>
        internal static string Remapping_2chradio_Slot1 {
            get {
                return ResourceManager.GetString("Remapping_2chradio_Slot1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Remapping2ch.radio Slot2.
        /// </summary>
        internal static string Remapping_2chradio_Slot2 {
            get {
                return ResourceManager.GetString("Remapping_2chradio_Slot2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Remapping2ch.radio Slot3.
        /// </summary>
        internal static string Remapping_2chradio_Slot3 {
            get {
                return ResourceManager.GetString("Remapping_2chradio_Slot3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Remapping close Slot 1.
        /// </summary>
        internal static string Remapping_Close_Slot1 {
            get {
                return ResourceManager.GetString("Remapping_Close_Slot1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Remapping close Slot 2.
        /// </summary>
        internal static string Remapping_Close_Slot2 {
            get {
                return ResourceManager.GetString("Remapping_Close_Slot2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Remapping close Slot 3.
        /// </summary>
        internal static string Remapping_Close_Slot3 {
            get {
                return ResourceManager.GetString("Remapping_Close_Slot3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Remapping open Slot1.
        /// </summary>
        internal static string Remapping_Open_Slot1 {
            get {
                return ResourceManager.GetString("Remapping_Open_Slot1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Remapping open Slot2.
        /// </summary>
        internal static string Remapping_Open_Slot2 {
            get {
                return ResourceManager.GetString("Remapping_Open_Slot2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Remapping open Slot3.
        /// </summary>
        internal static string Remapping_Open_Slot3 {
            get {
                return ResourceManager.GetString("Remapping_Open_Slot3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Remapping pedonale Slot 1.
        /// </summary>
        internal static string Remapping_Pedonale_Slot1 {
            get {
                return ResourceManager.GetString("Remapping_Pedonale_Slot1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Remapping pedonale Slot 2.
        /// </summary>
        internal static string Remapping_Pedonale_Slot2 {
            get {
                return ResourceManager.GetString("Remapping_Pedonale_Slot2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Remapping pedonale Slot 3.
        /// </summary>
        internal static string Remapping_Pedonale_Slot3 {
            get {
                return ResourceManager.GetString("Remapping_Pedonale_Slot3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Remapping start Slot1.
        /// </summary>
        internal static string Remapping_Start_Slot1 {
            get {
                return ResourceManager.GetString("Remapping_Start_Slot1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Remapping start Slot 2.
        /// </summary>
        internal static string Remapping_Start_Slot2 {
            get {
                return ResourceManager.GetString("Remapping_Start_Slot2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Remapping start Slot 3.
        /// </summary>
        internal static string Remapping_Start_Slot3 {
            get {
                return ResourceManager.GetString("Remapping_Start_Slot3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Remapping stop Slot1.
        /// </summary>
        internal static string Remapping_Stop_Slot1 {
            get {
                return ResourceManager.GetString("Remapping_Stop_Slot1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Remapping stop Slot2.
        /// </summary>
        internal static string Remapping_Stop_Slot2 {
            get {
                return ResourceManager.GetString("Remapping_Stop_Slot2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Remapping stop Slot3.
        /// </summary>
        internal static string Remapping_Stop_Slot3 {
            get {
                return ResourceManager.GetString("Remapping_Stop_Slot3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Remote address Slot 1.
        /// </summary>
        internal static string Remote_Address_Slot1 {
            get {
                return ResourceManager.GetString("Remote_Address_Slot1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Remote address Slot 2.
        /// </summary>
        internal static string Remote_Address_Slot2 {
            get {
                return ResourceManager.GetString("Remote_Address_Slot2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Remote address Slot 3.
        /// </summary>
        internal static string Remote_Address_Slot3 {
            get {
                return ResourceManager.GetString("Remote_Address_Slot3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Semaforo rosso fix.
        /// </summary>
        internal static string Semaforo_rosso_fix {
            get {
                return ResourceManager.GetString("Semaforo_rosso_fix", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Spazio apertura parziale.
        /// </summary>
        internal static string Spazio_apertura_parziale {
            get {
                return ResourceManager.GetString("Spazio_apertura_parziale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Spazio decel.
        /// </summary>
        internal static string Spazio_decel {
            get {
                return ResourceManager.GetString("Spazio_decel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Spazio decel. apertura.
        /// </summary>
        internal static string Spazio_decel_apertura {
            get {
                return ResourceManager.GetString("Spazio_decel_apertura", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Spazio decel. apertura motore 1.
        /// </summary>
        internal static string Spazio_decel_apertura_motore_1 {
            get {
                return ResourceManager.GetString("Spazio_decel_apertura_motore_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Spazio decel. apertura motore 2.
        /// </summary>
        internal static string Spazio_decel_apertura_motore_2 {
            get {
                return ResourceManager.GetString("Spazio_decel_apertura_motore_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Spazio decel. chiusura.
        /// </summary>
        internal static string Spazio_decel_chiusura {
            get {
                return ResourceManager.GetString("Spazio_decel_chiusura", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Spazio decel. chiusura motore 1.
        /// </summary>
        internal static string Spazio_decel_chiusura_motore_1 {
            get {
                return ResourceManager.GetString("Spazio_decel_chiusura_motore_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Spazio decel. chiusura motore 2.
        /// </summary>
        internal static string Spazio_decel_chiusura_motore_2 {
            get {
                return ResourceManager.GetString("Spazio_decel_chiusura_motore_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Spazio decel. motor 1.
        /// </summary>
        internal static string Spazio_decel_motore_1 {
            get {
                return ResourceManager.GetString("Spazio_decel_motore_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Spazio decel. motor 2.
        /// </summary>
        internal static string Spazio_decel_motore_2 {
            get {
                return ResourceManager.GetString("Spazio_decel_motore_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Spazio rallentamento.
        /// </summary>
        internal static string Spazio_rallentamento {
            get {
                return ResourceManager.GetString("Spazio_rallentamento", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Spazio ral. apertura.
        /// </summary>
        internal static string Spazio_rallentamento_apertura {
            get {
                return ResourceManager.GetString("Spazio_rallentamento_apertura", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Spazio ral. apertura motore 1.
        /// </summary>
        internal static string Spazio_rallentamento_apertura_motore_1 {
            get {
                return ResourceManager.GetString("Spazio_rallentamento_apertura_motore_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Spazio ral. apertura motore 2.
        /// </summary>
        internal static string Spazio_rallentamento_apertura_motore_2 {
            get {
                return ResourceManager.GetString("Spazio_rallentamento_apertura_motore_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Spazio ral. chiusura.
        /// </summary>
        internal static string Spazio_rallentamento_chiusura {
            get {
                return ResourceManager.GetString("Spazio_rallentamento_chiusura", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Spazio ral. chiusura motore 1.
        /// </summary>
        internal static string Spazio_rallentamento_chiusura_motore_1 {
            get {
                return ResourceManager.GetString("Spazio_rallentamento_chiusura_motore_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Spazio ral. chiusura motore 2.
        /// </summary>
        internal static string Spazio_rallentamento_chiusura_motore_2 {
            get {
                return ResourceManager.GetString("Spazio_rallentamento_chiusura_motore_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Spazio ral. motore 1.
        /// </summary>
        internal static string Spazio_rallentamento_motore_1 {
            get {
                return ResourceManager.GetString("Spazio_rallentamento_motore_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Spazio ral. motore 2.
        /// </summary>
        internal static string Spazio_rallentamento_motore_2 {
            get {
                return ResourceManager.GetString("Spazio_rallentamento_motore_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a TCA attivo.
        /// </summary>
        internal static string TCA_attivo {
            get {
                return ResourceManager.GetString("TCA_attivo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Temp. OutPut 1.
        /// </summary>
        internal static string Temp_OutPut1 {
            get {
                return ResourceManager.GetString("Temp_OutPut1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Temp. OutPut 2.
        /// </summary>
        internal static string Temp_OutPut2 {
            get {
                return ResourceManager.GetString("Temp_OutPut2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Temp. OutPut 3.
        /// </summary>
        internal static string Temp_OutPut3 {
            get {
                return ResourceManager.GetString("Temp_OutPut3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Temp. OutPut 4.
        /// </summary>
        internal static string Temp_OutPut4 {
            get {
                return ResourceManager.GetString("Temp_OutPut4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tempo allarme.
        /// </summary>
        internal static string Tempo_allarme {
            get {
                return ResourceManager.GetString("Tempo_allarme", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tempo apertura parziale.
        /// </summary>
        internal static string Tempo_apertura_parziale {
            get {
                return ResourceManager.GetString("Tempo_apertura_parziale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tempo ch. autom..
        /// </summary>
        internal static string Tempo_ch_autom {
            get {
                return ResourceManager.GetString("Tempo_ch_autom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tempo lavoro.
        /// </summary>
        internal static string Tempo_lavoro {
            get {
                return ResourceManager.GetString("Tempo_lavoro", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tempo lavoro apertura.
        /// </summary>
        internal static string Tempo_lavoro_apertura {
            get {
                return ResourceManager.GetString("Tempo_lavoro_apertura", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tempo lavoro apertura motore 1.
        /// </summary>
        internal static string Tempo_lavoro_apertura_motore_1 {
            get {
                return ResourceManager.GetString("Tempo_lavoro_apertura_motore_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tempo lavoro apertura motore 2.
        /// </summary>
        internal static string Tempo_lavoro_apertura_motore_2 {
            get {
                return ResourceManager.GetString("Tempo_lavoro_apertura_motore_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tempo lavoro chiusura.
        /// </summary>
        internal static string Tempo_lavoro_chiusura {
            get {
                return ResourceManager.GetString("Tempo_lavoro_chiusura", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tempo lavoro chiusura motore 1.
        /// </summary>
        internal static string Tempo_lavoro_chiusura_motore_1 {
            get {
                return ResourceManager.GetString("Tempo_lavoro_chiusura_motore_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tempo lavoro chiusura motore 2.
        /// </summary>
        internal static string Tempo_lavoro_chiusura_motore_2 {
            get {
                return ResourceManager.GetString("Tempo_lavoro_chiusura_motore_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tempo lavoro motore 1.
        /// </summary>
        internal static string Tempo_lavoro_motore_1 {
            get {
                return ResourceManager.GetString("Tempo_lavoro_motore_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tempo lavoro motore 2.
        /// </summary>
        internal static string Tempo_lavoro_motore_2 {
            get {
                return ResourceManager.GetString("Tempo_lavoro_motore_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tempo rallentamento.
        /// </summary>
        internal static string Tempo_rallentamento {
            get {
                return ResourceManager.GetString("Tempo_rallentamento", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tempo rallentamento apertura.
        /// </summary>
        internal static string Tempo_rallentamento_apertura {
            get {
                return ResourceManager.GetString("Tempo_rallentamento_apertura", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tempo rall. apertura motore 1.
        /// </summary>
        internal static string Tempo_rallentamento_apertura_motore_1 {
            get {
                return ResourceManager.GetString("Tempo_rallentamento_apertura_motore_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tempo rall. apertura motore 2.
        /// </summary>
        internal static string Tempo_rallentamento_apertura_motore_2 {
            get {
                return ResourceManager.GetString("Tempo_rallentamento_apertura_motore_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tempo rallentamento chiusura.
        /// </summary>
        internal static string Tempo_rallentamento_chiusura {
            get {
                return ResourceManager.GetString("Tempo_rallentamento_chiusura", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tempo rall. chiusura motore 1.
        /// </summary>
        internal static string Tempo_rallentamento_chiusura_motore_1 {
            get {
                return ResourceManager.GetString("Tempo_rallentamento_chiusura_motore_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tempo rall. chiusura motore 2.
        /// </summary>
        internal static string Tempo_rallentamento_chiusura_motore_2 {
            get {
                return ResourceManager.GetString("Tempo_rallentamento_chiusura_motore_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tempo rallentamento motore 1.
        /// </summary>
        internal static string Tempo_rallentamento_motore_1 {
            get {
                return ResourceManager.GetString("Tempo_rallentamento_motore_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tempo rallentamento motore 2.
        /// </summary>
        internal static string Tempo_rallentamento_motore_2 {
            get {
                return ResourceManager.GetString("Tempo_rallentamento_motore_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tempo sfasamento apertura.
        /// </summary>
        internal static string Tempo_sfasamento_apertura {
            get {
                return ResourceManager.GetString("Tempo_sfasamento_apertura", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tempo sfasamento chiusura.
        /// </summary>
        internal static string Tempo_sfasamento_chiusura {
            get {
                return ResourceManager.GetString("Tempo_sfasamento_chiusura", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tempo sgombero.
        /// </summary>
        internal static string Tempo_sgombero {
            get {
                return ResourceManager.GetString("Tempo_sgombero", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tempo spunto.
        /// </summary>
        internal static string Tempo_spunto {
            get {
                return ResourceManager.GetString("Tempo_spunto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tipo motori.
        /// </summary>
        internal static string Tipo_motori {
            get {
                return ResourceManager.GetString("Tipo_motori", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Uomo presente.
        /// </summary>
        internal static string Uomo_presente {
            get {
                return ResourceManager.GetString("Uomo_presente", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Velocita.
        /// </summary>
        internal static string Velocita {
            get {
                return ResourceManager.GetString("Velocita", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Velocita AP M1.
        /// </summary>
        internal static string Velocita_AP_M1 {
            get {
                return ResourceManager.GetString("Velocita_AP_M1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Velocita AP M2.
        /// </summary>
        internal static string Velocita_AP_M2 {
            get {
                return ResourceManager.GetString("Velocita_AP_M2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Velocita apertura.
        /// </summary>
        internal static string Velocita_apertura {
            get {
                return ResourceManager.GetString("Velocita_apertura", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Velocita apertura motore 1.
        /// </summary>
        internal static string Velocita_apertura_motore_1 {
            get {
                return ResourceManager.GetString("Velocita_apertura_motore_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Velocita apertura motore 2.
        /// </summary>
        internal static string Velocita_apertura_motore_2 {
            get {
                return ResourceManager.GetString("Velocita_apertura_motore_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Velocita CH M1.
        /// </summary>
        internal static string Velocita_CH_M1 {
            get {
                return ResourceManager.GetString("Velocita_CH_M1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Velocita CH M2.
        /// </summary>
        internal static string Velocita_CH_M2 {
            get {
                return ResourceManager.GetString("Velocita_CH_M2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Velocita chiusura.
        /// </summary>
        internal static string Velocita_chiusura {
            get {
                return ResourceManager.GetString("Velocita_chiusura", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Velocita chiusura motore 1.
        /// </summary>
        internal static string Velocita_chiusura_motore_1 {
            get {
                return ResourceManager.GetString("Velocita_chiusura_motore_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Velocita chiusura motore 2.
        /// </summary>
        internal static string Velocita_chiusura_motore_2 {
            get {
                return ResourceManager.GetString("Velocita_chiusura_motore_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Velocita motore 1.
        /// </summary>
        internal static string Velocita_motore_1 {
            get {
                return ResourceManager.GetString("Velocita_motore_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Velocita motore 2.
        /// </summary>
        internal static string Velocita_motore_2 {
            get {
                return ResourceManager.GetString("Velocita_motore_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Velocita ral. AP M1.
        /// </summary>
        internal static string Velocita_rall_AP_M1 {
            get {
                return ResourceManager.GetString("Velocita_rall_AP_M1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Velocita ral. AP M2.
        /// </summary>
        internal static string Velocita_rall_AP_M2 {
            get {
                return ResourceManager.GetString("Velocita_rall_AP_M2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Velocita ral. CH M1.
        /// </summary>
        internal static string Velocita_rall_CH_M1 {
            get {
                return ResourceManager.GetString("Velocita_rall_CH_M1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Velocita ral. CH M2.
        /// </summary>
        internal static string Velocita_rall_CH_M2 {
            get {
                return ResourceManager.GetString("Velocita_rall_CH_M2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Velocita rallentamento.
        /// </summary>
        internal static string Velocita_rallentamento {
            get {
                return ResourceManager.GetString("Velocita_rallentamento", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Velocita rallentamento apertura.
        /// </summary>
        internal static string Velocita_rallentamento_apertura {
            get {
                return ResourceManager.GetString("Velocita_rallentamento_apertura", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Velocita rall. apertura motore 1.
        /// </summary>
        internal static string Velocita_rallentamento_apertura_motore_1 {
            get {
                return ResourceManager.GetString("Velocita_rallentamento_apertura_motore_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Velocita rall. apertura motore 2.
        /// </summary>
        internal static string Velocita_rallentamento_apertura_motore_2 {
            get {
                return ResourceManager.GetString("Velocita_rallentamento_apertura_motore_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Velocita rallentamento chiusura.
        /// </summary>
        internal static string Velocita_rallentamento_chiusura {
            get {
                return ResourceManager.GetString("Velocita_rallentamento_chiusura", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Velocita rall. chiusura motore 1.
        /// </summary>
        internal static string Velocita_rallentamento_chiusura_motore_1 {
            get {
                return ResourceManager.GetString("Velocita_rallentamento_chiusura_motore_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Velocita rall. chiusura motore 2.
        /// </summary>
        internal static string Velocita_rallentamento_chiusura_motore_2 {
            get {
                return ResourceManager.GetString("Velocita_rallentamento_chiusura_motore_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Velocita rallentamento motore 1.
        /// </summary>
        internal static string Velocita_rallentamento_motore_1 {
            get {
                return ResourceManager.GetString("Velocita_rallentamento_motore_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Velocita rallentamento motore 2.
        /// </summary>
        internal static string Velocita_rallentamento_motore_2 {
            get {
                return ResourceManager.GetString("Velocita_rallentamento_motore_2", resourceCulture);
            }
        }
    }
}
