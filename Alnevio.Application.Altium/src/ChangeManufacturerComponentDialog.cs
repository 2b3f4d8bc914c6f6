/*
 * Hosts a cloud search navigator with the generics tab removed, and closes with OK as soon as the
 * navigator raises its component-selected event or the update button is pressed. The caller then
 * reads SelectedCloudManufacturerComponentObject, which comes from the navigator's last selection,
 * not from the event argument. The vertical or horizontal panel arrangement is read from
 * AlnevioPreferences through the layout callbacks and saved there immediately when the user
 * changes it.
 */
using System;
using System.Windows.Forms;

using Alnevio.Platform.Core;
using Alnevio.Platform.Cloud;
using Alnevio.Platform.WinUI;

namespace Alnevio.Application.Altium
{
    public class ChangeManufacturerComponentDialog : AlnevioDialog<AtomicObject>
    {
        internal readonly CloudSearchNavigator cloudSearchNavigator = new CloudSearchNavigator(true);

        public ChangeManufacturerComponentDialog()
        {
            Text = "Change Component";

            SizeRelativeRestorePreviousSize(100, 100);

            // Set the browse navigators ..
            cloudSearchNavigator.Dock = DockStyle.Fill;

            // Remove the Generics tab
            cloudSearchNavigator.DisableGenericsTab();

            // Set the Panel Layout Handlers ..
            cloudSearchNavigator.ConfigurePanelLayoutHandlers(GetPanelLayoutConfiguration, SetPanelLayoutConfiguration, null);

            // And add to this host panel
            controlHostPanel.Controls.Add(cloudSearchNavigator);

            // Picking a component ends the dialog straight away, without the user pressing the
            // update button.
            cloudSearchNavigator.componentSelectedEvent += new Action<CloudManufacturerComponentObject>(CloudAdditionalComponentsSelected);
        }

        #region Panel layout event handlers

        private bool GetPanelLayoutConfiguration()
        {
            return AlnevioPreferences.ArrangeChangeComponentPanelsVertically;
        }

        private void SetPanelLayoutConfiguration(bool arrangeVertically)
        {
            // Saved at once, so the arrangement persists even if the dialog is later cancelled.
            AlnevioPreferences.ArrangeChangeComponentPanelsVertically = arrangeVertically;

            AlnevioPreferences.Save();
        }

        #endregion Panel layout event handlers

        private void CloudAdditionalComponentsSelected(CloudManufacturerComponentObject cloudManufacturerComponentObject)
        {
            // Setting DialogResult on a form shown modally closes it, so no Close call is needed;
            // the argument is not used because the caller reads the navigator's last selection.
            DialogResult = DialogResult.OK;
        }

        internal CloudManufacturerComponentObject SelectedCloudManufacturerComponentObject
        {
            get { return cloudSearchNavigator.lastSelectedCloudManufacturerComponentObject; }
        }
      
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
        }

        protected override void cancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        protected override void updateButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // For the Return key, base.ProcessCmdKey is skipped and false is returned, so the form
            // does not handle Return as a command key and it goes on to the focused control.
            if (keyData == Keys.Return)
            {
                return false;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
