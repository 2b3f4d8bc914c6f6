/*
 * Shows the properties of one cloud object in a scrolling panel, which holds an instruction label
 * and two property renderers: one for historical supplier component objects and one for lifecycle
 * indicator objects. The constructor builds both renderers and adds their panels. PopulateControl
 * picks a renderer by the object's runtime type, shows that renderer's panel, hides the other and
 * fills it. HideComponentProperties hides both renderers and shows the label with the given text.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Alnevio.Platform.Cloud;
using Alnevio.Platform.WinUI;


namespace Alnevio.Application.Altium
{
    public partial class CloudHistoricalComponentProperties : AlnevioUserControl
    {
        public CloudHistoricalComponentProperties()
        {
            InitializeComponent();

            // In design mode the constructor returns before the renderers are created, so both
            // renderer fields stay null and neither public method may be called.
            if (WinUIGlobalLibrary.InDesignMode())
            {
                return;
            }

            // The label fills componentPanel and centres its text, so the instruction takes up the
            // whole area whenever both renderer panels are hidden.
            instructionLabel.Dock = DockStyle.Fill;
            instructionLabel.TextAlign = ContentAlignment.MiddleCenter;
            componentPanel.Controls.Add(instructionLabel);

            // Each renderer is built from its object type's static rendition and validator.
            cloudHistoricalSupplierComponentPropertiesUI =
                new AtomicObjectProperties<Alnevio.Platform.Core.AtomicObject>(
                    CloudHistoricalSupplierComponentObject.dataSourceRendition,
                    CloudHistoricalSupplierComponentObject.dataSourceValidator);
            cloudManufacturerComponentLifecyclePropertiesUI =
                new AtomicObjectProperties<Alnevio.Platform.Core.AtomicObject>(
                    CloudLifecycleIndicatorObject.dataSourceRendition,
                    CloudLifecycleIndicatorObject.dataSourceValidator);

            componentPanel.Controls.Add(cloudHistoricalSupplierComponentPropertiesUI.controlRenderPanel);
            componentPanel.Controls.Add(cloudManufacturerComponentLifecyclePropertiesUI.controlRenderPanel);
        }

        /// <summary>
        /// Holds the object most recently passed to PopulateControl, and is null until then.
        /// </summary>
        Alnevio.Platform.Core.AtomicObject atomicObject;

        /// <summary>
        /// Refers to whichever renderer PopulateControl last made visible, and changes only when
        /// one of its two type branches matches.
        /// </summary>
        AtomicObjectProperties<Alnevio.Platform.Core.AtomicObject> cloudComponentPropertiesUI;
        AtomicObjectProperties<Alnevio.Platform.Core.AtomicObject> cloudHistoricalSupplierComponentPropertiesUI;
        AtomicObjectProperties<Alnevio.Platform.Core.AtomicObject> cloudManufacturerComponentLifecyclePropertiesUI;

        Label instructionLabel = new Label();

        /// <summary>
        /// With the default empty text, the label is shown blank.
        /// </summary>
        public void HideComponentProperties(string instructionText = "")
        {
            cloudHistoricalSupplierComponentPropertiesUI.controlRenderPanel.Visible = false;
            cloudManufacturerComponentLifecyclePropertiesUI.controlRenderPanel.Visible = false;

            instructionLabel.Show();
            instructionLabel.Text = instructionText;
        }

        public void PopulateControl(Alnevio.Platform.Core.AtomicObject initAtomicObject)
        {
            atomicObject = initAtomicObject;

            // A null argument throws here, after the field has already been set to null.
            var propertiesType = atomicObject.GetType();

            instructionLabel.Hide();

            // The types are compared exactly, so a subclass of either type matches neither branch.
            // In that case the label stays hidden and both renderer panels keep their earlier
            // visibility.
            if (propertiesType == typeof(CloudLifecycleIndicatorObject))
            {
                cloudManufacturerComponentLifecyclePropertiesUI.controlRenderPanel.Visible = true;
                cloudComponentPropertiesUI = cloudManufacturerComponentLifecyclePropertiesUI;

                cloudHistoricalSupplierComponentPropertiesUI.controlRenderPanel.Visible = false;

                // The renderer takes a list, so the single object is wrapped in a one-element
                // list. The cast matches the exact type checked just above.
                cloudManufacturerComponentLifecyclePropertiesUI.PopulateControlsThreadSafe(new List<CloudLifecycleIndicatorObject>() { (CloudLifecycleIndicatorObject)atomicObject });
            }
            else if (propertiesType == typeof(CloudHistoricalSupplierComponentObject))
            {
                cloudHistoricalSupplierComponentPropertiesUI.controlRenderPanel.Visible = true;
                cloudComponentPropertiesUI = cloudHistoricalSupplierComponentPropertiesUI;

                cloudManufacturerComponentLifecyclePropertiesUI.controlRenderPanel.Visible = false;

                cloudHistoricalSupplierComponentPropertiesUI.PopulateControlsThreadSafe(new List<CloudHistoricalSupplierComponentObject>() { (CloudHistoricalSupplierComponentObject)atomicObject });
            }
        }
    }
}
