/*
 * Shows the details of one cloud manufacturer component in a horizontal layout, titled with the
 * component's summary, and hides the update button so the only action is closing.
 */
using System;
using System.Windows.Forms;

using Alnevio.Platform.Core;
using Alnevio.Platform.Cloud;
using Alnevio.Platform.WinUI;

namespace Alnevio.Application.Altium
{
    public class CloudComponentDetailsDialog : AlnevioDialog<AtomicObject>
    {
        private readonly CloudComponentDetails cloudComponentDetails = new CloudComponentDetails();

        /// <summary>
        /// The component must be non-null, because its SummaryInformation is read for the title;
        /// the details control is initialised, laid out and then populated, in that order.
        /// </summary>
        public CloudComponentDetailsDialog(CloudManufacturerComponentObject cloudManufacturerComponentObject)
        {
            SizeRelativeRestorePreviousSize(100, 100);

            Text = cloudManufacturerComponentObject.SummaryInformation();

            updateButton.Visible = false;

            cloudComponentDetails.Dock = DockStyle.Fill;
            controlHostPanel.Controls.Add(cloudComponentDetails);

            // Initialise
            cloudComponentDetails.Initialise(false);

            // Configure layout
            cloudComponentDetails.ConfigureLayout(CloudComponentDetails.E_Layout.layout_horizontal);

            // Populate
            cloudComponentDetails.PopulateSelectedTab(cloudManufacturerComponentObject);
        }

        protected override void cancelButton_Click(object sender, EventArgs e)
        {
            // Closes without setting a DialogResult.
            Close();
        }
    }
}
