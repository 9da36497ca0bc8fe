using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace MCXShape
{
	#region TCDF
	
    /// <summary>
    /// Classe principale relativa ad un CDF. La classe viene istanziata in fase di lettura/scrittura del file CDF
    /// </summary>
	public class TCDF
	{
		/// <summary>
		/// These fields are not used anywhere in the code shown.
		/// </summary>
		private int tmpSWID;
		private int tmpSWVersion;
		
		#region Versioni interne del formato CDF: 
		
		// Versione CDF in uso nella suite, al momento 0
        public static int CDF_FORMAT_VERSION = 0;

        #endregion

        #region Classe Header e inner classes varie

        /// <summary>
        /// Informazione generale relativa allo SHAPE BSP, HeaderSW è un attributo di TCDF
        /// </summary>
        public class THeader
        {
            /// <summary>
            /// Nome dello SHAPE corrisponde all'attributo Name di TCDF
            /// </summary>
            public string Name;

            /// <summary>
            /// Tipo di applicazione, attributo obsoleto
            /// </summary>
            public int AppType;
            
            /// <summary>
            /// Sottotipo relativo all’applicazione, attributo obsoleto
            /// </summary>
            public int AppSubType;

            /// <summary>
            /// Stringa descrittiva dello SHAPE
            /// </summary>
            public string Description;

            /// <summary>
            /// SWID is an alias for AppType and is excluded from XML, so AppType alone carries the
            /// value in the file.
            /// </summary>
            [System.Xml.Serialization.XmlIgnore]
            public int SWID
            {
                get { return AppType; }
                set { AppType = value; }
            }

            /// <summary>
            /// Lo stringa corrispondente attributo SWVersion di TCDF, numero che identifica univocamente lo shape
            /// </summary>
            public int SWVersion;
            
            /// <summary>
            /// Path relativo a stringa descrittiva dello Shape
            /// </summary>
            public List<TCodeNumber> CodeNumbers = new List<TCodeNumber>();
            
            /// <summary>
            /// Path relativo stringa della descrizione dello SHAPE
            /// </summary>
            public int DescriptionIdx = -1;

            /// <summary>
            /// Versione relativa al formallo del CDF, dovrebbe corrispondere all’attributo CDFFormat di TCDF
            /// </summary>
            public int CDFFormat;

            /// <summary>
            /// Versione del CDF, dovrebbe corrispondere all’attributo CDFVer di TCDF
            /// </summary>
            public int CDFVer = 100;

            /// <summary>
            /// Path relativo alla main switch variable obsoleta
            /// </summary>
            public int MainSwitchVarIdx = -1;

            /// <summary>
            /// Path della variabile di config lock
            /// </summary>
            public int ConfigLockVarIdx = -1;

            /// <summary>
            /// Path della variabile di restore mode
            /// </summary>
            public int RestoreModeVarIdx = -1;

            /// <summary>
            /// Path relativ alla stringa per la lingua
            /// </summary>
            public int RootMenuIdx = -1;
            
            /// <summary>
            /// Path Menu setup rapido
            /// </summary>
            public int QuickSetupMenuIdx = -1;

            /// <summary>
            /// Costruttore di THeader e per default si utilizza come codice del file: TCDF.CDF_FORMAT_VERSION
            /// </summary>
            public THeader()
            {
                // A new header takes the current format version. A header read from a file gets
                // the file's value instead.
                CDFFormat = TCDF.CDF_FORMAT_VERSION;
            }
        }

        /// <summary>
        /// Thread LDC, non utilizzato dalla BSP
        /// </summary>
        public class TCodeNumber
        {
            /// <summary>
            /// Thread LDC, non utilizzato dalla BSP
            /// </summary>
            public string CodeNumber;

            /// <summary>
            /// Thread LDC, non utilizzato dalla BSP
            /// </summary>
            public string Text;
            
            /// <summary>
            /// Thread LDC, non utilizzato dalla BSP
            /// </summary>
            public int TextIdx = -1;

            /// <summary>
            /// Thread LDC, non utilizzato dalla BSP
            /// </summary>
            public string Picture;
        }

        #endregion
        
        #region Definizioni di Thread: TParam, TAlarm

        /// <summary>
        /// Provvede alla definizione dell’oggetto parametro all’interno dello shape a partire dal TParamOrAlarm
        /// Items in questa lista non sono conteggiati da Variable Statistics
        /// </summary>
        public class TParam : TParamOrAlarm
        {
            // ------ Thread obsolete for CDF-file format 0 ------
            /// <summary>
            /// Path relativo alla unità di misura del parametro
            /// </summary>
            public int EngUnitIdx;
            /// <summary>
            /// Thread obsoleto, il tipo di storage è definito in altri items del cdf
            /// </summary>
            public int StorageType;
            /// <summary>
            /// Thread obsoleto, il tipo di dato è definito in altri items del cdf
            /// </summary>
            public int DataType;
            /// <summary>
            /// Thread obsoleto, il tipo di password è definito in altri items del cdf
            /// </summary>
            public int AccLevelR;
            /// <summary>
            /// Thread obsoleto, il tipo di password è definito in altri attributi del cdf
            /// </summary>
            public int AccLevelW;
            /// <summary>
            /// Thread obsoleto;deve corrispondere all’attributo “Decimals”
            /// </summary>
            public int Decimals;
            /// <summary>
            /// Thread obsoleto, il valore di default e' definito in altri attributi del cdf
            /// </summary>
            public double Default;
            /// <summary>
            /// Thread obsoleto, il valore minimo e' definito in altri attributi del cdf
            /// </summary>
            public double Min;
            /// <summary>
            /// Thread obsoleto, il valore minimo e' definito in altri attributi del cdf
            /// </summary>
            public double Max;
            /// <summary>
            /// Thread obsoleto, non utilizzato dalla BSP 
            /// </summary>
            [System.Obsolete("Replaced by ItemType and CopyType")]
            public char ItemCategory;
			// ------- Thread new format ----------
            /// <summary>
            /// Tipologia di oggetto:
            /// ' ' -> Non e' definito il tipo di parametro
            /// 'p' -> Parametro standard
            /// 'P' -> Configuration Parameter
            /// 'L' -> Log Parameter
            /// 'E' -> I/O Parameter
            /// 'T' -> Irreversible Permanent Parameter
            /// </summary>
            public char ItemType;

            /// <summary>
            /// String form of the default value. Null when it is not set.
            /// </summary>
            public string DefaultS = null;

            /// <summary>
            /// An index of -1 means no dynamic limit is linked. The same -1 convention applies to
            /// the other *Idx fields that default to -1.
            /// </summary>
            public int DynMinIdx = -1;
            public int DynMaxIdx = -1;

            public char CopyType;
            public int EnumIdx = -1;
            
            /// <summary>
            /// Power-of-ten scale exponent. The default is 0, meaning no scaling.
            /// </summary>
            public double Scale10E = 0;
		}

        /// <summary>
        /// Provvede alla definizione dell’oggetto allarme all’interno dello shape a partire dal TParamOrAlarm
        /// per default:
        /// Items in questa lista sono considerati all’interno delle statistiche di Variable Statistics
        /// </summary>
        public class TAlarm : TParamOrAlarm
        {
            /// <summary>
            /// Path relativo attributo (variabile di tipo TProprityLevel) contente che alla gravità definita per l’allarme.
            /// </summary>
            public int PriorityIdx;
            
            /// <summary>
            /// Array di puntatori che punteranno alle items che compongono l’allarme. 
            /// Attributo utile alla creazione del EDF da parte dello Shape relativo all’allarme stesso
            /// </summary>
            public List<TItemReference> AlarmValuesItemIdx = new List<TItemReference>();
            
            public string Text2 = "";
        }
        #endregion

        #region Enumeration definition
        public class TEnumeration
        {
            /// <summary>
            /// Idx di riferimento dell’oggetto enumeration, valore che viene utilizzato all’interno del TParam, che permette così di riferirsi poi indietro con la variabile enumInfo
            /// </summary>
            public int Idx;
            /// <summary>
            /// Nome dell’enumeration (per la BSP non e' significativo)
            /// </summary>
            public string Name;
            /// <summary>
            /// Id univoco dell’enumeration
            /// </summary>
            public uint UniqueID;

            /// <summary>
            /// Oggetto che inserice la lista di possibili valori propri dell’elemento di tipo enumerazione, ovvero di tipo TEnumPair
            /// </summary>
            public class TEnumPair
            {
                /// <summary>
                /// Nome dell’enumeration del valore (per la BSP non e' significativo)
                /// </summary>
                public string Name;

                /// <summary>
                /// Valore dell’enumerazione, deve essere interno al min e max del thread padre
                /// </summary>
                public int Value;

                /// <summary>
                /// Link to a TVisibilityRule by its Idx.
                /// </summary>
                public int VisibilityIdx;

                public string Text;
                public int TextIdx = -1;

                /// <summary>
                /// Descrizione testuale per le unita digitali, ne permette la corretta visualizzazione in input binari (es. ON, OFF)
                /// </summary>
                public string Label = "";
            };

            public List<TEnumPair> Values = new List<TEnumPair>();

        }
        #endregion
        
        #region Regole di visibilità
        /// <summary>
        /// Visibility expression referred to by the VisibilityIdx fields through Idx. Rule is the
        /// text that is evaluated as the parameter's Visibility.
        /// </summary>
        public class TVisibilityRule
        {
            public int Idx;
            public string Rule;
        }
        #endregion

        #region Unità di misura, bit scaling e offset
        public class TEngUnitTypes
        {
            public int Idx;
            public string Text;
            public int TextIdx = -1;
            public int UniqueID;
            /// <summary>
            /// Factor defaults to 1 and Offset to 0, so a unit that sets neither leaves the values
            /// unchanged.
            /// </summary>
            public double Factor = 1;
            public double Offset;
        }
        #endregion
        
        #region TGroup (Gruppi)
        public class TGroup
        {
            public int Idx;
            public string Name;
            public int VisibilityIdx;
            public int AccLevelR;
            public string Label;
            public string Text;
            public int CustomTextIdx = -1;
            public int TextIdx = -1;
            public List<TItemReference> Items = new List<TItemReference>();
        }

        public class TItemReference
        {
            public int Index;
            /// <summary>
            /// ' ' means the item type is not specified.
            /// </summary>
            public char ItemType = ' ';
            public TItemReference() { }
            public TItemReference(char Type, int Idx)
            {
                ItemType = Type;
                Index = Idx;
            }

        }
        #endregion

        #region TParamOrAlarm
        /// <summary>
        /// Class utilizzata come logical entity del seguente tipo di objects:
        /// - Parametri 
        /// - Allarmi 
        /// </summary>
        public class TParamOrAlarm
        {
            public int Idx;
            public string Name;
            public uint UniqueID;
            public int VisibilityIdx;
            public int Cid;
            public int Vid;
            public int Bit;
            public string Label;

            /// <summary>
            /// Returns "Label - Text" when Label is set, and otherwise only Text.
            /// </summary>
            public override string ToString()
            {
                return (!string.IsNullOrEmpty(Label) ? Label + " - " : "") + Text;
            }

            public string Text = "";
            public int TextIdx = -1;
            public int HelpTextIdx = -1;
            public int CustomTextIdx = -1;
        }
        #endregion
        
        #region Variabili indice tra shape e BSP

        public class TOpenTag
        {
            public string Name;
            public List<TItemReference> Items = new List<TItemReference>();
        }

        public class TVirtualIO
        {
            public int Idx;

            /// <summary>
            /// Tipo di funzione I/O a cui fa riferimento (AI,DI,AO,DO) (e' coincidente con il thread di I/O Config presente nello shape)
            /// </summary>
            public int IOCategory;
            /// <summary>
            /// Id della funzione virtuale cui la variabile fa riferimento
            /// </summary>
            public int FunctionID;
            /// <summary>
            /// Path relativo alla variabile parametro I/O cui questa virtual io fa riferimento
            /// </summary>
            public int ParamIdx;
            /// <summary>
            /// Path relativo alla variabile Override della virtual IO
            /// </summary>
            public int OverrideVarIdx;
            /// <summary>
            /// Path relativo alla variabile Calibrate della virtual IO
            /// </summary>
            public int CalibrateVarIdx;

            /// <summary>
            /// Lista di puntatori a thread di tipo TIOType che sono i tipi di I/O associabili alla funzione I/O virtuale
            /// </summary>
            public List<int> SupportedTypes;
            /// <summary>
            /// Tipo di IO selezionabile per input analogici
            /// </summary>
            public int SupportedINType;
            /// <summary>
            /// Tipo di IO selezionabile per output analogici
            /// </summary>
            public int SupportedOUTType;

            /// <summary>
            /// Id del tipo di segnale di default associabile alla funzione di IO
            /// </summary>
            public int DefIOTypeIdx;

            /// <summary>
            /// Valore di default del minimo
            /// </summary>
            public double DefMin;
            /// <summary>
            /// Valore di default del massimo
            /// </summary>
            public double DefMax;

            /// <summary>
            /// Priorità di assegnazione di defla funzione di I/O
            /// </summary>
            public int Priority;

            /// <summary>
            /// Path relativo al pin di input o output su quel quale bisogna assegnare la funzione I/O se non definito deve essere -1, altrimenti non consistente
            /// </summary>
            public int PreferredPinIdx;

        }

        public class TIOConfig
        {
            public int Idx;
							
			/// <summary>
            /// Tipo di funzione I/O a cui fa riferimento (AI,DI,AO,DO) (e' coincidente con il thread di I/O Virtual presente nello shape)
            /// </summary>
            public int IOCategory;
            /// <summary>
            /// Path relativo alla variabile e che contiene il nome del PIN
            /// </summary>
			public string PinName;
            /// <summary>
            /// Path relativo ad enum in cui si definiscono le choices associate alla funzione di IO
            /// </summary>
            public int IOTypeVarIdx;
            /// <summary>
            /// Path relativo ad enum in cui si definiscono le funzioni di I/O.
            /// </summary>
            public int IOFunctionVarIdx;
            /// <summary>
            /// Path relativo ad una variabile di OVERRIDE
            /// </summary>
            public int OverrideVarIdx;
            /// <summary>
            /// Path relativo ad una variabile di CALIBRAZIONE
            /// </summary>
            public int CalibrateVarIdx;

            /// <summary>
            /// Path relativo ad un IOType che identifica la variabile del tecnico rappresentate il min calibrato
            /// </summary>
            public int DynMinVarIdx;
            /// <summary>
            /// Path relativo ad un IOType che identifica la variabile del tecnico rappresentate il max calibrato
            /// </summary>
            public int DynMaxVarIdx;

            /// <summary>
            /// Path relativo ad un Var Align di tipo Enum maggiorato di un offset pari al valore dell’idx della virtual IO che realizza questa funzione di IO config.
            /// Quest’ultima variabile e’ di tipo UCHAR, e puo ’assumere valore 0 (virtual IO liberamente configurabile); 128 (virtual IO impegnata); 129 (virtual IO impegnata e NON sovrascrivibile)
            /// </summary>
			public int StatusVarIdx;

            public int SupportedINVarIdx;
            public int SupportedOUTVarIdx;

            public int StaticIOFunctionVarIdx;

        }

        /// <summary>
        /// An I/O signal type is stored as an enum entry, listed in TCDF.IOTypes.
        /// </summary>
        public class TIOType : TCDF.TEnumeration.TEnumPair
        {
            /// <summary>
            /// Codice identificativo BIOS del tipo di I/O. Uno dei codici riportati nella "Biblioteca di funzioni richiamabili dall'applicazione" del BIOS UTENTE manual
            /// </summary>
            public int BiosTypeID;
            public int EngUnitIdx;
        }

        #endregion
        
        #region Language strings
        public class TLanguageFile
        {
            public string Language;
            public string LangNameEng;
            public string LangNameLocal;
            public List<string> Phrases = new List<string>();
        }

        #endregion
        
        #region TLoggingPoint
        public class TLoggingPoint
        {
            public int LogVarIdx = -1;
            /// <summary>
            /// The default SampleMode is 3.
            /// </summary>
            public int SampleMode = 3;
        }
        #endregion
        
        #region ViewInstances

        /// <summary>
        /// Oggetti o DataPoints considerati foglie dell’albero applicativo logico. 
        /// Forniscono le informazioni relative a tutto lo Human Machine interface (HMI)
        /// </summary>
        public class TViewInstance
        {
            /// <summary>
            /// ID del ViewInstance
            /// </summary>
            public string ViewInstanceID;
            /// <summary>
            /// layout utilizzato nella visualizzazione
            /// </summary>
            public string ViewLayout;
            /// <summary>
            /// Path testo statico descrittivo
            /// </summary>
			public string Text;
            public int TextIdx = -1;
            public int CustomTextIdx = -1;
            public int VisibilityIdx = -1;
            /// <summary>
            /// Lista di oggetti o items che costituisco per la Shape l’albero logico dell’HMI. 
            /// </summary>
			public List<TViewInstance> Items = new List<TViewInstance>();
            /// <summary>
            /// Dictionary fields are not handled by XmlSerializer, so Tags cannot travel through
            /// it. TViewInstanceTag provides a name/value pair form.
            /// </summary>
            public Dictionary<string, object> Tags = new Dictionary<string, object>();

        }

        public class TViewInstanceTag
        {
            public string Name;
            public object Value;
        }
        #endregion

        #region Application settings

        public class TAppConfig
        {
            public int AlarmStorageMode; 
        }

        #endregion

        #region TCDF Methods & Var

        public TCDF()
        {

        }

        /// <summary>
        /// Shows the shape name when there is a header, which is the case after construction.
        /// </summary>
        public override string ToString()
        {
            if (Header != null)
                return Header.Name;

            return base.ToString();
        }
        #endregion

        #region Global CDF Attributes
        public THeader Header = new THeader();
		public TAppConfig AppConfig = new TAppConfig();
        public List<TAlarm> Alarms = new List<TAlarm>();
        public List<TEnumeration> Enumerations = new List<TEnumeration>();
        public List<TParam> Parameters = new List<TParam>();
        public List<TEngUnitTypes> EngUnitTypes = new List<TEngUnitTypes>();
        public List<TGroup> Groups = new List<TGroup>();
        public List<TOpenTag> OpenTags = new List<TOpenTag>();
        public List<TVirtualIO> VirtualIO = new List<TVirtualIO>();
        public List<TIOConfig> IOConfig = new List<TIOConfig>();
        /// <summary>
        /// IOTypes is a single enumeration whose Values hold the I/O types.
        /// </summary>
        public TEnumeration IOTypes = new TEnumeration();
        public List<TLoggingPoint> LoggingPoints = new List<TLoggingPoint>();
        public List<TViewInstance> Views = new List<TViewInstance>();
        #endregion
    }
    #endregion
}
