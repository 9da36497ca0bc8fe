/*
 * Runs the main window's Tools, Help, Merge and Import handlers, each on a fresh project. Open
 * builds a one-menu, one-parameter project in a folder unique to the test, saves it as p.mcxs, and
 * loads it into a shown frmOne. Each test calls a handler through Drive, whose timer hands that
 * handler's dialogs one step at a time, answers every message box, and records its text in
 * messages. Saved makes the window write its project back to p.mcxs and then reads that file, so
 * assertions check what reached the saved data rather than the window's memory. Close shuts the
 * window through Drive and removes the folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using MCXShape;
using NUnit.Framework;

/// <summary>
/// Tools, Help, Merge and Import jobs of the main window: each test runs the menu handler on a
/// small project and drives the dialog it opens from a timer.
/// </summary>
[TestFixture, Apartment(System.Threading.ApartmentState.STA)]
public class ToolsTests
{
    const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
    frmOne f;
    /// <summary>
    /// A GUID in the name keeps each test's files apart and lets Directory.GetFiles count only this
    /// test's merge logs.
    /// </summary>
    string dir;
    /// <summary>
    /// Cleared in Open, so each test sees only the message boxes of its own handlers.
    /// </summary>
    List<string> messages = new List<string>();

    [SetUp]
    public void Open()
    {
        dir = Path.Combine(Path.GetTempPath(), "ToolsTests_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        messages.Clear();
        f = new frmOne();
        f.Show();
        // A new project given one menu and one parameter through the model's own calls, then saved.
        MCXShapeData d = f.mcxData;
        // Wraps the form's own data, so the menu and parameter made here land in f.mcxData.
        ShapeInterface_v2 si = ShapeInterface_v2.LoadData(d);
        si.CreateParameter(si.CreateMenu(si.RootMenu, "MNU_ONE"), "PAR_ONE");
        d.MenuList[1].Description = "Menu one";
        Parameter par = d.ParamList[0];
        // The unit "m3/h" is what EditMUnitAddsTheUnitAParameterUses expects to find in the unit
        // grid.
        par.Label = "P1"; par.Description = "Param one"; par.Max = "10"; par.Unit = "m3/h"; par.StatusVarSelected = false;
        string p = Path.Combine(dir, "p.mcxs");
        frmOne.SaveProjectFile(d, p);
        // -2 ensures that a lambda which never ran cannot pass as the 0 a successful load returns.
        int r = -2;
        // Run through Drive so that any message box raised while loading is answered instead of
        // blocking the test.
        Drive(() => r = f.LoadProjectFile(p));
        Assert.AreEqual(0, r);
    }

    [TearDown]
    public void Close()
    {
        // Closing may also raise message boxes, so it is driven too.
        Drive(() => f.Close());
        f.Dispose();
        // Any failure to delete the folder is ignored, so it cannot fail a test that has already
        // passed.
        try { Directory.Delete(dir, true); } catch { }
    }

    static object Get(object o, string name)
    {
        return o.GetType().GetField(name, All).GetValue(o);
    }

    void Run(string handler)
    {
        typeof(frmOne).GetMethod(handler, All).Invoke(f, new object[] { null, EventArgs.Empty });
    }

    MCXShapeData Saved()
    {
        // Writes the open project; the test then reads p.mcxs, the file Open loaded.
        typeof(frmOne).GetMethod("SaveXmlFile", All).Invoke(f, null);
        return LandeTec.Utils.LoadXMLParams<MCXShapeData>(Path.Combine(dir, "p.mcxs"), null);
    }

    /// <summary>
    /// Runs the handler and, from a timer, each step on the next window it opens; a message box gets
    /// its first button and its text is kept in messages. With TOOLS_SHOTS set, each kind of window
    /// is captured once into that folder.
    /// </summary>
    void Drive(string handler, params Action<Form>[] steps)
    {
        Drive(() => Run(handler), steps);
    }

    void Drive(Action run, params Action<Form>[] steps)
    {
        // Each window gets at most one step or one answer, unless the return rule below picks it
        // again.
        HashSet<Form> seen = new HashSet<Form>();
        // Windows other tests left open are not this handler's.
        HashSet<Form> before = new HashSet<Form>();
        foreach (Form g in Application.OpenForms) before.Add(g);
        // Index of the next step to hand out; last is the window most recently handled.
        int i = 0;
        Form last = null;
        Exception failure = null;
        Timer t = new Timer() { Interval = 300 };
        Action Tick = () =>
        {
            Form top = null;
            // The last match wins, which is the newest unseen window in OpenForms order.
            foreach (Form g in Application.OpenForms)
                if (g != f && g.Visible && !seen.Contains(g) && !before.Contains(g)) top = g;
            // Back to a window seen before, once the window of the last step has closed.
            if (top == null && last != null && !last.Visible && i < steps.Length)
                foreach (Form g in Application.OpenForms)
                    if (g != f && g.Visible && !before.Contains(g)) top = g;
            if (top == null) return;
            seen.Add(top);
            last = top;
            string shots = Environment.GetEnvironmentVariable("TOOLS_SHOTS");
            if (!string.IsNullOrEmpty(shots) && !File.Exists(Path.Combine(shots, top.GetType().Name + ".png")))
            {
                Application.DoEvents();
                // Runs the "import" command to capture the whole screen once per window type;
                // DoEvents first lets the window paint.
                Process.Start("import", "-window root " + Path.Combine(shots, top.GetType().Name + ".png")).WaitForExit();
            }
            // Message boxes use no step, so one can appear anywhere without shifting the steps of
            // the dialogs around it.
            if (top.GetType().Name == "MessageBoxForm")
            {
                messages.Add((string)Get(top, "msgbox_text"));
                // BeginInvoke defers the click until after this tick, so the box's own loop closes
                // it rather than the timer handler.
                top.BeginInvoke(new Action(() => ((Button[])Get(top, "buttons"))[0].PerformClick()));
            }
            else if (i < steps.Length)
            {
                Action<Form> step = steps[i++];
                // A failed check closes the window and fails the test once the handler returns.
                top.BeginInvoke(new Action(() => { try { step(top); } catch (Exception ex) { failure = ex; top.Close(); } }));
            }
        };
        t.Tick += (s, e) => Tick();
        t.Start();
        // run blocks for as long as its dialogs are modal; finally stops the timer even if the
        // handler throws.
        try { run(); }
        finally { t.Stop(); }
        if (failure != null) Assert.Fail(failure.ToString());
    }

    static void Click(Form g, string button)
    {
        ((Button)Get(g, button)).PerformClick();
    }

    [Test, Timeout(60000)]
    public void ProjectOptionsKeepTheirValues()
    {
        // The advanced options are enabled for the developer level.
        typeof(frmOne).GetField("m_PermissionLevel", All).SetValue(f, 4);
        Drive("ProjectOptionsToolStripMenuItem_Click", g =>
        {
            ((RadioButton)Get(g, "radioButtonDisk1")).Checked = true;
            ((TextBox)Get(g, "textBoxPath")).Text = "KF";
            ((CheckBox)Get(g, "checkDisableMultilanguage")).Checked = true;
            ((CheckBox)Get(g, "checkEnableModbusAddressEditable")).Checked = true;
            ((CheckBox)Get(g, "chkLockIOConfig")).Checked = true;
            ((TextBox)Get(g, "textBoxBatchFile")).Text = "make.bat";
            ((NumericUpDown)Get(g, "txtMaxLabelLength")).Value = 7;
            Click(g, "buttonApply");
        });
        MCXShapeData s = Saved();
        // Disk 1 plus the path "KF" is expected to be stored as "1:/KF".
        Assert.AreEqual("1:/KF", s.MyKFilesPath);
        Assert.IsFalse(s.Multilanguages);
        Assert.IsTrue(s.ParameterModbusAddressEditable && s.LockIOConfig);
        Assert.AreEqual(7, s.MaxLabelLength);
        // The batch file name is kept on the window, not in the saved project.
        Assert.AreEqual("make.bat", Get(f, "m_OptionsCompileBatchFileName"));
    }

    [Test, Timeout(60000)]
    public void GatewayRefusesLetterSerialAndKeepsEWonVersion()
    {
        Drive("GatewayConfigtoolStripMenuItem_Click", g =>
        {
            ((CheckBox)Get(g, "checkEWON")).Checked = true;
            ((CheckBox)Get(g, "checkBACnet")).Checked = true;
            ((RadioButton)Get(g, "radioButtonIP")).Checked = true;
            ((ComboBox)Get(g, "comboBoxEWonSW")).SelectedIndex = 1;
            ((CheckBox)Get(g, "checkBoxEDEFile")).Checked = true;
            ((TextBox)Get(g, "textBoxSerailNumberEDE")).Text = "12A";
            Click(g, "buttonApply");
            // The serial "12A" is refused: the dialog stays open and records one message box, then
            // digits are accepted.
            Assert.IsTrue(g.Visible);
            ((TextBox)Get(g, "textBoxSerailNumberEDE")).Text = "123";
            Click(g, "buttonApply");
        });
        Assert.AreEqual(new[] { "SN Value not correct - use only number" }, messages.ToArray());
        // Reopened and applied unchanged, the dialog keeps eWON 5.x.
        Drive("GatewayConfigtoolStripMenuItem_Click", g => Click(g, "buttonApply"));
        GatewayConfig s = Saved().GatewayData;
        Assert.IsTrue(s.EnableEWONFileSaving && s.EnableBACnetFileSaving && s.EnableBACnetEdeFileSaving);
        Assert.AreEqual("IP", s.BacnetTypeOfConnection);
        Assert.AreEqual("123", s.BacnetSerialNumberEDE);
        Assert.AreEqual(1, s.SWeWonSelection);
    }

    [Test, Timeout(60000)]
    public void EDFSettingsOnTheStartProjectStoreModelAndFamily()
    {
        // The project the window starts with has no EDF tag list yet.
        typeof(frmOne).GetMethod("InitializeNewProject", All).Invoke(f, null);
        // Four steps go to the settings dialog and three to the sub-dialogs it opens, in the order
        // the return rule of Drive hands them out.
        Drive("mnuEditEDFSettings_Click",
            g => Click(g, "btnEditEDFTags"), h => Click(h, "btnOk"),
            g => Click(g, "btnEditGroups"), h => Click(h, "btnOk"),
            g => Click(g, "btnNormalizedDevice"), h => h.Close(),
            g =>
        {
            ((TextBox)Get(g, "txtFamilyName")).Text = "FAM1";
            ((TextBox)Get(g, "txtModel")).Text = "MC071234";
            Click(g, "btnOk");
        });
        MCXShapeData s = Saved();
        Assert.AreEqual("FAM1", s.AppFamilyName);
        Assert.AreEqual("MC071234", EDFUtils.GetAnyEDFTag(s, "MODEL").VarList);
        Assert.AreEqual("7", s.AppID);
    }

    [Test, Timeout(60000)]
    public void DeviceSpecificListsThePredefinedTagsOnFirstOpening()
    {
        // A fresh start: no EDF tag has been looked up yet.
        EDFUtils.PredefinedEDFTagList = new TOpenXmlTagList();
        EDFUtils.OpenXmlTagList = new TOpenXmlTagList();
        List<string> tags = new List<string>();
        // Main runs inside Drive; the main window it shows is the first new window, and Main
        // returns only when the last step closes it.
        Drive(() => typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] }),
            main => typeof(frmOne).GetMethod("mnuEditEDFSettings_Click", All).Invoke(main, new object[] { null, EventArgs.Empty }),
            g => Click(g, "btnEditEDFTags"),
            h => { foreach (DataGridViewRow r in ((DataGridView)Get(h, "grd1")).Rows) tags.Add((string)r.Cells[0].Value); h.Close(); },
            g => g.Close(),
            main => main.Close());
        CollectionAssert.Contains(tags, "0000_MAIN_SWITCH");
    }

    [Test, Timeout(60000)]
    public void EditLanguagesAddsALanguage()
    {
        // The second step goes to the language picker opened by btnAdd; the third goes back to the
        // languages dialog.
        Drive("mnuEditLanguages_Click",
            g => Click(g, "btnAdd"),
            g =>
            {
                ListBox l = (ListBox)Get(g, "lstLanguagesS");
                l.SelectedIndex = l.FindString("Italian");
                Click(g, "btnOk");
            },
            g => Click(g, "btnOk"));
        MCXShapeData s = Saved();
        Assert.AreEqual(2, s.LanguageList.Count);
        // Adding a language also gives the existing parameter a second description.
        Assert.AreEqual(2, s.ParamList[0].LanguageDescriptionList.Count);
    }

    [Test, Timeout(60000)]
    public void EditMUnitAddsTheUnitAParameterUses()
    {
        // The parameter's unit is expected in the row just after the preassigned units, so that
        // row index is before.
        int before = f.mcxData.PreassignedMUnit.Count;
        // The unit a parameter uses is listed; given a macro name it is kept.
        Drive("mnuEditMUnit_Click", g =>
        {
            DataGridView grd = (DataGridView)Get(g, "grd1");
            // The grid is indexed as [column, row].
            Assert.AreEqual("m3/h", grd[1, before].Value);
            grd[2, before].Value = "UNITS_M3H";
            Click(g, "btnOk");
        });
        MCXShapeData s = Saved();
        Assert.AreEqual(before + 1, s.PreassignedMUnit.Count);
        Assert.AreEqual("m3/h", s.PreassignedMUnit[before].Descr);
    }

    [Test, Timeout(60000)]
    public void EditVRFunctionsKeepsTheText()
    {
        Drive("mnuEditVRFunctions_Click", g =>
        {
            foreach (Control c in g.Controls) if (c is TextBox) c.Text = "int vr1(void) { return 1; }";
            // The OK button sits one level down, inside a container of the dialog.
            foreach (Control c in g.Controls) foreach (Control b in c.Controls) if (b.Text == "OK") ((Button)b).PerformClick();
        });
        Assert.AreEqual("int vr1(void) { return 1; }", Saved().CustomVRFunctions);
    }

    [Test, Timeout(60000)]
    public void EditIOTypesRebuildsTheTypeLists()
    {
        // With the list emptied, pressing OK must fill it again.
        f.mcxData.AvailableAITypeList.Clear();
        Drive("mnuEditIOTypes_Click", g => Click(g, "btnOk"));
        Assert.Greater(Saved().AvailableAITypeList.Count, 0);
    }

    [Test, Timeout(60000)]
    public void EditProductCodesAddsACode()
    {
        Drive("mnuEditProductCodes_Click", g =>
        {
            // Calls the dialog's add handler directly to create the first row.
            g.GetType().GetMethod("mnuAdd_Click", All).Invoke(g, new object[] { null, EventArgs.Empty });
            DataGridView grd = (DataGridView)Get(g, "grd");
            grd[0, 0].Value = "PC-1";
            Click(g, "btnClose");
        });
        Assert.AreEqual("PC-1", Saved().ProductCodes[0].ProductCode);
    }

    [Test, Timeout(60000)]
    public void MergeTakesLabelsAndDescriptions()
    {
        // A copy of the saved project, changed only in the label and descriptions the merge should
        // take over.
        MCXShapeData other = LandeTec.Utils.LoadXMLParams<MCXShapeData>(Path.Combine(dir, "p.mcxs"), null);
        other.ParamList[0].Label = "Q9";
        other.ParamList[0].LanguageDescriptionList[0].Description = "Merged param";
        other.MenuList[1].LanguageDescriptionList[0].Description = "Merged menu";
        string m = Path.Combine(dir, "other.mcxs");
        frmOne.SaveProjectFile(other, m);
        Drive("mergeToolStripMenuItem_Click", g =>
        {
            ((TextBox)Get(g, "textBoxMergeFile")).Text = m;
            // buttonSelect loads the chosen file before buttonApply merges it.
            Click(g, "buttonSelect");
            Click(g, "buttonApply");
        });
        MCXShapeData s = Saved();
        Assert.AreEqual("Q9", s.ParamList[0].Label);
        Assert.AreEqual("Merged param", s.ParamList[0].LanguageDescriptionList[0].Description);
        Assert.AreEqual("Merged menu", s.MenuList[1].LanguageDescriptionList[0].Description);
        // A successful merge writes exactly one log into the project's folder.
        Assert.AreEqual(1, Directory.GetFiles(dir, "Merge_*.log").Length);
    }

    [Test, Timeout(60000)]
    public void BrokenFileIsRefusedByMergeAndOpen()
    {
        string m = Path.Combine(dir, "other.mcxs");
        // Truncated XML, so it cannot be read as a project.
        File.WriteAllText(m, "<MCXShapeData><AppName>");
        Drive("mergeToolStripMenuItem_Click", g =>
        {
            ((TextBox)Get(g, "textBoxMergeFile")).Text = m;
            Click(g, "buttonApply");
        });
        CollectionAssert.Contains(messages, "File not found or not compatible");
        // A refused merge writes no log.
        Assert.AreEqual(0, Directory.GetFiles(dir, "Merge_*.log").Length);

        messages.Clear();
        Drive(() => f.LoadProjectFile(m));
        // The open path's message ends with "!", unlike the merge dialog's.
        CollectionAssert.Contains(messages, "File not found or not compatible!");
    }

    [Test, Timeout(60000)]
    public void ImportExternalDataSaysItIsNotAvailable()
    {
        // No steps: the handler only shows a message box.
        Drive("mnuImportAK2project_Click");
        Assert.AreEqual(new[] { "Import of external data is not available." }, messages.ToArray());
    }

    [Test, Timeout(60000)]
    public void AboutShowsVersionAndLatest()
    {
        string ver = null, latest = null;
        Drive("toolStripButtonAbout_Click", g =>
        {
            ver = ((Label)Get(g, "labelVer")).Text;
            latest = ((Label)Get(g, "lblNewVer")).Text;
            Click(g, "btnOK");
        });
        // StringAssert.Contains takes the expected part first, so the label must contain the
        // program version.
        StringAssert.Contains(Program.ProgramVer, ver);
        StringAssert.Contains("latest version", latest);
        Assert.IsFalse(((ToolStripButton)Get(f, "toolStripButtonHelp")).Visible);
        Assert.IsFalse(((ToolStripMenuItem)Get(f, "MenuItemVersionHistory")).Available);
    }

    [Test, Timeout(60000)]
    public void HelpReportsAMissingFile()
    {
        // The empty test folder becomes the work directory, so no help file is found and one
        // message box reports it.
        typeof(frmOne).GetField("m_CurrentWorkDirectory", All).SetValue(f, dir);
        Drive("MenuItemHelp_Click");
        Assert.AreEqual(1, messages.Count);
    }

    [Test, Timeout(60000)]
    public void DeveloperModeAfterConfirmation()
    {
        typeof(frmOne).GetField("m_PermissionLevel", All).SetValue(f, 0);
        // The confirmation box is answered with its first button, which must raise the level to 4
        // and make the EDF settings menu available.
        Drive("mnuEnableDevMode_Click");
        Assert.AreEqual(4, Get(f, "m_PermissionLevel"));
        Assert.IsTrue(((ToolStripMenuItem)Get(f, "mnuEditEDFSettings")).Available);
    }
}
