using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MCXShape;
using NUnit.Framework;

/// <summary>
/// Generate and Compile and the Compile tab's outside programs, run from the main window on a small
/// project made in code, with the stand-ins of stubs/toolchain (copied into the project folder) and
/// stubs/MyKManager (built next to the program).
/// </summary>
[TestFixture, Apartment(ApartmentState.STA)]
public class CompileTests
{
    frmOne f;
    MCXShapeData d;
    string dir;
    string exeDir = TestContext.CurrentContext.TestDirectory;

    [SetUp]
    public void Open()
    {
        Program.RunningAsDeveloper = true;
        Program.GlobalConfig.ShowCompileResult = true;
        f = new frmOne();
        f.Show();
        Application.DoEvents();

        // A project with one submenu and one parameter, saved in its own folder.
        dir = Path.Combine(Path.GetTempPath(), "compile_" + TestContext.CurrentContext.Test.Name);
        if (Directory.Exists(dir)) Directory.Delete(dir, true);
        Directory.CreateDirectory(dir);
        d = (MCXShapeData)Get(f, "mcxData");
        d.AppName = "CmpApp";
        // A new project's main menu is not enabled, and the generator leaves out every menu under it.
        d.MenuList[0].Enabled = true;
        MenuElement m = new MenuElement() { MenuID = 2, ParentID = 1, Label = "CFG", Description = "Regulator setup", Enabled = true };
        m.LanguageDescriptionList.Add(new LanguageDescription() { LanguageID = "EN", Description = m.Description });
        d.MenuList.Add(m);
        Parameter p = new Parameter() { ParamID = 1, ParentID = 2, Label = "r01", Description = "Room setpoint", VariableName = "RoomSetpoint",
            Min = "0", Max = "100", DefaultValue = "20", ModbusIndex = 3001, RW = 1 };
        p.LanguageDescriptionList.Add(new LanguageDescription() { LanguageID = "EN", Description = p.Description });
        d.ParamList.Add(p);
        Set(f, "m_CurrentXmlFile", dir + "\\CmpApp.mcxs");
        Set(f, "m_CurrentCompilePath", dir);
        // The program's folder (with Devices.ini and the programs it starts) is the test folder.
        Set(f, "m_CurrentWorkDirectory", exeDir);
        // The device list is read once per process: read it again from there.
        typeof(DeviceSettings).GetField("di", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Call(f, "ReadDeviceSettingsFromIni");
        f.DrawMcxData();
    }

    [TearDown]
    public void Close()
    {
        f.Dispose();
    }

    static FieldInfo Field(object o, string name)
    {
        Type t = o.GetType();
        FieldInfo fi = null;
        while (t != null && (fi = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)) == null) t = t.BaseType;
        return fi;
    }

    static object Get(object o, string name) { return Field(o, name).GetValue(o); }

    static object Call(object o, string name, params object[] args) { return o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(o, args); }

    static void Set(object o, string name, object value) { Field(o, name).SetValue(o, value); }

    /// <summary>
    /// Runs a handler of the main window and returns the text of each modal dialog it opened (a
    /// message box's message, else the title); answer, if given, closes the dialog, else Cancel.
    /// </summary>
    List<string> Click(string handler, Action<Form> answer = null)
    {
        List<string> seen = new List<string>();
        System.Windows.Forms.Timer t = new System.Windows.Forms.Timer() { Interval = 200 };
        t.Tick += delegate
        {
            foreach (Form dlg in Application.OpenForms)
                if (dlg != f && dlg.Visible && dlg.Modal && dlg.DialogResult == DialogResult.None)
                {
                    FieldInfo msg = Field(dlg, "msgbox_text");
                    seen.Add(msg != null ? (string)msg.GetValue(dlg) : dlg.Text);
                    if (answer != null) answer(dlg); else dlg.DialogResult = DialogResult.Cancel;
                    break;
                }
        };
        t.Start();
        try { f.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, EventArgs.Empty }); }
        finally { t.Stop(); t.Dispose(); }
        Application.DoEvents();
        return seen;
    }

    /// <summary>Copies a stand-in of stubs/toolchain into the project folder, runnable.</summary>
    void CopyStandIn(string name)
    {
        File.Copy(Path.Combine(exeDir, "../../../../stubs/toolchain/" + name), Path.Combine(dir, name), true);
        System.Diagnostics.Process.Start("chmod", "+x \"" + Path.Combine(dir, name) + "\"").WaitForExit();
    }

    /// <summary>Waits up to 20 s for a file that a program started without waiting writes.</summary>
    static string WaitForFile(string file)
    {
        for (int i = 0; i < 200 && !File.Exists(file); i++) Thread.Sleep(100);
        Thread.Sleep(300);
        return File.Exists(file) ? File.ReadAllText(file) : null;
    }

    [Test, Timeout(120000)]
    public void GenerateWithoutBatchFileWritesSourcesAndGatewayFiles()
    {
        d.GatewayData.EnableWebFileSaving = true;
        d.GatewayData.EnableBACnetFileSaving = true;
        CollectionAssert.IsEmpty(Click("toolStripButtonCompile_Click"));

        StringAssert.Contains("{\"CFG\",", File.ReadAllText(dir + "/AGF_MenuDef.c"));
        StringAssert.Contains("//Regulator setup", File.ReadAllText(dir + "/AGF_MenuDef.c"));
        StringAssert.Contains("{RoomSetpoint_ID, \"r01\",", File.ReadAllText(dir + "/AGF_Params.c"));
        StringAssert.Contains("Room setpoint", File.ReadAllText(dir + "/MMI_Res_EN.rc"));
        string web = File.ReadAllText(dir + "/Web/CmpApp.xml");
        StringAssert.Contains("<VarName>RoomSetpoint</VarName>", web);
        StringAssert.Contains("<VarDescr>Room setpoint</VarDescr>", web);
        StringAssert.Contains("<VarGroup>Regulator setup</VarGroup>", web);
        // Without a compile step the BACnet file stays the temporary one, with its placeholder.
        string bacnet = File.ReadAllText(dir + "/BACnet/Modbus-SNMP.csv.tmp");
        StringAssert.Contains(",Parameters,3001,Integer32,-,Room setpoint", bacnet);
        StringAssert.Contains("<CRC-APP>", bacnet);
        Assert.IsFalse(File.Exists(dir + "/LonWorks/config.csv"));
        Assert.IsTrue(File.Exists(dir + "/CmpApp.mcxs"));
    }

    [Test, Timeout(120000)]
    public void GenerateAndCompileShowsTheSizesTheBatchWrote()
    {
        CopyStandIn("Compile.bat");
        Set(f, "m_OptionsCompileBatchFileName", "Compile.bat");
        d.GatewayData.EnableBACnetFileSaving = true;
        List<string> used = new List<string>();
        List<string> seen = Click("btnSaveToC_Click", dlg =>
        {
            foreach (DataGridViewRow r in ((DataGridView)dlg.Controls["grdSize"]).Rows)
                used.Add(r.Cells[0].Value + "=" + r.Cells[1].Value);
            dlg.DialogResult = DialogResult.OK;
        });

        CollectionAssert.AreEqual(new[] { "Compile result" }, seen);
        mcxpackage sym = (mcxpackage)new System.Xml.Serialization.XmlSerializer(typeof(mcxpackage)).Deserialize(new StringReader(File.ReadAllText(dir + "/app.pk.sym")));
        Assert.AreEqual(new FileInfo(dir + "/app.pk").Length, sym.bininfo.PKSize);
        Assert.Greater(sym.bininfo.RomSize, 0);
        Assert.AreEqual("Package (pk file)=" + sym.bininfo.PKSize, used[0]);
        Assert.AreEqual("Flash=" + sym.bininfo.RomSize, used[1]);
        Assert.AreEqual("E2PROM=" + sym.bininfo.PersistentSize, used[2]);
        Assert.AreEqual("RAM=" + sym.bininfo.RamSize, used[3]);
        Assert.AreEqual("User interface flash (v2)=" + sym.bininfo.UI_RomSize, used[4]);

        Assert.IsFalse(File.Exists(dir + "/BACnet/Modbus-SNMP.csv.tmp"));
        string bacnet = File.ReadAllText(dir + "/BACnet/Modbus-SNMP.csv");
        StringAssert.Contains("DA_MCX_APP_CRC,1234,string", bacnet);
        StringAssert.DoesNotContain("<CRC-APP>", bacnet);
    }

    [Test, Timeout(120000)]
    public void ShowCompileResultOffSkipsTheSizeCheck()
    {
        CopyStandIn("Compile.bat");
        Set(f, "m_OptionsCompileBatchFileName", "Compile.bat");
        ToolStripMenuItem item = (ToolStripMenuItem)Get(f, "mnuShowCompileResult");
        item.Checked = true;
        item.PerformClick();
        Assert.IsFalse(Program.GlobalConfig.ShowCompileResult);

        CollectionAssert.IsEmpty(Click("btnSaveToC_Click"));
        Assert.IsTrue(File.Exists(dir + "/app.pk.sym"));
        item.PerformClick();
        Assert.IsTrue(Program.GlobalConfig.ShowCompileResult);
    }

    /// <summary>
    /// I/O assigned beyond the device's count cannot reach the check: saving first trims the I/O
    /// lists to the device. An input type its pin does not take opens the same warning.
    /// </summary>
    [Test, Timeout(120000)]
    public void IOTheDeviceDoesNotTakeWarnsAndCancelStops()
    {
        d.AnalogInputInstance.AIConfigList[0].TypeCode = "0-10 V";
        List<string> lines = new List<string>();
        List<string> seen = Click("btnSaveToC_Click", dlg =>
        {
            foreach (object o in ((ListBox)dlg.Controls["lstWarnings"]).Items) lines.Add(o.ToString());
            dlg.DialogResult = DialogResult.Cancel;
        });

        CollectionAssert.AreEqual(new[] { "I/O configuration check" }, seen);
        CollectionAssert.AreEqual(new[] { "An analog input has a type that its pin on the selected device does not support." }, lines);
        Assert.IsFalse(File.Exists(dir + "/AGF_Define.c"));
    }

    [Test, Timeout(120000)]
    public void CopyApplicationToMyKRunsMyKManagerImport()
    {
        // The package that Generate and Compile left goes onto the key.
        CopyStandIn("Compile.bat");
        Set(f, "m_OptionsCompileBatchFileName", "Compile.bat");
        Click("btnSaveToC_Click", dlg => dlg.DialogResult = DialogResult.OK);
        CollectionAssert.IsEmpty(Click("btn_Myk_Click"));
        CollectionAssert.AreEqual(File.ReadAllBytes(dir + "/app.pk"), File.ReadAllBytes(dir + "/MyK/0/MyKFiles/app.pk"));

        // The tool's error code is reported.
        Directory.Delete(dir + "/MyKFiles", true);
        CollectionAssert.AreEqual(new[] { "Error in Copy Procedure! Error Code = 1" }, Click("btn_Myk_Click"));
        Assert.AreEqual("MyKManager -import MyKFiles 0:/MyKFiles -> 0\nMyKManager -import MyKFiles 0:/MyKFiles -> 1\n",
            File.ReadAllText(dir + "/MyKManager.log").Replace("\r", ""));
    }

    [Test, Timeout(120000)]
    public void LaunchMyKManagerFromMenuAndToolbar()
    {
        CollectionAssert.IsEmpty(Click("MyKManagerToolStripMenuItem_Click"));
        Assert.AreEqual("MyKManager  -> 0\n", WaitForFile(dir + "/MyKManager.log").Replace("\r", ""));
        File.Delete(dir + "/MyKManager.log");
        CollectionAssert.IsEmpty(Click("toolStripButtonMyKManager_Click"));
        Assert.AreEqual("MyKManager  -> 0\n", WaitForFile(dir + "/MyKManager.log").Replace("\r", ""));
    }

    [Test, Timeout(120000)]
    public void UploadIntoDeviceRunsUploadBat()
    {
        // Without the batch file the code says so.
        CollectionAssert.AreEqual(new[] { "The file " + dir + "\\Upload.bat does not exist!" }, Click("btn_Upload_Click"));
        CopyStandIn("Upload.bat");
        File.WriteAllText(dir + "/app.pk", "package");
        CollectionAssert.IsEmpty(Click("btn_Upload_Click"));
        Assert.AreEqual("package", WaitForFile(dir + "/Device/app.pk"));
    }

    [Test, Timeout(120000)]
    public void StartPCSimulatorRunsSimulatorBat()
    {
        CopyStandIn("Simulator.bat");
        File.WriteAllText(dir + "/app.pk", "package");
        CollectionAssert.IsEmpty(Click("btn_Simulator_Click"));
        StringAssert.StartsWith("Simulator: running ./app.pk (7 bytes), tools in " + exeDir, WaitForFile(dir + "/Simulator.log"));
    }
}
