/*
 * Excel jobs of the main window, run through frmOne's own handlers on a small project built in code:
 * Tools > Export Language File... / Import Language File... (frmImportExportLanguage) and
 * Tools > Export menu structure... The .xls files go through the Excel stand-in (over NPOI); the tests
 * read and edit them with NPOI. The modal dialogs (file dialog, language dialog, message boxes) are
 * driven by DialogDriver from a WinForms timer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MCXShape;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NUnit.Framework;

namespace MCXShape.Tests
{
    [TestFixture, Apartment(ApartmentState.STA)]
    public class ExcelTests
    {
        private string m_Dir;

        [SetUp]
        public void SetUp()
        {
            m_Dir = Path.Combine(Path.GetTempPath(), "ExcelTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_Dir);
        }

        [TearDown]
        public void TearDown()
        {
            Directory.Delete(m_Dir, true);
        }

        // ---- project -------------------------------------------------------------------------

        private static readonly string[] Codes = { "EN", "DE", "FR" };

        private static List<LanguageDescription> Texts(params string[] texts)
        {
            List<LanguageDescription> l = new List<LanguageDescription>();
            for (int i = 0; i < Codes.Length; i++)
                l.Add(new LanguageDescription { LanguageID = Codes[i], Description = texts[i] });
            return l;
        }

        private static IOFunction NotUsed(string define)
        {
            return new IOFunction { FunctionCode = "NO", FunctionDescription = "----------------", FunctionDefine = define,
                                    LanguageDescriptionList = Texts("----------------", "", "") };
        }

        /// <summary>
        /// English, German and French; main menu > Settings (Setpoint, Mode Off;On) > Service (Password);
        /// an alarm, a string and a digital input function. "#" marks a text not to translate.
        /// </summary>
        private static MCXShapeData MakeProject(MCXShapeData d)
        {
            d.LanguageList = new List<LanguageElement> {
                new LanguageElement { Code = "EN", Name = "English", Checked = true },
                new LanguageElement { Code = "DE", Name = "Deutsch" },
                new LanguageElement { Code = "FR", Name = "Francais" } };
            d.MenuList.Clear();
            d.MenuList.Add(new MenuElement { MenuID = 1, Label = "---", Description = "MAIN MENU", ParentID = 0, Enabled = true,
                                             LanguageDescriptionList = Texts("MAIN MENU", "HAUPTMENUE", "MENU PRINCIPAL") });
            d.MenuList.Add(new MenuElement { MenuID = 2, Label = "SET", Description = "Settings", ParentID = 1, Enabled = true,
                                             VariableName = "M_SET", SubItemsOrder = "P_SP;P_MODE",
                                             LanguageDescriptionList = Texts("Settings", "Einstellungen", "Reglages") });
            d.MenuList.Add(new MenuElement { MenuID = 3, Label = "SRV", Description = "Service", ParentID = 2, Enabled = true,
                                             VariableName = "M_SRV", SubItemsOrder = "P_PWD",
                                             LanguageDescriptionList = Texts("Service", "Wartung", "#") });
            d.ParamList.Clear();
            d.ParamList.Add(new Parameter { ParamID = 4, Label = "r01", Description = "Setpoint", VariableName = "P_SP",
                                            LanguageDescriptionList = Texts("Setpoint", "Sollwert", "Consigne"),
                                            LanguageTextValueList = Texts("", "", "") });
            d.ParamList.Add(new Parameter { ParamID = 5, Label = "r02", Description = "Mode", VariableName = "P_MODE", TextValues = "Off;On",
                                            LanguageDescriptionList = Texts("Mode", "Betriebsart", "Mode"),
                                            LanguageTextValueList = Texts("Off;On", "Aus;Ein", "Arret;Marche") });
            d.ParamList.Add(new Parameter { ParamID = 6, Label = "o01", Description = "Password", VariableName = "P_PWD",
                                            LanguageDescriptionList = Texts("Password", "Passwort", "Mot de passe"),
                                            LanguageTextValueList = Texts("", "", "") });
            d.AlarmList.Clear();
            d.AlarmList.Add(new Alarm { AlarmID = 7, Label = "A01", Description = "High temperature", VariableName = "A_HI",
                                        LanguageDescriptionList = Texts("High temperature", "Hohe Temperatur", "Temperature haute") });
            d.GeneralStringsInstance.AppStringList.Clear();
            d.GeneralStringsInstance.AppStringList.Add(new DescriptionStructure { CodeID = 1, Name = "Hello", VariableName = "S_HELLO",
                                        LanguageDescriptionList = Texts("Hello", "Hallo", "Bonjour") });
            d.DigitalInputInstance.DIFunctionList = new List<IOFunction> { NotUsed("DI_Not_Used"),
                new IOFunction { FunctionCode = "DOOR", FunctionDescription = "Door switch", FunctionDefine = "DI_Door",
                                 LanguageDescriptionList = Texts("Door switch", "Tuerkontakt", "Contact porte") } };
            d.AnalogInputInstance.AIFunctionList = new List<IOFunction> { NotUsed("AI_Not_Used") };
            d.DigitalOutputInstance.DOFunctionList = new List<IOFunction> { NotUsed("DO_Not_Used") };
            d.AnalogOutputInstance.AOFunctionList = new List<IOFunction> { NotUsed("AO_Not_Used") };
            return d;
        }

        private static object Field(frmOne f, string name)
        {
            return typeof(frmOne).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
        }

        private static void SetField(frmOne f, string name, object value)
        {
            typeof(frmOne).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(f, value);
        }

        private static void Click(frmOne f, string handler)
        {
            typeof(frmOne).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// The main window with the test project, saving into m_Dir and taking its templates from
        /// workDir (by default the test's folder, where the build copies them as beside the exe).
        /// </summary>
        private frmOne MakeMainWindow(string workDir = null)
        {
            frmOne f = new frmOne();
            MakeProject(f.mcxData);
            f.DrawMcxData();
            SetField(f, "m_CurrentCompilePath", m_Dir);
            SetField(f, "m_CurrentWorkDirectory", workDir ?? TestContext.CurrentContext.TestDirectory);
            return f;
        }

        private static string Cell(ISheet s, int row, int col)
        {
            IRow r = s.GetRow(row - 1);
            ICell c = r == null ? null : r.GetCell(col - 1);
            return c == null ? "" : c.ToString();
        }

        private static HSSFWorkbook Read(string file)
        {
            using (FileStream fs = File.OpenRead(file))
                return new HSSFWorkbook(fs);
        }

        // ---- dialogs -------------------------------------------------------------------------

        /// <summary>
        /// Answers the modal dialogs the handlers open, from a WinForms timer: a file dialog gets
        /// FileName, the language dialog gets only the languages in Languages checked and OK, a
        /// message box is noted in Messages and closed. After 30 s anything left open is cancelled,
        /// so a test never hangs.
        /// </summary>
        private sealed class DialogDriver : IDisposable
        {
            public string FileName;
            public string[] Languages = new string[0];
            public List<string> Messages = new List<string>();
            public List<string> OfferedLanguages;
            private readonly System.Windows.Forms.Timer m_Timer = new System.Windows.Forms.Timer();
            private readonly DateTime m_Start = DateTime.Now;

            public DialogDriver()
            {
                m_Timer.Interval = 200;
                m_Timer.Tick += Tick;
                m_Timer.Start();
            }

            private static IEnumerable<Control> All(Control c)
            {
                foreach (Control x in c.Controls)
                {
                    yield return x;
                    foreach (Control y in All(x))
                        yield return y;
                }
            }

            private void Tick(object sender, EventArgs e)
            {
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Visible && !(x is frmOne));
                if (form == null)
                    return;
                if ((DateTime.Now - m_Start).TotalSeconds > 30)
                {
                    Messages.Add("timeout: " + form.GetType().Name);
                    form.DialogResult = DialogResult.Cancel;
                    return;
                }
                if (form is frmImportExportLanguage)
                {
                    ListView lv = (ListView)All(form).First(x => x.Name == "listViewLanguages");
                    OfferedLanguages = lv.Items.Cast<ListViewItem>().Select(x => x.Text).ToList();
                    foreach (ListViewItem item in lv.Items)
                        item.Checked = Languages.Contains(item.Text);
                    Button ok = (Button)All(form).First(x => x.Name == "btnOk");
                    // Clicked after this tick returns: the timer does not tick again inside its own
                    // handler, and OK leads on to a message box.
                    m_Timer.Stop();
                    form.BeginInvoke((MethodInvoker)delegate { m_Timer.Start(); ok.PerformClick(); });
                }
                else if (form.GetType().FullName.Contains("MessageBox"))
                {
                    FieldInfo fi = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    Messages.Add(fi == null ? form.Text : (string)fi.GetValue(form));
                    form.DialogResult = DialogResult.OK;
                }
                else
                {
                    // Mono's file dialog: the file name box is its only ComboBox that takes text.
                    ComboBox name = All(form).OfType<ComboBox>().First(x => x.DropDownStyle == ComboBoxStyle.DropDown);
                    name.Text = FileName;
                    ((Button)form.AcceptButton).PerformClick();
                }
            }

            public void Dispose()
            {
                m_Timer.Stop();
                m_Timer.Dispose();
            }
        }

        // ---- language file -------------------------------------------------------------------

        /// <summary>
        /// Tools > Export Language File... with German and French chosen writes their texts into a
        /// copy of LanguageModule.xls; after the German texts are edited in the file and wiped from
        /// the project, Tools > Import Language File... with German chosen puts the edited texts back
        /// and leaves French alone.
        /// </summary>
        [Test]
        public void LanguageFile_ExportThenImport_RoundTripsChosenLanguages()
        {
            frmOne f = MakeMainWindow();
            string file = Path.Combine(m_Dir, "lang.xls");
            using (DialogDriver d = new DialogDriver { FileName = file, Languages = new[] { "Deutsch", "Francais" } })
            {
                Click(f, "ExportFiletoolStripMenuItem_Click");
                CollectionAssert.AreEqual(new[] { "Export completed!" }, d.Messages);
                CollectionAssert.AreEqual(new[] { "English", "Deutsch", "Francais" }, d.OfferedLanguages);
            }

            HSSFWorkbook wb = Read(file);
            ISheet menu = wb.GetSheet("Menu");
            Assert.AreEqual("Deutsch", Cell(menu, 1, 3));
            Assert.AreEqual("FR Description (max 21 characters)", Cell(menu, 2, 5));
            Assert.AreEqual("Variable name", Cell(menu, 2, 1));
            // Menu rows: main menu (named by the model on load), Settings, Service (French "#").
            Assert.AreEqual("MNU_ROOT|MAIN MENU|HAUPTMENUE|MENU PRINCIPAL", string.Join("|", Cell(menu, 3, 1), Cell(menu, 3, 2), Cell(menu, 3, 3), Cell(menu, 3, 5)));
            Assert.AreEqual("M_SRV|Service|Wartung|### DO NOT TRANSLATE ###", string.Join("|", Cell(menu, 5, 1), Cell(menu, 5, 2), Cell(menu, 5, 3), Cell(menu, 5, 5)));
            Assert.AreEqual("P_MODE|Betriebsart", Cell(wb.GetSheet("Parameters"), 4, 1) + "|" + Cell(wb.GetSheet("Parameters"), 4, 3));
            Assert.AreEqual("Off;On|Aus;Ein|Arret;Marche", Cell(wb.GetSheet("TextValues"), 3, 2) + "|" + Cell(wb.GetSheet("TextValues"), 3, 3) + "|" + Cell(wb.GetSheet("TextValues"), 3, 5));
            Assert.AreEqual("A_HI|Hohe Temperatur", Cell(wb.GetSheet("Alarms"), 3, 1) + "|" + Cell(wb.GetSheet("Alarms"), 3, 3));
            Assert.AreEqual("S_HELLO|Hello|Hallo", Cell(wb.GetSheet("Strings"), 3, 1) + "|" + Cell(wb.GetSheet("Strings"), 3, 2) + "|" + Cell(wb.GetSheet("Strings"), 3, 3));
            ISheet vio = wb.GetSheet("VirtualIO");
            Assert.AreEqual("DIGITAL INPUTS", Cell(vio, 4, 2));
            Assert.AreEqual("DI_Door|Tuerkontakt", Cell(vio, 6, 1) + "|" + Cell(vio, 6, 3));

            // The translator's edits: new German texts, an empty German cell, a French change.
            menu.GetRow(3).GetCell(2).SetCellValue("Parameter");
            wb.GetSheet("Parameters").GetRow(2).GetCell(2).SetCellValue("Sollwert neu");
            wb.GetSheet("TextValues").GetRow(2).GetCell(2).SetCellValue("Aus neu;Ein neu");
            wb.GetSheet("Alarms").GetRow(2).GetCell(2).SetCellValue("");
            wb.GetSheet("Parameters").GetRow(2).GetCell(4).SetCellValue("Consigne neuve");
            using (FileStream fs = new FileStream(file, FileMode.Create))
                wb.Write(fs, false);

            MCXShapeData data = f.mcxData;
            data.MenuList[1].LanguageDescriptionList[1].Description = "";
            data.ParamList[0].LanguageDescriptionList[1].Description = "";
            using (DialogDriver d = new DialogDriver { FileName = file, Languages = new[] { "Deutsch" } })
            {
                Click(f, "ImportFiletoolStripMenuItem_Click");
                CollectionAssert.AreEqual(new[] { "Import completed!" }, d.Messages);
                CollectionAssert.AreEqual(new[] { "Deutsch", "Francais" }, d.OfferedLanguages);
            }
            data = f.mcxData;
            Assert.AreEqual("Parameter", data.MenuList[1].LanguageDescriptionList[1].Description);
            Assert.AreEqual("Sollwert neu", data.ParamList[0].LanguageDescriptionList[1].Description);
            Assert.AreEqual("Consigne", data.ParamList[0].LanguageDescriptionList[2].Description);
            Assert.AreEqual("Aus neu;Ein neu", data.ParamList[1].LanguageTextValueList[1].Description);
            Assert.AreEqual("Hohe Temperatur", data.AlarmList[0].LanguageDescriptionList[1].Description);
            Assert.AreEqual("#", data.MenuList[2].LanguageDescriptionList[2].Description);
        }

        /// <summary>
        /// A language file whose Alarms sheet has lost its language columns is reported as invalid;
        /// the other sheets are still read.
        /// </summary>
        [Test]
        public void LanguageFile_ImportSheetWithoutLanguageColumn_ReportsInvalidFormat()
        {
            frmOne f = MakeMainWindow();
            string file = Path.Combine(m_Dir, "lang.xls");
            using (new DialogDriver { FileName = file, Languages = new[] { "Deutsch" } })
                Click(f, "ExportFiletoolStripMenuItem_Click");
            HSSFWorkbook wb = Read(file);
            wb.GetSheet("Alarms").GetRow(1).RemoveCell(wb.GetSheet("Alarms").GetRow(1).GetCell(2));
            wb.GetSheet("Strings").GetRow(2).GetCell(2).SetCellValue("Servus");
            using (FileStream fs = new FileStream(file, FileMode.Create))
                wb.Write(fs, false);

            using (DialogDriver d = new DialogDriver { FileName = file, Languages = new[] { "Deutsch" } })
            {
                Click(f, "ImportFiletoolStripMenuItem_Click");
                CollectionAssert.AreEqual(new[] { "Import error. Invalid file format!" }, d.Messages);
            }
            Assert.AreEqual("Servus", f.mcxData.GeneralStringsInstance.AppStringList[0].LanguageDescriptionList[1].Description);
        }

        /// <summary>
        /// A text file named .xls opens as text, as in Excel, and the program's own check reports it;
        /// no language is offered for the import.
        /// </summary>
        [Test]
        public void LanguageFile_ImportTextFile_ReportsInvalidFormat()
        {
            frmOne f = MakeMainWindow();
            string file = Path.Combine(m_Dir, "x.xls");
            File.WriteAllText(file, "not a workbook\nsecond line\n");
            using (DialogDriver d = new DialogDriver { FileName = file, Languages = new string[0] })
            {
                Click(f, "ImportFiletoolStripMenuItem_Click");
                Assert.AreEqual("Import error. Invalid file format!", d.Messages[0]);
                CollectionAssert.IsEmpty(d.OfferedLanguages);
            }
        }

        // ---- menu structure ------------------------------------------------------------------

        /// <summary>
        /// Tools > Export menu structure... fills a copy of MenuStructure.xls from row 3, one column
        /// further right per menu level, parameters as "label - description".
        /// </summary>
        [Test]
        public void MenuStructure_Export_WritesTreeByLevel()
        {
            frmOne f = MakeMainWindow();
            string file = Path.Combine(m_Dir, "menu.xls");
            using (DialogDriver d = new DialogDriver { FileName = file })
            {
                Click(f, "ExportMenutoolStripMenuItem_Click");
                CollectionAssert.AreEqual(new[] { "Export completed!" }, d.Messages);
            }

            ISheet s = Read(file).GetSheet("Menu");
            Assert.AreEqual("Menu structure", Cell(s, 1, 1));
            List<string> rows = new List<string>();
            for (int r = 3; r <= s.LastRowNum + 1; r++)
                rows.Add(string.Join("|", Enumerable.Range(1, 4).Select(c => Cell(s, r, c))).TrimEnd('|'));
            CollectionAssert.AreEqual(new[] { "Settings", "|r01 - Setpoint", "|r02 - Mode", "|Service", "||o01 - Password" }, rows);
        }

        /// <summary>
        /// Without MenuStructure.xls in the program's folder the export stops before asking for a file.
        /// </summary>
        [Test]
        public void MenuStructure_ExportWithoutTemplate_Refuses()
        {
            frmOne f = MakeMainWindow(m_Dir);
            using (DialogDriver d = new DialogDriver { FileName = Path.Combine(m_Dir, "menu.xls") })
            {
                Click(f, "ExportMenutoolStripMenuItem_Click");
                CollectionAssert.AreEqual(new[] { "Error: file " + m_Dir + "\\MenuStructure.xls not found!" }, d.Messages);
            }
            CollectionAssert.IsEmpty(Directory.GetFiles(m_Dir));
        }
    }
}
