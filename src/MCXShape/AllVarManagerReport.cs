/*
 * Builds the rows of a variable report as one flat list in a fixed order: a PARAMETERS section
 * taken from the menu tree, an ALARMS section, then I/O CONFIGURATION with analog inputs, digital
 * inputs, analog outputs and digital outputs. The constructor does all the work. It loads the enum
 * text list, then walks the menu tree depth-first through createReportParams, which uses
 * getAddMenu and one shared reportType filter for menus and parameters. It then appends the alarm
 * and channel rows. Every row holds seven text values, the last being a Modbus address, and
 * GetAllVariables hands the finished list to callers.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime;

namespace MCXShape
{
	public class AllVarManagerReport
	{
		/// <summary>
		/// Report rows in output order. The constructor creates this list once and GetAllVariables
		/// returns the same instance, so every caller shares it.
		/// </summary>
		private List<McxsReportAllVar> m_allVariables;
		/// <summary>
		/// Distinct enum text definitions; a parameter whose TextValues sits at position i in this
		/// list is reported as enum i+1. It is filled before the menu walk, which reads it.
		/// </summary>
		private List<String> m_TextValueList;
		/// <summary>
		/// Scratch holder for the function description of the I/O channel currently being written;
		/// it is overwritten on every channel.
		/// </summary>
		String tmpDescription = String.Empty;

		/// <summary>
		/// Decides whether a menu gets its own heading row by looking only at its first subitem.
		/// That subitem must be a parameter and pass the report-type filter: type 4 keeps selected
		/// variables, type 5 keeps all, any other type keeps unselected ones. SubItems must be
		/// non-empty, which the caller checks first.
		/// </summary>
		private bool getAddMenu(List<TUIMenuItem> SubItems, int reportType)
		{
			// Una voce di menu può essere aggiunta alla lista se:
			// 1) Il suo primo figlio è un parametro
			//    Casi:
			//      a) Report tipo 4 -> il primo subitem deve essere una variabile selezionata
			//      b) Report tipo 5 -> basta che il primo subitem sia un parametro
			//      c) Report diverso -> il primo subitem non deve essere una variabile selezionata
			
			if (!SubItems[0].IsParam) {
				return false;
			}
			else {
				switch (reportType) 
				{
					case 4:
						if (!SubItems[0].Param.StatusVarSelected)
							return false;
						break;

					case 5:
						break;

					default:
						if (SubItems[0].Param.StatusVarSelected)
						{
							return false;
						}
						break;
				}

				return true;
			}
		}

		/// <summary>
		/// Appends rows for m and, for a menu, for all its descendants, depth-first, so each menu
		/// heading directly precedes the rows under it. m_parameters is the caller's list and is
		/// extended in place.
		/// </summary>
		private void createReportParams(TUIMenuItem m, MCXShapeData mcxDataReport, ref List<McxsReportAllVar> m_parameters, int reportType) 
		{
			McxsReportAllVar reportParam;

            if (m.IsMenu && m.SubItems != null)
            {
                // Menù	
                String menRow = m.Menu.Label;
                // Count is tested before getAddMenu because that method reads SubItems[0]; the &&
                // keeps it from running on an empty list.
                if (m.SubItems != null && m.SubItems.Count > 0 &&
                    getAddMenu(m.SubItems, reportType))
                {
                    //parametro fittizio per Menù
                    String desc = String.Empty;
                    // Prefixes only the direct parent's description, e.g. "Setup" and
                    // "Temperature" give "Setup > Temperature"; an empty parent description leaves
                    // the menu's own text. m.Parent is dereferenced here, so it must be set.
                    if (m.Parent.Menu.Description != "")
                        desc = m.Parent.Menu.Description + " > " + m.Menu.Description;
                    else
                        desc = m.Menu.Description;
                    reportParam = new McxsReportAllVar
                       (
                            menRow,
                            desc,
                            "",
                            "",
                            "",
                            "",
                            ""
                        );
                    m_parameters.Add(reportParam);
                }


                //fuñçao Recorsiva
                foreach (TUIMenuItem var_x in m.SubItems)
                {
                    // Descends even when this menu got no heading row, so parameters that pass the
                    // filter still appear under a skipped menu.
                    createReportParams(var_x, mcxDataReport, ref m_parameters, reportType);
                }

                // Menus stop here; an item flagged as a menu but with null SubItems falls through
                // to the parameter check instead.
                return;
            }


            // Parametro
            if (m.IsParam)
            {
                // Condizioni per aggiungere il parametro in funzione del tipo di report
                switch (reportType)
                {
                    // Same filter as getAddMenu: type 4 keeps only selected variables, type 5
                    // keeps everything, other types keep only unselected ones. A rejected
                    // parameter adds no row.
                    case 4:
                        if (!m.Param.StatusVarSelected)
                            return;
                        break;

                    case 5:
                        break;

                    default:
                        if (m.Param.StatusVarSelected)
                        {
                            return;
                        }
                        break;
                }

                // Stringa con RW
                string srw = string.Empty;

                // RW code 0 is shown as "RW" and 1 as "Read"; any other code leaves the access
                // column empty.
                if (m.Param.RW == 0)
                    srw = "RW";
                else if (m.Param.RW == 1)
                    srw += "Read";

                // stringa dell'eventuale UM ENUM
                string sUMEnum = string.Empty;
                string sUM;

                // Parameters with enum texts show their position in m_TextValueList, e.g. a match
                // at index 2 gives "Enum 3". Texts not in the list, and parameters without texts,
                // show the unit of measure instead.
                if (m.Param.TextValues != null && m.Param.TextValues != string.Empty)
                {
                    
                    int ind = m_TextValueList.FindIndex(itemString => itemString == m.Param.TextValues);
                    
                    // Se il valore della UM dell'enum è uguale ad una delle UM presentii in lista come Enum riporto il valore
                    if (ind >= 0)
                        sUMEnum = "Enum " + (ind + 1).ToString();
                    else
                        sUMEnum = m.Param.Unit; // Vado a riportarmi dritto dritto all'unità di misura perché enum nello shape non sono presenti
                }
                else
                {
                    sUMEnum = m.Param.Unit;
                }
                
 
                // Stringa con default
                string defaultvalue = m.Param.DefaultValue;
                if (m.Param.TextValues != null && m.Param.TextValues != string.Empty)
                {
                    // Valore di default degli enum in funzione dello stato
                    string readExcepValues = string.Empty;
                    List<MCXShape.TEnumItem> tValues = UsefulFunctions.GetSplitListEnum(m.Param.TextValues, mcxDataReport,out readExcepValues );
                    // DefaultValue is parsed as a float and truncated toward zero, so "2.7"
                    // matches the enum value 2. A non-numeric default matches no enum entry.
                    float defParValue;
                    int ind = -1;
                    if (float.TryParse(m.Param.DefaultValue, out defParValue))
                    {
                        int defPar = (int)defParValue;
                        ind = tValues.FindIndex(itemEnum => itemEnum.Value == defPar);
                    }
                    if (ind >= 0)
                        defaultvalue = tValues[ind].Value.ToString("0") + " - " + tValues[ind].Name;
                }

                // The Modbus index is formatted with no decimals; min and max come from the menu
                // item itself.
                reportParam = new McxsReportAllVar
                    (
                         m.Label,
                         m.Description,
                         m.Min.ToString(),
                         m.Max.ToString(),
                         srw,
                         sUMEnum,
                         m.Param.ModbusIndex.ToString("0")
                     );
                m_parameters.Add(reportParam);

            }
        }


        /// <summary>
        /// Builds the whole report at once. reportType only filters the parameter section; alarms
        /// and I/O channels are added whatever its value.
        /// </summary>
        public AllVarManagerReport(MCXShapeData mcxDataReport, int reportType)
        {
        	McxsReportAllVar reportParam;
            ConversionBasic cb = new ConversionBasic();
            m_allVariables = new List<McxsReportAllVar>();
            // svuoto l'array
            m_allVariables.Clear();
            // Must be loaded before the menu walk below, since createReportParams looks enum texts
            // up in it.
            m_TextValueList = UsefulFunctions.GetTextValueListFromParameters(mcxDataReport);
            
            // Variabili di reportistica delle PARAMETRIZZAZIONI--------------------------------------
            // Aggiunta riga intestazione
            reportParam = new McxsReportAllVar
	               (
	               		"",
	               		"PARAMETERS",
	               		"",
	               		"",
	               		"",
	               		"",
	               		""
	               	);
            // Section heading rows carry only the description text; their other columns are empty.
            m_allVariables.Add(reportParam);
            
            // Parameters come from the menu tree built from the shape data. The walk starts at the
            // root's children, so the root menu never gets a row.
            ShapeInterface_v2 mcxs = ShapeInterface_v2.LoadData(mcxDataReport);
            // RICERCA NELLA LIST DELLE LISTE E NELLE LISTE DEI SUB-LIST (finchè non ho analizzato tutti i children di un figlio)
            foreach (TUIMenuItem childMenu in mcxs.RootMenu.SubItems)
            {
                createReportParams(childMenu, mcxDataReport, ref m_allVariables, reportType);
            }
            // Variabili di reportistica degli ALLARMI--------------------------------------
            // aggiunta riga intestazione
            reportParam = new McxsReportAllVar
	               (
	               		"",
	               		"ALARMS",
	               		"",
	               		"",
	               		"",
	               		"",
	               		""
	               	);
            m_allVariables.Add(reportParam);
    		
            // Scorro gli allarmi presenti nallo shape
    		int countAlarm = 0;
            foreach (Alarm var_s in mcxDataReport.AlarmList)
        	{
                // Alarms whose dependence does not hold for this shape data are left out.
                if (!UsefulFunctions.IsValidForDependence(mcxDataReport, var_s.Dependence))
                    continue;
        		
                // Indice modbus e var mask dell'allarme
                string IndAddr = var_s.ModbusIndex.ToString();
                // The address is the Modbus index plus the bit mask when one is given, e.g. index
                // 120 with mask "3" gives "120 .3".
                if (var_s.VarMask != String.Empty)
                    IndAddr = IndAddr + " ." + var_s.VarMask;
                
                // Reset dell'allarme
                string RSTAddr = String.Empty;
                
                // ResetType "-1" is shown as automatic and "0" as manual. Any other value is
                // passed with ParamList to FormatParameterValue and its text is shown.
                if (var_s.ResetType == "-1")
                    RSTAddr = "AUTO R.";
                else if (var_s.ResetType == "0")
                    RSTAddr = "MANUAL R.";
                else
                    RSTAddr = ConversionBasic.FormatParameterValue(mcxDataReport.ParamList, var_s.ResetType,0);
        		// Parametrizzazione variabile allarme
                
                string min = "0";
                string max = "1";
                
				// The alarm range is 0..1 when alarms are exported as a packed array, otherwise
				// 0..3.
				if (!mcxDataReport.ExportAlarmsAsPackedArray)
                    max = "3";

                reportParam = new McxsReportAllVar
	               (
	               		var_s.Label,
	               		var_s.Description,
	               		min,
	               		max,
	               		"Read",
	               		RSTAddr,
	               		IndAddr
	               	);
                m_allVariables.Add(reportParam);
                countAlarm++;
        	}
            // Variabili di reportistica degli I/O-----------------------------------------
            reportParam = new McxsReportAllVar
                (
                     "",
                     "I/O CONFIGURATION",
                     "",
                     "",
                     "",
                     "",
                     ""
                 );
            m_allVariables.Add(reportParam);
            
            // Ingressi analogici------
            reportParam = new McxsReportAllVar
               (
                    "AI",
                    "ANALOG INPUTS",
                    string.Empty,
                    "",
                    "",
                    "",
                    ""
                );
            m_allVariables.Add(reportParam);
            // Only the first AvailableAnalogInputNumber entries of AIConfigList are reported, so
            // the list must hold at least that many.
            for (int numAI = 0; numAI < mcxDataReport.AnalogInputInstance.AvailableAnalogInputNumber; numAI++)
            {
                // Each channel's address is BaseAIIndex plus its Index, e.g. 200 + 3 gives "203";
                // the channel's TypeCode fills the unit column.
                AnalogInputConfig tempAIChannel = mcxDataReport.AnalogInputInstance.AIConfigList[numAI];
                // stringa funzione in funzione del tipo di defFunc
                tmpDescription = GetDescriptionFromFunctionList(mcxDataReport, 0, tempAIChannel.VariableName);
                // Giardia al modbus in ffunzione del default baseaddr per AI
                string index = (mcxDataReport.BaseAIIndex + tempAIChannel.Index).ToString();
                // Scrittura delle informazioni sul report
                reportParam = new McxsReportAllVar
                    (
                        tempAIChannel.Index.ToString(),
                        tmpDescription,
                        tempAIChannel.MinValue,
                        tempAIChannel.MaxValue,
                        "Read",
                        tempAIChannel.TypeCode,
                        index
                    );
                m_allVariables.Add(reportParam);
            }
            
            
            // Ingressi digitali------
            reportParam = new McxsReportAllVar
              (
                   "DI",
                   "DIGITAL INPUTS",
                   string.Empty,
                   string.Empty,
                   string.Empty,
                   string.Empty,
                   ""

              );
            m_allVariables.Add(reportParam);
            for (int numDI = 0; numDI < mcxDataReport.DigitalInputInstance.AvailableDigitalInputNumber; numDI++)
            {
                // Channels are packed 16 per register starting at BaseDIIndex + 1. With the
                // 1-based Index, channels 1..8 sit on bits 8..15 and channels 9..16 on bits 0..7.
                // E.g. Index 9 goes to register base + 1, bit 16, which wraps to 0; Index 17 goes
                // to register base + 2, bit 8.
                DigitalIOConfig tempDIChannel = mcxDataReport.DigitalInputInstance.DIConfigList[numDI];
                // Stringa funzione
                tmpDescription = GetDescriptionFromFunctionList(mcxDataReport, 1, tempDIChannel.VariableName);
                // Indice Byte modbus in funzione del default baseaddr per DI
                int indEBM = (mcxDataReport.BaseDIIndex + (tempDIChannel.Index - 1) / 16 + 1);
                // Indice dei bit modbus
                int indBin = ((tempDIChannel.Index - 1) % 16 + 8);
                if (indBin > 15)
                    indBin = indBin % 16;

                // The bit is padded to two digits, so base 100 with Index 3 gives "101.10".
                string index = indEBM.ToString() + "." + indBin.ToString("00");
                // Scrittura delle informazioni sul report
                reportParam = new McxsReportAllVar
                   (
                       tempDIChannel.Index.ToString(),
                       tmpDescription,
                       "0",
                       "1",
                       "Read",
                       GetDIPolarityDesc(tempDIChannel.Polarity),
                       index
                   );
                m_allVariables.Add(reportParam);
            }

            // Uscite analogiche------
            reportParam = new McxsReportAllVar
              (
                   "AO",
                   "ANALOG OUTPUTS",
                   string.Empty,
                   "",
                   "",
                   "",
                   ""
              );
            m_allVariables.Add(reportParam);
            for (int numAO = 0; numAO < mcxDataReport.AnalogOutputInstance.AvailableAnalogOutputNumber; numAO++)
            {
                // Analog outputs always report a fixed 0 %..100 % range; the address is
                // BaseAOIndex plus the channel Index.
                AnalogOutputConfig tempAOChannel = mcxDataReport.AnalogOutputInstance.AOConfigList[numAO];
                // stringa funzione in funzione del tipo di defFunc
                tmpDescription = GetDescriptionFromFunctionList(mcxDataReport, 2, tempAOChannel.VariableName);
                // Giardia al modbus in ffunzione del default baseaddr per AI
                string index = (mcxDataReport.BaseAOIndex + tempAOChannel.Index).ToString();
                // Scrittura delle informazioni sul report
                reportParam = new McxsReportAllVar
                    (
                       tempAOChannel.Index.ToString(),
                       tmpDescription,
                       "0 %",
                       "100 %",
                       "Read",
                       tempAOChannel.TypeCode,
                       index
                    );
                m_allVariables.Add(reportParam);
            }

            // Uscite digitali------
            reportParam = new McxsReportAllVar
               (
                    "DO",
                    "DIGITAL OUTPUTS",
                    string.Empty,
                    "",
                    "",
                    "",
                    ""
               );
            m_allVariables.Add(reportParam);
            for (int numDO = 0; numDO < mcxDataReport.DigitalOutputInstance.AvailableDigitalOutputNumber; numDO++)
            {
                // Uses the same register and bit packing as the digital inputs, starting from
                // BaseDOIndex, e.g. Index 16 maps to register base + 1, bit 7.
                DigitalIOConfig tempDOChannel = mcxDataReport.DigitalOutputInstance.DOConfigList[numDO];
                // Stringa funzione
                tmpDescription = GetDescriptionFromFunctionList(mcxDataReport, 3, tempDOChannel.VariableName);
                // Indice Byte modbus in funzione del default baseaddr per DI
                int indEBM = (mcxDataReport.BaseDOIndex + (tempDOChannel.Index - 1) / 16 + 1);
                // Indice dei bit modbus
                int indBin = ((tempDOChannel.Index - 1) % 16 + 8);
                if (indBin > 15)
                    indBin = indBin % 16;

                string index = indEBM.ToString() + "." + indBin.ToString("00");
                // Scrittura delle informazioni sul report
                reportParam = new McxsReportAllVar
                   (
                       tempDOChannel.Index.ToString(),
                       tmpDescription,
                       "0",
                       "1",
                       "Read",
                       GetDOPolarityDesc(tempDOChannel.Polarity),
                       index
                   );
                m_allVariables.Add(reportParam);
            }

        }

        /// <summary>
        /// Returns the FunctionDescription of the first entry whose FunctionDefine equals
        /// variableName, in the function list picked by type: 0 AI, 1 DI, 2 AO, 3 DO. No match, or
        /// any other type, gives an empty string.
        /// </summary>
        private string GetDescriptionFromFunctionList(MCXShapeData mcxDataReport, byte type, string variableName)
        {
            string retDesc = string.Empty;
            
            // TYPE PUÏ ESSERE:
            // 0 -> AI
            // 1 -> DI
            // 2 -> AO
            // 3 -> DO
            if (type == 0)
            {
                foreach (IOFunction var_x in mcxDataReport.AnalogInputInstance.AIFunctionList)
                {
                	if(var_x.FunctionDefine == variableName)
                	{
                		retDesc = var_x.FunctionDescription;
                		break;
                	}
                }
            }
            else if (type == 1)
            {
                foreach (IOFunction var_x in mcxDataReport.DigitalInputInstance.DIFunctionList)
                {
                    if (var_x.FunctionDefine == variableName)
                    {
                        retDesc = var_x.FunctionDescription;
                        break;
                    }
                }

            }
            else if (type == 2)
            {

                foreach (IOFunction var_x in mcxDataReport.AnalogOutputInstance.AOFunctionList)
                {
                    if (var_x.FunctionDefine == variableName)
                    {
                        retDesc = var_x.FunctionDescription;
                        break;
                    }
                }
            }
            else if (type == 3)
            {

                foreach (IOFunction var_x in mcxDataReport.DigitalOutputInstance.DOFunctionList)
                {
                    if (var_x.FunctionDefine == variableName)
                    {
                        retDesc = var_x.FunctionDescription;
                        break;
                    }
                }
            }

            return retDesc;
        }
        /// <summary>
        /// DI polarity 0 reads "N.C." and any other code "N.O."; the output mapping below is the
        /// reverse.
        /// </summary>
        private string GetDIPolarityDesc(byte polCode)
        {
            string tmpDesc = string.Empty;
            if (polCode == 0)
                tmpDesc = "N.C.";
            else
                tmpDesc = "N.O.";

            return tmpDesc;
        }
        /// <summary>
        /// DO polarity 0 reads "N.O." and any other code "N.C.", the reverse of the input mapping.
        /// </summary>
        private string GetDOPolarityDesc(byte polCode)
        {
            string tmpDesc = string.Empty;
            if (polCode == 0)
                tmpDesc = "N.O.";
            else
                tmpDesc = "N.C.";

            return tmpDesc;
        }
        /// <summary>
        /// Returns the list itself, not a copy, so changes made by a caller show up in later calls.
        /// </summary>
        public List<McxsReportAllVar> GetAllVariables()
        {
            return m_allVariables;
        }
	}
}
