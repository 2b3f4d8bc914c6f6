using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Alnevio.Platform.WinUI;

using Nevron.UI.WinForm.Controls;

namespace Alnevio.Application.Altium
{
    partial class CloudHistoricalComponentProperties
    {
        private IContainer components;

        private Panel componentPanel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.componentPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // componentPanel
            // 
            this.componentPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.componentPanel.AutoScroll = true;
            this.componentPanel.Location = new System.Drawing.Point(6, 4);
            this.componentPanel.Name = "componentPanel";
            this.componentPanel.Size = new System.Drawing.Size(349, 413);
            this.componentPanel.TabIndex = 56;
            // 
            // CloudHistoricalComponentProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.componentPanel);
            this.Name = "CloudHistoricalComponentProperties";
            this.Size = new System.Drawing.Size(360, 420);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
