/*
 * Checks the printable reports against one small project. MakeProject builds the project, saves
 * it, and loads it into a shown frmOne that every test shares. Each test then calls a print
 * handler through RunHandler and checks the returned lines by position: index 0 is the window, 1
 * the report definition, 2 the title, 3 the first parameter label, and rows start at 4. The timer
 * must start before the handler is called, because the handler blocks in its modal window until a
 * tick closes it. PrintVariableListWithATextDefault changes a shared parameter, so it restores the
 * value in finally before the next test reads the project.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using MCXShape;
using NUnit.Framework;

/// <summary>
/// File > Print and the toolbar Print button, through frmOne's handlers on a small project saved
/// and reopened by the program: each opens frmReport modally, and a timer reads the shown viewer
/// (title, definition name, grid rows as "cell|cell|...") and closes it.
/// </summary>
[TestFixture, Apartment(ApartmentState.STA)]
public class PrintTests
{
    /// <summary>
    /// Shown and loaded once in MakeProject, used by every test, and disposed in Close.
    /// </summary>
    frmOne m_Form;
    /// <summary>
    /// A fixed name in the temp folder, so each run overwrites the previous file; Close deletes it.
    /// </summary>
    string m_File;

    /// <summary>
    /// Reads an instance field by name, public or not; for a name that does not exist,
    /// Type.GetField returns null and the call throws.
    /// </summary>
    static object GetField(object o, string name)
    {
        return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
    }

    /// <summary>
    /// The args go straight to the method, so a handler receives them as (sender, e).
    /// </summary>
    static void Call(frmOne f, string name, params object[] args)
    {
        typeof(frmOne).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(f, args);
    }

    /// <summary>
    /// Depth-first search that returns the first visible T it meets; an invisible T is passed over,
    /// but its children are still searched, and null comes back when nothing matches.
    /// </summary>
    static T Find<T>(Control c) where T : Control
    {
        foreach (Control child in c.Controls)
        {
            if (child is T && child.Visible) return (T)child;
            T found = Find<T>(child);
            if (found != null) return found;
        }
        return null;
    }

    /// <summary>
    /// Runs a handler while a timer reads and closes the first other window it opens. The list
    /// starts with that window's type and text; for a report it goes on with the visible viewer's
    /// definition, its title and parameter labels, then one line per grid row.
    /// </summary>
    static List<string> RunHandler(frmOne f, string handler)
    {
        List<string> lines = new List<string>();
        // A Forms timer ticks on the UI thread, so it fires inside the nested message loop of the
        // handler's modal window while Call is still blocked.
        System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
        t.Interval = 200;
        t.Tick += delegate
        {
            foreach (Form open in Application.OpenForms)
            {
                // Any frmOne is skipped, so the unloaded form of PrintWithoutProjectIsRefused is
                // not mistaken for the dialog.
                if (open is frmOne) continue;
                // Stopped first, so a later tick cannot read the same window again while it is
                // closing.
                t.Stop();
                lines.Add(open.GetType().Name + " " + open.Text);
                ReportViewer viewer = Find<ReportViewer>(open);
                if (viewer != null)
                {
                    lines.Add(viewer.LocalReport.ReportEmbeddedResource);
                    // Docked last-added first, so the labels read top down in reverse order.
                    for (int i = viewer.Controls.Count - 1; i >= 0; i--)
                        if (viewer.Controls[i] is Label) lines.Add(viewer.Controls[i].Text);
                    // FormattedValue records each cell as shown, so a report column's formatting
                    // is part of what the tests compare.
                    foreach (DataGridViewRow row in Find<DataGridView>(viewer).Rows)
                    {
                        List<string> cells = new List<string>();
                        foreach (DataGridViewCell cell in row.Cells) cells.Add(cell.FormattedValue.ToString());
                        lines.Add(string.Join("|", cells));
                    }
                }
                // Closing ends the modal loop and lets the handler return; returning here means
                // only the first other window is read.
                open.Close();
                return;
            }
        };
        t.Start();
        // If the handler opens no window, the list stays empty and the timer is stopped right
        // after.
        Call(f, handler, null, EventArgs.Empty);
        t.Stop();
        return lines;
    }

    /// <summary>
    /// A project with one menu of three parameters (one with literal enum text, one with a named
    /// enum), one status variable, one alarm and one configured analog and digital input, saved
    /// and opened again as File > Open does.
    /// </summary>
    [OneTimeSetUp]
    public void MakeProject()
    {
        m_File = Path.Combine(Path.GetTempPath(), "PrintTests.mcxs");
        // Never shown; it only supplies an empty project to build and save.
        frmOne maker = new frmOne();
        ShapeInterface_v2 s = (ShapeInterface_v2)GetField(maker, "mcxs_v2");
        MCXShapeData d = maker.mcxData;
        // Starts with no enums, so the enum list report holds only what the text values and
        // ENUM_FAN give it.
        d.Enums = new List<TEnum>();
        // Items 0 and 2 are not contiguous; PrintEnumList expects exactly these two rows,
        // "|0|Stop" and "|2|Run".
        TUIMenuItemEnum fan = s.CreateNamedEnum("ENUM_FAN");
        ((TEnum)GetField(fan, "Enum")).EnumItems.Add(new TEnumItem() { Value = 0, Name = "Stop" });
        ((TEnum)GetField(fan, "Enum")).EnumItems.Add(new TEnumItem() { Value = 2, Name = "Run" });
        // Under the root menu, so the parameter list heads its rows "MAIN MENU > Setup".
        TUIMenuItem menu = s.CreateMenu(s.RootMenu, null);
        s.SetDescr(menu, "EN", "Setup");
        AddParam(s, menu, "P1", "Setpoint", "-5", "40", "4", null, 8193, false);
        // Literal text values; with default 1, the parameter list is expected to show "1 - On" and
        // "Enum 1".
        AddParam(s, menu, "P2", "Mode", "0", "1", "1", "0=Off;1=On", 8194, false);
        // Names the enum made above; default 2 is expected to print as "2 - Run".
        AddParam(s, menu, "P3", "Fan", "0", "2", "2", "ENUM_FAN", 8195, false);
        // Marked as a status variable, so S1 appears in the variable and status lists but not in
        // the parameter list rows.
        AddParam(s, menu, "S1", "Room temp", "-50", "150", "0", null, 301, true);
        // Relies on a new alarm already having one language description at index 0.
        TUIMenuItemAlarm a1 = s.CreateAlarm(null);
        a1.Alr.Label = "A1";
        a1.Alr.LanguageDescriptionList[0].Description = "High temperature";
        a1.Alr.ModbusIndex = 12289;

        // The input addresses the reports print, such as 9733 for the analog input, depend on
        // these bases together with input index 1.
        d.BaseAIIndex = 9732;
        d.BaseDIIndex = 777;
        d.AnalogInputInstance.AIFunctionList.Add(new IOFunction() { FunctionCode = "t1", FunctionDescription = "Room probe", FunctionDefine = "AI_ROOM" });
        // Relies on a new project already holding one analog input configuration at index 0.
        AnalogInputConfig ai = d.AnalogInputInstance.AIConfigList[0];
        ai.Index = 1; ai.VariableName = "AI_ROOM"; ai.TypeCode = "NTC10K"; ai.MinValue = "-50"; ai.MaxValue = "150";
        d.DigitalInputInstance.DIFunctionList.Add(new IOFunction() { FunctionCode = "d1", FunctionDescription = "Door switch", FunctionDefine = "DI_DOOR" });
        DigitalIOConfig di = d.DigitalInputInstance.DIConfigList[0];
        // With this polarity, the reports are expected to show the door input as "N.O.".
        di.Index = 1; di.VariableName = "DI_DOOR"; di.Polarity = 1;
        Call(maker, "SaveClassToXml", m_File);
        maker.Dispose();

        // A fresh form loads the file, so the tests see the project as File > Open reads it back
        // rather than the objects built here.
        m_Form = new frmOne();
        m_Form.Show();
        // 0 is what a successful load returns; anything else stops the fixture.
        Assert.AreEqual(0, m_Form.LoadProjectFile(m_File));
    }

    static void AddParam(ShapeInterface_v2 s, TUIMenuItem menu, string label, string desc, string min, string max, string def, string textValues, int address, bool status)
    {
        TUIMenuItem p = s.CreateParameter(menu, null);
        p.Param.Label = label;
        s.SetDescr(p, "EN", desc);
        p.Param.Min = min;
        p.Param.Max = max;
        p.Param.DefaultValue = def;
        p.Param.TextValues = textValues;
        p.Param.ModbusIndex = address;
        p.Param.StatusVarSelected = status;
    }

    [OneTimeTearDown]
    public void Close()
    {
        if (m_Form != null) m_Form.Dispose();
        // File.Delete does not throw when the file is already gone.
        File.Delete(m_File);
    }

    [Test, Timeout(60000)]
    public void PrintVariableList()
    {
        List<string> r = RunHandler(m_Form, "PrintV_toolStripMenu_Click");
        Assert.AreEqual("MCXShape.AllVarTableReport.rdlc", r[1]);
        Assert.AreEqual("VARIABLE LIST", r[2]);
        // IsSubsetOf ignores order; header rows such as "|PARAMETERS|||||" have an empty first
        // cell.
        CollectionAssert.IsSubsetOf(new[] { "|PARAMETERS|||||", "P1|Setpoint|-5|40|RW||8193", "S1|Room temp|-50|150|RW||301",
            "|ALARMS|||||", "A1|High temperature|0|3|Read|MANUAL R.|12289 .", "1|Room probe|-50|150|Read|NTC10K|9733", "1|Door switch|0|1|Read|N.O.|778.08" }, r);
    }

    [Test, Timeout(60000)]
    public void ToolbarPrintShowsVariableList()
    {
        // The toolbar button must give the same report and title as the menu item.
        List<string> r = RunHandler(m_Form, "toolStripButtonPrint_Click");
        Assert.AreEqual("MCXShape.AllVarTableReport.rdlc", r[1]);
        Assert.AreEqual("VARIABLE LIST", r[2]);
    }

    [Test, Timeout(60000)]
    public void PrintVariableListWithATextDefault()
    {
        // An enum parameter whose default was typed as text.
        Parameter p2 = m_Form.mcxData.ParamList.Find(x => x.Label == "P2");
        string def = p2.DefaultValue;
        // "Auto" matches none of "0=Off;1=On"; the test only checks that the report still builds
        // and lists P1.
        p2.DefaultValue = "Auto";
        try
        {
            List<string> r = RunHandler(m_Form, "PrintV_toolStripMenu_Click");
            Assert.AreEqual("VARIABLE LIST", r[2]);
            CollectionAssert.Contains(r, "P1|Setpoint|-5|40|RW||8193");
        }
        finally { p2.DefaultValue = def; }
    }

    [Test, Timeout(60000)]
    public void PrintParameterList()
    {
        List<string> r = RunHandler(m_Form, "PrintD_toolStripMenu_Click");
        Assert.AreEqual("MCXShape.ParameterTableReportModbus.rdlc", r[1]);
        Assert.AreEqual("PARAMETER LIST", r[2]);
        // The first parameter label carries the full path of the loaded file.
        Assert.AreEqual("McxsFileName: " + m_File, r[3]);
        // An exact, ordered comparison from index 4, so any extra row, such as S1, fails it.
        CollectionAssert.AreEqual(new[] { "|MAIN MENU > Setup|||||||", "P1|Setpoint|-5|40|4||RW|0-0|8193",
            "P2|Mode|0|1|1 - On|Enum 1|RW|0-0|8194", "P3|Fan|0|2|2 - Run|Enum 2|RW|0-0|8195" }, r.GetRange(4, r.Count - 4));
    }

    [Test, Timeout(60000)]
    public void PrintParameterListWithoutModbusAddress()
    {
        List<string> r = RunHandler(m_Form, "PrintC_toolStripMenu_Click");
        Assert.AreEqual("MCXShape.ParameterTableReport.rdlc", r[1]);
        // Same columns as the Modbus variant but with an empty last cell.
        CollectionAssert.Contains(r, "P1|Setpoint|-5|40|4||RW|0-0|");
        CollectionAssert.DoesNotContain(r, "S1|Room temp|-50|150|0||RW|0-0|");
    }

    [Test, Timeout(60000)]
    public void PrintStatusVariableList()
    {
        List<string> r = RunHandler(m_Form, "PrintG_toolStripMenu_Click");
        Assert.AreEqual("STATUS VARIABLES", r[2]);
        // Only S1 is a status variable, so it is the single row.
        CollectionAssert.AreEqual(new[] { "S1|Room temp|-50|150|0||RW|0-0|301" }, r.GetRange(4, r.Count - 4));
    }

    [Test, Timeout(60000)]
    public void PrintInputOutputConfiguration()
    {
        List<string> r = RunHandler(m_Form, "PrintE_toolStripMenu_Click");
        Assert.AreEqual("MCXShape.InputOutputCfgReport.rdlc", r[1]);
        // The output sections keep their headers even though the project configures no outputs.
        CollectionAssert.IsSubsetOf(new[] { "AI||ANALOG INPUTS|||||", "1|t1|Room probe|NTC10K||-50|150|9733",
            "DI||DIGITAL INPUTS|||||", "1|d1|Door switch||N.O.|||778.08", "AO||ANALOG OUTPUTS|||||", "DO||DIGITAL OUTPUTS|||||" }, r);
    }

    [Test, Timeout(60000)]
    public void PrintAlarmList()
    {
        List<string> r = RunHandler(m_Form, "PrintF_toolStripMenu_Click");
        Assert.AreEqual("MCXShape.AlarmListReport.rdlc", r[1]);
        // Exactly one alarm row, matched only by its ends because the middle cells are not checked
        // here.
        Assert.AreEqual(1, r.FindAll(x => x.StartsWith("A1|High temperature|") && x.EndsWith("|12289 .")).Count);
    }

    [Test, Timeout(60000)]
    public void PrintEnumList()
    {
        List<string> r = RunHandler(m_Form, "PrintEnum_MenuItem_Click");
        Assert.AreEqual("ENUM LIST", r[2]);
        // "Enum 2" shows its name in brackets, while the literal-text enum has none.
        CollectionAssert.AreEqual(new[] { "Enum 1||", "|0|Off", "|1|On", "Enum 2||(ENUM_FAN)", "|0|Stop", "|2|Run" }, r.GetRange(4, r.Count - 4));
    }

    [Test, Timeout(60000)]
    public void PrintWithoutProjectIsRefused()
    {
        // Never given a project; only shown, so the handler has a window to start from.
        frmOne empty = new frmOne();
        empty.Show();
        try
        {
            List<string> r = RunHandler(empty, "PrintV_toolStripMenu_Click");
            // Only the window line is present: the refusal is a message box with no report viewer.
            Assert.AreEqual(1, r.Count);
            // r[0] is the type name plus the window text, so this checks the box's title.
            StringAssert.EndsWith(" Attention", r[0]);
        }
        finally
        {
            empty.Dispose();
        }
    }
}
