/*
 * Turns the project's alarm list into McxsReportAlarm rows for the alarm report. The constructor
 * does all the work. It skips alarms whose dependence UsefulFunctions.IsValidForDependence
 * rejects, fills a 17-slot string record in the order McxsReportAlarm expects, and stores one row
 * per remaining alarm in list order. GetAlarms then hands out that list.
 */
using System.Collections.Generic;

namespace MCXShape
{
    public class AlarmManagerReport
    {
        private List<McxsReportAlarm> m_alarms;

        public AlarmManagerReport(MCXShapeData mcxDataReport)
        {
            m_alarms = new List<McxsReportAlarm>();

            m_alarms.Clear();
            McxsReportAlarm alarm;
            int iRow = 0;
            foreach (Alarm anAlarm in mcxDataReport.AlarmList)
            {
                if (!UsefulFunctions.IsValidForDependence(mcxDataReport, anAlarm.Dependence))
                {
                    continue;
                }

                // Every slot starts as an empty string, so unset flags and unknown circuit codes
                // show blank instead of null.
                string[] cRecord = new string[17];
                for (int ii = 0; ii < cRecord.Length; ii++)
                    cRecord[ii] = string.Empty;

                cRecord[0] = anAlarm.Label;
                cRecord[1] = anAlarm.Description;
                // The enable, reset and delay slots are formatted against the parameter list by
                // ConversionBasic.FormatParameterValue, with 0 as the third argument.
                cRecord[2] = ConversionBasic.FormatParameterValue(mcxDataReport.ParamList, anAlarm.AlarmEnabled, 0);
                cRecord[3] = ConversionBasic.FormatParameterValue(mcxDataReport.ParamList, anAlarm.ResetType, 0);
                cRecord[4] = ConversionBasic.FormatParameterValue(mcxDataReport.ParamList, anAlarm.SemiAutoPeriod, 0);
                cRecord[5] = ConversionBasic.FormatParameterValue(mcxDataReport.ParamList, anAlarm.StartupDelay, 0);
                cRecord[6] = ConversionBasic.FormatParameterValue(mcxDataReport.ParamList, anAlarm.SteadyDelay, 0);

                // Each boolean option becomes X when true and stays empty when false.
                if (anAlarm.ActiveWithUnitOff)
                    cRecord[7] = "X";

                if (anAlarm.AlarmRele)
                    cRecord[8] = "X";

                if (anAlarm.WarningRele)
                    cRecord[9] = "X";

                if (anAlarm.Buzzer)
                    cRecord[10] = "X";

                // Codes 0 to 10 map to NO, SYSTEM, CIRCUIT, then CIRCUIT 1 to CIRCUIT 8; for
                // example, 5 gives CIRCUIT 3. Any other code leaves the slot empty.
                switch (anAlarm.CircuitOrSystem)
                {
                    case 0:
                        cRecord[11] = "NO";
                        break;
                    case 1:
                        cRecord[11] = "SYSTEM";
                        break;
                    case 2:
                        cRecord[11] = "CIRCUIT";
                        break;
                    case 3:
                        cRecord[11] = "CIRCUIT 1";
                        break;
                    case 4:
                        cRecord[11] = "CIRCUIT 2";
                        break;
                    case 5:
                        cRecord[11] = "CIRCUIT 3";
                        break;
                    case 6:
                        cRecord[11] = "CIRCUIT 4";
                        break;
                    case 7:
                        cRecord[11] = "CIRCUIT 5";
                        break;
                    case 8:
                        cRecord[11] = "CIRCUIT 6";
                        break;
                    case 9:
                        cRecord[11] = "CIRCUIT 7";
                        break;
                    case 10:
                        cRecord[11] = "CIRCUIT 8";
                        break;
                }
                cRecord[12] = anAlarm.Compressors;
                cRecord[13] = anAlarm.FanOrPumpEvap;
                cRecord[14] = anAlarm.FanOrPumpCond;
                cRecord[15] = anAlarm.Heaters;

                // Example: ModbusIndex 12 with VarMask M gives 12 .M. With an empty mask the text
                // stays 12.
                cRecord[16] = anAlarm.ModbusIndex.ToString();
                //If Master with Dynamic Configuration and Remote Alarm.
                if (anAlarm.VarMask != string.Empty)
                    cRecord[16] += " ." + anAlarm.VarMask;

                alarm = new McxsReportAlarm(cRecord);
                m_alarms.Add(alarm);

                iRow++;
            }
        }


        /// <summary>
        /// Returns the stored list itself, not a copy, so changes a caller makes show in later
        /// calls.
        /// </summary>
        public List<McxsReportAlarm> GetAlarms()
        {
            return m_alarms;
        }

    }
}
