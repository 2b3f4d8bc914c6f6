/*
 * Shows a VaultUpdateProperties control for a design project, with the private vault name in the
 * title. Callers must call Initialise before showing the dialog. Initialise stores the project and
 * vault objects only when the private vault connector reports a connection. On show, Populate
 * fills the control only when both objects are stored, so a failed or skipped Initialise leaves it
 * empty. Update runs the base handler and then writes the sync configuration. It sets the OK
 * result only if neither step throws.
 */
using System;
using System.Windows.Forms;
using Alnevio.Platform.Analyser;
using Alnevio.Platform.WinUI;
using Alnevio.Platform.Core;
using Altium.Utilities;
using Altium.Designer;
using Altium.DXP;
using Altium.PCBTools;
using Alnevio.Platform.Resources;

namespace Alnevio.Application.Altium
{
    public class VaultUpdateDialog : AlnevioDialog<AtomicObject>
    {
        //Store off the objects we are updating
        private DesignProjectModelObject designProjectModelObject;
        private VaultModelObject vaultModelObject;

        //Is this a read only verion of the dialog
        private bool readOnly;

        DesignProjectLibrary designProjectLibrary = new DesignProjectLibrary();
        VaultUpdateProperties vaultUpdateProperties = new VaultUpdateProperties();

        string currentTask = string.Empty;

        public VaultUpdateDialog()
        {
            int ratio = 100;

            this.SizeRelativeRestorePreviousSize(ratio, ratio);
            this.Text = "Vault Update: " + AltiumConfigurationManager.PrivateVaultName;

            updateButton.Text = "Update";
            vaultUpdateProperties.Dock = DockStyle.Fill;

            controlHostPanel.Controls.Add(vaultUpdateProperties);
        }
        #region Internal dialog manipulation
        internal bool Initialise(DesignProjectModelObject initDesignProjectModelObject, VaultModelObject initVaultModelObject, bool initReadOnly)
        {
            bool initialised = false;

            // The read-only flag is applied even when the connection check fails and false is
            // returned.
            readOnly = initReadOnly;
            updateButton.Visible = !readOnly;

            if (VaultGlobal.PrivateVaultConnector.IsVaultConnectedAttemptConnect(false, false))
            {
                designProjectModelObject = initDesignProjectModelObject;
                vaultModelObject = initVaultModelObject;

                initialised = true;
            }

            return initialised;
        }

        public void Populate()
        {
            if (designProjectModelObject != null && vaultModelObject != null)
            {
                vaultUpdateProperties.Populate(designProjectModelObject);
            }
        }
        #endregion

        #region Override base events
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // Populating after base.OnShown fills the control once the form is displayed, not
            // during construction.
            Populate();
        }

        protected override void updateButton_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                // If the base handler throws, UpdateVaultSyncConfiguration is skipped and the
                // exception is reported below.
                base.updateButton_Click(sender, e);

                vaultUpdateProperties.UpdateVaultSyncConfiguration();

                // Setting DialogResult closes the form when it was shown modally.
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            catch (Exception ex)
            {
                // No DialogResult is set here, so a failed update leaves the dialog open.
                CoreGlobalLibrary.ReportException(ex);
            }
        }
        #endregion
    }
}
