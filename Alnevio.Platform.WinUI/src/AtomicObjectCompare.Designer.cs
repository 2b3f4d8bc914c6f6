namespace Alnevio.Platform.WinUI
{
    partial class AtomicObjectCompare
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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.objectCompareGrouper = new Nevron.UI.WinForm.Controls.NGrouper();
            this.objectCompareContentPanel = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.objectCompareGrouper)).BeginInit();
            this.objectCompareGrouper.SuspendLayout();
            this.SuspendLayout();
            // 
            // objectCompareGrouper
            // 
            this.objectCompareGrouper.BackColor = System.Drawing.Color.White;
            this.objectCompareGrouper.Controls.Add(this.objectCompareContentPanel);
            this.objectCompareGrouper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.objectCompareGrouper.FillInfo.Color = System.Drawing.Color.FromArgb(255, 255, 255);
            this.objectCompareGrouper.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Gradient;
            this.objectCompareGrouper.FillInfo.HatchStyle = System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal;
            this.objectCompareGrouper.FillInfo.SigmaFocus = 1F;
            this.objectCompareGrouper.FillInfo.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            this.objectCompareGrouper.FillInfo.TextureMode = Nevron.UI.WinForm.Controls.TextureMode.Stretch;
            this.objectCompareGrouper.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.objectCompareGrouper.FooterItem.ContentAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.objectCompareGrouper.FooterItem.Enabled = false;
            this.objectCompareGrouper.FooterItem.Text = "Footer";
            this.objectCompareGrouper.FooterItem.Visible = false;
            this.objectCompareGrouper.HeaderFillInfo.Color = System.Drawing.Color.FromArgb(255, 255, 255);
            this.objectCompareGrouper.HeaderFillInfo.Gradient1 = System.Drawing.Color.FromArgb(255, 255, 255);
            this.objectCompareGrouper.HeaderFillInfo.Gradient2 = System.Drawing.Color.FromArgb(225, 225, 225);
            this.objectCompareGrouper.HeaderFillInfo.GradientAngle = 0F;
            this.objectCompareGrouper.HeaderItem.ImageSize = new Nevron.GraphicsCore.NSize(24, 24);
            this.objectCompareGrouper.HeaderItem.Padding = new Nevron.UI.NPadding(4, 5, 7, 4);
            this.objectCompareGrouper.HeaderItem.Style.FontInfo = new Nevron.UI.NThemeFontInfo("Tahoma", 8.25F, Nevron.GraphicsCore.FontStyleEx.Bold);
            this.objectCompareGrouper.HeaderItem.Style.TextFillStyle = new Nevron.GraphicsCore.NColorFillStyle(new Nevron.GraphicsCore.NArgbColor(((byte)(255)), ((byte)(0)), ((byte)(0)), ((byte)(0))));
            this.objectCompareGrouper.HeaderItem.Style.TextRenderMode = Nevron.UI.TextRenderMode.Default;
            this.objectCompareGrouper.HeaderItem.Text = "Comparison";
            this.objectCompareGrouper.HeaderStrokeInfo.Draw = false;
            this.objectCompareGrouper.Location = new System.Drawing.Point(0, 0);
            this.objectCompareGrouper.Name = "objectCompareGrouper";
            this.objectCompareGrouper.PaletteInheritance = Nevron.UI.WinForm.Controls.PaletteInheritance.None;
            this.objectCompareGrouper.ShadowInfo.Draw = false;
            this.objectCompareGrouper.ShadowInfo.OffsetX = 0;
            this.objectCompareGrouper.ShadowInfo.OffsetY = 0;
            this.objectCompareGrouper.ShadowInfo.Style = Nevron.UI.WinForm.Controls.ShadowStyle.Solid;
            this.objectCompareGrouper.Size = new System.Drawing.Size(500, 400);
            this.objectCompareGrouper.StrokeInfo.Draw = false;
            this.objectCompareGrouper.TabIndex = 95;
            this.objectCompareGrouper.Text = "nGrouper1";
            // 
            // objectCompareContentPanel
            // 
            this.objectCompareContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.objectCompareContentPanel.Location = new System.Drawing.Point(0, 25);
            this.objectCompareContentPanel.Name = "objectCompareContentPanel";
            this.objectCompareContentPanel.Padding = new System.Windows.Forms.Padding(5);
            this.objectCompareContentPanel.Size = new System.Drawing.Size(501, 376);
            this.objectCompareContentPanel.TabIndex = 0;
            // 
            // AtomicObjectCompare
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.objectCompareGrouper);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "AtomicObjectCompare";
            this.Size = new System.Drawing.Size(500, 400);
            ((System.ComponentModel.ISupportInitialize)(this.objectCompareGrouper)).EndInit();
            this.objectCompareGrouper.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private Nevron.UI.WinForm.Controls.NGrouper objectCompareGrouper;
        private System.Windows.Forms.Panel objectCompareContentPanel;
    }
}
