using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Alnevio.Platform.WinUI;

using Nevron.UI.WinForm.Controls;

namespace Alnevio.Application.Altium
{
    partial class CloudECADPropertiesVertical
    {
        private IContainer components;

        private Panel topPanel;
        private NGrouper symbolGrouper;
        private Panel symbolPanel;
        internal AlnevioPictureBox symbolPictureBox;

        protected NSplitter compNavSplitter;

        private Panel midPanel;
        private NGrouper footprintGrouper;
        private Panel footprintPanel;
        internal AlnevioPictureBox footprintPictureBox;

        protected NSplitter nSplitter1;

        private Panel panel1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.topPanel = new System.Windows.Forms.Panel();
            this.symbolGrouper = new Nevron.UI.WinForm.Controls.NGrouper();
            this.symbolPanel = new System.Windows.Forms.Panel();
            this.symbolPictureBox = new Alnevio.Platform.WinUI.AlnevioPictureBox();
            this.compNavSplitter = new Nevron.UI.WinForm.Controls.NSplitter();
            this.midPanel = new System.Windows.Forms.Panel();
            this.footprintGrouper = new Nevron.UI.WinForm.Controls.NGrouper();
            this.footprintPanel = new System.Windows.Forms.Panel();
            this.footprintPictureBox = new Alnevio.Platform.WinUI.AlnevioPictureBox();
            this.nSplitter1 = new Nevron.UI.WinForm.Controls.NSplitter();
            this.panel1 = new System.Windows.Forms.Panel();
            this.topPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.symbolGrouper)).BeginInit();
            this.symbolGrouper.SuspendLayout();
            this.symbolPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.symbolPictureBox)).BeginInit();
            this.midPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.footprintGrouper)).BeginInit();
            this.footprintGrouper.SuspendLayout();
            this.footprintPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.footprintPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // topPanel
            // 
            this.topPanel.BackColor = System.Drawing.Color.White;
            this.topPanel.Controls.Add(this.symbolGrouper);
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Padding = new System.Windows.Forms.Padding(5);
            this.topPanel.Size = new System.Drawing.Size(400, 400);
            this.topPanel.TabIndex = 1;
            // 
            // symbolGrouper
            // 
            this.symbolGrouper.BackColor = System.Drawing.Color.White;
            this.symbolGrouper.Controls.Add(this.symbolPanel);
            this.symbolGrouper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.symbolGrouper.FillInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.symbolGrouper.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Solid;
            this.symbolGrouper.FillInfo.HatchStyle = System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal;
            this.symbolGrouper.FillInfo.SigmaFocus = 1F;
            this.symbolGrouper.FillInfo.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            this.symbolGrouper.FillInfo.TextureMode = Nevron.UI.WinForm.Controls.TextureMode.Tiled;
            this.symbolGrouper.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.symbolGrouper.FooterItem.ContentAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.symbolGrouper.FooterItem.Enabled = false;
            this.symbolGrouper.FooterItem.Text = "Footer";
            this.symbolGrouper.FooterItem.Visible = false;
            this.symbolGrouper.HeaderFillInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.symbolGrouper.HeaderFillInfo.Gradient1 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.symbolGrouper.HeaderFillInfo.Gradient2 = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
            this.symbolGrouper.HeaderFillInfo.GradientAngle = 0F;
            this.symbolGrouper.HeaderItem.ImageSize = new Nevron.GraphicsCore.NSize(24, 24);
            this.symbolGrouper.HeaderItem.Padding = new Nevron.UI.NPadding(4, 5, 7, 4);
            this.symbolGrouper.HeaderItem.Style.FontInfo = new Nevron.UI.NThemeFontInfo("Tahoma", 8.25F, Nevron.GraphicsCore.FontStyleEx.Bold);
            this.symbolGrouper.HeaderItem.Style.TextFillStyle = new Nevron.GraphicsCore.NColorFillStyle(((Nevron.GraphicsCore.NColor)(new Nevron.GraphicsCore.NArgbColor(((byte)(255)), ((byte)(0)), ((byte)(0)), ((byte)(0))))));
            this.symbolGrouper.HeaderItem.Style.TextRenderMode = Nevron.UI.TextRenderMode.Flat;
            this.symbolGrouper.HeaderItem.Text = "Symbol";
            this.symbolGrouper.HeaderStrokeInfo.Draw = false;
            this.symbolGrouper.Location = new System.Drawing.Point(5, 5);
            this.symbolGrouper.Name = "symbolGrouper";
            this.symbolGrouper.PaletteInheritance = Nevron.UI.WinForm.Controls.PaletteInheritance.Inherit;
            this.symbolGrouper.ShadowInfo.Draw = false;
            this.symbolGrouper.ShadowInfo.OffsetX = 0;
            this.symbolGrouper.ShadowInfo.OffsetY = 0;
            this.symbolGrouper.ShadowInfo.Style = Nevron.UI.WinForm.Controls.ShadowStyle.Flat;
            this.symbolGrouper.Size = new System.Drawing.Size(390, 390);
            this.symbolGrouper.StrokeInfo.Draw = false;
            this.symbolGrouper.TabIndex = 90;
            this.symbolGrouper.Text = "nGrouper1";
            // 
            // symbolPanel
            // 
            this.symbolPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.symbolPanel.Controls.Add(this.symbolPictureBox);
            this.symbolPanel.ForeColor = System.Drawing.Color.Black;
            this.symbolPanel.Location = new System.Drawing.Point(0, 30);
            this.symbolPanel.Name = "symbolPanel";
            this.symbolPanel.Size = new System.Drawing.Size(388, 357);
            this.symbolPanel.TabIndex = 0;
            // 
            // symbolPictureBox
            // 
            this.symbolPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.symbolPictureBox.Location = new System.Drawing.Point(0, 0);
            this.symbolPictureBox.Name = "symbolPictureBox";
            this.symbolPictureBox.Size = new System.Drawing.Size(388, 357);
            this.symbolPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.symbolPictureBox.TabIndex = 0;
            this.symbolPictureBox.TabStop = false;
            // 
            // compNavSplitter
            // 
            this.compNavSplitter.Dock = System.Windows.Forms.DockStyle.Top;
            this.compNavSplitter.GripperStyle = Nevron.UI.GripperStyle.Text;
            this.compNavSplitter.Location = new System.Drawing.Point(0, 400);
            this.compNavSplitter.MinimumSize = new System.Drawing.Size(34, 5);
            this.compNavSplitter.Name = "compNavSplitter";
            this.compNavSplitter.Size = new System.Drawing.Size(400, 5);
            this.compNavSplitter.TabIndex = 91;
            this.compNavSplitter.TabStop = false;
            // 
            // midPanel
            // 
            this.midPanel.BackColor = System.Drawing.Color.White;
            this.midPanel.Controls.Add(this.footprintGrouper);
            this.midPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.midPanel.Location = new System.Drawing.Point(0, 405);
            this.midPanel.Name = "midPanel";
            this.midPanel.Padding = new System.Windows.Forms.Padding(5);
            this.midPanel.Size = new System.Drawing.Size(400, 400);
            this.midPanel.TabIndex = 92;
            // 
            // footprintGrouper
            // 
            this.footprintGrouper.BackColor = System.Drawing.Color.White;
            this.footprintGrouper.Controls.Add(this.footprintPanel);
            this.footprintGrouper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.footprintGrouper.FillInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.footprintGrouper.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Solid;
            this.footprintGrouper.FillInfo.HatchStyle = System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal;
            this.footprintGrouper.FillInfo.SigmaFocus = 1F;
            this.footprintGrouper.FillInfo.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            this.footprintGrouper.FillInfo.TextureMode = Nevron.UI.WinForm.Controls.TextureMode.Tiled;
            this.footprintGrouper.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.footprintGrouper.FooterItem.ContentAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.footprintGrouper.FooterItem.Enabled = false;
            this.footprintGrouper.FooterItem.Text = "Footer";
            this.footprintGrouper.FooterItem.Visible = false;
            this.footprintGrouper.HeaderFillInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.footprintGrouper.HeaderFillInfo.Gradient1 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.footprintGrouper.HeaderFillInfo.Gradient2 = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
            this.footprintGrouper.HeaderFillInfo.GradientAngle = 0F;
            this.footprintGrouper.HeaderItem.ImageSize = new Nevron.GraphicsCore.NSize(24, 24);
            this.footprintGrouper.HeaderItem.Padding = new Nevron.UI.NPadding(4, 5, 7, 4);
            this.footprintGrouper.HeaderItem.Style.FontInfo = new Nevron.UI.NThemeFontInfo("Tahoma", 8.25F, Nevron.GraphicsCore.FontStyleEx.Bold);
            this.footprintGrouper.HeaderItem.Style.TextFillStyle = new Nevron.GraphicsCore.NColorFillStyle(((Nevron.GraphicsCore.NColor)(new Nevron.GraphicsCore.NArgbColor(((byte)(255)), ((byte)(0)), ((byte)(0)), ((byte)(0))))));
            this.footprintGrouper.HeaderItem.Style.TextRenderMode = Nevron.UI.TextRenderMode.Flat;
            this.footprintGrouper.HeaderItem.Text = "Footprint";
            this.footprintGrouper.HeaderStrokeInfo.Draw = false;
            this.footprintGrouper.Location = new System.Drawing.Point(5, 5);
            this.footprintGrouper.Name = "footprintGrouper";
            this.footprintGrouper.PaletteInheritance = Nevron.UI.WinForm.Controls.PaletteInheritance.Inherit;
            this.footprintGrouper.ShadowInfo.Draw = false;
            this.footprintGrouper.ShadowInfo.OffsetX = 0;
            this.footprintGrouper.ShadowInfo.OffsetY = 0;
            this.footprintGrouper.ShadowInfo.Style = Nevron.UI.WinForm.Controls.ShadowStyle.Flat;
            this.footprintGrouper.Size = new System.Drawing.Size(390, 390);
            this.footprintGrouper.StrokeInfo.Draw = false;
            this.footprintGrouper.TabIndex = 90;
            this.footprintGrouper.Text = "nGrouper1";
            // 
            // footprintPanel
            // 
            this.footprintPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.footprintPanel.Controls.Add(this.footprintPictureBox);
            this.footprintPanel.ForeColor = System.Drawing.Color.Black;
            this.footprintPanel.Location = new System.Drawing.Point(0, 30);
            this.footprintPanel.Name = "footprintPanel";
            this.footprintPanel.Size = new System.Drawing.Size(388, 357);
            this.footprintPanel.TabIndex = 0;
            // 
            // footprintPictureBox
            // 
            this.footprintPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.footprintPictureBox.Location = new System.Drawing.Point(0, 0);
            this.footprintPictureBox.Name = "footprintPictureBox";
            this.footprintPictureBox.Size = new System.Drawing.Size(388, 357);
            this.footprintPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.footprintPictureBox.TabIndex = 1;
            this.footprintPictureBox.TabStop = false;
            // 
            // nSplitter1
            // 
            this.nSplitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.nSplitter1.GripperStyle = Nevron.UI.GripperStyle.Text;
            this.nSplitter1.Location = new System.Drawing.Point(0, 805);
            this.nSplitter1.MinimumSize = new System.Drawing.Size(34, 5);
            this.nSplitter1.Name = "nSplitter1";
            this.nSplitter1.Size = new System.Drawing.Size(400, 5);
            this.nSplitter1.TabIndex = 93;
            this.nSplitter1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 810);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(5);
            this.panel1.Size = new System.Drawing.Size(400, 40);
            this.panel1.TabIndex = 94;
            // 
            // CloudECADPropertiesVertical
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.nSplitter1);
            this.Controls.Add(this.midPanel);
            this.Controls.Add(this.compNavSplitter);
            this.Controls.Add(this.topPanel);
            this.Name = "CloudECADPropertiesVertical";
            this.Size = new System.Drawing.Size(400, 850);
            this.topPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.symbolGrouper)).EndInit();
            this.symbolGrouper.ResumeLayout(false);
            this.symbolPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.symbolPictureBox)).EndInit();
            this.midPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.footprintGrouper)).EndInit();
            this.footprintGrouper.ResumeLayout(false);
            this.footprintPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.footprintPictureBox)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
