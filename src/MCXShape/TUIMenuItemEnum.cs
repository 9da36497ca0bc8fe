/*
 * Wraps an enumeration for the menu tree in one of two modes, told apart by which of Enum or
 * EnumItem is set. A list node is built from a TEnum, and its SubItems each wrap one TEnumItem; a
 * single-value node wraps one TEnumItem. Changes made through AddSubItem and RemoveItem are
 * mirrored into Enum.EnumItems so the two lists stay in step, and RefreshItemsOrder copies the
 * SubItems order back after reordering. Enum lists can be read and written as text of value=text
 * pairs separated by semicolons, with optional translation of each description.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

using TPAC8 = MCXShape;
using Welteza = MCXShape;

namespace MCXShape
{
    /// <summary>
    /// Riferimento ad una lista di valori.
    /// In modalità EnumItem è associata al valore numerico e alla relativa etichetta
    /// </summary>
    public class TUIMenuItemEnum : TUIMenuItem
    {
        /// <summary>
        /// Set in list mode, while EnumItem is set in value mode; each constructor here assigns
        /// only one of the two.
        /// </summary>
        internal TPAC8.TEnum Enum;
        internal TPAC8.TEnumItem EnumItem;

        /// <summary>
        /// Builds a list node with one child node per existing item, setting each child's Parent
        /// here. A null EnumItems leaves SubItems empty and EnumItems null until AddSubItem creates
        /// it.
        /// </summary>
        public TUIMenuItemEnum(TPAC8.TEnum x)
        {
            Enum = x;
            SubItems = new List<TUIMenuItem>();
            if (Enum.EnumItems != null)
            {
                foreach (TPAC8.TEnumItem c in Enum.EnumItems)
                {
                    TUIMenuItemEnum d = new TUIMenuItemEnum(c);
                    SubItems.Add(d);
                    d.Parent = this;
                }
            }
        }

        public TUIMenuItemEnum(TPAC8.TEnumItem x)
        {
            EnumItem = x;
        }

        /// <summary>
        /// Set enum items from string like "0=None;1=Up;2=Down"
        /// </summary>
        /// <param name="EnumList">string reflect the enum to be used</param>
        public TUIMenuItemEnum(string EnumList)
        {
            Enum = new TPAC8.TEnum();
            SubItems = new List<TUIMenuItem>();
            SetItemsFromString(EnumList);
        }

        /// <summary>
        /// Return if this MenuItem reflect a single value in Enum type item
        /// </summary>
        public bool IsEnumValue
        {
            get { return EnumItem != null; }
        }

        /// <summary>
        /// In list mode the description is the enum's Name, the same field VariableName uses; in
        /// value mode it is the item's own Description. With neither set, reads give null and
        /// writes are dropped.
        /// </summary>
        public override string Description
        {
            get
            {
                return
                    Enum != null ? Enum.Name :
                    EnumItem != null ? EnumItem.Description : null;
            }
            set
            {
                if (Enum != null)
                    Enum.Name = value;
                else if (EnumItem != null)
                    EnumItem.Description = value;
            }
        }
        public override string Label
        {
            get
            {
                return EnumItem != null ? EnumItem.Label : null;
            }
            set
            {
                if (EnumItem != null)
                    EnumItem.Label = value;
            }
        }

        /// <summary>
        /// Value mode reads the item's path, so the else branch needs EnumItem to be set whenever
        /// Enum is not.
        /// </summary>
        public override string NormalizedVarPath
        {
            get
            {
                if (Enum != null)
                    return Enum.NormalizedVarPath;
                else return EnumItem.NormalizedVarPath;
            }
            set
            {
                if (Enum != null)
                    Enum.NormalizedVarPath = value;
                else EnumItem.NormalizedVarPath = value;
            }
        }
        /// <summary>
        /// Only the list carries a normalized ID; value nodes report 0 and ignore writes.
        /// </summary>
        public override int NormalizedVarID
        {
            get
            {
                if (Enum != null)
                    return Enum.NormalizedVarID;
                else return 0;
            }
            set
            {
                if (Enum != null)
                    Enum.NormalizedVarID = value;
            }
        }

        public override string VariableName
        {
            get
            {
                if (Enum != null)
                    return Enum.Name;
                else if (EnumItem != null)
                    return EnumItem.Name;
                else return null;
            }
            set
            {
                if (Enum != null)
                    Enum.Name = value;
                else if (EnumItem != null)
                    EnumItem.Name = value;
            }
        }
        /// <summary>
        /// Visibility rule (if present) for this enum item
        /// </summary>
        public override string VisibilityRule
        {
            get
            {
                return EnumItem != null ? EnumItem.VisibilityRule : null;
            }
            set
            {
                if (EnumItem != null)
                    EnumItem.VisibilityRule = value;
            }
        }

        /// <summary>
        /// Default value to be used in case enum item types
        /// </summary>
        public override double Default
        {
            // Item values are integers, so a write truncates toward zero: 2.9 stores 2 and -1.5
            // stores -1. A list node reads 0.
            get { return EnumItem != null ? EnumItem.Value : 0; }
            set
            {
                if (EnumItem != null)
                    EnumItem.Value = (int)value;
            }
        }
        /// <summary>
        /// numeric value of enum or zero
        /// </summary>
        public int Value
        {
            get { return (int)Default; }
            set { Default = value; }
        }

        /// <summary>
        /// Default value to be used in case enum item types
        /// </summary>
        public override string DefaultStr
        {
            // Text form of the item value, or null in list mode. Parsing uses NumberStyles.Integer
            // with the invariant culture, so "3" and "-3" parse, while "3.0" or "abc" fail and
            // store 0.
            get
            {
                if (EnumItem!=null)
                {
                    return Default.ToString();
                }
                else return null;
            }
            set
            {
                if (EnumItem != null)
                {
                    double b;
                    if (double.TryParse(value, NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out b))
                        Default = b;
                    else Default = 0;
                }
            }
        }

        public override int AccLevelW
        {
            get
            {
                return EnumItem != null ? EnumItem.AccLevelW : 0;
            }
            set
            {
                if (EnumItem != null)
                    EnumItem.AccLevelW = value;
            }
        }

        /// <summary>
        /// Insert an enum item at the end of the enum list (if enum type object)
        /// </summary>
        /// <param name="x">new item to be added</param>
        /// <returns>The newly created item if success or null</returns>
        public override TUIMenuItem AddSubItem(TUIMenuItem x)
        {
            // Only enum nodes can be added, and only to a list node; anything else returns null
            // without changing either list.
            if (Enum == null || !(x is TUIMenuItemEnum))
                return null;
            if (Enum.EnumItems == null)
                Enum.EnumItems = new List<TPAC8.TEnumItem>();
            // Once the base class accepts the child, its TEnumItem is appended so that EnumItems
            // mirrors SubItems; if the base rejects it, EnumItems is left untouched.
            TUIMenuItem a = base.AddSubItem(x);
            if (a == null)
                return null;

            Enum.EnumItems.Add(((TUIMenuItemEnum)a).EnumItem);
            return a;
        }

        public override void RemoveItem(TUIMenuItem x)
        {
            // The cast requires x to be a TUIMenuItemEnum. Its TEnumItem is dropped from EnumItems
            // only when present, and then the base removes the menu node.
            if (Enum != null && Enum.EnumItems != null && Enum.EnumItems.Contains(((TUIMenuItemEnum)x).EnumItem))
            {
                Enum.EnumItems.Remove(((TUIMenuItemEnum)x).EnumItem);
            }
            base.RemoveItem(x);
        }


        /// <summary>
        /// Value-mode nodes have no list and give an empty string.
        /// </summary>
        public string GetItemsAsString(string cLang = null, bool UseDefaultTranslation = true)
        {
            string y = "";
            if (Enum != null)
                return GetItemsAsString(Enum.EnumItems, cLang,UseDefaultTranslation);
            return y;

        }

        /// <summary>
        /// set enum items from string like "0=None;1=Up;2=Down"
        /// </summary>
        /// <param name="EnumList">string rapresenting the enum</param>
        public void SetItemsFromString(string EnumList)
        {
            // Replaces the whole list: EnumItems and SubItems are emptied first, then each parsed
            // entry's StartIndex becomes the item Value and its TextValue the Description. Entries
            // are added through AddSubItem, so both lists fill together. Requires list mode, since
            // Enum is dereferenced; a null parse result leaves the list empty.
            List<ParamTextValue> pl = Conversion.SplitEnumList(EnumList);
            this.Enum.EnumItems = new List<TPAC8.TEnumItem>();
            this.SubItems.Clear();
            if (pl != null)
            {
                for (int i = 0; i < pl.Count; i++)
                {
                    TPAC8.TEnumItem a = new TPAC8.TEnumItem();
                    a.Value = pl[i].StartIndex;
                    a.Description = pl[i].TextValue;
                    this.AddSubItem(new TUIMenuItemEnum(a));
                }
            }
        }
        /// <summary>
        /// Restituisce la specifica dell'enum item identificata direttamente dal suo valore
        /// </summary>
        /// <param name="iValue"></param>
        /// <returns></returns>
        public TUIMenuItemEnum GetEnumItemByValue(int iValue)
        {
            // Returns the first child whose value equals iValue, or null when none matches or this
            // is a value node.
            if (this.Enum == null)
                return null;

            foreach (TUIMenuItem a in SubItems)
            {
                if (a.Default == iValue)
                    return (TUIMenuItemEnum)a;
            }
            return null;
        }

        public void ResetEnumValues()
        {
            // Renumbers the children 0, 1, 2 and so on in their current order, so values 5, 9, 2
            // become 0, 1, 2; value nodes are left alone.
            if (this.IsEnumValue) return;
            int i;
            for (i = 0; i < this.SubItems.Count; i++)
            {
                TUIMenuItemEnum a = (TUIMenuItemEnum)this.SubItems[i];
                a.Default = i;
            }
        }

        /// <summary>
        /// Each item becomes value=text followed by a semicolon, and the final semicolon is
        /// trimmed. For example, items (0, None) and (1, Up) with no language give "0=None;1=Up"
        /// before NormalizeEnumList runs. A null list passes an empty string on.
        /// </summary>
        public static string GetItemsAsString(List<TPAC8.TEnumItem> EnumItems, string cLang = null, bool UseDefaultTranslation = true)
        {
            string y = "";
            if (EnumItems != null)
            {
                foreach (TPAC8.TEnumItem a in EnumItems)
                {
                    string s;
                    if (cLang == null)
                        s = a.Description;
                    else
                    {
                        // With a language code the description is translated. When the translation
                        // is empty and UseDefaultTranslation is set, the plain Description is used
                        // instead; otherwise the pair is written with empty text.
                        s = Welteza.ShapeInterfaceW.GetMLDescr2(cLang, a.Description, a.LanguageDescriptionList, UseDefaultTranslation);
                        if (string.IsNullOrEmpty(s) && UseDefaultTranslation)
                        {
                            s = a.Description;
                        }
                    }
                    y = y + a.Value.ToString() + "=" + s + ";";
                }
                if (y.EndsWith(";")) y = y.Substring(0, y.Length - 1);
            }
            return Conversion.NormalizeEnumList(y, true);
        }

        public override string ToString()
        {
            // A list prints as its items string, and a value node prints as value, name and
            // description, e.g. "2 = DOWN (Down)".
            if (Enum != null)
                return GetItemsAsString();
            else if (EnumItem != null)
                return Default.ToString() + " = " + this.VariableName + " (" + Description + ")";
            else return null;
        }

        /// <summary>
        /// Use this method to refresh the order of the MenuItem stored in the EnumItems list
        /// </summary>
        public void RefreshItemsOrder()
        {
            // Rebuilds EnumItems from SubItems. This is needed after children are reordered,
            // because AddSubItem only appends and EnumItems would otherwise keep the old order.
            if (Enum == null)
                return;
            Enum.EnumItems.Clear();
            foreach (TUIMenuItem a in this.SubItems)
                Enum.EnumItems.Add(((TUIMenuItemEnum)a).EnumItem);
        }
    }
}
