#pragma warning disable 1591

namespace TELVIDEX.Android.Ubase.UI {
	
	
	/// <summary>
	///  Classe Resource dedicata al riferimento a tutte le risorse dell'applicazione.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource {
		
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues() {
			global::TELVIDEX.Android.Cloud.Client.Resource.String.ApplicationName = global::TELVIDEX.Android.Ubase.UI.Resource.String.ApplicationName;
			global::TELVIDEX.Android.Cloud.Client.Resource.String.Hello = 2130968576;
			global::TELVIDEX.Android.TCP.Resource.String.ApplicationName = global::TELVIDEX.Android.Ubase.UI.Resource.String.ApplicationName;
			global::TELVIDEX.Android.TCP.Resource.String.Hello = 2130968576;
		}
		
		public class AttivazionePage {
			
			public const int ButtonPanel = 2131230734;
			
			public const int DemoButton = 2131230738;
			
			public const int DemoDescLabel = 2131230737;
			
			public const int DemoPanel = 2131230736;
			
			public const int attivaButton = 2131230735;
			
			public const int chiavettaLabel = 2131230724;
			
			public const int chiavettaTitoloLabel = 2131230723;
			
			public const int codiceLabel = 2131230730;
			
			public const int codicePanel = 2131230725;
			
			public const int codiceTextBox = 2131230731;
			
			public const int continuaButton = 2131230720;
			
			public const int descrizioneLabel = 2131230722;
			
			public const int outputLabel = 2131230740;
			
			public const int outputPanel = 2131230739;
			
			public const int passwordLabel = 2131230728;
			
			public const int passwordTextBox = 2131230729;
			
			public const int serialLabel = 2131230732;
			
			public const int serialTextBox = 2131230733;
			
			public const int titoloLabel = 2131230721;
			
			public const int usernameLabel = 2131230726;
			
			public const int usernameTextBox = 2131230727;
			
			static AttivazionePage() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private AttivazionePage() {
			}
		}
		
		public class CentralePage {
			
			public const int ImgCentrale = 2131296262;
			
			public const int allarmiListView = 2131296280;
			
			public const int chartLayout = 2131296297;
			
			public const int closeButton = 2131296286;
			
			public const int correnteLabel = 2131296303;
			
			public const int editButton = 2131296256;
			
			public const int graficoLayout = 2131296290;
			
			public const int imgGraficoAndata = 2131296299;
			
			public const int imgGraficoRitorno = 2131296302;
			
			public const int ingressiLayout = 2131296291;
			
			public const int ingressiListView = 2131296293;
			
			public const int lblAllarmeDescrizione = 2131296279;
			
			public const int lblAllarmeErrore = 2131296278;
			
			public const int lblAllarmeID = 2131296276;
			
			public const int lblAllarmeManovra = 2131296277;
			
			public const int lblComandi = 2131296282;
			
			public const int lblIngressi = 2131296292;
			
			public const int lblUscite = 2131296294;
			
			public const int leggiButton = 2131296257;
			
			public const int logicheListView = 2131296274;
			
			public const int openButton = 2131296285;
			
			public const int parametriListView = 2131296272;
			
			public const int pedoneButton = 2131296287;
			
			public const int pickDate = 2131296270;
			
			public const int progressLabel = 2131296300;
			
			public const int progressPosizione = 2131296301;
			
			public const int progressbar = 2131296260;
			
			public const int pulisciButton = 2131296289;
			
			public const int radioButton = 2131296288;
			
			public const int scriviButton = 2131296258;
			
			public const int sogliaLabel = 2131296304;
			
			public const int startButton = 2131296283;
			
			public const int stopButton = 2131296284;
			
			public const int tabAllarmi = 2131296275;
			
			public const int tabContainer = 2131296259;
			
			public const int tabContainerMotori = 2131296298;
			
			public const int tabDiagnostica = 2131296281;
			
			public const int tabGenerale = 2131296261;
			
			public const int tabLogiche = 2131296273;
			
			public const int tabParametri = 2131296271;
			
			public const int titoloLabel = 2131296263;
			
			public const int txtDataManutenzione = 2131296265;
			
			public const int txtDataManutenzioneProssima = 2131296269;
			
			public const int txtDescrizione = 2131296268;
			
			public const int txtManovre = 2131296266;
			
			public const int txtManovreUltimaManutenzione = 2131296267;
			
			public const int txtVersione = 2131296264;
			
			public const int usciteListView = 2131296295;
			
			public const int velocitaLabel = 2131296296;
			
			static CentralePage() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private CentralePage() {
			}
		}
		
		public class CloudImportaPage {
			
			public const int CloudArchiviaBtn = 2131361792;
			
			public const int CloudSitiListView = 2131361796;
			
			public const int testoimport = 2131361795;
			
			public const int titoloBenvenuto = 2131361793;
			
			public const int titoloLabel = 2131361794;
			
			static CloudImportaPage() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private CloudImportaPage() {
			}
		}
		
		public class CloudLoginPage {
			
			public const int CloudArchiviaBtn = 2131427328;
			
			public const int CloudArchiviaLabel = 2131427338;
			
			public const int CloudpasswordLabel = 2131427335;
			
			public const int logInButton = 2131427329;
			
			public const int logOutButton = 2131427330;
			
			public const int passwordTextBox = 2131427336;
			
			public const int ricordaCheckBox = 2131427337;
			
			public const int titolCloud = 2131427331;
			
			public const int titolbenvenutoCloud = 2131427332;
			
			public const int usernameLabel = 2131427333;
			
			public const int usernameTextBox = 2131427334;
			
			static CloudLoginPage() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private CloudLoginPage() {
			}
		}
		
		public class EditParametroLogicaPage {
			
			public const int editButton = 2131492864;
			
			public const int lblMax = 2131492867;
			
			public const int lblMin = 2131492866;
			
			public const int lblNome = 2131492865;
			
			public const int lblValore = 2131492868;
			
			public const int menoButton = 2131492870;
			
			public const int piuButton = 2131492871;
			
			public const int valoreSeeker = 2131492869;
			
			static EditParametroLogicaPage() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private EditParametroLogicaPage() {
			}
		}
		
		public class EditTelecomandoPage {
			
			public const int deleteButton = 2131558401;
			
			public const int editButton = 2131558400;
			
			public const int mainTitoloLabel = 2131558403;
			
			public const int sostituisciButton = 2131558402;
			
			public const int titoloLabel = 2131558404;
			
			public const int txtEtichetta = 2131558406;
			
			public const int txtPosizione = 2131558407;
			
			public const int txtProprietario = 2131558405;
			
			public const int txtUscita1 = 2131558408;
			
			public const int txtUscita2 = 2131558409;
			
			public const int txtUscita3 = 2131558410;
			
			public const int txtUscita4 = 2131558411;
			
			static EditTelecomandoPage() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private EditTelecomandoPage() {
			}
		}
		
		public class EulaPage {
			
			public const int accettoCheckBox = 2131623939;
			
			public const int continuaButton = 2131623936;
			
			public const int descrizioneLabel = 2131623938;
			
			public const int titoloLabel = 2131623937;
			
			static EulaPage() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private EulaPage() {
			}
		}
		
		public class ImpiantiOfflinePage {
			
			public const int cercaButton = 2131689474;
			
			public const int cercaLabel = 2131689472;
			
			public const int cercaTextBox = 2131689473;
			
			public const int impiantiListView = 2131689476;
			
			public const int titoloLabel = 2131689475;
			
			static ImpiantiOfflinePage() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private ImpiantiOfflinePage() {
			}
		}
		
		public class ImpiantiPage {
			
			public const int contoLabel = 2131755009;
			
			public const int discoveryButton = 2131755008;
			
			public const int impiantiListView = 2131755010;
			
			static ImpiantiPage() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private ImpiantiPage() {
			}
		}
		
		public class ImpiantoCorrentePage {
			
			public const int editButton = 2131820544;
			
			public const int idimpianto = 2131820549;
			
			public const int iduprog = 2131820550;
			
			public const int leggiButton = 2131820545;
			
			public const int progressbar = 2131820547;
			
			public const int schedeListView = 2131820556;
			
			public const int tabContainer = 2131820546;
			
			public const int tabGenerale = 2131820548;
			
			public const int tabSchede = 2131820555;
			
			public const int titoloLabel = 2131820551;
			
			public const int txtDescrizione = 2131820553;
			
			public const int txtID = 2131820554;
			
			public const int txtNome = 2131820552;
			
			static ImpiantoCorrentePage() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private ImpiantoCorrentePage() {
			}
		}
		
		public class ImpostazioniPage {
			
			public const int CloudpasswordLabel = 2131886130;
			
			public const int CloudpasswordLabelError = 2131886132;
			
			public const int DiscoveryButton = 2131886122;
			
			public const int IPListView = 2131886116;
			
			public const int LayerCloud = 2131886125;
			
			public const int LayerUprog = 2131886118;
			
			public const int LayoutBT = 2131886099;
			
			public const int LayoutDesc = 2131886105;
			
			public const int LayoutListaIP = 2131886115;
			
			public const int LayoutRange = 2131886107;
			
			public const int LayoutTcp = 2131886102;
			
			public const int Layoutintervallo = 2131886108;
			
			public const int LayoutportaP = 2131886110;
			
			public const int TabCloud = 2131886124;
			
			public const int TabConnessioni = 2131886097;
			
			public const int TabImpostazioni = 2131886084;
			
			public const int TabUProg = 2131886117;
			
			public const int UprogLabel = 2131886120;
			
			public const int UprogList = 2131886121;
			
			public const int addIP = 2131886114;
			
			public const int avvertenza = 2131886096;
			
			public const int cercaUproglbl = 2131886123;
			
			public const int chkSelezionatoBT = 2131886100;
			
			public const int chkSelezionatoTCP = 2131886103;
			
			public const int codiceLabel = 2131886091;
			
			public const int confermaButton = 2131886080;
			
			public const int connessioneLabel = 2131886090;
			
			public const int eulaButton = 2131886089;
			
			public const int ipPortaTextBox = 2131886113;
			
			public const int ipTextBox = 2131886109;
			
			public const int lblBT = 2131886101;
			
			public const int lblEula = 2131886088;
			
			public const int lblPorta = 2131886112;
			
			public const int lblTCP = 2131886104;
			
			public const int lbldesc = 2131886106;
			
			public const int logInButton = 2131886081;
			
			public const int logOutButton = 2131886082;
			
			public const int onlyriceventiBGLabel = 2131886095;
			
			public const int passwordCambiaButton = 2131886087;
			
			public const int passwordLabel = 2131886086;
			
			public const int passwordTextBox = 2131886131;
			
			public const int pwsTextBox = 2131886111;
			
			public const int riceventiCheckBox = 2131886094;
			
			public const int ricordaCheckBox = 2131886133;
			
			public const int tabContainer = 2131886083;
			
			public const int titoConn = 2131886098;
			
			public const int titolCloud = 2131886126;
			
			public const int titolImpstazioni = 2131886085;
			
			public const int titolUprg = 2131886119;
			
			public const int titolbenvenutoCloud = 2131886127;
			
			public const int titoldispositivi = 2131886093;
			
			public const int usernameLabel = 2131886128;
			
			public const int usernameTextBox = 2131886129;
			
			public const int versioneLabel = 2131886092;
			
			static ImpostazioniPage() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private ImpostazioniPage() {
			}
		}
		
		public class LoginPage {
			
			public const int lblMessaggio = 2131951617;
			
			public const int lblTitolo = 2131951616;
			
			public const int loginButton = 2131951619;
			
			public const int skiplogin = 2131951620;
			
			public const int txtPassword = 2131951618;
			
			static LoginPage() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private LoginPage() {
			}
		}
		
		public class MainGrid {
			
			public const int Header = 2132082688;
			
			public const int connectUprog = 2132082691;
			
			public const int menu_overflow = 2132082692;
			
			public const int tempoRimanenteOffline = 2132082690;
			
			public const int titoloLabel = 2132082689;
			
			static MainGrid() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private MainGrid() {
			}
		}
		
		public class NuovoTelecomandoPage {
			
			public const int confermaButton = 2132213760;
			
			public const int erroreLabel = 2132213761;
			
			public const int finaleComboBox = 2132213767;
			
			public const int finaleRadioButton = 2132213765;
			
			public const int finaleTextBox = 2132213766;
			
			public const int inizialeTextBox = 2132213764;
			
			public const int numeroComboBox = 2132213769;
			
			public const int numeroRadioButton = 2132213768;
			
			public const int titoloLabel = 2132213762;
			
			public const int titoloSottoLabel = 2132213763;
			
			public const int txtUscita1 = 2132213770;
			
			public const int txtUscita2 = 2132213771;
			
			public const int txtUscita3 = 2132213772;
			
			public const int txtUscita4 = 2132213773;
			
			static NuovoTelecomandoPage() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private NuovoTelecomandoPage() {
			}
		}
		
		public class PasswordPage {
			
			public const int confermaButton = 2132279303;
			
			public const int confermaTextBox = 2132279301;
			
			public const int descrizioneLabel = 2132279297;
			
			public const int descrizioneTextBox = 2132279298;
			
			public const int nuovaTextBox = 2132279300;
			
			public const int outputLabel = 2132279302;
			
			public const int passwordTextBox = 2132279299;
			
			public const int titoloTextBox = 2132279296;
			
			static PasswordPage() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private PasswordPage() {
			}
		}
		
		public class RiceventePage {
			
			public const int ImgRicevente = 2132344853;
			
			public const int checkBox_all_tel = 2132344834;
			
			public const int editButton = 2132344832;
			
			public const int eliminaButton = 2132344833;
			
			public const int lblEtichetta = 2132344845;
			
			public const int lblPosizione = 2132344846;
			
			public const int lblSerialNumber = 2132344844;
			
			public const int lbl_Uscita1 = 2132344847;
			
			public const int lbl_Uscita2 = 2132344848;
			
			public const int lbl_Uscita3 = 2132344849;
			
			public const int lbl_Uscita4 = 2132344850;
			
			public const int leggiButton = 2132344836;
			
			public const int nuovoButton = 2132344835;
			
			public const int progressbar = 2132344839;
			
			public const int scriviButton = 2132344837;
			
			public const int scrollTelecomandi = 2132344841;
			
			public const int space = 2132344843;
			
			public const int tabCloni = 2132344858;
			
			public const int tabContainer = 2132344838;
			
			public const int tabGenerale = 2132344852;
			
			public const int tabTelecomandi = 2132344840;
			
			public const int tastiLabel = 2132344864;
			
			public const int telecomandiLabel = 2132344842;
			
			public const int telecomandiListView = 2132344851;
			
			public const int titoloLabel = 2132344854;
			
			public const int txtCapacita = 2132344856;
			
			public const int txtCodice = 2132344855;
			
			public const int txtCodiceComunita = 2132344857;
			
			public const int txtTasto1 = 2132344865;
			
			public const int txtTasto2 = 2132344866;
			
			public const int txtTasto3 = 2132344867;
			
			public const int txtTasto4 = 2132344868;
			
			public const int txtUscita1 = 2132344860;
			
			public const int txtUscita2 = 2132344861;
			
			public const int txtUscita3 = 2132344862;
			
			public const int txtUscita4 = 2132344863;
			
			public const int usciteLabel = 2132344859;
			
			static RiceventePage() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private RiceventePage() {
			}
		}
		
		public class SitiPage {
			
			public const int Cloudannulla = 2132410378;
			
			public const int Cloudarchivia = 2132410377;
			
			public const int Cloudestrai = 2132410376;
			
			public const int DiscoveryUprogButton = 2132410371;
			
			public const int SitiListView = 2132410382;
			
			public const int cancButton = 2132410375;
			
			public const int cercaButton = 2132410373;
			
			public const int cercaTextBox = 2132410372;
			
			public const int nuovoButton = 2132410369;
			
			public const int operazioniNormali = 2132410368;
			
			public const int operazioniSito = 2132410374;
			
			public const int progressbar = 2132410379;
			
			public const int syncButton = 2132410370;
			
			public const int titoloBenvenuto = 2132410380;
			
			public const int titoloLabel = 2132410381;
			
			static SitiPage() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private SitiPage() {
			}
		}
		
		public class SitiOfflinePage {
			
			public const int SitiListView = 2132475908;
			
			public const int cercaButton = 2132475906;
			
			public const int cercaLabel = 2132475904;
			
			public const int cercaTextBox = 2132475905;
			
			public const int titoloLabel = 2132475907;
			
			static SitiOfflinePage() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private SitiOfflinePage() {
			}
		}
		
		public class SitoCorrentePage {
			
			public const int ArchiviaButton = 2132541444;
			
			public const int EstraiButton = 2132541445;
			
			public const int ImpiantiListView = 2132541460;
			
			public const int ManutenzioneListView = 2132541468;
			
			public const int NormalLayer = 2132541441;
			
			public const int cercaButton = 2132541447;
			
			public const int cercaLabel = 2132541459;
			
			public const int cercaTextBox = 2132541446;
			
			public const int discoveryButton = 2132541443;
			
			public const int editButton = 2132541440;
			
			public const int imgimpianto = 2132541451;
			
			public const int lbldatamanutenzione = 2132541465;
			
			public const int lbldatamanutenzioneProx = 2132541466;
			
			public const int lblggdurata = 2132541467;
			
			public const int lblimpianto = 2132541463;
			
			public const int lblschede = 2132541464;
			
			public const int nuovoButton = 2132541442;
			
			public const int progressbar = 2132541449;
			
			public const int scrollManuntenzione = 2132541462;
			
			public const int tabContainer = 2132541448;
			
			public const int tabDispositivi = 2132541458;
			
			public const int tabGenerale = 2132541450;
			
			public const int tabManutenzione = 2132541461;
			
			public const int titoloLabel = 2132541452;
			
			public const int txtCitta = 2132541455;
			
			public const int txtDescrizione = 2132541456;
			
			public const int txtID = 2132541457;
			
			public const int txtIndirizzo = 2132541454;
			
			public const int txtProprietario = 2132541453;
			
			static SitoCorrentePage() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private SitoCorrentePage() {
			}
		}
		
		public class StartupPage {
			
			public const int avvertenza = 2132606977;
			
			public const int lbl = 2132606976;
			
			static StartupPage() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private StartupPage() {
			}
		}
		
		public class SyncPage {
			
			public const int descrizioneLabel = 2132672514;
			
			public const int dettagliLabel = 2132672515;
			
			public const int leggiButton = 2132672516;
			
			public const int leggiLabel = 2132672518;
			
			public const int leggiTitoloLabel = 2132672517;
			
			public const int progressbar = 2132672512;
			
			public const int scriviButton = 2132672519;
			
			public const int scriviLabel = 2132672521;
			
			public const int scriviTitoloLabel = 2132672520;
			
			public const int titoloLabel = 2132672513;
			
			static SyncPage() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private SyncPage() {
			}
		}
		
		public class TemplateAddPopUp {
			
			public const int RiceventeGroup = 2132738051;
			
			public const int confermabutton = 2132738053;
			
			public const int exitbutton = 2132738052;
			
			public const int infoImg = 2132738048;
			
			public const int testo = 2132738050;
			
			public const int testomain = 2132738049;
			
			static TemplateAddPopUp() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private TemplateAddPopUp() {
			}
		}
		
		public class TemplateAllarme {
			
			public const int lblDescrizione = 2132803587;
			
			public const int lblErrore = 2132803586;
			
			public const int lblID = 2132803584;
			
			public const int lblManovra = 2132803585;
			
			static TemplateAllarme() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private TemplateAllarme() {
			}
		}
		
		public class TemplateDiagnosticaIngresso {
			
			public const int imgAcceso = 2132869120;
			
			public const int imgSpento = 2132869121;
			
			public const int lblNome = 2132869122;
			
			static TemplateDiagnosticaIngresso() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private TemplateDiagnosticaIngresso() {
			}
		}
		
		public class TemplateIPListView {
			
			public const int lblNome = 2133000192;
			
			static TemplateIPListView() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private TemplateIPListView() {
			}
		}
		
		public class TemplateImpianto {
			
			public const int codicecom = 2132934661;
			
			public const int imgaltro = 2132934656;
			
			public const int imgconnettore = 2132934658;
			
			public const int imgimpianto = 2132934657;
			
			public const int lblNome = 2132934659;
			
			public const int tipo = 2132934660;
			
			static TemplateImpianto() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private TemplateImpianto() {
			}
		}
		
		public class TemplateManutenzione {
			
			public const int lbldatamanutenzione = 2133065730;
			
			public const int lbldatamanutenzioneProx = 2133065731;
			
			public const int lblggdurata = 2133065732;
			
			public const int lblimpianto = 2133065728;
			
			public const int lblschede = 2133065729;
			
			static TemplateManutenzione() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private TemplateManutenzione() {
			}
		}
		
		public class TemplateParametro {
			
			public const int lblDescrizione = 2133131264;
			
			public const int lblValore = 2133131265;
			
			static TemplateParametro() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private TemplateParametro() {
			}
		}
		
		public class TemplatePopUp {
			
			public const int ImgUprog = 2133196801;
			
			public const int confermabutton = 2133196806;
			
			public const int exitbutton = 2133196805;
			
			public const int infoImg = 2133196800;
			
			public const int testo = 2133196803;
			
			public const int testodettagli = 2133196804;
			
			public const int testomain = 2133196802;
			
			static TemplatePopUp() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private TemplatePopUp() {
			}
		}
		
		public class TemplateScheda {
			
			public const int ButtonEdit = 2133327874;
			
			public const int centraleButton = 2133327880;
			
			public const int editButton = 2133327875;
			
			public const int layoutDate = 2133327876;
			
			public const int lblID = 2133327872;
			
			public const int letturaLabel = 2133327878;
			
			public const int modificaLabel = 2133327877;
			
			public const int riceventeButton = 2133327881;
			
			public const int statoLabel = 2133327879;
			
			public const int txtDescrizione = 2133327873;
			
			static TemplateScheda() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private TemplateScheda() {
			}
		}
		
		public class TemplateSito {
			
			public const int imgCloud = 2133393409;
			
			public const int imgSito = 2133393408;
			
			public const int lblDati = 2133393411;
			
			public const int lblNome = 2133393410;
			
			static TemplateSito() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private TemplateSito() {
			}
		}
		
		public class TemplateSitoCloud {
			
			public const int chkSelezionato = 2133458944;
			
			public const int imgSito = 2133458945;
			
			public const int lblDati = 2133458947;
			
			public const int lblNome = 2133458946;
			
			static TemplateSitoCloud() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private TemplateSitoCloud() {
			}
		}
		
		public class TemplateTelecomando {
			
			public const int chkSelezionato = 2133524480;
			
			public const int imgaltro = 2133524481;
			
			public const int lblEtichetta = 2133524484;
			
			public const int lblPosizione = 2133524485;
			
			public const int lblProprietario = 2133524483;
			
			public const int lblSerial = 2133524482;
			
			public const int lblUscita1 = 2133524486;
			
			public const int lblUscita2 = 2133524487;
			
			public const int lblUscita3 = 2133524488;
			
			public const int lblUscita4 = 2133524489;
			
			static TemplateTelecomando() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private TemplateTelecomando() {
			}
		}
		
		public class TemplateUProg {
			
			public const int lblNome = 2133590016;
			
			public const int lblUri = 2133590017;
			
			static TemplateUProg() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private TemplateUProg() {
			}
		}
		
		public class TemplateUProgRicevente {
			
			public const int imgimpianto = 2133655552;
			
			public const int lblInfo = 2133655553;
			
			public const int lblInfo1 = 2133655554;
			
			public const int lbldettagli = 2133655555;
			
			static TemplateUProgRicevente() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private TemplateUProgRicevente() {
			}
		}
		
		public class Templatericevente {
			
			public const int imgimpianto = 2133262336;
			
			public const int lbldescrizione = 2133262338;
			
			public const int lblsito = 2133262337;
			
			static Templatericevente() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Templatericevente() {
			}
		}
		
		public class UProgBottoniPage {
			
			public const int LabelProgrammazione = 2133721106;
			
			public const int Labelcerca = 2133721099;
			
			public const int Labelclonacodice = 2133721109;
			
			public const int Labelclonafisso = 2133721117;
			
			public const int Labelclonamaster = 2133721113;
			
			public const int Labelleggi = 2133721103;
			
			public const int imgcerca = 2133721098;
			
			public const int imgclonacodice = 2133721108;
			
			public const int imgclonafisso = 2133721116;
			
			public const int imgclonamaster = 2133721112;
			
			public const int imgleggi = 2133721102;
			
			public const int labelreplay = 2133721092;
			
			public const int labelstart = 2133721094;
			
			public const int labeluniflat = 2133721090;
			
			public const int layoutcerca = 2133721097;
			
			public const int layoutclonacodice = 2133721107;
			
			public const int layoutclonafisso = 2133721115;
			
			public const int layoutclonamaster = 2133721111;
			
			public const int layoutleggi = 2133721101;
			
			public const int mainlayer = 2133721093;
			
			public const int radioGroup = 2133721088;
			
			public const int replay = 2133721091;
			
			public const int tabClona = 2133721105;
			
			public const int tabContainer = 2133721095;
			
			public const int tabGenerale = 2133721096;
			
			public const int testocerca = 2133721100;
			
			public const int testoclonacodice = 2133721110;
			
			public const int testoclonafisso = 2133721118;
			
			public const int testoclonamaster = 2133721114;
			
			public const int testoleggi = 2133721104;
			
			public const int uniflat = 2133721089;
			
			static UProgBottoniPage() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private UProgBottoniPage() {
			}
		}
		
		public class UProgPage {
			
			public const int ImgUprog = 2133786627;
			
			public const int confermaButton = 2133786625;
			
			public const int labelTitolo = 2133786626;
			
			public const int labelmsg = 2133786632;
			
			public const int labelreplay = 2133786631;
			
			public const int layerRicevente = 2133786628;
			
			public const int riceventiListView = 2133786633;
			
			public const int ripetiButton = 2133786624;
			
			public const int txtCodice = 2133786629;
			
			public const int txtCodiceComunita = 2133786630;
			
			static UProgPage() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private UProgPage() {
			}
		}
		
		public class Attribute {
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public class Color {
			
			public const int AliceBlue = 2131034171;
			
			public const int AntiqueWhite = 2131034161;
			
			public const int Aqua = 2131034251;
			
			public const int Aquamarine = 2131034224;
			
			public const int Azure = 2131034169;
			
			public const int Beige = 2131034166;
			
			public const int Bisque = 2131034140;
			
			public const int Black = 2131034266;
			
			public const int BlanchedAlmond = 2131034138;
			
			public const int Blue = 2131034262;
			
			public const int BlueViolet = 2131034217;
			
			public const int Brown = 2131034205;
			
			public const int BurlyWood = 2131034179;
			
			public const int CadetBlue = 2131034235;
			
			public const int Chartreuse = 2131034225;
			
			public const int Chocolate = 2131034189;
			
			public const int Coral = 2131034150;
			
			public const int CornflowerBlue = 2131034234;
			
			public const int Cornsilk = 2131034134;
			
			public const int Crimson = 2131034182;
			
			public const int Cyan = 2131034252;
			
			public const int DarkBlue = 2131034264;
			
			public const int DarkCyan = 2131034258;
			
			public const int DarkGoldenrod = 2131034197;
			
			public const int DarkGray = 2131034204;
			
			public const int DarkGreen = 2131034261;
			
			public const int DarkKhaki = 2131034194;
			
			public const int DarkMagenta = 2131034215;
			
			public const int DarkOliveGreen = 2131034236;
			
			public const int DarkOrange = 2131034149;
			
			public const int DarkOrchid = 2131034208;
			
			public const int DarkRed = 2131034216;
			
			public const int DarkSalmon = 2131034176;
			
			public const int DarkSeaGreen = 2131034213;
			
			public const int DarkSlateBlue = 2131034239;
			
			public const int DarkSlateGray = 2131034245;
			
			public const int DarkTurquoise = 2131034256;
			
			public const int DarkViolet = 2131034210;
			
			public const int DeepPink = 2131034154;
			
			public const int DeepSkyBlue = 2131034257;
			
			public const int DimGray = 2131034232;
			
			public const int DodgerBlue = 2131034249;
			
			public const int FireBrick = 2131034198;
			
			public const int FloralWhite = 2131034132;
			
			public const int ForestGreen = 2131034247;
			
			public const int Fuchsia = 2131034155;
			
			public const int Gainsboro = 2131034181;
			
			public const int GhostWhite = 2131034163;
			
			public const int Gold = 2131034144;
			
			public const int Goldenrod = 2131034184;
			
			public const int Gray = 2131034220;
			
			public const int Green = 2131034260;
			
			public const int GreenYellow = 2131034202;
			
			public const int Honeydew = 2131034170;
			
			public const int HotPink = 2131034151;
			
			public const int IndianRed = 2131034191;
			
			public const int Indigo = 2131034237;
			
			public const int Ivory = 2131034128;
			
			public const int Khaki = 2131034172;
			
			public const int Lavender = 2131034177;
			
			public const int LavenderBlush = 2131034136;
			
			public const int LawnGreen = 2131034226;
			
			public const int LemonChiffon = 2131034133;
			
			public const int LightBlue = 2131034203;
			
			public const int LightCoral = 2131034173;
			
			public const int LightCyan = 2131034178;
			
			public const int LightGoldenrodYellow = 2131034159;
			
			public const int LightGreen = 2131034212;
			
			public const int LightGrey = 2131034187;
			
			public const int LightPink = 2131034146;
			
			public const int LightSalmon = 2131034148;
			
			public const int LightSeaGreen = 2131034248;
			
			public const int LightSkyBlue = 2131034218;
			
			public const int LightSlateGray = 2131034228;
			
			public const int LightSteelBlue = 2131034200;
			
			public const int LightYellow = 2131034129;
			
			public const int Lime = 2131034254;
			
			public const int LimeGreen = 2131034244;
			
			public const int Linen = 2131034160;
			
			public const int Magenta = 2131034156;
			
			public const int Maroon = 2131034223;
			
			public const int MediumAquamarine = 2131034233;
			
			public const int MediumBlue = 2131034263;
			
			public const int MediumOrchid = 2131034196;
			
			public const int MediumPurple = 2131034211;
			
			public const int MediumSeaGreen = 2131034243;
			
			public const int MediumSlateBlue = 2131034227;
			
			public const int MediumSpringGreen = 2131034255;
			
			public const int MediumTurquoise = 2131034238;
			
			public const int MediumVioletRed = 2131034192;
			
			public const int MidnightBlue = 2131034250;
			
			public const int MintCream = 2131034164;
			
			public const int MistyRose = 2131034139;
			
			public const int Moccasin = 2131034141;
			
			public const int NavajoWhite = 2131034142;
			
			public const int Navy = 2131034265;
			
			public const int OldLace = 2131034158;
			
			public const int Olive = 2131034221;
			
			public const int OliveDrab = 2131034230;
			
			public const int Orange = 2131034147;
			
			public const int OrangeRed = 2131034153;
			
			public const int Orchid = 2131034185;
			
			public const int PaleGoldenrod = 2131034174;
			
			public const int PaleGreen = 2131034209;
			
			public const int PaleTurquoise = 2131034201;
			
			public const int PaleVioletRed = 2131034183;
			
			public const int PapayaWhip = 2131034137;
			
			public const int PeachPuff = 2131034143;
			
			public const int Peru = 2131034190;
			
			public const int Pink = 2131034145;
			
			public const int Plum = 2131034180;
			
			public const int PowderBlue = 2131034199;
			
			public const int Purple = 2131034222;
			
			public const int Red = 2131034157;
			
			public const int RosyBrown = 2131034195;
			
			public const int RoyalBlue = 2131034241;
			
			public const int SaddleBrown = 2131034214;
			
			public const int Salmon = 2131034162;
			
			public const int SandyBrown = 2131034168;
			
			public const int SeaGreen = 2131034246;
			
			public const int Seashell = 2131034135;
			
			public const int Sienna = 2131034206;
			
			public const int Silver = 2131034193;
			
			public const int SkyBlue = 2131034219;
			
			public const int SlateBlue = 2131034231;
			
			public const int SlateGray = 2131034229;
			
			public const int Snow = 2131034131;
			
			public const int SpringGreen = 2131034253;
			
			public const int SteelBlue = 2131034240;
			
			public const int Tan = 2131034188;
			
			public const int Teal = 2131034259;
			
			public const int Thistle = 2131034186;
			
			public const int Tomato = 2131034152;
			
			public const int Turquoise = 2131034242;
			
			public const int Violet = 2131034175;
			
			public const int Wheat = 2131034167;
			
			public const int White = 2131034127;
			
			public const int WhiteSmoke = 2131034165;
			
			public const int Yellow = 2131034130;
			
			public const int YellowGreen = 2131034207;
			
			public const int aqua = 2131034120;
			
			public const int black = 2131034126;
			
			public const int blue = 2131034124;
			
			public const int fuchsia = 2131034113;
			
			public const int gray = 2131034116;
			
			public const int green = 2131034123;
			
			public const int lime = 2131034121;
			
			public const int maroon = 2131034119;
			
			public const int navy = 2131034125;
			
			public const int olive = 2131034117;
			
			public const int purple = 2131034118;
			
			public const int red = 2131034114;
			
			public const int silver = 2131034115;
			
			public const int teal = 2131034122;
			
			public const int yellow = 2131034112;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		public class Drawable {
			
			public const int acceso = 2130837504;
			
			public const int @add = 2130837505;
			
			public const int agg = 2130837506;
			
			public const int annulla = 2130837507;
			
			public const int attiva = 2130837508;
			
			public const int attivazione = 2130837509;
			
			public const int automatic_doors = 2130837510;
			
			public const int automatic_doors_gray = 2130837511;
			
			public const int barra = 2130837512;
			
			public const int bftwifi = 2130837624;
			
			public const int telvidex = 2130837513;
			
			public const int telvidex_grande = 2130837514;
			
			public const int Bluetooth = 2130837515;
			
			public const int bluetooth = 2130837625;
			
			public const int bollard = 2130837516;
			
			public const int bollard_gray = 2130837517;
			
			public const int bordo = 2130837518;
			
			public const int bordoimp = 2130837519;
			
			public const int bt_spp = 2130837626;
			
			public const int buttoncerca = 2130837520;
			
			public const int calendario = 2130837521;
			
			public const int cancel = 2130837522;
			
			public const int centrale = 2130837523;
			
			public const int centrale_gray = 2130837524;
			
			public const int cerca = 2130837525;
			
			public const int clona = 2130837526;
			
			public const int Cloud = 2130837527;
			
			public const int CloudAggiornato = 2130837528;
			
			public const int cloudaggiornato = 2130837627;
			
			public const int CloudAnnulla = 2130837529;
			
			public const int cloudarchived = 2130837628;
			
			public const int Cloudarchivia = 2130837530;
			
			public const int cloudarchiviato = 2130837629;
			
			public const int CloudAttenzione = 2130837531;
			
			public const int cloudattenzione = 2130837630;
			
			public const int cloudbackup_eliminato = 2130837631;
			
			public const int CloudBloccato = 2130837532;
			
			public const int cloudbloccato = 2130837632;
			
			public const int cloudconflicted = 2130837633;
			
			public const int clouddeleting = 2130837634;
			
			public const int CloudEliminato = 2130837533;
			
			public const int cloudeliminato = 2130837635;
			
			public const int clouderrore = 2130837636;
			
			public const int Cloudestrai = 2130837534;
			
			public const int CloudEstratto = 2130837535;
			
			public const int cloudestratto = 2130837637;
			
			public const int CloudExit = 2130837536;
			
			public const int CloudInDownload = 2130837537;
			
			public const int cloudindownload = 2130837638;
			
			public const int CloudInUpload = 2130837538;
			
			public const int cloudinupload = 2130837639;
			
			public const int cloudlocked = 2130837640;
			
			public const int cloudlocking = 2130837641;
			
			public const int CloudLogin = 2130837539;
			
			public const int cloudmodificato_estratto = 2130837642;
			
			public const int cloudmodificato_nonestratto = 2130837643;
			
			public const int cloudnonpresenteincloud = 2130837644;
			
			public const int cloudnullo = 2130837645;
			
			public const int cloudnuovo = 2130837646;
			
			public const int cloudoperazione = 2130837647;
			
			public const int cloudsyncon = 2130837648;
			
			public const int cloudunlocked = 2130837649;
			
			public const int cloudunlocking = 2130837650;
			
			public const int coneikhm_edit = 2130837651;
			
			public const int coneikhm_uprog = 2130837652;
			
			public const int conferma = 2130837540;
			
			public const int connect = 2130837541;
			
			public const int customers = 2130837542;
			
			public const int discovery = 2130837543;
			
			public const int edit = 2130837544;
			
			public const int ee_link = 2130837653;
			
			public const int elimina = 2130837545;
			
			public const int errore = 2130837546;
			
			public const int esporta = 2130837547;
			
			public const int garage_over = 2130837548;
			
			public const int garage_over_gray = 2130837549;
			
			public const int garage_sectional = 2130837550;
			
			public const int garage_sectional_gray = 2130837551;
			
			public const int gate_doors = 2130837552;
			
			public const int gate_doors_gray = 2130837553;
			
			public const int gate_sliding = 2130837554;
			
			public const int gate_sliding_gray = 2130837555;
			
			public const int gauge = 2130837556;
			
			public const int gestione_parcheggi_grigia = 2130837557;
			
			public const int gestione_parcheggi_rossa = 2130837558;
			
			public const int header_sfondo = 2130837559;
			
			public const int header_sfondo2 = 2130837560;
			
			public const int header_sfondo3 = 2130837561;
			
			public const int hid = 2130837654;
			
			public const int homepage = 2130837562;
			
			public const int horizbar = 2130837563;
			
			public const int ic_action_overflow = 2130837564;
			
			public const int icona = 2130837655;
			
			public const int icona_cerca_white_48 = 2130837656;
			
			public const int icona_conferma = 2130837657;
			
			public const int icona_edit_small = 2130837658;
			
			public const int icona_wifi_48 = 2130837659;
			
			public const int IconaScrivi48 = 2130837660;
			
			public const int icone_impianti = 2130837565;
			
			public const int icone_impianti_gr = 2130837566;
			
			public const int impianto = 2130837567;
			
			public const int impianto_gray = 2130837568;
			
			public const int importa = 2130837569;
			
			public const int indietro = 2130837570;
			
			public const int indietroBig = 2130837571;
			
			public const int info = 2130837572;
			
			public const int invalido = 2130837573;
			
			public const int Keys = 2130837574;
			
			public const int leggi = 2130837575;
			
			public const int lente = 2130837661;
			
			public const int logoStampe = 2130837576;
			
			public const int none = 2130837662;
			
			public const int nuovo = 2130837577;
			
			public const int offline_lente = 2130837578;
			
			public const int parking = 2130837579;
			
			public const int parking_gray = 2130837580;
			
			public const int pipe = 2130837581;
			
			public const int proposals = 2130837582;
			
			public const int residenziale = 2130837583;
			
			public const int restart = 2130837584;
			
			public const int ricevente = 2130837585;
			
			public const int ricevente_gray = 2130837586;
			
			public const int rs485 = 2130837663;
			
			public const int sacs = 2130837664;
			
			public const int salva = 2130837587;
			
			public const int scheda = 2130837665;
			
			public const int scheda_gray = 2130837666;
			
			public const int scrivi = 2130837588;
			
			public const int settings = 2130837589;
			
			public const int sfondo_diag = 2130837590;
			
			public const int sito = 2130837591;
			
			public const int sito_gray = 2130837592;
			
			public const int sliding_doors = 2130837593;
			
			public const int sliding_doors_gray = 2130837594;
			
			public const int sostituisci = 2130837595;
			
			public const int spento = 2130837596;
			
			public const int stampa = 2130837597;
			
			public const int sync = 2130837598;
			
			public const int tcp = 2130837599;
			
			public const int telecomando = 2130837600;
			
			public const int telecomando_clone = 2130837601;
			
			public const int telecomando_leggi = 2130837602;
			
			public const int telecomando_trova = 2130837603;
			
			public const int u_link = 2130837667;
			
			public const int unibase2 = 2130837604;
			
			public const int uprog = 2130837605;
			
			public const int uprog_CavoRadio = 2130837606;
			
			public const int uprog_cavoradio = 2130837668;
			
			public const int uprog_ClonaCavo = 2130837607;
			
			public const int uprog_clonacavo = 2130837669;
			
			public const int uprog_CodiceRicevitore = 2130837608;
			
			public const int uprog_codicericevitore = 2130837670;
			
			public const int uprog_CollegaRicevente = 2130837609;
			
			public const int uprog_collegaricevente = 2130837671;
			
			public const int uprog_con_filo = 2130837610;
			
			public const int uprog_con_replay = 2130837611;
			
			public const int uprog_disabled = 2130837672;
			
			public const int uprog_Errore = 2130837612;
			
			public const int uprog_errore = 2130837673;
			
			public const int uprog_Info = 2130837613;
			
			public const int uprog_info = 2130837674;
			
			public const int uprog_Ok = 2130837614;
			
			public const int uprog_ok = 2130837675;
			
			public const int uprog_PremiDesiderato = 2130837615;
			
			public const int uprog_premidesiderato = 2130837676;
			
			public const int uprog_PremiNascosto = 2130837616;
			
			public const int uprog_preminascosto = 2130837677;
			
			public const int uprog_Programmazione = 2130837617;
			
			public const int uprog_programmazione = 2130837678;
			
			public const int uprog_Rilascia = 2130837618;
			
			public const int uprog_rilascia = 2130837679;
			
			public const int uprog_TreTasti = 2130837619;
			
			public const int uprog_tretasti = 2130837680;
			
			public const int uprog_Warning = 2130837620;
			
			public const int uprog_warning = 2130837681;
			
			public const int usb = 2130837621;
			
			public const int uservice = 2130837622;
			
			public const int wan = 2130837682;
			
			public const int warning = 2130837683;
			
			public const int wifi = 2130837623;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public class Id {
			
			public const int accettoCheckBox = 2131165189;
			
			public const int allarmiLayout = 2131165190;
			
			public const int allarmiListView = 2131165191;
			
			public const int ArchiviaButton = 2131165192;
			
			public const int attivaButton = 2131165193;
			
			public const int bottoni = 2131165194;
			
			public const int btnApertura1 = 2131165195;
			
			public const int btnApertura2 = 2131165196;
			
			public const int btnApriPedonale = 2131165197;
			
			public const int btnArresto = 2131165198;
			
			public const int btnChiusura1 = 2131165199;
			
			public const int btnChiusura2 = 2131165200;
			
			public const int btnClearDiagnostica = 2131165201;
			
			public const int btnDiscovery = 2131165202;
			
			public const int btnEdit = 2131165203;
			
			public const int btnLeggi = 2131165204;
			
			public const int btnScrivi = 2131165205;
			
			public const int butDiscoveryID = 2131165206;
			
			public const int butLoginCloud = 2131165207;
			
			public const int butLogOutCloud = 2131165208;
			
			public const int buttonaddip = 2131165209;
			
			public const int buttonCancel = 2131165210;
			
			public const int buttoneula = 2131165211;
			
			public const int buttonImpRefresh = 2131165212;
			
			public const int buttonOk = 2131165213;
			
			public const int ButtonPanel = 2131165214;
			
			public const int buttonpass = 2131165215;
			
			public const int buttonSavePref = 2131165216;
			
			public const int Cancel = 2131165217;
			
			public const int centrale_btn = 2131165218;
			
			public const int CercaButton = 2131165219;
			
			public const int cercaButton = 2131165220;
			
			public const int cercaLabel = 2131165221;
			
			public const int CercaTextBox = 2131165222;
			
			public const int cercaTextBox = 2131165223;
			
			public const int chartLayout = 2131165224;
			
			public const int check = 2131165225;
			
			public const int chiavettaLabel = 2131165226;
			
			public const int chiavettaTitoloLabel = 2131165227;
			
			public const int chkbox_bt = 2131165228;
			
			public const int chkbox_soloriceventi = 2131165229;
			
			public const int chkbox_tcp = 2131165230;
			
			public const int chkSelezionato = 2131165231;
			
			public const int CloudAnnulla = 2131165232;
			
			public const int CloudArchivia = 2131165233;
			
			public const int CloudArchiviaBtn = 2131165234;
			
			public const int CloudArchiviaLabel = 2131165235;
			
			public const int CloudEstrai = 2131165236;
			
			public const int CloudpasswordLabel = 2131165237;
			
			public const int CloudSitiListView = 2131165238;
			
			public const int CloudSyncID = 2131165239;
			
			public const int codiceLabel = 2131165240;
			
			public const int codicePanel = 2131165241;
			
			public const int codiceTextBox = 2131165242;
			
			public const int coneikhmEditIcon = 2131165243;
			
			public const int confermaButton = 2131165244;
			
			public const int continuaButton = 2131165245;
			
			public const int customTitle = 2131165246;
			
			public const int deleteButton = 2131165247;
			
			public const int DemoButton = 2131165248;
			
			public const int DemoDescLabel = 2131165249;
			
			public const int DemoPanel = 2131165250;
			
			public const int Descrizione = 2131165251;
			
			public const int descrizioneLabel = 2131165252;
			
			public const int dettaglilabel = 2131165253;
			
			public const int diagnosticaLayout = 2131165254;
			
			public const int discoveryButton = 2131165255;
			
			public const int editButton = 2131165256;
			
			public const int editParametriLogica = 2131165257;
			
			public const int editPass = 2131165258;
			
			public const int edtscadenza = 2131165259;
			
			public const int EliminaRiceventeButton = 2131165260;
			
			public const int errorelable = 2131165261;
			
			public const int EstraiButton = 2131165262;
			
			public const int Etichetta = 2131165263;
			
			public const int finaleComboBox = 2131165264;
			
			public const int finaleRadiobutton = 2131165265;
			
			public const int finaleTextBox = 2131165266;
			
			public const int footer = 2131165184;
			
			public const int generaleLayout = 2131165267;
			
			public const int graficoLayout = 2131165268;
			
			public const int idEsteso = 2131165269;
			
			public const int idImpianto = 2131165270;
			
			public const int iduprog = 2131165271;
			
			public const int image = 2131165272;
			
			public const int ImageButtonConnectUprog = 2131165273;
			
			public const int ImageButtonSettingsForm = 2131165274;
			
			public const int imageView1 = 2131165187;
			
			public const int Img = 2131165275;
			
			public const int imgAndata = 2131165276;
			
			public const int imgCentrale = 2131165277;
			
			public const int imgClonamaster = 2131165278;
			
			public const int imgClonamemoriafissa = 2131165279;
			
			public const int imgClonaTelecomandoConCodice = 2131165280;
			
			public const int imgCloud = 2131165281;
			
			public const int imgConnessione = 2131165282;
			
			public const int ImgDiagnosticaAttivo = 2131165283;
			
			public const int ImgDiagnosticaNonAttivo = 2131165284;
			
			public const int imgleggiprogrammatore = 2131165285;
			
			public const int imgPreview = 2131165286;
			
			public const int imgricercatelecomando = 2131165287;
			
			public const int imgRicevente = 2131165288;
			
			public const int imgRitorno = 2131165289;
			
			public const int imgsito = 2131165290;
			
			public const int imgUprog = 2131165291;
			
			public const int ImpiantiListView = 2131165292;
			
			public const int impIPListView = 2131165293;
			
			public const int info = 2131165294;
			
			public const int ingressiLayout = 2131165295;
			
			public const int ingressiListView = 2131165296;
			
			public const int inizialeTextBox = 2131165297;
			
			public const int ipaddress = 2131165298;
			
			public const int ipport = 2131165299;
			
			public const int Labelclonacodice = 2131165300;
			
			public const int LabelClonaTelecomandomaster = 2131165301;
			
			public const int LabelclonatelecomandoMemoriafissa = 2131165302;
			
			public const int labelErrore = 2131165303;
			
			public const int Labelldisment = 2131165304;
			
			public const int Labelleggiprogrammatore = 2131165305;
			
			public const int labelMax = 2131165306;
			
			public const int labelMin = 2131165307;
			
			public const int labelmsg = 2131165308;
			
			public const int LabelProgrammazione = 2131165309;
			
			public const int labelreplay = 2131165310;
			
			public const int labelstartUPROG = 2131165311;
			
			public const int labeltitolo = 2131165312;
			
			public const int labelValore = 2131165313;
			
			public const int LastScan = 2131165314;
			
			public const int LastUpdate = 2131165315;
			
			public const int Lastupdate = 2131165316;
			
			public const int layercloud = 2131165317;
			
			public const int layerUprog = 2131165318;
			
			public const int layout_edit = 2131165319;
			
			public const int layoutBT = 2131165320;
			
			public const int layoutClonaTelecomandConCodice = 2131165321;
			
			public const int layoutClonaTelecomandoMaster = 2131165322;
			
			public const int layoutClonaTelecomandomemoriafissa = 2131165323;
			
			public const int layoutDesc = 2131165324;
			
			public const int layoutleggi = 2131165325;
			
			public const int layoutRange = 2131165326;
			
			public const int layoutricerca = 2131165327;
			
			public const int layoutTCP = 2131165328;
			
			public const int lblMessage = 2131165329;
			
			public const int lblVersione = 2131165330;
			
			public const int leggiButton = 2131165331;
			
			public const int LeggiRiceventeButton = 2131165332;
			
			public const int linear_layout_header = 2131165333;
			
			public const int linear_layout_header_disment = 2131165334;
			
			public const int linear_layout_header_generale = 2131165335;
			
			public const int linear_layout_header_menu = 2131165336;
			
			public const int linear_layout_header_schede = 2131165337;
			
			public const int linearLayout1 = 2131165186;
			
			public const int linearLayout4 = 2131165188;
			
			public const int linearLayout5 = 2131165185;
			
			public const int logicheLayout = 2131165338;
			
			public const int logicheListView = 2131165339;
			
			public const int logInButton = 2131165340;
			
			public const int loginButton = 2131165341;
			
			public const int loginSkip = 2131165342;
			
			public const int logOutButton = 2131165343;
			
			public const int m_btn_cancel = 2131165344;
			
			public const int m_btn_ok = 2131165345;
			
			public const int m_image_msg_info1 = 2131165346;
			
			public const int m_image_msg_info2 = 2131165347;
			
			public const int m_text_msg_info1 = 2131165348;
			
			public const int m_text_msg_info2 = 2131165349;
			
			public const int ManutenzioneListView = 2131165350;
			
			public const int menoButton = 2131165351;
			
			public const int menu_main_cloud = 2131165352;
			
			public const int menu_main_logout = 2131165353;
			
			public const int menu_main_save = 2131165354;
			
			public const int menu_main_settings = 2131165355;
			
			public const int ModificaRiceventeButton = 2131165356;
			
			public const int myprogress = 2131165357;
			
			public const int myProgressBar = 2131165358;
			
			public const int myprogressbar = 2131165359;
			
			public const int nomeParametro = 2131165360;
			
			public const int NormalLayer = 2131165361;
			
			public const int Notifiche = 2131165362;
			
			public const int numeroComboBox = 2131165363;
			
			public const int numeroRadioButton = 2131165364;
			
			public const int NuovoButton = 2131165365;
			
			public const int nuovoButton = 2131165366;
			
			public const int NuovoRiceventeButton = 2131165367;
			
			public const int OperazioniNormali = 2131165368;
			
			public const int OperazioniSito = 2131165369;
			
			public const int outputLabel = 2131165370;
			
			public const int outputPanel = 2131165371;
			
			public const int page_title = 2131165372;
			
			public const int parametriLayout = 2131165373;
			
			public const int parametriListView = 2131165374;
			
			public const int ParametroTitolo = 2131165375;
			
			public const int ParametroValore = 2131165376;
			
			public const int password = 2131165377;
			
			public const int passwordConfermaTextBox = 2131165378;
			
			public const int passwordLabel = 2131165379;
			
			public const int passwordLabelError = 2131165380;
			
			public const int passwordNuovaTextBox = 2131165381;
			
			public const int passwordText = 2131165382;
			
			public const int passwordTextBox = 2131165383;
			
			public const int pbar2 = 2131165384;
			
			public const int pickDate = 2131165385;
			
			public const int piuButton = 2131165386;
			
			public const int Posizione = 2131165387;
			
			public const int progressBar1 = 2131165388;
			
			public const int progressLabel = 2131165389;
			
			public const int progressPosizione = 2131165390;
			
			public const int Proprietario = 2131165391;
			
			public const int radioCombinazione = 2131165392;
			
			public const int Radiogoup = 2131165393;
			
			public const int replayblue = 2131165394;
			
			public const int ricevente_btn = 2131165395;
			
			public const int ricevente_uprog_descrizione = 2131165396;
			
			public const int ricevente_uprog_impianto = 2131165397;
			
			public const int ricevente_uprog_sito = 2131165398;
			
			public const int RiceventeCodiceComunitaText = 2131165399;
			
			public const int RiceventeCodiceText = 2131165400;
			
			public const int RiceventeImageView = 2131165401;
			
			public const int RiceventeTabCloni = 2131165402;
			
			public const int RiceventeTabContainer = 2131165403;
			
			public const int RiceventeTabGenerale = 2131165404;
			
			public const int RiceventeTabTelecomandi = 2131165405;
			
			public const int RiceventeTasto1Text = 2131165406;
			
			public const int RiceventeTasto2Text = 2131165407;
			
			public const int RiceventeTasto3Text = 2131165408;
			
			public const int RiceventeTasto4Text = 2131165409;
			
			public const int RiceventeTelecomandiLabel = 2131165410;
			
			public const int RiceventeTelecomandiListView = 2131165411;
			
			public const int RiceventeTelecomandiText = 2131165412;
			
			public const int RiceventeTitoloLabel = 2131165413;
			
			public const int RiceventeUscita1Text = 2131165414;
			
			public const int RiceventeUscita2Text = 2131165415;
			
			public const int RiceventeUscita3Text = 2131165416;
			
			public const int RiceventeUscita4Text = 2131165417;
			
			public const int riceventiListView = 2131165418;
			
			public const int ricordaCheckBox = 2131165419;
			
			public const int ripetiButton = 2131165420;
			
			public const int RSpace = 2131165421;
			
			public const int schedeListView = 2131165422;
			
			public const int ScriviRiceventeButton = 2131165423;
			
			public const int segment_text = 2131165424;
			
			public const int serialLabel = 2131165425;
			
			public const int SerialNumber = 2131165426;
			
			public const int serialTextBox = 2131165427;
			
			public const int SitiListTitoloText = 2131165428;
			
			public const int SitiListView = 2131165429;
			
			public const int SitiTitoloText = 2131165430;
			
			public const int sostituisciButton = 2131165431;
			
			public const int SottoTitolo = 2131165432;
			
			public const int sovrascriviButton = 2131165433;
			
			public const int TabCloud = 2131165434;
			
			public const int TabConn = 2131165435;
			
			public const int tabcontainer = 2131165436;
			
			public const int tabcontainerMonitoring = 2131165437;
			
			public const int TabLayout = 2131165438;
			
			public const int tabLayout0 = 2131165439;
			
			public const int tabLayout1 = 2131165440;
			
			public const int tabLayout2 = 2131165441;
			
			public const int TabPageImpostazioni = 2131165442;
			
			public const int TabPageUProg = 2131165443;
			
			public const int tabTabs = 2131165444;
			
			public const int TestoClonaTelecomandconcodice = 2131165445;
			
			public const int TestoclonaTelecomandomaster = 2131165446;
			
			public const int TestoclonatelecomandoMemoriafissa = 2131165447;
			
			public const int testoctyellWhitesmentU = 2131165448;
			
			public const int testoimport = 2131165449;
			
			public const int testoleggiprogrammatore = 2131165450;
			
			public const int testoricercatelecomando = 2131165451;
			
			public const int text1 = 2131165452;
			
			public const int textImpianto = 2131165453;
			
			public const int textIndirizzo = 2131165454;
			
			public const int textLibraryVersionBlindSuiteExtendedProduct = 2131165455;
			
			public const int textNome = 2131165456;
			
			public const int textproduttore = 2131165457;
			
			public const int textRimaste = 2131165458;
			
			public const int textSito = 2131165459;
			
			public const int textViewLibraryVersionAndroidPaketa = 2131165460;
			
			public const int titolbenvenutoCloud = 2131165461;
			
			public const int titolCloud = 2131165462;
			
			public const int titollabel = 2131165463;
			
			public const int Titolo = 2131165464;
			
			public const int titoloBenvenuto = 2131165465;
			
			public const int titoloLabel = 2131165466;
			
			public const int titololabel = 2131165467;
			
			public const int titololabel2 = 2131165468;
			
			public const int tvMsg = 2131165469;
			
			public const int txtCitta = 2131165470;
			
			public const int txtCodice = 2131165471;
			
			public const int txtCodiceComunita = 2131165472;
			
			public const int TxtData = 2131165473;
			
			public const int TxtDataDiManutenzione = 2131165474;
			
			public const int txtDataManutenzione = 2131165475;
			
			public const int txtDataManutenzioneProssima = 2131165476;
			
			public const int TxtDataPrevista = 2131165477;
			
			public const int txtDesc = 2131165478;
			
			public const int TxtDescrizione = 2131165479;
			
			public const int txtDescrizione = 2131165480;
			
			public const int txtEtichetta = 2131165481;
			
			public const int TxtGiorni = 2131165482;
			
			public const int txtID = 2131165483;
			
			public const int TxtImpianto = 2131165484;
			
			public const int TxtIndice = 2131165485;
			
			public const int txtIndirizzo = 2131165486;
			
			public const int TxtIP = 2131165487;
			
			public const int TxtManovra = 2131165488;
			
			public const int txtManovre = 2131165489;
			
			public const int txtManovreUltimaManutenzione = 2131165490;
			
			public const int txtName = 2131165491;
			
			public const int TxtNome = 2131165492;
			
			public const int txtPosizione = 2131165493;
			
			public const int txtProprietario = 2131165494;
			
			public const int TxtScheda = 2131165495;
			
			public const int txtTipoElementoSelezionato = 2131165496;
			
			public const int txtUscita1 = 2131165497;
			
			public const int txtUscita2 = 2131165498;
			
			public const int txtUscita3 = 2131165499;
			
			public const int txtUscita4 = 2131165500;
			
			public const int txtVersione = 2131165501;
			
			public const int uniflatgreen = 2131165502;
			
			public const int Uscita1 = 2131165503;
			
			public const int Uscita2 = 2131165504;
			
			public const int Uscita3 = 2131165505;
			
			public const int Uscita4 = 2131165506;
			
			public const int usciteListView = 2131165507;
			
			public const int usernameLabel = 2131165508;
			
			public const int usernameText = 2131165509;
			
			public const int usernameTextBox = 2131165510;
			
			public const int valore = 2131165511;
			
			public const int velocitaLabel = 2131165512;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public class Layout {
			
			public const int AttivazionePage = 2130903040;
			
			public const int CentralePage = 2130903041;
			
			public const int CloudImportaPage = 2130903042;
			
			public const int CloudLoginPage = 2130903043;
			
			public const int EditParametroLogicaPage = 2130903044;
			
			public const int EditTelecomandoPage = 2130903045;
			
			public const int EulaPage = 2130903046;
			
			public const int HomePage = 2130903047;
			
			public const int ImpiantiOfflinePage = 2130903048;
			
			public const int ImpiantiPage = 2130903049;
			
			public const int ImpiantoCorrentePage = 2130903050;
			
			public const int ImpostazioniPage = 2130903051;
			
			public const int layout1 = 2130903052;
			
			public const int LoginPage = 2130903053;
			
			public const int main_activity_actions = 2130903054;
			
			public const int MainHeader = 2130903055;
			
			public const int menu = 2130903056;
			
			public const int NuovoTelecomandoPage = 2130903057;
			
			public const int PasswordPage = 2130903058;
			
			public const int RiceventePage = 2130903059;
			
			public const int SitiPage = 2130903060;
			
			public const int SitiPageOffline = 2130903061;
			
			public const int SitoCorrentePage = 2130903062;
			
			public const int StartupPage = 2130903063;
			
			public const int SyncPage = 2130903064;
			
			public const int TelecomandiAddPopupLayout = 2130903084;
			
			public const int TemplateAddPopUp = 2130903065;
			
			public const int TemplateAllarme = 2130903066;
			
			public const int TemplateDiagnosticaIngresso = 2130903067;
			
			public const int TemplateImpianto = 2130903068;
			
			public const int TemplateIPListView = 2130903069;
			
			public const int TemplateManutenzione = 2130903070;
			
			public const int TemplateParametro = 2130903071;
			
			public const int TemplatePopUp = 2130903072;
			
			public const int Templatericevente = 2130903073;
			
			public const int TemplateScheda = 2130903074;
			
			public const int TemplateSito = 2130903075;
			
			public const int TemplateSitoCloud = 2130903076;
			
			public const int TemplateTelecomando = 2130903077;
			
			public const int TemplateUProg = 2130903078;
			
			public const int TemplateUProgRicevente = 2130903079;
			
			public const int Tmp = 2130903080;
			
			public const int tmp2 = 2130903081;
			
			public const int UProgBottoniPage = 2130903082;
			
			public const int UProgPage = 2130903083;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public class Menu {
			
			public const int menu_main = 2132148228;
			
			public const int primo = 2132148224;
			
			public const int quarto = 2132148227;
			
			public const int quinto = 2132148226;
			
			public const int secondo = 2132148225;
			
			static Menu() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu() {
			}
		}
		
		public class Overflow {
			
			public const int item_cloud = 2132017154;
			
			public const int item_exit = 2132017155;
			
			public const int item_salva = 2132017152;
			
			public const int item_setting = 2132017153;
			
			static Overflow() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Overflow() {
			}
		}
		
		public class String {
			
			public const int AggiuntaRadio = 2130968915;
			
			public const int ApplicationName = 2130968577;
			
			public const int cambio_password = 2130968916;
			
			public const int CercaTelecomando = 2130968917;
			
			public const int ClonaAggiunta = 2130968918;
			
			public const int ClonaConCodice = 2130968919;
			
			public const int ClonaConCodiceCavo = 2130968920;
			
			public const int ClonaFisso = 2130968921;
			
			public const int ClonaFissoCavo = 2130968922;
			
			public const int ClonaMaster = 2130968923;
			
			public const int ClonaMasterCavo = 2130968924;
			
			public const int ClonaRadio = 2130968925;
			
			public const int cloud = 2130968926;
			
			public const int CloudStringAnnulla = 2130968838;
			
			public const int CloudStringArchivia = 2130968839;
			
			public const int CloudStringBenvenuti = 2130968840;
			
			public const int CloudStringCodiciUsati = 2130968841;
			
			public const int CloudStringConfermaPassword = 2130968842;
			
			public const int CloudStringConfermato = 2130968843;
			
			public const int CloudStringErroreAbilitazione = 2130968844;
			
			public const int CloudStringErroreChiave = 2130968845;
			
			public const int CloudStringErroreSitiMassimi = 2130968846;
			
			public const int CloudStringEstrai = 2130968847;
			
			public const int CloudStringMailCorpo = 2130968848;
			
			public const int CloudStringMailOggetto = 2130968849;
			
			public const int CloudStringMaxSiti = 2130968854;
			
			public const int CloudStringMsgUpload = 2130968851;
			
			public const int CloudStringUnlock = 2130968850;
			
			public const int CloudStringUpload = 2130968852;
			
			public const int CloudStringUtenteAttivazione = 2130968853;
			
			public const int codice = 2130968927;
			
			public const int codiceComunita = 2130968928;
			
			public const int ComandiUProgAggiuntaCavo = 2130968855;
			
			public const int ComandiUProgAggiuntaRadio = 2130968856;
			
			public const int ComandiUProgCercaDescrizione = 2130968857;
			
			public const int ComandiUProgCercaTelecomando = 2130968858;
			
			public const int ComandiUProgClonaAggiunta = 2130968859;
			
			public const int ComandiUProgClonaConCodice = 2130968860;
			
			public const int ComandiUProgClonaConCodiceAbstract = 2130968861;
			
			public const int ComandiUProgClonaConCodiceCavo = 2130968862;
			
			public const int ComandiUProgClonaConCodiceDescrizione = 2130968863;
			
			public const int ComandiUProgClonaConCodiceTitolo = 2130968864;
			
			public const int ComandiUProgClonaFisso = 2130968865;
			
			public const int ComandiUProgClonaFissoCavo = 2130968866;
			
			public const int ComandiUProgClonaFissoDescrizione = 2130968867;
			
			public const int ComandiUProgClonaFissoTitolo = 2130968868;
			
			public const int ComandiUProgClonaMaster = 2130968869;
			
			public const int ComandiUProgClonaMasterCavo = 2130968870;
			
			public const int ComandiUProgClonaMasterDescrizione = 2130968871;
			
			public const int ComandiUProgClonaMasterTelecomando = 2130968872;
			
			public const int ComandiUProgClonaMasterTelecomandoDestinazione = 2130968873;
			
			public const int ComandiUProgClonaMasterTelecomandoDestinazioneRadio = 2130968874;
			
			public const int ComandiUProgClonaMasterTitolo = 2130968875;
			
			public const int ComandiUProgClonaRadio = 2130968876;
			
			public const int ComandiUProgCollega = 2130968877;
			
			public const int ComandiUProgConReplay = 2130968878;
			
			public const int ComandiUProgDatiRicevente = 2130968879;
			
			public const int ComandiUProgErroreSeed = 2130968880;
			
			public const int ComandiUProgErroreTasto = 2130968881;
			
			public const int ComandiUProgLeggiTelecomando = 2130968882;
			
			public const int ComandiUProgLeggiTelecomandoDescrizione = 2130968883;
			
			public const int ComandiUProgLeggiTelecomandoVeloce = 2130968884;
			
			public const int ComandiUProgNonTELVIDEX = 2130968885;
			
			public const int ComandiUProgNuovoCloneFilo = 2130968886;
			
			public const int ComandiUProgNuovoCloneRadio = 2130968887;
			
			public const int ComandiUProgNuovoEtichetta = 2130968888;
			
			public const int ComandiUProgNuovoUprog1 = 2130968889;
			
			public const int ComandiUProgNuovoUprog2 = 2130968890;
			
			public const int ComandiUProgNuovoUprog3 = 2130968891;
			
			public const int ComandiUProgNuovoUprog4 = 2130968892;
			
			public const int ComandiUProgPremiTastoDesiderato = 2130968893;
			
			public const int ComandiUProgPremiTastoNascosto = 2130968894;
			
			public const int ComandiUProgProgrammazione = 2130968895;
			
			public const int ComandiUProgProgrammazione3Tasti = 2130968896;
			
			public const int ComandiUProgProgrammazioneErrore53 = 2130968897;
			
			public const int ComandiUProgProgrammazioneErrore54 = 2130968898;
			
			public const int ComandiUProgProgrammazioneErrore55 = 2130968899;
			
			public const int ComandiUProgProgrammazioneOk = 2130968900;
			
			public const int ComandiUProgProgrammazioneTitolo = 2130968901;
			
			public const int ComandiUProgReplayDi = 2130968902;
			
			public const int ComandiUProgRicomincia = 2130968903;
			
			public const int ComandiUProgRilasciaTastoNascosto = 2130968904;
			
			public const int ComandiUProgSostituzioneFilo = 2130968905;
			
			public const int ComandiUProgSostituzioneRadio = 2130968906;
			
			public const int ComandiUProgTRCClonixParticolare = 2130968910;
			
			public const int ComandiUProgTRCIntricPersonalizzato = 2130968911;
			
			public const int ComandiUProgTelecomandoNonPosizionato = 2130968907;
			
			public const int ComandiUProgTelecomandoNonTrovato = 2130968908;
			
			public const int ComandiUProgTitolo = 2130968909;
			
			public const int ComandiUProgTrcOk = 2130968912;
			
			public const int ComandiUProgViaFilo = 2130968913;
			
			public const int ComandiUProgViaRadio = 2130968914;
			
			public const int ComboMenuAddTelecomando = 2130968929;
			
			public const int conferma_password = 2130968930;
			
			public const int connections = 2130968931;
			
			public const int d_capacita = 2130968932;
			
			public const int d_cloni = 2130968933;
			
			public const int d_codice = 2130968934;
			
			public const int d_comunita = 2130968935;
			
			public const int d_generale = 2130968936;
			
			public const int d_salvato = 2130968937;
			
			public const int d_seleziona_tutti = 2130968938;
			
			public const int d_telecomandi = 2130968939;
			
			public const int d_usc1 = 2130968940;
			
			public const int d_usc2 = 2130968941;
			
			public const int d_usc3 = 2130968942;
			
			public const int d_usc4 = 2130968943;
			
			public const int DatiSalvati = 2130968944;
			
			public const int descrizione = 2130968945;
			
			public const int disment = 2130968946;
			
			public const int DispositivoLabelTelecomandoComando = 2130968947;
			
			public const int Hello = 2130968576;
			
			public const int identificativo = 2130968948;
			
			public const int Impianto = 2130968949;
			
			public const int lblCentraleSalvata = 2130968950;
			
			public const int lblCorrente = 2130968951;
			
			public const int lblDataManutenzione = 2130968952;
			
			public const int lblDataManutenzioneProssima = 2130968953;
			
			public const int lblDescrizione = 2130968954;
			
			public const int lblGenerale = 2130968955;
			
			public const int lblModello = 2130968956;
			
			public const int lblMotore = 2130968957;
			
			public const int lblPosizione = 2130968958;
			
			public const int lblSoglia = 2130968959;
			
			public const int lblVelocita = 2130968960;
			
			public const int LeggiTelecomando = 2130968961;
			
			public const int LeggiTelecomandoVeloce = 2130968962;
			
			public const int ListaDeiSiti = 2130968963;
			
			public const int MainMenu_uProg = 2130968964;
			
			public const int massimo = 2130968965;
			
			public const int menu_main_cloud = 2130968966;
			
			public const int menu_main_logout = 2130969044;
			
			public const int menu_main_save = 2130969045;
			
			public const int menu_main_settings = 2130969046;
			
			public const int message_01 = 2130968967;
			
			public const int MessaggioInfoInserisciTelecomando = 2130968968;
			
			public const int MessaggioInfoTrasferimentoDatiImpianto = 2130968969;
			
			public const int minimo = 2130968970;
			
			public const int msgchiusura = 2130968971;
			
			public const int msgcrc = 2130968972;
			
			public const int msgNode = 2130968973;
			
			public const int nessuna_modifica_impianto = 2130968974;
			
			public const int No = 2130968975;
			
			public const int nome = 2130968976;
			
			public const int NomeRicevente = 2130968977;
			
			public const int password = 2130968978;
			
			public const int pocedure_login_passwordPage1 = 2130968979;
			
			public const int pocedure_login_passwordPage2 = 2130968980;
			
			public const int pocedure_login_passwordPage3 = 2130968981;
			
			public const int principale = 2130968982;
			
			public const int saved = 2130968983;
			
			public const int schede = 2130968984;
			
			public const int serialIndirizzoFinale = 2130968985;
			
			public const int serialTelecomando = 2130968986;
			
			public const int settings_page = 2130968987;
			
			public const int Si = 2130968988;
			
			public const int SistemaAbilitato = 2130968989;
			
			public const int Sito = 2130968990;
			
			public const int SitoCorrente_Tab_DEVICES = 2130968991;
			
			public const int SitoCorrente_Tab_General = 2130968992;
			
			public const int SitoCorrenteCancellatoPrefix = 2130968993;
			
			public const int SostituzioneFilo = 2130968994;
			
			public const int SostituzioneRadio = 2130968995;
			
			public const int tabDispositivi = 2130968996;
			
			public const int TabellaSito_Citta = 2130968997;
			
			public const int TabellaSito_Descrizione = 2130968998;
			
			public const int TabellaSito_ID = 2130968999;
			
			public const int TabellaSito_Indirizzo = 2130969000;
			
			public const int TabellaSito_Proprietario = 2130969001;
			
			public const int tabGenerale = 2130969002;
			
			public const int tabManutenzione = 2130969003;
			
			public const int tastoUscita1 = 2130969004;
			
			public const int tastoUscita2 = 2130969005;
			
			public const int tastoUscita3 = 2130969006;
			
			public const int tastoUscita4 = 2130969007;
			
			public const int Telecomandi_aggiungiRi = 2130969008;
			
			public const int Telecomandi_menuAggiungi = 2130969009;
			
			public const int TelecomandiMessaggioCLONA = 2130969010;
			
			public const int telecomando_append = 2130969011;
			
			public const int telecomando_append_numero = 2130969012;
			
			public const int telecomando_append_quanti = 2130969013;
			
			public const int TestiAccesa = 2130968586;
			
			public const int TestiAggiornamento = 2130968588;
			
			public const int TestiAggiungi = 2130968589;
			
			public const int TestiAllarme = 2130968590;
			
			public const int TestiAllarmi = 2130968591;
			
			public const int TestiAnagrafica = 2130968592;
			
			public const int TestiAnnulla = 2130968593;
			
			public const int TestiAntiaggressione = 2130968594;
			
			public const int TestiApertura = 2130968595;
			
			public const int TestiApriVersione = 2130968596;
			
			public const int TestiApriVersioneDescrizione = 2130968597;
			
			public const int TestiArchivio = 2130968598;
			
			public const int TestiAttiva = 2130968599;
			
			public const int TestiAttivazione = 2130968600;
			
			public const int TestiAttivazioneCorretta = 2130968604;
			
			public const int TestiAttivazioneDescrizione = 2130968605;
			
			public const int TestiAttivazioneErrore = 2130968606;
			
			public const int TestiAttivazioneTempoScaduto = 2130968607;
			
			public const int TestiAttivazioneTitolo = 2130968608;
			
			public const int TestiAvanti = 2130968609;
			
			public const int TestiAvvertenza = 2130968587;
			
			public const int TestiAvvio = 2130968610;
			
			public const int TestiBT = 2130968579;
			
			public const int TestiBar = 2130968611;
			
			public const int TestiBarriera = 2130968612;
			
			public const int TestiBenvenuto = 2130968613;
			
			public const int TestiBistabile = 2130968614;
			
			public const int TestiCambia = 2130968615;
			
			public const int TestiCancelloBattente = 2130968616;
			
			public const int TestiCancelloScorrevole = 2130968617;
			
			public const int TestiCapacitaEeprom = 2130968618;
			
			public const int TestiCapienza = 2130968619;
			
			public const int TestiCaricamento = 2130968620;
			
			public const int TestiCentrale = 2130968621;
			
			public const int TestiCerca = 2130968622;
			
			public const int TestiCercaUprog = 2130968585;
			
			public const int TestiCheckConnettivita = 2130968623;
			
			public const int TestiChiavetta = 2130968624;
			
			public const int TestiChiusura = 2130968625;
			
			public const int TestiCitta = 2130968626;
			
			public const int TestiClearValori = 2130968627;
			
			public const int TestiClona = 2130968628;
			
			public const int TestiCloni = 2130968629;
			
			public const int TestiClose = 2130968630;
			
			public const int TestiCloud = 2130968581;
			
			public const int TestiCodiceCD = 2130968631;
			
			public const int TestiCodiceComunita = 2130968632;
			
			public const int TestiCodiceRicevitore = 2130968633;
			
			public const int TestiCodiceSbagliato = 2130968634;
			
			public const int TestiComandi = 2130968635;
			
			public const int TestiComando = 2130968636;
			
			public const int TestiComando2ChRadio = 2130968637;
			
			public const int TestiComandoClose = 2130968638;
			
			public const int TestiComandoInvia = 2130968639;
			
			public const int TestiComandoOpen = 2130968640;
			
			public const int TestiComandoPedonale = 2130968641;
			
			public const int TestiComandoRipeti = 2130968642;
			
			public const int TestiComandoTest = 2130968643;
			
			public const int TestiConferma = 2130968644;
			
			public const int TestiConfermaDisabilita = 2130968645;
			
			public const int TestiConfermaEliminazione = 2130968646;
			
			public const int TestiConfermaSovrascrivereSito = 2130968647;
			
			public const int TestiConfermaUscita = 2130968648;
			
			public const int TestiConnessione = 2130968649;
			
			public const int TestiConnettereUprog = 2130968650;
			
			public const int TestiConnettore = 2130968651;
			
			public const int TestiConsoleMostra = 2130968652;
			
			public const int TestiContattaTELVIDEX = 2130968601;
			
			public const int TestiContinuaLettura = 2130968653;
			
			public const int TestiContinuaLetturaDescrizione = 2130968654;
			
			public const int TestiControlloAccessi = 2130968655;
			
			public const int TestiCopia = 2130968656;
			
			public const int TestiCorrente = 2130968657;
			
			public const int TestiDataManutenzione = 2130968658;
			
			public const int TestiDataManutenzioneGiorni = 2130968659;
			
			public const int TestiDataManutenzioneProssima = 2130968660;
			
			public const int TestiDefaultCloni = 2130968661;
			
			public const int TestiDemo = 2130968603;
			
			public const int TestiDemoDesc = 2130968602;
			
			public const int TestiDescrizione = 2130968662;
			
			public const int TestiDestinazione = 2130968663;
			
			public const int TestiDettagli = 2130968664;
			
			public const int TestiDiagnostica = 2130968665;
			
			public const int TestiDisabilitato = 2130968666;
			
			public const int TestiDisconnessione = 2130968667;
			
			public const int TestiDiscovery = 2130968668;
			
			public const int TestiDiscoveryBackground = 2130968669;
			
			public const int TestiDiscoveryImpianti = 2130968670;
			
			public const int TestiDiscoveryImpiantiID = 2130968671;
			
			public const int TestiDiscoveryRete = 2130968672;
			
			public const int TestiDisponibili = 2130968837;
			
			public const int TestiDispositivi = 2130968673;
			
			public const int TestiDissuasore = 2130968674;
			
			public const int TestiElimina = 2130968675;
			
			public const int TestiErrore = 2130968676;
			
			public const int TestiErroreValidaImpianto = 2130968677;
			
			public const int TestiEsci = 2130968678;
			
			public const int TestiEsporta = 2130968679;
			
			public const int TestiEsportazioneOk = 2130968680;
			
			public const int TestiEtichetta = 2130968681;
			
			public const int TestiEula = 2130968578;
			
			public const int TestiEulaAccetto = 2130968682;
			
			public const int TestiEulaCondizioni = 2130968683;
			
			public const int TestiExceptionAnnulla = 2130968684;
			
			public const int TestiExceptionAttivazione = 2130968685;
			
			public const int TestiExceptionAttivazioneConnessione = 2130968686;
			
			public const int TestiExceptionConnessione = 2130968687;
			
			public const int TestiExceptionConnettore = 2130968688;
			
			public const int TestiExceptionInternet = 2130968689;
			
			public const int TestiExceptionLogin = 2130968690;
			
			public const int TestiExceptionLoginTentativi = 2130968691;
			
			public const int TestiExceptionMappatura = 2130968692;
			
			public const int TestiExceptionPincode = 2130968693;
			
			public const int TestiFrequenza = 2130968694;
			
			public const int TestiHomePage = 2130968695;
			
			public const int TestiIDCentraleAssociata = 2130968696;
			
			public const int TestiIP = 2130968583;
			
			public const int TestiId = 2130968584;
			
			public const int TestiIdentificativo = 2130968697;
			
			public const int TestiIgnoraSovrascrivi = 2130968698;
			
			public const int TestiImpianti = 2130968699;
			
			public const int TestiImpiantiGestisci = 2130968700;
			
			public const int TestiImpiantiNelleVicinanze = 2130968701;
			
			public const int TestiImpiantiVicinanze = 2130968702;
			
			public const int TestiImpianto = 2130968703;
			
			public const int TestiImpiantoStato = 2130968704;
			
			public const int TestiImporta = 2130968705;
			
			public const int TestiImpostazioni = 2130968706;
			
			public const int TestiIndice = 2130968707;
			
			public const int TestiIndietro = 2130968708;
			
			public const int TestiIndirizzo = 2130968709;
			
			public const int TestiInformazioni = 2130968710;
			
			public const int TestiIngressi = 2130968711;
			
			public const int TestiLeggi = 2130968712;
			
			public const int TestiLettura = 2130968713;
			
			public const int TestiLibera = 2130968714;
			
			public const int TestiLingua = 2130968715;
			
			public const int TestiLivello = 2130968716;
			
			public const int TestiLocazione = 2130968717;
			
			public const int TestiLogica = 2130968718;
			
			public const int TestiLogiche = 2130968719;
			
			public const int TestiLogin = 2130968720;
			
			public const int TestiLoginInCorso = 2130968722;
			
			public const int TestiLogs = 2130968721;
			
			public const int TestiMacNonTrovato = 2130968723;
			
			public const int TestiMail = 2130968582;
			
			public const int TestiManovre = 2130968724;
			
			public const int TestiManovreAllaUltimaManutenzione = 2130968725;
			
			public const int TestiManovreManutenzione = 2130968726;
			
			public const int TestiManutenzione = 2130968727;
			
			public const int TestiMassimo = 2130968728;
			
			public const int TestiMinimo = 2130968729;
			
			public const int TestiModifica = 2130968730;
			
			public const int TestiMonostabile = 2130968731;
			
			public const int TestiMostraConsole = 2130968732;
			
			public const int TestiMotore = 2130968733;
			
			public const int TestiMotori = 2130968734;
			
			public const int TestiMotoriCollegati = 2130968735;
			
			public const int TestiNecessario = 2130968736;
			
			public const int TestiNessuno = 2130968737;
			
			public const int TestiNome = 2130968738;
			
			public const int TestiNonCorretto = 2130968739;
			
			public const int TestiNumeroManovra = 2130968740;
			
			public const int TestiNuovaAttivazione = 2130968741;
			
			public const int TestiNuovo = 2130968742;
			
			public const int TestiNuovoRicevente = 2130968743;
			
			public const int TestiOfflineBottone = 2130968744;
			
			public const int TestiOfflineGestisci = 2130968745;
			
			public const int TestiOpen = 2130968746;
			
			public const int TestiParametri = 2130968747;
			
			public const int TestiParametriLimiti = 2130968748;
			
			public const int TestiParametro = 2130968749;
			
			public const int TestiPassword = 2130968750;
			
			public const int TestiPasswordCambia = 2130968751;
			
			public const int TestiPasswordCambiaTitolo = 2130968752;
			
			public const int TestiPasswordConfema = 2130968753;
			
			public const int TestiPasswordConferma = 2130968754;
			
			public const int TestiPasswordCorrente = 2130968755;
			
			public const int TestiPasswordNonCoincide = 2130968756;
			
			public const int TestiPasswordNonCorrente = 2130968757;
			
			public const int TestiPasswordNulla = 2130968758;
			
			public const int TestiPasswordNuova = 2130968759;
			
			public const int TestiPasswordRichiesta = 2130968760;
			
			public const int TestiPasswordRicorda = 2130968761;
			
			public const int TestiPasswordTitolo = 2130968762;
			
			public const int TestiPedonale = 2130968763;
			
			public const int TestiPorta = 2130968764;
			
			public const int TestiPortaAutomatica = 2130968765;
			
			public const int TestiPortaIndustriale = 2130968767;
			
			public const int TestiPortaSliding = 2130968768;
			
			public const int TestiPortadaGarage = 2130968766;
			
			public const int TestiPosizione = 2130968769;
			
			public const int TestiProprietario = 2130968770;
			
			public const int TestiQuasiSatura = 2130968771;
			
			public const int TestiRicevente = 2130968772;
			
			public const int TestiRichiestaAttivazione = 2130968773;
			
			public const int TestiRichiesto = 2130968774;
			
			public const int TestiSaltaLogin = 2130968775;
			
			public const int TestiSalva = 2130968776;
			
			public const int TestiSalvataggioOk = 2130968777;
			
			public const int TestiSalvataggioPresente = 2130968778;
			
			public const int TestiSalvataggioTrovato = 2130968779;
			
			public const int TestiSatura = 2130968780;
			
			public const int TestiScheda = 2130968781;
			
			public const int TestiScrittura = 2130968782;
			
			public const int TestiScrivi = 2130968783;
			
			public const int TestiSelezionaTutto = 2130968784;
			
			public const int TestiSerialNumber = 2130968785;
			
			public const int TestiSerialNumberFinale = 2130968786;
			
			public const int TestiSerialNumberIniziale = 2130968787;
			
			public const int TestiSito = 2130968788;
			
			public const int TestiSitoEsistente = 2130968789;
			
			public const int TestiSoglia = 2130968790;
			
			public const int TestiSoloRiceventi = 2130968791;
			
			public const int TestiSorgente = 2130968792;
			
			public const int TestiSostituisci = 2130968793;
			
			public const int TestiSovraScrivere = 2130968794;
			
			public const int TestiSovraScrivereSito = 2130968795;
			
			public const int TestiSpenta = 2130968796;
			
			public const int TestiStampa = 2130968797;
			
			public const int TestiStart = 2130968798;
			
			public const int TestiStartEsterno = 2130968799;
			
			public const int TestiStartInterno = 2130968800;
			
			public const int TestiStatistiche = 2130968801;
			
			public const int TestiStato = 2130968802;
			
			public const int TestiStop = 2130968803;
			
			public const int TestiSyncDettagli = 2130968804;
			
			public const int TestiSyncNessuna = 2130968805;
			
			public const int TestiSysUltimaLettura = 2130968806;
			
			public const int TestiSysUltimaModifica = 2130968807;
			
			public const int TestiTCP = 2130968580;
			
			public const int TestiTasti = 2130968808;
			
			public const int TestiTasto1 = 2130968809;
			
			public const int TestiTasto2 = 2130968810;
			
			public const int TestiTasto3 = 2130968811;
			
			public const int TestiTasto4 = 2130968812;
			
			public const int TestiTelecomandi = 2130968813;
			
			public const int TestiTelecomando = 2130968814;
			
			public const int TestiTelecomandoAggiungi = 2130968815;
			
			public const int TestiTelecomandoAttuali = 2130968816;
			
			public const int TestiTelecomandoNumero = 2130968817;
			
			public const int TestiTemporizzata = 2130968818;
			
			public const int TestiTrasferisciImpianto = 2130968819;
			
			public const int TestiTrasferisciImpiantoDescrizione = 2130968820;
			
			public const int TestiUProg = 2130968822;
			
			public const int TestiUProgOperazioni = 2130968823;
			
			public const int TestiUnibase = 2130968821;
			
			public const int TestiUscita1 = 2130968824;
			
			public const int TestiUscita2 = 2130968825;
			
			public const int TestiUscita3 = 2130968826;
			
			public const int TestiUscita4 = 2130968827;
			
			public const int TestiUscite = 2130968828;
			
			public const int TestiUsername = 2130968829;
			
			public const int TestiUservice = 2130968830;
			
			public const int TestiValore = 2130968831;
			
			public const int TestiValori = 2130968832;
			
			public const int TestiVelocita = 2130968833;
			
			public const int TestiVersione = 2130968834;
			
			public const int TestiVersioneUlink = 2130968835;
			
			public const int TestiVisualizza = 2130968836;
			
			public const int testo_etichetta = 2130969014;
			
			public const int testo_posizione = 2130969015;
			
			public const int testo_proprietario = 2130969016;
			
			public const int testo_uscita1 = 2130969017;
			
			public const int testo_uscita2 = 2130969018;
			
			public const int testo_uscita3 = 2130969019;
			
			public const int testo_uscita4 = 2130969020;
			
			public const int TextEtichetta = 2130969021;
			
			public const int TextRxFiloClonaUprog = 2130969022;
			
			public const int TextRxFiloComando = 2130969023;
			
			public const int TextRxRadioClonaUprog = 2130969024;
			
			public const int TextRxRadioComando = 2130969025;
			
			public const int TextUprogFrancia1 = 2130969026;
			
			public const int TextUprogFrancia2 = 2130969027;
			
			public const int TextUprogFrancia3 = 2130969028;
			
			public const int TextUprogFrancia4 = 2130969029;
			
			public const int titoloAllarmi = 2130969030;
			
			public const int titoloDiagnostica = 2130969031;
			
			public const int titoloLogiche = 2130969032;
			
			public const int titoloParametri = 2130969033;
			
			public const int titoloUbase = 2130969034;
			
			public const int txtManovre = 2130969035;
			
			public const int txtManovreUltimaManutenzione = 2130969036;
			
			public const int UltimaLettura = 2130969037;
			
			public const int UltimaModifica = 2130969038;
			
			public const int UProg = 2130969039;
			
			public const int UscitaTitolo = 2130969040;
			
			public const int user_error = 2130969041;
			
			public const int username_pass_non_corretti = 2130969042;
			
			public const int valore = 2130969043;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
		
		public class Style {
			
			public const int MyProgressBar = 2131099649;
			
			public const int Theme = 2131099648;
			
			public const int bottoneComando = 2131099671;
			
			public const int bottoneComandoBig = 2131099674;
			
			public const int bottoneComandoExec = 2131099672;
			
			public const int bottoneComandoSmall = 2131099675;
			
			public const int bottoneComandoSync = 2131099670;
			
			public const int bottoneImmagine = 2131099676;
			
			public const int bottoneMenu = 2131099677;
			
			public const int bottoneSync = 2131099678;
			
			public const int bottoneadd = 2131099673;
			
			public const int editTxt = 2131099650;
			
			public const int errore = 2131099667;
			
			public const int footer = 2131099662;
			
			public const int listView = 2131099663;
			
			public const int main = 2131099665;
			
			public const int mainPage = 2131099664;
			
			public const int mainpop = 2131099666;
			
			public const int tab = 2131099669;
			
			public const int tabContainer = 2131099679;
			
			public const int testo = 2131099655;
			
			public const int testobold = 2131099657;
			
			public const int testoboldimpianto = 2131099658;
			
			public const int testoimpianto = 2131099659;
			
			public const int testolista = 2131099656;
			
			public const int testosmall = 2131099660;
			
			public const int testosmallbold = 2131099661;
			
			public const int textbox = 2131099668;
			
			public const int titolo = 2131099652;
			
			public const int titoloChiaro = 2131099653;
			
			public const int titoloPiccolo = 2131099654;
			
			public const int txtView = 2131099651;
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
	}
}
#pragma warning restore 1591
