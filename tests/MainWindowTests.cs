/*
 * Drives the main window's File and View menus end to end. Each test builds a frmOne and fills it
 * from a saved project or from AddMenuAndParams, then clicks menu items or calls private handlers
 * by reflection. It asserts on the grid, the project data and the files in a per-test temp folder.
 * SetUp swaps in a fresh TGlobalConfig, and TearDown restores the config, the current directory
 * and CommandLineMode, disposes every timer and deletes the folder. A modal dialog blocks the
 * calling thread, so Answer arms a WinForms timer before the click; its ticks run inside the
 * dialog's message loop and close it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MCXShape;
using NUnit.Framework;

namespace MCXShape.Tests
{
    /// <summary>
    /// The main window's File and View jobs, run through frmOne's handlers and the methods they call.
    /// </summary>
    [TestFixture, Apartment(System.Threading.ApartmentState.STA)]
    public class MainWindowTests
    {
        /// <summary>
        /// Lets Call and Get reach private and public instance members of frmOne alike; static
        /// members are not matched.
        /// </summary>
        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
        /// <summary>
        /// Unique per test through the GUID, so saved projects and backups from one test never meet
        /// another's.
        /// </summary>
        string m_Dir;
        /// <summary>
        /// Program.GlobalConfig and the current directory are process-wide, so SetUp keeps them
        /// here and TearDown puts them back.
        /// </summary>
        TGlobalConfig m_SavedConfig;
        string m_SavedCurrentDir;
        /// <summary>
        /// Static so the Start test can also add to it; TearDown disposes every timer listed,
        /// including one whose dialog never appeared and which is still ticking.
        /// </summary>
        static List<Timer> m_Timers = new List<Timer>();

        [SetUp]
        public void SetUp()
        {
            // The "N" format gives 32 hex digits without dashes, so the folder name has no
            // separators.
            m_Dir = Path.Combine(Path.GetTempPath(), "MainWindowTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_Dir);
            m_SavedConfig = Program.GlobalConfig;
            m_SavedCurrentDir = Environment.CurrentDirectory;
            // A fresh config keeps the MRU list and View choices of the user or an earlier test
            // out; the View tests assert from its defaults.
            Program.GlobalConfig = new TGlobalConfig();
            // Reset here and again in TearDown, so each test starts in the same mode whatever the
            // one before left.
            Program.CommandLineMode = false;
        }

        [TearDown]
        public void TearDown()
        {
            // A timer left running could answer a dialog in the next test; Dispose stops it first.
            foreach (Timer t in m_Timers) t.Dispose();
            m_Timers.Clear();
            Program.GlobalConfig = m_SavedConfig;
            Environment.CurrentDirectory = m_SavedCurrentDir;
            Program.CommandLineMode = false;
            // Errors such as a file still held open are swallowed, so cleanup never hides the
            // test's own outcome.
            try { Directory.Delete(m_Dir, true); } catch (Exception) { }
        }

        /// <summary>
        /// Reflection wraps any exception thrown inside the method in TargetInvocationException;
        /// rethrowing the inner one lets the real failure reach NUnit. An unknown name makes
        /// GetMethod return null, and the call then fails with NullReferenceException.
        /// </summary>
        static object Call(frmOne f, string name, params object[] args)
        {
            try { return typeof(frmOne).GetMethod(name, Any).Invoke(f, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        /// <summary>
        /// Fits handlers with the (sender, EventArgs) signature; sender is null unless given, so
        /// the handler must not rely on it.
        /// </summary>
        static void Click(frmOne f, string handler, object sender = null)
        {
            Call(f, handler, sender, EventArgs.Empty);
        }

        /// <summary>
        /// A wrong type argument fails at the cast with InvalidCastException, and an unknown field
        /// name fails on the null FieldInfo.
        /// </summary>
        static T Get<T>(frmOne f, string field)
        {
            return (T)typeof(frmOne).GetField(field, Any).GetValue(f);
        }

        static MCXShapeData Data(frmOne f) { return Get<MCXShapeData>(f, "mcxData"); }

        /// <summary>
        /// The form's new project plus one menu holding two parameters: "P1", and "P2", which
        /// depends on a define that is off and has its enabling locked.
        /// </summary>
        static void AddMenuAndParams(frmOne f)
        {
            MCXShapeData d = Data(f);
            MenuElement m = new MenuElement();
            // The parameters below use ParentID 2 to sit under this menu, which hangs from
            // ParentID 1.
            m.MenuID = 2; m.ParentID = 1; m.Label = "M1"; m.Description = "Menu one"; m.Enabled = true;
            // One text for each language of the project, so every language column has a value.
            AddTexts(f, m.LanguageDescriptionList, m.Description);
            d.MenuList.Add(m);
            DefineElement def = new DefineElement();
            // The define is off while P2 depends on it, so the View tests expect P2, and not P1,
            // to be shown as unused.
            def.Name = "OPT_A"; def.Value = "1"; def.Description = "Option A"; def.Enabled = false; def.Available = true;
            d.DefineList.Add(def);
            for (int i = 1; i <= 2; i++)
            {
                Parameter p = new Parameter();
                p.ParamID = i; p.ParentID = 2; p.Label = "P" + i; p.Description = "Param " + i;
                p.VariableName = "par" + i; p.DefaultValue = "0"; p.Min = "0"; p.Max = "10"; p.Unit = "";
                AddTexts(f, p.LanguageDescriptionList, p.Description);
                // Only P2 is dependent and locked; View_LockedParameters expects the highlight on
                // its row alone.
                if (i == 2) { p.Dependence = "OPT_A"; p.EnablingLocked = true; }
                d.ParamList.Add(p);
            }
            // Rebuilds the grid from the data, so ParamRow finds rows for the new parameters.
            f.DrawMcxData();
        }

        static void AddTexts(frmOne f, List<LanguageDescription> list, string text)
        {
            // An empty LanguageList adds no texts; the code for each index comes from the form's
            // private GetLanguageCode.
            for (int i = 0; i < Data(f).LanguageList.Count; i++)
            {
                LanguageDescription ld = new LanguageDescription();
                ld.LanguageID = (string)Call(f, "GetLanguageCode", i);
                ld.Description = text;
                list.Add(ld);
            }
        }

        frmOne NewForm()
        {
            frmOne f = new frmOne();
            // Creates the window handles without showing the form; tests that need it visible call
            // Show themselves.
            f.CreateControl();
            return f;
        }

        /// <summary>
        /// Answers the next dialog that handle accepts (handle returns true), from a timer that runs
        /// inside the dialog's message loop. Returns the names of the forms answered.
        /// </summary>
        static List<string> Answer(Func<Form, bool> handle)
        {
            // Returned empty and filled only later, when the blocking call's message loop runs the
            // ticks, so callers read it after that call returns.
            List<string> answered = new List<string>();
            Timer t = new Timer();
            m_Timers.Add(t);
            // The timer polls every 100 ms until a dialog accepted by handle turns up.
            t.Interval = 100;
            t.Tick += delegate
            {
                // A copy, because handle may close a form and so change OpenForms during the loop;
                // the main window and hidden forms are never offered.
                foreach (Form form in new List<Form>(Application.OpenForms.Cast<Form>()))
                    if (!(form is frmOne) && form.Visible && handle(form))
                    {
                        answered.Add(form.GetType().Name + ": " + form.Text);
                        // Stops after the first answer, so each Answer handles exactly one dialog;
                        // setting DialogResult on a modal form closes it.
                        t.Stop();
                        return;
                    }
            };
            t.Start();
            return answered;
        }

        /// <summary>
        /// A project saved by the program, with one menu and two parameters.
        /// </summary>
        string MakeProject(string name)
        {
            // Saved through the program's own SaveProjectFile, then the form is disposed, so every
            // test loads the file into a fresh window.
            frmOne f = NewForm();
            AddMenuAndParams(f);
            string file = Path.Combine(m_Dir, name);
            f.SaveProjectFile(file);
            f.Dispose();
            return file;
        }

        static DataGridViewRow ParamRow(frmOne f, int paramID)
        {
            // Rows carry their ParamID as an int Tag; with no match the result is null, and the
            // caller's Cells access then fails.
            foreach (DataGridViewRow r in f.dataGridViewParam.Rows)
                if (r.Tag is int && (int)r.Tag == paramID) return r;
            return null;
        }

        /// <summary>
        /// New Project is offered on a developer's project (a .cbp file beside it); it asks first.
        /// </summary>
        [Test, Timeout(60000)]
        public void NewProject_ReplacesTheOpenProject()
        {
            string file = MakeProject("a.mcxs");
            // An empty .cbp beside the project makes it a developer's project, for which the
            // summary says New Project is offered.
            File.WriteAllText(Path.Combine(m_Dir, "a.cbp"), "");
            frmOne f = NewForm();
            // Every test treats a return of 0 as a successful load.
            Assert.AreEqual(0, f.LoadProjectFile(file));
            ToolStripMenuItem item = Get<ToolStripMenuItem>(f, "newProjectToolStripMenuItem");
            Assert.IsTrue(item.Enabled);

            // Answers the first dialog, the confirmation question, with Yes.
            List<string> answered = Answer(form => { form.DialogResult = DialogResult.Yes; return true; });
            item.PerformClick();

            Assert.AreEqual(1, answered.Count);
            // An empty CurrentMCXSFile means the new project has no file yet.
            Assert.AreEqual("", f.CurrentMCXSFile);
            Assert.IsNull(Data(f).ParamList.Find(p => p.Label == "P1"));
            Assert.IsFalse(f.dataGridViewParam.Rows.Cast<DataGridViewRow>().Any(r => "P1".Equals(r.Cells[0].Value)));
        }

        [Test]
        public void Open_CurrentFormat_ShowsTheProjectUnchanged()
        {
            string file = MakeProject("a.mcxs");
            frmOne f = NewForm();

            // Loading a file just saved by the program is expected to need no conversion or
            // dialog.
            Assert.AreEqual(0, f.LoadProjectFile(file));

            Assert.AreEqual(file, f.CurrentMCXSFile);
            Assert.AreEqual("P1", ParamRow(f, 1).Cells[0].Value);
            // Right after a load, with no edits, the project reports nothing to save.
            Assert.IsFalse(f.CheckIfYouNeedToSaveMcxs(), "an unchanged project needs no saving");
        }

        [Test, Timeout(60000)]
        public void Open_OlderFormat_IsConvertedAfterABackup()
        {
            frmOne f = NewForm();
            AddMenuAndParams(f);
            MenuElement group = new MenuElement();
            group.MenuID = 50; group.Label = "SV"; group.Description = "Status";
            Data(f).StatusVarGroupList.Add(group);
            Parameter sv = new Parameter();
            sv.ParamID = 1; sv.ParentID = 50; sv.Label = "S1"; sv.Description = "Status one"; sv.VariableName = "sv1";
            AddTexts(f, sv.LanguageDescriptionList, sv.Description);
            Data(f).StatusVarList.Add(sv);
            // Set before writing, so the stored file declares itself as version 2.90.00.
            Data(f).McxShapeVersion = "2.90.00";
            string file = Path.Combine(m_Dir, "old.mcxs");
            // Written through the private SaveClassToXml, which stores the data as it stands,
            // status vars included.
            Call(f, "SaveClassToXml", file);

            frmOne f2 = NewForm();
            // Only frmOldVersionCheck is answered; any other dialog stays open until the 60-second
            // Timeout fails the test.
            List<string> answered = Answer(form => { if (!(form is frmOldVersionCheck)) return false; form.DialogResult = DialogResult.Yes; return true; });
            Assert.AreEqual(0, f2.LoadProjectFile(file));

            Assert.AreEqual(1, answered.Count, "the older-version question");
            // The backup takes the original name plus "_V2": old.mcxs gives old_V2.mcxs.
            Assert.IsTrue(File.Exists(Path.Combine(m_Dir, "old_V2.mcxs")), "backup of the original");
            Parameter converted = Data(f2).ParamList.Find(p => p.Label == "S1");
            Assert.IsNotNull(converted, "status var turned into a parameter");
            Assert.IsTrue(converted.StatusVarSelected);
            Assert.IsTrue(f2.CheckIfYouNeedToSaveMcxs(), "the converted project is offered for saving");

            // Saved as a new file, it opens again without being offered for conversion.
            string saved = Path.Combine(m_Dir, "converted.mcxs");
            f2.SaveProjectFile(saved);
            // Cancels any dialog at all; if none appears the list stays empty and TearDown
            // disposes the timer.
            List<string> asked = Answer(form => { form.DialogResult = DialogResult.Cancel; return true; });
            Assert.AreEqual(0, NewForm().LoadProjectFile(saved));
            CollectionAssert.IsEmpty(asked, "no conversion question");
            // No backup beside the resaved file shows that no conversion ran on it.
            Assert.IsFalse(File.Exists(Path.Combine(m_Dir, "converted_V2.mcxs")));
        }

        [Test]
        public void Save_WritesTheEditsToTheOpenFile()
        {
            string file = MakeProject("a.mcxs");
            frmOne f = NewForm();
            f.LoadProjectFile(file);
            // Editing the text box alone is what marks the project as changed.
            Get<TextBox>(f, "textBoxAppName").Text = "Renamed";

            // The Save handler is called directly with a null sender.
            Click(f, "saveToolStripMenuItem_Click");

            // Checks the raw XML, so the edit has reached the file on disk and not only the form.
            StringAssert.Contains("<AppName>Renamed</AppName>", File.ReadAllText(file));
            Assert.IsFalse(f.CheckIfYouNeedToSaveMcxs());
        }

        [Test]
        public void SaveAs_WritesANewFileAndKeepsTheOld()
        {
            string file = MakeProject("a.mcxs");
            string copy = Path.Combine(m_Dir, "b.mcxs");
            frmOne f = NewForm();
            f.LoadProjectFile(file);
            Get<TextBox>(f, "textBoxAppName").Text = "Other";

            // Saved to a second path, so the file that was opened should keep its old content.
            f.SaveProjectFile(copy);

            StringAssert.Contains("<AppName>Other</AppName>", File.ReadAllText(copy));
            // "MCXApp" is the name the project had before the edit.
            StringAssert.Contains("<AppName>MCXApp</AppName>", File.ReadAllText(file));
            frmOne f2 = NewForm();
            Assert.AreEqual(0, f2.LoadProjectFile(copy));
            Assert.AreEqual("P2", ParamRow(f2, 2).Cells[0].Value);
        }

        [Test]
        public void RecentProjects_MenuOpensTheFile()
        {
            string file = MakeProject("a.mcxs");
            // Put into the config before frmOne_Load, which builds the Recent menu from it.
            Program.GlobalConfig.MRUFiles.AddFile(file);
            frmOne f = NewForm();
            Click(f, "frmOne_Load");

            ToolStripMenuItem recent = Get<ToolStripMenuItem>(f, "mnuRecentFiles");
            // One MRU entry gives exactly one menu item.
            Assert.AreEqual(1, recent.DropDownItems.Count);
            recent.DropDownItems[0].PerformClick();

            Assert.AreEqual(file, f.CurrentMCXSFile);
            Assert.AreEqual("P1", ParamRow(f, 1).Cells[0].Value);
        }

        [Test, Timeout(60000)]
        public void Start_OpensTheCommandLineProjectWithTheUsersSettings()
        {
            string older = MakeProject("a.mcxs");
            string file = MakeProject("b.mcxs");
            string oldConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            // ApplicationData follows XDG_CONFIG_HOME on Unix platforms, so the user's config is
            // read from and written to m_Dir rather than the real profile.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", m_Dir);
            // Worked out after the variable is set, so the path lies under m_Dir: ApplicationData,
            // then ProgramName, then MCXShapeGlobalConfig.xml.
            string configFile = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Program.ProgramName), "MCXShapeGlobalConfig.xml");
            TGlobalConfig config = new TGlobalConfig();
            config.MRUFiles.AddFile(older);
            config.ShowMLColumn = false;
            LandeTec.Utils.EnsureFilePathExist(configFile);
            // Written before Main starts, with the older project in the MRU list and the
            // multilanguage column off, so Main must read it.
            LandeTec.Utils.SaveXMLParams(configFile, config);

            string opened = null, recent = null;
            bool mlShown = true;
            Timer t = new Timer();
            m_Timers.Add(t);
            t.Interval = 100;
            // Polls until Main has shown its window, records what it opened and displays, then
            // exits, which ends Main's message loop.
            t.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                    if (form is frmOne && form.Visible)
                    {
                        t.Stop();
                        frmOne f = (frmOne)form;
                        opened = f.CurrentMCXSFile;
                        Get<ToolStripMenuItem>(f, "MenuFile").ShowDropDown();
                        ToolStripMenuItem menu = Get<ToolStripMenuItem>(f, "mnuRecentFiles");
                        recent = string.Join(";", menu.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
                        // The first language column's visibility shows whether the saved
                        // ShowMLColumn choice was applied.
                        mlShown = f.dataGridViewParam.Columns[Get<int>(f, "m_ParamFirstLanguageCol")].Visible;
                        Get<ToolStripMenuItem>(f, "MenuFile").HideDropDown();
                        Click(f, "exitToolStripMenuItem_Click");
                        return;
                    }
            };
            t.Start();
            try
            {
                // Main is private and static and takes the command-line arguments; the project
                // file is the only argument.
                Assert.AreEqual(0, typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[] { file } }));
            }
            finally
            {
                // Restored in finally, so a throwing Main still leaves the environment as it was.
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfigHome);
            }

            Assert.AreEqual(file, opened);
            // The file opened from the command line goes ahead of the older entry: "b.mcxs;a.mcxs"
            // with full paths.
            Assert.AreEqual(file + ";" + older, recent);
            Assert.IsFalse(mlShown, "the user's View choice applies");
            // Read back from disk, so it checks what Main saved on exit, not the in-memory list.
            CollectionAssert.AreEqual(new[] { file, older }, LandeTec.Utils.LoadXMLParams<TGlobalConfig>(configFile).MRUFiles.Files, "settings saved at the end");
        }

        [Test, Timeout(60000)]
        public void Exit_AsksToSaveAChangedProjectAndSaves()
        {
            string file = MakeProject("a.mcxs");
            frmOne f = NewForm();
            f.LoadProjectFile(file);
            // Shown so the exit handler runs against a visible window.
            f.Show();
            Get<TextBox>(f, "textBoxAppName").Text = "Changed";

            // Yes to the save question should write the changed name into the open file.
            List<string> answered = Answer(form => { form.DialogResult = DialogResult.Yes; return true; });
            Click(f, "exitToolStripMenuItem_Click");

            Assert.AreEqual(1, answered.Count, "the save question");
            StringAssert.Contains("<AppName>Changed</AppName>", File.ReadAllText(file));
        }

        [Test, Timeout(60000)]
        public void Exit_UnchangedOrEmpty_DoesNotAsk()
        {
            frmOne f = NewForm();
            f.LoadProjectFile(MakeProject("a.mcxs"));
            f.Show();
            // Any dialog would be answered No and recorded; an empty list proves none was shown.
            List<string> answered = Answer(form => { form.DialogResult = DialogResult.No; return true; });
            Click(f, "exitToolStripMenuItem_Click");
            // The message lists any forms that were answered, to show which dialog appeared.
            Assert.AreEqual(0, answered.Count, string.Join(", ", answered));
        }

        [Test, Timeout(60000)]
        public void Exit_NeverSavedProject_Asks()
        {
            frmOne f = NewForm();
            // Content added but never saved, so there is no file and the project must be offered
            // for saving.
            AddMenuAndParams(f);
            f.Show();
            List<string> answered = Answer(form => { form.DialogResult = DialogResult.No; return true; });
            Click(f, "exitToolStripMenuItem_Click");
            Assert.AreEqual(1, answered.Count);
        }

        [Test]
        public void View_MultilanguageColumns()
        {
            frmOne f = NewForm();
            f.LoadProjectFile(MakeProject("a.mcxs"));
            // Index of the first language column, read from a private field.
            int col = Get<int>(f, "m_ParamFirstLanguageCol");
            Assert.IsTrue(f.dataGridViewParam.Columns[col].Visible);

            // The same click flips both the stored choice and the column's visibility.
            Get<ToolStripMenuItem>(f, "mnuShowMLColumns").PerformClick();

            Assert.IsFalse(Program.GlobalConfig.ShowMLColumn);
            Assert.IsFalse(f.dataGridViewParam.Columns[col].Visible);
        }

        [Test]
        public void View_UnusedParamsGrayedOrHidden()
        {
            frmOne f = NewForm();
            f.LoadProjectFile(MakeProject("a.mcxs"));
            f.Show();
            TabControl tabs = Get<TabControl>(f, "tabControlMcx");
            // The Menu tab is brought to the front and DoEvents lets the switch take effect before
            // the View items are clicked.
            tabs.SelectedTab = Get<TabPage>(f, "tabPageMenu");
            Application.DoEvents();

            Get<ToolStripMenuItem>(f, "mnuShowUnusedParamsGrayed").PerformClick();
            // P2 depends on the define that is off, so it is drawn in the disabled style, while P1
            // is not.
            Assert.AreEqual(TColorTheme.ColorTheme.DisabledParamStyle.ForeColor, ParamRow(f, 2).DefaultCellStyle.ForeColor);
            Assert.AreNotEqual(TColorTheme.ColorTheme.DisabledParamStyle.ForeColor, ParamRow(f, 1).DefaultCellStyle.ForeColor);

            Get<ToolStripMenuItem>(f, "mnuHideUnusedParams").PerformClick();
            Assert.IsFalse(ParamRow(f, 2).Visible);
            Assert.IsTrue(ParamRow(f, 1).Visible);
            // Hiding unused parameters unchecks the grayed option, so the two choices exclude each
            // other.
            Assert.IsFalse(Get<ToolStripMenuItem>(f, "mnuShowUnusedParamsGrayed").Checked);
        }

        [Test]
        public void View_LockedParameters()
        {
            frmOne f = NewForm();
            f.LoadProjectFile(MakeProject("a.mcxs"));
            // Column 9 of a row is where a locked parameter gets the Bisque highlight; before the
            // option is turned on, no row has it.
            Assert.AreNotEqual(System.Drawing.Color.Bisque, ParamRow(f, 2).Cells[9].Style.BackColor);

            Get<ToolStripMenuItem>(f, "mnuShowLockedParameters").PerformClick();

            Assert.IsTrue(Program.GlobalConfig.ShowLockedParameters);
            // Only P2 has EnablingLocked, so only its cell turns Bisque.
            Assert.AreEqual(System.Drawing.Color.Bisque, ParamRow(f, 2).Cells[9].Style.BackColor);
            Assert.AreNotEqual(System.Drawing.Color.Bisque, ParamRow(f, 1).Cells[9].Style.BackColor);
        }

        [Test, Timeout(60000)]
        public void View_ShowHideColumns_KeepsTheChoice()
        {
            frmOne f = NewForm();
            f.LoadProjectFile(MakeProject("a.mcxs"));
            f.Show();
            DataGridViewColumn first = null;
            // The leftmost visible column by DisplayIndex; the dialog is expected to list it as
            // item 0.
            foreach (DataGridViewColumn c in f.dataGridViewParam.Columns)
                if (c.Visible && (first == null || c.DisplayIndex < first.DisplayIndex)) first = c;

            List<string> answered = Answer(form =>
            {
                if (!(form is LandeTec.frmDataGridShowHideColumn)) return false;
                CheckedListBox list = (CheckedListBox)form.Controls["lstColumns"];
                // Unchecking item 0 hides that first column.
                list.SetItemChecked(0, false);
                form.DialogResult = DialogResult.OK;
                return true;
            });
            Get<ToolStripMenuItem>(f, "mnuShowHideColumn").PerformClick();

            Assert.AreEqual(1, answered.Count);
            // The choice is stored in the config by column name.
            CollectionAssert.AreEqual(new[] { first.Name }, Program.GlobalConfig.ParamsHiddenColumns);
            // A redraw reapplies ParamsHiddenColumns, so the column stays hidden.
            f.DrawMcxData();
            Assert.IsFalse(first.Visible, "hidden again after a redraw");
        }
    }
}
