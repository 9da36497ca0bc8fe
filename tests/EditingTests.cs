using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using MCXShape;
using NUnit.Framework;

/// <summary>
/// Editing in the main window: each test drives frmOne's handlers or cell edits on a small
/// project made in code, then checks the window and the saved .mcxs.
/// </summary>
[TestFixture, Apartment(System.Threading.ApartmentState.STA)]
public class EditingTests
{
    frmOne f;

    [SetUp]
    public void Open()
    {
        Program.RunningAsDeveloper = true;
        f = new frmOne();
        f.Show();
        Application.DoEvents();
    }

    [TearDown]
    public void Close()
    {
        f.Dispose();
        Program.RunningAsDeveloper = false;
    }

    static object Get(object o, string name)
    {
        Type t = o.GetType();
        FieldInfo fi = null;
        while (t != null && (fi = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)) == null) t = t.BaseType;
        return fi.GetValue(o);
    }

    static object Call(object o, string name, params object[] args)
    {
        Type t = o.GetType();
        MethodInfo mi = null;
        while (t != null && (mi = t.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)) == null) t = t.BaseType;
        return mi.Invoke(o, args);
    }

    /// <summary>
    /// Runs a handler; every modal dialog it opens is handed to answer (which closes it) from a
    /// timer, the topmost first.
    /// </summary>
    void Click(string handler, Action<Form> answer = null)
    {
        Timer t = new Timer() { Interval = 200 };
        t.Tick += delegate
        {
            Form top = null;
            foreach (Form d in Application.OpenForms)
                if (d != f && d.Visible && d.Modal) top = d;
            if (top != null)
            {
                if (answer != null) answer(top); else top.DialogResult = DialogResult.Cancel;
            }
        };
        t.Start();
        try { Call(f, handler, null, EventArgs.Empty); }
        finally { t.Stop(); t.Dispose(); }
        Application.DoEvents();
    }

    TreeView Tree { get { return (TreeView)Get(Get(f, "tvMenuTree"), "lstMenuTree"); } }

    static void SetText(Form d, string field, string text)
    {
        ((Control)Get(d, field)).Text = text;
    }

    static void Press(Form d, string button)
    {
        ((Button)Get(d, button)).PerformClick();
    }

    string Save()
    {
        string file = Path.Combine(Path.GetTempPath(), "editing_" + TestContext.CurrentContext.Test.Name + ".mcxs");
        f.SaveProjectFile(file);
        return File.ReadAllText(file);
    }

    /// <summary>
    /// Answers a message box (or any dialog) with its Yes or OK button.
    /// </summary>
    static void Yes(Form d)
    {
        if (!Answer(d, "Yes") && !Answer(d, "OK")) d.DialogResult = DialogResult.Yes;
    }

    static bool Answer(Form d, string button)
    {
        foreach (Control c in d.Controls)
            if (c is Button && c.Text.Replace("&", "") == button) { ((Button)c).PerformClick(); return true; }
        return false;
    }

    /// <summary>
    /// Answers the find box with a text.
    /// </summary>
    static Action<Form> Find(string text)
    {
        return d => { SetText(d, "m_txtText", text); d.DialogResult = DialogResult.OK; };
    }

    /// <summary>
    /// Clicks a context-menu item with its menu opened on target; opened runs once the menu is open.
    /// </summary>
    void ClickOn(Control target, ToolStripItem item, Action<Form> answer = null, Action opened = null)
    {
        ContextMenuStrip menu = (ContextMenuStrip)item.Owner;
        // Under Mono only a right click sets SourceControl; Show does not.
        MethodInfo source = typeof(ContextMenuStrip).GetMethod("SetSourceControl", BindingFlags.NonPublic | BindingFlags.Instance);
        if (source != null) source.Invoke(menu, new object[] { target });
        menu.Show(target, new System.Drawing.Point(5, 5));
        if (opened != null) opened();
        Timer t = new Timer() { Interval = 200 };
        t.Tick += delegate
        {
            foreach (Form d in Application.OpenForms)
                if (d != f && d.Visible && d.Modal) { if (answer != null) answer(d); else d.DialogResult = DialogResult.Cancel; break; }
        };
        t.Start();
        try { item.PerformClick(); menu.Close(); }
        finally { t.Stop(); t.Dispose(); }
        Application.DoEvents();
    }

    void ShowTab(string page)
    {
        ((TabControl)Get(f, "tabControlMcx")).SelectedTab = (TabPage)Get(f, page);
        Application.DoEvents();
    }

    IOFunction AILast { get { return Data.AnalogInputInstance.AIFunctionList[Data.AnalogInputInstance.AIFunctionList.Count - 1]; } }

    MCXShapeData Data { get { return (MCXShapeData)Get(f, "mcxData"); } }
    ShapeInterface_v2 Mcxs { get { return (ShapeInterface_v2)Get(f, "mcxs_v2"); } }
    DataGridView Grid(string name) { return (DataGridView)Get(f, name); }

    /// <summary>
    /// Menu tree: add a menu and a parameter through their dialogs, edit both, refuse a minimum
    /// above the maximum, copy and paste, move, expand/collapse, remove, find; all in the file.
    /// </summary>
    [Test, Timeout(120000)]
    public void MenuTree()
    {
        TreeView tv = Tree;
        tv.SelectedNode = tv.Nodes[0];
        Click("mnuCreateNewMenu_Click");
        Click("mnuCreateNewMenu_Click");
        Assert.AreEqual(2, tv.Nodes[0].Nodes.Count);
        Assert.AreEqual("New menu #2", tv.Nodes[0].Nodes[0].Text);

        tv.SelectedNode = tv.Nodes[0].Nodes[0];
        Click("mnuEdit_Click", d => { SetText(d, "txtLabel", "M1"); ((DataGridView)Get(d, "grdLanguages"))[1, 0].Value = "Setup"; Press(d, "btnOk"); });
        Assert.AreEqual("M1 - Setup", tv.Nodes[0].Nodes[0].Text);

        tv.SelectedNode = tv.Nodes[0].Nodes[0];
        Click("mnuCreateNewParameter_Click", d => { SetText(d, "txtVariableName", "pSet"); SetText(d, "txtDescrEN", "Setpoint"); SetText(d, "txtMax", "10"); SetText(d, "txtDefault", "5"); Press(d, "bntOk"); });
        TUIMenuItem p = Mcxs.GetItemByName("pSet");
        Assert.IsNotNull(p);
        Assert.AreEqual(10, p.Max);
        DataGridView g = Grid("dataGridViewParam");
        bool shown = false;
        foreach (DataGridViewRow r in g.Rows) if ("Setpoint".Equals(r.Cells[1].Value)) shown = true;
        Assert.IsTrue(shown, "parameter in the grid");

        // Minimum above maximum: the editor comes back with the fields marked; cancel keeps the old limits.
        tv.SelectedNode = tv.Nodes[0].Nodes[0].Nodes[0];
        int opened = 0;
        Click("mnuEdit_Click", d => { if (opened++ == 0) { SetText(d, "txtMin", "20"); Press(d, "bntOk"); } else { Assert.AreEqual(TColorTheme.ColorTheme.InvalidValue, ((Control)Get(d, "txtMin")).BackColor); Press(d, "btnCancel"); } });
        Assert.AreEqual(2, opened);
        Assert.AreEqual(0, p.Min);

        // Copy the menu and paste it into the second one.
        tv.SelectedNode = tv.Nodes[0].Nodes[0];
        Click("mnuTreeCopy_Click");
        tv.SelectedNode = tv.Nodes[0].Nodes[1];
        Click("mnuTreePaste_Click");
        Assert.AreEqual(1, tv.Nodes[0].Nodes[1].Nodes.Count);

        tv.SelectedNode = tv.Nodes[0].Nodes[1];
        Click("mnuMoveUp_Click");
        Assert.AreEqual("New menu #3", tv.Nodes[0].Nodes[0].Text);
        Click("mnuMoveDown_Click");
        Assert.AreEqual("New menu #3", tv.Nodes[0].Nodes[1].Text);

        tv.SelectedNode = tv.Nodes[0];
        Click("mnuCollapseNode_Click");
        Assert.IsFalse(tv.Nodes[0].IsExpanded);
        Click("mnuExpandNode_Click");
        Assert.IsTrue(tv.Nodes[0].Nodes[0].IsExpanded);

        tv.SelectedNode = tv.Nodes[0];
        Click("mnuFindInTree_Click", Find("Setpoint"));
        Assert.AreEqual("pSet", tv.SelectedNode.Name);

        tv.SelectedNode = tv.Nodes[0].Nodes[1];
        Click("mnuRemove_Click", Yes);
        Assert.AreEqual(1, tv.Nodes[0].Nodes.Count);

        string xml = Save();
        StringAssert.Contains("<Label>M1</Label>", xml);
        StringAssert.Contains("pSet", xml);
        StringAssert.DoesNotContain("MNU_3", xml);
    }

    /// <summary>
    /// A project in English and Italian with menu "Setup" holding parameters pA (0..10) and pB.
    /// </summary>
    void MakeProject()
    {
        Data.LanguageList.Add(new LanguageElement() { Code = "IT", Name = "Italiano" });
        ConvertFromOlderFormat.FixMissingDescriptions(Data);
        Call(f, "DrawMcxData");
        TUIMenuItem menu = Mcxs.CreateMenu(Mcxs.RootMenu, "MNU_SETUP");
        Mcxs.SetDescr(menu, "EN", "Setup");
        Mcxs.SetDescr(menu, "IT", "Impostazioni");
        TUIMenuItem a = Mcxs.CreateParameter(menu, "pA");
        Mcxs.SetDescr(a, "EN", "Alpha");
        a.Max = 10;
        TUIMenuItem b = Mcxs.CreateParameter(menu, "pB");
        Mcxs.SetDescr(b, "EN", "Beta");
        b.Max = 100;
        a.Param.StatusVarSelected = b.Param.StatusVarSelected = false;
        Call(f, "DrawMcxData");
    }

    int ParamRow(string label)
    {
        DataGridView g = Grid("dataGridViewParam");
        foreach (DataGridViewRow r in g.Rows) if (label.Equals(r.Cells[1].Value)) return r.Index;
        return -1;
    }

    /// <summary>
    /// Parameter grid: a default above the maximum is clamped to it; gateway select/unselect,
    /// Modbus reset, find, copy to clipboard, Select var... and the language combo.
    /// </summary>
    [Test, Timeout(60000)]
    public void ParameterGrid()
    {
        MakeProject();
        DataGridView g = Grid("dataGridViewParam");
        int r = ParamRow("Alpha");
        Assert.GreaterOrEqual(r, 0);
        int colValue = ((DataGridViewColumn)Get(f, "ColumnValue")).Index;
        g[colValue, r].Value = "50";
        Parameter pA = Data.ParamList.Find(x => x.VariableName == "pA");
        Assert.AreEqual("10", pA.DefaultValue);
        Assert.AreEqual("10", g[colValue, ParamRow("Alpha")].Value);
        // A value typed as "value=text" keeps the whole value.
        g[colValue, ParamRow("Beta")].Value = "12=Auto";
        Assert.AreEqual("12", Data.ParamList.Find(x => x.VariableName == "pB").DefaultValue);
        // Under a culture with a decimal comma the default is still stored with a point.
        System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try { g[colValue, ParamRow("Alpha")].Value = "2,5"; }
        finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
        Assert.AreEqual("2.5", pA.DefaultValue);
        // A double click on a column header selects nothing.
        Call(f, "dataGridViewParam_CellMouseDoubleClick", g, new DataGridViewCellMouseEventArgs(0, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0)));

        Click("toolStripMenuItemSelectAllParam_Click");
        Assert.IsTrue(Data.ParamList.TrueForAll(x => x.GatewaySelected));
        Click("toolStripMenuItemUnselectAllParam_Click");
        Assert.IsTrue(Data.ParamList.TrueForAll(x => !x.GatewaySelected));

        Data.ParamList.ForEach(x => x.ModbusIndex = 0);
        Click("toolStripMenuItemResetModbusAddressForParameters_Click", Yes);
        Assert.AreEqual(Data.BaseParamIndex + 1, Data.ParamList[0].ModbusIndex);
        Assert.AreEqual(Data.BaseParamIndex + 2, Data.ParamList[1].ModbusIndex);

        g.CurrentCell = g[1, 0];
        Click("toolStripMenuItemSearchParam_Click", Find("Beta"));
        Assert.AreEqual(ParamRow("Beta"), g.CurrentCell.RowIndex);

        ToolStripItem copy = (ToolStripItem)Get(f, "mnuCopyAllToClipboard");
        ClickOn(g, copy);
        StringAssert.Contains("Beta", Clipboard.GetText());

        int colMin = ((DataGridViewColumn)Get(f, "ColumnParMin")).Index;
        g.CurrentCell = g[colMin, ParamRow("Alpha")];
        ClickOn(g, (ToolStripItem)Get(f, "mnuSelectVar"), Pick("pB"));
        Assert.AreEqual("pB", pA.Min);

        ComboBox lang = (ComboBox)Get(f, "comboBoxLanguages");
        lang.SelectedIndex = 1;
        Application.DoEvents();
        Assert.AreEqual("Impostazioni", Tree.Nodes[0].Nodes[0].Text);

        string xml = Save();
        StringAssert.Contains("<SelectedLanguage>1</SelectedLanguage>", xml);
        StringAssert.Contains("<ModbusIndex>" + (Data.BaseParamIndex + 2) + "</ModbusIndex>", xml);
    }

    /// <summary>
    /// Alarm grid: add, insert a copy, copy/paste a row, copy the description to the languages,
    /// Modbus reset, remove; the notes keep their own column.
    /// </summary>
    [Test, Timeout(60000)]
    public void AlarmGrid()
    {
        MakeProject();
        DataGridView g = Grid("dataGridViewAlarms");
        Click("toolStripMenuAlarmsAdd_Click");
        Click("toolStripMenuAlarmsAdd_Click");
        Assert.AreEqual(2, Data.AlarmList.Count);
        Assert.AreEqual(2, g.Rows.Count);

        int notes = ((DataGridViewColumn)Get(f, "AlarmGridColumnNotes")).Index;
        g[1, 0].Value = "High pressure";
        g[notes, 0].Value = "check the valve";
        g.CurrentCell = g[1, 0];
        Click("toolStripMenuAlarmsCopyDesc_Click");
        Alarm a0 = Data.AlarmList[0];
        Assert.AreEqual("check the valve", a0.Notes);
        Assert.AreEqual("High pressure", a0.LanguageDescriptionList[1].Description);
        Assert.AreEqual("check the valve", g[notes, 0].Value);

        g.CurrentCell = g[1, 0];
        Click("toolStripMenuAlarmsCopy_Click");
        g.CurrentCell = g[1, 1];
        Click("toolStripMenuAlarmsPaste_Click");
        Assert.AreEqual("High pressure", Data.AlarmList[1].Description);

        g.CurrentCell = g[1, 1];
        Click("toolStripMenuAlarmsInsert_Click");
        Assert.AreEqual(3, Data.AlarmList.Count);

        g.CurrentCell = g[1, 2];
        Click("toolStripMenuAlarmsRemove_Click", d => Answer(d, "No"));
        Assert.AreEqual(3, Data.AlarmList.Count, "remove not confirmed");
        Click("toolStripMenuAlarmsRemove_Click", Yes);
        Assert.AreEqual(2, Data.AlarmList.Count);

        Data.AlarmList.ForEach(x => x.ModbusIndex = 0);
        Click("toolStripMenuItemResetModbusAddressForAlarms_Click", Yes);
        Assert.AreNotEqual(Data.AlarmList[0].ModbusIndex, Data.AlarmList[1].ModbusIndex);

        g.CurrentCell = g[1, 0];
        Click("toolStripMenuFindAlarm_Click", Find(Data.AlarmList[1].VariableName));
        Assert.AreEqual(1, g.CurrentCell.RowIndex);

        Click("mnuShow32BitModbusAddress_Click");
        Assert.IsTrue(((ToolStripMenuItem)Get(f, "mnuShow32BitModbusAddress")).Checked);

        ClickOn(g, (ToolStripItem)Get(f, "toolStripMenuItem2"));
        StringAssert.Contains("High pressure", Clipboard.GetText());

        string xml = Save();
        StringAssert.Contains("<Notes>check the valve</Notes>", xml);
    }

    /// <summary>
    /// Functionalities: switching one on is stored; a locked one stays read-only; find.
    /// </summary>
    [Test, Timeout(60000)]
    public void Functionalities()
    {
        Data.DefineList.Add(new DefineElement() { Name = "F_FAN", Description = "Fan", Available = true, Value = "" });
        Data.DefineList.Add(new DefineElement() { Name = "F_PUMP", Description = "Pump", Available = true, Value = "", Dependence = "F_FAN", LockedFromDependence = true });
        Call(f, "DrawMcxData");
        DataGridView g = Grid("dataGridViewFunctionalities");
        Assert.IsTrue(g.Rows[1].ReadOnly);
        g.CurrentCell = g[1, 0];
        g[1, 0].Value = true;
        Call(f, "dataGridViewFunctionalities_CellContentClick", g, new DataGridViewCellEventArgs(1, 0));
        Assert.IsTrue(Data.DefineList[0].Enabled);
        g[1, 1].Value = true;
        Call(f, "dataGridViewFunctionalities_CellContentClick", g, new DataGridViewCellEventArgs(1, 1));
        Assert.IsFalse(Data.DefineList[1].Enabled, "locked one ignores the click");

        g.CurrentCell = g[0, 0];
        Click("toolStripMenuFindFunct_Click", Find("Pump"));
        Assert.AreEqual(1, g.CurrentCell.RowIndex);

        StringAssert.IsMatch("<Name>F_FAN</Name>\\s*<Value />\\s*<Description>Fan</Description>\\s*<Enabled>true</Enabled>", Save());
    }

    /// <summary>
    /// Answers the variable or menu picker by selecting the item named name.
    /// </summary>
    static Action<Form> Pick(string name)
    {
        return d =>
        {
            if (!(d is TSelectVariableForm)) { Yes(d); return; }
            TreeView tv = (TreeView)Get(d, "lstSelectVar");
            TreeNode n = FindNode(tv.Nodes, name);
            Assert.IsNotNull(n, name + " in the picker");
            n.Checked = true;
            tv.SelectedNode = n;
            Press(d, "btnOk");
        };
    }

    static TreeNode FindNode(TreeNodeCollection nodes, string name)
    {
        foreach (TreeNode n in nodes)
        {
            TUIMenuItem item = n.Tag as TUIMenuItem;
            if (item != null && item.VariableName == name) return n;
            TreeNode found = FindNode(n.Nodes, name);
            if (found != null) return found;
        }
        return null;
    }

    /// <summary>
    /// Drops node on target as a mouse drag would; keys are the drag's key state bits.
    /// </summary>
    void Drop(TreeNode node, TreeNode target, int keys = 0)
    {
        TreeView tv = Tree;
        System.Drawing.Point pt = tv.PointToScreen(new System.Drawing.Point(target.Bounds.X + 5, target.Bounds.Y + target.Bounds.Height / 2));
        DataObject data = new DataObject(node);
        Timer t = new Timer() { Interval = 200 };
        t.Tick += delegate { foreach (Form d in Application.OpenForms) if (d != f && d.Visible && d.Modal) { Yes(d); break; } };
        t.Start();
        try { Call(Get(f, "tvMenuTree"), "lstMenuTree_DragDrop", tv, new DragEventArgs(data, keys, pt.X, pt.Y, DragDropEffects.All, DragDropEffects.Move)); }
        finally { t.Stop(); t.Dispose(); }
        Application.DoEvents();
    }

    /// <summary>
    /// Menu tree: add an existing parameter and menu through the picker, drag a parameter to
    /// another menu (a menu dropped on a parameter is refused), cut, Show EDF menu.
    /// </summary>
    [Test, Timeout(60000)]
    public void MenuTreePickDragCut()
    {
        MakeProject();
        TreeView tv = Tree;
        tv.SelectedNode = tv.Nodes[0];
        Click("mnuCreateNewMenu_Click");
        TUIMenuItem setup = Mcxs.GetItemByName("MNU_SETUP");
        TUIMenuItem empty = Mcxs.RootMenu.SubItems.Find(x => x != setup);

        tv.SelectedNode = FindNode(tv.Nodes, empty.VariableName);
        Click("mnuAddParam_Click", Pick("pA"));
        Assert.IsNotNull(empty.GetSubItem("pA"), "pA referenced in the new menu");
        Assert.IsNotNull(setup.GetSubItem("pA"), "pA still in Setup");

        Drop(FindNode(tv.Nodes, "pB"), FindNode(tv.Nodes, empty.VariableName));
        Assert.IsNotNull(empty.GetSubItem("pB"));
        Assert.IsNull(setup.GetSubItem("pB"));

        tv.SelectedNode = FindNode(tv.Nodes, empty.VariableName);
        Click("mnuAddMenu_Click", Pick("MNU_SETUP"));
        Assert.IsTrue(empty.SubItems.Exists(x => x.IsMenu), "copy of Setup added");

        // A menu dropped on its own parent moves to the end.
        Drop(FindNode(tv.Nodes, "MNU_SETUP"), tv.Nodes[0]);
        Assert.AreEqual(new[] { empty, setup }, Mcxs.RootMenu.SubItems.ToArray());

        tv.ExpandAll();
        int before = setup.SubItems.Count;
        Drop(FindNode(tv.Nodes, empty.VariableName), FindNode(FindNode(tv.Nodes, "MNU_SETUP").Nodes, "pA"));
        Assert.AreEqual(before, setup.SubItems.Count, "menu onto a parameter refused");

        tv.SelectedNode = FindNode(FindNode(tv.Nodes, empty.VariableName).Nodes, "pA");
        Click("mnuTreeCut_Click", Yes);
        Assert.IsNull(empty.GetSubItem("pA"));
        Assert.IsTrue(Clipboard.ContainsData("MCXShapeData"));

        // Cut of a parameter's last reference, pasted into another menu: it is in the file again.
        tv.SelectedNode = FindNode(FindNode(tv.Nodes, empty.VariableName).Nodes, "pB");
        Click("mnuTreeCut_Click", Yes);
        tv.SelectedNode = FindNode(tv.Nodes, "MNU_SETUP");
        Click("mnuTreePaste_Click");

        Click("mnuShowEDF_Click");
        Assert.IsTrue(((ToolStripMenuItem)Get(f, "mnuShowEDF")).Checked);

        Save();
        f.LoadProjectFile(Path.Combine(Path.GetTempPath(), "editing_MenuTreePickDragCut.mcxs"));
        Parameter pB = Data.ParamList.Find(x => x.VariableName == "pB");
        Assert.IsNotNull(pB, "pasted parameter saved");
        Assert.AreEqual("100", pB.Max);
        Assert.IsNotNull(Mcxs.GetItemByName("MNU_SETUP").GetSubItem("pB"));

        // With nothing selected, Add Menu puts the copy at the top level.
        int tops = tv.Nodes.Count;
        tv.SelectedNode = null;
        Click("mnuAddMenu_Click", Pick("MNU_SETUP"));
        Assert.AreEqual(tops + 1, tv.Nodes.Count);
        Assert.AreSame(Mcxs.RootMenu.Parent, ((TUIMenuItem)tv.Nodes[tops].Tag).Parent);
    }

    /// <summary>
    /// The Edit parameter dialog stays open while "..." edits its list of texts, and takes the list.
    /// </summary>
    [Test, Timeout(60000)]
    public void ParameterDialogEditsItsEnumList()
    {
        TreeView tv = Tree;
        tv.SelectedNode = tv.Nodes[0];
        Click("mnuCreateNewMenu_Click");
        tv.SelectedNode = tv.Nodes[0].Nodes[0];
        bool edited = false;
        string list = null;
        Click("mnuCreateNewParameter_Click", d =>
        {
            if (d is frmEditList) { Press(d, "btnAdd"); Press(d, "btnAdd"); Press(d, "btnOk"); edited = true; return; }
            if (!edited)
            {
                // Out of the timer's tick, so that the tick answers the list editor.
                if (list == null) { list = ""; SetText(d, "txtVariableName", "pMode"); d.BeginInvoke(new Action(() => Press(d, "btnEditEnum"))); }
                return;
            }
            list = ((Control)Get(d, "txtEnum")).Text;
            Press(d, "bntOk");
        });
        Assert.AreEqual("0=#0;1=#1", list, "dialog open after the list editor, with its list");
        Assert.AreEqual("0=#0;1=#1", Mcxs.GetEnumDescr(Mcxs.GetItemByName("pMode"), "EN"));
    }

    DataGridView Inner(string name) { return (DataGridView)Get(Get(f, name), "grd"); }

    int Col(string name, string col) { return ((DataGridViewColumn)Get(Get(f, name), col)).Index; }

    /// <summary>
    /// Types text into a cell the way a user does: begin the edit, type, end it.
    /// </summary>
    static void Edit(DataGridView g, int col, int row, string text)
    {
        g.CurrentCell = g[col, row];
        Application.DoEvents();
        Assert.IsTrue(g.BeginEdit(true), "cell editable");
        // Mono at times starts no editor for a second edit in a virtual grid; the typed value
        // then goes in the way the editor would push it.
        if (g.EditingControl == null)
            g[col, row].Value = text;
        else
        {
            g.EditingControl.Text = text;
            g.EndEdit();
        }
        Application.DoEvents();
    }

    static TEnumItem Item(int value, string text)
    {
        return new TEnumItem() { Value = value, Description = text };
    }

    /// <summary>
    /// Enums: find, select (its values show), value edits (a duplicate value is marked),
    /// auto-assign, move, edit the texts (frmEditList), remove.
    /// </summary>
    [Test, Timeout(60000)]
    public void Enums()
    {
        MakeProject();
        Data.Enums = new System.Collections.Generic.List<TEnum>();
        Data.Enums.Add(new TEnum() { Name = "ENUM_MODE", EnumItems = new System.Collections.Generic.List<TEnumItem>() { Item(0, "Off"), Item(1, "On"), Item(2, "Auto") } });
        Data.Enums.Add(new TEnum() { Name = "ENUM_FAN", EnumItems = new System.Collections.Generic.List<TEnumItem>() { Item(0, "Low"), Item(5, "High") } });
        ConvertFromOlderFormat.FixMissingDescriptions(Data);
        Call(f, "DrawMcxData");
        ShowTab("tabPageEnums");
        TreeView tv = (TreeView)Get(Get(f, "tvEnums"), "lstMenuTree");

        tv.SelectedNode = tv.Nodes[0];
        Click("mnuFindEnum_Click", Find("ENUM_FAN"));
        Assert.AreEqual("ENUM_FAN", tv.SelectedNode.Name);
        Click("mnuFindEnumNext_Click", Yes);
        Assert.AreEqual("ENUM_FAN", tv.SelectedNode.Name);

        tv.SelectedNode = FindNode(tv.Nodes, "ENUM_MODE");
        DataGridView g = Inner("grdEnumItems");
        Assert.AreEqual(3, g.RowCount);
        int colValue = Col("grdEnumItems", "colValue");
        Edit(g, colValue, 2, "7");
        Assert.AreEqual(7, Data.Enums[0].EnumItems[2].Value);
        Edit(g, colValue, 1, "0");
        Assert.AreEqual(TColorTheme.ColorTheme.InvalidValue, g[colValue, 1].Style.BackColor, "duplicate value marked");

        Click("mnuAutoAssignValue_Click", Yes);
        Assert.AreEqual(new[] { 0, 1, 2 }, Data.Enums[0].EnumItems.ConvertAll(x => x.Value).ToArray());

        tv.SelectedNode = FindNode(FindNode(tv.Nodes, "ENUM_MODE").Nodes, Data.Enums[0].EnumItems[0].Name ?? "");
        Click("mnuEnumsMoveDown_Click");
        Assert.AreEqual("On", Data.Enums[0].EnumItems[0].Description);

        tv.SelectedNode = FindNode(tv.Nodes, "ENUM_MODE");
        Click("mnuEditEnum_Click", d =>
        {
            DataGridView e = (DataGridView)Get(d, "grd1");
            e[e.Columns.Count - 1, 0].Value = "Acceso";
            Press(d, "btnOk");
        });
        TUIMenuItem mode = Mcxs.GetItemByName("ENUM_MODE");
        StringAssert.Contains("Acceso", Mcxs.GetEnumDescr(mode, "IT", false));
        // Only Italian changed: the English texts (the grid's English column) and the values stay.
        Assert.AreEqual(new[] { "On", "Off", "Auto" }, mode.SubItems.ConvertAll(x => Mcxs.GetDescr(x, "EN", false)).ToArray());
        Assert.AreEqual(new[] { 1, 0, 2 }, Data.Enums[0].EnumItems.ConvertAll(x => x.Value).ToArray());

        // A command from the context menu opened on a list, in the order of a right click under Mono:
        // nothing selected while the menu opens, the clicked list selected after. No rename follows.
        MenuHierarchyTreeView tve = (MenuHierarchyTreeView)Get(f, "tvEnums");
        System.Collections.Generic.List<string> boxes = new System.Collections.Generic.List<string>();
        tv.SelectedNode = null;
        ClickOn(tve, (ToolStripItem)Get(f, "mnuAutoAssignValue"), d => { boxes.Add((string)Get(d, "msgbox_text")); if (!Answer(d, "No")) Yes(d); },
            () => tv.SelectedNode = FindNode(tv.Nodes, "ENUM_FAN"));
        Assert.AreEqual(new[] { "Reset value for this enum list?" }, boxes.ToArray());
        // A name typed into the rename box renames the list.
        ClickOn(tve, (ToolStripItem)Get(f, "mnuEnumsMoveUp"), null, () => ((ToolStripTextBox)Get(f, "mnuRenameEnumText")).Text = "ENUM_SPEED");
        Assert.AreEqual("ENUM_SPEED", Data.Enums[1].Name);

        tv.SelectedNode = FindNode(tv.Nodes, "ENUM_SPEED");
        Click("mnuRemoveEnum_Click", Yes);
        Assert.IsNull(FindNode(tv.Nodes, "ENUM_SPEED"));

        string xml = Save();
        StringAssert.Contains("Acceso", xml);
        StringAssert.DoesNotContain("ENUM_SPEED", xml);
    }

    /// <summary>
    /// Quick settings: add a parameter (tree) and an assignment (grid), expressions, remove.
    /// </summary>
    [Test, Timeout(60000)]
    public void QuickSettings()
    {
        Data.ApplicationType = (byte)ConversionTypeEnum.EKC;
        MakeProject();
        ShowTab("tabPageQS");
        MenuHierarchyTreeView qs = (MenuHierarchyTreeView)Get(f, "tvQuickSettings");
        TreeView tv = (TreeView)Get(qs, "lstMenuTree");
        ToolStripItem add = (ToolStripItem)Get(f, "mnuQSAdd");
        ClickOn(qs, add, Pick("pA"));
        Assert.AreEqual("pA", Data.QuickSettings[0].ParamName);
        Assert.AreEqual("pA", qs.SelectedItem.VariableName);

        DataGridView g = Grid("grdQuickSettings");
        ClickOn(g, add, Pick("pA"));
        Assert.AreEqual(0, Data.QuickSettings[0].Assignments.Count, "own variable refused");
        ClickOn(g, add, Pick("pB"));
        Assert.AreEqual("pB", Data.QuickSettings[0].Assignments[0].VarName);

        Click("mnuSelectEnum_Click");
        Assert.IsTrue(((ToolStripMenuItem)Get(f, "mnuFullExpressions")).Checked);

        StringAssert.Contains("<VarName>pB</VarName>", Save());

        tv.SelectedNode = FindNode(tv.Nodes, "pA");
        ClickOn(qs, (ToolStripItem)Get(f, "mnuQSDel"));
        Assert.IsNull(Data.QuickSettings);
    }

    /// <summary>
    /// Application strings and I/O: string and I/O grid edits, a name already in use refused,
    /// supported I/O types through frmSelectIOType, model and expansion, application name, version,
    /// description.
    /// </summary>
    [Test, Timeout(60000)]
    public void StringsAndIO()
    {
        Data.ApplicationType = 2;
        Call(f, "DrawMcxData");
        Mcxs.CreateString("STR_HELLO", "Hello");
        Mcxs.CreateString("STR_BYE", "Bye");
        Call(f, "DrawMcxData");

        ShowTab("tabPageAppStrings");
        DataGridView s = Inner("grdStrings");
        Assert.AreEqual(2, s.RowCount);
        Edit(s, Col("grdStrings", "colDescr"), 0, "Hello world");
        Assert.AreEqual("Hello world", Data.GeneralStringsInstance.AppStringList[0].Name);
        Edit(s, Col("grdStrings", "colVariableName"), 0, "STR_BYE");
        Assert.AreEqual("STR_HELLO", Data.GeneralStringsInstance.AppStringList[0].VariableName, "name in use refused");

        ShowTab("tabPageAI");
        DataGridView io = Inner("grdVirtualAI");
        ClickOn(io, (ToolStripItem)Get(Get(f, "grdVirtualAI"), "mnuGrid_Add"));
        Edit(io, Col("grdVirtualAI", "colDescr"), 0, "Room probe");
        Assert.AreEqual("Room probe", AILast.FunctionDescription);
        int sup = Col("grdVirtualAI", "colSupportedIO");
        Timer t = new Timer() { Interval = 200 };
        t.Tick += delegate
        {
            foreach (Form d in Application.OpenForms)
                if (d is frmSelectIOType) { CheckedListBox l = (CheckedListBox)Get(d, "lstTypes"); l.SetItemChecked(0, true); Press(d, "btnOk"); break; }
        };
        t.Start();
        io.CurrentCell = io[sup, 0];
        io.BeginEdit(true);
        t.Stop();
        Application.DoEvents();
        Assert.IsFalse(string.IsNullOrEmpty(AILast.IOTypeAllowed));

        ((TextBox)Get(f, "textBoxAppName")).Text = "Chiller";
        ((TextBox)Get(f, "textBoxAppVersion")).Text = "2.1.0";
        ((TextBox)Get(f, "textBoxAppDescription")).Text = "Test unit";
        ComboBox model = (ComboBox)Get(f, "comboBoxMcxModel");
        model.SelectedIndex = model.Items.Count - 1;
        string picked = model.Text;
        ComboBox exp = (ComboBox)Get(f, "comboBoxMcxExpansion");
        exp.SelectedIndex = exp.Items.Count - 1;
        StringAssert.Contains("<MCXExpansion>" + exp.Text + "</MCXExpansion>", Save());
        string xml = Save();
        StringAssert.Contains("<AppName>Chiller</AppName>", xml);
        StringAssert.Contains("<AppVersion>2.1.0</AppVersion>", xml);
        StringAssert.Contains("<AppDescription>Test unit</AppDescription>", xml);
        StringAssert.Contains("<MCXModel>" + picked + "</MCXModel>", xml);
        StringAssert.Contains("Hello world", xml);
        StringAssert.Contains("Room probe", xml);
    }
}
