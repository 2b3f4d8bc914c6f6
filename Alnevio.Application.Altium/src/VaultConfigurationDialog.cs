/*
 * Shows a VaultConfiguration control for one design project inside the base dialog's host panel,
 * and relabels the base buttons as OK and Cancel. Cancel closes without saving. OK closes only
 * after the control reports a successful save.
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
    class VaultConfigurationDialog : AlnevioDialog<AtomicObject>
    {
        private VaultConfiguration autoPartNumberConfiguration;

        internal VaultConfigurationDialog(Alnevio.Platform.Analyser.DesignProjectModelObject designProjectModelObject)
        {
            int ratio = 100;

            this.SizeRelativeRestorePreviousSize(ratio, ratio);
            this.Text = "Vault Configuration";

            updateButton.Text = "OK";
            closeButton.Text = "Cancel";

            autoPartNumberConfiguration = new VaultConfiguration(designProjectModelObject);
            // Fill docking stretches the control over the whole host panel as the dialog is
            // resized.
            autoPartNumberConfiguration.Dock = DockStyle.Fill;
            
            controlHostPanel.Controls.Add(autoPartNumberConfiguration);
        }
        #region Override base events
        protected override void cancelButton_Click(System.Object sender, System.EventArgs e)
        {
            this.Close();
        }

        protected override void updateButton_Click(System.Object sender, System.EventArgs e)
        {
            // When SaveChanges returns false the dialog stays open, so the user keeps their edits
            // and can retry.
            if (autoPartNumberConfiguration.SaveChanges())
            {
                this.Close();
            }
        }
        #endregion
    }
}
