/*
 * Writes one FieldServer configuration file that links a Modbus client side to an SNMP server
 * side, built from MCXShapeData. Generate opens a single writer and hands it to every table and
 * section. It then builds the SNMP driver first, because that sets up the root OID, the shared OID
 * hierarchy section and the notifications branch, and then runs one export per data group. Each
 * export pairs Modbus and SNMP map descriptor sections and lets a filter fill them. It then sizes
 * the client array from the Modbus pointer and derives the server array through the filter's
 * transform. SerializeTables writes everything in a fixed order before the writer closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ExportPlugin.McxShapeFilter;
using FieldServerConfig;
using FieldServerDataType;
using MCXShape;
using ModbusDriver;
using SNMPdriver;
using TransformFunction;

namespace ExportPlugin.FieldServer
{
    /// <summary>
    /// Holds the state one Generate call builds up: the writer, the data-array and transform
    /// sections, the OID hierarchy and the branch counter, all shared across the Export methods.
    /// </summary>
    public class FieldServerConfiguration
    {
        /// <summary>
        /// Filters supplied through the first constructor replace this empty default; the export
        /// methods below create their own filters rather than reading this list.
        /// </summary>
        private readonly List<IMcxParameterFilter> mcxshapeFilterList = new List<IMcxParameterFilter>();

        /// <summary>
        /// This constructor does not set fieldServerConfigurationFilename, the path Generate passes
        /// to StreamWriter; only the second constructor sets it.
        /// </summary>
        public FieldServerConfiguration(List<IMcxParameterFilter> mcxshapeFilterList, MCXShapeData mcxShapeData)
        {
            this.mcxshapeFilterList = mcxshapeFilterList;
            this.mcxShapeData = mcxShapeData;
        }

        /// <summary>
        /// Takes the path of the file Generate will write; StreamWriter(string) overwrites any
        /// existing file at that path.
        /// </summary>
        public FieldServerConfiguration(MCXShapeData mcxShapeData, string fieldServerConfigurationFilename)
        {
            this.fieldServerConfigurationFilename = fieldServerConfigurationFilename;
            this.mcxShapeData = mcxShapeData;
        }

        public void Generate()
        {
            // Every table and section created below is given this same writer, so the file content
            // follows the order of the Serialize calls in SerializeTables.
            ostream = new StreamWriter(fieldServerConfigurationFilename);

            // The Bridge table is created here with its three column names; its single data row is
            // added only in SerializeTables.
            commonInformationTable = new Table("Bridge", new string[] {"Title", "System_Station_Address", "Network_Number"}, ostream);

            // Client arrays hold the Modbus-side data and server arrays the SNMP-side data; the
            // server section also receives the DUMMY array and the preload strings.
            clientDataArraySection = new DataArraySection(ostream);
            serverDataArraySection = new DataArraySection(ostream);

            transformFunctionSection = new TransformFunctionSection(ostream);
            // One device name is shared by every data-array and map-descriptor name the exports
            // build.
            deviceName = new DeviceName();

            // SnmpDriverFactory must run before any export: it sets applicationRootOid,
            // hierarchyMapDescriptionSection and trapParentOid, which the exports read, and it
            // takes counter value 1 for the notifications branch.
            DriverSection snmpDriver = SnmpDriverFactory();
            DriverSection modbusDriver = ModbusDriverFactory();

            // Each export takes the next dorreviaOidCounter value, so the call order fixes the OID
            // numbers under the application root. Reordering these calls renumbers the published
            // tree.
            ExportAlarms(modbusDriver, snmpDriver);
            // With notifications holding 1, the branches are numbered Alarms 2, AnalogInputs 3,
            // AnalogOutput 4, DigitalInput 5, DigitalOutput 6, Parameters 7, StatusVar16 8,
            // StatusVar32 9 and, in PreloadSection, information 10.
            ExportAnalogInput(modbusDriver, snmpDriver);
             
			ExportAnalogOutput(modbusDriver, snmpDriver);
			ExportDigitalInput(modbusDriver, snmpDriver);
            ExportDigitalOutput(modbusDriver, snmpDriver);

            ExportParameters(modbusDriver, snmpDriver);
            // Called once per width; SV16 uses code SA and SV32 uses code SB, so the two calls
            // produce distinct array and descriptor names.
            ExportStatusVar(modbusDriver, snmpDriver, StatusVarFilter.StatusVarType.SV16);
            ExportStatusVar(modbusDriver, snmpDriver, StatusVarFilter.StatusVarType.SV32);
            // Traps draw no number from the counter, so their position leaves the numbering above
            // unchanged; they still need trapParentOid from SnmpDriverFactory.
            ExportTraps(modbusDriver, snmpDriver);
            // PreloadSection creates prelodSection, which SerializeTables serializes, so it must
            // come before that call.
            PreloadSection();
            // The Modbus driver is passed as the client side and the SNMP driver as the server
            // side.
            SerializeTables(modbusDriver, snmpDriver);

            // Closes the writer that every section shares, so all output must be written before
            // this line.
            ostream.Dispose();
        }

        /// <summary>
        /// Generate Alarm mapping
        /// </summary>
        /// <param name="modbusDriver">the reference to the driver section</param>
        /// <param name="snmpDriver">the reference to the snmp section</param>
        private void ExportAlarms(DriverSection modbusDriver, DriverSection snmpDriver)
        {
            // ExportTraps uses this same AA code, so both methods build their SNMP data-array name
            // from identical inputs.
            String functionCode = "AA"; // group code for driver file

            // Alarms and both digital exports use a SwappedDataArrayPointer on the SNMP side,
            // while the analog, parameter and status exports use a LinearDataArrayPointer.
            var sharedDataArrayPointer = new SwappedDataArrayPointer();
           
			var dataArrayName = new SNMPdriver.DataArrayName(functionCode, deviceName);
            var mapDescriptorName = new MapDescriptorName(functionCode, deviceName.ToString());

			// dorreviaOidCounter++ both assigns this branch its number and advances it for the
			// next branch.
			HierarchyObject hierarchyObject = new HierarchyObject("Alarms", "DUMMY", dorreviaOidCounter++, applicationRootOid, "-");
			// Registering the branch in the shared hierarchy section places it under
			// applicationRootOid in the OID tree.
			hierarchyMapDescriptionSection.Add(hierarchyObject);
        
			// Alarm OIDs come from an AutoOidProvider created with 1. The analog, parameter and
			// status exports instead share a ModbusAddressToOidProvider with their splitter.
			var autoOidProvider = new AutoOidProvider(1);

            var snmpMapDescriptionSection = new SNMPdriver.MapDescriptionSection(ostream, dataArrayName, sharedDataArrayPointer, snmpDriver.NodeSection.ToString(), hierarchyObject, mapDescriptorName, autoOidProvider);
            snmpDriver.MapDescriptionSection.Add(snmpMapDescriptionSection);
            var modbusDataArrayName = new ModbusDriver.DataArrayName(functionCode, deviceName);
            var modbusDataArrayPointer = new LinearDataArrayPointer();

            var modbusMapDescriptionSection = new ModbusDriver.MapDescriptionSection(functionCode, deviceName.ToString(), modbusDataArrayName, modbusDataArrayPointer, ostream, modbusDriver.NodeSection.ToString());
            modbusDriver.MapDescriptionSection.Add(modbusMapDescriptionSection);


            // AlarmFilter receives both sections and both pointers directly rather than through a
            // ModbusMapDescriptionSplitter.
            var filter = new AlarmFilter(mcxShapeData, modbusMapDescriptionSection, snmpMapDescriptionSection, modbusDataArrayPointer, sharedDataArrayPointer);
            filter.Filter();
        
            // This must follow Filter, because the client array length is the Modbus pointer's
            // Offset read after filtering.
            DataType dataType = new DataType(DataType.Types.Sint16);
            var modbusDataArray = new DataArray(dataType, modbusDataArrayPointer.Offset());

            clientDataArraySection.Add(modbusDataArrayName.ToString(), modbusDataArray);

		    // The filter chooses the transform. Applying it to the client array yields the server
		    // array, whose size may differ and is the value the translation entry records.
		    ITransformFunction transformFunction = filter.TransformFunction();
            
		    DataArray snmpDataArray = transformFunction.Apply(modbusDataArray);
            serverDataArraySection.Add(dataArrayName.ToString(), snmpDataArray);

            // Records the transform by name with its source array, destination array and the
            // derived server array size.
            transformFunctionSection.Add(transformFunction.Name(), modbusDataArrayName.ToString(), dataArrayName.ToString(), snmpDataArray.Size());
        }

        /// <summary>
        /// Generate trap mapping
        /// </summary>
        /// <param name="modbusDriver">the reference to the driver section</param>
        /// <param name="snmpDriver">the reference to the snmp section</param>
        private void ExportTraps(DriverSection modbusDriver, DriverSection snmpDriver)
        {
            // The descriptor name uses TR, while the data-array name reuses the alarm inputs.
            String functionCode = "AA"; // group code for driver file

            var sharedDataArrayPointer = new SwappedDataArrayPointer();
            var dataArrayName = new SNMPdriver.DataArrayName(functionCode, deviceName);
            var mapDescriptorName = new MapDescriptorName("TR", deviceName.ToString());
        
			// The trap object is always child 1 of trapParentOid and is numbered outside
			// dorreviaOidCounter.
			HierarchyObject hierarchyObject = new HierarchyObject("AlarmNotification", "DUMMY", 1, trapParentOid, "TRAP");
			hierarchyMapDescriptionSection.Add(hierarchyObject);
			
			// TrapMapDescriptionSection also receives the shared hierarchy section, unlike the
			// plain SNMP map description sections.
			var snmpMapDescriptionSection = new TrapMapDescriptionSection(ostream, dataArrayName, sharedDataArrayPointer, snmpDriver.NodeSection.ToString(), hierarchyObject, mapDescriptorName, hierarchyMapDescriptionSection);
            snmpDriver.MapDescriptionSection.Add(snmpMapDescriptionSection);

            var modbusDataArrayName = new ModbusDriver.DataArrayName(functionCode, deviceName);
            var modbusDataArrayPointer = new LinearDataArrayPointer();

            // This Modbus section is only handed to the filter and is never added to the Modbus
            // driver. No data array or transform is registered for traps.
            var modbusMapDescriptionSection = new ModbusDriver.MapDescriptionSection(functionCode, deviceName.ToString(), modbusDataArrayName, modbusDataArrayPointer, ostream, modbusDriver.NodeSection.ToString());

            // AlarmFilter is reused here, with the trap section as its SNMP target, over the same
            // shape data as ExportAlarms.
            var filter = new AlarmFilter(mcxShapeData, modbusMapDescriptionSection, snmpMapDescriptionSection, modbusDataArrayPointer, sharedDataArrayPointer);
            filter.Filter();
        }

        /// <summary>
        /// Generate analog input mapping
        /// </summary>
        /// <param name="modbusDriver">the reference to the driver section</param>
        /// <param name="snmpDriver">the reference to the snmp section</param>
        private void ExportAnalogInput(DriverSection modbusDriver, DriverSection snmpDriver)
        {
            string functionCode = "AI"; // group code for driver file
        
			var sharedDataArrayPointer = new LinearDataArrayPointer();
            var dataArrayName = new SNMPdriver.DataArrayName(functionCode, deviceName);
            var mapDescriptorName = new MapDescriptorName(functionCode, deviceName.ToString());

			HierarchyObject hierarchyObject = new HierarchyObject("AnalogInputs", "DUMMY", dorreviaOidCounter++, applicationRootOid, "-");
			hierarchyMapDescriptionSection.Add(hierarchyObject);
        
			// The same provider instance goes to the SNMP section and to the splitter below, so
			// both work from one address-to-OID mapping.
			var snmpAddressToOidProvider = new ModbusAddressToOidProvider();

            var snmpMapDescriptionSection = new SNMPdriver.MapDescriptionSection(ostream, dataArrayName, sharedDataArrayPointer, snmpDriver.NodeSection.ToString(), hierarchyObject, mapDescriptorName, snmpAddressToOidProvider);
            snmpDriver.MapDescriptionSection.Add(snmpMapDescriptionSection);

            var modbusDataArrayName = new ModbusDriver.DataArrayName(functionCode, deviceName);
            var modbusDataArrayPointer = new LinearDataArrayPointer();

            var modbusMapDescriptionSection = new ModbusDriver.MapDescriptionSection(functionCode, deviceName.ToString(), modbusDataArrayName, modbusDataArrayPointer, ostream, modbusDriver.NodeSection.ToString());
            modbusDriver.MapDescriptionSection.Add(modbusMapDescriptionSection);

            // The splitter bundles both sections, both pointers and the provider, so the filter
            // receives only the shape data and the splitter.
            var modbusMapDescriptionSplitter = new ModbusMapDescriptionSplitter(modbusMapDescriptionSection, snmpMapDescriptionSection, modbusDataArrayPointer, sharedDataArrayPointer, snmpAddressToOidProvider);

            var filter = new AnalogInputFilter(mcxShapeData, modbusMapDescriptionSplitter);
            filter.Filter();

            // As in ExportAlarms, this must follow Filter because Offset is read only after
            // filtering.
            DataType dataType = new DataType(DataType.Types.Sint16);
            var modbusDataArray = new DataArray(dataType, modbusDataArrayPointer.Offset());

            clientDataArraySection.Add(modbusDataArrayName.ToString(), modbusDataArray);
			
            ITransformFunction transformFunction = filter.TransformFunction();
            DataArray snmpDataArray = transformFunction.Apply(modbusDataArray);
            serverDataArraySection.Add(dataArrayName.ToString(), snmpDataArray);

            transformFunctionSection.Add(transformFunction.Name(), modbusDataArrayName.ToString(), dataArrayName.ToString(), snmpDataArray.Size());
        }

        /// <param name="modbusDriver">the reference to the driver section</param>
        /// <param name="snmpDriver">the reference to the snmp section</param>
        private void ExportAnalogOutput(DriverSection modbusDriver, DriverSection snmpDriver)
        {
            string functionCode = "AO"; // group code for driver file
        
			var sharedDataArrayPointer = new LinearDataArrayPointer();
            var dataArrayName = new SNMPdriver.DataArrayName(functionCode, deviceName);
            var mapDescriptorName = new MapDescriptorName(functionCode, deviceName.ToString());

			HierarchyObject hierarchyObject = new HierarchyObject("AnalogOutput", "DUMMY", dorreviaOidCounter++, applicationRootOid, "-");
			hierarchyMapDescriptionSection.Add(hierarchyObject);
			
			var snmpAddressToOidProvider = new ModbusAddressToOidProvider();
            var snmpMapDescriptionSection = new SNMPdriver.MapDescriptionSection(ostream, dataArrayName, sharedDataArrayPointer, snmpDriver.NodeSection.ToString(), hierarchyObject, mapDescriptorName, snmpAddressToOidProvider);
            snmpDriver.MapDescriptionSection.Add(snmpMapDescriptionSection);

            var modbusDataArrayName = new ModbusDriver.DataArrayName(functionCode, deviceName);
            var modbusDataArrayPointer = new LinearDataArrayPointer();

            var modbusMapDescriptionSection = new ModbusDriver.MapDescriptionSection(functionCode, deviceName.ToString(), modbusDataArrayName, modbusDataArrayPointer, ostream, modbusDriver.NodeSection.ToString());
            modbusDriver.MapDescriptionSection.Add(modbusMapDescriptionSection);

            var modbusMapDescriptionSplitter = new ModbusMapDescriptionSplitter(modbusMapDescriptionSection, snmpMapDescriptionSection, modbusDataArrayPointer, sharedDataArrayPointer, snmpAddressToOidProvider);
            var filter = new AnalogOutputFilter(mcxShapeData, modbusMapDescriptionSplitter);
            filter.Filter();

            DataType dataType = new DataType(DataType.Types.Sint16);
            var modbusDataArray = new DataArray(dataType, modbusDataArrayPointer.Offset());

            clientDataArraySection.Add(modbusDataArrayName.ToString(), modbusDataArray);

            ITransformFunction transformFunction = filter.TransformFunction();
			DataArray snmpDataArray = transformFunction.Apply(modbusDataArray);
            serverDataArraySection.Add(dataArrayName.ToString(), snmpDataArray);

            transformFunctionSection.Add(transformFunction.Name(), modbusDataArrayName.ToString(), dataArrayName.ToString(), snmpDataArray.Size());
        }

        /// <summary>
        /// Generate digital input mapping
        /// </summary>
        /// <param name="modbusDriver">the reference to the driver section</param>
        /// <param name="snmpDriver">the reference to the snmp section</param>
        private void ExportDigitalInput(DriverSection modbusDriver, DriverSection snmpDriver)
        {
            // Digital inputs use code DI and, like alarms, a swapped SNMP pointer and an
            // AutoOidProvider created with 1.
            String functionCode = "DI"; // group code for driver file
        
			var sharedDataArrayPointer = new SwappedDataArrayPointer();
            var dataArrayName = new SNMPdriver.DataArrayName(functionCode, deviceName);
            var mapDescriptorName = new MapDescriptorName(functionCode, deviceName.ToString());

			HierarchyObject hierarchyObject = new HierarchyObject("DigitalInput", "DUMMY", dorreviaOidCounter++, applicationRootOid, "-");
			hierarchyMapDescriptionSection.Add(hierarchyObject);
            
			var autoOidProvider = new AutoOidProvider(1);
            var snmpMapDescriptionSection = new SNMPdriver.MapDescriptionSection(ostream, dataArrayName, sharedDataArrayPointer, snmpDriver.NodeSection.ToString(), hierarchyObject, mapDescriptorName, autoOidProvider);
            snmpDriver.MapDescriptionSection.Add(snmpMapDescriptionSection);

            var modbusDataArrayName = new ModbusDriver.DataArrayName(functionCode, deviceName);
            var modbusDataArrayPointer = new LinearDataArrayPointer();

            var modbusMapDescriptionSection = new ModbusDriver.MapDescriptionSection(functionCode, deviceName.ToString(), modbusDataArrayName, modbusDataArrayPointer, ostream, modbusDriver.NodeSection.ToString());
            modbusDriver.MapDescriptionSection.Add(modbusMapDescriptionSection);

            // DigitalInputFilter adds one SNMP entry per named input and one Modbus bulk entry of
            // DIConfigList.Count / 16 + 1 positions, advancing the Modbus pointer once per
            // position.
            var filter = new DigitalInputFilter(mcxShapeData, modbusMapDescriptionSection, snmpMapDescriptionSection, modbusDataArrayPointer, sharedDataArrayPointer);
            filter.Filter();

            // Offset reflects the filter's bulk increments of the Modbus pointer. With 20 inputs
            // that is 20 / 16 + 1 = 2 increments.
            DataType dataType = new DataType(DataType.Types.Sint16);
            var modbusDataArray = new DataArray(dataType, modbusDataArrayPointer.Offset());

            clientDataArraySection.Add(modbusDataArrayName.ToString(), modbusDataArray);

            // DigitalInputFilter returns a new BitExtract, whose Apply result gives the server
            // array and the size recorded below.
            ITransformFunction transformFunction = filter.TransformFunction();
            DataArray snmpDataArray = transformFunction.Apply(modbusDataArray);
            serverDataArraySection.Add(dataArrayName.ToString(), snmpDataArray);

            transformFunctionSection.Add(transformFunction.Name(), modbusDataArrayName.ToString(), dataArrayName.ToString(), snmpDataArray.Size());
        }

        /// <summary>
        /// Generate digital output mapping
        /// </summary>
        /// <param name="modbusDriver">the reference to the driver section</param>
        /// <param name="snmpDriver">the reference to the snmp section</param>
        private void ExportDigitalOutput(DriverSection modbusDriver, DriverSection snmpDriver)
        {
            // Same steps as ExportDigitalInput, but with code DO, label DigitalOutput and
            // DigitalOutputFilter.
            String functionCode = "DO"; // group code for driver file

            var sharedDataArrayPointer = new SwappedDataArrayPointer();
            var dataArrayName = new SNMPdriver.DataArrayName(functionCode, deviceName);
            var mapDescriptorName = new MapDescriptorName(functionCode, deviceName.ToString());

			HierarchyObject hierarchyObject = new HierarchyObject("DigitalOutput", "DUMMY", dorreviaOidCounter++, applicationRootOid, "-");
			hierarchyMapDescriptionSection.Add(hierarchyObject);
			
			var autoOidProvider = new AutoOidProvider(1);
            var snmpMapDescriptionSection = new SNMPdriver.MapDescriptionSection(ostream, dataArrayName, sharedDataArrayPointer, snmpDriver.NodeSection.ToString(), hierarchyObject, mapDescriptorName, autoOidProvider);
            snmpDriver.MapDescriptionSection.Add(snmpMapDescriptionSection);

            var modbusDataArrayName = new ModbusDriver.DataArrayName(functionCode, deviceName);
            var modbusDataArrayPointer = new LinearDataArrayPointer();

            var modbusMapDescriptionSection = new ModbusDriver.MapDescriptionSection(functionCode, deviceName.ToString(), modbusDataArrayName, modbusDataArrayPointer, ostream, modbusDriver.NodeSection.ToString());
            modbusDriver.MapDescriptionSection.Add(modbusMapDescriptionSection);

            var filter = new DigitalOutputFilter(mcxShapeData, modbusMapDescriptionSection, snmpMapDescriptionSection, modbusDataArrayPointer, sharedDataArrayPointer);
            filter.Filter();

            DataType dataType = new DataType(DataType.Types.Sint16);
            var modbusDataArray = new DataArray(dataType, modbusDataArrayPointer.Offset());

            clientDataArraySection.Add(modbusDataArrayName.ToString(), modbusDataArray);

            ITransformFunction transformFunction = filter.TransformFunction();
            DataArray snmpDataArray = transformFunction.Apply(modbusDataArray);
            serverDataArraySection.Add(dataArrayName.ToString(), snmpDataArray);

            transformFunctionSection.Add(transformFunction.Name(), modbusDataArrayName.ToString(), dataArrayName.ToString(), snmpDataArray.Size());
        }

        /// <param name="modbusDriver">the reference to the driver section</param>
        /// <param name="snmpDriver">the reference to the snmp section</param>
        private void ExportParameters(DriverSection modbusDriver, DriverSection snmpDriver)
        {
            // The selected language is read from the shape data and passed to the filter;
            // ExportStatusVar does the same.
            int selectedLanguage = mcxShapeData.SelectedLanguage;
            String functionCode = "PA"; // group code for driver file

            var dataArrayPointer = new LinearDataArrayPointer();
            var dataArrayName = new SNMPdriver.DataArrayName(functionCode, deviceName);
            var mapDescriptorName = new MapDescriptorName(functionCode, deviceName.ToString());
            
			HierarchyObject hierarchyObject = new HierarchyObject("Parameters", "DUMMY", dorreviaOidCounter++, applicationRootOid, "-");
			hierarchyMapDescriptionSection.Add(hierarchyObject);
			
			var addressToOidProvider = new ModbusAddressToOidProvider();
			
			var snmpMapDescriptionSection = new SNMPdriver.MapDescriptionSection(ostream, dataArrayName, dataArrayPointer, snmpDriver.NodeSection.ToString(), hierarchyObject, mapDescriptorName, addressToOidProvider);
            snmpDriver.MapDescriptionSection.Add(snmpMapDescriptionSection);

            var modbusDataArrayName = new ModbusDriver.DataArrayName(functionCode, deviceName);
            var modbusDataArrayPointer = new LinearDataArrayPointer();

            var modbusMapDescriptionSection = new ModbusDriver.MapDescriptionSection(functionCode, deviceName.ToString(), modbusDataArrayName, modbusDataArrayPointer, ostream, modbusDriver.NodeSection.ToString());
            modbusDriver.MapDescriptionSection.Add(modbusMapDescriptionSection);

            var modbusMapDescriptionSplitter = new ModbusMapDescriptionSplitter(modbusMapDescriptionSection, snmpMapDescriptionSection, modbusDataArrayPointer, dataArrayPointer, addressToOidProvider);

            var filter = new ParameterFilter(mcxShapeData, selectedLanguage, modbusMapDescriptionSplitter);
            filter.Filter();

            DataType dataType = new DataType(DataType.Types.Sint16);
            var modbusDataArray = new DataArray(dataType, modbusDataArrayPointer.Offset());

            clientDataArraySection.Add(modbusDataArrayName.ToString(), modbusDataArray);

            ITransformFunction transformFunction = filter.TransformFunction();
            DataArray snmpDataArray = transformFunction.Apply(modbusDataArray);
            serverDataArraySection.Add(dataArrayName.ToString(), snmpDataArray);

            transformFunctionSection.Add(transformFunction.Name(), modbusDataArrayName.ToString(), dataArrayName.ToString(), snmpDataArray.Size());
        }

        /// <param name="modbusDriver">the reference to the driver section</param>
        /// <param name="snmpDriver">the reference to the snmp section</param>
        private void ExportStatusVar(DriverSection modbusDriver, DriverSection snmpDriver, StatusVarFilter.StatusVarType statusVarType)
        {
            int selectedLanguage = mcxShapeData.SelectedLanguage;
            // Any type other than SV16 is treated like SV32 for both the code and the branch
            // label.
            String functionCode = statusVarType == StatusVarFilter.StatusVarType.SV16 ? "SA" : "SB"; // group code for driver file
            String statusVarLable = statusVarType == StatusVarFilter.StatusVarType.SV16 ? "StatusVar16" : "StatusVar32";

            var dataArrayPointer = new LinearDataArrayPointer();
            var dataArrayName = new SNMPdriver.DataArrayName(functionCode, deviceName);
            var mapDescriptorName = new MapDescriptorName(functionCode, deviceName.ToString());

			// Each of the two calls adds its own branch and takes successive counter values, 8 and
			// 9 in Generate's order.
			HierarchyObject hierarchyObject = new HierarchyObject(statusVarLable, "DUMMY", dorreviaOidCounter++, applicationRootOid, "-");
			hierarchyMapDescriptionSection.Add(hierarchyObject);

            var addressToOidProvider = new ModbusAddressToOidProvider();
            var snmpMapDescriptionSection = new SNMPdriver.MapDescriptionSection(ostream, dataArrayName, dataArrayPointer, snmpDriver.NodeSection.ToString(), hierarchyObject, mapDescriptorName, addressToOidProvider);
            snmpDriver.MapDescriptionSection.Add(snmpMapDescriptionSection);

            var modbusDataArrayName = new ModbusDriver.DataArrayName(functionCode, deviceName);
            var modbusDataArrayPointer = new LinearDataArrayPointer();

            var modbusMapDescriptionSection = new ModbusDriver.MapDescriptionSection(functionCode, deviceName.ToString(), modbusDataArrayName, modbusDataArrayPointer, ostream, modbusDriver.NodeSection.ToString());
            modbusDriver.MapDescriptionSection.Add(modbusMapDescriptionSection);

            var modbusMapDescriptionSplitter = new ModbusMapDescriptionSplitter(modbusMapDescriptionSection, snmpMapDescriptionSection, modbusDataArrayPointer, dataArrayPointer, addressToOidProvider);

            var filter = new StatusVarFilter(mcxShapeData, selectedLanguage, statusVarType, modbusMapDescriptionSplitter);
            filter.Filter();

            DataType dataType = new DataType(DataType.Types.Sint16);
            var modbusDataArray = new DataArray(dataType, modbusDataArrayPointer.Offset());

            clientDataArraySection.Add(modbusDataArrayName.ToString(), modbusDataArray);

            ITransformFunction transformFunction = filter.TransformFunction();
            DataArray snmpDataArray = transformFunction.Apply(modbusDataArray);
            serverDataArraySection.Add(dataArrayName.ToString(), snmpDataArray);

            transformFunctionSection.Add(transformFunction.Name(), modbusDataArrayName.ToString(), dataArrayName.ToString(), snmpDataArray.Size());
        }

        /// <summary>
        /// Generating the preload section used both as preload section and content for information branch 
        /// in OID tree
        /// </summary>
        private void PreloadSection()
        {
            // SerializeTables calls Serialize on prelodSection, so this method must have run
            // first.
            prelodSection = new PrelodSection(ostream);
            var appNameEntry = new StringDataArray("DA_APP_NAME", mcxShapeData.AppName);
            prelodSection.Add(appNameEntry);
            var appVerEntry = new StringDataArray("DA_APP_VER", mcxShapeData.AppVersion);
            prelodSection.Add(appVerEntry);
            // Only AppID is replaced by an empty string when null; the other values are passed as
            // read.
            var appIdEntry = new StringDataArray("DA_APP_ID", mcxShapeData.AppID ?? "");
            prelodSection.Add(appIdEntry);
            var appDescEntry = new StringDataArray("DA_APP_DESC", mcxShapeData.AppDescription);
            prelodSection.Add(appDescEntry);
            var appMcxModel = new StringDataArray("DA_MCX_MODEL", mcxShapeData.MCXModel);
            prelodSection.Add(appMcxModel);
            var appMcxExpansion = new StringDataArray("DA_MCX_EXPANSION", mcxShapeData.MCXExpansion);
            prelodSection.Add(appMcxExpansion);
            // The CRC entry holds the placeholder text from CrcPlaceHolderReplacer, which CrcTest
            // shows to be <CRC-APP>, in place of a computed value.
            var appMcxApplicationCrc = new StringDataArray("DA_MCX_APP_CRC", CrcPlaceHolderReplacer.PlaceHolder());
            prelodSection.Add(appMcxApplicationCrc);

            // Each preload string is also registered as a server data array under the same name,
            // and the information leaves below name it as their data array.
            serverDataArraySection.Add(appNameEntry.Name(), appNameEntry.DataArray());
            serverDataArraySection.Add(appVerEntry.Name(), appVerEntry.DataArray());
            serverDataArraySection.Add(appIdEntry.Name(), appIdEntry.DataArray());
            serverDataArraySection.Add(appDescEntry.Name(), appDescEntry.DataArray());
            serverDataArraySection.Add(appMcxModel.Name(), appMcxModel.DataArray());
            serverDataArraySection.Add(appMcxExpansion.Name(), appMcxExpansion.DataArray());
            serverDataArraySection.Add(appMcxApplicationCrc.Name(), appMcxApplicationCrc.DataArray());
			
			// Leaf numbers under the information branch follow the Add order, from
			// Application_Name as 1 through Mcx_CRC as 7.
			int i = 1;
			// The information branch takes the last counter value, 10 in Generate's order.
			HierarchyObject hierarchyObject = new HierarchyObject("information", "DUMMY", dorreviaOidCounter++, applicationRootOid, "-");
			
			hierarchyMapDescriptionSection.Add(hierarchyObject);
			hierarchyMapDescriptionSection.Add(new HierarchyObject("Application_Name", appNameEntry.Name(), i++, hierarchyObject, "DisplayString"));
			hierarchyMapDescriptionSection.Add(new HierarchyObject("Application_Version", appVerEntry.Name(), i++, hierarchyObject, "DisplayString"));
			hierarchyMapDescriptionSection.Add(new HierarchyObject("Application_Id", appIdEntry.Name(), i++, hierarchyObject, "DisplayString"));
			hierarchyMapDescriptionSection.Add(new HierarchyObject("Application_Description", appDescEntry.Name(), i++, hierarchyObject, "DisplayString"));
			hierarchyMapDescriptionSection.Add(new HierarchyObject("Mcx_Model", appMcxModel.Name(), i++, hierarchyObject, "DisplayString"));
			hierarchyMapDescriptionSection.Add(new HierarchyObject("Mcx_Expansion", appMcxExpansion.Name(), i++, hierarchyObject, "DisplayString"));
			hierarchyMapDescriptionSection.Add(new HierarchyObject("Mcx_CRC", appMcxApplicationCrc.Name(), i++, hierarchyObject, "DisplayString"));

		}

        /// <summary>
        /// Buildning the sub entities used to generate the SNMP driver section
        /// </summary>
        private DriverSection SnmpDriverFactory()
        {
            // The struct is assigned field by field without new, which C# allows only for a
            // struct, so the driver section is returned by value.
            DriverSection driverSection;
            
			SNMPdriver.Node snmpNode = new SNMPdriver.Node(ostream);
            driverSection.NodeSection = snmpNode;
            driverSection.ConnectionSection = new SNMPdriver.Connection(ostream);

            // The root OID is derived from an ApplicationHash of the shape data; it is stored
            // because every numbered branch uses it as its parent.
            var dorreviaRootOid = new DorreviaRootOid(new ApplicationHash(mcxShapeData));
            applicationRootOid = dorreviaRootOid.Root();

            // Registers the DUMMY array, a Bit array of 10 elements, which every branch
            // HierarchyObject names as its data array.
            var dataArray = new DataArray(new DataType(DataType.Types.Bit), 10);
            serverDataArraySection.Add("DUMMY", dataArray);

            // The hierarchy section is created here and kept in a field; the exports and
            // PreloadSection add their branches to it after the root path.
            hierarchyMapDescriptionSection = new OidHierarchyMapDescriptionSection(ostream, snmpNode);

            // The root path objects are added first, ahead of any branch that hangs below them.
            foreach (HierarchyObject hierarchyObject in dorreviaRootOid.Path())
			{
				hierarchyMapDescriptionSection.Add(hierarchyObject);
			}

			// notifications takes the counter's first value, 1, and becomes the parent of the trap
			// object.
			trapParentOid = new HierarchyObject("notifications", "DUMMY", dorreviaOidCounter++, applicationRootOid, "TRAP");
			hierarchyMapDescriptionSection.Add(trapParentOid);
			
			// The composer starts with the hierarchy section; each export except ExportTraps adds
			// its own SNMP section after it.
			driverSection.MapDescriptionSection = new MapDescriptionSectionComposer();
			driverSection.MapDescriptionSection.Add(hierarchyMapDescriptionSection);

			return driverSection;
        }

        /// <summary>
        /// Buildning the sub entities used to generate the Modbus driver section
        /// </summary>
        private DriverSection ModbusDriverFactory()
        {
            DriverSection driverSection;

            //modbus
            driverSection.NodeSection = new ModbusDriver.Node(1, ostream);
            driverSection.ConnectionSection = new ModbusDriver.Connection(ostream);
            // Starts empty; every export except ExportTraps adds its Modbus map descriptor section
            // here.
            driverSection.MapDescriptionSection = new MapDescriptionSectionComposer();

            return driverSection;
        }

        /// <summary>
        /// Seriazeing all the sub parts of the driver configuration
        /// </summary>
        private void SerializeTables(DriverSection clientSide, DriverSection serverSide)
        {
            // All headings go through this one Comment writer on the shared stream, interleaved
            // with each part's Serialize call.
            Comment section = new Comment(ostream);

            // The angle-bracket fields in these header lines are written as literal text; nothing
            // here substitutes them.
            section.Write(new string[]
            {
                "",
                "ProtoCessor SNMP configuration file",
                "Created by MCXShape ver. v.0.00",
                "Application <mcxdata.AppName> - v.<mcxdata.AppVersion>",
                "WARNING: This file is automatically generated and overwritten !",
                ""
            });

            section.Separator();
            section.Write(new string[]
            {
                "Common Information",
                ""
            });
			// The Bridge table gets its only row here, just before it is written.
			commonInformationTable.Add(new[] { "FS_SNMP_1", "11", "1" });
			commonInformationTable.Serialize();

			section.Separator();
            section.Write(new string[]
            {
                "Client Side - ModBus",
                ""
            });
            clientDataArraySection.Serialize();

            section.Separator();
            section.Write(new string[]
            {
                "Server Side - SNMP",
                ""
            });
            
			// The server arrays, including DUMMY and the preload string arrays, are written before
			// the preload section itself.
			serverDataArraySection.Serialize();
			prelodSection.Serialize();

			section.Separator();
            section.Write(new string[]
            {
                "Translations",
                ""
            });
            transformFunctionSection.Serialize();

            section.Separator();
            section.Write("Client Side Connections");
            // clientSide is the Modbus driver passed from Generate and serverSide is the SNMP one.
            clientSide.ConnectionSection.Serialize();

            section.Separator();
            section.Write("Client Side Nodes (Address_Type: PDU: 0 - 65535, ADU: 1 - 65536)");
            clientSide.NodeSection.Serialize();

            section.Separator();
            section.Write(new string[]
            {
                "Client Side Map Descriptors",
                ""
            });
            clientSide.MapDescriptionSection.Serialize();

            section.Separator();
            section.Write("Server Side Connections - SNMP MS/TP");
            serverSide.ConnectionSection.Serialize();

            section.Separator();
            section.Write("Server Side Nodes - SNMP MS/TP");
            serverSide.NodeSection.Serialize();

            section.Separator();
            section.Write(new string[]
            {
                "Server Side Map Descriptors - SNMP",
                ""
            });
            // Written last, after every export and PreloadSection have added their entries.
            serverSide.MapDescriptionSection.Serialize();
        }

        /// <summary>
        /// Created in Generate and used by every export to name its arrays and descriptors.
        /// </summary>
        private FieldServerDataType.DeviceName deviceName;

        private readonly MCXShapeData mcxShapeData;

        private readonly string fieldServerConfigurationFilename;

        private Table commonInformationTable;
        private DataArraySection clientDataArraySection;
        private DataArraySection serverDataArraySection;
        private TransformFunctionSection transformFunctionSection;
        private PrelodSection prelodSection;

        /// <summary>
        /// Opened at the start of Generate and disposed at its end; every table and section writes
        /// through it.
        /// </summary>
        private StreamWriter ostream;

		/// <summary>
		/// Set in SnmpDriverFactory; it is the parent of every numbered branch and of
		/// notifications.
		/// </summary>
		private HierarchyObject applicationRootOid;
		/// <summary>
		/// Set in SnmpDriverFactory; ExportTraps hangs its trap object below it.
		/// </summary>
		private HierarchyObject trapParentOid;
        
		private OidHierarchyMapDescriptionSection hierarchyMapDescriptionSection;

		/// <summary>
		/// Starts at 1 and is never reset, so a second Generate on the same instance continues
		/// numbering after the first.
		/// </summary>
		private int dorreviaOidCounter = 1;
    }
}
