/*
 * Exports a loaded shape configuration into a target directory as semicolon-separated CSV files:
 * alarms, menus, parameters, a language list and one text file for each checked language. Save
 * first adds generated DI/DO/AI/AO menus and parameters under each I/O menu. It then writes each
 * table, and wherever a row needs translatable text it stores an index from
 * AssignLanguageStringIndex in place of the text. Those indices point into Descriptions, which the
 * Lang_N files write out in order, so the language files must be written last. FindCommand turns
 * command menus into parameters, FixDescr pads description lists to one entry per language, and
 * GetIOIDOffset finds the I/O function whose texts are copied.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using LandeTec;

namespace MCXShape
{
	class MCXTouchTemplate : CommonTemplateGenerator
	{
		/// <summary>
		/// When true, alarm and parameter rows carry their quoted description and enum text inline
		/// in place of a language index. Menu rows and command parameters still use indices.
		/// </summary>
		public bool ExportSingleDescription = false;
		/// <summary>
		/// Returns the position of O in Descriptions, appending O first if IndexOf does not find
		/// it. The result is the zero-based line holding O's text in every Lang_N file; for
		/// example, with two entries stored, a new object gets 2.
		/// </summary>
		protected int AssignLanguageStringIndex(Object O)
		{
			int i = Descriptions.IndexOf(O);
			if (i < 0)
			{
				i = Descriptions.Count;
				Descriptions.Add(O);
			}
			return i;
		}
		/// <summary>
		/// Ordered objects whose texts go to the language files. Save fills it while writing the
		/// other CSV files.
		/// </summary>
		List<Object> Descriptions = new List<object>();
		/// <summary>
		/// Wraps a parameter so its enum text gets a Descriptions entry separate from the
		/// parameter's own description. It does not override Equals, so each new wrapper is
		/// appended as a new entry.
		/// </summary>
		class TEnumString
		{
			public Parameter param;

			public TEnumString(Parameter p)
			{
				param = p;
			}
		}
		/// <summary>
		/// Returns 1 once all files are written, and -1 if an exception escapes the file-writing
		/// block.
		/// </summary>
		public int Save(ShapeInterface_v2 mcxs, string dirPath)
		{
			int Result = -1;
			MCXShapeData mcx = mcxs.mcxData;
			// The en-US culture makes numbers such as the Scale column print with '.' as the
			// decimal mark, e.g. 0.01 for Decimals 2. The setting stays on the calling thread
			// after Save returns.
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US", false);
			Init(mcx);

			// Create the directory if it does not exist.
			Utils.EnsureFilePathExist(dirPath + @"\dummy.txt");
			CollectAllVar(false);
			// Only active menus are exported.
			List<MenuElement> ML = new List<MenuElement>();
			foreach (MenuElement m in mcxData.MenuList)
			{
				if (!isMenuActive(m))
					continue;
				ML.Add(m);
			}
			// Generated menus and parameters are collected here and merged after the loop, because
			// ML cannot be changed while it is being enumerated.
			List<Object> More=new List<Object>();
			foreach (MenuElement m in ML)
			{
				if (!isMenuActive(m))
					continue;
				string[] n = new string[1];
				// An I/O menu with no submenus, matched by variable name or out code 0x7c, gets
				// four child menus DI, DO, AI and AO, plus one parameter per configured channel.
				// IDs are 10000 plus the count in More, so menus and parameters share one
				// sequence. For the first such menu, DI=10000, DO=10001, AI=10002, AO=10003, and
				// the first DI parameter is 10004.
				if ((m.VariableName == "Menu_IOd" || m.OutCodeID == 0x7c) && !MenuHaveSubMenu(m))
				{
					MenuElement mi;
					int mdinb, mdonb, maib, maonb;
					//Create main records DI/DO/AI/AO
					mi = new MenuElement();
					mi.MenuID = 10000 + More.Count;
					mi.ParentID = m.MenuID;
					mi.Label = "DI";
					n[0] = "Digital Input";
					mi.Enabled = true;
					mi.VariableName = "Menu_IOd_" + mi.Label;
					FixDescr(ref mi.LanguageDescriptionList, n);
					More.Add(mi);
					mdinb = mi.MenuID;
					mi = new MenuElement();
					mi.MenuID = 10000 + More.Count;
					mi.ParentID = m.MenuID;
					mi.Label = "DO";
					n[0] = "Digital Output";
					mi.Enabled = true;
					mi.VariableName = "Menu_IOd_" + mi.Label;
					FixDescr(ref mi.LanguageDescriptionList, n);
					More.Add(mi);
					mdonb = mi.MenuID;
					mi = new MenuElement();
					mi.MenuID = 10000 + More.Count;
					mi.ParentID = m.MenuID;
					mi.Label = "AI";
					n[0] = "Analog Input";
					mi.Enabled = true;
					mi.VariableName = "Menu_IOd_" + mi.Label;
					FixDescr(ref mi.LanguageDescriptionList, n);
					More.Add(mi);
					maib = mi.MenuID;
					mi = new MenuElement();
					mi.MenuID = 10000 + More.Count;
					mi.ParentID = m.MenuID;
					mi.Label = "AO";
					n[0] = "Analog Output";
					mi.Enabled = true;
					mi.VariableName = "Menu_IOd_" + mi.Label;
					FixDescr(ref mi.LanguageDescriptionList, n);
					More.Add(mi);
					maonb = mi.MenuID;
					// kRd is the 1-based channel number used as the label and the variable-name
					// suffix, and, for analog channels, as the register offset.
					int kRd = 1;
					Parameter L;
					foreach (DigitalIOConfig M in mcxData.DigitalInputInstance.DIConfigList)
					{
						L = new Parameter();
						L.ParamID = 10000 + More.Count;
						L.ParentID = mdinb;
						L.Label = kRd.ToString();
						L.Description = Utils1.GetIODescr(mcxData.DigitalInputInstance.DIFunctionList,M.VariableName);
						L.Enabled = true;
						L.VariableName = "_IOVar_DI" +  L.Label;
						L.StatusVarSelected = true;
						// All digital inputs share one register (BaseDIIndex + 1, written
						// zero-based later) and are told apart by their bit mask.
						L.ModbusIndex = 1 + mcxData.BaseDIIndex;
						// XOR with 0x18 swaps the four 8-bit groups of a 32-bit bit index while
						// keeping the position inside a group. Channel 1 gives 24, channel 9 gives
						// 16, and channel 17 gives 8.
						L.VarMask = ((kRd - 1 )^0x18).ToString();
						L.VarType = "S1";
						L.RW = 1;
						// Texts are copied from the matching I/O function. If none matches,
						// GetIOIDOffset returns 0 and the first function's texts are used.
						int iID = GetIOIDOffset(mcxData.DigitalInputInstance.DIFunctionList,M.VariableName);
						FixDescr(ref L.LanguageDescriptionList, mcxData.DigitalInputInstance.DIFunctionList[iID].LanguageDescriptionList);
						More.Add(L);
						kRd++;
					}
					kRd = 1;
					foreach (DigitalIOConfig M in mcxData.DigitalOutputInstance.DOConfigList)
					{
						Parameter D = new Parameter();
						D.ParamID = 10000 + More.Count;
						D.ParentID = mdonb;
						D.Label = kRd.ToString();
						D.Description = Utils1.GetIODescr(mcxData.DigitalOutputInstance.DOFunctionList, M.VariableName);
						D.Enabled = true;
						D.VariableName = "_IOVar_DO" + D.Label;
						D.StatusVarSelected = true;
						D.ModbusIndex = 1 + mcxData.BaseDOIndex;
						D.VarMask = ((kRd - 1) ^ 0x18).ToString();
						D.VarType = "S1";
						D.RW = 1;
						int iID = GetIOIDOffset(mcxData.DigitalOutputInstance.DOFunctionList, M.VariableName);
						FixDescr(ref D.LanguageDescriptionList, mcxData.DigitalOutputInstance.DOFunctionList[iID].LanguageDescriptionList);
						More.Add(D);
						kRd++;
					}
					kRd = 1;
					foreach (AnalogInputConfig M in mcxData.AnalogInputInstance.AIConfigList)
					{
						Parameter D = new Parameter();
						D.ParamID = 10000 + More.Count;
						D.ParentID = maib;
						D.Label = kRd.ToString();
						D.Description = Utils1.GetIODescr(mcxData.AnalogInputInstance.AIFunctionList, M.VariableName);
						D.Enabled = true;
						D.VariableName = "_IOVar_AI" + D.Label;
						D.StatusVarSelected = true;
						D.Decimals = (byte)M.DecimalNumber;
						D.VarType = "S16";
						// Each analog channel gets its own register, so channel kRd maps to
						// BaseAIIndex + kRd.
						D.ModbusIndex = kRd + mcxData.BaseAIIndex;
						D.RW = 1;
						int iID = GetIOIDOffset(mcxData.AnalogInputInstance.AIFunctionList, M.VariableName);
						FixDescr(ref D.LanguageDescriptionList, mcxData.AnalogInputInstance.AIFunctionList[iID].LanguageDescriptionList);
						More.Add(D);
						kRd++;
					}
					kRd = 1;
					foreach (AnalogOutputConfig M in mcxData.AnalogOutputInstance.AOConfigList)
					{
						Parameter D = new Parameter();
						D.ParamID = 10000 + More.Count;
						D.ParentID = maonb;
						D.Label = kRd.ToString();
						D.Description = Utils1.GetIODescr(mcxData.AnalogOutputInstance.AOFunctionList, M.VariableName);
						D.Enabled = true;
						D.VariableName = "_IOVar_AO" + D.Label;
						D.StatusVarSelected = true;
						D.VarType = "S16";
						D.ModbusIndex = kRd + mcxData.BaseAOIndex;
						D.RW = 1;
						int iID = GetIOIDOffset(mcxData.AnalogOutputInstance.AOFunctionList, M.VariableName);
						FixDescr(ref D.LanguageDescriptionList, mcxData.AnalogOutputInstance.AOFunctionList[iID].LanguageDescriptionList);
						More.Add(D);
						kRd++;
					}
				}
			}
			// Generated menus join the exported menu list and generated parameters join ParamList,
			// so they are written like any other row.
			foreach (Object O in More)
			{
				if (O is MenuElement)
					ML.Add((MenuElement)O);
				else
				if (O is Parameter)
					ParamList.Add((Parameter)O);
			}
			// More is reused for the parameters built from command menus below, whose IDs start at
			// 11000.
			More = new List<Object>();
			try
			{
				using (StreamWriter outputFile = new StreamWriter(dirPath + @"\Alarms.csv", false, Encoding.UTF8))
				{
					outputFile.WriteLine("AlarmName;Label;LanguageIndex;ModbusIndex;VarMask;AlarmRele;WarningRele;");
					// Write all value record
					foreach (Alarm a in mcxData.AlarmList)
					{
						// Alarms whose dependence is not met are left out.
						if (!UsefulFunctions.IsValidForDependence(mcxData, a.Dependence))
							continue;
						// ind is the zero-based register. Without packing, the bit column is -1.
						int ind=a.ModbusIndex-1;
						string s= ind.ToString()+";-1";
						if (mcxData.ExportAlarmsAsPackedArray)
						{
							int i = a.ModbusBit;
							// ModbusBit ^ 8 swaps the two bytes of a 16-bit register, which makes
							// i the absolute bit number.
							i = ind*16+(i^8);
							// With 16-bit registers the raw register and bit are written.
							// Otherwise the register is rounded down to an even one and the bit is
							// taken within the 32-bit pair using XOR 0x18. For example, register 3
							// bit 2 gives i=58 and "2;2", while register 2 bit 2 gives i=42 and
							// "2;18".
							if(mcxData.Use16bitAlarmRegisters)
								s = ind+";" + a.ModbusBit;
							else
								s = ((i/16) & 0x00FFFFFE)+";" + ((i%32)^0x18);
						}
						// Columns are variable name, label, description or language index,
						// register, bit, and alarm and warning relay flags as 1/0.
						if (ExportSingleDescription)
							outputFile.WriteLine(a.VariableName + ";" + a.Label + ";\"" + a.Description + "\";" + s+";" + (a.AlarmRele? 1 : 0) + ";" + (a.WarningRele? 1 : 0) + ";");
						else
							outputFile.WriteLine(a.VariableName + ";" + a.Label + ";" + AssignLanguageStringIndex(a) + ";" + s + ";" + (a.AlarmRele ? 1 : 0) + ";" + (a.WarningRele ? 1 : 0) + ";");
					}
				}
				//записать все пункты записи
				using (StreamWriter outputMenu = new StreamWriter(dirPath + @"\Menu.csv", false, Encoding.UTF8))
				{
					outputMenu.WriteLine("MenuID;Label;LanguageIndex;Level;ParentID;OutCodeID;");

					foreach (MenuElement m in ML)
					{
						bool IsQuickMenuOrIOConfig = m.OutCodeID > 0 && m.OutCodeID != 0x72;
						// This value is the one tested below: it is true only for a leaf menu with
						// OutCodeID 0, so the next test runs for every nonzero OutCodeID.
						IsQuickMenuOrIOConfig = !MenuHaveSubMenu(m) && m.OutCodeID == 0;
						bool Done=false;
						if (!IsQuickMenuOrIOConfig && m.OutCodeID != 0)
						{
							int iCommandVarInd;
							int iCommandVarVal;
							int lvl;
							string buf = m.OutCodeRef;
							// FindCommand may replace buf with the command name found by ID, and
							// that name becomes the parameter's variable name.
							if (this.FindCommand(ref buf, m.OutCodeID, out iCommandVarInd, out iCommandVarVal,out lvl))
							{
								// A menu matched to a command is exported as a command parameter
								// in place of a menu row. The range is 0 to the command value, the
								// register comes from the command list, and the menu's description
								// list is shared by reference.
								Parameter p = new Parameter();
								p.ParamID = 11000 + More.Count ;
								p.ParentID = m.ParentID;
								p.Label = m.Label;
								p.Description = m.Description;
								p.LanguageDescriptionList = m.LanguageDescriptionList;
								p.Enabled = m.Enabled;
								p.VariableName = buf;
								p.StatusVarSelected = true;
								p.Level = (byte)lvl;
								p.Min = "0";
								p.Max = iCommandVarVal.ToString();
								p.DefaultValue = "0";
								p.ModbusIndex = iCommandVarInd;
								More.Add(p);
								Done = true;
							}
						}
						// Unmatched menus, including command menus with no matching command, are
						// written with their level converted to the old scheme.
						if(!Done)
							outputMenu.WriteLine(m.MenuID + ";" + m.Label + ";" + AssignLanguageStringIndex(m) + ";" + LevelEnum.ConvertNewLevelToOld(m.Level) + ";" + m.ParentID + ";" + m.OutCodeID + ";");
					}
				}
				using (StreamWriter outputParams = new StreamWriter(dirPath + @"\Params.csv", false, Encoding.UTF8))
				{
					outputParams.WriteLine("ParamID;VariableName;Label;LanguageIndex;DefaultValue;Min;Max;Unit;Scale;Decimals;Level;LanguageTextIndex;ParentID;ModbusIndex;VarMask;VarType;Writable;IsCommand;");

					// Write parameter records
					foreach (Parameter p in ParamList)
					{
						// 0 means no enum text. Otherwise it is the index of a TEnumString entry
						// added for this parameter.
						int langIndex = 0;
						if (!string.IsNullOrEmpty(p.TextValues))
						{
							langIndex = AssignLanguageStringIndex(new TEnumString(p));
						}
						// The parent column uses the menu found for the parameter and falls back
						// to ParentID.
						int mPID=p.ParentID;
						MenuElement m=NetBiterTemplate.GetMenuElemFromParam(mcxs, p);
						if (m != null)
							mPID = m.MenuID;
						outputParams.Write(p.ParamID + ";" + p.VariableName + ";" + p.Label);
						if(ExportSingleDescription)
							outputParams.Write(";\"" + p.Description + "\"");
						else
							outputParams.Write(";" + AssignLanguageStringIndex(p));
						byte level;
						// Level is converted only when ConversionType is 3 or more.
						if (ConversionType >= 3)
							level = LevelEnum.ConvertNewLevelToOld(p.Level);
						else
							level = p.Level;
						// Scale is 10^-Decimals, so Decimals 2 gives 0.01.
						outputParams.Write(";" + p.DefaultValue + ";" + ConversionBasic.GetValidMinMaxLimits(mcxData, p.Min, p.Decimals,1, false) + ";" + ConversionBasic.GetValidMinMaxLimits(mcxData, p.Max, p.Decimals,2, false) + ";" + p.Unit + ";" + Math.Pow(10, -p.Decimals) + ";" + p.Decimals + ";" + level + ";");
						if (ExportSingleDescription)
							outputParams.Write((langIndex == 0 ? "" : ("\""+p.TextValues.Replace(";","|") + "\"")));
						else
							outputParams.Write(langIndex);
						// The register is written zero-based and an empty mask as -1. Writable is
						// 1 only when RW is 0, and IsCommand is 0.
						outputParams.Write(";" + mPID + ";" + (p.ModbusIndex - 1) + ";" + (string.IsNullOrEmpty(p.VarMask) ? "-1" : p.VarMask) +";" + p.VarType +";" + (p.RW==0?"1":"0") + ";" + 0 + ";");
						outputParams.WriteLine();
					}
					// Command parameters get Scale 1, no enum text, and parent 0 unless a menu is
					// found. Both Writable and IsCommand are 1.
					foreach (Parameter p in More)
					{
						int langTextIndex = 0;
						int mPID = 0;
						MenuElement m=NetBiterTemplate.GetMenuElemFromParam(mcxs, p);
						if (m != null)
							mPID = m.MenuID;
						outputParams.WriteLine(p.ParamID + ";" + p.VariableName + ";" + p.Label + ";" + AssignLanguageStringIndex(p)+ ";" + p.DefaultValue + ";" + p.Min + ";" + p.Max + ";"  + p.Unit + ";1;" +p.Decimals + ";" + LevelEnum.ConvertNewLevelToOld(p.Level) + ";" + langTextIndex + ";" +mPID + ";" + (p.ModbusIndex - 1) + ";" + (string.IsNullOrEmpty(p.VarMask) ? "-1" : p.VarMask) +";" + p.VarType +";" + 1+ ";" + 1 + ";");
					}
				}
				// This runs after the other files, by which point every language index has been
				// assigned.
				using (StreamWriter langOutput = new StreamWriter(dirPath + @"\language.csv", false, Encoding.UTF8))
				{
					// j counts only checked languages, so Lang_0 is the first checked one, while i
					// still indexes each object's full per-language list. If only languages 1 and
					// 3 are checked, Lang_0 uses entry 1 and Lang_1 uses entry 3.
					int j = 0;
					langOutput.WriteLine("Code;Name;");

					for (int i = 0; i < mcxData.LanguageList.Count; i++)
					{
						LanguageElement l = mcxData.LanguageList[i];
						if (l.Checked)
						{
							langOutput.WriteLine(l.Code + ";" + l.Name + ";");
							using (StreamWriter outputFile = new StreamWriter(dirPath + @"\Lang_" + (j++).ToString() + ".csv", false, Encoding.UTF8))
							{
								// One line is written per Descriptions entry in order, so line k
								// of every Lang_N file is the text for language index k.
								foreach (Object O in Descriptions)
								{
									if (O is MenuElement)
									{
										outputFile.WriteLine((O as MenuElement).LanguageDescriptionList[i].Description);
									}
									else
									if (O is Alarm)
									{
										outputFile.WriteLine((O as Alarm).LanguageDescriptionList[i].Description);
									}
									else
									if (O is Parameter)
									{
										outputFile.WriteLine((O as Parameter).LanguageDescriptionList[i].Description);
									}
									else
									if (O is TEnumString)
									{
										TEnumString et = (O as TEnumString);
										string s;
										// Enum text falls back to TextValues when language i has
										// no translation. ';' is replaced with '|' so the line
										// contains no field separator.
										if (et.param.LanguageTextValueList == null || !(et.param.LanguageTextValueList.Count > i))
											s = et.param.TextValues;
										else
											s = (O as TEnumString).param.LanguageTextValueList[i].Description;
										s = Conversion.NormalizeEnumList(s, false);
										outputFile.WriteLine(s.Replace(";", "|"));
									}
									else
										outputFile.WriteLine("");
								}
							}
						}
					}
				}
				Result = 1;
			}
			catch (Exception e)
			{
				return -1;
			}
			return Result;
		}
		/// <summary>
		/// Finds a command entry in the gateway list by field positions: id, name, variable index,
		/// value and an optional level. It matches by name first, then by ID, and replaces
		/// cCommandName with the name found. Entries with fewer than four fields are skipped,
		/// unparsable numbers become 0, and the level stays 0 when absent. If nothing matches, it
		/// returns false with zeroed outputs.
		/// </summary>
		bool FindCommand(ref string cCommandName,int iCommandID, out int VarIndex, out int CommandValue,out int levelValue)
		{
			string[] buf=null;
			levelValue = 0;
			foreach (string s in mcxData.GatewayData.CommandList)
			{
				string [] bf=s.Split(';');
				if(bf.Length>=4 && bf[1]==cCommandName)
				{
					buf=bf;
					break;
				}
			}
			if (buf == null)
			{
				string sCommandID = iCommandID.ToString();
				foreach (string s in mcxData.GatewayData.CommandList)
				{
					string[] bf = s.Split(';');
					if (bf.Length >= 4 && bf[0] == sCommandID)
					{
						cCommandName = bf[1];
						buf = bf;
						break;
					}
				}
			}
			if(buf!=null)
			{
				int.TryParse(buf[2],out VarIndex);
				int.TryParse(buf[3],out CommandValue);
				if (buf.Length >= 5)
					int.TryParse(buf[4], out levelValue);
				return true;
			}
			else
			{
				VarIndex = 0;
				CommandValue = 0;
				return false;
			}
		}
		/// <summary>
		/// Pads the list, creating it if null, to one entry per language in LanguageList, leaving
		/// existing entries unchanged. A single default is used for every language; otherwise
		/// DefaultDescr[i] is taken, so it must then hold at least as many entries as there are
		/// languages.
		/// </summary>
		void FixDescr(ref List<LanguageDescription> LanguageDescriptionList,string [] DefaultDescr)
		{
			if (LanguageDescriptionList == null)
				LanguageDescriptionList = new List<LanguageDescription>();
			for(int i=0; i<mcxData.LanguageList.Count;i++)
			{
				if (!(LanguageDescriptionList.Count > i))
				{
					LanguageDescription L = new LanguageDescription();
					L.LanguageID = mcxData.LanguageList[i].Code;
					if(DefaultDescr.Length==1)
						L.Description = DefaultDescr[0];
					else
						L.Description = DefaultDescr[i];
					LanguageDescriptionList.Add(L);
				}
			}
		}
		/// <summary>
		/// Pads the same way from another description list. Entry i is copied unless it is null or
		/// empty or the source holds only one entry, in which case entry 0 is used.
		/// </summary>
		void FixDescr(ref List<LanguageDescription> LanguageDescriptionList, List<LanguageDescription> DefaultDescr)
		{
			if (LanguageDescriptionList == null)
				LanguageDescriptionList = new List<LanguageDescription>();
			for (int i = 0; i < mcxData.LanguageList.Count; i++)
			{
				if (!(LanguageDescriptionList.Count > i))
				{
					LanguageDescription L = new LanguageDescription();
					L.LanguageID = mcxData.LanguageList[i].Code;
					if (DefaultDescr.Count == 1 || DefaultDescr[i].Description==null||DefaultDescr[i].Description == "")
						L.Description = DefaultDescr[0].Description;
					else
						L.Description = DefaultDescr[i].Description;
					LanguageDescriptionList.Add(L);
				}
			}
		}
		/// <summary>
		/// Returns the index in lst of the first function whose FunctionDefine equals FnName. It
		/// returns 0 when FnName is empty or nothing matches, so callers fall back to the first
		/// function.
		/// </summary>
		static int GetIOIDOffset(List<IOFunction> lst, string FnName)
		{
			string a=FnName;
			int fk = 0;
			if (FnName == "")
				return 0;
			foreach  (IOFunction ioc in lst)
			{
				if(ioc.FunctionDefine== FnName)
				{
					a = ioc.FunctionCode;
					break;
				}
				fk++;
			}
			if (!(fk < lst.Count))
				return 0;
			return fk;
		}
		protected bool MenuHaveSubMenu(MenuElement m)
		{
			return UsefulFunctions.MenuHaveSubMenu(mcxData, m);
		}
	}
}
