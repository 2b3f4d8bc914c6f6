/*
 * Shows the design-sync properties of one design project and lets the user commit them. Initialise
 * must be called before the dialog is shown, because OnShown populates the properties control from
 * the project and read-only flag stored there. Update commits the settings through the control and
 * returns OK only when at least one analysed component with a selected part has parameter sync to
 * the design enabled. In every other case the dialog stays open.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using Alnevio.Platform.Core;
using Alnevio.Platform.Analyser;
using Alnevio.Platform.WinUI;

namespace Alnevio.Application.Altium
{
    public class DesignUpdateDialog : AlnevioDialog<AtomicObject>
    {
        DesignProjectModelObject designProjectModelObject;
        bool readOnly;

        DesignUpdateProperties designUpdateProperties = new DesignUpdateProperties();
        DesignProjectLibrary altiumDesignerLibrary = new DesignProjectLibrary();

        string currentTask = string.Empty;
      
        public DesignUpdateDialog()
        {
            SizeRelativeRestorePreviousSize(100, 100);

            Text = "Design Update";
            updateButton.Text = "Update";

            designUpdateProperties.Dock = DockStyle.Fill;
            controlHostPanel.Controls.Add(designUpdateProperties);
        }

        /// <summary>
        /// Always returns true; in read-only mode the update and extra buttons are hidden, so the
        /// user can only view the settings.
        /// </summary>
        internal bool Initialise( DesignProjectModelObject initDesignProjectModelObject, bool initReadOnly)
        {
            designProjectModelObject = initDesignProjectModelObject;
            readOnly = initReadOnly;

            if (readOnly == true)
            {
                updateButton.Visible = false;
                extraButton.Visible = false;
            }

            return true;
        }
            
        public void Populate()
        {
            designUpdateProperties.Populate(designProjectModelObject, readOnly);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            Populate();
        }
        
        protected override void updateButton_Click(object sender, EventArgs e)
        {
            try
            {
                // If the properties control reports that the configuration was not applied, the
                // dialog stays open for the user to correct it.
                if (designUpdateProperties.UpdateDesignSyncConfiguration() == false)
                {
                    return;
                }

                // The Where step drops analysis objects with no selected component so that Any
                // never dereferences null. Example: with three objects whose selections are null,
                // sync-off and sync-on, the third makes the result OK. If none has sync enabled,
                // no DialogResult is set and the dialog stays open.
                if (designProjectModelObject.CloudManufacturerComponentAnalysisObjects.Where(x => x.SelectedCloudManufacturerComponentObject != null).Any(x => x.SelectedCloudManufacturerComponentObject.enableParameterSyncToDesign))
                {
                    DialogResult = DialogResult.OK;
                }

             }
            catch (Exception e1)
            {
                // Any exception is reported and the dialog stays open with no result.
                CoreGlobalLibrary.ReportException(e1);
            }
        }
    }
}
