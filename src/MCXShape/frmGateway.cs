/*
 * Edits a copy of a gateway configuration in a modal dialog. The constructor copies each
 * GatewayConfig value into this form's own auto-properties, and the Load handler pushes those
 * properties into the controls. Apply reads the controls back into the same properties and sets
 * DialogResult to OK; the caller then reads the properties. Cancel leaves the properties holding
 * the constructor's values. BACnet serial settings move between the property and three combo boxes
 * as a positional "databits;parity;stopbits" string such as "8;N;1".
 */
using System;
using System.Windows.Forms;


namespace MCXShape
{
    public partial class frmGateway : Form
    {
        /// <summary>
        /// Class Constructor
        /// </summary>
        public frmGateway(GatewayConfig tmpGatewayData)
        {

            // InitializeComponent has to run before the combo boxes are filled below, because it
            // is what creates comboBaudrate and comboBoxEWonSW.
            InitializeComponent();

            //load the gateway settings into needed properties
            EnableNetBiterFileSaving = tmpGatewayData.EnableNetBiterFileSaving;
            // These copies are plain values held by the form, so the GatewayConfig passed in is
            // never written back by this class.
            EnableLonWorksFileSaving = tmpGatewayData.EnableLonWorksFileSaving;
            EnableEWONFileSaving = tmpGatewayData.EnableEWONFileSaving;
            EnableCanRs485FileSaving = tmpGatewayData.EnableCanRs485FileSaving;
            EnableBACnetFileSaving = tmpGatewayData.EnableBACnetFileSaving;
            EnableBACnetEdeFileSaving = tmpGatewayData.EnableBACnetEdeFileSaving;
            EnableWebFileSaving = tmpGatewayData.EnableWebFileSaving;

            // Load checks this value against "IP" only, so any other value, including null,
            // selects the MSTP radio button.
            BacnetTypeOfConnection = tmpGatewayData.BacnetTypeOfConnection;
            BacnetSerialBaudrate = tmpGatewayData.BacnetSerialBaudrate;
            // Load reads this string by position and calls Substring(4, 1), so it needs at least
            // five characters in the "d;p;s" layout.
            BacnetSerialSettings = tmpGatewayData.BacnetSerialSettings;
            BacnetSerialNumberEDE = tmpGatewayData.BacnetSerialNumberEDE;
            SWeWonSelection = tmpGatewayData.SWeWonSelection;

            BacnetEnableMultiUnit = tmpGatewayData.BacnetEnableMultiUnit;
            // The unit list is carried as free text; this form never parses or checks it.
            BacnetUnitList = tmpGatewayData.BacnetUnitList;

            LonWorksEnableMultiUnit = tmpGatewayData.LonWorksEnableMultiUnit;
            LonWorksUnitList = tmpGatewayData.LonWorksUnitList;


            //load the available baudrates in the comboboxes
            comboBaudrate.Items.Clear();
            // Load assigns comboBaudrate.Text directly, so a saved baudrate that is not in this
            // list is still shown as typed.
            comboBaudrate.Items.Add("1200");
            comboBaudrate.Items.Add("2400");
            comboBaudrate.Items.Add("4800");
            comboBaudrate.Items.Add("9600");
            comboBaudrate.Items.Add("19200");
            comboBaudrate.Items.Add("38400");
            comboBaudrate.Items.Add("57600");
            comboBaudrate.Items.Add("115200");

            // The order of these Adds defines SWeWonSelection: index 0 is "6.x" and index 1 is
            // "5.x".
            comboBoxEWonSW.Items.Add("6.x");
            comboBoxEWonSW.Items.Add("5.x");
        }





        /// <summary>
        /// EnableNetBiterFileSaving property. Get/Set the enable or disable checkbox for 
        /// NetBiter file generation
        /// 
        /// Get:
        /// ====
        /// Get the enable or disable checkbox value
        /// 
        /// Set:
        /// ====
        /// Put the value inside the checkbox.
        /// 
        /// </summary>
        public bool EnableNetBiterFileSaving { get; set; }

        /// <summary>
        /// EnableLonWorksFileSaving property. Get/Set the enable or disable checkbox for 
        /// LonWorks file generation
        /// 
        /// Get:
        /// ====
        /// Get the enable or disable checkbox value
        /// 
        /// Set:
        /// ====
        /// Put the value inside the checkbox.
        /// 
        /// </summary>
        public bool EnableLonWorksFileSaving { get; set; }

        /// <summary>
        /// EnableEWONFileSaving property. Get/Set the enable or disable checkbox for 
        /// EWON file generation
        /// 
        /// Get:
        /// ====
        /// Get the enable or disable checkbox value
        /// 
        /// Set:
        /// ====
        /// Put the value inside the checkbox.
        /// 
        /// </summary>
        public bool EnableEWONFileSaving { get; set; }

        /// <summary>
        /// EnableCanRs485FileSaving property. Get/Set the enable or disable checkbox for 
        /// CAN - RS485 file generation
        /// 
        /// Get:
        /// ====
        /// Get the enable or disable checkbox value
        /// 
        /// Set:
        /// ====
        /// Put the value inside the checkbox.
        /// 
        /// </summary>
        public bool EnableCanRs485FileSaving { get; set; }

        /// <summary>
        /// EnableBACnetFileSaving property. Get/Set the enable or disable checkbox for 
        /// Enable BACnet file generation
        /// 
        /// Get:
        /// ====
        /// Get the enable or disable checkbox value
        /// 
        /// Set:
        /// ====
        /// Put the value inside the checkbox.
        /// 
        /// </summary>
        public bool EnableBACnetFileSaving { get; set; }


        /// <summary>
        /// EnableWebFileSaving property. Get/Set the enable or disable checkbox for 
        /// Web File creation
        /// 
        /// Get:
        /// ====
        /// Get the enable or disable checkbox value
        /// 
        /// Set:
        /// ====
        /// Put the value inside the checkbox.
        /// 
        /// </summary>
        public bool EnableWebFileSaving { get; set; }



        /// <summary>
        /// EnableBACnetEdeFileSaving property. Get/Set the enable or disable checkbox for 
        /// Enable BACnet EDE file generation
        /// 
        /// Get:
        /// ====
        /// Get the enable or disable checkbox value
        /// 
        /// Set:
        /// ====
        /// Put the value inside the checkbox.
        /// 
        /// </summary>
        public bool EnableBACnetEdeFileSaving { get; set; }



        /// <summary>
        /// BacnetTypeOfConnection property. Get/Set the type of connection for 
        /// BacnetTypeOfConnection
        /// 
        /// Get:
        /// ====
        /// Get the IP or MSTP value
        /// 
        /// Set:
        /// ====
        /// Put the value IP or MSTP
        /// 
        /// </summary>
        public string BacnetTypeOfConnection { get; set; }


        /// <summary>
        /// BacnetSerialBaudrate property. Get/Set the baudrate for 
        /// BacnetSerialBaudrate
        /// 
        /// Get:
        /// ====
        /// Get the serial baudrate
        /// 
        /// Set:
        /// ====
        /// Put the value baudrate
        /// 
        /// </summary>
        public string BacnetSerialBaudrate { get; set; }


        /// <summary>
        /// BacnetSerialSettings property. Get/Set the serial settings for 
        /// BacnetSerialSettings
        /// 
        /// Get:
        /// ====
        /// Get the serial settings
        /// 
        /// Set:
        /// ====
        /// Put the serial settings
        /// 
        /// </summary>
        public string BacnetSerialSettings { get; set; }


        /// <summary>
        /// BacnetSerialNumberEDE property. Get/Set the serial number for 
        /// BacnetSerialNumberEDE
        /// 
        /// Get:
        /// ====
        /// Get the serial number EDE
        /// 
        /// Set:
        /// ====
        /// Put the serial number EDE
        /// 
        /// </summary>
        public string BacnetSerialNumberEDE { get; set; }


        /// <summary>
        /// SWeWonSelection property. Get/Set the selection of the combobox for 
        /// SWeWonSelection
        /// 
        /// Get:
        /// ====
        /// Get the selection
        /// 
        /// Set:
        /// ====
        /// Put the value of selection
        /// 
        /// </summary>
        public int SWeWonSelection { get; set; }


        /// <summary>
        /// Drives checkBoxMultiUnit on Load, and through its CheckedChanged handler decides whether
        /// txtMultiUnit can be edited.
        /// </summary>
        public bool BacnetEnableMultiUnit { get; set; }


        /// <summary>
        /// Text shown in txtMultiUnit and saved back from it unchanged.
        /// </summary>
        public string BacnetUnitList { get; set; }


        /// <summary>
        /// The LonWorks counterpart of BacnetEnableMultiUnit, bound to checkBoxMultiUnitLW.
        /// </summary>
        public bool LonWorksEnableMultiUnit { get; set; }


        /// <summary>
        /// Text shown in txtMultiUnitLW and saved back from it unchanged.
        /// </summary>
        public string LonWorksUnitList { get; set; }




        /// <summary>
        /// This event handler manages the "form load" event. In this event we load all the
        /// needed values from the properties and put them in the needed fields on the form.
        /// 
        /// </summary>
        private void frmGateway_Load(object sender, EventArgs e)
        {
            //load the netbiter file enable checkbox
            checkNetBiter.Checked = EnableNetBiterFileSaving;

            //load the lonworks file enable checkbox
            checkLonWorks.Checked = EnableLonWorksFileSaving;

            //load the ewon file enable checkbox
            checkEWON.Checked = EnableEWONFileSaving;

            //load the CAN-RS485 file enable checkbox
            checkCanRs485.Checked = EnableCanRs485FileSaving;

            //load the BACnet file enable checkbox
            checkBACnet.Checked = EnableBACnetFileSaving;

            //load the BACnet EDE file enable checkbox
            checkBoxEDEFile.Checked = EnableBACnetEdeFileSaving;


            // Loads the web template file checkbox.
            checkWebFile.Checked = EnableWebFileSaving;



            // The EDE serial number appears as raw text and is validated only on Apply.
            textBoxSerailNumberEDE.Text = BacnetSerialNumberEDE;


            //load the type of connection radiobutton
            if (BacnetTypeOfConnection == "IP")
                radioButtonIP.Checked = true;
            else
                radioButtonMSTP.Checked = true;

            //load the baudrate combobox
            comboBaudrate.Text = BacnetSerialBaudrate;


            comboBoxEWonSW.SelectedIndex = SWeWonSelection;


            //load the serial setting 
            comboDataBits.Text = BacnetSerialSettings.Substring(0, 1); ;
            // The settings string is read by position. Character 0 gives the data bits, 2 gives
            // the parity letter and 4 gives the stop bits, and the separators at 1 and 3 are
            // skipped. For example, "8;E;1" shows 8, Even and 1. Any parity letter other than O or
            // E shows None.
            if (BacnetSerialSettings.Substring(2, 1) == "O")
                comboParity.Text = "Odd";
            else if (BacnetSerialSettings.Substring(2, 1) == "E")
                comboParity.Text = "Even";
            else
                comboParity.Text = "None";
            // Stop bits come from the fifth character, which is the last one in the five-character
            // layout.
            comboStopBits.Text = BacnetSerialSettings.Substring(4, 1);


            //multiple units
            checkBoxMultiUnit.Checked = BacnetEnableMultiUnit;
            // Setting Checked above raises CheckedChanged when the value becomes true, which
            // enables this text box. The designer starts the box disabled, so with false the list
            // is filled but greyed out.
            txtMultiUnit.Text = BacnetUnitList;


            // Like the BACnet pair, a true value enables txtMultiUnitLW through
            // checkBoxMultiUnitLW_CheckedChanged.
            checkBoxMultiUnitLW.Checked = LonWorksEnableMultiUnit;
            txtMultiUnitLW.Text = LonWorksUnitList;

        } //EndOf: frmGateway_Load


        /// <summary>
        /// This event handler manages the "Apply" button click. The needed functionality is
        /// to store the new value of the box in the property that is returned to the call method
        /// and hence return to the main UI.
        /// 
        /// </summary>
        private void buttonApply_Click(object sender, EventArgs e)
        {
            //save in properties for use in main gui
            EnableNetBiterFileSaving = checkNetBiter.Checked;

            //save in properties for use in main gui
            EnableLonWorksFileSaving = checkLonWorks.Checked;

            //save in properties for use in main gui
            EnableEWONFileSaving = checkEWON.Checked;

            //save in properties for use in main gui
            EnableCanRs485FileSaving = checkCanRs485.Checked;

            //save in properties for use in main gui
            EnableBACnetFileSaving = checkBACnet.Checked;

            //save in properties for use in main gui
            EnableBACnetEdeFileSaving = checkBoxEDEFile.Checked;

            // The checkbox properties are written before any validation runs.
            EnableWebFileSaving = checkWebFile.Checked;

            // The serial number and the eWon index are stored before the check below. If that
            // check rejects the input and the dialog stays open, these properties already hold the
            // edited values while the later ones still hold the earlier ones.
            BacnetSerialNumberEDE = textBoxSerailNumberEDE.Text;

            // Stores 0 for "6.x", 1 for "5.x", or -1 when no list item is selected.
            SWeWonSelection = comboBoxEWonSW.SelectedIndex;

            // The serial number is validated only while the EDE file is enabled. int.TryParse
            // accepts "12345" but rejects "12A", empty text and values outside the Int32 range. On
            // rejection the method returns before DialogResult is set, so the dialog stays open
            // for correction.
            if (checkBoxEDEFile.Checked)
            {
                string val = textBoxSerailNumberEDE.Text.ToString();
                int _val;
                bool ret = int.TryParse(val, out _val);
                if (!ret)
                {
                    MessageBox.Show("SN Value not correct - use only number");
                    return;
                }
            } 

            string temp;

            // This mirrors the Load check, producing exactly "IP" or "MSTP".
            if (radioButtonIP.Checked)
                BacnetTypeOfConnection = "IP";
            else
                BacnetTypeOfConnection = "MSTP";

            //save in properties for use in main gui
            BacnetSerialBaudrate = comboBaudrate.Text;

            //make the serial settings property
            temp = comboDataBits.Text + ";";
            // Builds the same positional string that Load parses. For example, 8 data bits, None
            // and 1 stop bit give "8;N;1". The parity name is mapped back to its single letter N,
            // O or E.
            if (comboParity.Text == "None")
                temp = temp + "N";
            else if (comboParity.Text == "Odd")
                temp = temp + "O";
            else if (comboParity.Text == "Even")
                temp = temp + "E";
            temp = temp + ";" + comboStopBits.Text;

            // The assembled string replaces the previous serial settings in full.
            BacnetSerialSettings = temp;

            // The unit lists are saved even when multi-unit is unchecked, so earlier text survives
            // being switched off and on.
            BacnetEnableMultiUnit = checkBoxMultiUnit.Checked;
            BacnetUnitList = txtMultiUnit.Text;

            LonWorksEnableMultiUnit = checkBoxMultiUnitLW.Checked;
            LonWorksUnitList = txtMultiUnitLW.Text;

            // Setting DialogResult to OK is what tells the caller, through ShowDialog's return
            // value, that the properties hold applied values.
            this.DialogResult = DialogResult.OK;
            Close(); //close the form
        } //EndOf: ButtonApply_Click





        /// <summary>
        /// This event handler manages the "Cancel" button click. The needed functionality is
        /// to cancel the whole thing and close the form. Here we do not store anything.
        /// 
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            //close the form
            this.DialogResult = DialogResult.Cancel;
            // No property is changed here, so a caller that checks for OK reads nothing from a
            // cancelled dialog.
            Close(); //close the form
        } //EndOf: ButtonCancel_Click

        /// <summary>
        /// Keeps txtMultiUnit editable only while multi-unit BACnet is checked. The handler runs on
        /// user clicks and on the Checked assignment in Load.
        /// </summary>
        private void checkBoxMultiUnit_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxMultiUnit.Checked)
                txtMultiUnit.Enabled = true;
            else
                txtMultiUnit.Enabled = false;
        }

        /// <summary>
        /// Does the same for the LonWorks unit list text box.
        /// </summary>
        private void checkBoxMultiUnitLW_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxMultiUnitLW.Checked)
                txtMultiUnitLW.Enabled = true;
            else
                txtMultiUnitLW.Enabled = false;
        }

        /// <summary>
        /// Opens frmBACnetEDE seeded with the current serial text. Only an OK result replaces the
        /// text, with that dialog's BacnetEDESerialNumber. The property itself is updated only when
        /// Apply runs.
        /// </summary>
        private void cmdCalculate_Click(object sender, EventArgs e)
        {
            frmBACnetEDE dlgBACnetEDE = new frmBACnetEDE(textBoxSerailNumberEDE.Text.ToString());
            DialogResult result = dlgBACnetEDE.ShowDialog(this);
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                textBoxSerailNumberEDE.Text = dlgBACnetEDE.BacnetEDESerialNumber.ToString(); ;
            }
        }

    } //End of class
} //End of namespace
