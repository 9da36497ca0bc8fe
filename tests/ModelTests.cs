/*
 * Tests the project model largely apart from the main window. ShapeInterface_v2 creates projects
 * from the template, edits them, saves and reloads them, and converts older files from Data/Model
 * on load. UsefulFunctions evaluates dependence and visibility expressions against the defines and
 * the parameters' defaults. The read-only ShapeInterface loads a saved file and answers for menus,
 * alarms, variables, rules, enums and texts. Temp files have fixed names, so each run overwrites
 * the last.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using MCXShape;

/// <summary>
/// The project model: new project from the template, editing through ShapeInterface_v2, save and
/// load, conversion of an older file, rule evaluation and the read API of ShapeInterface.
/// </summary>
[TestFixture, Apartment(ApartmentState.STA)]
public class ModelTests
{
    static string DataFile(string name)
    {
        // Goes three folders up from the test output directory to Data/Model; GetFullPath resolves
        // the ".." parts.
        return Path.GetFullPath(Path.Combine(TestContext.CurrentContext.TestDirectory, "../../../Data/Model", name));
    }

    static string TempFile(string name)
    {
        // A fixed name under the system temp folder, overwritten by each run and never deleted.
        return Path.Combine(Path.GetTempPath(), "ModelTests_" + name);
    }

    /// <summary>A project from the template with a define, a menu and two parameters.</summary>
    static ShapeInterface_v2 SmallProject()
    {
        ShapeInterface_v2 si = ShapeInterface_v2.CreateNewMCXS();
        // HAS_FAN is on and HAS_PUMP is off; the rule tests depend on exactly this pair.
        si.mcxData.DefineList.Add(new DefineElement() { Name = "HAS_FAN", Enabled = true });
        si.mcxData.DefineList.Add(new DefineElement() { Name = "HAS_PUMP", Enabled = false });
        TUIMenuItem m = si.CreateMenu(si.RootMenu, "MNU_SET");
        TUIMenuItem p = si.CreateParameter(m, "P_MODE");
        si.SetDescr(p, "EN", "Mode");
        si.SetEnumDescr(p, "EN", "Off;On;Auto");
        // Default 2 means "Auto" among Off, On and Auto, so P_SPEED's rule P_MODE > 1 holds for
        // it.
        p.Default = 2;
        TUIMenuItem p2 = si.CreateParameter(m, "P_SPEED");
        si.SetDescr(p2, "EN", "Speed");
        p2.VisibilityRule = "P_MODE > 1";
        return si;
    }

    [Test]
    public void NewProject_EditedSavedAndLoaded_KeepsChanges()
    {
        ShapeInterface_v2 si = ShapeInterface_v2.CreateNewMCXS();
        // CreateNewMCXS gives null if the template file cannot be found next to the program.
        Assert.IsNotNull(si, "NewProjectTemplate.mcxs next to the program");
        Assert.AreEqual("MNU_ROOT", si.RootMenu.VariableName);

        TUIMenuItem m = si.CreateMenu(si.RootMenu, "MNU_SET");
        TUIMenuItem p = si.CreateParameter(m, "P_SET");
        si.SetDescr(p, "EN", "Setpoint");
        TUIMenuItemAlarm a = si.CreateAlarm("ALR_HI");
        // After this rename, the reload must find only the new name.
        Assert.IsTrue(si.UpdateVariableName(p, "P_SETPOINT", true));
        string f = TempFile("edit.mcxs");
        Assert.IsTrue(si.SaveProject(f));

        ShapeInterface_v2 s2 = ShapeInterface_v2.LoadFile(f);
        // LoadFile builds a new object from the file, not the one that was saved.
        Assert.AreNotSame(si, s2);
        Assert.IsNull(s2.GetItemByName("P_SET"));
        TUIMenuItem p2 = s2.GetItemByName("P_SETPOINT");
        Assert.AreEqual("MNU_SET", p2.Parent.VariableName);
        Assert.AreEqual("Setpoint", s2.GetDescr(p2, "EN"));
        Assert.IsInstanceOf<TUIMenuItemAlarm>(s2.GetItemByName("ALR_HI"));
    }

    [Test]
    public void NewProjectOfMainWindow_RenameParameterAndAlarm()
    {
        frmOne f = new frmOne();
        try
        {
            // Wraps the data of the form's new project, so the edits below go straight into
            // f.mcxData.
            ShapeInterface_v2 si = ShapeInterface_v2.LoadData(f.mcxData);
            TUIMenuItem p = si.CreateParameter(si.RootMenu, "P1");
            TUIMenuItemAlarm a = si.CreateAlarm("A1");
            Assert.IsTrue(si.UpdateVariableName(p, "P2", true));
            Assert.IsTrue(si.UpdateVariableName(a, "A2", true));
            // The lookup by the new name returns the very alarm object that was renamed.
            Assert.AreSame(a, si.GetItemByName("A2"));
        }
        finally
        {
            f.Dispose();
        }
    }

    [Test]
    public void OlderFile_ConvertedOnLoad()
    {
        ShapeInterface_v2 si = ShapeInterface_v2.LoadFile(DataFile("Old_2_90.mcxs"));
        MCXShapeData d = si.mcxData;

        Assert.AreEqual("MNU_ROOT", si.RootMenu.VariableName);
        // The gateway's menu name follows the root menu's name after conversion.
        Assert.AreEqual("MNU_ROOT", d.GatewayData.EDFMenuName);
        Assert.AreEqual("en-GB", d.LanguageList[0].ISOLanguageCode);
        Assert.AreEqual("UNITS_BLANK", d.PreassignedMUnit[0].Name);
        Assert.Greater(d.AlarmList[0].AlarmID, 0);
        // The link to P1 is dropped.
        CollectionAssert.AreEqual(new[] { "P1" }, d.ParamList.Select(x => x.VariableName).ToArray());
        // The tag unknown to the device class goes, the other one gets the class's spelling.
        CollectionAssert.AreEqual(new[] { "MainSwitch" }, d.GatewayData.NormalizedDevice.SubTags[0].SubTags.Select(x => x.TagName).ToArray());
    }

    [Test, Timeout(120000)]
    public void OlderFile_OpenedInMainWindow_StatusVarsBecomeParameters()
    {
        bool mode = Program.CommandLineMode;
        // No timer answers dialogs here, so the load of the older file has to complete without
        // stopping for a question.
        Program.CommandLineMode = true;
        frmOne f = new frmOne();
        try
        {
            Assert.AreEqual(0, f.LoadProjectFile(DataFile("Old_2_90.mcxs")));
            Parameter sv = f.mcxData.ParamList.Find(x => x.VariableName == "SV1");
            Assert.IsNotNull(sv);
            Assert.IsTrue(sv.StatusVarSelected);
            Assert.IsTrue(f.mcxData.MenuList.Exists(x => x.Label == "STV"));
            // RW 2 was read-only before 3.00.
            Assert.IsFalse(f.mcxData.ParamList.Find(x => x.VariableName == "P1").WritebleInOn);
        }
        finally
        {
            f.Dispose();
            Program.CommandLineMode = mode;
        }
    }

    [Test, Timeout(120000)]
    public void SavedProject_OpensAgainWithoutConversion()
    {
        string f1 = TempFile("w.mcxs");
        string f2 = TempFile("v2.mcxs");
        // A project written by ShapeInterfaceW and one from the template saved by
        // ShapeInterface_v2; both are expected to count as current.
        ShapeInterfaceW w = new ShapeInterfaceW(1782);
        w.AddMenu(new MenuElement() { Label = "SET", Description = "Setup" });
        Assert.IsTrue(w.SaveFile(f1));
        Assert.IsTrue(ShapeInterface_v2.CreateNewMCXS().SaveProject(f2));

        bool mode = Program.CommandLineMode;
        Program.CommandLineMode = false;
        frmOne f = new frmOne();
        List<string> dialogs = new List<string>();
        // Closes any modal form other than f and records its title; an empty list proves neither
        // load asked a question.
        System.Windows.Forms.Timer t = new System.Windows.Forms.Timer() { Interval = 200 };
        t.Tick += delegate
        {
            foreach (Form x in Application.OpenForms.Cast<Form>().ToList())
                if (x != f && x.Modal) { dialogs.Add(x.Text); x.Close(); }
        };
        t.Start();
        try
        {
            foreach (string file in new[] { f1, f2 })
            {
                Assert.AreEqual(0, f.LoadProjectFile(file), file);
                // Stays false after each load, so neither file went through conversion.
                Assert.IsFalse(Program.EnableSaveAfterConversion, file);
            }
            CollectionAssert.IsEmpty(dialogs);
        }
        finally
        {
            t.Stop();
            f.Dispose();
            Program.CommandLineMode = mode;
        }
    }

    [Test]
    public void DependenceAndVisibilityRules()
    {
        MCXShapeData d = SmallProject().mcxData;

        // A define that is on passes, and so does one joined with a comparison on P_MODE's default
        // 2; a define that is off, an unknown name or a dangling && fails.
        Assert.IsTrue(UsefulFunctions.IsValidForDependence(d, "HAS_FAN"));
        Assert.IsTrue(UsefulFunctions.IsValidForDependence(d, "HAS_FAN && P_MODE == 2"));
        Assert.IsFalse(UsefulFunctions.IsValidForDependence(d, "HAS_PUMP"));
        Assert.IsFalse(UsefulFunctions.IsValidForDependence(d, "IMPORTED_FOR_COMPATIBILITY"));
        Assert.IsFalse(UsefulFunctions.IsValidForDependence(d, "HAS_FAN &&"));

        // An empty rule counts as visible.
        Assert.IsTrue(UsefulFunctions.IsItemVisible(d, ""));
        // P_MODE > 1 holds at its default 2, so the OR is true although HAS_PUMP is off.
        Assert.IsTrue(UsefulFunctions.IsItemVisible(d, "P_MODE > 1 || IsDefine(HAS_PUMP)"));
        Assert.IsFalse(UsefulFunctions.IsItemVisible(d, "P_MODE <> 2"));
        // An unbalanced parenthesis makes the item count as not visible.
        Assert.IsFalse(UsefulFunctions.IsItemVisible(d, "(P_MODE > 1"));
    }

    [Test]
    public void HelpText_InAnAddedLanguage_KeepsTheOthers()
    {
        ShapeInterface_v2 si = SmallProject();
        TUIMenuItem p = si.GetItemByName("P_MODE");
        si.SetHelpDescr(p, "EN", "Help");
        si.mcxData.LanguageList.Add(new LanguageElement() { Code = "IT", Name = "Italiano" });
        // Adding a language and setting its help text must leave the EN text in place.
        si.SetHelpDescr(p, "IT", "Aiuto");
        Assert.AreEqual("Help", si.GetHelpDescr(p, "EN", false));
        Assert.AreEqual("Aiuto", si.GetHelpDescr(p, "IT", false));
    }

    [Test]
    public void ReadApi_AnswersForProject()
    {
        ShapeInterface_v2 si = SmallProject();
        si.CreateAlarm("ALR_HI");
        si.SetDescr(si.GetItemByName("ALR_HI"), "EN", "High temperature");
        TUIMenuItem p3 = si.CreateParameter(si.GetItemByName("MNU_SET"), "P_LEVEL");
        p3.VisibilityRule = "HAS_FAN";
        TUIMenuItem p4 = si.CreateParameter(si.GetItemByName("MNU_SET"), "P_ARR");
        si.SetDescr(p4, "EN", "Item #");
        Parameter arr = p4.Param;
        // Three S32 elements starting at Modbus index 10 expand to indexes 10, 12 and 14.
        arr.VarType = "S32"; arr.ArraySize = "3"; arr.ModbusIndex = 10;
        string f = TempFile("read.mcxs");
        Assert.IsTrue(si.SaveProject(f));

        ShapeInterface shape = new ShapeInterface();
        Assert.IsTrue(shape.LoadFile(f));
        TUIMenuItem root = shape.GetMenuHierarchy(true);
        Assert.AreEqual("MNU_SET", root.SubItems[0].VariableName);
        Assert.AreEqual("High temperature", shape.GetAlarms().Single().Description);
        List<Parameter> vars = shape.GetVariablesEx();
        Parameter mode = vars.Single(x => x.VariableName == "P_MODE");
        Parameter speed = vars.Single(x => x.VariableName == "P_SPEED");
        // A 32-bit array takes two registers an element.
        CollectionAssert.AreEqual(new[] { 10, 12, 14 }, vars.Where(x => x.VariableName == "P_ARR").Select(x => x.ModbusIndex));
        // Done before the rule, enum and text queries below.
        shape.CollectIndexes();

        List<TVisibilityRule> rules = shape.GetVisibilityRules();
        // The project has only P_SPEED's and P_LEVEL's rules, yet three are listed; P_MODE, which
        // has none, maps to index 0. Names follow the index: VR_0, VR_1, VR_2.
        Assert.AreEqual(3, rules.Count);
        for (int i = 0; i < rules.Count; i++)
        {
            Assert.AreEqual(i, rules[i].VRIndex);
            Assert.AreEqual("VR_" + i, rules[i].VRName);
        }
        Assert.AreEqual("P_MODE > 1", shape.GetVariableVisibilityRule(speed).VRExpression);
        Assert.AreEqual(0, shape.GetVariableVisibilityRule(mode).VRIndex);

        Assert.AreEqual(1, shape.GetEnumList().Count);
        // P_MODE's list is the only enum list, at index 1; P_SPEED has none, which gives -1.
        Assert.AreEqual(1, shape.GetVariableEnumIndex(mode));
        Assert.AreEqual(-1, shape.GetVariableEnumIndex(speed));
        Assert.AreEqual(2, shape.GetVariableDefaultValueI(mode));
        // Texts of language 0, looked up by P_SPEED's text ID.
        Assert.AreEqual("Speed", shape.GetText4Language(0)[shape.GetTextID(speed)]);
    }

    [Test]
    public void ReadApi_OlderFileWithTheFirstLanguageOff()
    {
        ShapeInterface_v2 si = SmallProject();
        si.mcxData.LanguageList.Add(new LanguageElement() { Code = "IT", Name = "Italiano", Checked = true });
        si.SetDescr(si.GetItemByName("P_MODE"), "IT", "Modo");
        // Italian is added and checked, then the first language is unchecked.
        si.mcxData.LanguageList[0].Checked = false;
        string f = TempFile("older.mcxs");
        Assert.IsTrue(si.SaveProject(f));
        // Singleline lets . span line breaks, so the whole GatewayData block goes and the file
        // looks older.
        File.WriteAllText(f, System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(f), "<GatewayData>.*</GatewayData>", "", System.Text.RegularExpressions.RegexOptions.Singleline));

        ShapeInterface shape = new ShapeInterface();
        Assert.IsTrue(shape.LoadFile(f));
        // The enum list asked for first collects the texts, in the one checked language, where
        // P_SPEED has none.
        Assert.AreEqual(1, shape.GetEnumList().Count);
        Assert.AreEqual(0, shape.GetText4Language(0).Count);
        // Language 1, Italian, holds P_MODE's text "Modo".
        CollectionAssert.Contains(shape.GetText4Language(1), "Modo");
        Assert.AreEqual("MNU_SET", shape.GetMenuHierarchy(true).SubItems[0].VariableName);
    }

    [Test]
    public void CopyMenu_KeepsLimits()
    {
        ShapeInterface_v2 src = SmallProject();
        TUIMenuItem speed = src.GetItemByName("P_SPEED");
        speed.Param.Min = "-5";
        // The dynamic maximum names P_MODE; the copy is expected to carry it in its Max.
        speed.DynamicMax = "P_MODE";

        ShapeInterface_v2 dst = ShapeInterface_v2.CreateNewMCXS();
        // Copies the source's MNU_SET menu with its parameters under the destination's root menu.
        ShapeInterface_v2.CopyMenu(src, src.GetItemByName("MNU_SET"), dst, dst.RootMenu, true, true, false);

        Parameter copy = dst.GetItemByName("P_SPEED").Param;
        Assert.AreEqual("-5", copy.Min);
        Assert.AreEqual("P_MODE", copy.Max);
    }
}
