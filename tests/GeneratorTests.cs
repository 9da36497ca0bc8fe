/*
 * Builds one small two-language project through ShapeInterface_v2, saves it, then runs the
 * old-family Conversion or the new-family GenerateAGF into a per-test temp folder and checks
 * fragments of the C tables, language resources, gateway files and zipped packages they write.
 * BuildProject must run before Convert or GenerateTemplate, because both read the saved model and
 * its Modbus indexes. The folder in m_Dir and the static Program.CommandLineMode are the only
 * state the tests share, and both are reset around each test. The ED4 test renames dvmcc.exe in
 * the program folder and renames it back in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Text.RegularExpressions;
using LandeTec;
using MCXShape;
using NUnit.Framework;

namespace MCXShape.Tests
{
    /// <summary>
    /// The C generators (old and new family) and the template and package writers of
    /// "Generate and Compile", run on one small project built in code.
    /// </summary>
    [TestFixture, Apartment(System.Threading.ApartmentState.STA)]
    public class GeneratorTests
    {
        /// <summary>
        /// Fresh temp folder per test; every generator and package writer puts its output under it,
        /// so no test reads another test's files.
        /// </summary>
        string m_Dir;

        [SetUp]
        public void SetUp()
        {
            // The "N" format gives the GUID as 32 hex digits without hyphens, so the folder name
            // is unique and has no separators.
            m_Dir = Path.Combine(Path.GetTempPath(), "GeneratorTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_Dir);
            // CommandLineMode is static and outlives a test, so it starts each test false even if
            // an earlier run left it true.
            Program.CommandLineMode = false;
        }

        [TearDown]
        public void TearDown()
        {
            // Reset here too, because the ED4 test sets it true and may end on a failed assert.
            Program.CommandLineMode = false;
            // Any failure to delete the folder is swallowed, so cleanup cannot replace the test's
            // own result with an exception.
            try { Directory.Delete(m_Dir, true); } catch (Exception) { }
        }

        /// <summary>
        /// A project in two languages (EN, IT) on an MCX08M: a menu with a parameter, a parameter
        /// showing a named enum and a status variable, an alarm, and I/O: AI pin 1 the probe, AO
        /// pin 2 the fan (pin 1 unused), DI pin 1 the door, DO pin 1 the compressor. The AI
        /// function before the probe depends on a define that is off. Saved once through the
        /// program, as Generate and Compile does first, which fills the automatic items. Parameters
        /// without an enum have TextValues "", as the main window's grid leaves them.
        /// </summary>
        MCXShapeData BuildProject(ConversionTypeEnum type)
        {
            MCXShapeData d = new MCXShapeData();
            d.McxShapeVersion = TProgramInfo.GetProgramVersionString();
            d.AppName = "GenTest";
            d.AppVersion = "1.02";
            d.AppID = "42";
            d.AppDescription = "Generator test";
            d.MCXModel = "mcx08m";
            d.MCXExpansion = "NO";
            d.ApplicationTypeE = type;
            d.Multilanguages = true;
            d.MultilanguagesConversionType = 2;
            // NetBiter later finds STS_ROOM at address 2001, one above this base, while the
            // setpoint parameter lands at 3001.
            d.BaseStatusVarIndex = 2000;
            d.BaseAlarmIndex = 1000;
            d.BaseAIIndex = 100;
            d.BaseAOIndex = 200;
            d.BaseDIIndex = 300;
            d.BaseDOIndex = 400;
            d.Enums = new List<TEnum>();
            d.AvailableDITypeList = new List<IOType>();
            d.AvailableDOTypeList = new List<IOType>();
            d.LanguageList.Add(new LanguageElement { Code = "EN", Name = "English", Checked = true });
            d.LanguageList.Add(new LanguageElement { Code = "IT", Name = "Italiano", Checked = true });
            // OPT_AUX is available but disabled; AI_AUX is made dependent on it below, which is
            // how the old generator's table comes to leave AI_AUX out.
            d.DefineList.Add(new DefineElement { Name = "OPT_AUX", Value = "1", Description = "Aux probe", Enabled = false, Available = true });
            d.MenuList.Add(new MenuElement { MenuID = 1, VariableName = "MNU_MAIN", Label = "Main", Description = "Main menu", Enabled = true });
            d.AvailableAITypeList.Add(new IOType(1, "NTC", "AI_NTC") { BasicTypeID = 1 });
            d.AvailableAITypeList.Add(new IOType(6, "PT1000", "AI_PT1000") { BasicTypeID = 6 });
            d.AvailableAOTypeList.Add(new IOType(8, "0-10V", "AO_0_10V") { BasicTypeID = 0x28 });
            d.GatewayData = new GatewayConfig
            {
                EnableNetBiterFileSaving = true, EnableCanRs485FileSaving = true, EnableEWONFileSaving = true,
                EnableLonWorksFileSaving = true, EnableWebFileSaving = true, EnableApplicationModelFileSaving = true,
                EnableEdfFileSaving = true, EnableBACnetFileSaving = true,
                EDFDeviceSpecificTagList = new List<EDFTagListItem> { new EDFTagListItem { TagName = "MODEL", VarList = "084B9999" } },
            };
            // This product code differs from the MODEL tag 084B9999, so the ED4 test can tell the
            // package built for it from the one built for the tag.
            d.ProductCodes = new List<TProductCodeInfo> { new TProductCodeInfo { ProductCode = "084B1234" } };

            // Index is zero-based: index 0 is pin 1.
            d.AnalogInputInstance.AIConfigList.Add(new AnalogInputConfig { Index = 0, VariableName = "AI_ROOM", TypeCode = "AI_NTC" });
            // Keeps AO pin 1 free, so AO_FAN sits at index 1, pin 2, which gives the gateway
            // address 200 + 2 = 202 asserted later.
            d.AnalogOutputInstance.AOConfigList.Add(new AnalogOutputConfig { Index = 0, VariableName = "AO_Not_Used" });
            d.AnalogOutputInstance.AOConfigList.Add(new AnalogOutputConfig { Index = 1, VariableName = "AO_FAN", TypeCode = "AO_0_10V" });
            d.DigitalInputInstance.DIConfigList.Add(new DigitalIOConfig { Index = 0, VariableName = "DI_DOOR" });
            d.DigitalOutputInstance.DOConfigList.Add(new DigitalIOConfig { Index = 0, VariableName = "DO_COMP" });

            // The calls below change d itself, which the later lookups into d's function,
            // parameter and alarm lists rely on.
            ShapeInterface_v2 s = ShapeInterface_v2.LoadData(d);
            // I/O functions, numbered by their place; the first of each list is the "not used" one.
            foreach (string name in new[] { "AI_Not_Used", "AI_AUX", "AI_ROOM", "AO_Not_Used", "AO_FAN", "DI_Not_Used", "DI_DOOR", "DO_Not_Used", "DO_COMP" })
            {
                // The category comes from the first two letters of the name, e.g. "DO_COMP" parses
                // to DO.
                TUIMenuItemIO io = s.CreateIOFunction((IOCategoryEnum)Enum.Parse(typeof(IOCategoryEnum), name.Substring(0, 2)), name);
                // Not-used functions get 0, AI_ROOM 2 and all others 1, so in the AI list
                // AI_Not_Used is 0, AI_AUX 1 and AI_ROOM 2.
                io.FunctionID = name.EndsWith("Not_Used") ? 0 : name == "AI_ROOM" ? 2 : 1;
                // The English text is the name after its prefix, lower-cased: "AO_FAN" becomes
                // "fan", the name NetBiter shows.
                s.SetDescr(io, "EN", name.EndsWith("Not_Used") ? "Not used" : name.Substring(3).ToLower());
                // The label is the three characters after the prefix: "DI_DOOR" gives "DOO", the
                // label matched in AGF_Digital_Input.c.
                io.Param.Label = name.Substring(3, 3);
            }
            // Index 1 is AI_AUX, because each list follows the loop's order with its not-used
            // function first.
            d.AnalogInputInstance.AIFunctionList[1].Dependence = "OPT_AUX";
            // Restricts AI_ROOM to the NTC type; the new family then writes a narrower mask for
            // it, while AO_FAN, with no restriction, gets 0xFFFFFFFF.
            d.AnalogInputInstance.AIFunctionList[2].IOTypeAllowed = "AI_NTC";
            TUIMenuItem menu = s.CreateMenu(s.RootMenu, "MNU_SETTINGS");
            s.SetDescr(menu, "EN", "Settings");
            s.SetDescr(menu, "IT", "Impostazioni");
            s.CreateNamedUnit("DataType_Temp", "°C");
            TUIMenuItem p = s.CreateParameter(menu, "PAR_SETPOINT");
            // STS_ROOM below leaves this flag unset and is checked under the status variable base;
            // the two parameters clear it.
            p.Param.StatusVarSelected = false;
            p.Param.Label = "SEt";
            // Min and Max are scaled by the decimals in the new family: the test later sets two
            // decimals and expects -5000 and 5000.
            p.Param.Min = "-50"; p.Param.Max = "50"; p.Param.DefaultValue = "4"; p.Param.RW = 3; p.Param.TextValues = ""; p.Param.Unit = "°C";
            s.SetDescr(p, "EN", "Setpoint");
            s.SetDescr(p, "IT", "Punto di lavoro");
            TUIMenuItem e = s.CreateNamedEnum("ENUM_MODE");
            s.SetEnumDescr(e, "EN", "0=Off;1=Cool;2=Heat");
            s.SetEnumDescr(e, "IT", "0=Spento;1=Freddo;2=Caldo");
            TUIMenuItem m = s.CreateParameter(menu, "PAR_MODE");
            m.Param.StatusVarSelected = false;
            m.Param.Label = "MOd";
            m.Param.Max = "2"; m.Param.RW = 3;
            // TextValues names the enum rather than listing texts; the enum's Italian texts, such
            // as "Spento" and "Caldo", must then appear in AGF_text_IT.rc.
            m.Param.TextValues = "ENUM_MODE";
            s.SetDescr(m, "EN", "Mode");
            s.SetDescr(m, "IT", "Modo");
            TUIMenuItem sv = s.CreateParameter(menu, "STS_ROOM");
            sv.Param.Label = "tr";
            sv.Param.Min = "-500"; sv.Param.Max = "500"; sv.Param.Decimals = 1; sv.Param.TextValues = ""; sv.Param.Unit = "°C";
            s.SetDescr(sv, "EN", "Room temperature");
            s.SetDescr(sv, "IT", "Temperatura ambiente");
            TUIMenuItemAlarm a = s.CreateAlarm("ALR_HIGH_TEMP");
            a.Alr.Label = "A01";
            s.SetDescr(a, "EN", "High temperature");
            s.SetDescr(a, "IT", "Alta temperatura");
            ConvertFromOlderFormat.FixMissingDescriptions(d);
            // SaveProject returns false on failure; asserting it stops the test before any
            // generator runs on a half-built model.
            Assert.IsTrue(s.SaveProject(Path.Combine(m_Dir, "GenTest.mcxs")));
            return d;
        }

        static string Read(string file)
        {
            // Checking existence first reports which output is missing instead of failing with a
            // bare file-not-found exception.
            Assert.IsTrue(File.Exists(file), file + " not written");
            return File.ReadAllText(file);
        }

        string ReadZipped(string zip, string entry)
        {
            // One folder per package, extracted only on the first read, so later entries from the
            // same zip reuse it; ExtractToDirectory would throw on files already present.
            string dir = Path.Combine(m_Dir, "unzip_" + Path.GetFileName(zip));
            if (!Directory.Exists(dir))
                ZipFile.ExtractToDirectory(zip, dir);
            return Read(Path.Combine(dir, entry));
        }

        /// <summary>
        /// Sets up and runs the generator as GenerateAndCompileProcedure does.
        /// </summary>
        void Convert(Conversion c, MCXShapeData d)
        {
            c.IsMultiLanguages = d.Multilanguages;
            // Generation starts from the first language in LanguageList, English here.
            c.LanguageIndex = 0;
            c.ConversionPath = m_Dir;
            c.ConversionType = d.ApplicationType;
            c.ConversionSubtype = d.ApplicationSubtype;
            c.MultilanguagesConversionType = d.MultilanguagesConversionType;
            // ConversionA writes every output file into ConversionPath, the test's folder.
            c.ConversionA(d);
        }

        [Test, Timeout(60000)]
        public void OldFamilyWritesCTablesAndTexts()
        {
            MCXShapeData d = BuildProject(ConversionTypeEnum.PC550Family);
            Convert(new Conversion(), d);

            // ModbusIndex is only filled once the project has been saved; the C define is one
            // lower, e.g. 3001 becomes 3000, the VarAddr the Web file shows.
            int addr = d.ParamList.Find(x => x.VariableName == "PAR_SETPOINT").ModbusIndex;
            Assert.Greater(addr, 0);
            StringAssert.IsMatch(@"#define PAR_SETPOINT_MBAddr +" + (addr - 1) + @"\b", Read(m_Dir + "/AGF_Define.c"));
            string cParams = Read(m_Dir + "/AGF_Params.c");
            StringAssert.Contains("{PAR_SETPOINT_ID, \"SEt\",", cParams);
            StringAssert.Contains("modbusdecl(ModbusTable, modbusRW, PAR_SETPOINT_MBAddr, PAR_SETPOINT);", cParams);
            StringAssert.Contains(">Setpoint<", Read(m_Dir + "/AGF_text_EN.rc"));
            string cIT = Read(m_Dir + "/AGF_text_IT.rc");
            foreach (string t in new[] { ">Punto di lavoro<", ">Caldo<", ">Temperatura ambiente<", ">Alta temperatura<" })
                StringAssert.Contains(t, cIT);
            StringAssert.Contains("\"A01\"", Read(m_Dir + "/AGF_Alarm.c"));
            // RW() tells a read-only parameter by its Writeable() bit.
            StringAssert.Contains("if (Writeable() == 0)", Read(m_Dir + "/AGF_Params_UI.c"));

            // The tables number the functions in use (AI_AUX is left out) without renumbering the
            // project's own functions; a function allowing every I/O type allows them all.
            StringAssert.IsMatch(@"#define AI_ROOM_ID +1\b", Read(m_Dir + "/AGF_Analog_Input.c"));
            StringAssert.IsMatch(@"\{""DOO"",\d+,0,0xFFFFFFFF,0\}", Read(m_Dir + "/AGF_Digital_Input.c"));
            // The table gives AI_ROOM 1, yet the model keeps its own FunctionID 2, so the
            // generator numbers a copy and leaves the project untouched.
            Assert.AreEqual(2, d.AnalogInputInstance.AIFunctionList[2].FunctionID);
        }

        [Test, Timeout(60000)]
        public void NewFamilyWritesCTablesAndTexts()
        {
            MCXShapeData d = BuildProject(ConversionTypeEnum.AK2PC);
            // A delay naming no item (a parameter deleted since) counts as 0.
            d.AlarmList[0].StartupDelay = "PAR_REMOVED";
            // A read level above 3 is written as 3; a default of 1.15 with two decimals as 115.
            Parameter set = d.ParamList.Find(x => x.VariableName == "PAR_SETPOINT");
            // Read level 4 and write level 0 are expected back as "L:R3W0" in the UI table.
            set.Level = LevelEnum.GetLevelCodeFromReadAndWrite(4, 0);
            set.Decimals = 2;
            // With two decimals, 1.15 becomes the integer 115 in the table.
            set.DefaultValue = "1.15";
            Convert(new GenerateAGF(), d);

            string cDefine = Read(m_Dir + "/AGF_Define.c");
            int addr = d.ParamList.Find(x => x.VariableName == "PAR_SETPOINT").ModbusIndex;
            StringAssert.IsMatch(@"#define PAR_SETPOINT_MBAddr +" + (addr - 1) + " // SEt - Setpoint", cDefine);
            addr = d.ParamList.Find(x => x.VariableName == "STS_ROOM").ModbusIndex;
            StringAssert.IsMatch(@"#define STS_ROOM_MBAddr +" + (addr - 1) + " // tr - Room temperature", cDefine);
            // [W ] and [C ] accept either letter or a space for each flag, so only the decimals,
            // level and scaled values are pinned down.
            StringAssert.IsMatch(@"\{ PAR_SETPOINT_MBAddr +, ""SEt"" +, +\d+, +-5000, +5000, +115, 0x[0-9A-F]{4} /\* Dec:2, R[W ][C ], L:R3W0 \*/", Read(m_Dir + "/AGF_Params_UI.c"));
            StringAssert.IsMatch(@"\{ ""A01"" +, +0, +0, +0,", Read(m_Dir + "/AGF_Alarm.c"));
            string cIT = Read(m_Dir + "/AGF_text_IT.rc");
            foreach (string t in new[] { ">Impostazioni<", ">Punto di lavoro<", ">Spento<", ">Alta temperatura<" })
                StringAssert.Contains(t, cIT);
            StringAssert.Contains(">Settings<", Read(m_Dir + "/AGF_text_EN.rc"));
            string cIO = Read(m_Dir + "/AGF_IO.c");
            // AI_ROOM's mask comes from its IOTypeAllowed; AO_FAN has none and gets all bits set.
            StringAssert.IsMatch(@"\{ AI_ROOM_ID, +0x00000002,", cIO);
            StringAssert.IsMatch(@"\{ AO_FAN_ID, +0xFFFFFFFF,", cIO);
        }

        [Test, Timeout(120000)]
        public void GenerateTemplateWritesGatewayAndPackageFiles()
        {
            MCXShapeData d = BuildProject(ConversionTypeEnum.AK2PC);
            frmOne f = new frmOne();
            // Public and NonPublic are both searched, so the field is found whatever its access.
            typeof(frmOne).GetField("mcxData", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).SetValue(f, d);
            // Turns on the Touch files, Params.csv and Lang_1.csv, checked below.
            f.GenerateTouchConfigFile = true;
            // An alarm on both relays, and a description with an ampersand.
            d.AlarmList[0].AlarmRele = d.AlarmList[0].WarningRele = true;
            d.ParamList.Find(x => x.VariableName == "PAR_MODE").Description = "Mode & state";
            // The device description files the ED4 package is built around.
            string edf = m_Dir + "/ADAP-KOOL/edf/";
            Directory.CreateDirectory(edf);
            // Seeded with model 084B9999; the 084B1234 package's copies must start with that
            // product code instead.
            File.WriteAllText(edf + "edffile.ed3", "<MODEL> 084B9999\n<VERSION> 1.02\n");
            File.WriteAllText(edf + "Info.txt", "<MODEL>084B9999\n<INFO>GenTest (084B9999) 1.02\n");

            // GenerateTemplate returns 1 when all enabled outputs are written.
            Assert.AreEqual(1, f.GenerateTemplate(true, CommonTemplateGenerator.GetGatewayTemplateClass(d), m_Dir));

            // Gateways: AO_FAN is on pin 2, so at BaseAOIndex + 2 (202); the setpoint at 3001.
            string cNetBiter = Read(m_Dir + "/NetBiter/GenTest.xml");
            StringAssert.Contains("name=\"fan\" cache=\"4\"><Type>ShowValue</Type><Address index=\"202\"", cNetBiter);
            StringAssert.Contains("name=\"Room temperature\" cache=\"7\"><Type>SetValue</Type><Address index=\"2001\"", cNetBiter);
            StringAssert.Contains("name=\"High temperature\" output=\"TRMGR\" class=\"1\" type=\"class1\" severity=\"1\">", cNetBiter);
            Assert.IsTrue(File.Exists(m_Dir + "/AGF_GWAddress.c") && File.Exists(m_Dir + "/CAN_RS485/AGF_ADDRESS.c"));
            StringAssert.Contains("\"P001_SEt\";\"Setpoint\";\"MODBUS\";\"C\";\"43001I\"", Read(m_Dir + "/eWON/config.txt"));
            // One init section; alarms not packed, so no packed-alarm handlers are called.
            string cBas = Read(m_Dir + "/eWON/program.bas");
            // Multiline makes ^ match at each line start, so each init section label is counted
            // once.
            Assert.AreEqual(1, Regex.Matches(cBas, "^ewon_init_section:", RegexOptions.Multiline).Count);
            StringAssert.DoesNotContain("MonitorActiveAlarm", cBas);
            string cLon = Read(m_Dir + "/LonWorks/config.csv");
            // Both parameters are read.
            StringAssert.Contains("DA_M_IO_W_PA_01, 00, RDBC, MOD_DEV_01, Holding_Register, 3001, 02,", cLon);
            StringAssert.Contains("DA_M_IO_W_AO_01, 01, RDBC, MOD_DEV_01, Holding_Register, 202,", cLon);
            StringAssert.Contains("\"@1|01;High temperature\"", cLon);
            string cWeb = Read(m_Dir + "/Web/GenTest.xml");
            StringAssert.Contains("<VarName>PAR_SETPOINT</VarName><VarCat>1</VarCat><VarAddr>3000</VarAddr>", cWeb);
            StringAssert.Contains("<VarDescr>Mode &amp; state</VarDescr>", cWeb);
            StringAssert.Contains(";PAR_SETPOINT;SEt;", Read(m_Dir + "/Touch/Params.csv"));
            StringAssert.Contains("Punto di lavoro", Read(m_Dir + "/Touch/Lang_1.csv"));
            StringAssert.Contains("AppID=42", Read(m_Dir + "/AppModel/A042_010.AM"));

            // FieldServer (Modbus to SNMP): the parameters and alarms of the project.
            string cFS = Read(m_Dir + "/BACnet/Modbus-SNMP.csv.tmp");
            StringAssert.Contains("SMD_PA_01_SEt,SNMP_PA_01,0,passive,SNMPServer,1,Parameters,3001,Integer32,-,Setpoint", cFS);
            StringAssert.Contains("SMD_AA_01_ALR_HIGH_TEMP,SNMP_AA_01,8,passive,SNMPServer,1,Alarms,1,Integer32,-,High temperature", cFS);
            StringAssert.Contains("SMD_AO_01_AO_FAN,SNMP_AO_01,0,passive,SNMPServer,1,AnalogOutput,202,", cFS);

            // CDF and ED4 packages (the ED4 one per product code, through dvmcc).
            StringAssert.Contains("Punto di lavoro", ReadZipped(edf + "GenTest.cdf", "lang-it-IT.jso"));
            StringAssert.Contains("\"Vid\":3001,\"Bit\":0,\"Label\":\"SEt\",\"Text\":\"Setpoint\"", ReadZipped(edf + "GenTest.cdf", "device.jso"));
            // The 084B9999 package has an empty Visib.vr entry, compared as an empty string.
            Assert.AreEqual("", ReadZipped(edf + "084B9999.ed4", "Visib.vr"));
            StringAssert.StartsWith("<MODEL> 084B1234", ReadZipped(edf + "084B1234.ed4", "edffile.ed3"));
            StringAssert.Contains("(084B1234)", ReadZipped(edf + "084B1234.ed4", "Info.txt"));
        }

        [Test, Timeout(60000)]
        public void ED4PackageFailsWhenTheCompilerCannotStart()
        {
            MCXShapeData d = BuildProject(ConversionTypeEnum.AK2PC);
            // The flag is static; TearDown sets it back to false.
            Program.CommandLineMode = true;
            string dvmcc = Path.Combine(TProgramInfo.GetAppExeFolder(), "dvmcc.exe");
            // Renamed aside so the compiler cannot start; the exe must be in the program folder,
            // or File.Move throws and the test errors instead of failing.
            File.Move(dvmcc, dvmcc + ".off");
            try
            {
                // CreateED4Package returns false when dvmcc cannot be run.
                Assert.IsFalse(Generate_ED4_CDF.CreateED4Package(ShapeInterface_v2.LoadData(d), "084B9999", m_Dir));
            }
            finally
            {
                // Restores the exe even when the assert fails, so later tests that build ED4
                // packages still find it.
                File.Move(dvmcc + ".off", dvmcc);
            }
        }
    }
}
