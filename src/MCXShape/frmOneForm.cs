/*
 * Holds the editor's shared UI look and a grid for quick-settings assignments. TColorTheme bundles
 * colors, fonts and cell styles, with one static default instance in ColorTheme. The nested grid
 * in frmOne shows each variable named in a quick-settings definition once per row. Column 0
 * describes the variable, and each further column, keyed by its integer Tag, shows and edits the
 * assignment for that value. ExprMode switches cells between formatted values and rule expressions
 * translated by ConversionBasic.TranslateRule.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using LandeTec;
using Excel = Microsoft.Office.Interop.Excel;
namespace MCXShape
{
	public class TColorTheme
	{
		public Color HasAlarm;
		public Color InvalidValue;
		public Color InvalidExpValue;
		public Color IOInvalidType;
		public DataGridViewCellStyle NormalParamStyle;
		public DataGridViewCellStyle DisabledParamStyle;
		/// <summary>
		/// Disabled I/O function cells reuse the disabled parameter style.
		/// </summary>
		public DataGridViewCellStyle DisabledIOFnStyle { get { return DisabledParamStyle; } }
		public DataGridViewCellStyle ParamGridMenuRowStyle;
		public Color IOConfigRow, IOConfigRowExp;
		public Color SelectedParamRowColor;
		public Color SelectedParamGroupRowColor;
		public Font AssignedVIOFont;
		public Color GridBackColor;
		public Color ReadOnlyCellColor;
		public Color TreeMenuBackColor,TreeMenuActiveItemColor,TreeMenuDisabledItemColor;
		public Font TreeMenuFont, TreeParamFont;
		public TColorTheme()
		{
			this.IOInvalidType=Color.Red;
			this.HasAlarm=Color.Red;
			this.InvalidValue=Color.LightSalmon;
			this.InvalidExpValue=Color.LightCoral;
			this.NormalParamStyle=new DataGridViewCellStyle() ;
			this.NormalParamStyle.Font = System.Windows.Forms.Control.DefaultFont;
			this.NormalParamStyle.ForeColor = System.Drawing.SystemColors.ControlText;
			this.NormalParamStyle.BackColor=SystemColors.Window;

			// Copies the normal style so disabled cells differ only in their gray text.
			this.DisabledParamStyle = new DataGridViewCellStyle(NormalParamStyle);
			this.DisabledParamStyle.ForeColor = Color.Gray;

			this.ParamGridMenuRowStyle=new DataGridViewCellStyle() ;
			this.ParamGridMenuRowStyle.Font = new Font("Tahoma", 8.0f, FontStyle.Bold);
			this.ParamGridMenuRowStyle.BackColor = Color.Gainsboro;
			IOConfigRow=Color.LightCyan;
			IOConfigRowExp=Color.Khaki;
			SelectedParamRowColor = Color.Khaki;
			SelectedParamGroupRowColor = Color.LightCyan;
			// Strikeout variant of the normal parameter font.
			AssignedVIOFont=new Font(NormalParamStyle.Font,FontStyle.Strikeout);
			GridBackColor = Color.MintCream;
			TreeMenuBackColor = Color.Ivory;
			TreeMenuActiveItemColor = Color.Black;
			TreeMenuDisabledItemColor = Color.Silver;
			TreeMenuFont = new Font("Tahoma", 9.75f,FontStyle.Bold);
			TreeParamFont= new Font("Tahoma", 9.75f, FontStyle.Regular);
		}
		/// <summary>
		/// Shared default theme, created once when the type is first used.
		/// </summary>
		public static TColorTheme ColorTheme=new TColorTheme();
	}

	public partial class frmOne : Form
	{
		public static TNewWebVersionHelper NewVersionHelper = new TNewWebVersionHelper() { };
		private class TQuickSettingsSupportGrid: Views.TUIMenuItemDataGrid.GridForT<string>
		{
			public ShapeInterface_v2 mcxs;
			TQuickSettingsDef qs;
			public bool ExprMode = false;
			/// <summary>
			/// Rows are the distinct variable names in first-seen order; several assignments to one
			/// variable share a row.
			/// </summary>
			public void SetQS(TQuickSettingsDef q)
			{
				qs = q;
				List<string> V = new List<string>();
				foreach (TQuickSettingsDef.TQSAssignment A in qs.Assignments)
				{
					if (!V.Contains(A.VarName))
						V.Add(A.VarName);
				}
				Data = V;
			}
			/// <summary>
			/// Unknown names use a custom editor, and non-enum items or expression mode use plain
			/// text. Enum items use a list box whose values are the enum items' defaults and whose
			/// texts are their descriptions.
			/// </summary>
			protected override TEditMode EditValue(string Steps, DataGridViewRow row, DataGridViewColumn col, ref List<string> Values, ref List<string> Texts)
			{
				TUIMenuItem item = mcxs.GetItemByName(Steps);
				if (item == null)
					return TEditMode.Custom;
				else
				if (!item.HasEnum||ExprMode)
					return TEditMode.Normal;
				else
				{
					TUIMenuItemEnum m = new TUIMenuItemEnum(mcxs.GetEnumDescr(item, null, true));
					Values = new List<string>();
					Texts = new List<string>();
					foreach (TUIMenuItem I in m.SubItems)
					{
						Values.Add(I.Default.ToString());
						Texts.Add(I.Description);
					}
					return TEditMode.ListBox;
				}
			}
			protected override string GetPropertyValue(string Steps, DataGridViewRow row, DataGridViewColumn col, ref string cError)
			{
				TUIMenuItem item = mcxs.GetItemByName(Steps);
				if (col.Index == 0)
				{
					if (item != null)
						return item.Label + " - " + item.Description + (string.IsNullOrEmpty(item.EngUnit)? "" : " ("+item.EngUnit+")");
					else
						return Steps;
				}
				else
				if (item!=null&&col.Index<grd.ColumnCount)
				{
					// The cell shows the assignment whose variable matches the row's entry in lst
					// and whose value equals the column's Tag. If there is none, the cell is
					// empty.
					TQuickSettingsDef.TQSAssignment A = qs.Assignments.Find(a => a.VarName == lst[row.Index] && a.Value == (int)col.Tag);
					if (!ExprMode)
					{ 
						// Strings and enums align left, numbers align right.
						if ((item.VarType == "STR" || item.HasEnum)&&!ExprMode)
							row.Cells[col.Index].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
						else
							row.Cells[col.Index].Style.Alignment = DataGridViewContentAlignment.MiddleRight;
						if (A == null || A.Expr == null)
							return "";
						else
							return MCXShape.Views.TUIMenuItemDataGrid.TUIMenuItemGenericGrid.FormatParamValueForUI(mcxs, A.Expr, item);
					}
					else
					{
						if (A == null)
							return "";
						// Expression mode shows the stored expression translated with argument 1.
						return ConversionBasic.TranslateRule(mcxs, A.Expr, 1);
					}
				}
				else
					return null;
			}
			protected override void SetPropertyValue(string Steps, DataGridViewRow row, DataGridViewColumn col, string cValue)
			{
				TUIMenuItem item = mcxs.GetItemByName(Steps);
				if (item ==null)
					return ;
				if (col.Index>0&&col.Index < grd.ColumnCount)
				{
					// A missing assignment is created on first edit, so even an edit that stores
					// nothing leaves an entry in the definition.
					TQuickSettingsDef.TQSAssignment A = qs.Assignments.Find(a => a.VarName == lst[row.Index] && a.Value== (int)col.Tag);
					if (A == null)
					{
						A = new TQuickSettingsDef.TQSAssignment();
						A.VarName = lst[row.Index];
						A.Value = (int)col.Tag;
						qs.Assignments.Add(A);
					}
					if (!ExprMode)
					{ 
						if (item.VarType == "STR")
						{
							A.Expr = cValue;
						}
						else
						if (item.HasEnum)
						{
							A.Expr = cValue;
						}
						else
						{
							// Numbers are parsed in the current culture and stored in invariant
							// form. Unparsable input leaves Expr unchanged.
							double v;
							if (double.TryParse(cValue, out v))
								A.Expr = v.ToString(System.Globalization.CultureInfo.InvariantCulture);
						}
					}
					else
					{
						// Expression mode stores the input translated with argument 0.
						A.Expr = ConversionBasic.TranslateRule(mcxs, cValue, 0);
					}
				}
			}
		}
	}
}
