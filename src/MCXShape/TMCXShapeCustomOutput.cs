/*
 * Fills code-generation templates from an application model. For each object the macro generator
 * visits, $(...) placeholders are replaced with that object's properties, and then the base
 * replacement runs. ProcessSubItems decides which child lists are emitted under each object. These
 * start from the application and cover variables, alarms, functionalities, I/O functions, units
 * and the menu tree, with each parameter's enumeration values nested under it. Templates can also
 * hold "=(" expressions, which EvaluateExpr hands to the nested TExprEval with the current object,
 * type name and instance position as context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using dvmcc;
using System.Globalization;

namespace MCXShape {
	public class TMCXShapeCustomOutput: TCodeGenerator_Macro {

		protected ShapeInterface mcxs;

		/// <summary>
		/// Set by ProcessSubItems before a parameter's enumeration values are emitted, and read by
		/// the ParamTextValue branch so those items can name their parameter.
		/// </summary>
		string EnumSetName;

		string ParamName;

		/// <summary>
		/// A single evaluator reused by every EvaluateExpr call, with its context fields swapped in
		/// for each call.
		/// </summary>
		TExprEval e;

		public TMCXShapeCustomOutput(ShapeInterface mcxData) {
			this.mcxs = mcxData;
			e = new TExprEval(this);
		}


		public override void GenerateCustomMacroList()
		{
			// All output starts from the application object under the type name "TApplication".
			GenerateCustomMacroListForSpecificType("TApplication", mcxs);
			CloseMacro(0);
		}


		protected override string ReplaceMacroForSpecificType(string res, object x)
		{
			if ( x is Parameter ) {
				Parameter par = (Parameter)x;
				// Produces one '0' per decimal, so Decimals 2 gives the format "0.00" and 3.14159
				// prints "3.14". InvariantCulture keeps '.' as the separator.
				String format = "".PadRight(par.Decimals, '0');
				Int64 min_i, max_i;
				mcxs.GetVariableAbsoluteMinMaxI(par,out min_i,out max_i);
				double min_f, max_f;
				mcxs.GetVariableAbsoluteMinMax(par,out min_f,out max_f);
				res = res.Replace("$(Name)", par.VariableName);
				res = res.Replace("$(Description)", par.Description);
				res = res.Replace("$(Label)", par.Label);
				res = res.Replace("$(MinValI)", min_i.ToString());
				res = res.Replace("$(MaxValI)", max_i.ToString());
				res = res.Replace("$(MinValF)", min_f.ToString("0." + format,CultureInfo.InvariantCulture));
				res = res.Replace("$(MaxValF)", max_f.ToString("0." + format,CultureInfo.InvariantCulture));
				res = res.Replace("$(DefaultValueI)", mcxs.GetVariableDefaultValueI(par).ToString());
				res = res.Replace("$(DefaultValueF)", mcxs.GetVariableDefaultValue(par).ToString("0." + format,CultureInfo.InvariantCulture));
				MeasurementUnit mu = mcxs.GetMUnit(par.Unit);
				res = res.Replace("$(Unit)", mu.Descr);
				res = res.Replace("$(UnitID)", mu.Index.ToString());
				res = res.Replace("$(UnitName)", mu.Name);
				res = res.Replace("$(Decimals)", par.Decimals.ToString());
				res = res.Replace("$(Backup)", mcxs.GetVariableBackupFlag(par) ? "1" : "0");
				res = res.Replace("$(ModbusRegister)", par.ModbusIndex.ToString());
				res = res.Replace("$(ModbusRegisterBit)", par.ModbusBit.ToString());
				// The CANopen entry is the Modbus index minus one, so register 10 gives 9, and the
				// bit is fixed at 0.
				res = res.Replace("$(CANopenODE)", (par.ModbusIndex-1).ToString());
				res = res.Replace("$(CANopenODEBit)", "0");
				res = res.Replace("$(Writable)", "0");
				res = res.Replace("$(ReadLevel)", mcxs.GetVariableReadLevel(par) + "");
				res = res.Replace("$(WriteLevel)", mcxs.GetVariableWriteLevel(par) + "");
				// A non-zero CopyType gives category 1 or 5 depending on WritebleInOn, and
				// otherwise the category is 4. Alarms use 3 and I/O functions use 6.
				int VarCategory=0;
				if (par.CopyType!=0) {
					if (par.WritebleInOn) VarCategory=1; else VarCategory=5;
				} else VarCategory=4;
				res = res.Replace("$(VarCategory)", VarCategory.ToString());
				res = res.Replace("$(StatusVar)", par.StatusVarSelected ? "1" : "0");
				res = res.Replace("$(DataTypeS)", par.VarType);
				res = res.Replace("$(EnumS)", par.TextValues);
			}
			else
				if ( x is ParamTextValue ) {
					ParamTextValue ptv = (ParamTextValue) x;
					res = res.Replace("$(ParamName)", ParamName);
					res = res.Replace("$(EnumSetName)", EnumSetName);
					// The entry's name is derived from its text by DescriptionToName, and its
					// value is StartIndex.
					res = res.Replace("$(Name)", TCodeGenerator_Macro.DescriptionToName(ptv.TextValue));
					res = res.Replace("$(Value)", ptv.StartIndex.ToString());
					res = res.Replace("$(Description)", ptv.TextValue);
				}
				else
					if ( x is Alarm ) {
						int var_typ, var_bit;
						Alarm al = (Alarm) x;
						// Alarms take their CANopen entry and bit from the shape, not from the
						// Modbus index.
						mcxs.GetAlarmCANopenAddress(al, out var_typ, out var_bit);
	res = res.Replace("$(Name)", al.VariableName);
	res = res.Replace("$(Label)", al.Label);
	res = res.Replace("$(Description)", al.Description);
	res = res.Replace("$(ModbusRegister)", al.ModbusIndex.ToString());
	res = res.Replace("$(ModbusRegisterBit)", al.ModbusBit.ToString());
	res = res.Replace("$(CANopenODE)", var_typ.ToString());
	res = res.Replace("$(CANopenODEBit)", var_bit.ToString());
	res = res.Replace("$(VarCategory)", "3");
}
else
	if ( x is IOFunction ) {
		IOFunction iof = (IOFunction) x;
		res = res.Replace("$(Name)", iof.FunctionDefine);
		res = res.Replace("$(Description)", iof.FunctionDescription);
		res = res.Replace("$(Label)", iof.FunctionCode);
		res = res.Replace("$(MinValI)", iof.DefaultMin.ToString());
		res = res.Replace("$(MaxValI)", iof.DefaultMax.ToString());
		res = res.Replace("$(Unit)", iof.Unit);
		res = res.Replace("$(Decimals)", iof.Decimals.ToString());
		res = res.Replace("$(ModbusRegister)", iof.ModbusIndex.ToString());
		res = res.Replace("$(ModbusRegisterBit)", iof.ModbusBit.ToString());
		res = res.Replace("$(CANopenODE)", (iof.ModbusIndex-1).ToString());
		res = res.Replace("$(CANopenODEBit)", "0");
		res = res.Replace("$(Writable)", "0");
		res = res.Replace("$(ReadLevel)", "0");
		res = res.Replace("$(WriteLevel)", "0");
		res = res.Replace("$(VarCategory)", "6");
	}
	else
		if ( x is DefineElement ) {
			DefineElement de = (DefineElement) x;
			res = res.Replace("$(Name)", de.Name);
			res = res.Replace("$(Description)", de.Description);
			res = res.Replace("$(Value)", de.Value);
		}
		else
			if (x is TUIMenuItem) {
				TUIMenuItem mi = (TUIMenuItem) x;
				res = res.Replace("$(Name)", mi.VariableName);
				res = res.Replace("$(Description)", mi.Description);
				res = res.Replace("$(Label)", mi.Label);
				// The menu item's own Name, Description and Label were replaced first, so the
				// recursive parameter pass cannot overwrite them and only fills the remaining
				// parameter placeholders. Base replacement then runs for the parameter and again
				// for the menu item.
				if (mi.IsParam) {
					Parameter par = mi.Param;
					res = res.Replace("$(AccessLevel)", mi.AccLevelR.ToString());
					res = res.Replace("$(MenuType)", "1");
					res = ReplaceMacroForSpecificType (res, par);
				} else if (mi.IsMenu) {
					MenuElement me = mi.Menu;
					res = res.Replace("$(ReadLevel)", mi.AccLevelR + "");
					res = res.Replace("$(AccessLevel)", mi.AccLevelR + "");
					res = res.Replace("$(MenuType)", "0");
				}
			}
			else
					if (x is MeasurementUnit) {
						MeasurementUnit mu = (MeasurementUnit) x;
						res = res.Replace("$(Name)", mu.Name);
						res = res.Replace("$(ID)", mu.Index.ToString());
						res = res.Replace("$(Description)", mu.Descr);
					}
					else
						if (x is ShapeInterface) {
							// These values come from the shape held by this generator, not from x.
							res = res.Replace("$(Name)", mcxs.AppName);
							res = res.Replace("$(Description)", mcxs.AppDescr);
							res = res.Replace("$(VersionI)", mcxs.AppVersion + "");
						}
		// Every branch, including an object of none of these types, ends with the base class's
		// replacements.
		return base.ReplaceMacroForSpecificType(res, x);
}

protected override void ProcessSubItems(object x) {
	if ( x is Parameter ) {
		string oldParamName=ParamName;
		Parameter par = (Parameter) x;
		// A parameter gets nested output only when it has enumeration values. Each value becomes a
		// TEnumValue, and then one TEnum is emitted with the first value as its object. The set is
		// named "ENUM_" plus the variable name, as in ENUM_Speed.
		List<ParamTextValue> ptva = mcxs.GetEnumListForVariable(par);
		if ((ptva != null) && ( ptva.Count > 0)) {
					ParamName = par.VariableName;
					EnumSetName = "ENUM_"+ParamName;
					GenerateCustomMacroListForSpecificTypeList<ParamTextValue>("TEnumValue",ptva);
					GenerateCustomMacroListForSpecificType("TEnum", ptva[0]);
					CloseMacro(2);
		}
	}
	else if ( x is TUIMenuItem )
    {
		TUIMenuItem mi = (TUIMenuItem) x;
		// Only menus that have a SubItems list recurse.
		if ((mi.IsMenu) && mi.SubItems != null) {
			GenerateCustomMacroListForSpecificTypeList<TUIMenuItem>("TMenuItem", mi.SubItems);
		}
    } 
	else if ( x is ShapeInterface )
	{
		 ShapeInterface si = (ShapeInterface) x;
		 List<Parameter> vars = mcxs.GetVariablesEx(
				false, // bool bAllVar=false,
				false, // bool bALsoNotInRuntime=false,
				true, // bool insertAllConfParams=true,
				false, // bool onlyFreeConfigVariables=false,
				true, // bool itemOfTableOrGroup=true
				true // insert TObject and decribed as QuickParams
			);

		GenerateCustomMacroListForSpecificTypeList<Parameter>("TVariable", vars);

		List<Alarm> al = mcxs.GetAlarms();
		GenerateCustomMacroListForSpecificTypeList<Alarm>("TAlarm", al);

		List<DefineElement> dl = mcxs.GetFunctionalities(false);
		GenerateCustomMacroListForSpecificTypeList<DefineElement>("TFunctionality", dl);

		List<IOFunction> AI = mcxs.GetIOFunctionList(IOCategoryEnum.AI);
		List<IOFunction> AO = mcxs.GetIOFunctionList(IOCategoryEnum.AO);
		List<IOFunction> DI = mcxs.GetIOFunctionList(IOCategoryEnum.DI);
		List<IOFunction> DO = mcxs.GetIOFunctionList(IOCategoryEnum.DO);
		// I/O functions of all four categories go out as one TIOFunction list, in the order AI,
		// AO, DI, DO.
		List<IOFunction> IO = new List<IOFunction>();
		IO.AddRange(AI);
		IO.AddRange(AO);
		IO.AddRange(DI);
		IO.AddRange(DO);	
		GenerateCustomMacroListForSpecificTypeList<IOFunction>("TIOFunction", IO);

		List<MeasurementUnit> mul = mcxs.GetMUnits();
		GenerateCustomMacroListForSpecificTypeList<MeasurementUnit>("TMUnit", mul);
		
		// The menu tree is emitted last and from its root only. Its children follow through the
		// TUIMenuItem branch above.
		TUIMenuItem mi = mcxs.GetMenuHierarchy(true);
		
		GenerateCustomMacroListForSpecificType("TMenuItem", mi);

	} else{
		 base.ProcessSubItems(x);
	}
}

public override string EvaluateExpr(string template, object x, string cTypeName, int iInstanceOrderPosition)
{
	// The evaluator's context is saved here and restored at the end. A call made while another is
	// running then hands the outer call back its own object, type and position.
	object oldX=e.x;
	string oldTypeName=e.TypeName;
	int oldOrder=e.InstanceOrderPosition;
	e.x=x; e.TypeName=cTypeName; e.InstanceOrderPosition=iInstanceOrderPosition;
	StringBuilder sb=new StringBuilder();
	int pp=0;
	while (pp<template.Length) {
		bool isExpr=false;
		// Text is copied verbatim up to each "=(" marker. When no marker is left, p1 jumps to the
		// end, which also ends the loop.
		int p1=template.IndexOf("=(", pp);
		if (p1<0) { p1=template.Length; isExpr=false; } else isExpr=true; 
		sb.Append(template, pp, p1-pp);
		if (isExpr) {
			int didx=p1+2;
			// Evaluation starts just after the marker and moves didx past what it consumed, and
			// scanning then resumes at didx+1.
			string s=dvmcc.TExprEval.GetString(e.EvaluateExpr(template, ref didx));
			if (p1>0) {
				// Lines after the first in a multi-line result are indented to the marker's
				// column. With "=(" four characters after the last newline, "a\nb" becomes "a\n
				// b". Without an earlier newline rs is -1, so the padding equals p1.
				int rs=template.LastIndexOf('\n', p1);
				s=s.Replace("\n", "\n"+"".PadRight(p1-rs-1));
			}
			sb.Append(s);
			p1=didx-1;
		} 
		pp=p1+2;
	}
	e.x=oldX; e.TypeName=oldTypeName; e.InstanceOrderPosition=oldOrder;
	return sb.ToString();
}

		/// <summary>
		/// Resolves user names against the object being generated before deferring to
		/// TVisibilityEval, which is built from the shape's data.
		/// </summary>
		class TExprEval: TVisibilityEval {
			public object x;
			public string TypeName;
			public int InstanceOrderPosition;
			TMCXShapeCustomOutput Owner;
			public TExprEval(TMCXShapeCustomOutput Owner): base(Owner.mcxs.GetMCXSData()) {
				this.Owner=Owner;
			}
			public override bool EvaluateUserMeth(TToken tk, string cMeth, object[] parlst, out object ret) {
				// These names are answered from the context set by EvaluateExpr, and any
				// NumInstancesOf_ name also returns the type name.
				if (cMeth=="InstanceOrderPosition") { ret=InstanceOrderPosition; return true; }
				else
				if (cMeth=="Type") { ret=TypeName; return true; }
				else
				if (cMeth.StartsWith("NumInstancesOf_")) {
					ret=TypeName; return true;
				}
				else {
					// A macro known to the owner takes priority over the object's own properties.
					string ss=Owner.GetMacroValue(cMeth, null);
					if (ss!=null) {
						ret=ss;
						return true;
					}
					// Name, Description and VersionI are read directly from the object only when
					// the first argument is null. Anything still unresolved goes to the base
					// evaluator.
					if (parlst[0]==null) {
						if (x is Parameter) {
							Parameter p=(Parameter)x;
							if (cMeth=="Name") { ret=p.VariableName; return true; }
							else
							if (cMeth=="Description") { ret=p.Description; return true; }
						}
						else 
						if (x is ShapeInterface) {
							ShapeInterface si=(ShapeInterface)x;
							if (cMeth=="Name") { ret=si.AppName; return true; }
							else
							if (cMeth=="Description") { ret=si.AppDescr; return true; }
							else
							if (cMeth=="VersionI") { ret=si.AppVersion; return true; }
						}
					}
					bool res=base.EvaluateUserMeth(tk, cMeth, parlst, out ret);
					return res;
				}
			}
		}

	}

}
