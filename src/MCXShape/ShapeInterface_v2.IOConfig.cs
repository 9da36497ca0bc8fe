/*
 * Builds, for each I/O category, a flat list of TIOConfig wrappers over the project's per-pin
 * configuration lists. Each list is first resized to the pin count of the loaded device plus its
 * expansion, capped by a compile-time maximum. Pin counts come from a devices.ini beside the
 * executing assembly; if that file cannot be loaded or a model is not found, default-constructed
 * device info is used instead. Pins past the base device's count are renumbered onto expansion
 * module 1. TIOConfig forwards its properties to whichever backing config object it wraps, so
 * writes through it change the project data. Modbus address assignment and label-based name
 * simplification helpers also live here.
 */
using System;
using MCXShape;
//
//
using LandeTec;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
namespace MCXShape
{
	public partial class ShapeInterface_v2 //LOGICA IO
	{
		/// <summary>
		/// Filled by LoadParamList with every available IO type as a sub-item; GetItemByName falls
		/// back to it, so it must be built before IO type names can resolve.
		/// </summary>
		public TUIMenuItemEnum SupportedIOTypes;
		/// <summary>
		/// Result of LoadIOConfig() for all categories, built during LoadParamList;
		/// UpdateVariableName walks it to rename references.
		/// </summary>
		public List<TIOConfig> IOConfiguration;

		/// <summary>
		/// Set by LoadIOConfig and never left null afterwards; ClearProject nulls both fields
		/// before reloading.
		/// </summary>
		public TMCXDevicesInfo.TDeviceInfo DeviceInfo;
		public TMCXDevicesInfo.TDeviceInfo DeviceInfoExp;

		/// <summary>
		/// Cat selects one category; Undefined builds all four, in the order AI, AO, DI, DO. The
		/// mcxData config lists are resized in place as a side effect, so calling this can add or
		/// drop persisted entries.
		/// </summary>
		private List<TIOConfig> LoadIOConfig(IOCategoryEnum Cat = IOCategoryEnum.Undefined)
		{
			//
			//fisso il nome del file di input
			var mcxPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			TMCXDevicesInfo mcxDevices = new TMCXDevicesInfo();
			// On a failed load both fields go null and are replaced just below, so the later
			// NumAI/NumAO/NumDI/NumDO reads never dereference null.
			if (mcxDevices.LoadDevicesIni(mcxPath + "\\devices.ini"))
			{
				DeviceInfo = mcxDevices.GetDeviceInfoByName(mcxData.MCXModel);
				DeviceInfoExp = mcxDevices.GetDeviceInfoByName(mcxData.MCXExpansion);
			}
			else
			{
				DeviceInfo = null;
				DeviceInfoExp = null;
			}

			if (DeviceInfo == null)
				DeviceInfo = new TMCXDevicesInfo.TDeviceInfo();
			if (DeviceInfoExp == null)
				DeviceInfoExp = new TMCXDevicesInfo.TDeviceInfo();
			//
			var ll = new List<TIOConfig>();

			if (Cat == IOCategoryEnum.AI || Cat == IOCategoryEnum.Undefined)
			{
				// ci assicuriamo che le liste siano del giusta lunghezza
				int MaxNumOfAI;
				// A zero maximum in the compile data means "not set", so the fixed fallback
				// applies.
				if (mcxData.CompileData.MaxNumberOfAnalogInputs != 0)
					MaxNumOfAI = mcxData.CompileData.MaxNumberOfAnalogInputs;
				else
					MaxNumOfAI = 26; //24 + 2 aux

				// Example: base NumAI 10, expansion NumAI 8, maximum 26 gives 18 entries; surplus
				// entries are cut from the end and missing ones appended as new configs.
				this.AdjustIOListLength<AnalogInputConfig>(ref mcxData.AnalogInputInstance.AIConfigList, Math.Min(DeviceInfo.NumAI + DeviceInfoExp.NumAI, MaxNumOfAI));
				for (int i = 0; i < mcxData.AnalogInputInstance.AIConfigList.Count; i++)
				{
					var cfg = mcxData.AnalogInputInstance.AIConfigList[i];
					// Pins are 1-based: list index 0 becomes pin 1.
					var io = new TIOConfig(cfg, i + 1);
					// Example: with base NumAI 10, index 12 starts as pin 13 and becomes pin 3 on
					// module 1.
					if (i >= DeviceInfo.NumAI)
					{
						io.ModuleIdx = 1; //indice di modulo di espansione
						io.Pin -= DeviceInfo.NumAI;
					}

					// An AI name that resolves to nothing or to an IO function item goes to
					// DefaultFunction, anything else to DynamicFunction; both setters end in the
					// same cfg.VariableName.
					TUIMenuItem x = GetItemByName(cfg.VariableName);
					if (x == null || x is TUIMenuItemIO)
						io.DefaultFunction = cfg.VariableName;
					else
						io.DynamicFunction = cfg.VariableName;
					// DefaultIOTypeConfig is a plain wrapper field, while DynamicIOTypeConfig
					// writes through to cfg.TypeCode.
					x = GetItemByName(cfg.TypeCode);
					if (x == null || x is TUIMenuItemIOType)
						io.DefaultIOTypeConfig = cfg.TypeCode;
					else
						io.DynamicIOTypeConfig = cfg.TypeCode;
					io.MinValueVar = cfg.MinValue;
					io.MaxValueVar = cfg.MaxValue;
					io.OverrideVar = cfg.OverrideVar;
					io.CalibrationVar = cfg.CalibrationVar;
					io.StatusVar = cfg.StatusVar;
					ll.Add(io);
				}
			}

			if (Cat == IOCategoryEnum.AO || Cat == IOCategoryEnum.Undefined)
			{
				// ci assicuriamo che le liste siano del giusta lunghezza
				int MaxNumOfAO;
				if (mcxData.CompileData.MaxNumberOfAnalogOutputs != 0)
					MaxNumOfAO = mcxData.CompileData.MaxNumberOfAnalogOutputs;
				else
					MaxNumOfAO = 16; //12 + 4 aux
				this.AdjustIOListLength<AnalogOutputConfig>(ref mcxData.AnalogOutputInstance.AOConfigList, Math.Min(DeviceInfo.NumAO + DeviceInfoExp.NumAO, MaxNumOfAO));
				for (int i = 0; i < mcxData.AnalogOutputInstance.AOConfigList.Count; i++)
				{
					var cfg = mcxData.AnalogOutputInstance.AOConfigList[i];
					var io = new TIOConfig(cfg, i + 1);
					if (i >= DeviceInfo.NumAO)
					{
						io.ModuleIdx = 1; //indice di modulo di espansione
						io.Pin -= DeviceInfo.NumAO;
					}

					TUIMenuItem x = GetItemByName(cfg.VariableName);
					// Unlike the AI branch, a name that resolves to nothing takes the
					// DynamicFunction branch here.
					if (x is TUIMenuItemIO)
						io.DefaultFunction = cfg.VariableName;
					else
						io.DynamicFunction = cfg.VariableName;
					x = GetItemByName(cfg.TypeCode);
					if (x == null || x is TUIMenuItemIOType)
						io.DefaultIOTypeConfig = cfg.TypeCode;
					else
						io.DynamicIOTypeConfig = cfg.TypeCode;
					io.OverrideVar = cfg.OverrideVar;
					io.StatusVar = cfg.StatusVar;
					ll.Add(io);
				}
			}

			if (Cat == IOCategoryEnum.DI || Cat == IOCategoryEnum.Undefined)
			{
				// ci assicuriamo che le liste siano del giusta lunghezza
				int MaxNumOfDI;
				if (mcxData.CompileData.MaxNumberOfDigitalInputs != 0)
					MaxNumOfDI = mcxData.CompileData.MaxNumberOfDigitalInputs;
				else 
					MaxNumOfDI = 32;
				this.AdjustIOListLength<DigitalIOConfig>(ref mcxData.DigitalInputInstance.DIConfigList, Math.Min(DeviceInfo.NumDI + DeviceInfoExp.NumDI, MaxNumOfDI));
				for (int i = 0; i < mcxData.DigitalInputInstance.DIConfigList.Count; i++)
				{
					var cfg = mcxData.DigitalInputInstance.DIConfigList[i];
					// Output false marks the wrapper as DI.
					var io = new TIOConfig(cfg, i + 1, false);
					if (i >= DeviceInfo.NumDI)
					{
						io.ModuleIdx = 1; //indice di modulo di espansione
						io.Pin -= DeviceInfo.NumDI;
					}

					TUIMenuItem x = GetItemByName(cfg.VariableName);
					if (x is TUIMenuItemIO)
						io.DefaultFunction = cfg.VariableName;
					else
						io.DynamicFunction = cfg.VariableName;
					// The CalibrationVar setter acts only on analog input configs, so on a digital
					// entry this leaves the data unchanged.
					io.CalibrationVar = null;
					io.StatusVar = cfg.StatusVar;
					ll.Add(io);
				}
			}

			if (Cat == IOCategoryEnum.DO || Cat == IOCategoryEnum.Undefined)
			{
				// ci assicuriamo che le liste siano del giusta lunghezza
				int MaxNumOfDO;
				if (mcxData.CompileData.MaxNumberOfDigitalOutputs != 0)
					MaxNumOfDO = mcxData.CompileData.MaxNumberOfDigitalOutputs;
				else
					MaxNumOfDO = 32;

				this.AdjustIOListLength<DigitalIOConfig>(ref mcxData.DigitalOutputInstance.DOConfigList, Math.Min(DeviceInfo.NumDO + DeviceInfoExp.NumDO, MaxNumOfDO));
				for (int i = 0; i < mcxData.DigitalOutputInstance.DOConfigList.Count; i++)
				{
					var cfg = mcxData.DigitalOutputInstance.DOConfigList[i];
					// Output true marks the wrapper as DO.
					var io = new TIOConfig(cfg, i + 1, true);
					if (i >= DeviceInfo.NumDO)
					{
						io.ModuleIdx = 1; //indice di modulo di espansione
						io.Pin -= DeviceInfo.NumDO;
					}

					TUIMenuItem x = GetItemByName(cfg.VariableName);
					if (x is TUIMenuItemIO)
						io.DefaultFunction = cfg.VariableName;
					else
						io.DynamicFunction = cfg.VariableName;
					io.OverrideVar = cfg.OverrideVar;
					io.CalibrationVar = null;
					io.StatusVar = cfg.StatusVar;
					ll.Add(io);
				}
			}

			return ll;
		}

		/// <summary>
		/// Passed by ref so a null list can be replaced with a new one inside mcxData. Trims from
		/// the end, then pads with new T(). Example: 20 entries with nLen 18 removes the last two;
		/// with nLen 22 it appends two defaults.
		/// </summary>
		private void AdjustIOListLength<T>(ref List<T> lst, int nLen) where T : new()
		{
			if (lst == null)
				lst = new List<T>();
			while (lst.Count > nLen)
				lst.RemoveAt(lst.Count - 1);
			while (lst.Count < nLen)
				lst.Add(new T());
		}

		/// <summary>
		/// Gives p the first free Modbus address after the highest one already used in its group,
		/// after resetting address and bit to 0. IO functions scan their category's function list
		/// from that category's base index, parameters scan the top-level parameter list, and
		/// alarms get 1. Items of other kinds, or IO categories whose base index is 0, keep address
		/// 0.
		/// </summary>
		internal void AssignModbusAddress(TUIMenuItem p)
		{
			//
			int nNextAddr = 0;
			p.ModbusAddress = 0;
			p.ModbusAddressBit = 0;
			if (p is TUIMenuItemIO)
			{
				TUIMenuItemIO x = (TUIMenuItemIO)p;
				List<IOFunction> lst = null;
				if (x.IOCategory == IOCategoryEnum.AI)
				{
					lst = mcxData.AnalogInputInstance.AIFunctionList;
					nNextAddr = mcxData.BaseVirtualAIIndex;
				}
				else if (x.IOCategory == IOCategoryEnum.AO)
				{
					lst = mcxData.AnalogOutputInstance.AOFunctionList;
					nNextAddr = mcxData.BaseVirtualAOIndex;
				}
				else if (x.IOCategory == IOCategoryEnum.DI)
				{
					lst = mcxData.DigitalInputInstance.DIFunctionList;
					nNextAddr = mcxData.BaseVirtualDIIndex;
				}
				else if (x.IOCategory == IOCategoryEnum.DO)
				{
					lst = mcxData.DigitalOutputInstance.DOFunctionList;
					nNextAddr = mcxData.BaseVirtualDOIndex;
				}
				else
					return;
				//
				if (nNextAddr == 0)
					return;
				// Starting one below the base lets an empty list yield the base itself after the
				// final increment. Example: base 100, entries at 100 (2 bytes) and 101 (4 bytes)
				// move the cursor 99 → 100 → 102, and the result is 103.
				nNextAddr--;
				foreach (IOFunction y in lst)
				{
					// Types wider than 2 bytes use two registers, so their last used register is
					// ModbusIndex + 1.
					int m = y.ModbusIndex;
					if (TypeEnum.GetTypeByteSize(y.VarType) > 2)
						m++;
					if (nNextAddr <= m)
						nNextAddr = m;
				}
			}
			else if (p is TUIMenuItemAlarm)
			{
				//
				// stessa logica di AssignMenuModbus in fase di calcolo
				nNextAddr = 0;
			}
			else if (p.IsParam)
			{
				//
				if (p.Param.StatusVarSelected && mcxData.BaseStatusVarIndex > 0)
					nNextAddr = mcxData.BaseStatusVarIndex;
				else
					nNextAddr = mcxData.BaseParamIndex;
				//
				// calcolo l'ultima variabile definita in base agli indirizzi già assegnati
				foreach (Parameter y in mcxData.ParamList)
				{
					// Only parameters with Link == -1 are definitions; linked copies are skipped.
					if (!(y.Link == -1))
					{
					}
					else
					{
						// When status variables are not auto-addressed, their addresses are left
						// out of the scan for the highest one in use.
						if (!mcxData.AutoAssignStatusVarAddr && y.StatusVarSelected)
						{
							//
							// se l'assegnazione automatica dell'address delle variabili di stato é disattivata
							// non considero le variabili di stato tra i riferimenti
							continue;
						}

						// With a dedicated status base, only parameters of the same kind as p
						// (status or not) count, so each kind keeps its own block.
						if (mcxData.BaseStatusVarIndex > 0 && (y.StatusVarSelected != p.Param.StatusVarSelected))
						{
							//
							// considero il riferimento in base a quali sono le tipologie di variabili da considerare (permette allineamento migliore quando usati indirizzi dedicati per variabili di stato)
							continue;
						}

						int m = y.ModbusIndex;
						if (TypeEnum.GetTypeByteSize(y.VarType) > 2)
							m++;
						if (nNextAddr <= m)
							nNextAddr = m;
					}
				}
			}
			else
				return;
			//
			nNextAddr++;
			// Results outside 1..65534 are not written, and the address stays 0.
			if (nNextAddr >= 1 && nNextAddr < 65535)
				p.ModbusAddress = nNextAddr;
		}
		//
		// semplifica elimina il nome della variabile sostituendolo con l'indice associato al TUIMenuItem (la variabile Label)
		//
		internal string GetSimplifiedVarName(string cVarName)
		{
			TUIMenuItem xx = GetItemByName(cVarName);
			if (xx == null)
				return null;
			if (string.IsNullOrEmpty(xx.Label))
				return cVarName;
			foreach (TUIMenuItem x in ItemsListByName.Values)
			{
				if (x != xx && x.Label == xx.Label)
					return cVarName;
			}

			return xx.Label;
		}

		//
		// effettua la retroconversione da nome semplificato in presenza della variabile con lo stesso valore nella variabile Label
		//
		internal string GetUnsimplifiedVarName(string cVarLabel)
		{
			if (string.IsNullOrEmpty(cVarLabel))
				return null;
			//
			// replace names
			TUIMenuItem xRet = null;
			foreach (TUIMenuItem x in ItemsListByName.Values)
			{
				if (x.Label == cVarLabel)
				{
					if (xRet == null)
						xRet = x;
					else
					{
						//
						// c'e' ambiguitá con piú di una variabile con lo stesso nome
						return cVarLabel;
					}
				}
			}

			if (xRet == null)
				return null;
			return xRet.VariableName;
		}

		/// <summary>
		/// Called by SaveProject before serializing, so auto enums and auto items are recalculated
		/// for each save.
		/// </summary>
		protected void UpdateProjectData()
		{
			ConversionBasic.UpdateAutoEnums(this);
			ConversionBasic.RecalculateAutoItems(this);
		}

		/// <summary>
		/// Wraps exactly one backing config, set by whichever constructor was used. Every property
		/// forwards to that object; for other kinds it reads null, 0 or false and ignores writes.
		/// </summary>
		public class TIOConfig
		{
			public IOCategoryEnum IOCategory;
			public int Pin;
			public int ModuleIdx;
			internal AnalogInputConfig ai;
			internal AnalogOutputConfig ao;
			internal DigitalIOConfig dig;
			/// <summary>
			/// Plain field that is not forwarded, so it lives only in the wrapper.
			/// </summary>
			public string DefaultIOTypeConfig;

			internal TIOConfig(AnalogInputConfig cfg, int iPin)
			{
				ai = cfg;
				IOCategory = IOCategoryEnum.AI;
				Pin = iPin;
			}

			internal TIOConfig(AnalogOutputConfig cfg, int iPin)
			{
				ao = cfg;
				IOCategory = IOCategoryEnum.AO;
				Pin = iPin;
			}

			internal TIOConfig(DigitalIOConfig cfg, int iPin, bool Output)
			{
				dig = cfg;
				IOCategory = Output ? IOCategoryEnum.DO : IOCategoryEnum.DI;
				Pin = iPin;
			}

			public string PinDescr
			{
				get
				{
					// Example: ModuleIdx 1, AI, pin 3 gives "1.AI3"; a base-device DO pin 5 gives
					// "DO5".
					return (ModuleIdx > 0 ? ModuleIdx.ToString() + "." : "") + (IOCategory == IOCategoryEnum.Undefined ? "" : IOCategory.ToString()) + Pin;
				}
			}

			public string DynamicIOTypeConfig 
			{
				get
				{
					if (ai != null)
						return ai.TypeCode;
					else if (ao != null)
						return ao.TypeCode;
					else if (dig != null)
						return dig.TypeCode;
					return null;
				}

				set
				{
					if (ai != null)
						ai.TypeCode = value;
					else if (ao != null)
						ao.TypeCode = value;
					else if (dig != null)
						dig.TypeCode = value;
				}
			}

			/// <summary>
			/// Alias of DynamicFunction; both read and write the same VariableName.
			/// </summary>
			public string DefaultFunction
			{
				get
				{
					return DynamicFunction;
				}

				set
				{
					DynamicFunction = value;
				}
			}

			public string DynamicFunction
			{
				get
				{
					if (ai != null)
						return ai.VariableName;
					else if (ao != null)
						return ao.VariableName;
					else if (dig != null)
						return dig.VariableName;
					return null;
				}

				set
				{
					if (ai != null)
						ai.VariableName = value;
					else if (ao != null)
						ao.VariableName = value;
					else if (dig != null)
						dig.VariableName = value;
				}
			}


			public string MinValueVar
			{
				get
				{
					if (ai != null)
						return ai.MinValue;
					return null;
				}

				set
				{
					if (ai != null)
						ai.MinValue = value;
				}
			}

			public string MaxValueVar
			{
				get
				{
					if (ai != null)
						return ai.MaxValue;
					return null;
				}

				set
				{
					if (ai != null)
						ai.MaxValue = value;
				}
			}

			public string CalibrationVar
			{
				get
				{
					if (ai != null)
						return ai.CalibrationVar;
					return null;
				}

				set
				{
					if (ai != null)
						ai.CalibrationVar = value;
				}
			}

			public string PolarityVar
			{
				get
				{
					if (dig != null)
						return dig.PolarityVar;
					return null;
				}

				set
				{
					if (dig != null)
						dig.PolarityVar = value;
				}
			}

			public int DefaultPolarity
			{
				get
				{
					// Only digital configs carry polarity; analog wrappers report 0.
					int Polarity = dig != null ? dig.Polarity : 0;
					return Polarity;
				}

				set
				{
					if (dig != null)
						dig.Polarity = (byte)value;
				}
			}

			public string OverrideVar
			{
				get
				{
					if (ai != null)
						return ai.OverrideVar;
					else if (ao != null)
						return ao.OverrideVar;
					else if (dig != null)
						return dig.OverrideVar;
					return null;
				}

				set
				{
					if (ai != null)
						ai.OverrideVar = value;
					else if (ao != null)
						ao.OverrideVar = value;
					else if (dig != null)
						dig.OverrideVar = value;
				}
			}

			public string SupportedINVar
			{
				get
				{
					if (ai != null)
						return ai.SupportedINVar;
					else if (ao != null)
						return ao.SupportedINVar;
					else if (dig != null)
						return dig.SupportedINVar;
					return null;
				}

				set
				{
					if (ai != null)
						ai.SupportedINVar = value;
					else if (ao != null)
						ao.SupportedINVar = value;
					else if (dig != null)
						dig.SupportedINVar = value;
				}
			}

			public string SupportedOUTVar
			{
				get
				{
					if (ai != null)
						return ai.SupportedOUTVar;
					else if (ao != null)
						return ao.SupportedOUTVar;
					else if (dig != null)
						return dig.SupportedOUTVar;
					return null;
				}

				set
				{
					if (ai != null)
						ai.SupportedOUTVar = value;
					else if (ao != null)
						ao.SupportedOUTVar = value;
					else if (dig != null)
						dig.SupportedOUTVar = value;
				}
			}

			public string StatusVar
			{
				get
				{
					if (ai != null)
						return ai.StatusVar;
					else if (ao != null)
						return ao.StatusVar;
					else if (dig != null)
						return dig.StatusVar;
					return null;
				}

				set
				{
					if (ai != null)
						ai.StatusVar = value;
					else if (ao != null)
						ao.StatusVar = value;
					else if (dig != null)
						dig.StatusVar = value;
				}
			}

			//
			// variabili per impostare le impostazioni inziali
			public int Decimals
			{
				get
				{
					return ai != null ? ai.DecimalNumber : 0;
				}

				set
				{
					if (ai != null)
						ai.DecimalNumber = value;
				}
			}

			public float PercentageMin 
			{
				get
				{
					return ai != null ? ai.RangeMinPerc : 0f;
				}

				set
				{
					if (ai != null)
						ai.RangeMinPerc = value;
				}
			}

			public float PercentageMax
			{
				get
				{
					return ai != null ? ai.RangeMaxPerc : 0f;
				}

				set
				{
					if (ai != null)
						ai.RangeMaxPerc = value;
				}
			}

			public bool OverRange
			{
				get
				{
					return (ai != null) ? ai.Overrange : false;
				}

				set
				{
					if (ai != null)
						ai.Overrange = value;
				}
			}

			public override string ToString()
			{
				// Example output: "AI3: <type code> > <function name>"; a null type prints as
				// empty.
				return PinDescr + ": " + (DefaultIOTypeConfig != null ? DefaultIOTypeConfig.ToString() : "") + " > " + DefaultFunction;
			}
		}
	}
}
