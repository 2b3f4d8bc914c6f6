namespace Alnevio.Platform.WinUI
{
    internal partial class AlnevioNavigatorCore
    {
        private System.ComponentModel.IContainer components = null;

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
            this.navigatorGrouper = new AlnevioGrouperSolid();
            this.headerLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.editActiveViews = new System.Windows.Forms.Button();
            this.filterSelectionComboBox = new AlnevioComboBox();
            this.activeFilterLabel = new System.Windows.Forms.Label();
            this.navigatorTitleLabel = new System.Windows.Forms.Label();
            this.viewSelectionComboBox = new AlnevioComboBox();
            this.activeViewLabel = new System.Windows.Forms.Label();
            this.editActiveFilters = new System.Windows.Forms.Button();
            this.treeListPanel = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.navigatorGrouper)).BeginInit();
            this.navigatorGrouper.SuspendLayout();
            this.headerLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // navigatorGrouper
            // 
            this.navigatorGrouper.BackColor = System.Drawing.Color.White;
            this.navigatorGrouper.Controls.Add(this.treeListPanel);
            this.navigatorGrouper.Controls.Add(this.headerLayoutPanel);
            this.navigatorGrouper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.navigatorGrouper.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Gradient;
            this.navigatorGrouper.FillInfo.HatchStyle = System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal;
            this.navigatorGrouper.FillInfo.SigmaFocus = 1F;
            this.navigatorGrouper.FillInfo.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            this.navigatorGrouper.FillInfo.TextureMode = Nevron.UI.WinForm.Controls.TextureMode.Stretch;
            this.navigatorGrouper.FooterItem.ContentAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.navigatorGrouper.FooterItem.Enabled = false;
            this.navigatorGrouper.FooterItem.Text = "Footer";
            this.navigatorGrouper.FooterItem.Visible = false;
            this.navigatorGrouper.HeaderFillInfo.Color = System.Drawing.SystemColors.ControlDarkDark;
            this.navigatorGrouper.HeaderFillInfo.Gradient1 = System.Drawing.Color.FromArgb(221, 221, 221);
            this.navigatorGrouper.HeaderFillInfo.Gradient2 = System.Drawing.Color.FromArgb(221, 221, 221);
            this.navigatorGrouper.HeaderItem.MinimumSize = new Nevron.GraphicsCore.NSize(0, 30);
            this.navigatorGrouper.HeaderItem.Style.TextRenderMode = Nevron.UI.TextRenderMode.Default;
            this.navigatorGrouper.HeaderItem.Text = "";
            this.navigatorGrouper.Location = new System.Drawing.Point(0, 0);
            this.navigatorGrouper.Name = "navigatorGrouper";
            this.navigatorGrouper.Palette.Scheme = Nevron.UI.WinForm.Controls.ColorScheme.Custom;
            this.navigatorGrouper.PaletteInheritance = Nevron.UI.WinForm.Controls.PaletteInheritance.None;
            this.navigatorGrouper.ShadowInfo.Draw = false;
            this.navigatorGrouper.ShadowInfo.OffsetX = 0;
            this.navigatorGrouper.ShadowInfo.OffsetY = 0;
            this.navigatorGrouper.ShadowInfo.Style = Nevron.UI.WinForm.Controls.ShadowStyle.Solid;
            this.navigatorGrouper.Size = new System.Drawing.Size(930, 549);
            this.navigatorGrouper.TabIndex = 78;
            this.navigatorGrouper.Text = "nGrouper1";
            // 
            // headerLayoutPanel
            // 
            this.headerLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.headerLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            this.headerLayoutPanel.ColumnCount = 7;
            this.headerLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.headerLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.headerLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.headerLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.headerLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.headerLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.headerLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.headerLayoutPanel.Controls.Add(this.editActiveViews, 6, 0);
            this.headerLayoutPanel.Controls.Add(this.filterSelectionComboBox, 2, 0);
            this.headerLayoutPanel.Controls.Add(this.activeFilterLabel, 1, 0);
            this.headerLayoutPanel.Controls.Add(this.navigatorTitleLabel, 0, 0);
            this.headerLayoutPanel.Controls.Add(this.viewSelectionComboBox, 5, 0);
            this.headerLayoutPanel.Controls.Add(this.activeViewLabel, 4, 0);
            this.headerLayoutPanel.Controls.Add(this.editActiveFilters, 3, 0);
            this.headerLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.headerLayoutPanel.Name = "headerLayoutPanel";
            this.headerLayoutPanel.RowCount = 1;
            this.headerLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.headerLayoutPanel.Size = new System.Drawing.Size(930, 30);
            this.headerLayoutPanel.TabIndex = 3;
            // 
            // editActiveViews
            // 
            this.editActiveViews.BackColor = System.Drawing.Color.Transparent;
            this.editActiveViews.FlatAppearance.BorderColor = System.Drawing.Color.DarkGray;
            this.editActiveViews.FlatAppearance.BorderSize = 0;
            this.editActiveViews.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.editActiveViews.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.InactiveCaption;
            this.editActiveViews.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.editActiveViews.Image = global::Alnevio.Platform.Resources.Properties.Resources.Edit_General;
            this.editActiveViews.Location = new System.Drawing.Point(903, 3);
            this.editActiveViews.Name = "editActiveViews";
            this.editActiveViews.Size = new System.Drawing.Size(21, 21);
            this.editActiveViews.TabIndex = 8;
            this.editActiveViews.UseVisualStyleBackColor = false;
            // 
            // filterSelectionComboBox
            // 
            this.filterSelectionComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.filterSelectionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.filterSelectionComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.filterSelectionComboBox.FormattingEnabled = true;
            this.filterSelectionComboBox.Location = new System.Drawing.Point(383, 3);
            this.filterSelectionComboBox.Name = "filterSelectionComboBox";
            this.filterSelectionComboBox.Size = new System.Drawing.Size(194, 21);
            this.filterSelectionComboBox.TabIndex = 6;
            // 
            // activeFilterLabel
            // 
            this.activeFilterLabel.AutoEllipsis = true;
            this.activeFilterLabel.AutoSize = true;
            this.activeFilterLabel.BackColor = System.Drawing.Color.Transparent;
            this.activeFilterLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.activeFilterLabel.ForeColor = System.Drawing.Color.Black;
            this.activeFilterLabel.Location = new System.Drawing.Point(293, 0);
            this.activeFilterLabel.Name = "activeFilterLabel";
            this.activeFilterLabel.Size = new System.Drawing.Size(84, 30);
            this.activeFilterLabel.TabIndex = 5;
            this.activeFilterLabel.Text = "Active Filter";
            this.activeFilterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // navigatorTitleLabel
            // 
            this.navigatorTitleLabel.AutoEllipsis = true;
            this.navigatorTitleLabel.AutoSize = true;
            this.navigatorTitleLabel.BackColor = System.Drawing.Color.Transparent;
            this.navigatorTitleLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.navigatorTitleLabel.ForeColor = System.Drawing.Color.White;
            this.navigatorTitleLabel.Location = new System.Drawing.Point(3, 0);
            this.navigatorTitleLabel.Name = "navigatorTitleLabel";
            this.navigatorTitleLabel.Size = new System.Drawing.Size(284, 30);
            this.navigatorTitleLabel.TabIndex = 4;
            this.navigatorTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // viewSelectionComboBox
            // 
            this.viewSelectionComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.viewSelectionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.viewSelectionComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.viewSelectionComboBox.FormattingEnabled = true;
            this.viewSelectionComboBox.Location = new System.Drawing.Point(703, 3);
            this.viewSelectionComboBox.Name = "viewSelectionComboBox";
            this.viewSelectionComboBox.Size = new System.Drawing.Size(194, 21);
            this.viewSelectionComboBox.TabIndex = 3;
            this.viewSelectionComboBox.Visible = false;
            // 
            // activeViewLabel
            // 
            this.activeViewLabel.AutoEllipsis = true;
            this.activeViewLabel.AutoSize = true;
            this.activeViewLabel.BackColor = System.Drawing.Color.Transparent;
            this.activeViewLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.activeViewLabel.ForeColor = System.Drawing.Color.Black;
            this.activeViewLabel.Location = new System.Drawing.Point(613, 0);
            this.activeViewLabel.Name = "activeViewLabel";
            this.activeViewLabel.Size = new System.Drawing.Size(84, 30);
            this.activeViewLabel.TabIndex = 2;
            this.activeViewLabel.Text = "Active View";
            this.activeViewLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // editActiveFilters
            // 
            this.editActiveFilters.BackColor = System.Drawing.Color.Transparent;
            this.editActiveFilters.FlatAppearance.BorderColor = System.Drawing.Color.DarkGray;
            this.editActiveFilters.FlatAppearance.BorderSize = 0;
            this.editActiveFilters.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.editActiveFilters.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.InactiveCaption;
            this.editActiveFilters.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.editActiveFilters.Image = global::Alnevio.Platform.Resources.Properties.Resources.Edit_General;
            this.editActiveFilters.Location = new System.Drawing.Point(583, 3);
            this.editActiveFilters.Name = "editActiveFilters";
            this.editActiveFilters.Size = new System.Drawing.Size(21, 21);
            this.editActiveFilters.TabIndex = 7;
            this.editActiveFilters.UseVisualStyleBackColor = false;
            // 
            // treeListPanel
            // 
            this.treeListPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeListPanel.Location = new System.Drawing.Point(1, 31);
            this.treeListPanel.Margin = new System.Windows.Forms.Padding(0);
            this.treeListPanel.Name = "treeListPanel";
            this.treeListPanel.Size = new System.Drawing.Size(928, 517);
            this.treeListPanel.TabIndex = 5;
            // 
            // AlnevioNavigatorCore
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.navigatorGrouper);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "AlnevioNavigatorCore";
            this.Size = new System.Drawing.Size(930, 549);
            ((System.ComponentModel.ISupportInitialize)(this.navigatorGrouper)).EndInit();
            this.navigatorGrouper.ResumeLayout(false);
            this.headerLayoutPanel.ResumeLayout(false);
            this.headerLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        internal AlnevioGrouperSolid navigatorGrouper;
        private System.Windows.Forms.TableLayoutPanel headerLayoutPanel;
        internal System.Windows.Forms.Button editActiveViews;
        internal AlnevioComboBox filterSelectionComboBox;
        internal System.Windows.Forms.Label activeFilterLabel;
        internal AlnevioComboBox viewSelectionComboBox;
        internal System.Windows.Forms.Label activeViewLabel;
        internal System.Windows.Forms.Button editActiveFilters;
        internal System.Windows.Forms.Label navigatorTitleLabel;
        private System.Windows.Forms.Panel treeListPanel;
    }
}
