/*
 * Wraps model objects in a tree for menu editing and XML export. Each TUIMenuItem holds either a
 * MenuElement or a Parameter. Its properties forward to whichever one is set, mostly checking Menu
 * first, and return empty or zero values when neither is set. Numeric defaults and limits live on
 * the Parameter as invariant-culture strings and are converted on each get and set. The AddSubItem
 * overloads grow the tree by setting Parent and appending to SubItems, and the private searches
 * walk it depth-first. TUIMenuItemIO adds I/O-function fields and stores its min and max as
 * integers scaled by the decimal count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Globalization;

namespace MCXShape
{
    /// <summary>
    /// Forwarding properties are XmlIgnore, so serialization writes SubItems and the unmarked
    /// read-write properties such as LinkedName and AutoHistoryMode.
    /// </summary>
    public class TUIMenuItem
    {
        [XmlIgnore]
        public MenuElement Menu;
        [XmlIgnore]
        public Parameter Param;

        public List<TUIMenuItem> SubItems;
        [XmlIgnore]
        public TUIMenuItem Parent;

        [XmlIgnore]
        public virtual string Description
        {
            // Menu wins when both are set; with neither, the getter returns "" and the setter does
            // nothing. Label and VariableName below follow the same rule.
            get { return (Menu != null ? Menu.Description : (Param != null ? Param.Description : "")); }
            set { if (Menu != null) Menu.Description = value; else if (Param != null) Param.Description = value; }
        }
        [XmlIgnore]
        public virtual string Label
        {
            get { return (Menu != null ? Menu.Label : (Param != null ? Param.Label : "")); }
            set { if (Menu != null) Menu.Label = value; else if (Param != null) Param.Label = value; }
        }
        [XmlIgnore]
        public virtual string VariableName
        {
            get { return (Menu != null ? Menu.VariableName : (Param != null ? Param.VariableName : "")); }
            set { if (Menu != null) Menu.VariableName = value; else if (Param != null) Param.VariableName = value; }
        }
        /// <summary>
        /// Backing value for LinkedName, returned only while the wrapped object has no variable
        /// name; once a name exists, the stored value is kept but ignored.
        /// </summary>
        protected string _LinkedVariableName;
        public string LinkedName
        {
            get
            {
                return string.IsNullOrEmpty(VariableName) ? this._LinkedVariableName : VariableName;
            }
            set
            {
                this._LinkedVariableName = value;
            }
        }
        [XmlIgnore]
        public virtual int ItemID
        {
            // -1 marks an item with neither a menu nor a parameter.
            get { return (Menu != null ? Menu.MenuID : (Param != null ? Param.ParamID : -1)); }
        }
        #region ACCLEVELS
        [XmlIgnore]
        public virtual int AccLevelR
        {
            get
            {
                // For a parameter, Param.Level packs both read and write levels, so reading either
                // level decodes the whole code.
                if (Menu != null) return Menu.Level;
                else if (Param != null)
                {
                    // PARAM.WRITABLE and PARAM.LEVEL.Packed

                    int R;
                    int W;
                    LevelEnum.GetReadAndWriteLevelFromCode(Param.Level, out R, out W);
                    return R;
                }
                else return 0;
            }
            // The write level is decoded and packed back unchanged, so changing R never disturbs
            // W. For menus the value is cast to byte, so it must fit 0 to 255.
            set
            {
                if (Menu != null) Menu.Level = (byte)value;
                else if (Param != null)
                {
                    int R;
                    int W;
                    LevelEnum.GetReadAndWriteLevelFromCode(Param.Level, out R, out W);
                    R = value;
                    Param.Level = LevelEnum.GetLevelCodeFromReadAndWrite((byte)R, (byte)W);
                }
            }
        }
        [XmlIgnore]
        public virtual int AccLevelW
        {
            get
            {
                if (Menu != null) return 0; // CANNOT SET W LEVEL FOR MENU
                 else if (Param != null)
                {
                    // PARAM.WRITABLE and PARAM.LEVEL.Packed
                    int R;
                    int W;
                    LevelEnum.GetReadAndWriteLevelFromCode(Param.Level, out R, out W);
                    return W;
                }
                else
                    return 0; // INVALID LEVEL!
            }
            // Menus and empty items ignore this setter. RW values of 0 or 2 are left alone while W
            // stays below 4. Example: W 5 sets RW to 1; a later W 2 with WritebleInOn false sets
            // RW to 2.
            set
            {
                if(Param != null)
                {
                    int R, W;
                    LevelEnum.GetReadAndWriteLevelFromCode(Param.Level, out R, out W);
                    W = value; // SET THE WRITE LEVEL
                    // Param.Level = the read level packed
                    Param.Level = LevelEnum.GetLevelCodeFromReadAndWrite((byte)R, (byte)W);
                    // and finally WRITABLE flag
                    if (W >= 4) // WRITE ACCESS LEVEL CANNOT BE A FIXED VALUE!
                        Param.RW = 1; // NOT WRITABLE BY REMOTE
                    else if (W < 4 && Param.RW == 1)
                        Param.RW = (byte)(Param.WritebleInOn ? 0 : 2);
                    // IF W<4 THEN WRITABLE BY REMOTE (PROVIDED THAT WRITE LEVEL IS SATIFIED ON REMOTE)
                }
            }
        }
        #endregion ACCLEVELS
        #region ConfigLock
        [XmlIgnore]
        /// <summary>
        /// If this setting is enabled, when appliance is on the variable becomes ReadOnly. When appliance is off, variable can be normally modified (as configured)
        /// </summary>
        public virtual bool ConfigLock
        {
            get
            {
                if (Param != null) return !Param.WritebleInOn; // PARAM.WRITEBLEINON INDICATES THE REVERSE STATUS HERE
                else return false; // DEFAULT, NO CONFIGLOCK
            }
            set
            {
                if (Param != null)
                {
                    Param.WritebleInOn = !value; // PARAM.WRITEBLEINON INDICATES THE REVERSE STATUS HERE
                    // Leaving RW 1 untouched keeps a write level of 4 or more read-only remotely;
                    // otherwise RW follows the lock, 2 when locked and 0 when unlocked.
                    if (Param.RW != 1) // NOT ONLY WRITABLE REMOTELY
                        Param.RW = (byte)(Param.WritebleInOn ? 0 : 2); // UPDATE THIS FLAG
                }
            }
        }
        #endregion ConfigLock
        #region [Param] DEFAULT
        [XmlIgnore]
        public virtual double Default
        {
            get
            {
                if (Param != null)
                {
                    if (Param.VarType == "STR")
                    {
                        // CANNOT RETRIEVE DOUBLE FROM DEFAULT IF THE VAR IS A STRING TYPE!
                        return 0;
                    }
                    // Parsed with the invariant culture and Float style, so "1.5" gives 1.5, while
                    // "1,5" fails and gives 0.
                    double t;
                    if (Double.TryParse(Param.DefaultValue, System.Globalization.NumberStyles.Float,
                    System.Globalization.CultureInfo.InvariantCulture, out t))
                        return t;
                    else return 0;
                }
                else return 0; // INVALID PARAM
            }
            set
            {
                if (Param != null)
                {
                    if(Param.VarType == "STR")
                    {
                        // CANNOT CONVERT DOUBLE TO DEFAULT IF THE VAR IS A STRING TYPE! JUST RESET
                     Param.DefaultValue = "";
                    }
                    else
                    {
                        // STRANGE USEER CULTURE ISSUE WITH F4 :(
                        Param.DefaultValue = GetDoubleAsNormalizedString(value, Param.Decimals);
                    }
                   
                }
            }
        }

        [XmlIgnore]
        public virtual string DefaultStr
        {
            // Numeric defaults go through Default and are reformatted, so a stored "1.5" with
            // Decimals 2 comes back as "1.50", and unparsable text as "0.00".
            get
            {
                if (Param != null)
                {
                    if (Param.VarType == "STR")
                        return Param.DefaultValue;
                    else
                    {
                        return GetDoubleAsNormalizedString(Default, Param.Decimals);
                    }
                }
                else return null;
            }
            set
            {
                if (Param != null)
                {
                    if (Param.VarType == "STR")
                    {
                        Param.DefaultValue = value;
                    }
                    else
                    {
                        // Text must be invariant-culture; anything that fails to parse stores 0,
                        // formatted with the parameter's decimals.
                        double t;
                        if (Double.TryParse(value, System.Globalization.NumberStyles.Float,
                            System.Globalization.CultureInfo.InvariantCulture, out t))
                            Default = t;
                        else Default = 0;
                    }
                    
                }
            }
        }
        [XmlIgnore]
        public virtual double Min
        {
            get
            {
                // A non-numeric minimum reads as 0 here; DynamicMin returns it instead.
                if (Param != null)
                {
                    double t;
                    if (Double.TryParse(Param.Min, System.Globalization.NumberStyles.Float,
                    System.Globalization.CultureInfo.InvariantCulture, out t))
                        return t;
                    else return 0;
                }
                else return 0; // INVALID PARAM
            }
            set
            {
                if (Param != null)
                {
                    // STRANGE USEER CULTURE ISSUE WITH F4 :(
                    Param.Min = GetDoubleAsNormalizedString(value, Param.Decimals);
                }
            }
        }
        [XmlIgnore]
        public virtual double Max
        {
            get
            {
                // Same rules as Min, applied to Param.Max.
                if (Param != null)
                {
                    double t;
                    if (Double.TryParse(Param.Max, System.Globalization.NumberStyles.Float,
                    System.Globalization.CultureInfo.InvariantCulture, out t))
                        return t;
                    else return 0;
                }
                else return 0; // INVALID PARAM
            }
            set
            {
                if (Param != null)
                {
                    // STRANGE USEER CULTURE ISSUE WITH F4 :(
                    Param.Max = GetDoubleAsNormalizedString(value, Param.Decimals);
                }
            }
        }

        /// <summary>
        /// Complements Min: returns null when Param.Min parses as a number and the raw string
        /// otherwise. DynamicMax mirrors this for Param.Max.
        /// </summary>
        [XmlIgnore]
        public virtual string DynamicMin
        {
            get
            {
                if (Param != null)
                {
                    double t;
                    if (Double.TryParse(Param.Min, System.Globalization.NumberStyles.Float,
                    System.Globalization.CultureInfo.InvariantCulture, out t))
                        return null;
                    else return Param.Min;
                }
                else return null; // INVALID PARAM
            }
            set
            {
                if (Param != null)
                {
                    if (Param.VarType == "STR")
                    {
                        // STRING TYPE DOES NOT SUPPORT MIN IN HERE!
                    }
                    else
                    {
                        // Stored without checks, so numeric text is accepted too and then shows
                        // through Min instead of here.
                        Param.Min = value;
                    }

                }
            }
        }
        [XmlIgnore]
        public virtual string DynamicMax
        {
            get
            {
                if (Param != null)
                {
                    double t;
                    if (Double.TryParse(Param.Max, System.Globalization.NumberStyles.Float,
                    System.Globalization.CultureInfo.InvariantCulture, out t))
                        return null;
                    else return Param.Max;
                }
                else return null; // INVALID PARAM
            }
            set
            {
                if (Param != null)
                {
                    if (Param.VarType == "STR")
                    {
                        // STRING TYPE DOES NOT SUPPORT MAX IN HERE!
                    }
                    else
                    {
                        Param.Max = value;
                    }
                }
            }
        }
        #endregion[Param] DEFAULT
        [XmlIgnore]
        public int DefaultInt
        {
            // The cast truncates toward zero: 2.9 gives 2 and -2.9 gives -2. Setting goes through
            // Default, so the integer is formatted with the parameter's decimals.
            get { return (int)Default; }
            set { Default = value; }
        }

        [XmlIgnore]
        public virtual string VisibilityRule
        {
            get { return (Menu != null ? Menu.Visibility : (Param != null ? Param.Visibility : "")); }
            set { if (Menu != null) Menu.Visibility = value; else if (Param != null) Param.Visibility = value; }
        }

        [XmlIgnore]
        public virtual string Dependency
        {
            get { return (Menu != null ? Menu.Dependence : (Param != null ? Param.Dependence : "")); }
            set { if (Menu != null) Menu.Dependence = value; else if (Param != null) Param.Dependence = value; }
        }

        [XmlIgnore]
        public virtual string EngUnit
        {
            get { return (Param != null ? Param.Unit : ""); }
            set { if (Param != null) Param.Unit = value; }
        }

        [XmlIgnore]
        public virtual int Decimals
        {
            get { return (Param != null ? Param.Decimals : 0); }
            set { if (Param != null) Param.Decimals = (byte)value; }
        }
        [XmlIgnore]
        public virtual bool IsPersistent
        {
            // Inverse of StatusVarSelected; items without a parameter are never persistent and
            // ignore the setter.
            get { return (Param != null ? !Param.StatusVarSelected : false); }
            set { if (Param != null) Param.StatusVarSelected = !value; }
        }
        [XmlIgnore]
        public virtual bool IsReadOnly
        {
            // Read-only means a write level of 4 or more. Setting true raises a lower level to
            // exactly 4, and setting false lowers 4 or more to exactly 3; a level already on the
            // requested side is kept, so 6 stays 6. Menus report false and ignore the setter,
            // because AccLevelW is 0 for them and its setter skips menus.
            get { return AccLevelW >= 4; }
            set
            {
                if (value)
                {
                    if (AccLevelW < 4)
                        AccLevelW = 4;
                }
                else
                {
                    if (AccLevelW >= 4)
                        AccLevelW = 3;
                }
            }
        }
        [XmlIgnore]
        public virtual bool IsEnabled
        {
            // Unlike most properties, Param wins over Menu here, and an item with neither counts
            // as enabled; the setter writes both when both exist.
            get { return Param != null ? Param.Enabled : (Menu != null ? Menu.Enabled : true); }
            set
            {
                if (Param != null) Param.Enabled = value;
                if (Menu != null) Menu.Enabled = value;
            }
        }
        [XmlIgnore]
        public virtual bool IsCommand
        {
            get { return Param != null ? Param.IsCmdVar : false; }
            // Setting the command flag also clears IsPersistent; clearing it leaves persistence
            // unchanged.
            set { if (Param != null) { Param.IsCmdVar = value; if (value) IsPersistent = false; } }
        }
        [XmlIgnore]
        public virtual bool Backup { get { return CopyType != TCopyType.Ignore; } }
        [XmlIgnore]
        public virtual TCopyType CopyType
        {
            get { return Param != null ? (TCopyType)Param.CopyType : 0; }
            set { if (Param != null)  Param.CopyType = (int)value; }
        }
        [XmlIgnore]
        public virtual string VarType
        {
            get { return Param != null ? Param.VarType : ""; }
            set { if (Param != null) Param.VarType = value; }
        }
        [XmlIgnore]
        public virtual int ModbusAddress
        {
            get { if(Param != null) return Param.ModbusIndex; else return 0; }
            set { if (Param != null) Param.ModbusIndex = value; }
        }
        [XmlIgnore]
        public virtual int ModbusAddressBit
        {
            get { if (Param != null) return Param.ModbusBit; else return 0; }
            set { if (Param != null) Param.ModbusBit = value; }
        }
        [XmlIgnore]
        public virtual string OutputCodeRef
        {
            // Only menus carry an output code reference; other items return null.
            get { return Menu != null ? Menu.OutCodeRef : null; }
            set { if (Menu != null) Menu.OutCodeRef = value; }
        }
        public bool IsMenu { get { return (Menu != null); } }
        public bool IsParam { get { return (Param != null); } }

        public virtual bool HasEnum
        {
            // True when the parameter has any non-empty text-value string.
            get { if (Param != null && !String.IsNullOrEmpty(Param.TextValues)) return true; else return false; }
        }
        /// <summary>
        ///  Takes enums separated with , and returns #enum1#enum2#enum3#
        /// </summary>
        internal virtual string GetEnumAsSingleString()
        {
            // Returns null when there is no enum; the formatting is done by
            // ShapeInterface_v2.NormalizeEnumList.
            if (Param != null && !String.IsNullOrEmpty(Param.TextValues))
                return ShapeInterface_v2.NormalizeEnumList(Param.TextValues);
            else
                return null;
        }
        #region NORMALIZED STUFF
        [XmlIgnore]
        public virtual int NormalizedVarID
        {
            get
            {
                // The stored ID is reported only while a normalized path is set; the setter stores
                // the ID regardless.
                if (Param != null && !string.IsNullOrEmpty(Param.NormalizedVarPath))
                    return Param.NormalizedVarID;
                else return 0;
            }
            set { if (Param != null) Param.NormalizedVarID = value; }
        }
        [XmlIgnore]
        public virtual string NormalizedVarPath
        {
            get
            {
                if (Param != null)
                    return Param.NormalizedVarPath;
                else return null;
            }
            set { if (Param != null) Param.NormalizedVarPath = value; }
        }
        [XmlIgnore]
        public virtual string NormalizedDataType
        {
            get
            {
                if (Param != null)
                    return Param.NormalizedDataType;
                else return null;
            }
            set { if (Param != null) Param.NormalizedDataType = value; }
        }

        public virtual THistoryMode AutoHistoryMode
        {
            // Items without a parameter report DontAllowHistory and ignore the setter.
            get { if (Param != null) return (THistoryMode)Param.AutoHistoryMode; else return THistoryMode.DontAllowHistory; }
            set { if (Param != null) Param.AutoHistoryMode = (int)value; }
        }
        #endregion NORMALIZED STUFF
        #region constructor
        /// <summary>
        /// Leaves Menu and Param null for subclasses that assign them later.
        /// </summary>
        protected TUIMenuItem() { }

        internal TUIMenuItem(MenuElement x)
        {
            Menu = x;
        }


        internal TUIMenuItem(Parameter x)
        {
            Param = x;
        }
        public override string ToString()
        {
            return Label + " - " + Description;
        }

        public static TUIMenuItem CreateRootMenu()
        {
            // MenuID 0 lets SearchForID(0) on the root return the root itself.
            MenuElement x = new MenuElement();
            x.MenuID = 0;
            return new TUIMenuItem(x);
        }
        #endregion constructor
        #region MENU NAVIGATION TREE
        /// <summary>
        /// Adds x as a MENU sub element. and return the MENUITEM that holds it
        /// </summary>
        public TUIMenuItem AddSubItem(MenuElement x)
        {
            if (x == null) return null;
            TUIMenuItem t = new TUIMenuItem(x);
            t.Parent = this;
            // SubItems is created on the first child, so a leaf keeps it null.
            if (SubItems == null)
                SubItems = new List<TUIMenuItem>();
            SubItems.Add(t);
            return t;
        }

        /// <summary>
        /// Adds x as a PARAM sub element or a TUIMenuItem. and return the MENUITEM that holds it
        /// </summary>
        public TUIMenuItem AddSubItem(Parameter x)
        {
            if (x == null) return null;
            TUIMenuItem t;
            // IOFunction parameters get a TUIMenuItemIO wrapper so their I/O properties are
            // reachable.
            if (x is IOFunction)
                t = new TUIMenuItemIO((IOFunction)x);
            else
                t = new TUIMenuItem(x);
            t.Parent = this;
            if (SubItems == null)
                SubItems = new List<TUIMenuItem>();
            SubItems.Add(t);
            return t;
        }
        public virtual TUIMenuItem AddSubItem(TUIMenuItem x)
        {
            // The given item itself is attached and its Parent overwritten; no wrapper is created.
            if (x == null) return null;
            x.Parent = this;
            if (SubItems == null)
                SubItems = new List<TUIMenuItem>();
            SubItems.Add(x);
            return x;
        }

        /// <summary>
        /// USE WITH CAUTION AS IT DOES NOT UPDATE THE CORE !!!!
        /// </summary>
        public virtual void RemoveItem(TUIMenuItem x)
        {
            // Only direct children are searched, the first matching reference is removed, and the
            // removed item's Parent is left as it was.
            if (SubItems != null)
            {
                SubItems.Remove(x);
            }
        }
        /// <summary>
        /// Search if exist a TuiMenuitem for the Menu element with iID as MenuID
        /// </summary>
        private TUIMenuItem SearchForID(int iID)
        {
            // Pre-order depth-first search that returns the first match; parameter items never
            // match, because only Menu.MenuID is compared.
            if (Menu != null && Menu.MenuID == iID)
                return this;
            if (SubItems != null)
            {
                foreach (TUIMenuItem t in SubItems)
                {
                    TUIMenuItem x = t.SearchForID(iID);
                    if (x != null) return x;
                }
            }
            return null;
        }
        /// <summary>
        /// Search if exist a TuiMenuitem for the Menu or param element with Variable Name
        /// </summary>
        private TUIMenuItem SearchForName(string cName)
        {
            // Pre-order like SearchForID, but compares VariableName on menus and parameters alike,
            // so when names repeat, the first item in tree order wins.
            if (VariableName == cName)
                return this;
            if (SubItems != null)
            {
                foreach (TUIMenuItem t in SubItems)
                {
                    TUIMenuItem x = t.SearchForName(cName);
                    if (x != null) return x;
                }
            }
            return null;
        }
        /// <summary>
        /// GetSubItems of a TUIMenuItem by variable Name.
        /// </summary>
        public TUIMenuItem GetSubItem(string cName)
        {
            // Looks only at direct children, unlike SearchForName; a null or empty name returns
            // null without searching.
            if (SubItems != null && !string.IsNullOrEmpty(cName))
            {
                foreach (TUIMenuItem item in SubItems)
                {
                    if (item.VariableName == cName) return item;
                }
            }
            return null;
        }
        /// <summary>
        /// Used for XML Serializer to detect if subitems exist
        /// </summary>
        public bool ShouldSerializeSubItems()
        {
            // Follows XmlSerializer's ShouldSerialize naming pattern, so leaves with a null or
            // empty list write no SubItems element.
            return (SubItems != null && SubItems.Count > 0);
        }
        #endregion MENU NAVIGATION TREE


        /// <summary>
        /// Uses the fixed decimal count only when that text parses back to exactly the same value,
        /// and otherwise falls back to the invariant default form. Example: 1.5 with 2 decimals
        /// gives "1.50"; 1.234 with 2 decimals gives "1.23", which parses back unequal, so "1.234"
        /// is returned. Text longer than 20 characters, as with very large values, skips the check.
        /// </summary>
        protected string GetDoubleAsNormalizedString(double value, int Decimals)
        {
            // STRANGE USEER CULTURE ISSUE WITH F4 :(
            // [DOUBLE.MAX FEATURES MANY MANY DECIMAL DIGITS]
            string outStr = value.ToString("F" + Decimals, System.Globalization.CultureInfo.InvariantCulture);
            if (outStr.Length > 20)
                return value.ToString(CultureInfo.InvariantCulture);
            else
            {
                // VALIDATE IF THIS VALUE CAN BE PROPERLY CONVERTED USING F4/INV INLINE RULES ..
                double x;
                if (double.TryParse(outStr, System.Globalization.NumberStyles.Float,
                    System.Globalization.CultureInfo.InvariantCulture, out x) && x == value)
                    return outStr;
                return value.ToString(CultureInfo.InvariantCulture);
            }
        }
    }
    public class TUIMenuItemVar : TUIMenuItem
    {
        /// <summary>
        /// Wraps nothing, so every forwarding property returns its empty default until Menu or
        /// Param is assigned.
        /// </summary>
        public TUIMenuItemVar() : base()
        {

        }
    }
    public class TUIMenuItemMenu : TUIMenuItem
    {
        /// <summary>
        /// Likewise starts with neither Menu nor Param set.
        /// </summary>
        public TUIMenuItemMenu() : base()
        {

        }
    }
    public class TUIMenuItemIO : TUIMenuItem
    {
        /// <summary>
        /// Casts Param on each access; the constructor sets Param to an IOFunction.
        /// </summary>
        internal IOFunction IOFn { get { return (IOFunction)Param; } }

        public TUIMenuItemIO(IOFunction x)
            : base()
        {
            Param = x;
        }
        public bool IsInput
        {
            get
            {
                // Only AI and DI count as inputs; every other category reports IsOutput.
                return (IOCategory == IOCategoryEnum.AI || IOCategory == IOCategoryEnum.DI);
            }
        }
        public bool IsOutput
        {
            get { return !IsInput; }
        }
        public int PreferredPin
        {
            get { return IOFn.WizardPreferredPin; }
            set { IOFn.WizardPreferredPin = value; }
        }
        public int Priority
        {
            get { return IOFn.WizardPriority; }
            set { IOFn.WizardPriority = value; }
        }
        public string DefaultIOType
        {
            get { return IOFn.DefaultType; }
            set { IOFn.DefaultType = value; }
        }

        public string SupportedIOTypes
        {
            get { return IOFn.IOTypeAllowed; }
            set { IOFn.IOTypeAllowed = value; }
        }

        public IOCategoryEnum IOCategory
        {
            get { return IOFn.IOCategory; }
            set { IOFn.IOCategory = value; }
        }

        [XmlIgnore]
        public double DefaultMin
        {
            get
            {
                // Stored as an integer scaled by 10^Decimals: setting 2.5 with one decimal stores
                // 25 and reads back 2.5, while 2.56 also stores 25 because the cast truncates.
                return IOFn.DefaultMin / (Math.Pow(10, IOFn.Decimals));
            }
            set
            {
                IOFn.DefaultMin = (int)(value * Math.Pow(10, IOFn.Decimals));
            }

        }
        [XmlIgnore]
        public double DefaultMax
        {
            get
            {
                // Digital categories always report 1 whatever is stored; analog ones unscale as
                // DefaultMin does. The setter still stores the scaled value for digital items.
                return IOCategory == IOCategoryEnum.DI || IOCategory == IOCategoryEnum.DO ? 1 : (
                    IOFn.DefaultMax / (Math.Pow(10, IOFn.Decimals)));
            }
            set
            {
                IOFn.DefaultMax = (int)(value * (Math.Pow(10, IOFn.Decimals)));
            }

        }
        [XmlIgnore]
        public int DefaultPolarity
        {
            // Shares storage with DefaultMin, so with one decimal a polarity of 1 is stored as 10;
            // reading truncates the unscaled value.
            get { return (int)DefaultMin; }
            set { DefaultMin = value; }
        }
        [XmlIgnore]
        public string OverrideVar
        {
            get { return IOFn.OverrideVar; }
            set { IOFn.OverrideVar = value; }
        }
        [XmlIgnore]
        public string CalibrationVar
        {
            get { return IOFn.CalibrationVar; }
            set { IOFn.CalibrationVar = value; }
        }
        public int FunctionID
        {
            get { return IOFn.FunctionID; }
            set { IOFn.FunctionID = value; }
        }
    }
}
