/*
 * Shows the technical properties of a manufacturer component, or an instruction label when nothing
 * is shown. The constructor builds a properties panel from the manufacturer component rendition
 * and validator, puts it and the label in technicalPanel, then clears. PopulateControl ignores
 * repeat calls with the same object reference and fills the panel only for types derived from
 * CloudManufacturerComponentObject. ClearControl hides the panel and resets the remembered object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Nevron.GraphicsCore;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;


using Alnevio.Platform.WinUI;
using Alnevio.Platform.Cloud;
using Alnevio.Platform.Core;
using Alnevio.Platform.Resources;

namespace Alnevio.Application.Altium
{
    public class CloudTechnicalDetailsProperties : AlnevioUserControl
    {
        private AtomicObjectProperties<AtomicObject> technicalInformationPropertiesUI;

        /// <summary>
        /// The object currently shown, compared by reference to skip redundant repopulation.
        /// </summary>
        private AtomicObject atomicObject;
        private Label instructionLabel = new Label();

        public CloudTechnicalDetailsProperties()
        {
            InitializeComponent();

            if (WinUIGlobalLibrary.InDesignMode() == true)
            {
                return;
            }

            this.technicalPanel.Resize += technicalPanel_Resize;

            instructionLabel.Dock = DockStyle.Fill;
            instructionLabel.TextAlign = ContentAlignment.MiddleCenter;
            this.technicalPanel.Controls.Add(instructionLabel);

            List<DataSourceRendition> cloudManufacturerComponentObjectRendition = CoreExtensions.CreateNewDataSourceRendition(CloudManufacturerComponentObject.dataSourceRendition);
            this.technicalInformationPropertiesUI = new AtomicObjectProperties<AtomicObject>(cloudManufacturerComponentObjectRendition, CloudManufacturerComponentObject.dataSourceValidator, null, false);
            this.technicalPanel.Controls.Add(this.technicalInformationPropertiesUI.controlRenderPanel);

            // Starts with the properties hidden and an empty instruction label.
            ClearControl();
        }

        /// <summary>
        /// Resetting atomicObject makes the next PopulateControl refill the panel, even with the
        /// same object.
        /// </summary>
        public void ClearControl(String instructionText = "")
        {
            this.technicalInformationPropertiesUI.controlRenderPanel.Visible = false;
            this.atomicObject = null;
            this.instructionLabel.Show();
            this.instructionLabel.Text = instructionText;
        }

        /// <summary>
        /// For a type not derived from CloudManufacturerComponentObject, the label is hidden and
        /// the properties panel keeps its previous visibility and contents.
        /// </summary>
        public void PopulateControl(AtomicObject initAtomicObject, bool showAsyncLoadInstruction = false)
        {
            if (this.atomicObject != initAtomicObject)
            {
                this.atomicObject = initAtomicObject;
                Type atomicObjectType = atomicObject.GetType();

                this.instructionLabel.Hide();

                if (atomicObjectType.IsTypeDerivedFromType(typeof(CloudManufacturerComponentObject)) == true)
                {
                    this.technicalInformationPropertiesUI.controlRenderPanel.Visible = true;
                    this.technicalInformationPropertiesUI.PopulateControlsThreadSafe(new List<CloudManufacturerComponentObject>() { (CloudManufacturerComponentObject)this.atomicObject }, false, false, showAsyncLoadInstruction);

                    // remove the load instruction that appears while the asynchronous web data is being retrieved
                    ClearPopulateInstruction(true);
                }
            }
        }

        public void ResizeControl()
        {
            // Resizing follows technicalPanel, because its Resize event calls this method.
            this.technicalInformationPropertiesUI.ResizeUserControl(false);
        }

        private void technicalPanel_Resize(object sender, EventArgs e)
        {
            ResizeControl();
        }

        #region Component Designer generated code

        //Required by the Windows Form Designer
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.technicalPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // technicalPanel
            // 
            this.technicalPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.technicalPanel.AutoScroll = true;
            this.technicalPanel.Location = new System.Drawing.Point(6, 4);
            this.technicalPanel.Name = "technicalPanel";
            this.technicalPanel.Size = new System.Drawing.Size(349, 413);
            this.technicalPanel.TabIndex = 54;
            // 
            // CloudTechnicalDetailsProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.technicalPanel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "CloudTechnicalDetailsProperties";
            this.Size = new System.Drawing.Size(360, 420);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel technicalPanel;

        #endregion
    }
}
