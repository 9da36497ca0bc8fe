/*
 * Builds two files for a gateway from an MCXShapeData model: config.txt, holding a :System block
 * of fixed key:value settings followed by a semicolon-separated :TagList, and program.bas, a BASIC
 * program. SaveToeWon drives the whole export. It writes the BASIC init, cyclic and upgrade
 * sections first, then the tag rows in a fixed order: parameters, packed alarms, digital inputs,
 * digital outputs, analog inputs, analog outputs and status variables. For packed alarm and
 * digital words it writes to both files in step: one tag row for the whole word in config.txt, a
 * Monitor subroutine in program.bas that unpacks its bits, and one memory tag row per used bit.
 * The row counter and the page counter k carry over from section to section, so the sections
 * depend on this order.
 */
using System;
using System.Globalization;
using System.IO;

using System.Web;


namespace MCXShape
{
	/// <summary>
	/// Config and the valA..valD range fields are instance state, shared by every call made on the
	/// same object.
	/// </summary>
	public class eWonTemplate 
	{

		/// <summary>
		/// Return codes of printHeader and SaveToeWon: OK is 1 and FAIL is -1.
		/// </summary>
		private int OK = 1;
		private int FAIL = -1;


		/// <summary>
		/// Settings that steer the export: hidden variables, the base Modbus index of each section,
		/// the decimals for analog outputs and whether alarms are exported as packed words.
		/// </summary>
		public NetBiterTemplate.NetBiterTemplateConfig Config = new NetBiterTemplate.NetBiterTemplateConfig();

		public bool TranslatePaScale = false;


		/// <summary>
		/// Writes one header line of quoted column names joined by Sep, each padded to Pad, and
		/// always returns OK.
		/// </summary>
		private int printHeader(string[] columns, StreamWriter sw, int Pad, string Sep)
		{
			// The index walks forward until it meets the first empty entry, so the array must end
			// with an empty string; the look-ahead at firstColumn + 1 also relies on that
			// terminator being present.
			int firstColumn = 0;
			while (true)
			{
				if (columns[firstColumn] != "")
				{
					sw.Write("\"" + columns[firstColumn].PadRight(Pad) + "\"");
					// The separator is written only between names and is skipped before the empty
					// terminator, so the line never ends with a separator; with {"Id","Name",""}
					// and Pad 1 the output is "Id";"Name".
					if (columns[firstColumn + 1] != "")
						sw.Write(Sep);
				}
				else
				{
					// Reaching the terminator ends the header line and the loop.
					sw.WriteLine();
					break;
				}
				firstColumn++;
			}
			return OK;
		}
		
		/// <summary>
		/// Tells whether a parameter matches any entry of Config.HideVars; a match means the
		/// parameter gets no row in the parameter section.
		/// </summary>
		protected bool isHiddenVar(Parameter param)
		{
			int address = -1;
			int ikk=0;
			
			ikk = 0;
			while ( ikk < Config.HideVars.Count )
			{
				string hideAddress = Config.HideVars[ikk].address;
				
				// An entry whose address parses as an integer hides a range of Modbus indexes:
				// address "100" with count 5 hides indexes 100 to 104, while index 105 stays
				// visible.
				if (int.TryParse(hideAddress, out address))
				{ // The value of the parameter for hide are integer index
					if (param.ModbusIndex >= address && param.ModbusIndex < address+Config.HideVars[ikk].count)
					return true;
				}
				else
				{ // The value of the parameter for hide are string name
					// Any other address must equal the parameter's VariableName exactly; the ==
					// comparison is ordinal and case-sensitive.
					if (hideAddress == param.VariableName)
						return true;
				}
				
				ikk++;
			}
			// No entry matched; an empty HideVars list always ends up here.
			return false;
		}

		public bool found=false;

		
		/// <summary>
		/// Results of setAIRangeValues: valA and valB take the percentage range, valC and valD the
		/// scaled limits, and each call overwrites all four.
		/// </summary>
		float valA;
		float valB;
		float valC;
		float valD;
		/// <summary>
		/// Picks the four range values from the exact TypeCode string and always returns 0. Sensor
		/// codes keep the configured percentages and use 0 to 10^(2+DecimalNumber) as limits.
		/// NTC-10K and unknown codes force 0..100 percent with the same limits. Voltage and current
		/// codes parse MinValue and MaxValue as the limits, and the on/off codes use 0..1 on both
		/// scales.
		/// </summary>
		int setAIRangeValues(AnalogInputConfig x)
		{
			if (x.TypeCode == "NTC-10K")
			{
				valA = 0f;
				valB = 100f;
				valC = 0f;
				// The limit is 10 raised to 2 plus the input's decimals, cast to int:
				// DecimalNumber 1 gives 10^3, so valD becomes 1000.
				valD = (int)Math.Pow(10, 2+x.DecimalNumber);
			} else if (x.TypeCode == "NTC")
			{
				valA = x.RangeMinPerc;
				valB = x.RangeMaxPerc;
				valC = 0f;
				valD = (int)Math.Pow(10, 2+x.DecimalNumber);
			} else if (x.TypeCode == "0-5 V")
			{
				valA = x.RangeMinPerc;
				valB = x.RangeMaxPerc;
				// A comma is turned into a dot so either decimal mark parses; float.Parse then
				// uses the en-US culture that SaveToeWon sets before calling, so "2,5" with
				// DecimalNumber 1 gives valC 25. A non-numeric value throws, and SaveToeWon turns
				// that into FAIL.
				String s = x.MinValue.Replace(',', '.');
				valC = float.Parse(s) * (int)Math.Pow(10, x.DecimalNumber);
				s = x.MaxValue.Replace(',', '.');
				valD = float.Parse(s) * (int)Math.Pow(10, x.DecimalNumber);
			} else if (x.TypeCode == "0-1 V")
			{
				valA = x.RangeMinPerc;
				valB = x.RangeMaxPerc;
				String s = x.MinValue.Replace(',', '.');
				valC = float.Parse(s) * (int)Math.Pow(10, x.DecimalNumber);
				s = x.MaxValue.Replace(',', '.');
				valD = float.Parse(s) * (int)Math.Pow(10, x.DecimalNumber);
			} else if (x.TypeCode == "0-10 V")
			{
				valA = x.RangeMinPerc;
				valB = x.RangeMaxPerc;
				String s = x.MinValue.Replace(',', '.');
				valC = float.Parse(s) * (int)Math.Pow(10, x.DecimalNumber);
				s = x.MaxValue.Replace(',', '.');
				valD = float.Parse(s) * (int)Math.Pow(10, x.DecimalNumber);
			} else if (x.TypeCode == "0-20 mA")
			{
				valA = x.RangeMinPerc;
				valB = x.RangeMaxPerc;
				String s = x.MinValue.Replace(',', '.');
				valC = float.Parse(s) * (int)Math.Pow(10, x.DecimalNumber);
				s = x.MaxValue.Replace(',', '.');
				valD = float.Parse(s) * (int)Math.Pow(10, x.DecimalNumber);
			} else if (x.TypeCode == "4-20 mA")
			{
				valA = x.RangeMinPerc;
				valB = x.RangeMaxPerc;
				String s = x.MinValue.Replace(',', '.');
				valC = float.Parse(s) * (int)Math.Pow(10, x.DecimalNumber);
				s = x.MaxValue.Replace(',', '.');
				valD = float.Parse(s) * (int)Math.Pow(10, x.DecimalNumber);
			} else if (x.TypeCode == "PT1000")
			{
				valA = x.RangeMinPerc;
				valB = x.RangeMaxPerc;
				valC = 0f;
				valD = (int)Math.Pow(10, 2+x.DecimalNumber);
			} else if (x.TypeCode == "ONOFF" || x.TypeCode == "IOMNG_AI_ONOFF")
			{
				// Both on/off codes share the same plain 0..1 range on both scales.
				valA = 0f;
				valB = 1f;
				valC = 0f;
				valD = 1f;
			} else if (x.TypeCode == "NTC-100K")
			{
				valA = x.RangeMinPerc;
				valB = x.RangeMaxPerc;
				valC = 0f;
				valD = (int)Math.Pow(10, 2+x.DecimalNumber);
			} else if (x.TypeCode == "NI1000TK5")
			{
				valA = x.RangeMinPerc;
				valB = x.RangeMaxPerc;
				valC = 0f;
				valD = (int)Math.Pow(10, 2+x.DecimalNumber);
			}else
			{
				// Any TypeCode not matched above falls back to 0..100 percent, the same values as
				// NTC-10K.
				valA = 0f;
				valB = 100f;
				valC = 0f;
				valD = (int)Math.Pow(10, 2+x.DecimalNumber);
			}

			return 0;
		}


		/// <summary>
		/// Prepares description text for tag rows: percent signs become %25, the degree sign
		/// becomes %C2%B0, and the result is HTML-encoded.
		/// </summary>
		public string Translate2eWon(string txt)
		{
			string txt2 = txt;
			// Percent is escaped first because the degree escape inserted next contains percent
			// signs; done the other way round it would become %25C2%25B0. Example: "50% °C"
			// becomes "50%25 %C2%B0C".
			txt2 = txt2.Replace("%", "%25");
			txt2 = txt2.Replace("°", "%C2%B0");
			// HTML encoding then escapes characters such as < and &, so "a<b" becomes "a&lt;b";
			// the percent escapes contain no such characters and pass through unchanged.
			txt2 = HttpUtility.HtmlEncode(txt2);
			return txt2;
		}
		/// <summary>
		/// Turns spaces into underscores before the same HTML encoding, so "Set point" becomes
		/// "Set_point"; percent and degree signs are not escaped here.
		/// </summary>
		public string RemoveSpaceeWon(string txt)
		{
			string txt2 = txt;
			txt2 = txt2.Replace(" ", "_");
			txt2 = HttpUtility.HtmlEncode(txt2);
			return txt2;
		}


		/// <summary>
		/// Returns the DefaultValue of the first unlinked parameter labelled "ssa" or "SEr", or "1"
		/// when there is none. Each call rescans the whole list; SaveToeWon calls it several times
		/// on the same data, so all the node ids it writes agree.
		/// </summary>
		private string getNodeIDFromMCXData(MCXShapeData mcxdata)
		{
			string nodeId = "1";
			for (int ikk=0; ikk < mcxdata.ParamList.Count; ikk++)
			{
				// Linked parameters, with Link of zero or more, are skipped here just as in the
				// parameter loops of SaveToeWon.
				if (mcxdata.ParamList[ikk].Link >= 0)
					continue;
				// Labels are compared case-sensitively, and the break makes the first match win.
				if (mcxdata.ParamList[ikk].Label == "ssa" || mcxdata.ParamList[ikk].Label == "SEr")
				{
					nodeId = mcxdata.ParamList[ikk].DefaultValue;
					break;
				}
			}

			return nodeId;
		}

	/// <summary>
	/// Writes config.txt and program.bas into dirPath, or into the working directory when dirPath
	/// is empty, replacing existing files. Returns OK when both are complete and FAIL if any step
	/// throws; files already started then remain partly written.
	/// </summary>
	public int SaveToeWon(ShapeInterface_v2 mcxs, string dirPath)
	{
		MCXShapeData mcxdata = mcxs.mcxData;
		// When this selection is zero, sections write their own Type codes (2 or 3) into the rows;
		// any other value writes 1 instead.
		int eWonSelection = mcxdata.GatewayData.SWeWonSelection;
		// Pad width of every field; with 1, PadRight changes only empty strings, which become a
		// single space, so no column is ever written as nothing: "".PadRight(1) is " ".
		int paramOnLine = 1;
		// Column separator of the tag list; every row and the header use it.
		string sep = ";";

		// The calling thread is switched to en-US so that float ToString and float.Parse use a dot
		// as the decimal mark; the culture is not restored when the method returns.
		System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);

		// Counter for available IO in MCX
		int N_AI=mcxdata.AnalogInputInstance.AvailableAnalogInputNumber;
		// These counts bound the loops over the configuration lists below, and entries past them
		// are never read.
		int N_AO=mcxdata.AnalogOutputInstance.AvailableAnalogOutputNumber;
		
		// N_DI and N_DO cap how many entries fill the two 16-bit words per direction, so at most
		// 32 inputs and 32 outputs are exported.
		int N_DI=mcxdata.DigitalInputInstance.AvailableDigitalInputNumber;
		int N_DO=mcxdata.DigitalOutputInstance.AvailableDigitalOutputNumber;
		
		// Counts unlinked parameters with a valid dependence, including hidden, disabled and
		// status-variable ones that get no parameter row; the count only feeds the 9999 tests that
		// choose the address prefix.
		int N_UV = 0;

		// Counter for paramilist item has not link
		for (int ij = 0; ij < mcxdata.ParamList.Count; ij++)
		{
			Parameter p = mcxdata.ParamList[ij];

			if (p.Link >= 0)
				continue;

			if (UsefulFunctions.IsValidForDependence(mcxdata, p.Dependence))
			{
				N_UV++;
			}
		}

		int N_Par = N_UV;

		// Counter for alarm memory list
		int N_ALL = 0;
		// N_ALL counts alarms with a valid dependence; the packed-alarm section searches forward
		// for exactly that many valid alarms, so this count must match that loop's test.
		for (int ij = 0; ij < mcxdata.AlarmList.Count; ij++)
		{
			Alarm a = mcxdata.AlarmList[ij];
			if (UsefulFunctions.IsValidForDependence(mcxdata, a.Dependence))
				N_ALL++;
		}

		// N_Al sets how many packed alarm words and bit slots are produced.
		int N_Al = N_ALL;

		// Page counter: k starts at 1 and is raised before each section, giving 2 for the node
		// status and parameters, 3 alarms, 4 digital inputs, 5 digital outputs, 6 analog inputs, 7
		// analog outputs and 8 status variables, matching the Page1 to Page8 names in the system
		// block.
		int k=1;

		// Temporary variables
		float a_eu = 0, b_eu=0;
		
		// Topic names for the TopicName column: A for the status tag and packed alarm words, B for
		// inputs, outputs and status variables, C for parameters.
		string x="", nChanStatus="\"A\"", nChanCoef="\"B\"", nChanAllarm="\"C\"";
		// Section guards: these strings start empty and are never reassigned in this method, so
		// every check against "NO" passes and all sections are written.
		string ncActiveAlarm = "ActiveAlarm", tag_ai = "", tag_ao = "", tag_di = "", tag_do = "", picDistURL = "", tag_al = "", tag_sv = ""; 

		// Bits per packed word. The init section, MonitorTimer and the alarm tag section all use 1
		// + N_Al / array_index_DI words and must agree, because program.bas calls the subroutines
		// by these generated labels.
		int array_index_DI = 16;
		int array_index_DO = 16;


		// Modbus address prefix: "\"4" when the section's base index plus N_Par stays below 9999,
		// otherwise "\"+4"; each section recomputes it before writing.
		string baseid = "\"+4";
		

		// Value written in the last column of every row.
		string tag_default = "0";
		// Sequential three-digit Id column: rows 001 to 003 are the memory tags, 004 is the node
		// status, and parameters start at 005; it grows only when a row is written.
		int row = 1;

		// Coefficient and offset columns, shared by the sections that follow; sections reset them
		// before use.
		float t_div = 0;
		float t_offset = 0;
		
		// Shared loop variable reused by every section, including the packed-word loops.
		int i=1;

		// Fixed output names; with a non-empty dirPath they are joined with a backslash, so "out"
		// gives out\config.txt.
		string config_file = "config.txt";
		string program_file = "program.bas";
		if (dirPath != string.Empty)
		{
			config_file = dirPath + "\\" + config_file;
			program_file = dirPath + "\\" + program_file;
		}
		// Declared outside the try so the catch can close the program file; the config writer is
		// closed by its using block.
		StreamWriter sw_C = null;

		try 
		{
			// Both writers stay open together until the end, because the tag sections append
			// Monitor subroutines to program.bas while they write rows to config.txt.
			using (StreamWriter sw = new StreamWriter(config_file))
			{

				// Write basic header for C 
				sw_C = File.CreateText(program_file);
				if (sw_C == null)
				{
				    return -1;
				}
				// Init section: arms timer 2 with MonitorTimer as handler, jumps to command_ex
				// when upload_start changes, and registers change handlers for each packed alarm
				// word and for the two digital input and output words. The handler labels are
				// emitted later in the tag sections, so their names and counts must match.
				sw_C.WriteLine("Rem --- eWON start section: Init Section");
				sw_C.WriteLine("ewon_init_section:");
				sw_C.WriteLine("Rem --- eWON user (start)");
				sw_C.WriteLine("Rem file to split the inforamtion");
                sw_C.WriteLine("TSET 2, 5");
				sw_C.WriteLine("ONCHANGE \"upload_start\", \"goto command_ex\"");
                // Same word count as the alarm tag section: N_Al of 20 gives 1 + 20/16 = 2
                // handlers, ActiveAlarm_01 and ActiveAlarm_02, and N_Al of 16 also gives 2.
                if (Config.ExportAlarmsAsPackedArray)
                for (i=1; i<=1 + N_Al/array_index_DI ; i++)
                  sw_C.WriteLine("ONCHANGE \"" + ncActiveAlarm + "_" + i.ToString("00") + "\", \"gosub MonitorActiveAlarm" + i.ToString("00") + "\"");
                // Digital handlers are fixed at two words per direction, matching the i < 3 loops
                // in the input and output sections.
                sw_C.WriteLine("Onchange \"DigitalOutput_01\", \"gosub MonitorDigitalOutput_01\"");
                sw_C.WriteLine("Onchange \"DigitalOutput_02\", \"gosub MonitorDigitalOutput_02\"");
                sw_C.WriteLine("Onchange \"DigitalInput_01\", \"gosub MonitorDigitalInput_01\"");
                sw_C.WriteLine("Onchange \"DigitalInput_02\", \"gosub MonitorDigitalInput_02\"");
                
                sw_C.WriteLine("ONTIMER 2,\"gosub MonitorTimer\"");
				sw_C.WriteLine("Cls");

				sw_C.WriteLine("Goto command_ex");
				sw_C.WriteLine("Cls");
				sw_C.WriteLine("Rem --- eWON user (end)");
				sw_C.WriteLine("End");
				sw_C.WriteLine("Rem --- eWON end section: Init Section");
				sw_C.WriteLine("End");
				// Cyclic section: on each pass it jumps to the upgrade section while the memory
				// tag upload_start equals 1.
				sw_C.WriteLine("Rem --- eWON start section: Cyclic Section");
				sw_C.WriteLine("ewon_cyclic_section:");
				sw_C.WriteLine("Rem --- eWON user (start)");
				sw_C.WriteLine("command_ex:");
				sw_C.WriteLine("IF (upload_start@=1) Then Goto upgrade_sec");
				sw_C.WriteLine("Endif");
				sw_C.WriteLine("Rem --- eWON user (end)");
				sw_C.WriteLine("End");
				sw_C.WriteLine("Rem --- eWON end section: Cyclic Section");
				// Upgrade section: saves the baud rate in b$, disables the Modbus slave, waits,
				// opens the serial port and sends a start command built from the ComSpeed and
				// NodeID memory tags. It checks the reply for "Bios", sends the first 24 bytes of
				// /usr/app.pk, checks for "Waiting", then streams the rest. Finally it reads the
				// device's status and restores the saved baud rate and slave setting.
				sw_C.WriteLine("Rem --- eWON start section: Upgrade_sec");
				sw_C.WriteLine("Rem --- eWON user (start)");
				sw_C.WriteLine("upgrade_sec:");
				sw_C.WriteLine("PRINT \"Start upgrade procedure\"");
				sw_C.WriteLine("Rem Reset upload_start to 0 -- do nothing");
				// upload_start is cleared first so the cyclic section does not start the upgrade a
				// second time.
				sw_C.WriteLine("upload_start@=0");
				sw_C.WriteLine("SETSYS SYS, \"LOAD\"");
				sw_C.WriteLine("Rem Print GETSYS SYS, \"MbsBaudRate\"");
				sw_C.WriteLine("b$ = GETSYS SYS, \"MbsBaudRate\"");
				sw_C.WriteLine("SETSYS SYS, \"MbsBaudRate\", \"0\"");
				sw_C.WriteLine("SETSYS SYS, \"MbsSlaveEn\", \"0\"");
				sw_C.WriteLine("SETSYS SYS, \"SAVE\"");
				sw_C.WriteLine("Rem wait some second to stop the modbus request");
				// Each TSET 1,n followed by a label that loops until TGET 1 is true forms a busy
				// wait on timer 1.
				sw_C.WriteLine("TSET 1,2");
				sw_C.WriteLine("Label1:");
				sw_C.WriteLine("IF NOT TGET 1 Then GOTO LABEL1");
				sw_C.WriteLine("Endif");
				sw_C.WriteLine("Rem serial comunication must be open with handsahke, otherwise I cann't read any data from the serial port");
				sw_C.WriteLine("OPEN \"com:1,19200,8n1h\" FOR BINARY OUTPUT AS 1");
				sw_C.WriteLine("Rem wait some second after open serial port");
				sw_C.WriteLine("TSET 1,2");
				sw_C.WriteLine("Label2:");
				sw_C.WriteLine("IF NOT TGET 1 Then GOTO LABEL2");
				sw_C.WriteLine("Endif");
				// The start command is the text UploadApp, a carriage return, then single
				// characters made with Chr$ from fixed codes and from the ComSpeed and NodeID tag
				// values.
				sw_C.WriteLine("a$ =\"UploadApp\" + CHR$ 13 + Chr$ 49 + Chr$ ComSpeed@ + CHR$ 8  + Chr$ NodeID@");
				sw_C.WriteLine("PUT 1, a$");
				sw_C.WriteLine("TSET 1,3");
				sw_C.WriteLine("Label3:");
				sw_C.WriteLine("IF NOT TGET 1 Then GOTO LABEL3");
				sw_C.WriteLine("Endif");
				sw_C.WriteLine("a$=\"\"");
				sw_C.WriteLine("TSET 1,4");
				sw_C.WriteLine("Label4:");
				// Collects whatever arrives on port 1, up to 90 bytes per read, into a$ until
				// timer 1 expires; an empty a$ afterwards means no reply and jumps to ReadDone.
				sw_C.WriteLine("d$=GET 1, 90");
				sw_C.WriteLine("If NOT (\"\" = d$) Then");
				sw_C.WriteLine("   a$= a$ + d$");
				sw_C.WriteLine("   d$=a$");
				sw_C.WriteLine("Endif");
				sw_C.WriteLine("IF NOT TGET 1 Then GOTO LABEL4");
				sw_C.WriteLine("Endif");
				sw_C.WriteLine("Rem Print \"read: \" + a$");
				sw_C.WriteLine("If (a$ = \"\") Then");
				sw_C.WriteLine("   Print \"No mcx Found: download fail!\"");
				sw_C.WriteLine("   Goto ReadDone:");
				sw_C.WriteLine("Endif");
				// A reply that does not contain the text Bios is treated the same as no reply.
				sw_C.WriteLine("ie = Instr 1, a$, \"Bios\"");
				sw_C.WriteLine("If (ie = 0)Then");
				sw_C.WriteLine("   Print \"No mcx Found: download fail!\"");
				sw_C.WriteLine("   Goto ReadDone:");
				sw_C.WriteLine("Else");
				sw_C.WriteLine("   Print \"mcx Found: Start Download\"");
				sw_C.WriteLine("Endif");
				sw_C.WriteLine("Rem write the first 0x18 byte");
				sw_C.WriteLine("numread=24");
				sw_C.WriteLine("PRINT \"Open Application\"");
				sw_C.WriteLine("OPEN \"file:/usr/app.pk\" FOR BINARY INPUT AS 5");
				// An empty application file jumps straight to ReadDoneError, which reports the
				// status and restores the Modbus settings.
				sw_C.WriteLine("IF EOF 5 THEN GOTO ReadDoneError");
				sw_C.WriteLine("Endif");
				sw_C.WriteLine("d$ = GET 5, numread");
				sw_C.WriteLine("PUT 1, d$");
				sw_C.WriteLine("a$=\"\"");
				sw_C.WriteLine("TSET 1,5");
				sw_C.WriteLine("Label5:");
				sw_C.WriteLine("d$=GET 1, 90");
				sw_C.WriteLine("If NOT (\"\" = d$) Then");
				sw_C.WriteLine("   a$= a$ + d$");
				sw_C.WriteLine("   d$=a$");
				sw_C.WriteLine("Endif");
				sw_C.WriteLine("IF NOT TGET 1 Then GOTO LABEL5");
				sw_C.WriteLine("Endif");
				sw_C.WriteLine("Rem Print \"read: \" + a$");
				sw_C.WriteLine("If (a$ = \"\") Then");
				sw_C.WriteLine("   Print \"No mcx Replay: download fail!\"");
				sw_C.WriteLine("   Goto ReadDone:");
				sw_C.WriteLine("Endif");
				// After the first 24 bytes the reply must contain "Waiting", otherwise the
				// transfer stops at ReadDone.
				sw_C.WriteLine("ie = Instr 1, a$, \"Waiting\"");
				sw_C.WriteLine("If (ie = 0)Then");
				sw_C.WriteLine("   Print \"No mcx Replay: download fail!\"");
				sw_C.WriteLine("   Goto ReadDone:");
				sw_C.WriteLine("Else");
				sw_C.WriteLine("   Print \"mcx Found: Start Download\"");
				sw_C.WriteLine("Endif");

				sw_C.WriteLine("ie = 0");
				// The rest is sent in 1024-byte blocks; ie counts blocks, and a progress mark is
				// printed whenever ie is a multiple of 10, so block 0, 10, 20 and so on.
				sw_C.WriteLine("numread = 1024");
				sw_C.WriteLine("Print \"Start Download\"");
				sw_C.WriteLine("ReadNext:");
				sw_C.WriteLine("IF EOF 5 THEN GOTO ReadDone");
				sw_C.WriteLine("Endif");
				sw_C.WriteLine("If NOT (ie Mod 10) Then");
				sw_C.WriteLine(" PRINT \">.\"");
				sw_C.WriteLine("Endif");
				sw_C.WriteLine("d$=GET 5, numread ");
				sw_C.WriteLine("PUT 1, d$");
				sw_C.WriteLine("ie = ie +1");
				sw_C.WriteLine("GOTO ReadNext");
				// ReadDone closes the application file and then gathers the device's final answer
				// for timer period 5.
				sw_C.WriteLine("ReadDone: ");
				sw_C.WriteLine("PRINT \"End of upgrade, wait response\"");
				sw_C.WriteLine("Close 5");

				sw_C.WriteLine("a$=\"\"");
				sw_C.WriteLine("d$=\"\"");
				sw_C.WriteLine("TSET 1,5");
				sw_C.WriteLine("Label6:");
				// GET 1 here has no length, and the text read is appended only when it differs
				// from what has been gathered so far.
				sw_C.WriteLine("d$=GET 1");
				sw_C.WriteLine("If NOT (a$ = d$) Then");
				sw_C.WriteLine("   a$=a$ + d$");
				sw_C.WriteLine("   d$=a$");
				sw_C.WriteLine("Endif");
				sw_C.WriteLine("IF NOT TGET 1 Then GOTO LABEL6");
				sw_C.WriteLine("Endif");
				sw_C.WriteLine("ReadDoneError:");
				sw_C.WriteLine("If (a$ = \"\") Then");
				sw_C.WriteLine("  Print \"status: error\"");
				sw_C.WriteLine("Else");
				sw_C.WriteLine("   Print \"status:\" + a$");
				sw_C.WriteLine("Endif");
				sw_C.WriteLine("Close 1");

				// Restore step: the baud rate saved in b$ and the slave flag go back, and SAVE
				// writes them.
				sw_C.WriteLine("Rem restore ewon config");
				sw_C.WriteLine("SETSYS SYS, \"LOAD\"");
				sw_C.WriteLine("SETSYS SYS, \"MbsBaudRate\", b$");
				sw_C.WriteLine("SETSYS SYS, \"MbsSlaveEn\", \"1\"");
				sw_C.WriteLine("SETSYS SYS, \"SAVE\"");
				sw_C.WriteLine("END");
				sw_C.WriteLine("Rem --- eWON user (end)");
				sw_C.WriteLine("End");
				sw_C.WriteLine("Rem --- eWON end section: Upgrade_sec");
				sw_C.WriteLine("Rem --- eWON start section: MonitorAlarm_sec");
				sw_C.WriteLine("Rem --- eWON user (start)");
                // MonitorTimer, run by timer 2, calls each packed word's subroutine in turn, the
                // same ones the change handlers call, so bit tags are refreshed on every timer
                // tick.
                sw_C.WriteLine("MonitorTimer:");
                if (Config.ExportAlarmsAsPackedArray)
                for (i=1; i<=1 + N_Al/array_index_DI ; i++)
                  sw_C.WriteLine("gosub MonitorActiveAlarm" + i.ToString("00"));
 
                sw_C.WriteLine("gosub MonitorDigitalOutput_01");
                sw_C.WriteLine("gosub MonitorDigitalOutput_02");
                sw_C.WriteLine("gosub MonitorDigitalInput_01");
                sw_C.WriteLine("gosub MonitorDigitalInput_02");
                sw_C.WriteLine("return");
				

				// Intialize TAGs
				sw.WriteLine(":".PadRight(paramOnLine));
				
				// Only the three MbsSMB lines in this block depend on the model; all other
				// settings are constant text.
				sw.WriteLine(":System".PadRight(paramOnLine));
				sw.WriteLine("Identification:eWON".PadRight(paramOnLine));
				sw.WriteLine("Information:".PadRight(paramOnLine));
				sw.WriteLine("PostWithPPP:0".PadRight(paramOnLine));
				sw.WriteLine("SmtpServerPort:25".PadRight(paramOnLine));
				sw.WriteLine("SmtpServerAddr:".PadRight(paramOnLine));
				sw.WriteLine("SmtpUserName:".PadRight(paramOnLine));
				sw.WriteLine("AlRetrigInt:86400".PadRight(paramOnLine));
				sw.WriteLine("NtpEnable:1".PadRight(paramOnLine));
				sw.WriteLine("NtpServerAddr:ntp1.ien.it".PadRight(paramOnLine));
				sw.WriteLine("NtpServerPort:123".PadRight(paramOnLine));
				sw.WriteLine("NtpInterval:1440".PadRight(paramOnLine));
				sw.WriteLine("PrgAutorun:1".PadRight(paramOnLine));
				sw.WriteLine("FormatRequest:0".PadRight(paramOnLine));
				sw.WriteLine("MbsSlaveEn:1");
				sw.WriteLine("MbsBaudRate:19200".PadRight(paramOnLine));
				sw.WriteLine("Mbs2StopBit:0".PadRight(paramOnLine));
				sw.WriteLine("MbsParity:0".PadRight(paramOnLine));
				sw.WriteLine("MbsReplyTO:1000".PadRight(paramOnLine));
				sw.WriteLine("MbsEn1:1".PadRight(paramOnLine));
				sw.WriteLine("MbsEn2:1".PadRight(paramOnLine));
				sw.WriteLine("MbsEn3:1".PadRight(paramOnLine));
				sw.WriteLine("MbsPR1:3000".PadRight(paramOnLine));
				sw.WriteLine("MbsPR2:5000".PadRight(paramOnLine));
				sw.WriteLine("MbsPR3:29000".PadRight(paramOnLine));
				sw.WriteLine("TimeZoneOffset:-3600".PadRight(paramOnLine));
				sw.WriteLine("MbsAddress:100".PadRight(paramOnLine));
				sw.WriteLine("MbsSlaveEn:1".PadRight(paramOnLine));
				
				sw.WriteLine("DecSeparator:46".PadRight(paramOnLine));
				
				// Page names indexed by PageId; k in the tag rows selects pages 2 to 8, and the
				// three memory tags use page 10 through tag_id.
				sw.WriteLine("Page1:User".PadRight(paramOnLine));
				sw.WriteLine("Page2:Parameters".PadRight(paramOnLine));
				sw.WriteLine("Page3:Alarm".PadRight(paramOnLine));
				sw.WriteLine("Page4:DigitalInput".PadRight(paramOnLine));
				sw.WriteLine("Page5:DigitalOutput".PadRight(paramOnLine));
				sw.WriteLine("Page6:AnalogInput".PadRight(paramOnLine));
				sw.WriteLine("Page7:AnalogOutput".PadRight(paramOnLine));
				sw.WriteLine("Page8:StatusVariables".PadRight(paramOnLine));
				sw.WriteLine("Page10:super_administrator".PadRight(paramOnLine));
				sw.WriteLine("IOSrv0:EWON".PadRight(paramOnLine));
				sw.WriteLine("IOSrv1:MODBUS".PadRight(paramOnLine));
				// Concatenation binds looser than the method call, so PadRight applies only to the
				// last literal and, with a pad of 1, changes nothing; ¶ joins the sub-settings
				// inside one value.
				sw.WriteLine("IOSrvData0:MinInterval:10"+"¶"+"MaxInterval:268435455"+"¶"+"ReverseCount:0".PadRight(paramOnLine));
				sw.WriteLine("IOSrvData1:ComPortNum:1¶MaxDeltaRegA:2¶MaxDeltaRegB:2¶MaxDeltaRegC:10".PadRight(paramOnLine));
				
				// All three slave-address lines get the same node id from getNodeIDFromMCXData.
				sw.WriteLine(("MbsSMB1:"+getNodeIDFromMCXData(mcxdata)).PadRight(paramOnLine));

				sw.WriteLine(("MbsSMB2:"+getNodeIDFromMCXData(mcxdata)).PadRight(paramOnLine));
				
				sw.WriteLine(("MbsSMB3:"+getNodeIDFromMCXData(mcxdata)).PadRight(paramOnLine));
				sw.WriteLine("ComCfg1:VCTYP:1¶VCIPPRT:23¶VCPOLL:100¶VCDEBUG:0¶VCLSTCLT:1¶VCINTTO:5000¶VCBAUD:19200¶VCNBIT:8¶VCPARITY:0¶VCTWOSTOP:0¶VCMODE:1¶VCIOSRVSTOP:1¶VCBUFSIZE:2048");
				
				// Starts the tag table: one header line, then one row per tag, each with the same
				// column order.
				sw.WriteLine(":TagList");
				// new DateTime() is the default value, not the current time, so every row carries
				// the same fixed ChangeTime text.
				DateTime t2 = new DateTime();
				string DT_DEFAULT_VALUE = "\"" + t2.Date.Day + "/" + t2.Date.Month + "/" + t2.Date.Year + " " + t2.Date.Hour + "."  + t2.Date.Minute + "." + t2.Date.Second + "\"";
				// The trailing empty string is the terminator printHeader needs; each row must
				// supply one value per named column in this order.
				string[] tagListHeader = { "Id", "Name", "Description", "ServerName", "TopicName", "Address", "Coef", "Offset", "LogEnabled", "AlEnabled", "Type", "AlBool", "MemTag",
				"MbsTcpEnabled", "MbsTcpFloat", "SnmpEnabled", "RTLogEnabled", "AlAutoAck", "ForceRO", "SnmpOID", "AutoType", "AlHint", "AlHigh", "AlLow", "AlTimeDB", "AlLevelDB",
				"IVGroupA", "IVGroupB", "IVGroupC", "IVGroupD", "PageId", "RTLogWindow", "RTLogTimer", "LogDB", "LogTimer", "AlLoLo", "AlHiHi", "MbsTcpRegister", "MbsTcpCoef",
				"MbsTcpOffset", "EEN", "ETO", "ECC", "ESU", "EAT", "ESH", "SEN", "STO", "SSU", "TEN", "TSU", "FEN", "FFN", "FCO", "AlStat", "ChangeTime", "TagValue", "TagQuality",
				"AlType", "DoDelete", "" };
				printHeader(tagListHeader, sw, paramOnLine, sep);

				// PageId of the three memory tags, pointing at the Page10 entry.
				string tag_id = "10";

				// Memory tag upload_start: the init section watches it for changes and the cyclic
				// section jumps to the upgrade when it is 1.
				string[] uploadStartTag = { ((row)).ToString("000").PadRight(paramOnLine), "\"upload_start\"", "", "\"MEM\"", "", "\"upload_start\"", "1.000000 ", "0.000000",
						"0", "0", "1", "0", "1", "0", "0", "0", "0", "0", "0", "1", "0", "", "0.000000", "0.000000", "0", "0.000000", "0", "0", "0", "0", tag_id, "600", "10", "-1.000000", "0", "", "", "1",
						"1.000000", "0.000000", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "0", DT_DEFAULT_VALUE, "0", " 65472", "-1", tag_default };
				sw.WriteLine(string.Join(sep, uploadStartTag));
				row++;
				// Memory tag whose value the upgrade command sends as the serial speed code.
				string[] comSpeedTag = { ((row)).ToString("000").PadRight(paramOnLine), "\"ComSpeed\"", "com Speed on MCX 0:no modify 0:1200 2:2400 6:19200 9:57600", "\"MEM\"", "", "\"ComSpeed\"", "1.000000 ", "0.000000",
						"0", "0", "1", "0", "1", "0", "0", "0", "0", "0", "0", "1", "0", "", "0.000000", "0.000000", "0", "0.000000", "0", "0", "0", "0", tag_id, "600", "10", "-1.000000", "0", "", "", "1",
						"1.000000", "0.000000", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "0", DT_DEFAULT_VALUE, "0", " 65472", "-1", tag_default };
				sw.WriteLine(string.Join(sep, comSpeedTag));
				row++;
				// Memory tag read by the upgrade command; the node id from getNodeIDFromMCXData
				// goes in the position of the Offset column.
				string[] nodeIdTag = { ((row)).ToString("000").PadRight(paramOnLine), "\"NodeID\"", "MCX NodeID", "\"MEM\"", "", "\"NodeID\"", "1.000000 ", "\"" + getNodeIDFromMCXData(mcxdata) + "\"",
						"0", "0", "1", "0", "1", "0", "0", "0", "0", "0", "0", "1", "0", "", "0.000000", "0.000000", "0", "0.000000", "0", "0", "0", "0", tag_id, "600", "10", "-1.000000", "0", "", "", "1",
						"1.000000", "0.000000", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "0", DT_DEFAULT_VALUE, "0", " 65472", "-1", tag_default };
				sw.WriteLine(string.Join(sep, nodeIdTag));
				row++;

				// k becomes 2 here, the page that both the node status tag and the parameters use.
				k++;
				// Node status tag on the MODBUS server, topic A, address status,<nodeId>; its
				// PageId is written with two digits, e.g. "02", while later rows use one.
				string[] nodeStatusTag = { ((row)).ToString("000").PadRight(paramOnLine), "\"nodo10_status\"", "\"0=comunicazione non inizializzata "+
				"1=comunicazione ok 2=comunicazione errore\"", "\"MODBUS\"", nChanStatus, "\"status,"+getNodeIDFromMCXData(mcxdata)+"\"",
						"1.000000", "0.000000", "0", "0", "1", "0", "0", "0", "0", "0", "0", "0", "0", "1", "0", "\"\"", "0.000000", "0.000000", "0", "0.000000", "0", "0", "0", "0", k.ToString("00"), "600", "10", "-1.000000",
						"0", "\"\"", "\"\"", "1", "1.000000", "0.000000", "\"\"", "\"\"", "\"\"", "\"\"", "\"\"", "\"\"", "\"\"", "\"\"", "\"\"", "\"\"", "\"\"", "\"\"", "\"\"", "\"\"", "0",
						DT_DEFAULT_VALUE, "1", "65472", "0", tag_default };
				sw.WriteLine(string.Join(sep, nodeStatusTag));
				row++;

				// Server name written in the ServerName column of the parameter, word and analog
				// rows.
				string TypeVarDefault = "\"MODBUS\"";
				// Quoted empty value used to fill the unused text columns of every row.
				string nChanAlarmTime = "\"\"";
				
				// Value of the Type column; parameter rows always get 1.
				int AddrTmp = 1;
				// Example: BaseParamIndex 100 and N_Par 50 give 150, below 9999, so the prefix
				// becomes "\"4".
				if (Config.BaseParamIndex + N_Par < 9999)
					baseid="\"4";

                if (picDistURL != "NO")
                {
                    // ikk counts only written parameters, so P-names stay contiguous even when
                    // hidden or disabled entries are skipped: P001_label, P002_label and so on.
                    int ikk = 0;
                    for (i = 1; i <= mcxdata.ParamList.Count; ++i)
                    {
                        // Linked parameters are skipped here; status-variable ones are written in
                        // the last section instead of here.
                        if (mcxdata.ParamList[i - 1].Link >= 0)
                            continue;
                        if (mcxdata.ParamList[i-1].StatusVarSelected)
                            continue;

                        if (UsefulFunctions.IsValidForDependence(mcxdata, mcxdata.ParamList[i-1].Dependence))
                        {
                            // The coefficient scales the raw integer value: Decimals 2 gives 1/100
                            // = 0.01, written as 0.01000, while the offset a_eu stays 0.
                            b_eu = 1f / (int)Math.Pow(10, mcxdata.ParamList[i - 1].Decimals);

                            // RW equal to 1 writes 1 in the ForceRO column; any other RW writes 0.
                            if (mcxdata.ParamList[i-1].RW == 1)
                                x = "1";
                            else
                                x = "0";

                            // Disabled or hidden parameters get no row and do not advance ikk or
                            // row.
                            if (mcxdata.ParamList[i - 1].Enabled && !isHiddenVar(mcxdata.ParamList[i-1]))
                            {
                                ikk++;
                                // The address is the prefix, ModbusIndex padded to two digits and
                                // I: ModbusIndex 7 with prefix "\"4" gives "407I", and 123 gives
                                // "4123I". BaseParamIndex only decides the prefix. The Type column
                                // takes AddrTmp and the PageId column takes k.
                                sw.WriteLine(((row)).ToString("000").PadRight(paramOnLine)
                                    + sep + ("\"P" + ikk.ToString("000") + "_" + mcxdata.ParamList[i - 1].Label + "\"").PadRight(paramOnLine)
                                    + sep + ("\"" + Translate2eWon(mcxdata.ParamList[i - 1].Description) + "\"").PadRight(paramOnLine)
                                    + sep + TypeVarDefault.PadRight(paramOnLine)
                                    + sep + nChanAllarm.PadRight(paramOnLine)
                                    + sep + (baseid + mcxdata.ParamList[i-1].ModbusIndex.ToString("00") + "I" + "\"").PadRight(paramOnLine)
                                    + sep + b_eu.ToString("0.00000").PadRight(paramOnLine)
                                    + sep + a_eu.ToString("000.00000").PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine) // Log
                                    + sep + "0".PadRight(paramOnLine) // Alarm
                                    + sep + AddrTmp.ToString("00").PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + x.PadRight(paramOnLine)
                                    + sep + "1".PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + nChanAlarmTime.PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + k.ToString("0").PadRight(paramOnLine)
                                    + sep + "600".PadRight(paramOnLine)
                                    + sep + "10".PadRight(paramOnLine)
                                    + sep + "-1.000.000".PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + nChanAlarmTime.PadRight(paramOnLine)
                                    + sep + nChanAlarmTime.PadRight(paramOnLine)
                                    + sep + "1".PadRight(paramOnLine)
                                    + sep + "-1.000.000".PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + nChanAlarmTime.PadRight(paramOnLine)
                                    + sep + nChanAlarmTime.PadRight(paramOnLine)
                                    + sep + nChanAlarmTime.PadRight(paramOnLine)
                                    + sep + nChanAlarmTime.PadRight(paramOnLine)
                                    + sep + nChanAlarmTime.PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + nChanAlarmTime.PadRight(paramOnLine)
                                    + sep + nChanAlarmTime.PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + nChanAlarmTime.PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + nChanAlarmTime.PadRight(paramOnLine)
                                    + sep + nChanAlarmTime.PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + DT_DEFAULT_VALUE.PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + "12".PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + tag_default.PadRight(paramOnLine)
                                );
                                row++;
                            }
                        }
                    }
                }
				// k becomes 3, the page of the packed alarm rows.
				k++;

				// Alarm word rows get Type 2 when the selection is zero, otherwise 1.
				if (eWonSelection == 0)
					AddrTmp = 2;
				else
					AddrTmp = 1;
				baseid = "\"+4";
				if (Config.BaseAlarmIndex + N_Par < 9999)
					baseid = "\"4";
				// From here x stays "1", so every later row writes 1 in the ForceRO column;
				// coefficient 1 and offset 0 pass word values unscaled.
				t_div = 1f;
				x = "1";
				t_offset = 0f;
				if (tag_al != "NO")
				{
                    // cntAlarm indexes AlarmList, including alarms with an invalid dependence,
                    // while alarmSlot counts bit slots, which correspond to valid alarms only.
                    int cntAlarm = 0;
                    int alarmSlot = 0;
					// Without ExportAlarmsAsPackedArray no alarm rows or subroutines are written,
					// matching the handler registration skipped in the init section and in
					// MonitorTimer.
					if (Config.ExportAlarmsAsPackedArray)
					{
                        // One pass per 16-bit word: the word's tag row goes to config.txt, and its
                        // MonitorActiveAlarmNN subroutine, which loads the word into A%, goes to
                        // program.bas.
                        for (i = 1; i <= 1 + N_Al / array_index_DI; i++)
                        {
                            sw_C.WriteLine("MonitorActiveAlarm" + i.ToString("00") + ":");
                            sw_C.WriteLine("A%=" + ncActiveAlarm + "_" + i.ToString("00") + "@");
                
                            // The word address is BaseAlarmIndex + i as type W, because
                            // array_index_DI / 16 is 1: BaseAlarmIndex 200 gives 4201W for the
                            // first word and 4202W for the second.
                            sw.WriteLine(((row)).ToString("000").PadRight(paramOnLine)
                                    + sep + ("\"" + ncActiveAlarm + "_" + i.ToString("00") + "\"").PadRight(paramOnLine)
                                    + sep + ("\" list of active alarm\"").PadRight(paramOnLine)
                                    + sep + TypeVarDefault.PadRight(paramOnLine)
                                    + sep + nChanStatus.PadRight(paramOnLine)
                                    + sep + (baseid + (Config.BaseAlarmIndex + i*(array_index_DI/16)).ToString("00") + "W" + "\"").PadRight(paramOnLine)
                                    + sep + t_div.ToString("0.00000").PadRight(paramOnLine)
                                    + sep + t_offset.ToString("000.00000").PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + AddrTmp.ToString("00").PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + x.PadRight(paramOnLine)
                                    + sep + "1".PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + nChanAlarmTime.PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + k.ToString("0").PadRight(paramOnLine)
                                    + sep + "600".PadRight(paramOnLine)
                                    + sep + "10".PadRight(paramOnLine)
                                    + sep + "-1.000.000".PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + nChanAlarmTime.PadRight(paramOnLine)
                                    + sep + nChanAlarmTime.PadRight(paramOnLine)
                                    + sep + "1".PadRight(paramOnLine)
                                    + sep + "-1.000.000".PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + nChanAlarmTime.PadRight(paramOnLine)
                                    + sep + nChanAlarmTime.PadRight(paramOnLine)
                                    + sep + nChanAlarmTime.PadRight(paramOnLine)
                                    + sep + nChanAlarmTime.PadRight(paramOnLine)
                                    + sep + nChanAlarmTime.PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + nChanAlarmTime.PadRight(paramOnLine)
                                    + sep + nChanAlarmTime.PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + nChanAlarmTime.PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + nChanAlarmTime.PadRight(paramOnLine)
                                    + sep + nChanAlarmTime.PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + DT_DEFAULT_VALUE.PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + "12".PadRight(paramOnLine)
                                    + sep + "0".PadRight(paramOnLine)
                                    + sep + tag_default.PadRight(paramOnLine)
                                );
                            row++;

						    // array_position fills the Type column of each bit row and stays 0.
						    int array_position = 0;
						    // Sixteen slots per word; bit rows come right after their word row.
						    for (int j = 1; j <= array_index_DI; j++)
						    {
							    // Slots at or past N_Al stay empty, so the last word may be partly
							    // or wholly unused: N_Al 16 gives a second word with no bit tags.
							    if (alarmSlot < N_Al)
							    {
								    Alarm tmp_a = mcxdata.AlarmList[cntAlarm];
								    // Skips alarms whose dependence is not valid; since N_Al
								    // counts exactly the valid ones, a valid alarm is found for
								    // each slot below N_Al.
								    while (UsefulFunctions.IsValidForDependence(mcxdata, tmp_a.Dependence) == false)
								    {
									    cntAlarm++;
									    tmp_a = mcxdata.AlarmList[cntAlarm];
								    }
    			
								    int cNum = j - 1;
								    // Maps slot j to a bit index with the two bytes swapped: j=1
								    // gives cNum 8, j=8 gives 15, j=9 gives 0 and j=16 gives 7.
								    cNum = (cNum % 8) + 8 * (1 - (cNum / 8));
								    // Alarms not enabled still use their slot and advance
								    // cntAlarm, so bit positions follow the alarm order even when
								    // rows are left out.
								    if (tmp_a.AlarmEnabled == "1")
								    {
								        // Each bit becomes memory tag AA_<label>; its address text
								        // is ActiveAlarm followed by j + i*16 in three digits, so
								        // i=1, j=1 gives ActiveAlarm017.
								        sw.WriteLine(((row)).ToString("000").PadRight(paramOnLine)
								            + sep + ("\"AA_" + tmp_a.Label + "\"").PadRight(paramOnLine)
								            + sep + ("\"" + Translate2eWon(tmp_a.Description) + "\"").PadRight(paramOnLine)
								            + sep + ("MEM").PadRight(paramOnLine)
								            + sep + nChanAlarmTime.PadRight(paramOnLine)
								            + sep + ("\"" + ncActiveAlarm + (j + i*array_index_DI).ToString("000") + "\"").PadRight(paramOnLine)
								            + sep + t_div.ToString("0.00000").PadRight(paramOnLine)
								            + sep + t_offset.ToString("000.00000").PadRight(paramOnLine)
								            + sep + "0".PadRight(paramOnLine)
								            + sep + "0".PadRight(paramOnLine)
								            + sep + array_position.ToString("00").PadRight(paramOnLine)
								            + sep + "0".PadRight(paramOnLine)
								            + sep + "0".PadRight(paramOnLine)
								            + sep + "0".PadRight(paramOnLine)
								            + sep + "0".PadRight(paramOnLine)
								            + sep + "0".PadRight(paramOnLine)
								            + sep + "0".PadRight(paramOnLine)
								            + sep + "0".PadRight(paramOnLine)
								            + sep + x.PadRight(paramOnLine)
								            + sep + "1".PadRight(paramOnLine)
								            + sep + "0".PadRight(paramOnLine)
								            + sep + nChanAlarmTime.PadRight(paramOnLine)
								            + sep + "0".PadRight(paramOnLine)
								            + sep + "0".PadRight(paramOnLine)
								            + sep + "0".PadRight(paramOnLine)
								            + sep + "0".PadRight(paramOnLine)
								            + sep + "0".PadRight(paramOnLine)
								            + sep + "0".PadRight(paramOnLine)
								            + sep + "0".PadRight(paramOnLine)
								            + sep + "0".PadRight(paramOnLine)
								            + sep + k.ToString("0").PadRight(paramOnLine)
								            + sep + "600".PadRight(paramOnLine)
								            + sep + "10".PadRight(paramOnLine)
								            + sep + "-1.000.000".PadRight(paramOnLine)
								            + sep + "0".PadRight(paramOnLine)
								            + sep + nChanAlarmTime.PadRight(paramOnLine)
								            + sep + nChanAlarmTime.PadRight(paramOnLine)
								            + sep + "1".PadRight(paramOnLine)
								            + sep + "-1.000.000".PadRight(paramOnLine)
								            + sep + "0".PadRight(paramOnLine)
								            + sep + nChanAlarmTime.PadRight(paramOnLine)
								            + sep + nChanAlarmTime.PadRight(paramOnLine)
								            + sep + nChanAlarmTime.PadRight(paramOnLine)
								            + sep + nChanAlarmTime.PadRight(paramOnLine)
								            + sep + nChanAlarmTime.PadRight(paramOnLine)
								            + sep + "0".PadRight(paramOnLine)
								            + sep + "0".PadRight(paramOnLine)
								            + sep + nChanAlarmTime.PadRight(paramOnLine)
								            + sep + nChanAlarmTime.PadRight(paramOnLine)
								            + sep + "0".PadRight(paramOnLine)
								            + sep + nChanAlarmTime.PadRight(paramOnLine)
								            + sep + "0".PadRight(paramOnLine)
								            + sep + nChanAlarmTime.PadRight(paramOnLine)
								            + sep + nChanAlarmTime.PadRight(paramOnLine)
								            + sep + "0".PadRight(paramOnLine)
								            + sep + DT_DEFAULT_VALUE.PadRight(paramOnLine)
								            + sep + "0".PadRight(paramOnLine)
								            + sep + "12".PadRight(paramOnLine)
								            + sep + "0".PadRight(paramOnLine)
								            + sep + tag_default.PadRight(paramOnLine)
								            );

								        // Subroutine line copying bit cNum of A% into the bit tag;
								        // the first slot reads A%#8.
								        sw_C.WriteLine("AA_" + tmp_a.Label + "@=A%#" + cNum);
								        row++;
								    }
								    cntAlarm++;
							    }
							    alarmSlot++;
							}
                            // Ends the subroutine of this word.
                            sw_C.WriteLine("return");
                        }
					}
				}
				// k becomes 4, the page of the digital input rows.
				k++;
				
				// For all DI
				if (eWonSelection == 0)
					AddrTmp = 3;
				else
					AddrTmp = 1;
				baseid = "\"+4";
				if (Config.BaseDIIndex + N_Par < 9999)
					baseid = "\"4";
				t_div = 1f;
				// cntDI runs across both words, so configuration entries 0 to 15 fill word 1 and
				// entries 16 to 31 fill word 2.
				int cntDI = 0;
				if (tag_di != "NO")
				{
					// Exactly two words, DigitalInput_01 and DigitalInput_02, matching the labels
					// hard-coded in the init section and MonitorTimer; addresses are BaseDIIndex +
					// 1 and + 2 as type W.
					for (i = 1; i < 3; i++)
					{
						sw.WriteLine(((row)).ToString("000").PadRight(paramOnLine)
								+ sep + ("\"DigitalInput_" + i.ToString("00") + "\"").PadRight(paramOnLine)
								+ sep + ("\"List of Digital input\"").PadRight(paramOnLine)
								+ sep + TypeVarDefault.PadRight(paramOnLine)
								+ sep + nChanCoef.PadRight(paramOnLine)
								+ sep + (baseid + (Config.BaseDIIndex + i).ToString("00") + "W" + "\"").PadRight(paramOnLine)
								+ sep + t_div.ToString("0.00000").PadRight(paramOnLine)
								+ sep + t_offset.ToString("000.00000").PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + AddrTmp.ToString("00").PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + x.PadRight(paramOnLine)
								+ sep + "1".PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + nChanAlarmTime.PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + k.ToString("0").PadRight(paramOnLine)
								+ sep + "600".PadRight(paramOnLine)
								+ sep + "10".PadRight(paramOnLine)
								+ sep + "-1.000.000".PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + nChanAlarmTime.PadRight(paramOnLine)
								+ sep + nChanAlarmTime.PadRight(paramOnLine)
								+ sep + "1".PadRight(paramOnLine)
								+ sep + "-1.000.000".PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + nChanAlarmTime.PadRight(paramOnLine)
								+ sep + nChanAlarmTime.PadRight(paramOnLine)
								+ sep + nChanAlarmTime.PadRight(paramOnLine)
								+ sep + nChanAlarmTime.PadRight(paramOnLine)
								+ sep + nChanAlarmTime.PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + nChanAlarmTime.PadRight(paramOnLine)
								+ sep + nChanAlarmTime.PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + nChanAlarmTime.PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + nChanAlarmTime.PadRight(paramOnLine)
								+ sep + nChanAlarmTime.PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + DT_DEFAULT_VALUE.PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + "12".PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + tag_default.PadRight(paramOnLine)
							);
						row++;
						// Coefficient and offset are reset so the bit rows written next are
						// unscaled.
						t_div = 1f;
						t_offset = 0f;
						// Subroutine header whose label matches the handler registered in the init
						// section.
						sw_C.WriteLine("MonitorDigitalInput_" + i.ToString("00") + ":");
						sw_C.WriteLine("A%=" + "DigitalInput" + "_" + i.ToString("00") + "@");

						int array_position = 0;
						for (int j = 1; j <= array_index_DI; j++)
						{
							// Once cntDI reaches N_DI the remaining slots write nothing, though
							// cntDI keeps rising.
							if (cntDI < N_DI)
							{
								DigitalIOConfig io = mcxdata.DigitalInputInstance.DIConfigList[cntDI];

								string nome_tmp = "DI" + j;
								// Entries named empty or DI_Not_Used get no row and no subroutine
								// line but still keep their bit position.
								if (io.VariableName != "" && io.VariableName != "DI_Not_Used")
								{
									// The description comes from the input function list, looked
									// up by the variable name.
									nome_tmp = Utils1.GetIODescr(mcxdata.DigitalInputInstance.DIFunctionList, io.VariableName);
									int cNum = j - 1;
									// Same byte swap as the alarm bits: slot 1 reads bit 8 and
									// slot 9 reads bit 0.
									cNum = (cNum % 8) + 8 * (1 - (cNum / 8));
										// Name and address text are both DigitalInput plus j +
										// (i-1)*16 in two digits, so i=2, j=3 gives
										// DigitalInput19; the MemTag column is -1 here, where the
										// alarm bit rows write 0.
										sw.WriteLine(((row)).ToString("000").PadRight(paramOnLine)
											+ sep + ("\"" + ("DigitalInput" + (j + (i - 1) * array_index_DI).ToString("00")) + "\"").PadRight(paramOnLine)
											+ sep + ("\"" + Translate2eWon(nome_tmp) + "\"").PadRight(paramOnLine)
											+ sep + ("MEM").PadRight(paramOnLine)
											+ sep + nChanAlarmTime.PadRight(paramOnLine)
											+ sep + ("\"" + ("DigitalInput") + (j + (i - 1) * array_index_DI).ToString("00") + "\"").PadRight(paramOnLine)
											+ sep + t_div.ToString("0.00000").PadRight(paramOnLine)
											+ sep + t_offset.ToString("000.00000").PadRight(paramOnLine)
											+ sep + "0".PadRight(paramOnLine)
											+ sep + "0".PadRight(paramOnLine)
											+ sep + array_position.ToString("00").PadRight(paramOnLine)
											+ sep + "0".PadRight(paramOnLine)
											+ sep + "-1".PadRight(paramOnLine)
											+ sep + "0".PadRight(paramOnLine)
											+ sep + "0".PadRight(paramOnLine)
											+ sep + "0".PadRight(paramOnLine)
											+ sep + "0".PadRight(paramOnLine)
											+ sep + "0".PadRight(paramOnLine)
											+ sep + x.PadRight(paramOnLine)
											+ sep + "1".PadRight(paramOnLine)
											+ sep + "0".PadRight(paramOnLine)
											+ sep + nChanAlarmTime.PadRight(paramOnLine)
											+ sep + "0".PadRight(paramOnLine)
											+ sep + "0".PadRight(paramOnLine)
											+ sep + "0".PadRight(paramOnLine)
											+ sep + "0".PadRight(paramOnLine)
											+ sep + "0".PadRight(paramOnLine)
											+ sep + "0".PadRight(paramOnLine)
											+ sep + "0".PadRight(paramOnLine)
											+ sep + "0".PadRight(paramOnLine)
											+ sep + k.ToString("0").PadRight(paramOnLine)
											+ sep + "600".PadRight(paramOnLine)
											+ sep + "10".PadRight(paramOnLine)
											+ sep + "-1.000.000".PadRight(paramOnLine)
											+ sep + "0".PadRight(paramOnLine)
											+ sep + nChanAlarmTime.PadRight(paramOnLine)
											+ sep + nChanAlarmTime.PadRight(paramOnLine)
											+ sep + "1".PadRight(paramOnLine)
											+ sep + "-1.000.000".PadRight(paramOnLine)
											+ sep + "0".PadRight(paramOnLine)
											+ sep + nChanAlarmTime.PadRight(paramOnLine)
											+ sep + nChanAlarmTime.PadRight(paramOnLine)
											+ sep + nChanAlarmTime.PadRight(paramOnLine)
											+ sep + nChanAlarmTime.PadRight(paramOnLine)
											+ sep + nChanAlarmTime.PadRight(paramOnLine)
											+ sep + "0".PadRight(paramOnLine)
											+ sep + "0".PadRight(paramOnLine)
											+ sep + nChanAlarmTime.PadRight(paramOnLine)
											+ sep + nChanAlarmTime.PadRight(paramOnLine)
											+ sep + "0".PadRight(paramOnLine)
											+ sep + nChanAlarmTime.PadRight(paramOnLine)
											+ sep + "0".PadRight(paramOnLine)
											+ sep + nChanAlarmTime.PadRight(paramOnLine)
											+ sep + nChanAlarmTime.PadRight(paramOnLine)
											+ sep + "0".PadRight(paramOnLine)
											+ sep + DT_DEFAULT_VALUE.PadRight(paramOnLine)
											+ sep + "0".PadRight(paramOnLine)
											+ sep + "12".PadRight(paramOnLine)
											+ sep + "0".PadRight(paramOnLine)
											+ sep + tag_default.PadRight(paramOnLine)
										);

									// Subroutine line copying the selected bit of A% into the
									// memory tag with the same name as the row.
									sw_C.WriteLine("DigitalInput" + (j + (i - 1) * array_index_DI).ToString("00") + "@=A%#" + cNum);
									row++;
								}
							}
							// Advances for every slot, used or not, so configuration index and bit
							// slot stay aligned.
							cntDI++;
						}
						sw_C.WriteLine("return");
					}
				}
				// k becomes 5, the page of the digital output rows.
				k++;
				// For all DO
				if (eWonSelection == 0)
					AddrTmp = 3;
				else
					AddrTmp = 1;
				baseid = "\"+4";
				if (Config.BaseDOIndex + N_Par < 9999)
					baseid = "\"4";
				t_div = 1f;
				// cntDO runs across both output words in the same way as cntDI.
				int cntDO = 0;
				if (tag_do != "NO")
				{
					// Two output words, DigitalOutput_01 and DigitalOutput_02, at BaseDOIndex + 1
					// and + 2 as type W, matching the hard-coded handler labels.
					for (i = 1; i < 3; i++)
					{
						sw.WriteLine(((row)).ToString("000").PadRight(paramOnLine)
								+ sep + ("\"DigitalOutput_" + i.ToString("00") + "\"").PadRight(paramOnLine)
								+ sep + ("\"List of Digital output\"").PadRight(paramOnLine)
								+ sep + TypeVarDefault.PadRight(paramOnLine)
								+ sep + nChanCoef.PadRight(paramOnLine)
								+ sep + (baseid + (Config.BaseDOIndex + i).ToString("00") + "W" + "\"").PadRight(paramOnLine)
								+ sep + t_div.ToString("0.00000").PadRight(paramOnLine)
								+ sep + t_offset.ToString("000.00000").PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + AddrTmp.ToString("00").PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + x.PadRight(paramOnLine)
								+ sep + "1".PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + nChanAlarmTime.PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + k.ToString("0").PadRight(paramOnLine)
								+ sep + "600".PadRight(paramOnLine)
								+ sep + "10".PadRight(paramOnLine)
								+ sep + "-1.000.000".PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + nChanAlarmTime.PadRight(paramOnLine)
								+ sep + nChanAlarmTime.PadRight(paramOnLine)
								+ sep + "1".PadRight(paramOnLine)
								+ sep + "-1.000.000".PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + nChanAlarmTime.PadRight(paramOnLine)
								+ sep + nChanAlarmTime.PadRight(paramOnLine)
								+ sep + nChanAlarmTime.PadRight(paramOnLine)
								+ sep + nChanAlarmTime.PadRight(paramOnLine)
								+ sep + nChanAlarmTime.PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + nChanAlarmTime.PadRight(paramOnLine)
								+ sep + nChanAlarmTime.PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + nChanAlarmTime.PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + nChanAlarmTime.PadRight(paramOnLine)
								+ sep + nChanAlarmTime.PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + DT_DEFAULT_VALUE.PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + "12".PadRight(paramOnLine)
								+ sep + "0".PadRight(paramOnLine)
								+ sep + tag_default.PadRight(paramOnLine)
							);
						row++;
						t_div = 1f;
						t_offset = 0f;
						int array_position = 0;
						sw_C.WriteLine("MonitorDigitalOutput_" + i.ToString("00") + ":");
						sw_C.WriteLine("A%=" + "DigitalOutput" + "_" + i.ToString("00") + "@");
						// Sixteen slots per output word, mapped with the same byte swap as the
						// inputs.
						for (int j = 1; j <= array_index_DO; j++)
						{
							if (cntDO < N_DO)
							{
								DigitalIOConfig io = mcxdata.DigitalOutputInstance.DOConfigList[cntDO];

								string nome_tmp = "DO" + j + (i - 1) * 16;
								// Outputs named empty or DO_Not_Used get no row and no subroutine
								// line but keep their bit position.
								if (io.VariableName != "" && io.VariableName != "DO_Not_Used")
								{
									nome_tmp = Utils1.GetIODescr(mcxdata.DigitalOutputInstance.DOFunctionList, io.VariableName);

									int cNum = j - 1;
									cNum = (cNum % 8) + 8 * (1 - (cNum / 8));
									sw.WriteLine(((row)).ToString("000").PadRight(paramOnLine)
										+ sep + ("\"" + ("DigitalOutput") + (j + (i - 1) * array_index_DO).ToString("00") + "\"").PadRight(paramOnLine)
										+ sep + ("\"" + Translate2eWon(nome_tmp) + "\"").PadRight(paramOnLine)
										+ sep + ("MEM").PadRight(paramOnLine)
										+ sep + nChanAlarmTime.PadRight(paramOnLine)
										+ sep + ("\"" + ("DigitalOutput") + (j + (i - 1) * array_index_DO).ToString("00") + "\"").PadRight(paramOnLine)
										+ sep + t_div.ToString("0.00000").PadRight(paramOnLine)
										+ sep + t_offset.ToString("000.00000").PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + array_position.ToString("00").PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + "-1".PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + x.PadRight(paramOnLine)
										+ sep + "1".PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + nChanAlarmTime.PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + k.ToString("0").PadRight(paramOnLine)
										+ sep + "600".PadRight(paramOnLine)
										+ sep + "10".PadRight(paramOnLine)
										+ sep + "-1.000.000".PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + nChanAlarmTime.PadRight(paramOnLine)
										+ sep + nChanAlarmTime.PadRight(paramOnLine)
										+ sep + "1".PadRight(paramOnLine)
										+ sep + "-1.000.000".PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + nChanAlarmTime.PadRight(paramOnLine)
										+ sep + nChanAlarmTime.PadRight(paramOnLine)
										+ sep + nChanAlarmTime.PadRight(paramOnLine)
										+ sep + nChanAlarmTime.PadRight(paramOnLine)
										+ sep + nChanAlarmTime.PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + nChanAlarmTime.PadRight(paramOnLine)
										+ sep + nChanAlarmTime.PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + nChanAlarmTime.PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + nChanAlarmTime.PadRight(paramOnLine)
										+ sep + nChanAlarmTime.PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + DT_DEFAULT_VALUE.PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + "12".PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + tag_default.PadRight(paramOnLine)
									);
									// This line uses a literal 16 where the row uses
									// array_index_DO; they are equal, so the names agree, e.g.
									// DigitalOutput19 for i=2, j=3.
									sw_C.WriteLine("DigitalOutput" + (j + (i - 1) * 16).ToString("00") + "@=A%#" + cNum);

									row++;
								}
							}
							cntDO++;
						}
						sw_C.WriteLine("return");
					}
				}
				// k becomes 6, the page of the analog input rows.
				k++;

				//# analog input
				AddrTmp = 1;
				baseid = "\"+4";
				if (Config.BaseAIIndex + N_Par < 9999)
					baseid = "\"4";
				t_div = 1f;
                // Analog inputs are not packed: each configured input up to N_AI gets its own row,
                // and inputs named empty or AI_Not_Used, or with TypeCode NO, are skipped.
                if (tag_ai != "NO")
                {
                    for (i = 1; i <= N_AI; i++)
                    {
                        AnalogInputConfig io = mcxdata.AnalogInputInstance.AIConfigList[i-1];

                        // The offset column of each analog input row is 0.
                        float tag_hi1_val = 0f;
                        if (io.VariableName != "" && io.TypeCode != "NO" && io.VariableName != "AI_Not_Used")
                        {

                            string nome_tmp = Utils1.GetIODescr(mcxdata.AnalogInputInstance.AIFunctionList, io.VariableName);

                            // Coefficient from the input's own decimals: DecimalNumber 1 gives
                            // 0.1, written as 0.10000.
                            t_div = (float)1/(float)Math.Pow(10, (int)io.DecimalNumber) ;

                            //--DEFINE THE RANGE
                            setAIRangeValues(io);
                            
                                // Address is BaseAIIndex + i as type I, so BaseAIIndex 300 and i 2
                                // give 4302I; the description is written unquoted and without
                                // Translate2eWon.
                                sw.WriteLine(((row)).ToString("000").PadRight(paramOnLine)
                                      + sep + ("\"AnalogInput_" + i.ToString("00") + "\"").PadRight(paramOnLine)
                                      + sep + (nome_tmp).PadRight(paramOnLine)
                                      + sep + TypeVarDefault.PadRight(paramOnLine)
                                      + sep + nChanCoef.PadRight(paramOnLine)
                                      + sep + (baseid + (Config.BaseAIIndex + i).ToString("00") + "I" + "\"").PadRight(paramOnLine)
                                      + sep + t_div.ToString("0.00000").PadRight(paramOnLine)
                                      + sep + tag_hi1_val.ToString("000.00000").PadRight(paramOnLine)
                                      + sep + "0".PadRight(paramOnLine)
                                      + sep + "0".PadRight(paramOnLine)
                                      + sep + AddrTmp.ToString("00").PadRight(paramOnLine)
                                      + sep + "0".PadRight(paramOnLine)
                                      + sep + "0".PadRight(paramOnLine)
                                      + sep + "0".PadRight(paramOnLine)
                                      + sep + "0".PadRight(paramOnLine)
                                      + sep + "0".PadRight(paramOnLine)
                                      + sep + "0".PadRight(paramOnLine)
                                      + sep + "0".PadRight(paramOnLine)
                                      + sep + x.PadRight(paramOnLine)
                                      + sep + "1".PadRight(paramOnLine)
                                      + sep + "0".PadRight(paramOnLine)
                                      + sep + nChanAlarmTime.PadRight(paramOnLine)
                                      + sep + "0".PadRight(paramOnLine)
                                      + sep + "0".PadRight(paramOnLine)
                                      + sep + "0".PadRight(paramOnLine)
                                      + sep + "0".PadRight(paramOnLine)
                                      + sep + "0".PadRight(paramOnLine)
                                      + sep + "0".PadRight(paramOnLine)
                                      + sep + "0".PadRight(paramOnLine)
                                      + sep + "0".PadRight(paramOnLine)
                                      + sep + k.ToString("0").PadRight(paramOnLine)
                                      + sep + "600".PadRight(paramOnLine)
                                      + sep + "10".PadRight(paramOnLine)
                                      + sep + "-1.000.000".PadRight(paramOnLine)
                                      + sep + "0".PadRight(paramOnLine)
                                      + sep + nChanAlarmTime.PadRight(paramOnLine)
                                      + sep + nChanAlarmTime.PadRight(paramOnLine)
                                      + sep + "1".PadRight(paramOnLine)
                                      + sep + "-1.000.000".PadRight(paramOnLine)
                                      + sep + "0".PadRight(paramOnLine)
                                      + sep + nChanAlarmTime.PadRight(paramOnLine)
                                      + sep + nChanAlarmTime.PadRight(paramOnLine)
                                      + sep + nChanAlarmTime.PadRight(paramOnLine)
                                      + sep + nChanAlarmTime.PadRight(paramOnLine)
                                      + sep + nChanAlarmTime.PadRight(paramOnLine)
                                      + sep + "0".PadRight(paramOnLine)
                                      + sep + "0".PadRight(paramOnLine)
                                      + sep + nChanAlarmTime.PadRight(paramOnLine)
                                      + sep + nChanAlarmTime.PadRight(paramOnLine)
                                      + sep + "0".PadRight(paramOnLine)
                                      + sep + nChanAlarmTime.PadRight(paramOnLine)
                                      + sep + "0".PadRight(paramOnLine)
                                      + sep + nChanAlarmTime.PadRight(paramOnLine)
                                      + sep + nChanAlarmTime.PadRight(paramOnLine)
                                      + sep + "0".PadRight(paramOnLine)
                                      + sep + DT_DEFAULT_VALUE.PadRight(paramOnLine)
                                      + sep + "0".PadRight(paramOnLine)
                                      + sep + "12".PadRight(paramOnLine)
                                      + sep + "0".PadRight(paramOnLine)
                                      + sep + tag_default.PadRight(paramOnLine)
                                  );
                                row++;
                        }
                    }
                }
				// k becomes 7, the page of the analog output rows.
				k++;

                // # Analog output
				if (eWonSelection == 0)
					AddrTmp = 2;
				else
					AddrTmp = 1;
                baseid = "\"+4";
                if (Config.BaseAOIndex + N_Par < 9999)
					baseid = "\"4";
				// One coefficient shared by all outputs, from Config.DecimalsOnAO: 2 gives 0.01.
				t_div = 1f / (float)Math.Pow(10, Config.DecimalsOnAO);
				if (tag_ao != "NO")
				{
					// Each configured output up to N_AO gets its own row; outputs named empty or
					// AO_Not_Used are skipped.
					for (i = 1; i <= N_AO; i++)
					{
						AnalogOutputConfig io = mcxdata.AnalogOutputInstance.AOConfigList[i-1];

						if (io.VariableName != "" && io.VariableName != "AO_Not_Used")
						{

							string nome_tmp = Utils1.GetIODescr(mcxdata.AnalogOutputInstance.AOFunctionList, io.VariableName);

								// Address is BaseAOIndex + i as type I, written like the analog
								// inputs.
								sw.WriteLine(((row)).ToString("000").PadRight(paramOnLine)
													  + sep + ("\"AnalogOutput_" + i.ToString("00") + "\"").PadRight(paramOnLine)
													  + sep + (nome_tmp).PadRight(paramOnLine)
													  + sep + TypeVarDefault.PadRight(paramOnLine)
													  + sep + nChanCoef.PadRight(paramOnLine)
													  + sep + (baseid + (Config.BaseAOIndex + i).ToString("00") + "I" + "\"").PadRight(paramOnLine)
													  + sep + t_div.ToString("0.00000").PadRight(paramOnLine)
													  + sep + t_offset.ToString("000.00000").PadRight(paramOnLine)
													  + sep + "0".PadRight(paramOnLine)
													  + sep + "0".PadRight(paramOnLine)
													  + sep + AddrTmp.ToString("00").PadRight(paramOnLine)
													  + sep + "0".PadRight(paramOnLine)
													  + sep + "0".PadRight(paramOnLine)
													  + sep + "0".PadRight(paramOnLine)
													  + sep + "0".PadRight(paramOnLine)
													  + sep + "0".PadRight(paramOnLine)
													  + sep + "0".PadRight(paramOnLine)
													  + sep + "0".PadRight(paramOnLine)
													  + sep + x.PadRight(paramOnLine)
													  + sep + "1".PadRight(paramOnLine)
													  + sep + "0".PadRight(paramOnLine)
													  + sep + nChanAlarmTime.PadRight(paramOnLine)
													  + sep + "0".PadRight(paramOnLine)
													  + sep + "0".PadRight(paramOnLine)
													  + sep + "0".PadRight(paramOnLine)
													  + sep + "0".PadRight(paramOnLine)
													  + sep + "0".PadRight(paramOnLine)
													  + sep + "0".PadRight(paramOnLine)
													  + sep + "0".PadRight(paramOnLine)
													  + sep + "0".PadRight(paramOnLine)
													  + sep + k.ToString("0").PadRight(paramOnLine)
													  + sep + "600".PadRight(paramOnLine)
													  + sep + "10".PadRight(paramOnLine)
													  + sep + "-1.000.000".PadRight(paramOnLine)
													  + sep + "0".PadRight(paramOnLine)
													  + sep + nChanAlarmTime.PadRight(paramOnLine)
													  + sep + nChanAlarmTime.PadRight(paramOnLine)
													  + sep + "1".PadRight(paramOnLine)
													  + sep + "-1.000.000".PadRight(paramOnLine)
													  + sep + "0".PadRight(paramOnLine)
													  + sep + nChanAlarmTime.PadRight(paramOnLine)
													  + sep + nChanAlarmTime.PadRight(paramOnLine)
													  + sep + nChanAlarmTime.PadRight(paramOnLine)
													  + sep + nChanAlarmTime.PadRight(paramOnLine)
													  + sep + nChanAlarmTime.PadRight(paramOnLine)
													  + sep + "0".PadRight(paramOnLine)
													  + sep + "0".PadRight(paramOnLine)
													  + sep + nChanAlarmTime.PadRight(paramOnLine)
													  + sep + nChanAlarmTime.PadRight(paramOnLine)
													  + sep + "0".PadRight(paramOnLine)
													  + sep + nChanAlarmTime.PadRight(paramOnLine)
													  + sep + "0".PadRight(paramOnLine)
													  + sep + nChanAlarmTime.PadRight(paramOnLine)
													  + sep + nChanAlarmTime.PadRight(paramOnLine)
													  + sep + "0".PadRight(paramOnLine)
													  + sep + DT_DEFAULT_VALUE.PadRight(paramOnLine)
													  + sep + "0".PadRight(paramOnLine)
													  + sep + "12".PadRight(paramOnLine)
													  + sep + "0".PadRight(paramOnLine)
													  + sep + tag_default.PadRight(paramOnLine)
													  );
								row++;
						}
					}
				}
				// k becomes 8, the page of the status variable rows.
				k++;
				// Export statuss of tag
				if (eWonSelection == 0)
					AddrTmp = 2;
				else
					AddrTmp = 1;
				baseid = "\"+4";
				if (tag_sv != "NO")
				{
					// ikk restarts for status variables, so their names run S001_label, S002_label
					// and so on.
					int ikk = 0;
					for (i = 1; i <= mcxdata.ParamList.Count; i++)
					{
						if (mcxdata.ParamList[i-1].Link >= 0)
							continue;
						// Only parameters chosen as status variables are written here, the ones
						// the parameter section skipped.
						if (!mcxdata.ParamList[i-1].StatusVarSelected)
							continue;

                        MenuElement me=NetBiterTemplate.GetMenuElemFromParam(mcxs, mcxdata.ParamList[i-1]);

                        if (UsefulFunctions.IsValidForDependence(mcxdata, mcxdata.ParamList[i-1].Dependence))
						{
								if (mcxdata.ParamList[i - 1].Enabled)
								{
									// Coefficient from the parameter's own decimals, as in the
									// parameter section.
									t_div = 1f / (float)Math.Pow(10, mcxdata.ParamList[i-1].Decimals);
									// The prefix comes from the parameter's own ModbusIndex rather
									// than a base index plus N_Par: 7 gives "\"407", and 10000
									// gives "\"+410000".
									if (mcxdata.ParamList[i-1].ModbusIndex < 9999)
										baseid = "\"4" + mcxdata.ParamList[i-1].ModbusIndex.ToString("00");
									else
										baseid = "\"+4" + mcxdata.ParamList[i-1].ModbusIndex.ToString("00");

                                    AddrTmp = 2;
                                    if (string.IsNullOrEmpty(mcxdata.ParamList[i-1].VarType))
                                    {
                                        baseid += "W" + "\"";
                                    }
                                    else
                                    {
                                        switch (mcxdata.ParamList[i-1].VarType)
                                        {
                                            case "S32":
                                                baseid += "M" + "\"";
                                                AddrTmp = 3;
                                                break;
                                            case "U32":
                                                baseid += "E" + "\"";
                                                AddrTmp = 3;
                                                break;
                                            case "U16":
                                                baseid += "W" + "\"";
                                                AddrTmp = 2;
                                                break;
                                            case "S16":
                                                baseid += "I" + "\"";
                                                AddrTmp = 2;
                                                break;
                                            default:
                                                baseid += "W" + "\"";
                                                break;
                                        }
                                    }

                                    // A non-zero selection overrides the Type just chosen with 1.
                                    if (eWonSelection != 0)
                                        AddrTmp = 1;

									ikk++;
									// Row name is S, the three-digit ikk, an underscore and the
									// label; the description is written unquoted here.
									sw.WriteLine(((row)).ToString("000").PadRight(paramOnLine)
										+ sep + ("\"S" + ikk.ToString("000") + "_" + mcxdata.ParamList[i-1].Label + "\"").PadRight(paramOnLine)
										+ sep + Translate2eWon(mcxdata.ParamList[i-1].Description)
										+ sep + TypeVarDefault.PadRight(paramOnLine)
										+ sep + nChanCoef.PadRight(paramOnLine)
										+ sep + baseid.PadRight(paramOnLine)
										+ sep + t_div.ToString("0.00000").PadRight(paramOnLine)
										+ sep + t_offset.ToString("000.00000").PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine) // Log
										+ sep + "0".PadRight(paramOnLine) // Alarm
										+ sep + AddrTmp.ToString("00").PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + x.PadRight(paramOnLine)
										+ sep + "1".PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + nChanAlarmTime.PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + k.ToString("0").PadRight(paramOnLine)
										+ sep + "600".PadRight(paramOnLine)
										+ sep + "10".PadRight(paramOnLine)
										+ sep + "-1.000.000".PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + nChanAlarmTime.PadRight(paramOnLine)
										+ sep + nChanAlarmTime.PadRight(paramOnLine)
										+ sep + "1".PadRight(paramOnLine)
										+ sep + "-1.000.000".PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + nChanAlarmTime.PadRight(paramOnLine)
										+ sep + nChanAlarmTime.PadRight(paramOnLine)
										+ sep + nChanAlarmTime.PadRight(paramOnLine)
										+ sep + nChanAlarmTime.PadRight(paramOnLine)
										+ sep + nChanAlarmTime.PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + nChanAlarmTime.PadRight(paramOnLine)
										+ sep + nChanAlarmTime.PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + nChanAlarmTime.PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + nChanAlarmTime.PadRight(paramOnLine)
										+ sep + nChanAlarmTime.PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + DT_DEFAULT_VALUE.PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + "12".PadRight(paramOnLine)
										+ sep + "0".PadRight(paramOnLine)
										+ sep + tag_default.PadRight(paramOnLine)
									);
									row++;
								}
						}
					}
				}
				// Both files are complete once all sections have run.
				sw_C.Close();
				sw.Close();
			}
		}
	catch (Exception)
	{
		// On any exception the program file is closed here; the config writer has already been
		// disposed by its using block.
		if (sw_C != null)
			sw_C.Close();
		return FAIL;
	}

	// Reached only when both files have been written without an exception.
	return OK;
	}
	}
}
