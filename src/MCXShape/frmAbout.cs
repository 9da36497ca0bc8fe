/*
 * Shows the program version and, outside design mode, asks frmOne.NewVersionHelper to check for a
 * newer release when the dialog loads or the check button is pressed. The answer arrives through
 * VersionInformationAvailable, which shows a red label that opens the release's information link
 * when clicked.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace MCXShape
{
    public partial class frmAbout : Form
    {
        public frmAbout()
        {
            InitializeComponent();
            labelVer.Text = "Version " + LandeTec.TProgramInfo.GetProgramVersionString();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnCheckNew_Click(object sender, EventArgs e)
        {
            // btnCheckNew starts hidden, so this handler runs only if the button is made visible.
            if(!Program.IsRunningIntoDesign)    // Controllo update
                frmOne.NewVersionHelper.CheckNewVersion(true, VersionInformationAvailable);
        }

        /// <summary>
        /// Callback passed to CheckNewVersion. The label text is chosen from HaveNewVersion, not
        /// from the NotifyNewVer argument.
        /// </summary>
        private void VersionInformationAvailable(bool NotifyNewVer, LandeTec.TWebVersionChecker VersionInfo)
        {
            lblNewVer.Visible = true;
            if (frmOne.NewVersionHelper.HaveNewVersion()) lblNewVer.Text = "New version available: " + VersionInfo.VersionStr;
            else lblNewVer.Text = "This is the latest version";
        }

        private void lblNewVer_Click(object sender, EventArgs e)
        {
            // Opens the link only when a web version exists and its link is not empty.
            // Process.Start passes the URL to the shell, and a failure shows an error message
            // instead of propagating.
            if ((frmOne.NewVersionHelper.GetWebVersion() != null) && !String.IsNullOrEmpty(frmOne.NewVersionHelper.GetWebVersion().MoreInfoUrl))
            {
                try
                {
                    Process.Start(frmOne.NewVersionHelper.GetWebVersion().MoreInfoUrl);
                }
                catch
                {
                    MessageBox.Show("Can not start the browser!", Program.ProgramName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void frmAbout_Load(object sender, EventArgs e)
        {
            if(!Program.IsRunningIntoDesign)    // Controllo update
                frmOne.NewVersionHelper.CheckNewVersion(true, VersionInformationAvailable);
        }
    }
}
