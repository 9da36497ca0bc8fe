/*
 * Wraps an MCXShapeData project loaded from XML and builds in-memory indices by name, by
 * normalized path and by parameter ID, plus the TUIMenuItem menu tree. The static loaders share
 * one cached instance, which they reuse while the same data object is passed in. The Create,
 * Remove and rename methods edit both the serialized lists in mcxData and the indices, and refresh
 * each menu's SubItemsOrder string, which is how the tree is persisted. Per-language texts are
 * delegated to ShapeInterfaceW. ItemsListByName is rebuilt by LoadParamList only while it is null;
 * most members rely on it being built.
 */
using System;
using LandeTec;
using MCXShape;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Linq;
//
// Interfaccia delle funzioni generiche di gestione del file MCXS
//
namespace MCXShape
{
	public partial class ShapeInterface_v2
	{
		public static int GetMCXShapeFullVersion()
		{
			return TProgramInfo.ProgramBuidVer;
		}

		/// <summary>
		/// Returns false when the file exists and overwriting is off, when the template cannot be
		/// loaded, or when saving fails.
		/// </summary>
		public static bool CreateNewMCXS(string cFile, bool bOverwrite = false)
		{
			if (bOverwrite || !File.Exists(cFile))
			{
				// Goes through LoadData, so the template-based instance replaces the shared cache.
				var i2 = CreateNewMCXS();
				if (i2 == null)
					return false;
				i2.mcxData.MCXDesignApp = Program.IsRunningIntoDesign;
				return i2.SaveProject(cFile);
			}

			return false;
		}

		public static ShapeInterface_v2 CreateNewMCXS()
		{
			// The template is read from the directory of the executing assembly.
			return LoadFile(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "NewProjectTemplate.mcxs"));
		}

		public static ShapeInterface_v2 LoadFile(string cFile)
		{
			if (File.Exists(cFile))
			{
				// A non-null McxShapeVersion is the test for a usable project; anything else
				// returns null.
				var mcxData = Utils.LoadXMLParams<MCXShapeData>(cFile, new MCXShapeData());
				if ((mcxData != null && mcxData.McxShapeVersion != null))
					return LoadData(mcxData);
			}

			return null;
		}

		public static ShapeInterface_v2 LoadData(MCXShapeData mcxData)
		{
			// The cache compares by reference. Passing the same data object returns the existing
			// instance without a rebuild, even if it was built with the other conversion flag; any
			// other object replaces the cache.
			if ((cache_mcxs == null || cache_mcxs.mcxData != mcxData))
			{
				cache_mcxs = new ShapeInterface_v2(mcxData, true);
			}
			
			return cache_mcxs;
		}

		internal static ShapeInterface_v2 LoadDataWithNoConversionFromOldFormat(MCXShapeData mcxData)
		{
			if ((cache_mcxs == null || cache_mcxs.mcxData != mcxData))
			{
				cache_mcxs = new ShapeInterface_v2(mcxData, false);
			}
			
			return cache_mcxs;
		}

		/// <summary>
		/// One counter, persisted in LastItemID, serves menus, parameters, IO functions, alarms,
		/// strings, enums and duplicate renames, so IDs do not repeat across kinds. LoadParamList
		/// raises it to the highest menu and parameter ID found.
		/// </summary>
		private int GetNextID()
		{
			mcxData.LastItemID = mcxData.LastItemID + 1;
			return mcxData.LastItemID;
		}

		public int UsedEditorVersion {
			get
			{
				return ConversionBasic.GetAppVersionAsInteger(mcxData.McxShapeVersion, true);
			}
		}

		public int SWVersion
		{
			get
			{
				return ConversionBasic.GetAppVersionAsInteger(mcxData.AppVersion, false);
			}

			set
			{
				// Writes the integer as a decimal string with 2 decimal places into AppVersion.
				mcxData.AppVersion = UsefulFunctions.FormatIntWithDecimal(value, 2);
			}
		}

		public int SWBuildVersion
		{
			get
			{
				return ConversionBasic.GetAppVersionAsInteger(mcxData.AppVersion, true);
			}

			set
			{
				mcxData.AppVersion = TProgramInfo.FormatVersionString(value, true);
			}
		}

		public string CustomVRFunctions
		{
			get
			{
				return mcxData.CustomVRFunctions;
			}

			set
			{
				mcxData.CustomVRFunctions = value;
			}
		}

		public string Description
		{
			get
			{
				return mcxData.AppDescription;
			}

			set
			{
				mcxData.AppDescription = value;
			}
		} 

		public string SWName
		{
			get
			{
				// Both directions pass through GetValidVariableName, so the stored AppName holds
				// only letters, digits and underscores.
				return GetValidVariableName(AppName);
			}

			set
			{
				AppName = GetValidVariableName(value);
			}
		}

		public string AppName
		{
			get
			{
				return mcxData.AppName;
			}

			set
			{
				ShapeInterfaceW.SetAppNameAndAppID(mcxData, value);
			}
		}

		public int AppID
		{
			get
			{
				int nAppID;
				// A missing or non-numeric AppID reads as 0.
				if (int.TryParse(mcxData.AppID, out nAppID))
					return nAppID;
				return 0;
			}


			set
			{
				mcxData.AppID = value.ToString();
			}
		}

		public string ConfigLockVariable
		{
			get
			{
				// These four properties map to EDF device-specific tags by fixed key; the getter
				// returns null when the tag is absent.
				return GetEDFDeviceSpecificTag("0015_CONFIGURATION_LOCK", null);
			}

			set
			{
				SetEDFDeviceSpecificTag("0015_CONFIGURATION_LOCK", value);
			}
		}

		public string RestoreModeVariable
		{
			get
			{
				return GetEDFDeviceSpecificTag("0018_RESTORE_MODE", null);
			}

			set
			{
				SetEDFDeviceSpecificTag("0018_RESTORE_MODE", value);
			}
		}

		public string MainSwitchVariable
		{
			get
			{
				return GetEDFDeviceSpecificTag("0000_MAIN_SWITCH", null);
			}

			set
			{
				SetEDFDeviceSpecificTag("0000_MAIN_SWITCH", value);
			}
		}

		public string ApplicationModeVariable
		{
			get
			{
				return GetEDFDeviceSpecificTag("0014_QUICK_SETUPS", null);
			}

			set
			{
				SetEDFDeviceSpecificTag("0014_QUICK_SETUPS", value);
			}
		}

		public string AKA245VarList
		{
			get
			{
				return mcxData.GatewayData.AKA245VarList;
			}

			set
			{
				mcxData.GatewayData.AKA245VarList = value;
			}
		}

		public List<TProductCodeInfo> GetProductCodes()
		{
			// The fresh empty list is not stored in mcxData, so adding to it changes nothing in
			// the project.
			if (mcxData.ProductCodes == null)
				return new List<TProductCodeInfo>();
			return mcxData.ProductCodes;
		}

		/// <summary>
		/// Lookup order: exact name, then normalized path, then sub-items of SupportedIOTypes. Null
		/// or empty names return null.
		/// </summary>
		public TUIMenuItem GetItemByName(string cName)
		{
			if (string.IsNullOrEmpty(cName))
				return null;
			TUIMenuItem x;
			if (ItemsListByName.TryGetValue(cName, out x))
			{
				return x;
			}
			else if (ItemsListByNormalizedPath.TryGetValue(cName, out x))
			{
				return x;
			}
			else if (SupportedIOTypes != null)
			{
				return SupportedIOTypes.GetSubItem(cName);
			}

			return null;
		}

		public TUIMenuItem RootMenu { get { return _RootMenu; } }

		public List<TQuickSettingsDef> QuickSettings
		{
			get { return mcxData.QuickSettings; }
		}

		/// <summary>
		/// Returns null when Parent is null or the name is taken; the ID is used up even then. An
		/// empty name becomes "MNU_&lt;id&gt;", e.g. "MNU_42". Parent must be a menu, because its
		/// MenuID becomes the new ParentID.
		/// </summary>
		public TUIMenuItem CreateMenu(TUIMenuItem Parent, string cName)
		{
			if (Parent == null)
				return null;
			int nID = GetNextID();
			if (string.IsNullOrEmpty(cName))
				cName = "MNU_" + nID;

			if (GetItemByName(cName) != null)
				return null;
			MenuElement m = new MenuElement();
			m.MenuID = nID;
			m.VariableName = cName;
			m.ParentID = Parent.Menu.MenuID;
			m.Enabled = true;
			ConvertFromOlderFormat.FixLanguageList(mcxData, m.Description, ref m.LanguageDescriptionList);
			mcxData.MenuList.Add(m);
			//
			TUIMenuItem mnu = Parent.AddSubItem(m);
			// Add would throw on a duplicate key; the GetItemByName check above keeps the name
			// unique.
			ItemsListByName.Add(m.VariableName, mnu);
			RefreshSubMenuOrder(Parent);
			Modified = true;
			return mnu;
		}

		/// <summary>
		/// cSubItems is a ';'-separated list of names; empty entries are skipped. Sub-items missing
		/// from the list are removed from this menu. Existing entries are kept, a parameter gets a
		/// new reference, and a menu is moved from its old parent. Names that resolve to nothing
		/// are dropped. The final order follows the string.
		/// </summary>
		public void SetMenuSubItems(TUIMenuItem m, string cSubItems)
		{
			if (!m.IsMenu)
				return;
			string[] lst;
			if (!string.IsNullOrEmpty(cSubItems))
				lst = cSubItems.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
			else
				lst = new string[0];
			//
			// rimuovo le variabili non piú validi cancellando la variabile da tutti i menu indipendentemente da dove vengano utilizzate
			if (m.SubItems != null)
			{
				List<TUIMenuItem> lst_remove = new List<TUIMenuItem>();
				foreach (TUIMenuItem x in m.SubItems)
				{
					if (!lst.Contains(x.VariableName))
						lst_remove.Add(x);
				}

				foreach (TUIMenuItem x in lst_remove)
					m.RemoveItem(x);
			}

			List<TUIMenuItem> refs = new List<TUIMenuItem>();
			foreach (string cName in lst)
			{
				TUIMenuItem r = m.GetSubItem(cName);
				if (r == null)
				{
					TUIMenuItem x = GetItemByName(cName);
					if (x != null)
					{
						if (x.IsParam)
						{
							//
							// si tratta di un riferimento ad a una variabile
							r = AddParameterReference(m, x);
						}
						else if (x.IsMenu)
						{
							//
							// si tratta di un riferimento a un menu
							TUIMenuItem Parent_Menu_Old = x.Parent;
							// The moved menu's old parent gets its order string rebuilt so it no
							// longer lists the menu.
							Parent_Menu_Old.RemoveItem(x);
							RefreshSubMenuOrder(Parent_Menu_Old);
							m.AddSubItem(x);
							x.Menu.ParentID = m.Menu.MenuID;
							r = x;
						}
					}
				}
				
				if (r != null)
					refs.Add(r);
			}

			// Replaces the whole list, so only names that resolved end up in the menu.
			m.SubItems = refs;
			RefreshSubMenuOrder(m);
		}

		public string GetMenuSubItems(TUIMenuItem m)
		{
			if (m.Menu != null)
				return m.Menu.SubItemsOrder;
			return "";
		}

		//
		// descrizione
		public void SetDescr(TUIMenuItem x, string cLangCode, string cText)
		{
			if (x.IsMenu)
			{
				//
				// descrizione traducibile
				if (GetDescr(x, cLangCode, true) != cText)
				{
					ShapeInterfaceW.SetMLDescr(mcxData, cLangCode, cText, ref x.Menu.LanguageDescriptionList);
					Modified = true;
				}

				// descrizione base
				if ((cLangCode == "EN" || cLangCode == "en-GB") &&
					x.Menu.Description != cText)
				{
					x.Description = cText;
					Modified = true;
				}
			}
			else if (x.IsParam || x is TUIMenuItemIO)
			{
				ShapeInterfaceW.SetMLDescr(mcxData, cLangCode, cText, ref x.Param.LanguageDescriptionList);
				if (cLangCode == "EN" || cLangCode == "en-GB")
					x.Description = cText;
			}
			else if (x is TUIMenuItemAlarm)
			{
				var xx = (TUIMenuItemAlarm)x;
				ShapeInterfaceW.SetMLDescr(mcxData, cLangCode, cText, ref xx.Alr.LanguageDescriptionList);
				if (cLangCode == "EN" || cLangCode == "en-GB")
					xx.Description = cText;
			}
			else if (x is TUIMenuItemEnum)
			{
				TUIMenuItemEnum xx = (TUIMenuItemEnum)x;
				if (xx.EnumItem != null)
				{
					ShapeInterfaceW.SetMLDescr(mcxData, cLangCode, cText, ref xx.EnumItem.LanguageDescriptionList);
					if (cLangCode == "EN" || cLangCode == "en-GB")
						xx.Description = cText;
				}
			}
			else if (x is TUIMenuItemString)
			{
				var xx = ((TUIMenuItemString)x).s;
				ShapeInterfaceW.SetMLDescr(mcxData, cLangCode, cText, ref xx.LanguageDescriptionList);
				if (cLangCode == "EN" || cLangCode == "en-GB")
					xx.Name = cText;
			}
			else if (x is TUIMenuItemUnit)
			{
				var xx = ((TUIMenuItemUnit)x).Unit;
				ShapeInterfaceW.SetMLDescr(mcxData, cLangCode, cText, ref xx.LanguageDescriptionList);
				if (cLangCode == "EN" || cLangCode == "en-GB")
					xx.Descr = cText;
			}
			else
			{
				x.Description = cText;
			}
		}

		public void SetEnumDescr(TUIMenuItem x, string cLangCode, string cText)
		{
			if (x.IsParam || x is TUIMenuItemIO)
			{
				//
				// descrizione traducibile
				bool bFixDefaultLangDescr = false;
				// Normalized before comparing, so equal lists written differently are not counted
				// as changes.
				cText = NormalizeEnumList(cText);

				if (GetEnumDescr(x, cLangCode, true) != cText)
				{
					ShapeInterfaceW.SetMLDescr(mcxData, cLangCode, cText, ref x.Param.LanguageTextValueList);
					//
					// riverso l'eventuale modifica nel linguaggio inglese se eseguendo questa operazione posso gestire l'eventuale fallback
					if (cLangCode != "EN")
					{
						// The first entry of the translation list is treated as the English slot;
						// if it is empty, this language's text is copied there so English has a
						// fallback.
						bool bDescrPresent = x.Param.LanguageTextValueList != null && !string.IsNullOrEmpty(x.Param.LanguageTextValueList[0].Description);
						if (!string.IsNullOrEmpty(cText) &&  !bDescrPresent)
						{
							ShapeInterfaceW.SetMLDescr(mcxData, "EN", cText, ref x.Param.LanguageTextValueList);
							bFixDefaultLangDescr = true;
						}
					}

					Modified = true;
				}

				// descrizione base
				if (bFixDefaultLangDescr || (cLangCode == "EN" && x.Param.TextValues != cText))
				{
					x.Param.TextValues = cText;
					Modified = true;
					//
					if (!string.IsNullOrEmpty(cText))
					{
						double Min, Max;
						GetVariableAbsoluteMinMax(x, out Min, out Max);
						// Min and Max become the smallest and largest enum values, truncated to
						// int. Example: values 0, 1, 5 give Min 0 and Max 5.
						x.Min = (int)(Min);
						x.Max = (int)(Max);
					}
				}
			}
			else if (x is TUIMenuItemEnum)
			{
				TUIMenuItemEnum xx = (TUIMenuItemEnum)x;
				if (xx.Enum != null)
				{
					// Setting English rebuilds the enum items from cText. The other languages are
					// remapped by value afterwards; see the comments below.
					if (cLangCode == "EN")
					{
						// Translations are captured before the items are rebuilt from English,
						// then reapplied by value; English itself takes cText. Values that no
						// longer exist lose their translation.
						var llOldLangValues = new List<string>();
						foreach (var l in mcxData.LanguageList)
							llOldLangValues.Add(l.Code == cLangCode ? cText : GetEnumDescr(xx, l.Code, true));
						xx.SetItemsFromString(cText);

						// The rebuild writes only the base descriptions, so English is reapplied
						// too, into its translation slot.
						for (int nLang = 0; nLang < llOldLangValues.Count; nLang++)
						{
							var llOld = Conversion.SplitEnumList(llOldLangValues[nLang]);
							if (llOld != null)
							{
								for (int i = 0; i < llOld.Count; i++)
								{
									var ovo = xx.GetEnumItemByValue(llOld[i].StartIndex);
									if (ovo != null)
										SetDescr(ovo, mcxData.LanguageList[nLang].Code, llOld[i].TextValue);
								}
							}
						}
					}
					else
					{
						// A non-English text only relabels existing values, matched by StartIndex;
						// values not found in the enum are ignored.
						var ll = Conversion.SplitEnumList(cText);
						if (ll != null)
						{
							for (int i = 0; i < ll.Count; i++)
							{
								var ovo = xx.GetEnumItemByValue(ll[i].StartIndex);
								if (ovo != null)
									SetDescr(ovo, cLangCode, ll[i].TextValue);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Unlike SetDescr, this does not set Modified. For enums only single values (IsEnumValue)
		/// carry help text.
		/// </summary>
		public void SetHelpDescr(TUIMenuItem x, string cLangCode, string cText)
		{
			if (x.IsParam || x is TUIMenuItemIO)
			{
				//
				// descrizione traducibile
				ShapeInterfaceW.SetMLDescr(mcxData, cLangCode, cText, ref x.Param.HelpTextList);
			}
			else if (x is TUIMenuItemAlarm)
			{
				var xx = (TUIMenuItemAlarm)x;
				ShapeInterfaceW.SetMLDescr(mcxData, cLangCode, cText, ref xx.Alr.HelpTextList);
			}
			else if (x is TUIMenuItemEnum)
			{
				TUIMenuItemEnum xx = (TUIMenuItemEnum)x;
				if (xx.IsEnumValue)
					ShapeInterfaceW.SetMLDescr(mcxData, cLangCode, cText, ref xx.EnumItem.HelpTextList);
			}
		}

		/// <summary>
		/// With UseDefaultTranslation false, the fallback branch returns "" rather than the base
		/// description.
		/// </summary>
		public string GetDescr(TUIMenuItem x, string cLangCode, bool UseDefaultTranslation = true)
		{
			if (x.IsMenu)
			{
				return ShapeInterfaceW.GetMLDescr(mcxData, cLangCode, x.Description, x.Menu.LanguageDescriptionList, UseDefaultTranslation);
			}
			else if (x.IsParam || x is TUIMenuItemIO)
			{
				return ShapeInterfaceW.GetMLDescr(mcxData, cLangCode, x.Description, x.Param.LanguageDescriptionList, UseDefaultTranslation);
			}
			else if (x is TUIMenuItemAlarm)
			{
				var a = ((TUIMenuItemAlarm)x).Alr;
				return ShapeInterfaceW.GetMLDescr(mcxData, cLangCode, x.Description, a.LanguageDescriptionList, UseDefaultTranslation);
			}
			else if (x is TUIMenuItemEnum)
			{
				var e = ((TUIMenuItemEnum)x).EnumItem;
				if (e != null)
					return ShapeInterfaceW.GetMLDescr(mcxData, cLangCode, x.Description, e.LanguageDescriptionList, UseDefaultTranslation);
				return x.Description;
			}
			else if (x is TUIMenuItemString)
			{
				DescriptionStructure s = ((TUIMenuItemString)x).s;
				return ShapeInterfaceW.GetMLDescr(mcxData, cLangCode, x.Description, s.LanguageDescriptionList, UseDefaultTranslation);
			}
			else if (x is TUIMenuItemUnit)
			{
				MeasurementUnit u = ((TUIMenuItemUnit)x).Unit;
				return ShapeInterfaceW.GetMLDescr(mcxData, cLangCode, x.Description, u.LanguageDescriptionList, UseDefaultTranslation);
			}
			else
			{
				if (UseDefaultTranslation)
					return x.Description;
				return ""; //non sono riuscito a tradurre
			}
		}
		
		public string GetEnumDescr(TUIMenuItem x, string cLangCode = null, bool UseDefaultTranslation = true)
		{
			if (x == null)
				return null;
			else if (x.IsParam || x is TUIMenuItemIO)
			{
				//
				// se la variabile TUIMenuItem::Param::TextValues fa riferimento a un enumerativo globale allora 
				// il testo da restituire è quello relativo alla traduzione nella lingua cLangCode dell'enum globale
				TUIMenuItem e = GetItemByName(x.Param.TextValues);
				if (e is TUIMenuItemEnum)
					return GetEnumDescr(e, cLangCode, UseDefaultTranslation);
				//
				var xx = ShapeInterfaceW.GetMLDescr(mcxData, cLangCode, x.Param.TextValues, x.Param.LanguageTextValueList, UseDefaultTranslation);
				if (!string.IsNullOrEmpty(xx))
					xx = Conversion.NormalizeTranslatedEnumList(x.Param.TextValues, xx, true, true);
				return xx;
			}
			else if (x is TUIMenuItemEnum)
			{
				TUIMenuItemEnum xx = (TUIMenuItemEnum)x;
				if (xx.Enum != null)
				{
					return xx.GetItemsAsString(cLangCode, UseDefaultTranslation);
				}
			}

			return null;
		}

		/// <summary>
		/// Linear scan comparing the normalized list with each named enum's text in cLangCode. The
		/// first match in dictionary enumeration order wins; no match returns null.
		/// </summary>
		public TUIMenuItemEnum GetEnumByItems(string Items, string cLangCode = null)
		{
			Items = NormalizeEnumList(Items);
			foreach (TUIMenuItem x in ItemsListByName.Values)
			{
				if (x is TUIMenuItemEnum)
					if (string.Compare(((TUIMenuItemEnum)x).GetItemsAsString(cLangCode, true), Items) == 0)
						return (TUIMenuItemEnum)x;
			}

			return null;
		}

		public string GetHelpDescr(TUIMenuItem x, string cLangCode, bool UseDefaultTranslation = true)
		{
			if (x.IsParam)
			{
				return ShapeInterfaceW.GetMLDescr(mcxData, cLangCode, "", x.Param.HelpTextList, UseDefaultTranslation);
			}
			else if (x is TUIMenuItemAlarm)
			{
				var a = (TUIMenuItemAlarm)x;
				return ShapeInterfaceW.GetMLDescr(mcxData, cLangCode, "", a.Alr.HelpTextList, UseDefaultTranslation);
			}
			else if (x is TUIMenuItemEnum)
			{
				TUIMenuItemEnum e = (TUIMenuItemEnum)x;
				if (e.IsEnumValue)
					return ShapeInterfaceW.GetMLDescr(mcxData, cLangCode, "", e.EnumItem.HelpTextList, UseDefaultTranslation);
			}

			return null;
		}

		public static string NormalizeEnumList(string cEnumList)
		{
			return Conversion.NormalizeEnumList(cEnumList, true);
		}

		public static List<TUIMenuItemEnum> SplitEnumList(string cEnumList)
		{
			// A throwaway enum is built only to reuse its parsing; its items are not indexed
			// anywhere.
			TUIMenuItemEnum m = new TUIMenuItemEnum(new TEnum());
			m.SetItemsFromString(cEnumList); //in questo modo utilizzo la comoda funzione già implementata
			//
			List<TUIMenuItemEnum> lst = new List<TUIMenuItemEnum>();
			foreach (TUIMenuItem x in m.SubItems)
				lst.Add((TUIMenuItemEnum)x);
			return lst;
		}

		/// <summary>
		/// Recursive: each node takes the Menu and Param objects of the item named by LinkedName,
		/// when one exists, so both share one data object. Its Parent is then set.
		/// </summary>
		public void LinkUIMenu(TUIMenuItem Parent, TUIMenuItem x)
		{
			if (x == null)
				return;
			TUIMenuItem y = GetItemByName(x.LinkedName);
			if (y != null)
			{
				x.Menu = y.Menu;
				x.Param = y.Param;
			}

			x.Parent = Parent;
			if (x.SubItems != null)
			{
				foreach (TUIMenuItem xx in x.SubItems)
				{
					LinkUIMenu(x, xx);
				}
			}
		}

		/// <summary>
		/// Removes x from the serialized list of its kind, from the indices, and finally from its
		/// parent menu. A parameter is first removed from every menu under RootMenu. An IO function
		/// is removed from all four function lists, since its category is not checked.
		/// </summary>
		public void RemoveItem(TUIMenuItem x)
		{
			if (x == null)
				return;
			if (!string.IsNullOrEmpty(x.NormalizedVarPath))
				ItemsListByNormalizedPath.Remove(x.NormalizedVarPath);
			//
			if (x.IsMenu)
			{
				if (x.SubItems != null)
				{
					// Iterates backwards because each removal shrinks SubItems.
					for (int i = x.SubItems.Count - 1; i >= 0; i--)
					{
						if (x.SubItems[i].IsMenu)
							RemoveItem(x.SubItems[i]);
						else
							RemoveItemFromMenu(x, x.SubItems[i].VariableName);
					}
				}

				mcxData.MenuList.Remove(x.Menu);
				ItemsListByName.Remove(x.VariableName);
			}
			else if (x is TUIMenuItemIO)
			{
				TUIMenuItemIO io = (TUIMenuItemIO)x;
				mcxData.AnalogInputInstance.AIFunctionList.Remove(io.IOFn);
				mcxData.AnalogOutputInstance.AOFunctionList.Remove(io.IOFn);
				mcxData.DigitalInputInstance.DIFunctionList.Remove(io.IOFn);
				mcxData.DigitalOutputInstance.DOFunctionList.Remove(io.IOFn);
				ItemsListByName.Remove(x.VariableName);
			}
			else if (x.IsParam)
			{
				RemoveParamFromAnyMenu(RootMenu, x.VariableName);
				mcxData.ParamList.Remove(x.Param);
				ParamListByID.Remove(x.Param.ParamID);
				ItemsListByName.Remove(x.VariableName);
			}
			else if (x is TUIMenuItemIOType)
			{
				TUIMenuItemIOType it = (TUIMenuItemIOType)x;
				if (mcxData.AvailableAITypeList != null)
					mcxData.AvailableAITypeList.Remove(it.iot);
				if (mcxData.AvailableAOTypeList != null)
					mcxData.AvailableAOTypeList.Remove(it.iot);
				if (mcxData.AvailableDITypeList != null)
					mcxData.AvailableDITypeList.Remove(it.iot);
				if (mcxData.AvailableDOTypeList != null)
					mcxData.AvailableDOTypeList.Remove(it.iot);
				ItemsListByName.Remove(x.VariableName);
			}
			else if (x is TUIMenuItemEnum)
			{
				TUIMenuItemEnum it = (TUIMenuItemEnum)x;
				mcxData.Enums.Remove(it.Enum);
				ItemsListByName.Remove(x.VariableName);
			}
			else if (x is TUIMenuItemAlarm)
			{
				TUIMenuItemAlarm ai = (TUIMenuItemAlarm)x;
				mcxData.AlarmList.Remove(ai.Alr);
				ItemsListByName.Remove(x.VariableName);
			}
			else if (x is TUIMenuItemFunctionality)
			{
				TUIMenuItemFunctionality ai = (TUIMenuItemFunctionality)x;
				mcxData.DefineList.Remove(ai.DD);
				ItemsListByName.Remove(x.VariableName);
			}
			else if (x is TUIMenuItemString)
			{
				TUIMenuItemString m = (TUIMenuItemString)x;
				mcxData.GeneralStringsInstance.AppStringList.Remove(m.s);
				ItemsListByName.Remove(x.VariableName);
			}
			else if (x is TUIMenuItemUnit)
			{
				TUIMenuItemUnit u = (TUIMenuItemUnit)x;
				mcxData.PreassignedMUnit.Remove(u.Unit);
				ItemsListByName.Remove(x.VariableName);
			}

			if (x.Parent != null)
				x.Parent.RemoveItem(x);
			// The parent, if any, gets its order string rebuilt; a null parent makes this call
			// return at once.
			RefreshSubMenuOrder(x.Parent);
		}

		/// <summary>
		/// Removes the named sub-item from Menu only. A sub-menu takes all its content with it. A
		/// parameter is deleted from the project only when this is the last menu that uses it.
		/// </summary>
		public void RemoveItemFromMenu(TUIMenuItem Menu, string cName)
		{
			TUIMenuItem x = Menu.GetSubItem(cName);
			if (x != null)
			{
				if (x.IsMenu)
				{
					if (x.SubItems != null)
					{
						// Names are copied first because each recursive call changes x.SubItems.
						List<string> lst = new List<string>();
						foreach (TUIMenuItem xx in x.SubItems)
							lst.Add(xx.VariableName);
						foreach (string xx in lst)
							RemoveItemFromMenu(x, xx);
					}

					mcxData.MenuList.Remove(x.Menu);
					ItemsListByName.Remove(x.VariableName);
					if (!string.IsNullOrEmpty(x.NormalizedVarPath))
						ItemsListByNormalizedPath.Remove(x.NormalizedVarPath);
				}
				else if (x.IsParam)
				{
					List<TUIMenuItem> Usage = new List<TUIMenuItem>();
					// Starts above RootMenu so sibling top-level menus are searched as well.
					GetUsageList(RootMenu.Parent, cName, ref Usage);
					// A count of 1 means only this menu holds the parameter; with more uses only
					// this reference goes. Example: a parameter in two menus keeps its data on the
					// first removal and loses it on the second.
					if (Usage.Count == 1)
					{
						mcxData.ParamList.Remove(x.Param);
						ParamListByID.Remove(x.Param.ParamID);
						ItemsListByName.Remove(x.VariableName);
					}
				}

				Menu.SubItems.Remove(x);
				RefreshAllSubMenuOrder(Menu);
			}
		}

		/// <summary>
		/// Adds each menu that directly contains cName, at most once, then recurses into every
		/// sub-item.
		/// </summary>
		protected void GetUsageList(TUIMenuItem Menu, string cName, ref List<TUIMenuItem> UsageList)
		{
			if (Menu.SubItems != null && !UsageList.Contains(Menu))
			{
				foreach (TUIMenuItem x in Menu.SubItems)
				{
					if (x.VariableName == cName)
					{
						UsageList.Add(Menu);
						break;
					}
				}

				foreach (TUIMenuItem x in Menu.SubItems)
				{
					GetUsageList(x, cName, ref UsageList);
				}
			}
		}

		/// <summary>
		/// Removes cName from this menu first, then recurses into sub-menus. Because usage is
		/// counted on each removal, the last reference reached also deletes the parameter's data.
		/// </summary>
		protected void RemoveParamFromAnyMenu(TUIMenuItem Menu, string cName)
		{
			if (Menu.SubItems != null)
			{
				RemoveItemFromMenu(Menu, cName);
				foreach (TUIMenuItem x in Menu.SubItems)
				{
					if (x.IsMenu)
						RemoveParamFromAnyMenu(x, cName);
				}
			}
		}

		/// <summary>
		/// Depth-first; returns every node named cName, the root included, so shared references
		/// appear once per menu.
		/// </summary>
		internal List<TUIMenuItem> GetAllReferences(TUIMenuItem Root, string cName)
		{
			List<TUIMenuItem> lst = new List<TUIMenuItem>();
			if (Root.VariableName == cName)
				lst.Add(Root);
			if (Root.SubItems != null)
			foreach (var x in Root.SubItems)
			{
				List<TUIMenuItem> lst_x = GetAllReferences(x, cName);
				lst.AddRange(lst_x);
			}
			return lst;
		}

		/// <summary>
		/// Returns null when Parent is null or the name is taken; an empty name becomes
		/// "CFG_&lt;id&gt;". Outside the design app the new parameter defaults to a status
		/// variable.
		/// </summary>
		public TUIMenuItem CreateParameter(TUIMenuItem Parent, string cName)
		{
			if (Parent == null)
				return null;
			int nID = GetNextID();
			if (string.IsNullOrEmpty(cName))
				cName = "CFG_" + nID;

			if (GetItemByName(cName) != null)
				return null;
			Parameter p = new Parameter();
			p.ParamID = nID;
			p.VariableName = cName;
			p.ParentID = Parent.Menu.MenuID;
			p.Enabled = true;
			//
			// i parametri creati manualmente, di default, vengono inseriti in un indirizzo di stato
			if (!mcxData.MCXDesignApp)
				p.StatusVarSelected = true;
			//
			p.WritebleInOn = false;
			ConvertFromOlderFormat.FixLanguageList(mcxData, p.Description, ref p.LanguageDescriptionList);
			p.Label = "";
			p.DefaultValue = "0";
			p.Min = "0";
			p.Max = "0";
			p.Unit = "";
			p.Visibility = "";
			mcxData.ParamList.Add(p);
			//
			TUIMenuItem x = Parent.AddSubItem(p);
			ItemsListByName.Add(p.VariableName, x);
			RefreshSubMenuOrder(Parent);
			Modified = true;
			return x;
		}

		/// <summary>
		/// An empty name becomes e.g. "VIO_AI_57". Undefined returns null after using up an ID, and
		/// nothing is added. The function is indexed by name but is not placed in any menu.
		/// </summary>
		public TUIMenuItemIO CreateIOFunction(IOCategoryEnum IOCategory, string cName)
		{
			int nID = GetNextID();
			if (string.IsNullOrEmpty(cName))
				cName = "VIO_" + IOCategory.ToString() + "_" + nID;

			if (GetItemByName(cName) != null)
				return null;
			IOFunction p = new IOFunction();
			p.ParamID = nID;
			p.VariableName = cName;
			p.Enabled = true;
			//
			// i parametri creati manualmente, di default, vengono inseriti in un indirizzo di stato
			if (!mcxData.MCXDesignApp)
				p.StatusVarSelected = true;
			//
			p.WritebleInOn = false;
			ConvertFromOlderFormat.FixLanguageList(mcxData, p.Description, ref p.LanguageDescriptionList);
			p.Label = "";
			p.DefaultValue = "0";
			p.Min = "0";
			p.Max = "0";
			p.Unit = "";
			p.Visibility = "";
			//
			// inserisco nella lista corretta
			p.IOCategory = IOCategory;
			if (IOCategory == IOCategoryEnum.AI)
				mcxData.AnalogInputInstance.AIFunctionList.Add(p);
			else if (IOCategory == IOCategoryEnum.AO)
				mcxData.AnalogOutputInstance.AOFunctionList.Add(p);
			else if (IOCategory == IOCategoryEnum.DI)
				mcxData.DigitalInputInstance.DIFunctionList.Add(p);
			else if (IOCategory == IOCategoryEnum.DO)
				mcxData.DigitalOutputInstance.DOFunctionList.Add(p);
			else
				return null;
			//
			var x = new TUIMenuItemIO(p);
			AddItemByName(x);
			Modified = true;
			return x;
		}

		/// <summary>
		/// The alarm is indexed by name only; AddParameterReference puts it into menus.
		/// </summary>
		public TUIMenuItemAlarm CreateAlarm(string cName)
		{
			int nID = GetNextID();
			if (string.IsNullOrEmpty(cName))
				cName = "ALR_" + nID;

			if (GetItemByName(cName) != null)
				return null;
			Alarm m = new Alarm();
			m.VariableName = cName;
			ConvertFromOlderFormat.FixLanguageList(mcxData, m.Description, ref m.LanguageDescriptionList);
			m.AlarmEnabled = "1";
			m.ResetType = "0";
			m.StartupDelay = "0";
			m.SteadyDelay = "0";
			mcxData.AlarmList.Add(m);
			//
			TUIMenuItemAlarm x = new TUIMenuItemAlarm(m);
			ItemsListByName.Add(m.VariableName, x);
			Modified = true;
			return x;
		}


		/// <summary>
		/// Without a name, one is derived from the description, e.g. "Fan speed" gives
		/// "DESCR_Fan_speed"; with neither, "DESCR_&lt;id&gt;".
		/// </summary>
		public TUIMenuItemString CreateString(string cName, string cDescr)
		{
			int nID = GetNextID();
			if (string.IsNullOrEmpty(cName))
			{
				//
				// provo la normalizzazione da descrizione
				if (string.IsNullOrEmpty(cDescr))
					cName = "DESCR_" + nID;
				else
					cName = "DESCR_" + GetValidVariableName(cDescr);
			}

			if (GetItemByName(cName) != null)
				return null;
			DescriptionStructure m = new DescriptionStructure();
			m.VariableName = cName;
			m.Name = cDescr;
			ConvertFromOlderFormat.FixLanguageList(mcxData, m.Name, ref m.LanguageDescriptionList);
			//
			mcxData.GeneralStringsInstance.AppStringList.Add(m);
			//
			TUIMenuItemString x = new TUIMenuItemString(m);
			ItemsListByName.Add(m.VariableName, x);
			Modified = true;
			return x;
		}

		public TUIMenuItemEnum CreateNamedEnum(string cName)
		{
			int nID = GetNextID();
			if (string.IsNullOrEmpty(cName))
				cName = "ENUM_" + nID;

			if (GetItemByName(cName) != null)
				return null;
			TEnum m = new TEnum();
			m.Name = cName;
			m.EnumItems = new List<TEnumItem>();
			mcxData.Enums.Add(m);
			//
			TUIMenuItemEnum x = new TUIMenuItemEnum(m);
			ItemsListByName.Add(m.Name, x);
			Modified = true;
			return x;
		}

		public TUIMenuItemUnit CreateNamedUnit(string cName, string cUnit = null)
		{
			if (GetItemByName(cName) != null)
				return null;

			// The first unit ever created is preceded by a "DataType_None" unit, so that entry is
			// always first in the list.
			if (mcxData.PreassignedMUnit.Count == 0)
			{
				TUIMenuItemUnit xNone = new TUIMenuItemUnit(new MeasurementUnit() { Name = "DataType_None" });
				mcxData.PreassignedMUnit.Add(xNone.Unit);
				ItemsListByName.Add(xNone.VariableName, xNone);
			}

			MeasurementUnit m = new MeasurementUnit();
			m.Name = cName;
			m.Descr = cUnit;
			mcxData.PreassignedMUnit.Add(m);
			//
			TUIMenuItemUnit x = new TUIMenuItemUnit(m);
			ItemsListByName.Add(m.Name, x);
			Modified = true;
			return x;
		}

		/// <summary>
		/// Only two lists are used here: Output adds to the AO type list, otherwise to the AI type
		/// list. The type is reachable by name through SupportedIOTypes rather than
		/// ItemsListByName.
		/// </summary>
		public TUIMenuItemEnum CreateIOType(string cName, bool Output)
		{
			if (GetItemByName(cName) != null)
				return null;
			IOType iot = new IOType() { BasicTypeID = 0 };
			iot.DefineName = cName;
			if (Output)
				mcxData.AvailableAOTypeList.Add(iot);
			else
				mcxData.AvailableAITypeList.Add(iot);

			TUIMenuItemIOType x = new TUIMenuItemIOType(iot, Output);
			SupportedIOTypes.AddSubItem(x);
			Modified = true;
			return x;
		}

		/// <summary>
		/// Adds a new tree node that wraps the same Parameter, Alarm or IOFunction object, so
		/// several menus share one definition. Returns null when Parent is not a menu, Param is not
		/// a parameter or alarm, or the menu already holds that name.
		/// </summary>
		public TUIMenuItem AddParameterReference(TUIMenuItem Parent, TUIMenuItem Param)
		{
			if (!((Parent != null) && Parent.IsMenu && Param != null && (Param.IsParam || Param is TUIMenuItemAlarm)))
				return null;
			if (Parent.GetSubItem(Param.VariableName) != null)
				return null;
			TUIMenuItem x;
			if (Param is TUIMenuItemAlarm)
				x = Parent.AddSubItem(new TUIMenuItemAlarm(((TUIMenuItemAlarm)Param).Alr));
			else if (Param is TUIMenuItemIO)
				x = Parent.AddSubItem(new TUIMenuItemIO(((TUIMenuItemIO)Param).IOFn));
			else
				x = Parent.AddSubItem(new TUIMenuItem(Param.Param));
			RefreshSubMenuOrder(Parent);
			Modified = true;
			return x;
		}

		public List<LanguageElement> LanguageList
		{
			get
			{
				return mcxData.LanguageList;
			}
		}

		/// <summary>
		/// Returns false for an empty or taken name or a null item, and true without changes when
		/// the name is unchanged. The name check runs before the null check on x.
		/// </summary>
		public bool UpdateVariableName(TUIMenuItem x, string cNewName, bool bUpdateReferences = false)
		{
			if (string.IsNullOrEmpty(cNewName))
				return false;
			if (this.GetItemByName(cNewName) != null)
				return false;
			if (x == null)
				return false;
			if (x.VariableName == cNewName)
				return true;
			//
			string cOldName = x.VariableName;
			x.VariableName = cNewName;
			// Only the name index is re-keyed; ItemsListByNormalizedPath is left as it is.
			ItemsListByName.Remove(cOldName);
			ItemsListByName.Add(x.VariableName, x);
			//
			RefreshAllSubMenuOrder(RootMenu.Parent);
			//
			if (bUpdateReferences)
			{
				// References are matched by whole-field string equality; names inside expressions
				// are not rewritten.
				if (mcxData.GatewayData.EDFMenuName == cOldName)
					mcxData.GatewayData.EDFMenuName = cNewName;

				if (mcxData.GatewayData.ED3MenuName == cOldName)
					mcxData.GatewayData.ED3MenuName = cNewName;

				if (mcxData.GatewayData.ED4MenuName == cOldName)
					mcxData.GatewayData.ED4MenuName = cNewName;

				ConvertFromOlderFormat.UpdateVariableNameInTags(mcxData.GatewayData.NormalizedDevice, cOldName, cNewName);

				foreach (var x2 in mcxData.ParamList)
				{
					if (!string.IsNullOrEmpty(x2.InputVar))
						if (x2.InputVar == cOldName)
							x2.InputVar = cNewName;
					if (cOldName == x2.Unit)
						x2.Unit = cNewName;
					if (cOldName == x2.Min)
						x2.Min = cNewName;
					if (cOldName == x2.Max)
						x2.Max = cNewName;
					if (cOldName == x2.Dependence)
						x2.Dependence = cNewName;
					if (cOldName == x2.TextValues)
					{
						x2.TextValues = cNewName;
						// Every translation entry is set to the new enum name, replacing each
						// language's former text.
						foreach (var ll in x2.LanguageTextValueList)
							ll.Description = x2.TextValues;
					}
				}

				// The wrapper setters write through to the project configs, so these renames
				// persist.
				foreach (var x2 in IOConfiguration)
				{
					if (x2.DefaultIOTypeConfig == cOldName)
						x2.DefaultIOTypeConfig = cNewName;
					if (x2.DefaultFunction == cOldName)
						x2.DefaultFunction = cNewName;
					if (x2.DynamicIOTypeConfig == cOldName)
						x2.DynamicIOTypeConfig = cNewName;
					if (x2.CalibrationVar == cOldName)
						x2.CalibrationVar = cNewName;
					if (x2.DynamicFunction == cOldName)
						x2.DynamicFunction = cNewName;
					if (x2.MaxValueVar == cOldName)
						x2.MaxValueVar = cNewName;
					if (x2.MinValueVar == cOldName)
						x2.MinValueVar = cNewName;
					if (x2.OverrideVar == cOldName)
						x2.OverrideVar = cNewName;
					if (x2.PolarityVar == cOldName)
						x2.PolarityVar = cNewName;
					if (x2.StatusVar == cOldName)
						x2.StatusVar = cNewName;
					if (x2.SupportedINVar == cOldName)
						x2.SupportedINVar = cNewName;
					if (x2.SupportedOUTVar == cOldName)
						x2.SupportedOUTVar = cNewName;
				}

				for (int i = 1; i <= 4; i++)
				{
					List<IOFunction> lst = null;
					if (i == 1)
						lst = mcxData.DigitalInputInstance.DIFunctionList;
					else if (i == 2)
						lst = mcxData.DigitalOutputInstance.DOFunctionList;
					else if (i == 3)
						lst = mcxData.AnalogInputInstance.AIFunctionList;
					else if (i == 4)
						lst = mcxData.AnalogOutputInstance.AOFunctionList;

					foreach (var x2 in lst)
					{
						if (cOldName == x2.InputVar)
							x2.InputVar = cNewName;
						if (cOldName == x2.Unit)
							x2.Unit = cNewName;
						if (cOldName == x2.Min)
							x2.Min = cNewName;
						if (cOldName == x2.Max)
							x2.Max = cNewName;
						if (cOldName == x2.CalibrationVar)
							x2.CalibrationVar = cNewName;
						if (cOldName == x2.OverrideVar)
							x2.OverrideVar = cNewName;
						if (cOldName == x2.DefaultType)
							x2.DefaultType = cNewName;
						if (cOldName == x2.Dependence)
							x2.Dependence = cNewName;
					}
				}
			}

			return true;
		}

		public List<TUIMenuItem> GetVariables()
		{
			List<TUIMenuItem> lstP = new List<TUIMenuItem>();
			foreach (TUIMenuItem x in ItemsListByName.Values)
			{
				if (x.IsParam)
					lstP.Add(x);
			}

			return lstP;
		}

		/// <summary>
		/// Keeps ASCII letters, digits and underscores, maps every other character to "_", and
		/// prefixes a leading digit with "_". Example: "3 fan-A" becomes "_3_fan_A". Null gives "".
		/// </summary>
		public static string GetValidVariableName(string cName)
		{
			const string cValidChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz_0123456789";
			string cTemp = "";
			if (cName != null)
			{
				for (int i = 0; i < cName.Length; i++)
				{
					char c = cName[i];
					if (cTemp.Length == 0 && char.IsDigit(c))
						cTemp += "_" + c;
					else if (cValidChars.IndexOf(c) < 0)
						cTemp += "_";
					else
						cTemp += c;
				}
			}

			return cTemp;
		}

		/// <summary>
		/// Recursively copies MenuSrc from one project into MenuDst of another. A menu reuses a
		/// same-named sub-menu of MenuDst or creates one, with an automatic name if the name is
		/// taken elsewhere. A parameter found by name is reused as a reference unless
		/// AlwaysCreateParameterWithNewName is set. Otherwise a new one is created and its fields
		/// and texts copied in every source language. Returns the created or reused node, or null.
		/// </summary>
		public static TUIMenuItem CopyMenu(ShapeInterface_v2 mcxs_src, TUIMenuItem MenuSrc, ShapeInterface_v2 mcxs_dst, TUIMenuItem MenuDst, bool CreateNewMenus, bool CreateNewParameters, bool AlwaysCreateParameterWithNewName)
		{
			if (!MenuDst.IsMenu)
				return null;
			TUIMenuItem xRet = null;
			if (MenuSrc.IsMenu)
			{
				TUIMenuItem RetSrc = MenuDst.GetSubItem(MenuSrc.VariableName);
				if (RetSrc == null && !CreateNewMenus)
					return null;
				if (RetSrc == null)
				{
					//
					// chiave per l'inserimento automatico di un nuovo nome nel caso quello originale sia gia usato
					if (mcxs_dst.GetItemByName(MenuSrc.VariableName) != null)
					{
						RetSrc = mcxs_dst.CreateMenu(MenuDst, null); // evito il duplicate e faccio generare il nome automaticamente
					}
					else
					{
						RetSrc = mcxs_dst.CreateMenu(MenuDst, MenuSrc.VariableName);
					}

					//
					MenuElement m = MenuSrc.Menu;
					RetSrc.Menu.Dependence = m.Dependence;
					RetSrc.Menu.Enabled = m.Enabled;
					RetSrc.Menu.Label = m.Label;
					RetSrc.Menu.Level = m.Level;
					RetSrc.Menu.OutCodeID = m.OutCodeID;
					RetSrc.Menu.OutCodeRef = m.OutCodeRef;
					// The copied order string is rebuilt from the actual sub-items when each
					// child's copy refreshes its destination menu.
					RetSrc.Menu.SubItemsOrder = m.SubItemsOrder;
					RetSrc.Menu.Visibility = m.Visibility;
					//
					foreach (var x in mcxs_src.LanguageList)
					{
						mcxs_dst.SetDescr(RetSrc, x.Code, ShapeInterfaceW.GetMLDescr(mcxs_src.mcxData, x.Code, m.Description, m.LanguageDescriptionList, true));
					}
				}
				else
				{
					// When reusing a menu, the source order is appended to the existing one.
					RetSrc.Menu.SubItemsOrder += MenuSrc.Menu.SubItemsOrder;
				}

				if (MenuSrc.SubItems != null)
				{
					foreach (TUIMenuItem xChild in MenuSrc.SubItems)
					{
						CopyMenu(mcxs_src, xChild, mcxs_dst, RetSrc, CreateNewMenus, CreateNewParameters, AlwaysCreateParameterWithNewName);
					}
				}

				xRet = RetSrc;
			}
			else if (MenuSrc.IsParam)
			{
				//
				// verifico se esiste giá la variabile definita nel progetto originale 
				// nel caso venga impoasto il riutilizzo di questa e non la creazione di una nuova
				TUIMenuItem RetSrc = mcxs_dst.GetItemByName(MenuSrc.VariableName);
				if (RetSrc == null && !CreateNewParameters)
					return null;
				if (RetSrc != null && !AlwaysCreateParameterWithNewName)
				{
					mcxs_dst.AddParameterReference(MenuDst, RetSrc);
					// Null skips the field copy below, so the reused variable keeps its own
					// settings.
					RetSrc = null; //il parametro é stato creato da un progetto precedente e di conseguenza non devo gestire la copia
				}
				else if (RetSrc != null && AlwaysCreateParameterWithNewName)
				{
					RetSrc = mcxs_dst.CreateParameter(MenuDst, null); // evito il duplicate e faccio generare il nome automaticamente
				}
				else
				{
					RetSrc = mcxs_dst.CreateParameter(MenuDst, MenuSrc.VariableName);
				}

				if (RetSrc != null)
				{
					// copio i campi 
					RetSrc.AccLevelR = MenuSrc.AccLevelR;
					RetSrc.AccLevelW = MenuSrc.AccLevelW;
					RetSrc.CopyType = MenuSrc.CopyType;
					RetSrc.ConfigLock = MenuSrc.ConfigLock;
					RetSrc.Decimals = MenuSrc.Decimals;
					RetSrc.Default = MenuSrc.Default;
					RetSrc.DefaultStr = MenuSrc.DefaultStr;
					RetSrc.Dependency = MenuSrc.Dependency;
					RetSrc.Description = MenuSrc.Description;
					RetSrc.DynamicMax = MenuSrc.DynamicMax;
					RetSrc.DynamicMin = MenuSrc.DynamicMin;
					RetSrc.EngUnit = MenuSrc.EngUnit;
					RetSrc.IsCommand = MenuSrc.IsCommand;
					RetSrc.IsEnabled = MenuSrc.IsEnabled;
					RetSrc.IsPersistent = MenuSrc.IsPersistent;
					// A symbolic limit lives in DynamicMin/DynamicMax; the numeric setters would overwrite it.
					if (MenuSrc.DynamicMin == null)
						RetSrc.Min = MenuSrc.Min;
					if (MenuSrc.DynamicMax == null)
						RetSrc.Max = MenuSrc.Max;
					RetSrc.Label = MenuSrc.Label;
					RetSrc.ModbusAddress = MenuSrc.ModbusAddress;
					RetSrc.ModbusAddressBit = MenuSrc.ModbusAddressBit;
					RetSrc.VarType = MenuSrc.VarType;
					RetSrc.VisibilityRule = MenuSrc.VisibilityRule;
					RetSrc.NormalizedDataType = MenuSrc.NormalizedDataType;
					RetSrc.NormalizedVarPath = MenuSrc.NormalizedVarPath;
					RetSrc.NormalizedVarID = MenuSrc.NormalizedVarID;
					//
					foreach (var x in mcxs_src.LanguageList)
					{
						mcxs_dst.SetDescr(RetSrc, x.Code, ShapeInterfaceW.GetMLDescr(mcxs_src.mcxData, x.Code, MenuSrc.Param.Description, MenuSrc.Param.LanguageDescriptionList, true));
					}

					// Enum texts are copied after the descriptions, language by language, through
					// SetEnumDescr, which also recomputes Min/Max.
					if (MenuSrc.HasEnum)
					{
						foreach (var x in mcxs_src.LanguageList)
						{
							mcxs_dst.SetEnumDescr(RetSrc, x.Code, ShapeInterfaceW.GetMLDescr(mcxs_src.mcxData, x.Code, MenuSrc.Param.TextValues, MenuSrc.Param.LanguageTextValueList, true));
						}
					}
				}

				xRet = RetSrc;
			}

			mcxs_dst.RefreshSubMenuOrder(MenuDst);
			return xRet;
		}

		/// <summary>
		/// Order: top-level parameters (Link == -1), then alarms, then named enums, each in stored
		/// order.
		/// </summary>
		public List<string> GetDatabaseItemOrder()
		{
			List<string> lst = new List<string>();
			// ricavo l'ordine dalla lista dei parametri
			foreach (Parameter x in mcxData.ParamList)
			{
				if (x.Link == -1)
					lst.Add(x.VariableName);
			}

			foreach (Alarm x in mcxData.AlarmList)
			{
				lst.Add(x.VariableName);
			}

			if (mcxData.Enums != null)
			{
				foreach (TEnum x in mcxData.Enums)
				{
					lst.Add(x.Name);
				}
			}

			return lst;
		}

		/// <summary>
		/// For a menu, rebuilds SubItemsOrder as "A;B;C;" with a trailing ';', or null when there
		/// are no sub-items, and sets Modified only when the string changes. For an enum, rewrites
		/// EnumItems in sub-item order and always sets Modified.
		/// </summary>
		internal void RefreshSubMenuOrder(TUIMenuItem Menu)
		{
			if (Menu == null)
				return;
			if (Menu.IsMenu)
			{
				string cOrder;
				if (Menu.SubItems == null)
					cOrder = null;
				else
				{
					StringBuilder s = new StringBuilder();
					for (int i = 0; i < Menu.SubItems.Count; i++)
					{
						s.Append(Menu.SubItems[i].VariableName + ";");
					}

					cOrder = s.ToString();
				}

				if (Menu.Menu.SubItemsOrder != cOrder)
				{
					Menu.Menu.SubItemsOrder = cOrder;
					Modified = true;
				}
			}
			else if (Menu is TUIMenuItemEnum && Menu.SubItems != null)
			{
				TUIMenuItemEnum e = (TUIMenuItemEnum)Menu;
				e.Enum.EnumItems.Clear();
				foreach (TUIMenuItem x in Menu.SubItems)
					e.Enum.EnumItems.Add(((TUIMenuItemEnum)x).EnumItem);
				Modified = true;
			}
		}

		public void ClearProject()
		{
			// Keeps only the first menu element, so MenuList must hold at least one entry or
			// RemoveRange throws. Enums, strings, units and IO functions are not cleared.
			mcxData.ParamList.Clear();
			mcxData.MenuList.RemoveRange(1, mcxData.MenuList.Count - 1);
			mcxData.AlarmList.Clear();
			mcxData.LastItemID = 0;
			// Nulling the index is what makes LoadParamList rebuild everything below.
			ItemsListByName = null;
			Errors.Clear();
			DeviceInfo = null;
			DeviceInfoExp = null;
			LoadParamList();
		}

		public string VarType
		{
			get
			{
				return mcxData.MCXModel;
			}


			set
			{
				mcxData.MCXModel = value;
			}
		}

		public ConversionTypeEnum ApplicationType
		{
			get
			{
				return mcxData.ApplicationTypeE;
			}


			set
			{
				mcxData.ApplicationTypeE = value;
			}
		}

		public bool SaveProject(string cFileName)
		{
			UpdateProjectData();
			// A negative result from SaveXMLParams means failure.
			if ((Utils.SaveXMLParams(cFileName, mcxData) >= 0))
				return true;
			return false;
		}

		//
		// filtri per avere le variabili con un tipo specifico
		public List<TUIMenuItemAlarm> GetAllAlarms()
		{
			//
			List<TUIMenuItemAlarm> lst = new List<TUIMenuItemAlarm>();
			foreach (TUIMenuItem x in ItemsListByName.Values)
			{
				if (x is TUIMenuItemAlarm)
					lst.Add((TUIMenuItemAlarm)x);
			}

			return lst;
		}

		public List<TUIMenuItemEnum> GetAllNamedEnums()
		{
			//
			List<TUIMenuItemEnum> lst = new List<TUIMenuItemEnum>();
			foreach (TUIMenuItem x in ItemsListByName.Values)
			{
				if (x is TUIMenuItemEnum)
					lst.Add((TUIMenuItemEnum)x);
			}

			return lst;
		}

		public List<TUIMenuItemUnit> GetAllNamedUnits()
		{
			//
			List<TUIMenuItemUnit> lst = new List<TUIMenuItemUnit>();
			foreach (TUIMenuItem x in ItemsListByName.Values)
			{
				if (x is TUIMenuItemUnit)
					lst.Add((TUIMenuItemUnit)x);
			}

			return lst;
		}

		public List<TUIMenuItem> GetAllVars()
		{
			//
			List<TUIMenuItem> lst = new List<TUIMenuItem>();
			foreach (TUIMenuItem x in ItemsListByName.Values)
			{
				if (x.IsParam)
					lst.Add(x);
			}

			return lst;
		}

		public List<TUIMenuItemFunctionality> GetAllFunctionalities()
		{
			//
			List<TUIMenuItemFunctionality> lst = new List<TUIMenuItemFunctionality>();
			foreach (TUIMenuItem x in ItemsListByName.Values)
			{
				if (x is TUIMenuItemFunctionality)
					lst.Add((TUIMenuItemFunctionality)x);
			}

			return lst;
		}

		public List<TUIMenuItemIO> GetAllIOFunctions()
		{
			//
			List<TUIMenuItemIO> lst = new List<TUIMenuItemIO>();
			foreach (TUIMenuItem x in ItemsListByName.Values)
			{
				if (x is TUIMenuItemIO)
					lst.Add((TUIMenuItemIO)x);
			}

			return lst;
		}

		public List<TUIMenuItemString> GetAllStrings()
		{
			//
			List<TUIMenuItemString> lst = new List<TUIMenuItemString>();
			foreach (TUIMenuItem x in ItemsListByName.Values)
			{
				if (x is TUIMenuItemString)
					lst.Add((TUIMenuItemString)x);
			}

			return lst;
		}

		//
		// filtra la lista passata come argomento e restituisce solo le variabili valide per le dipendenze impostate su di app, classe e flag sistema di funzionamento
		public List<T> FilterActiveItems<T>(List<T> lst, bool RemoveDisabled = false) where T : TUIMenuItem
		{
			List<T> lst_ret = new List<T>();
			//
			for (int i = 0; i < lst.Count; i++)
			{
				T item = lst[i];
				if (IsActive(item))
					if (!RemoveDisabled || item.IsEnabled)
						lst_ret.Add(item);
			}

			return lst_ret;
		}

		public string GetEDFDeviceSpecificTag(string cTagName, string cDefault)
		{
			return EDFUtils.GetEDFDeviceSpecificTag(mcxData, cTagName, cDefault);
		}
		
		public void SetEDFDeviceSpecificTag(string cTagName, string cValue)
		{
			EDFUtils.SetEDFDeviceSpecificTag(mcxData, cTagName, cValue);
		}
		public void SetEDFXmlTag(string cTagName, string cValue, string cAlternateDescr)
		{
			EDFUtils.SetEDFXmlTag(mcxData, cTagName, cValue, cAlternateDescr);
		}

		public string GetTagValue(string cTagName, string cDefault)
		{
			return NormalizedDeviceServices.GetTagValue(mcxData, cTagName, cDefault);
		}

		public void SetTagValue(string cTagName, string cValue)
		{
			NormalizedDeviceServices.SetTagValue(mcxData, cTagName, cValue);
		}

		public void RemoveTagValue(MCXShapeData mcxdata, string cTagName)
		{
			NormalizedDeviceServices.RemoveTagValue(mcxData, cTagName);
		}

		public EDFTagListItem GetAnyEDFTag(string cTagName)
		{
			return EDFUtils.GetAnyEDFTag(mcxData, cTagName);
		}

		public bool IsActive(TUIMenuItem x)
		{
			if (UsefulFunctions.IsValidForDependence(mcxData, x.Dependency))
				return true;
			return false;
		}

		/// <summary>
		/// For an enum-valued parameter, Min and Max are the smallest and largest StartIndex, after
		/// resolving a named enum to its text; an empty list gives 0 and 0. Other parameters use
		/// the project's absolute limits, and non-parameters their own Min/Max.
		/// </summary>
		public void GetVariableAbsoluteMinMax(TUIMenuItem p, out double Min, out double Max)
		{
			if (p.IsParam)
			{
				if (p.HasEnum)
				{
					string cEnum = p.Param.TextValues;
					TUIMenuItem x = GetItemByName(cEnum);
					if (x is TUIMenuItemEnum)
						cEnum = GetEnumDescr(x, null);

					int Min_i, Max_i;
					List<ParamTextValue> ll = Conversion.SplitEnumList(cEnum);
					if (ll.Count > 0)
					{
						Min_i = int.MaxValue;
						Max_i = int.MinValue;
						foreach (ParamTextValue l in ll)
						{
							if (l.StartIndex < Min_i)
								Min_i = l.StartIndex;
							if (l.StartIndex > Max_i)
								Max_i = l.StartIndex;
						}
					}
					else
					{
						Min_i = 0;
						Max_i = 0;
					}

					Min = Min_i;
					Max = Max_i;
				}
				else
					ConversionBasic.GetParamAbsoluteMinMax(mcxData, p.Param, out Min, out Max);
			}
			else
			{
				Min = p.Min;
				Max = p.Max;
			}
		}

		/// <summary>
		/// DynamicMin/DynamicMax name other variables; a limit resolves to null when missing,
		/// disabled or inactive. Enum parameters and non-parameters have no dynamic limits.
		/// </summary>
		public void GetVariableDynamicMinMax(TUIMenuItem p, out TUIMenuItem Min, out TUIMenuItem Max)
		{
			if (p.IsParam && !p.HasEnum)
			{
				string cEnum_Min = p.DynamicMin;
				string cEnum_Max = p.DynamicMax;
				Min = GetItemByName(cEnum_Min);
				Max = GetItemByName(cEnum_Max);
				if (Min != null && (!Min.IsEnabled || !IsActive(Min)))
					Min = null;
				if (Max != null && (!Max.IsEnabled || !IsActive(Max)))
					Max = null;
			}
			else
			{
				Min = null;
				Max = null;
			}
		}

		public int GetCDFVer()
		{
			TCDF cdf = new TCDF();
			// Reads the header defaults of a new TCDF, not the project's data.
			return cdf.Header.CDFVer;
		}

		public int GetCDFFormat()
		{
			TCDF cdf = new TCDF();
			return cdf.Header.CDFFormat;
		}

		//
		//
		public bool Modified = false;
		/// <summary>
		/// Collects messages such as duplicate names found while loading; cleared on each rebuild.
		/// </summary>
		public List<string> Errors = new List<string>();

		//
		//
		protected static ShapeInterface_v2 cache_mcxs;

		protected internal MCXShapeData mcxData;
		/// <summary>
		/// Name index: one node per defined name, the definition and not a menu reference.
		/// </summary>
		protected Dictionary<string, TUIMenuItem> ItemsListByName = null;
		protected Dictionary<string, TUIMenuItem> ItemsListByNormalizedPath = null;
		/// <summary>
		/// Top-level parameters by ParamID, plus IO functions whose ID does not clash; used to
		/// resolve links.
		/// </summary>
		protected Dictionary<int, Parameter> ParamListByID = null;
		protected TUIMenuItem _RootMenu = null;

		//
		//
		protected ShapeInterface_v2(MCXShapeData mcxdata, bool ConvertFromOldFormat)
		{
			//
			// aggiorno il contenuto in base alla verisone corrente
			if (ConvertFromOldFormat && mcxdata != null && mcxdata.MenuList != null && mcxdata.MenuList.Count > 0)
				ConvertFromOlderFormat.UpgradeOldFormat_2017(mcxdata);
			//
			mcxData = mcxdata;
			LoadParamList();
		}

		/// <summary>
		/// Rebuilds every index and the menu tree from mcxData, only while ItemsListByName is null.
		/// The order matters: items are indexed by name before menus are filled from their order
		/// strings, and menus are parented before links are resolved. IO types precede
		/// LoadIOConfig; enums, strings, defines and units come after it.
		/// </summary>
		protected void LoadParamList()
		{
			if (ItemsListByName == null)
			{
				Errors.Clear();
				ParamListByID = new Dictionary<int, Parameter>();
				ItemsListByName = new Dictionary<string, TUIMenuItem>();
				ItemsListByNormalizedPath = new Dictionary<string, TUIMenuItem>();
				//
				if (mcxData == null)
					return;
				Dictionary<int, TUIMenuItem> MenuList = new Dictionary<int, TUIMenuItem>();
				TUIMenuItem RootMenu = TUIMenuItem.CreateRootMenu();
				RootMenu.Menu.ParentID = -1;
				// Synthetic root under key 0, so menus with ParentID 0 attach to it.
				MenuList.Add(0, RootMenu);
				//
				foreach (MenuElement x in mcxData.MenuList)
				{
					// Raises LastItemID so GetNextID cannot hand out an existing ID.
					if (x.MenuID > mcxData.LastItemID)
						mcxData.LastItemID = x.MenuID;
					TUIMenuItem xx = new TUIMenuItem(x);
					// Two menus with the same MenuID make Add throw.
					MenuList.Add(xx.ItemID, xx);
					AddItemByName(xx);
				}

				// trovo l'id piú alto
				foreach (Parameter x in mcxData.ParamList)
				{
					if (x.ParamID > mcxData.LastItemID)
						mcxData.LastItemID = x.ParamID;
				}

				// duplico i parametri creando il ponte utilizzando parametri al top level
				foreach (Parameter x in mcxData.ParamList)
				{
					// Only definitions (Link == -1) are indexed; linked entries are resolved
					// further down.
					if (x.Link == -1)
					{
						ParamListByID.Add(x.ParamID, x);
						TUIMenuItem xx = new TUIMenuItem(x);
						AddItemByName(xx);
					}
				}

				// importo le variabili IO con il loro enumerativo relativo
				for (int i = 1; i <= 4; i++)
				{
					List<IOFunction> lst = null;
					if (i == 1)
						lst = mcxData.DigitalInputInstance.DIFunctionList;
					else if (i == 2)
						lst = mcxData.DigitalOutputInstance.DOFunctionList;
					else if (i == 3)
						lst = mcxData.AnalogInputInstance.AIFunctionList;
					else if (i == 4)
						lst = mcxData.AnalogOutputInstance.AOFunctionList;

					// Index 0 of each IO list is the "not used" placeholder (AI_Not_Used, ...), so
					// indexing starts at 1.
					for (int j = 1; j < lst.Count; j++)
					{
						TUIMenuItemIO xx = new TUIMenuItemIO(lst[j]);
						AddItemByName(xx);
						// An IO function whose ID already belongs to a parameter is left out of
						// ParamListByID.
						if (!ParamListByID.ContainsKey(xx.ItemID))
							ParamListByID.Add(xx.ItemID, xx.Param);
					}
				}

				// importo gli allarmi
				foreach (Alarm x in mcxData.AlarmList)
				{
					if (!string.IsNullOrEmpty(x.VariableName))
					{
						TUIMenuItemAlarm xx = new TUIMenuItemAlarm(x);
						AddItemByName(xx);
					}
				}


				// importo i menu, gli allarmi e i parametri
				foreach (TUIMenuItem x in MenuList.Values)
				{
					if (x.Menu != null && !string.IsNullOrEmpty(x.Menu.SubItemsOrder))
					{
						string[] lst = x.Menu.SubItemsOrder.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
						foreach (string cName in lst)
						{
							TUIMenuItem xx = GetItemByName(cName);
							if (xx != null)
							{
								//
								// se il riferimento é già assegnato a un menu specifico 
								// creo un nuovo riferimento (nel caso in cui siano state aggiunti riferimenti
								// nei log e in reset alla fine non identificheró come "Current" il menu log o "rimpallerý" tra l'uno e l'altro
								if (xx.Parent != null)
								{
									if (xx is TUIMenuItemAlarm)
										xx = new TUIMenuItemAlarm(((TUIMenuItemAlarm)xx).Alr);
									else if (xx is TUIMenuItemIO)
										xx = new TUIMenuItemIO((IOFunction)xx.Param);
									else
										xx = new TUIMenuItem(xx.Param);
								}

								x.AddSubItem(xx);
							}
						}
					}
				}

				// importo tutto al rispettivo padre
				foreach (TUIMenuItem x in MenuList.Values)
				{
					if ((x.Parent == null))
					{
						TUIMenuItem xx;
						// A negative ParentID, or one with no matching menu, leaves the menu
						// parentless for the next loop.
						if ((x.Menu.ParentID >= 0 && MenuList.TryGetValue(x.Menu.ParentID, out xx)))
							xx.AddSubItem(x);
					}
				}

				// aggiungo ai riferimenti al top level
				foreach (TUIMenuItem x in MenuList.Values)
				{
					// Every remaining parentless menu goes under the synthetic root.
					if ((x.Parent == null)
						   && (x != RootMenu))
						RootMenu.AddSubItem(x);
				}

				// evadenzio i link
				foreach (Parameter x in mcxData.ParamList)
				{
					TUIMenuItem xParent;
					// Resolves each parameter's link and adds the target under the parameter's
					// menu, unless that menu already has it.
					if (x.ParentID > 0 && MenuList.TryGetValue(x.ParentID, out xParent))
					{
						TUIMenuItem xLink = null;
						Parameter linkedParam = GetParamFromLink(x);
						if (linkedParam != null && !string.IsNullOrEmpty(linkedParam.VariableName))
						{
							if (ItemsListByName.TryGetValue(linkedParam.VariableName, out xLink))
							{
								// se il riferimento é giá stato assegnato non faccio niente
								if (xParent.GetSubItem(linkedParam.VariableName) == null)
								{
									xParent.AddSubItem(xLink.Param);
								}
							}
						}
					}
				}

				// creo l'enumerativo con i tipi di IO supportati dai vari tipi di I/O
				SupportedIOTypes = new TUIMenuItemEnum("");
				SupportedIOTypes.VariableName = "ENUM_IOTypes";
				if (mcxData.AvailableAITypeList != null)
				{
					foreach (IOType x in mcxData.AvailableAITypeList)
					{
						var y = new TUIMenuItemIOType(x, false);
						SupportedIOTypes.AddSubItem(y);
					}
				}

				if (mcxData.AvailableAOTypeList != null)
				{
					foreach (IOType x in mcxData.AvailableAOTypeList)
					{
						// AO types with a BiosTypeID of 0 are left out; all AI, DI and DO types
						// are included.
						if (x.BiosTypeID != 0)
						{
							TUIMenuItemIOType y = new TUIMenuItemIOType(x, true);
							SupportedIOTypes.AddSubItem(y);
						}
					}
				}

				if (mcxData.AvailableDITypeList != null)
				{
					foreach (IOType x in mcxData.AvailableDITypeList)
					{
						TUIMenuItemIOType y = new TUIMenuItemIOType(x, false);
						SupportedIOTypes.AddSubItem(y);
					}
				}

				if (mcxData.AvailableDOTypeList != null)
				{
					foreach (IOType x in mcxData.AvailableDOTypeList)
					{
						TUIMenuItemIOType y = new TUIMenuItemIOType(x, true);
						SupportedIOTypes.AddSubItem(y);
					}
				}

				//
				// riempio la lista delle configurazioni
				IOConfiguration = LoadIOConfig();


				if (mcxData.Enums != null)
				{
					foreach (TEnum x in mcxData.Enums)
					{
						if (!string.IsNullOrEmpty(x.Name))
						{
							TUIMenuItemEnum e = new TUIMenuItemEnum(x);
							AddItemByName(e);
							// inserisco gli enumerativi anonimi di primo livello
							foreach (TUIMenuItemEnum xx in e.SubItems)
							{
								// First-level enum values are reachable by normalized path; the
								// first item with a given path wins.
								if (!string.IsNullOrEmpty(xx.NormalizedVarPath)
									&& !ItemsListByNormalizedPath.ContainsKey(xx.NormalizedVarPath))
									ItemsListByNormalizedPath.Add(xx.NormalizedVarPath, xx);
							}
						}
					}
				}

				//
				// importo le stringhe, le funzionalità e le unità di misura
				foreach (DescriptionStructure x in mcxData.GeneralStringsInstance.AppStringList)
				{
					TUIMenuItemString xx = new TUIMenuItemString(x);
					AddItemByName(xx);
				}

				foreach (DefineElement x in mcxData.DefineList)
				{
					TUIMenuItemFunctionality xx = new TUIMenuItemFunctionality(x);
					AddItemByName(xx);
				}

				foreach (MeasurementUnit x in mcxData.PreassignedMUnit)
				{
					TUIMenuItemUnit xx = new TUIMenuItemUnit(x);
					AddItemByName(xx);
				}

				//
				// chiudo ricreando il path normalizzato
				foreach (var x in ItemsListByName.Values)
				{
					// Adds each named item's path unless one is already present, so earlier
					// entries win.
					if (!string.IsNullOrEmpty(x.NormalizedVarPath)
						 && !ItemsListByNormalizedPath.ContainsKey(x.NormalizedVarPath))
						ItemsListByNormalizedPath.Add(x.NormalizedVarPath, x);
				}

				// mi ricavo il menu di primo livello
				if (!MenuList.TryGetValue(1, out _RootMenu))
				{
					_RootMenu = TUIMenuItem.CreateRootMenu();
				}

				//
				ApplyOrder(_RootMenu.Parent);
			}
		}

		/// <summary>
		/// Items with an empty name are not indexed. A duplicate is logged in Errors and renamed
		/// with a fresh ID, e.g. a second "FAN" becomes "FAN_57".
		/// </summary>
		private void AddItemByName(TUIMenuItem x)
		{
			if (!string.IsNullOrEmpty(x.VariableName))
			{
				if (!ItemsListByName.ContainsKey(x.VariableName))
					ItemsListByName.Add(x.VariableName, x);
				else
				{
					Errors.Add("Duplicated variable name " + x.VariableName);
					x.VariableName += "_" + GetNextID();
					ItemsListByName.Add(x.VariableName, x);
				}
			}
		}

		//
		// applico l'ordine per presentare all'utiliizzatore gli elementi che sono stati inseriti via library 
		// come secondo livello
		protected void ApplyOrder(TUIMenuItem m)
		{
			if (m != null)
			{
				if (m.IsMenu)
				{
					if (m.SubItems == null)
						m.SubItems = new List<TUIMenuItem>();
					if (m.Menu.SubItemsOrder == null)
						m.Menu.SubItemsOrder = "";
					//
					Dictionary<string, TUIMenuItem> lst_q = new Dictionary<string, TUIMenuItem>();
					foreach (TUIMenuItem x in m.SubItems)
					{
						// Sub-items sharing a name collapse to the first one, since the list is
						// rebuilt from this map.
						if (!lst_q.ContainsKey(x.VariableName))
							lst_q.Add(x.VariableName, x);
					}

					//
					string[] lst;
					bool bMod;

					lst = m.Menu.SubItemsOrder.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
					m.SubItems.Clear();
					for (int j = 0; j < lst.Length; j++)
					{
						TUIMenuItem pToAdd;
						if (lst_q.TryGetValue(lst[j], out pToAdd))
							m.AddSubItem(pToAdd);
						else
						{
							// se il parametro non é presente allora potrebbe essere una reference già assegnata a un menu pariteticio padre di quello corrente
							// se questo accade imposto il riferimento sul nuovo menu
							pToAdd = GetItemByName(lst[j]);
							if (pToAdd != null)
								AddParameterReference(m, pToAdd);
						}
					}

					// bMod is always true, so the order string is rebuilt for every menu.
					bMod = true;
					foreach (TUIMenuItem x in lst_q.Values)
					{
						if (!m.SubItems.Contains(x))
						{
							m.AddSubItem(x);
							bMod = true;
						}
					}

					if (bMod)
						RefreshSubMenuOrder(m);
				}

				//
				// chiamata ricorsiva sui figli
				if (m.SubItems != null)
					foreach (TUIMenuItem xChild in m.SubItems)
						ApplyOrder(xChild);
			}
		}

		/// <summary>
		/// A definition returns itself; a link returns its target from ParamListByID, or null when
		/// the target is missing.
		/// </summary>
		protected Parameter GetParamFromLink(Parameter p)
		{
			if (p.Link == -1)
				return p;
			Parameter xPar;
			if (ParamListByID.TryGetValue(p.Link, out xPar))
				return xPar;
			return null;
		}

		/// <summary>
		/// Recurses only through menus; non-menu children are not visited.
		/// </summary>
		protected void RefreshAllSubMenuOrder(TUIMenuItem x)
		{
			if (x == null)
				return;
			if (!x.IsMenu)
				return;
			RefreshSubMenuOrder(x);
			if (x.SubItems != null)
			{
				foreach (TUIMenuItem child in x.SubItems)
					RefreshAllSubMenuOrder(child);
			}
		}

		public List<Parameter> obsolete_GetAllParams()
		{
			return mcxData.ParamList;
		}

		//
		//
		//
		internal List<string> CollectAllVisibilityRules()
		{
			// Distinct rules in first-seen order, menus before parameters.
			List<string> lst = new List<string>();
			//
			foreach (MenuElement x in mcxData.MenuList)
			{
				if (!string.IsNullOrEmpty(x.Visibility))
				{
					if (!lst.Contains(x.Visibility))
						lst.Add(x.Visibility);
				}
			}

			foreach (Parameter x in mcxData.ParamList)
			{
				if (!string.IsNullOrEmpty(x.Visibility))
				{
					if (!lst.Contains(x.Visibility))
						lst.Add(x.Visibility);
				}
			}

			return lst;
		}

		internal void SetAppCategory(int Cat, int SubCat)
		{
			ShapeInterfaceW.SetAppCategory(mcxData, Cat, SubCat);
		}

		internal bool EDFUseDefaultXMLTagDescr {
			get
			{
				return mcxData.GatewayData.UseDefaultXMLTagDescr;
			}

			set
			{
				mcxData.GatewayData.UseDefaultXMLTagDescr = value;
			}
		}

		internal bool EDFAddLabelToDescription
		{
			get
			{
				return mcxData.GatewayData.EDFAddLabelToDescription;
			}

			set
			{
				mcxData.GatewayData.EDFAddLabelToDescription = value;
			}
		}

		internal int AlarmStartModbusAddress
		{
			get
			{
				// Alarm start address stored as BaseAlarmIndex.
				return mcxData.BaseAlarmIndex;
			}

			set
			{
				mcxData.BaseAlarmIndex = value;
			}
		}
	}
}
