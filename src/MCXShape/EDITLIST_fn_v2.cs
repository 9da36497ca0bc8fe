/*
 * Moves list items between DataGridView rows and model objects for a grid-based list editor,
 * covering measurement units, languages and enumeration items. The base class keeps the shape data
 * and an interface built from it. Its virtual hooks either do nothing or pass the item through
 * unchanged. Each subclass creates an item for a newly added row, copies an item into a row's
 * cells and reads it back, and may renumber column 0 after a row is removed. Cell positions are
 * hard-coded in each subclass, so the grid's column order must match them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MCXShape
{
    public class TEditListFn
    {
        protected MCXShapeData mcxData;
        protected ShapeInterface_v2 mcxs;


        /// <summary>
        /// Both fields stay null until this runs, so call it before any override that reads mcxData
        /// or mcxs.
        /// </summary>
        public void LoadData(MCXShapeData mcxData)
        {
            this.mcxData = mcxData;
            this.mcxs = ShapeInterface_v2.LoadData(mcxData);            
        }

        public virtual object CreateNewItem(DataGridView grd)
        {
            return null;
        }

        public virtual object LoadDataFromRow(DataGridViewRow row, object o)
        {
            return o;
        }

        public virtual void RemovedItem(DataGridView grd)
        {

        }

        public virtual void LoadDataInRow(DataGridViewRow row, object x)
        {

        }

        public virtual void CellBeginEdit(DataGridView grd, DataGridViewCellCancelEventArgs e)
        {
            
        }
    }

    public class  TEditListFnMUnit : TEditListFn
    {
        public override object CreateNewItem(DataGridView grd)
        {
            MeasurementUnit m = new MeasurementUnit();
            // The index comes from the current row count, so with 3 rows the new unit gets index
            // 3, name "UNITS_3" and description "UNIT #3".
            m.Index = grd.RowCount;
            m.Name = "UNITS_" + m.Index;
            m.Descr = "UNIT #" + m.Index;
            return m;
        }

        /// <summary>
        /// Column 1 holds the text stored in Descr, which parameters reference through their Unit.
        /// Before Descr is overwritten, every parameter whose Unit equals the old value is pointed
        /// at the new one. For example, old "mm" and a cell value of "cm" change each parameter
        /// with Unit "mm" to "cm". The rename is skipped when either value is null or empty.
        /// </summary>
        public override object LoadDataFromRow(DataGridViewRow row, object o)
        {
            MeasurementUnit m = (MeasurementUnit)o;
            if (o == null) m = new MeasurementUnit();
            string new_id = (string)row.Cells[1].Value;
            if(o != null)
            {
                string v = ((MeasurementUnit)o).Descr;
                if(v != null && v != "" && new_id != null && new_id != "")
                {
                    foreach(Parameter p in this.mcxData.ParamList)
                        if (p.Unit == v)
                            p.Unit = new_id;
                }
            }
            m.Index = (int)row.Cells[0].Value;
            m.Name = (string)row.Cells[2].Value;
            m.Descr = new_id;
            // A blank name rejects the row with null, but any parameter renaming above has already
            // been applied by then.
            if (m.Name == null || m.Name == "")
                return null;
            return m;
        }

        public override void LoadDataInRow(DataGridViewRow row, object o)
        {
            MeasurementUnit m = (MeasurementUnit)o;
            row.Cells[0].Value = m.Index;
            row.Cells[2].Value = m.Name;
            row.Cells[1].Value = m.Descr;
        }

        /// <summary>
        /// Rewrites column 0 as 0..n-1 so that unit indexes stay contiguous after a deletion.
        /// </summary>
        public override void RemovedItem(DataGridView grd)
        {
            for (int i = 0; i < grd.RowCount; i++)
            {
                //print row index
                grd.Rows[i].Cells[0].Value = i;
            }
        }
    }

    public class TEditListFnLanguages : TEditListFn
    {
        public override object CreateNewItem(DataGridView grd)
        {
            // The dialog receives the languages already in the grid, taken from each row's Tag,
            // which must therefore hold a LanguageElement. The method returns a language only when
            // the dialog ends with OK and a selection was made.
            AddNewLanguage dlg = new AddNewLanguage();
            dlg.SelectedLanguages = new List<LanguageElement>();
            foreach (DataGridViewRow row in grd.Rows)
                dlg.SelectedLanguages.Add((LanguageElement)row.Tag);
            if (dlg.ShowDialog() != DialogResult.OK)
            {                
                return null;
            }
            else if(dlg.SelectedLanguage != null)
                return dlg.SelectedLanguage;
            return null;
        }

        public override object LoadDataFromRow(DataGridViewRow row, object o)
        {
            LanguageElement l = (LanguageElement)o;
            if (o == null) l = new LanguageElement();
            l.Code = ((string)row.Cells[0].Value);
            l.Name = ((string)row.Cells[1].Value);
            l.FontFileName = ((string)row.Cells[2].Value);
            l.DefFileName = ((string)row.Cells[3].Value);
            return l;
        }

        public override void LoadDataInRow(DataGridViewRow row, object o)
        {
            LanguageElement l = (LanguageElement)o;
            row.Cells[0].Value = l.Code;
            row.Cells[1].Value = l.Name;
            row.Cells[2].Value = l.FontFileName;
            row.Cells[3].Value = l.DefFileName;
        }
    }

    public class  TEditListFnEnum : TEditListFn
    {
        /// <summary>
        /// Index of the first per-language description column; language i is shown in column
        /// ml_col_id + i. The caller sets it.
        /// </summary>
        public int ml_col_id;

        public override object CreateNewItem(DataGridView grd)
        {
            TEnumItem m = new TEnumItem();
            m.Value = grd.RowCount;
            m.Description = "#" + m.Value;
            m.LanguageDescriptionList = new List<LanguageDescription>();
            // One description is created per language, in list order. Only the first language gets
            // the default text. With 2 rows and languages EN and DE, the result is Value 2,
            // Description "#2", EN "#2" and DE "".
            for (int i = 0; i < mcxData.LanguageList.Count; i++)
            {
                LanguageDescription ll = new LanguageDescription();
                ll.LanguageID = mcxData.LanguageList[i].Code;
                if (i == 0) ll.Description = m.Description;
                else ll.Description = "";
                m.LanguageDescriptionList.Add(ll);
            }
            return m;
        }

        public override object LoadDataFromRow(DataGridViewRow row, object o)      
        {
            TEnumItem m = (TEnumItem)o;
            // A row without an item gets an empty description for each current language, so the
            // loop below has one entry per language column.
            if (o == null)
            {
                m = new TEnumItem();
                m.LanguageDescriptionList = new List<LanguageDescription>();
                for (int i = 0; i < mcxData.LanguageList.Count; i++)
                {
                    LanguageDescription ll = new LanguageDescription();
                    ll.LanguageID = mcxData.LanguageList[i].Code;
                    ll.Description = "";
                    m.LanguageDescriptionList.Add(ll);
                }
            }
            m.Value = (int)row.Cells[0].Value;
            // Description is read from the first language column, the same text that CreateNewItem
            // puts into the first language entry.
            m.Description = ((string)row.Cells[ml_col_id].Value);
            m.Name = ((string)row.Cells[2].Value);
            for (int i = 0; i < m.LanguageDescriptionList.Count; i++)
                m.LanguageDescriptionList[i].Description = (string)row.Cells[i + ml_col_id].Value;
            return m;
        }

        public override void LoadDataInRow(DataGridViewRow row, object o)
        {
            TEnumItem m = (TEnumItem)o;
            row.Cells[0].Value = m.Value;
            row.Cells[1].Value = m.Description;
            row.Cells[2].Value = m.Name;
            for (int i = 0; i < m.LanguageDescriptionList.Count; i++)
                row.Cells[i + ml_col_id].Value = m.LanguageDescriptionList[i].Description;
        }

        public override void RemovedItem(DataGridView grd)
        {
            // Rows are renumbered only when ApplicationType's numeric value is below 3; otherwise
            // the values stay as entered.
            if ((int)mcxs.ApplicationType < 3)
            {
                for (int i = 0; i < grd.RowCount; i++)
                {
                    //print row index
                    grd.Rows[i].Cells[0].Value = i;
                }
            }
        }
    }
}
