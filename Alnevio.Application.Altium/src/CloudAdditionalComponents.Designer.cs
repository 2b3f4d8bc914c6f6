#pragma warning disable CS1591

namespace Alnevio.Application.Altium
{
    partial class CloudAdditionalComponents
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        
        private void InitializeComponent()
        {
            this.additionalComponentsPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // additionalComponentsPanel
            // 
            this.additionalComponentsPanel.BackColor = System.Drawing.Color.White;
            this.additionalComponentsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.additionalComponentsPanel.Location = new System.Drawing.Point(0, 0);
            this.additionalComponentsPanel.Name = "additionalComponentsPanel";
            this.additionalComponentsPanel.Padding = new System.Windows.Forms.Padding(3);
            this.additionalComponentsPanel.Size = new System.Drawing.Size(400, 400);
            this.additionalComponentsPanel.TabIndex = 2;
            // 
            // CloudAdditionalComponents
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.additionalComponentsPanel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "CloudAdditionalComponents";
            this.Size = new System.Drawing.Size(400, 400);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel additionalComponentsPanel;           
    }
}
