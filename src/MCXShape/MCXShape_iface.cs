using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Windows.Forms;


namespace MCXShape
{


  public class VoiceElem
  {
    public int Value;
    public int RefID;
    public int VoiceID;
    public List<String> VoiceList = new List<string>();
  }

  public class AlarmVoiceElem
  {
    public string RefVariableName;
    public int VoiceID;
    public List<String> VoiceList = new List<string>();
  }




  // *****************************************************
  // ****     Parameter
  // *****************************************************

// series 3
  public class Parameter : ICloneable
  {
    public int ParamID;					// Parameter ID of this application
    public string Label;					// label to be visualized on MCXIpad
    public string Description;				// description of the parameter
    public List<LanguageDescription>  LanguageDescriptionList = new List<LanguageDescription>();
    public string DefaultValue;				// default value
    public string Min;					// minimum value
    public string Max;					// MAXIMUM value
    public string Unit;					// Unit
    public bool EnablingLocked;					// dependence: parameter enabling
    public bool Enabled = true;					// dependence: true if it is enabled
    public byte Decimals;				//  number of decimals and flag for negative params: 1 decimals, 1 or 10 (negative)
    public byte RW;					// read and write 3, Only Read 0, read & write, visible 1, r/w + hidden 2
    public bool WritebleInOn;					// true if the parameter is writeble even when unit is On
    public string Visibility;					// Visibilità del parametro. Deve essere un nome di variabile che determina la visibilità del parametro
    public byte Level;					// Level appears into parameter menu, affects the enabling of the + for user login
    public string TextValues;					// List of text values and meanings
    public List<LanguageDescription> LanguageTextValueList = new List<LanguageDescription>();
    public int ModbusIndex;				// hold register number
    /// <summary>
    /// Bit 0 is the default and is not written; only bits 1 to 15 appear in the XML.
    /// </summary>
    public bool ShouldSerializeModbusBit() { return ModbusBit >0;	;}
    public int ModbusBit;				// Bit number 0 to 15
    public string VariableName;				// C Variable Name
    public int AutoHistoryMode = 0;
    public string Notes;	
    public List<LanguageDescription>  HelpTextList;	
    public int ParentID;          //used to simulate a kind of parameter menu hierarchy of 2 levels
    public byte Broadcast;
    public string VarType;     //VarType
    public string VarMask;     //VarMask
    public string Dependence;     // dependence expression
    public bool ShouldSerializeIsCmdVar() { return IsCmdVar; }
    public string EDFGroup;
    public string EDFXmlTag;
    public bool EDFForceRO;
    public string EDFAppMode;

    public int CopyType = 2;     
    public bool StatusVarSelected;
    public bool GatewaySelected;

    public int Link = -1;
    public string ArraySize;

    public string CustomTextReference = null;

    public string NormalizedDataType;     // Data Type as reported in Normalized Exported XLS Variables
    public string NormalizedVarPath;      // Variable Path as reported in Normalized Exported XLS Variables
    public int NormalizedVarID;          // Variable ID as reported in Normalized Exported XLS Variables
    public bool IsCmdVar = false;
    public uint Cid = 0; // command id --> it is hashed CAN id
    public uint Vid;    // value id --> it is PGN id in CAN MCXShape
    public string CidName;  // hashed name
    public string VidName;

    public string InputVar = null;

    /// <summary>
    /// Maps onto CopyType: true sets 0; false restores 2 only when CopyType is 0, so any other
    /// nonzero copy type set elsewhere is kept as it is.
    /// </summary>
    public bool AvoidBackup
    { 
      get
      {
        return (CopyType == 0);
      }
      set
      {
        if (value)
          CopyType = 0;
        else
          if (CopyType == 0)
            CopyType = 2;
      }
    }

    public bool ValidCid { get => Cid != 0; }

    /// <summary>
    /// Shallow copy: the clone shares LanguageDescriptionList, LanguageTextValueList and
    /// HelpTextList with the source, so changing an item in one list changes it in both.
    /// </summary>
    public object Clone()
    {
      return this.MemberwiseClone();
    }

    #region "Variable Serialization control for Link useage"
    /// <summary>
    /// A parameter with Link other than -1 takes its data from the parameter it links to, so only
    /// the link is written and all these own fields are left out of the XML.
    /// </summary>
    public bool ShouldSerializeLabel()
    {
      return (Link == -1);
    }
    public bool ShouldSerializeDescription()
    {
      return (Link == -1);
    }
    public bool ShouldSerializeLanguageDescriptionList()
    {
      return (Link == -1);
    }
    public bool ShouldSerializeDefaultValue()
    {
      return (Link == -1);
    }
    public bool ShouldSerializeMin()
    {
      return (Link == -1);
    }
    public bool ShouldSerializeMax()
    {
      return (Link == -1);
    }
    public bool ShouldSerializeUnit()
    {
      return (Link == -1);
    }
    public bool ShouldSerializeEnabled()
    {
      return (Link == -1);
    }
    public bool ShouldSerializeEnablingLocked()
    {
      return (Link == -1);
    }
    public bool ShouldSerializeDecimals()
    {
      return (Link == -1);
    }
    public bool ShouldSerializeRW()
    {
      return (Link == -1);
    }
    public bool ShouldSerializeWritebleInOn()
    {
      return (Link == -1);
    }
    public bool ShouldSerializeVisibility()
    {
      return (Link == -1);
    }
    public bool ShouldSerializeLevel()
    {
      return (Link == -1);
    }
    public bool ShouldSerializeTextValues()
    {
      return ((Link == -1)&&(!string.IsNullOrEmpty(TextValues)));
    }
    public bool ShouldSerializeLanguageTextValueList()
    {
      // Translations are written while a base text exists or while any translation has a non-empty
      // description; a list holding only null or empty entries is dropped.
      return ((Link == -1) && ((!string.IsNullOrEmpty(TextValues)) || (!this.isEmptyLanguageTextValueList())));
    }
    public bool ShouldSerializeModbusIndex()
    {
      return (Link == -1);
    }
    public bool ShouldSerializeVariableName()
    {
      return (Link == -1);
    }
    public bool ShouldSerializeNotes()
    {
      return ((Link == -1)&&(!string.IsNullOrEmpty(Notes)));
    }
    public bool ShouldSerializeBroadcast()
    {
      return (Link == -1);
    }
    public bool ShouldSerializeVarType()
    {
      return (Link == -1);
    }
    public bool ShouldSerializeVarMask()
    {
      return (Link == -1);
    }
    public bool ShouldSerializeDependence()
    {
      return ((Link == -1) && (!string.IsNullOrEmpty(Dependence)));
    }
    public bool ShouldSerializeAutoHistoryMode()
    {
      return ((Link == -1)&&(AutoHistoryMode != 0));
    }
    public bool ShouldSerializeEDFGroup()
    {
      return ((Link == -1) && EDFGroup!=null && EDFGroup!="");
    }
    public bool ShouldSerializeEDFForceRO()
    {
      return ((Link == -1) && EDFForceRO);
    }
    public bool ShouldSerializeEDFXmlTag()
    {
      return ((Link == -1) && EDFXmlTag != null && EDFXmlTag != "");
    }

    public bool ShouldSerializeStatusVarSelected()
    {
      return (Link == -1);
    }
    public bool ShouldSerializeGatewaySelected()
    {
      return (Link == -1);
    }
    /// <summary>
    /// The reverse of the rule above: the link is written only when it is set, so unlinked
    /// parameters keep the file free of a Link element.
    /// </summary>
    public bool ShouldSerializeLink()
    {
      return (Link != -1);
    }

    public bool ShouldSerializeArraySize()
    {
      return ((Link == -1) && (ArraySize != null) && (ArraySize != ""));
    }
    public bool ShouldSerializeEDFAppMode()
    {
      return ((Link == -1) && !string.IsNullOrEmpty(EDFAppMode));
    }
    /// <summary>
    /// Never written to XML because CopyType already carries the same state; serializing both would
    /// let the two disagree on load.
    /// </summary>
    public bool ShouldSerializeAvoidBackup()
    { return false; }

    public bool ShouldSerializeHelpTextList()
    { return HelpTextList != null && HelpTextList.Count >0; }

    #endregion

    public override string ToString()
    {
      return Label + " - " + Description;
    }

      /// <summary>
      /// Null list, null entries and entries with null or empty description all count as empty.
      /// </summary>
      private bool isEmptyLanguageTextValueList()
    {
      if (LanguageTextValueList == null) return true;
      foreach (LanguageDescription d in LanguageTextValueList)
        if (d!=null && d.Description!=null && d.Description!="") return false;
      return true;
    }
    public bool ShouldSerializexmlV() { return Link==-1; }
    public bool ShouldSerializeNormalizedVarID () { return NormalizedVarID != 0; }
    /// <summary>
    /// Cid 0 means no command id, and then the whole CAN group (Cid, Vid, their names and InputVar)
    /// is left out of the XML.
    /// </summary>
    public bool ShouldSerializeCid() { return ValidCid; }
    public bool ShouldSerializeVid() { return ValidCid; }
    public bool ShouldSerializeCidName() { return ValidCid; }
    public bool ShouldSerializeVidName() { return ValidCid; }
    public bool ShouldSerializeInputVar() { return ValidCid; }
  }


  // *****************************************************
  // ****     MenuElement
  // *****************************************************
  // series 2
  public class MenuElement
  {  
    public int MenuID;					// ID univoco del menu elemen
    public string Label;					// Label
    public string Description;				// Descrizione
    public List<LanguageDescription> LanguageDescriptionList = new List<LanguageDescription>();
    public int ParentID;					//  Id del menu parent
    public byte Level;                  //  Level 1: Level 2: Level 3:
                                        //  Code indice del codice che deve essere chiamato nel caso di click (o -1) 
    public string OutCodeRef;                     // deprecated
    public int OutCodeID;					// Code to be executed by calling the sub codeCode indice del codice che deve essere chiamato nel caso di click (o -1) 
    public bool Enabled;					//  abilitazione. In funzione di variabile o altro
    public string Dependence;				//  expression that manages the enabling over a complex set of variables
      public bool ShouldSerializeDependence() { return !string.IsNullOrEmpty(Dependence);}
    public string Visibility;					// analoga alla enable ma influisce sulla visualizzazione solo se il menu è visualizzabile
    public string VariableName;
    public string SubItemsOrder;
    public bool ShouldSerializeSubItemsOrder() { return !string.IsNullOrEmpty(SubItemsOrder); }
    public override string ToString()
    {
      return Label + " - " + Description;
    }
  }

  // *****************************************************
  // ****     LanguageDescription
  // *****************************************************
  public class LanguageDescription
  {
    public string LanguageID;
    public string Description;

    public override string ToString()
    {
      return LanguageID + ": "+Description;
    }
  }

  // *****************************************************
  // ****     LanguageElement
  // *****************************************************
  public class LanguageElement
  {
    // MULTILANG CODE DEPRECATED (Added new langiage)
    public string Code;					//primary key, id della lingua alfanumerico IT, DE, EN, JP
    public string Name;           // nome della lingua (italiano, inglese)
    public string FontFileName;           // nome del font da utilizzare  
    public string DefFileName;                // nome del file di testo da utilizzare
    public bool Checked;    // selezionata da elaborare
    public string ISOLanguageCode = null;
    public override string ToString()
    {
      // The ISO code is shown when it is set and the legacy Code otherwise.
      return ((string.IsNullOrEmpty(ISOLanguageCode)) ? Code : ISOLanguageCode) + " - "+Name;
    }

  }


  // *****************************************************
  // ****    DefineElement
  // *****************************************************
  public class DefineElement
  {
    public string Name;					// Name della define, per ia
    public string Value;					// Value che identifica la define, 
    public string Description;			        // descrizione della Define, in chiaro per agevolare la comprensione da parte degli utenti
    public bool Enabled;
    public bool Available;                  // indicate whether the define can be edit into the application
    public string Dependence;
    public bool LockedFromDependence;
  }

  // *****************************************************
  // ****    OptionElement
  // *****************************************************
  public class OptionElement
  {
    public string Name;					// Name della define
    public string Value;					// Value ridel codice opzione
  }


  // *****************************************************
  // ****    Alarm
  // *****************************************************
  // series 2
  public class Alarm
  {
    public int AlarmID;					//  Id dell'allarme es system 1 = 100 
    public string Label;					// eventualmente da utilizzare con i menu dinamici
    public string Description;				// descrizione allarme deve essere identificativa della situazione di allarme
    public List<LanguageDescription> LanguageDescriptionList = new List<LanguageDescription>();
    public string AlarmEnabled;					// se vero (verificato) l'allarme è viuaizzabile
    public string ResetType;					// MANUAL AUTO and SEMIAUTO si pued aggiungere anche timed
    public string SemiAutoPeriod;					// Se il reset è semi automatico
    public string StartupDelay;					// ms di tolleranza dall'avvio, solo se manual e auto
    public string SteadyDelay;					// ms di tolleranza a regime, solo se manual e auto
    public bool ActiveWithUnitOff;					// se quando la unità è in off l'allarme può scattare
    public bool AlarmRele;					// rele associato all'allarme
    public bool WarningRele;					// 
    public bool Buzzer;					// Funzione di buzzerAssociata all'allarme
    public string VariableName;					// C Variable Name
    public byte CircuitOrSystem = 0;
    public bool ShouldSerializeCircuitOrSystem() { return CircuitOrSystem!=0; }

    public string Compressors;
      public bool ShouldSerializeCompressors() { return !string.IsNullOrEmpty(Compressors);}
    public string FanOrPumpEvap;
      public bool ShouldSerializeFanOrPumpEvap() { return !string.IsNullOrEmpty(FanOrPumpEvap);}
    public string FanOrPumpCond;
      public bool ShouldSerializeFanOrPumpCond() { return !string.IsNullOrEmpty(FanOrPumpCond);}
    public string Heaters;
      public bool ShouldSerializeHeaters() { return !string.IsNullOrEmpty(Heaters);}

    public string Dependence;                //equivalente alla enble logic expression del parametro
    public bool ShouldSerializeDependence() { return !string.IsNullOrEmpty(Dependence); }
    public int ModbusIndex;				//  indice della variabile modbus che mostra lo stato corrispondente 
    public string VarType;			    //TIPOdi VARIABILE STATUS O READ AND RESET O RESTE AUTO E  read and reset manual
    public string VarMask;        //MASCHERA L'INDICE CONTIENE UNA LOGICA A 16 BIT CHE INDICA LA MASCHERA SULLO STATO. SU CUESTA MASCHERA APPLICO LA MASK
    public bool ShouldSerializeVarMask() { return ((!string.IsNullOrEmpty(VarMask)));}
    public string Notes;						//  indice codice che viene chiamato quando l'allarme viene azionato
    public bool ShouldSerializeNotes() { return ((!string.IsNullOrEmpty(Notes))); }
    public List<LanguageDescription> HelpTextList;    //  helptext for an alarm
    public bool ShouldSerializeHelpTextList() { return (HelpTextList != null) && (HelpTextList.Count > 0); }

    public int AlarmPriority;     // CLEAR, L, M, H --> accepted values
    public string DynAlarmPriority;
    public string Visibility;
    /// <summary>
    /// Read from VarMask only when it parses as a whole decimal number; any other text, including a
    /// mask written in another form, gives bit 0.
    /// </summary>
    public int ModbusBit {
      get
      {
        int bitval;
        if (int.TryParse(VarMask, out bitval))
          return bitval;
        else
          return 0;
      }
    }

    /// <summary>
    /// Pairs 16-bit registers into 32-bit ones whose base is the odd index: 5 and 6 both give 5.
    /// Values below 1 pass through unchanged.
    /// </summary>
    public int ModbusIndex32 {  get 
      { 
        if (ModbusIndex < 1) 
          return ModbusIndex; 
        else if ((ModbusIndex & 1) == 0) 
          return ModbusIndex-1; 
        else 
          return ModbusIndex; 
      }
    }

    /// <summary>
    /// The odd register of a pair holds the upper half, so its bit moves up by 16: index 5 bit 3
    /// gives 35, index 6 bit 3 gives 3.
    /// </summary>
    public int ModbusBit32 {  get 
      { 
        if (ModbusIndex < 1) 
          return ModbusBit; 
        else if ((ModbusIndex & 1) == 0) 
          return ModbusBit; 
        else 
          return ModbusBit+16; 
      }
    }

    public bool ShouldSerializeAlarmPriority() {return (AlarmPriority != 0) ; } 

    public string CustomTextReference = null;
    public override string ToString()
    {
      return Label + " - " + Description;
    }

    public string VarList=null;

    /// <summary>
    /// A period of "0" is treated the same as no period and is not written.
    /// </summary>
    public bool ShouldSerializeSemiAutoPeriod() { return (!string.IsNullOrEmpty(SemiAutoPeriod)) && (SemiAutoPeriod != "0"); }

    public string NormalizedVarPath;      // Variable Path as reported in Normalized Exported XLS Variables
    public bool ShouldSerializeNormalizedVarID() { return NormalizedVarID != 0; }
    public int NormalizedVarID;          // Variable ID as reported in Normalized Exported XLS Variables
  }

  // *****************************************************
  // ****    IOFunction
  // *****************************************************
  public class IOFunction : Parameter
  {
    public int FunctionID;               // identifica la funzione per la sua definizione mcxwtool (disabled, output, booleano)
    public int WizardPriority = 0;
    public bool ShouldSerializeWizardPriority() { return WizardPriority != 0; }

    public int WizardPreferredPin = 0;
    public bool ShouldSerializeWizardPreferredPin() { return WizardPreferredPin != 0; }
    public string IOTypeAllowed;         // lista di tipo ammessi (software builder or Lookup table)
    public double DefaultMin;
    public double DefaultMax;
    public string DefaultType;

    /// <summary>
    /// These aliases share storage with the inherited Parameter fields, so the XML holds the same
    /// text twice and setting either name changes both.
    /// </summary>
    public string FunctionCode            { get {return Label;} set {Label = value;}}
    public string FunctionDescription     { get {return Description;} set {Description = value;}}
    public string FunctionDefine          { get {return VariableName;} set {VariableName = value;}}

    public string OverrideVar;
    public string CalibrationVar;
    public IOCategoryEnum IOCategory = IOCategoryEnum.Undefined;
  }

  // *****************************************************
  // ****    IOType
  // *****************************************************
  public class IOType 
  {
    public int TypeID;				     // id interno
    public string TypeCode;			     // codice del tipo (PT100, 20MA, NTC, R02, R05, R10) per il builder 
    public int BasicTypeID = -1;                // ID of the corresponding type for biosgeneration
    public string DefineName;		        // define implied by the setting (for sensor type is empty because given directly by the function)

    /// <summary>
    /// A parameterless constructor is needed so XmlSerializer can create the object on load.
    /// </summary>
    public IOType()
    {
    }
    
    public IOType(int iID, string cDescr, string cDefine)
    {
      this.TypeID = iID;
      this.TypeCode = cDescr;
      this.DefineName = cDefine;
    }

    /// <summary>
    /// Return BasicTypeID if > 0 else TypeID
    /// </summary>
    public int BiosTypeID { get {
      if (BasicTypeID != -1)
        return BasicTypeID;
      else
        return TypeID;
    }}
}

  // *****************************************************
  // ****    TEnum
  // *****************************************************
  // **** Enumerator exposed on communication that can be cast from an integer variable
  // **** in order to present a textual explanation of the variable value in the MMI
  // *****************************************************
  public class TEnum
  {
    public string Name;
    public int Index;				    // variable identifier code
    public List<TEnumItem> EnumItems;

    public string NormalizedVarPath;      // Variable Path as reported in Normalized Exported XLS Variables
    public int NormalizedVarID;          // Variable ID as reported in Normalized Exported XLS Variables

    /// <summary>
    /// Every item gets a trailing ", ", so the last one is followed by it too; a null list prints
    /// as "Name {}".
    /// </summary>
    public override string ToString()
    {
      string ret = "";
      if (EnumItems != null)
      {
        for (int i = 0; i < EnumItems.Count; i++)
        {
          ret += EnumItems[i].ToString() + ", ";
        }
      }
      return Name + " {" + ret + "}";
    }

  }


  // *****************************************************
  // ****    TEnumItem
  // *****************************************************
  // **** Item of a list that defines the meaning of a variable casted to Enum 
  // **** in order to present a textual explanation of the variable value in the MMI
  // *****************************************************
  public class TEnumItem
  {
    public string Name;               // Item Name
    public int Value;                   // variable value
    public string Label;
    public string Description;				    // description of the specific value
    public List<LanguageDescription> LanguageDescriptionList = new List<LanguageDescription>();
    public string VisibilityRule;  // check for visibility --> we can use | operator to enable two or more (eg. if items is valid for both 12AW and 8AW -->  IsDefine(Hw8AW) | IsDefine(Hw12AW) )
    public int AccLevelW;           // Access Level for orange button readout
    public bool ShouldSerializeHelpTextList() { return (HelpTextList != null) && (HelpTextList.Count > 0); }
    public List<LanguageDescription> HelpTextList;    //  helptext for an alarm
    public override string ToString()
    {
      return Value + " = " + Description;
    }
    public string NormalizedVarPath;      // Variable Path as reported in Normalized Exported XLS Variables
  }

  // *****************************************************
  // ****    Measurement Unit
  // *****************************************************
  public class MeasurementUnit
  {
    public int Index;			// id interno, corrisponde all'ordinamento dei primi 255 nella lookup table
    public string Descr = "";			//descrizione, unita di misura ms, bar ecc
    public List<LanguageDescription> LanguageDescriptionList = new List<LanguageDescription>();
    public string Name;			// nome identificativo da usare nelle define
    public double Factor = 1.0;		
    public double Offset = 0; 		// factor e offset per il calcolo del dato visualizzabile
    public string NormalizedVarPath;      // Variable Path as reported in Normalized Exported XLS Variables
    public int NormalizedVarID;          // Variable ID as reported in Normalized Exported XLS Variables
    public string DefaultVarType;     // Load Default Var Type when selected
    public int DefaultDecimals;      // Load Default Decimals when selected

    public MeasurementUnit()
    {
    }
    public MeasurementUnit(int iIndex, string cDescr, string cName)
    {
      this.Index = iIndex;
      this.Name = cName;
      this.Descr = cDescr;
    }
    public override string ToString()
    {
      return Name +" (" + Descr+")";
    }
  }

  // *****************************************************
  // ****    AnalogInputConfig
  // *****************************************************
  public class AnalogInputConfig
  {
    public int Index;				        // onboard configurazione A, B, C, DO congiunta. Serve per connettere la selezione dei singoli ai gruppi di canali, usato dal tag -> input alogici list
      public string TypeCode = "";			// tipo di sensore collegato es: "NTC"
      public string VariableName = "";		// Variabile di riferimento " VER AIB Config" 
    public int DecimalNumber;			  // number of decimals for MMI
    public float RangeMinPerc;			// min range in percentage
    public float RangeMaxPerc;			// max range in percentage
    public bool Overrange;			    // TRUE/FALSE
    /// <summary>
    /// Exponent 0 to 7 as in the table on this line; the step values grow by doubling after the
    /// first.
    /// </summary>
    public int Filter;			        // filter exponent = 0...7 from  1=0, 2=1, 3=2, 4=4,  5=8, 6=16, 7=32,    
    public string OverrideVar;			// Name of the override variable (to put in the defines.h and to take from there)
    /// <summary>
    /// Runtime values used only by the simulator; they are never saved, so they load back as null
    /// or 0.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]        // just used in the simulator
    public string CalibrationValue;
    public string CalibrationVar;       // Variabile di calibrazione
    public string StatusVar;            // Variabile di stato del sonda/Hw (label: "Status")
    [System.Xml.Serialization.XmlIgnore]        // just used in the simulator
    public string Value;
    
    public string MinValue = "";         // minimum value on range
    public string MaxValue = "";       // maximum value on the range
    public string SupportedINVar = null;
    public string SupportedOUTVar = null;
  }

  // **************************************************
  // ***   Analog Output Config
  // **************************************************
  public class AnalogOutputConfig
  {
    public int Index;           // Setting Value: To and IOIndex...
      public string TypeCode = "";	// codice che definisce il funzionamento dell'uscita (NONE,0_TO_10V, 0_TO_5V)
      public string VariableName = "";
    [System.Xml.Serialization.XmlIgnore]        // used in the simulator...
    public double Value; 
    public string OverrideVar;			// Name of the override variable (to put in the defines.h and to take from there)
    [System.Xml.Serialization.XmlIgnore]
    public byte OverrideEnable;
    [System.Xml.Serialization.XmlIgnore]
    public int OverrideValue;
    public string StatusVar;          // Variabile di stato del sonda/Hw (label: "Status")
    public string SupportedINVar = null;
    public string SupportedOUTVar = null;
  }

  //
  // **************************************************
  // ***                 dOConfig
  // **************************************************
  public class DigitalIOConfig
  {
    public int Index;				// indice
      public string TypeCode = "";	// se il relé è partcializzatorisolto in uscita parametrizzabile può essere clampatoo con 0 = NONE, 1 = TP 01, 2 = TP3, 3=TP15
    public string VariableName = "";
    /// <summary>
    /// 0 means positive polarity and any value above 0 means negative.
    /// </summary>
    public byte Polarity;			//   env value 0 = positiva, >  0 = NEGATIVA
    [System.Xml.Serialization.XmlIgnore]
    public byte Value;
    public string OverrideVar;			// Name of the override variable (to put in the defines.h and to take from there)
    [System.Xml.Serialization.XmlIgnore]
    public byte OverrideEnable;
    [System.Xml.Serialization.XmlIgnore]
    public byte OverrideValue;
    public string PolarityVar;          // Variable to switch Polarity
    public string StatusVar;            // Variabile di stato del sonda/Hw (label: "Status")
    public string SupportedINVar = null;
    public string SupportedOUTVar = null;
  }

  public class ParamTextValue
  {
    public string TextValue;
    public int StartIndex;
    public int EndIndex;
    public override string ToString()
    {
      return TextValue;
    }
  }

  // **************************************************
  // ***                 AnalogInput
  // **************************************************
  public class AnalogInput
  {
    public List<IOFunction> AIFunctionList = new List<IOFunction>();
    public List<AnalogInputConfig> AIConfigList = new List<AnalogInputConfig>();
    public int AvailableAnalogInputNumber
    {
      get
      {
        return this.AIConfigList.Count;
      }
    }
  }

  // **************************************************
  // ***                 AnalogOutput
  // **************************************************
  public class AnalogOutput
  {
    public List<IOFunction> AOFunctionList = new List<IOFunction>();
    public List<AnalogOutputConfig> AOConfigList = new List<AnalogOutputConfig>();
    public int AvailableAnalogOutputNumber
    {
      get
      {
        return this.AOConfigList.Count;
      }
    }
  }

  // **************************************************
  // ***                 DigitalInput
  // **************************************************
  public class DigitalInput
  {
    public List<IOFunction> DIFunctionList = new List<IOFunction>();
    public List<DigitalIOConfig> DIConfigList = new List<DigitalIOConfig>();
    public int AvailableDigitalInputNumber
    {
      get
      {
        return this.DIConfigList.Count;
      }
    }
  }

  // **************************************************
  // ***                 DigitalOutput
  // **************************************************
  public class DigitalOutput
  {
    public List<IOFunction> DOFunctionList = new List<IOFunction>();
    public List<DigitalIOConfig> DOConfigList = new List<DigitalIOConfig>();
    public int AvailableDigitalOutputNumber
    {
      get
      {
        return this.DOConfigList.Count;
      }
    }
  }

  // **************************************************
  // ***                 DescriptionStructure
  // **************************************************
  public class DescriptionStructure
  {
    public int CodeID;      // identifica la stringa nel file di definizioni
    public string Name;       // identifica la stringa nei files di definizioni
    public List<LanguageDescription> LanguageDescriptionList = new List<LanguageDescription>();
    public string VariableName;          //the text variable to be included into the defines.h files
    public override string ToString()
    {
      return VariableName + " = \""+Name+"\"";
    }
  }

  // **************************************************
  // ***                 ApplicationImageStructure
  // **************************************************
  public class ApplicationImageStructure
  {
    public int CodeID;      // identifica la stringa nel file di definizioni
    public string Name;       // identifica la stringa nei files di definizioni
    public string VariableName;
    public string FileName;       // nome del file bmp da utilizzare 
    public bool ReverseMode;
  }

  // **************************************************
  // ***                 GeneralStrings
  // **************************************************
  public class GeneralStrings
  {
    public List<DescriptionStructure> AppStringList = new List<DescriptionStructure>();
  }

  // **************************************************
  // ***                 AvailableAIType
  // **************************************************
  public class AvailableAIType: IOType
  {}

  // **************************************************
  // ***                 AvailableAOType
  // **************************************************
  public class AvailableAOType: IOType
  {}

  // **************************************************
  // ***                 GatewayConfig
  // **************************************************
    public class GatewayConfig
    {
      public bool EnableNetBiterFileSaving;
      public bool NotCompactedNetBiterFile;
      public bool EnableLonWorksFileSaving;
      public bool EnableEWONFileSaving;
      public bool EnableCanRs485FileSaving;
      public bool EnableBACnetFileSaving;
      public bool EnableBACnetEdeFileSaving;
      public bool EnableWebFileSaving;
      public bool EnableEdfFileSaving;
      public bool EnableApplicationModelFileSaving;


      public string BacnetTypeOfConnection;
      public string BacnetSerialBaudrate;
      public string BacnetSerialSettings;
      public string BacnetSerialNumberEDE;
      public bool BacnetEnableMultiUnit;
      /// <summary>
      /// The field is written only when it differs from its default 9002, so older files without it
      /// load with the same value.
      /// </summary>
      public bool ShouldSerializeSetRTCVariable() { return !(SetRTCVariable == 9002); }    // option common to all protocols due to the "DATETIME" possible varibale

      public bool LonWorksEnableMultiUnit;
      public int SWeWonSelection;
      public string BacnetUnitList = string.Empty;
      public string LonWorksUnitList = string.Empty;


      public List<EDFTagListItem> EDFDeviceSpecificTagList = new List<EDFTagListItem>();    // Tag List at Device Level Lonwork interface
      public List<EDFTagListItem> EDFXMLTagList = new List<EDFTagListItem>();               // Tag List at XML Packet level (Lonworks Interface)
      public string EDFMenuName;                                 // Modbus Standard Menu Name
      public string ED3MenuName;                                 // Modbus Standard Menu Name
      public string ED4MenuName;                                 // Modbus Standard Menu Name
      public EDFTagListItem NormalizedDevice = new EDFTagListItem();
      public bool CustomEDFGroups = false;
      public bool CustomED4Menu = false;
      public List<string> EDFGroups;

      public bool EDFStaticIOConfig = false;
      public bool EDFDynamicIOConfig = false;
      public bool EDFExportVirtualIO = false;
  
      public bool EDFAddLabelToDescription = false;

      public bool UseDefaultXMLTagDescr = true;

      public string EDFForceRWParam;
      public int ParamsUpdatedVar;
      public int ParamsUpdatedCmd;
      public bool ShouldSerializeParamsUpdatedVar() {return ParamsUpdatedVar>0; }
      /// <summary>
      /// Tied to ParamsUpdatedCmd itself: the command value is written whenever it is above 0,
      /// whatever the variable value.
      /// </summary>
      public bool ShouldSerializeParamsUpdatedCmd() {return ParamsUpdatedCmd>0; }
      public List<string> CommandList;
      public bool ShouldSerializeCommandList() {return CommandList!=null && CommandList.Count>0; }

      public string QSMenu;                                   // QuickSettings Menu Name
      public string CDFLabelMenu;
      public bool ForceTraslationInCDF =false;

      public int SetRTCVariable = 9002;    // Grouped with all time/date exposed protocols

      public string EDFLanguage = "EDF";     // it is 1st column name of the EDF Multi lang Table

      public string AKA245VarList = null;

      public bool EDFSupport32bitIntegersAsF32 = false;
      public bool ShouldSerializeEDFSupport32bitIntegersAsF32() {return EDFSupport32bitIntegersAsF32;}
    }

  // **************************************************
  // ***                 EDFTagListItem
  // **************************************************
      public class EDFTagListItem
      {
        public string TagName;
        public string VarList;
        public string TagClass;
        public string AlternateDescr;
        public List<EDFTagListItem> SubTags;

        /// <summary>
        /// A null SubTags list returns null just as when no match is found; when names repeat, the
        /// first match is returned.
        /// </summary>
        public EDFTagListItem GetSubTagByName(string cName)
        {
          if (SubTags != null)
            return SubTags.Find(x => x.TagName == cName);
          else
            return null;
        }

      public override string ToString()
      {
        if (!string.IsNullOrEmpty(TagClass))
          return TagName + ": " + TagClass + " = " + VarList;
        else
          return TagName + " = " + VarList;
      }
      public bool ShouldSerializeSubTags() { return SubTags != null && SubTags.Count>0; }
    }



  // **************************************************
  // ***                 MCXShapeAppCfg
  // **************************************************
  public class MCXShapeAppCfg
  {
    public string McxShapeVersion;
    public string AppName;
    public string MCXModel;
    public string MCXExpansion;
    public byte DecodeXlsType;
    public byte DecodeXlsSubType;
    public byte ApplicationType;
    public byte ApplicationSubtype;
    public bool Multilanguages;
    public byte SelectedLanguage;
    public List<LanguageElement> LanguageList = new List<LanguageElement>();
    public List<string> LanguageInportList = new List<string>();
    public List<DefineElement> DefineList = new List<DefineElement>(); 
    public List<OptionElement> OptionList = new List<OptionElement>(); 
    public List<IOType> AvailableAITypeList = new List<IOType>();
    public List<IOType> AvailableAOTypeList = new List<IOType>();

  }

  public class THideVar
  {
      public int count;
      public string address { set; get; }
  }

  public class TExportedVar
  {
      public string VariableName;
  }

  // DEPRECATED
  public class TCompileData
  {
    public int FirstLanguageID;
    public string MainAppName  = "main";
    public string UserInterfaceName  = "useri";
    public int UserInterfaceID  = 33;
    public string LanguageMenuName = string.Empty;
    public int MaxNumberOfDigitalInputs;
    public int MaxNumberOfDigitalOutputs;
    public int MaxNumberOfAnalogInputs;
    public int MaxNumberOfAnalogOutputs;

  }

  public class ExpansionElement
  {
    public string Name;
  }

  public class TProductCodeInfo
  {
    public string ProductCode;
    public string ProductDescription;
    public string ProductImage;
  }

  // **************************************************
  // ***                 MCXShapeData
  // **************************************************
  // serie 2 si aggiungono:

  // - allarmi tramite classe
  public class MCXShapeData
  {
    // MCXTool version that generated the model
    public string McxShapeVersion;

    // Device selection
    public bool MCXDesignApp;
    public string AppFamilyName;
    public string AppName;
    public string AppVersion;
    public string AppID;

    public string AppDescription;
    public string MCXModel;
    public string MCXExpansion;
    public byte ApplicationType;
    /// <summary>
    /// Typed view over the ApplicationType byte; only the byte is serialized, so enum values must
    /// fit in 0 to 255.
    /// </summary>
    [XmlIgnore]
    public ConversionTypeEnum ApplicationTypeE { get {return (ConversionTypeEnum)ApplicationType;} set {ApplicationType = (byte)value;}}
    public byte ApplicationSubtype;
    /// <summary>
    /// The subtype is kept in the XML only for application type 2; for any other type it is dropped
    /// and comes back as 0 on load.
    /// </summary>
    public bool ShouldSerializeApplicationSubtype() { return ApplicationType == 2;  }
    
    public bool Multilanguages;
    public byte MultilanguagesConversionType;
    public byte SelectedLanguage;

    public string MyKFilesPath;
    public bool ParameterModbusAddressEditable;
    public bool AutoAssignStatusVarAddr;

    // Start variability definition
    public int BaseParamIndex = 3000;
    public int BaseStatusVarIndex = 0;
    public int BaseAlarmIndex = 0;
    public int BaseDIIndex;
    public int BaseDOIndex;
    public int BaseAIIndex;
    public int BaseAOIndex;

    public int BaseVirtualDIIndex = 0;
    public int BaseVirtualDOIndex = 0;
    public int BaseVirtualAIIndex = 0;
    public int BaseVirtualAOIndex = 0;

    public bool Use16bitAlarmRegisters = false;
    /// <summary>
    /// Written only when true, so false is the value assumed for files without the element.
    /// </summary>
    public bool ShouldSerializeUse16bitAlarmRegisters() { return Use16bitAlarmRegisters;}

    public int DefaultSamplingTime = 300;
    public bool UseCustomDefineForNotUsedIO = false;
    public bool AllowMoreThan255Params = false;
    // True if we raised ParamID code to 4 digits
    public bool LockIOConfig = false;
    public bool DenyMultipleVIOAssignment = false;
    // End variability definition

    // Start export variability
    public bool ExportAlarmsAsPackedArray;
    public bool ExportAlarmsAsPackedArrayRBit;

    public int DecimalsOnAO;

    public bool HideAlarmCompressorsColumn;
    public bool HideAlarmFanPumpEvapColumn;
    public bool HideAlarmFanPumpCondColumn;
    public bool HideAlarmHeatersColumn;
    public bool HideBroadcastColumn;

    public bool RemoveUnusedParamFromParamVal = false;
    // End export variability
    public bool ShouldSerializeRemoveUnusedParamFromParamVal() {return RemoveUnusedParamFromParamVal;}

    public bool Enable3DecimalsForParameter = false;
    public bool ShouldSerializeEnable3DecimalsForParameter() {return this.Enable3DecimalsForParameter;}

    /// <summary>
    /// Default length limit for labels in a newly created model; a loaded file replaces it with its
    /// own value.
    /// </summary>
    public int MaxLabelLength = 5;

    public bool FilteredAnalogInputs = false;

    public TCompileData CompileData = new TCompileData();      // DEPRECATED
    public int LastItemID;

    public List<LanguageElement> LanguageList = new List<LanguageElement>();  //deprecated
    public List<DefineElement> DefineList = new List<DefineElement>();
    public List<OptionElement> OptionList = new List<OptionElement>();

    public List<MenuElement> MenuList = new List<MenuElement>();

    public string AGFUIMenuName;
    public string CDFMenuName;
    public bool IncludeNameInCDF = false;
    public List<Parameter> ParamList = new List<Parameter>();
    public List<Alarm> AlarmList = new List<Alarm>();

    // fixed lists elements (added with derived classes)
    public GeneralStrings GeneralStringsInstance = new GeneralStrings();

    public AnalogInput AnalogInputInstance = new AnalogInput();
    public AnalogOutput AnalogOutputInstance = new AnalogOutput();
    public DigitalInput DigitalInputInstance = new DigitalInput();
    public DigitalOutput DigitalOutputInstance = new DigitalOutput();

    /// <summary>
    /// Both element names go into one list; the element name selects whether a base IOType or a
    /// derived type is created on load, so renaming either breaks existing files.
    /// </summary>
    [XmlArray()]
    [XmlArrayItem("IOType", typeof(IOType))]
    [XmlArrayItem("AvailableAIType", typeof(AvailableAIType))]
    public List<IOType> AvailableAITypeList = new List<IOType>();        
    [XmlArray()]
    [XmlArrayItem("IOType", typeof(IOType))]
    [XmlArrayItem("AvailableAOType", typeof(AvailableAOType))]
    public List<IOType> AvailableAOTypeList = new List<IOType>();       
    /// <summary>
    /// These two lists start as null, unlike the AI and AO lists, so callers must check for null
    /// before use.
    /// </summary>
    public List<IOType> AvailableDITypeList;       
    public List<IOType> AvailableDOTypeList;       
    public List<MeasurementUnit> PreassignedMUnit = new List<MeasurementUnit>();       

    public List<MenuElement> StatusVarGroupList = new List<MenuElement>();
    public List<Parameter> StatusVarList = new List<Parameter>();
      /// <summary>
      /// A null or empty list is not written, and it loads back as null.
      /// </summary>
      public bool ShouldSerializeGatewayOnlyStatusVar() { return (GatewayOnlyStatusVar != null && GatewayOnlyStatusVar.Count >0);}
    public List<Parameter> GatewayOnlyStatusVar = null;

    public List<THideVar> HideVars = new List<THideVar>();

    public GatewayConfig GatewayData;

    //Added for LonWorks Source file export
    public List<TExportedVar> LonWorksExport  = new List<TExportedVar>();

    public List<TProductCodeInfo> ProductCodes;

    //Added for Enums
    public List<TEnum> Enums = new List<TEnum>();
    public string CustomVRFunctions;

    //Added for Quick Settings
    public List<TQuickSettingsDef> QuickSettings;

    // AppId field addedon 2012.04.16
    public bool ShouldSerializeAppID() { return !string.IsNullOrEmpty(AppID); }
    /// <summary>
    /// Does not check whether the parameter is linked: with Link at -1 this returns null through
    /// the id check below.
    /// </summary>
    public Parameter getLinkedParameter(Parameter itemParam)
    {
      return getParameterFromID(itemParam.Link);
    }
    /// <summary>
    /// Link 0 passes this check but getParameterFromID returns null for it, so a parameter linked
    /// to 0 resolves to null rather than to itself.
    /// </summary>
    public Parameter getParamOrLinkedParam(Parameter itemParam)
    {
      if (itemParam == null)
        return null;
      if (itemParam.Link >= 0)
        return getParameterFromID(itemParam.Link);
      return itemParam;
    }
    /// <summary>
    /// Ids of 0 or less never match. The lookup order is plain parameters, then AI, AO, DI and DO
    /// functions, and the first match wins, so an id shared across lists returns the earliest one.
    /// </summary>
    public Parameter getParameterFromID(int id)
    {
      if (id <= 0)
        return null;
      Parameter ret = null;
      // Find returns null when nothing matches, and that null moves the search on to the next
      // list.
      ret = this.ParamList.Find(param => param.ParamID == id);
      if (ret == null)
        ret = this.AnalogInputInstance.AIFunctionList.Find(param => param.ParamID == id);
      if (ret == null)
        ret = this.AnalogOutputInstance.AOFunctionList.Find(param => param.ParamID == id);
      if (ret == null)
        ret = this.DigitalInputInstance.DIFunctionList.Find(param => param.ParamID == id);
      if (ret == null)
        ret = this.DigitalOutputInstance.DOFunctionList.Find(param => param.ParamID == id);
      return ret;
    }
  }

}
