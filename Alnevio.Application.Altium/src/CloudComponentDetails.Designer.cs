namespace Alnevio.Application.Altium
{
    partial class CloudComponentDetails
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CloudComponentDetails));
            this.mainPanel2 = new System.Windows.Forms.Panel();
            this.peripheralTabControl = new Nevron.UI.WinForm.Controls.NTabControl();
            this.technicalTabPage = new Nevron.UI.WinForm.Controls.NTabPage();
            this.technicalPanel = new System.Windows.Forms.Panel();
            this.technicalGrouper = new Alnevio.Platform.WinUI.AlnevioGrouperGradient();
            this.technicalContentPanel = new System.Windows.Forms.Panel();
            this.supplyChainTabPage = new Nevron.UI.WinForm.Controls.NTabPage();
            this.supplyChainPanel = new System.Windows.Forms.Panel();
            this.supplyChainGrouper = new Alnevio.Platform.WinUI.AlnevioGrouperGradient();
            this.supplyChainContentPanel = new System.Windows.Forms.Panel();
            this.headerTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.editActiveFilters = new System.Windows.Forms.Button();
            this.filterSelectionComboBox = new Alnevio.Platform.WinUI.AlnevioComboBox();
            this.activeFilterLabel = new System.Windows.Forms.Label();
            this.ecadTabPage = new Nevron.UI.WinForm.Controls.NTabPage();
            this.ecadPanel = new System.Windows.Forms.Panel();
            this.ecadGrouper = new Alnevio.Platform.WinUI.AlnevioGrouperGradient();
            this.ecadContentPanel = new System.Windows.Forms.Panel();
            this.alternativesTabPage = new Nevron.UI.WinForm.Controls.NTabPage();
            this.alternativeComponentsPanel = new System.Windows.Forms.Panel();
            this.alternativeComponentsGrouper = new Alnevio.Platform.WinUI.AlnevioGrouperGradient();
            this.alternativeComponentsContentPanel = new System.Windows.Forms.Panel();
            this.relatedTabPage = new Nevron.UI.WinForm.Controls.NTabPage();
            this.relatedComponentsPanel = new System.Windows.Forms.Panel();
            this.relatedComponentsGrouper = new Alnevio.Platform.WinUI.AlnevioGrouperGradient();
            this.relatedComponentsContentPanel = new System.Windows.Forms.Panel();
            this.mainPanel2.SuspendLayout();
            this.peripheralTabControl.SuspendLayout();
            this.technicalTabPage.SuspendLayout();
            this.technicalPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.technicalGrouper)).BeginInit();
            this.technicalGrouper.SuspendLayout();
            this.supplyChainTabPage.SuspendLayout();
            this.supplyChainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.supplyChainGrouper)).BeginInit();
            this.supplyChainGrouper.SuspendLayout();
            this.headerTableLayoutPanel.SuspendLayout();
            this.ecadTabPage.SuspendLayout();
            this.ecadPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ecadGrouper)).BeginInit();
            this.ecadGrouper.SuspendLayout();
            this.alternativesTabPage.SuspendLayout();
            this.alternativeComponentsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.alternativeComponentsGrouper)).BeginInit();
            this.alternativeComponentsGrouper.SuspendLayout();
            this.relatedTabPage.SuspendLayout();
            this.relatedComponentsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.relatedComponentsGrouper)).BeginInit();
            this.relatedComponentsGrouper.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainPanel2
            // 
            this.mainPanel2.AutoScroll = true;
            this.mainPanel2.BackColor = System.Drawing.Color.White;
            this.mainPanel2.Controls.Add(this.peripheralTabControl);
            this.mainPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanel2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mainPanel2.Location = new System.Drawing.Point(0, 0);
            this.mainPanel2.Name = "mainPanel2";
            this.mainPanel2.Size = new System.Drawing.Size(500, 400);
            this.mainPanel2.TabIndex = 91;
            // 
            // peripheralTabControl
            // 
            this.peripheralTabControl.CloseTabOnMiddleClick = false;
            this.peripheralTabControl.Controls.Add(this.technicalTabPage);
            this.peripheralTabControl.Controls.Add(this.supplyChainTabPage);
            this.peripheralTabControl.Controls.Add(this.ecadTabPage);
            this.peripheralTabControl.Controls.Add(this.alternativesTabPage);
            this.peripheralTabControl.Controls.Add(this.relatedTabPage);
            this.peripheralTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.peripheralTabControl.Location = new System.Drawing.Point(0, 0);
            this.peripheralTabControl.Margin = new System.Windows.Forms.Padding(0);
            this.peripheralTabControl.Name = "peripheralTabControl";
            this.peripheralTabControl.Padding = new System.Windows.Forms.Padding(4, 4, 4, 29);
            this.peripheralTabControl.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Custom;
            this.peripheralTabControl.Palette.BlendStyle = Nevron.UI.BlendStyle.Gradient;
            this.peripheralTabControl.Palette.Border = System.Drawing.SystemColors.ControlDark;
            this.peripheralTabControl.Palette.Caption = System.Drawing.SystemColors.ControlDarkDark;
            this.peripheralTabControl.Palette.CaptionText = System.Drawing.Color.White;
            this.peripheralTabControl.Palette.CheckedDark = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.peripheralTabControl.Palette.CheckedLight = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.peripheralTabControl.Palette.ControlBorder = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(146)))), ((int)(((byte)(146)))));
            this.peripheralTabControl.Palette.ControlDark = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(208)))), ((int)(((byte)(208)))));
            this.peripheralTabControl.Palette.ControlLight = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
            this.peripheralTabControl.Palette.Highlight = System.Drawing.SystemColors.Highlight;
            this.peripheralTabControl.Palette.HighlightDark = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(215)))), ((int)(((byte)(255)))));
            this.peripheralTabControl.Palette.HighlightLight = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(215)))), ((int)(((byte)(255)))));
            this.peripheralTabControl.Palette.Menu = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.peripheralTabControl.Palette.PressedLight = System.Drawing.Color.FromArgb(((int)(((byte)(193)))), ((int)(((byte)(224)))), ((int)(((byte)(255)))));
            this.peripheralTabControl.Palette.SelectedBorder = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.peripheralTabControl.Palette.Window = System.Drawing.SystemColors.Window;
            this.peripheralTabControl.PaletteInheritance = Nevron.UI.WinForm.Controls.PaletteInheritance.None;
            this.peripheralTabControl.Selectable = true;
            this.peripheralTabControl.SelectedIndex = 0;
            this.peripheralTabControl.ShowFocusRect = false;
            this.peripheralTabControl.Size = new System.Drawing.Size(500, 400);
            this.peripheralTabControl.TabAlign = Nevron.UI.WinForm.Controls.TabAlign.Bottom;
            this.peripheralTabControl.TabCurveWidth = 2;
            this.peripheralTabControl.TabIndex = 49;
            this.peripheralTabControl.Load += new System.EventHandler(this.peripheralTabControl_Load);
            this.peripheralTabControl.PaddingChanged += new System.EventHandler(this.peripheralTabControl_PaddingChanged);
            // 
            // technicalTabPage
            // 
            this.technicalTabPage.Controls.Add(this.technicalPanel);
            this.technicalTabPage.ImageIndex = 0;
            this.technicalTabPage.Location = new System.Drawing.Point(4, 4);
            this.technicalTabPage.Margin = new System.Windows.Forms.Padding(0);
            this.technicalTabPage.Name = "technicalTabPage";
            this.technicalTabPage.Size = new System.Drawing.Size(492, 367);
            this.technicalTabPage.TabIndex = 1;
            this.technicalTabPage.Text = "Technical";
            // 
            // technicalPanel
            // 
            this.technicalPanel.BackColor = System.Drawing.SystemColors.Control;
            this.technicalPanel.Controls.Add(this.technicalGrouper);
            this.technicalPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.technicalPanel.Location = new System.Drawing.Point(0, 0);
            this.technicalPanel.Margin = new System.Windows.Forms.Padding(0);
            this.technicalPanel.Name = "technicalPanel";
            this.technicalPanel.Size = new System.Drawing.Size(492, 367);
            this.technicalPanel.TabIndex = 48;
            // 
            // technicalGrouper
            // 
            this.technicalGrouper.BackColor = System.Drawing.Color.White;
            this.technicalGrouper.Controls.Add(this.technicalContentPanel);
            this.technicalGrouper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.technicalGrouper.FillInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.technicalGrouper.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Gradient;
            this.technicalGrouper.FillInfo.HatchStyle = System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal;
            this.technicalGrouper.FillInfo.SigmaFocus = 1F;
            this.technicalGrouper.FillInfo.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            this.technicalGrouper.FillInfo.TextureMode = Nevron.UI.WinForm.Controls.TextureMode.Stretch;
            this.technicalGrouper.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.technicalGrouper.FooterItem.ContentAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.technicalGrouper.FooterItem.Enabled = false;
            this.technicalGrouper.FooterItem.Text = "Footer";
            this.technicalGrouper.FooterItem.Visible = false;
            this.technicalGrouper.HeaderFillInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.technicalGrouper.HeaderFillInfo.Gradient1 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.technicalGrouper.HeaderFillInfo.Gradient2 = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
            this.technicalGrouper.HeaderFillInfo.GradientAngle = 0F;
            this.technicalGrouper.HeaderItem.ImageSize = new Nevron.GraphicsCore.NSize(24, 24);
            this.technicalGrouper.HeaderItem.Padding = new Nevron.UI.NPadding(4, 5, 7, 4);
            this.technicalGrouper.HeaderItem.Style.FontInfo = new Nevron.UI.NThemeFontInfo("Tahoma", 8.25F, Nevron.GraphicsCore.FontStyleEx.Bold);
            this.technicalGrouper.HeaderItem.Style.TextFillStyle = new Nevron.GraphicsCore.NColorFillStyle(new Nevron.GraphicsCore.NArgbColor(((byte)(255)), ((byte)(0)), ((byte)(0)), ((byte)(0))));
            this.technicalGrouper.HeaderItem.Style.TextRenderMode = Nevron.UI.TextRenderMode.Default;
            this.technicalGrouper.HeaderItem.Text = "Technical";
            this.technicalGrouper.HeaderStrokeInfo.Draw = false;
            this.technicalGrouper.Location = new System.Drawing.Point(0, 0);
            this.technicalGrouper.Name = "technicalGrouper";
            this.technicalGrouper.PaletteInheritance = Nevron.UI.WinForm.Controls.PaletteInheritance.None;
            this.technicalGrouper.ShadowInfo.Draw = false;
            this.technicalGrouper.ShadowInfo.OffsetX = 0;
            this.technicalGrouper.ShadowInfo.OffsetY = 0;
            this.technicalGrouper.ShadowInfo.Style = Nevron.UI.WinForm.Controls.ShadowStyle.Solid;
            this.technicalGrouper.Size = new System.Drawing.Size(492, 367);
            this.technicalGrouper.StrokeInfo.Draw = false;
            this.technicalGrouper.TabIndex = 94;
            this.technicalGrouper.Text = "nGrouper1";
            // 
            // technicalContentPanel
            // 
            this.technicalContentPanel.AutoScroll = true;
            this.technicalContentPanel.BackColor = System.Drawing.Color.White;
            this.technicalContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.technicalContentPanel.Location = new System.Drawing.Point(0, 25);
            this.technicalContentPanel.Name = "technicalContentPanel";
            this.technicalContentPanel.Size = new System.Drawing.Size(493, 343);
            this.technicalContentPanel.TabIndex = 91;
            // 
            // supplyChainTabPage
            // 
            this.supplyChainTabPage.Controls.Add(this.supplyChainPanel);
            this.supplyChainTabPage.ImageIndex = 1;
            this.supplyChainTabPage.Location = new System.Drawing.Point(4, 4);
            this.supplyChainTabPage.Margin = new System.Windows.Forms.Padding(0);
            this.supplyChainTabPage.Name = "supplyChainTabPage";
            this.supplyChainTabPage.Size = new System.Drawing.Size(492, 367);
            this.supplyChainTabPage.TabIndex = 2;
            this.supplyChainTabPage.Text = "Supply Chain";
            // 
            // supplyChainPanel
            // 
            this.supplyChainPanel.BackColor = System.Drawing.Color.White;
            this.supplyChainPanel.Controls.Add(this.supplyChainGrouper);
            this.supplyChainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.supplyChainPanel.Location = new System.Drawing.Point(0, 0);
            this.supplyChainPanel.Margin = new System.Windows.Forms.Padding(0);
            this.supplyChainPanel.Name = "supplyChainPanel";
            this.supplyChainPanel.Size = new System.Drawing.Size(492, 367);
            this.supplyChainPanel.TabIndex = 47;
            // 
            // supplyChainGrouper
            // 
            this.supplyChainGrouper.BackColor = System.Drawing.Color.White;
            this.supplyChainGrouper.Controls.Add(this.supplyChainContentPanel);
            this.supplyChainGrouper.Controls.Add(this.headerTableLayoutPanel);
            this.supplyChainGrouper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.supplyChainGrouper.FillInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.supplyChainGrouper.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Gradient;
            this.supplyChainGrouper.FillInfo.HatchStyle = System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal;
            this.supplyChainGrouper.FillInfo.SigmaFocus = 1F;
            this.supplyChainGrouper.FillInfo.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            this.supplyChainGrouper.FillInfo.TextureMode = Nevron.UI.WinForm.Controls.TextureMode.Stretch;
            this.supplyChainGrouper.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.supplyChainGrouper.FooterItem.ContentAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.supplyChainGrouper.FooterItem.Enabled = false;
            this.supplyChainGrouper.FooterItem.Text = "Footer";
            this.supplyChainGrouper.FooterItem.Visible = false;
            this.supplyChainGrouper.HeaderFillInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.supplyChainGrouper.HeaderFillInfo.Gradient1 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.supplyChainGrouper.HeaderFillInfo.Gradient2 = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
            this.supplyChainGrouper.HeaderFillInfo.GradientAngle = 0F;
            this.supplyChainGrouper.HeaderItem.ImageSize = new Nevron.GraphicsCore.NSize(24, 24);
            this.supplyChainGrouper.HeaderItem.Padding = new Nevron.UI.NPadding(4, 5, 7, 4);
            this.supplyChainGrouper.HeaderItem.Style.FontInfo = new Nevron.UI.NThemeFontInfo("Tahoma", 8.25F, Nevron.GraphicsCore.FontStyleEx.Bold);
            this.supplyChainGrouper.HeaderItem.Style.TextFillStyle = new Nevron.GraphicsCore.NColorFillStyle(new Nevron.GraphicsCore.NArgbColor(((byte)(255)), ((byte)(0)), ((byte)(0)), ((byte)(0))));
            this.supplyChainGrouper.HeaderItem.Style.TextRenderMode = Nevron.UI.TextRenderMode.Default;
            this.supplyChainGrouper.HeaderItem.Text = "Supply Chain";
            this.supplyChainGrouper.HeaderStrokeInfo.Draw = false;
            this.supplyChainGrouper.Location = new System.Drawing.Point(0, 0);
            this.supplyChainGrouper.Name = "supplyChainGrouper";
            this.supplyChainGrouper.PaletteInheritance = Nevron.UI.WinForm.Controls.PaletteInheritance.None;
            this.supplyChainGrouper.ShadowInfo.Draw = false;
            this.supplyChainGrouper.ShadowInfo.OffsetX = 0;
            this.supplyChainGrouper.ShadowInfo.OffsetY = 0;
            this.supplyChainGrouper.ShadowInfo.Style = Nevron.UI.WinForm.Controls.ShadowStyle.Solid;
            this.supplyChainGrouper.Size = new System.Drawing.Size(492, 367);
            this.supplyChainGrouper.StrokeInfo.Draw = false;
            this.supplyChainGrouper.TabIndex = 95;
            this.supplyChainGrouper.Text = "nGrouper1";
            // 
            // supplyChainContentPanel
            // 
            this.supplyChainContentPanel.AutoScroll = true;
            this.supplyChainContentPanel.BackColor = System.Drawing.Color.White;
            this.supplyChainContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.supplyChainContentPanel.Location = new System.Drawing.Point(0, 25);
            this.supplyChainContentPanel.Name = "supplyChainContentPanel";
            this.supplyChainContentPanel.Size = new System.Drawing.Size(493, 343);
            this.supplyChainContentPanel.TabIndex = 91;
            // 
            // headerTableLayoutPanel
            // 
            this.headerTableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.headerTableLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            this.headerTableLayoutPanel.ColumnCount = 4;
            this.headerTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.headerTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.headerTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 66.66666F));
            this.headerTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.headerTableLayoutPanel.Controls.Add(this.editActiveFilters, 3, 0);
            this.headerTableLayoutPanel.Controls.Add(this.filterSelectionComboBox, 2, 0);
            this.headerTableLayoutPanel.Controls.Add(this.activeFilterLabel, 1, 0);
            this.headerTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.headerTableLayoutPanel.Name = "headerTableLayoutPanel";
            this.headerTableLayoutPanel.RowCount = 1;
            this.headerTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.headerTableLayoutPanel.Size = new System.Drawing.Size(492, 26);
            this.headerTableLayoutPanel.TabIndex = 89;
            // 
            // editActiveFilters
            // 
            this.editActiveFilters.BackColor = System.Drawing.Color.Transparent;
            this.editActiveFilters.FlatAppearance.BorderColor = System.Drawing.Color.DarkGray;
            this.editActiveFilters.FlatAppearance.BorderSize = 0;
            this.editActiveFilters.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.editActiveFilters.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.InactiveCaption;
            this.editActiveFilters.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.editActiveFilters.Image = ((System.Drawing.Image)(resources.GetObject("editActiveFilters.Image")));
            this.editActiveFilters.Location = new System.Drawing.Point(462, 3);
            this.editActiveFilters.Name = "editActiveFilters";
            this.editActiveFilters.Size = new System.Drawing.Size(21, 20);
            this.editActiveFilters.TabIndex = 9;
            this.editActiveFilters.UseVisualStyleBackColor = false;
            // 
            // filterSelectionComboBox
            // 
            this.filterSelectionComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filterSelectionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.filterSelectionComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.filterSelectionComboBox.FormattingEnabled = true;
            this.filterSelectionComboBox.Location = new System.Drawing.Point(236, 3);
            this.filterSelectionComboBox.Name = "filterSelectionComboBox";
            this.filterSelectionComboBox.Size = new System.Drawing.Size(220, 21);
            this.filterSelectionComboBox.TabIndex = 5;
            this.filterSelectionComboBox.Visible = false;
            // 
            // activeFilterLabel
            // 
            this.activeFilterLabel.AutoEllipsis = true;
            this.activeFilterLabel.AutoSize = true;
            this.activeFilterLabel.BackColor = System.Drawing.Color.Transparent;
            this.activeFilterLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.activeFilterLabel.ForeColor = System.Drawing.Color.Black;
            this.activeFilterLabel.Location = new System.Drawing.Point(123, 0);
            this.activeFilterLabel.Name = "activeFilterLabel";
            this.activeFilterLabel.Size = new System.Drawing.Size(107, 26);
            this.activeFilterLabel.TabIndex = 2;
            this.activeFilterLabel.Text = "Active Filter";
            this.activeFilterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ecadTabPage
            // 
            this.ecadTabPage.Controls.Add(this.ecadPanel);
            this.ecadTabPage.Location = new System.Drawing.Point(4, 4);
            this.ecadTabPage.Name = "ecadTabPage";
            this.ecadTabPage.Size = new System.Drawing.Size(492, 367);
            this.ecadTabPage.TabIndex = 3;
            this.ecadTabPage.Text = "ECAD";
            // 
            // ecadPanel
            // 
            this.ecadPanel.BackColor = System.Drawing.SystemColors.Control;
            this.ecadPanel.Controls.Add(this.ecadGrouper);
            this.ecadPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ecadPanel.Location = new System.Drawing.Point(0, 0);
            this.ecadPanel.Margin = new System.Windows.Forms.Padding(0);
            this.ecadPanel.Name = "ecadPanel";
            this.ecadPanel.Size = new System.Drawing.Size(492, 367);
            this.ecadPanel.TabIndex = 49;
            // 
            // ecadGrouper
            // 
            this.ecadGrouper.BackColor = System.Drawing.Color.White;
            this.ecadGrouper.Controls.Add(this.ecadContentPanel);
            this.ecadGrouper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ecadGrouper.FillInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ecadGrouper.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Gradient;
            this.ecadGrouper.FillInfo.HatchStyle = System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal;
            this.ecadGrouper.FillInfo.SigmaFocus = 1F;
            this.ecadGrouper.FillInfo.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            this.ecadGrouper.FillInfo.TextureMode = Nevron.UI.WinForm.Controls.TextureMode.Stretch;
            this.ecadGrouper.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ecadGrouper.FooterItem.ContentAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ecadGrouper.FooterItem.Enabled = false;
            this.ecadGrouper.FooterItem.Text = "Footer";
            this.ecadGrouper.FooterItem.Visible = false;
            this.ecadGrouper.HeaderFillInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ecadGrouper.HeaderFillInfo.Gradient1 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ecadGrouper.HeaderFillInfo.Gradient2 = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
            this.ecadGrouper.HeaderFillInfo.GradientAngle = 0F;
            this.ecadGrouper.HeaderItem.ImageSize = new Nevron.GraphicsCore.NSize(24, 24);
            this.ecadGrouper.HeaderItem.Padding = new Nevron.UI.NPadding(4, 5, 7, 4);
            this.ecadGrouper.HeaderItem.Style.FontInfo = new Nevron.UI.NThemeFontInfo("Tahoma", 8.25F, Nevron.GraphicsCore.FontStyleEx.Bold);
            this.ecadGrouper.HeaderItem.Style.TextFillStyle = new Nevron.GraphicsCore.NColorFillStyle(new Nevron.GraphicsCore.NArgbColor(((byte)(255)), ((byte)(0)), ((byte)(0)), ((byte)(0))));
            this.ecadGrouper.HeaderItem.Style.TextRenderMode = Nevron.UI.TextRenderMode.Default;
            this.ecadGrouper.HeaderItem.Text = "ECAD";
            this.ecadGrouper.HeaderStrokeInfo.Draw = false;
            this.ecadGrouper.Location = new System.Drawing.Point(0, 0);
            this.ecadGrouper.Name = "ecadGrouper";
            this.ecadGrouper.PaletteInheritance = Nevron.UI.WinForm.Controls.PaletteInheritance.None;
            this.ecadGrouper.ShadowInfo.Draw = false;
            this.ecadGrouper.ShadowInfo.OffsetX = 0;
            this.ecadGrouper.ShadowInfo.OffsetY = 0;
            this.ecadGrouper.ShadowInfo.Style = Nevron.UI.WinForm.Controls.ShadowStyle.Solid;
            this.ecadGrouper.Size = new System.Drawing.Size(492, 367);
            this.ecadGrouper.StrokeInfo.Draw = false;
            this.ecadGrouper.TabIndex = 94;
            this.ecadGrouper.Text = "nGrouper1";
            // 
            // ecadContentPanel
            // 
            this.ecadContentPanel.AutoScroll = true;
            this.ecadContentPanel.BackColor = System.Drawing.Color.White;
            this.ecadContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ecadContentPanel.Location = new System.Drawing.Point(0, 25);
            this.ecadContentPanel.Name = "ecadContentPanel";
            this.ecadContentPanel.Size = new System.Drawing.Size(493, 343);
            this.ecadContentPanel.TabIndex = 91;
            // 
            // alternativesTabPage
            // 
            this.alternativesTabPage.Controls.Add(this.alternativeComponentsPanel);
            this.alternativesTabPage.Location = new System.Drawing.Point(4, 4);
            this.alternativesTabPage.Name = "alternativesTabPage";
            this.alternativesTabPage.Size = new System.Drawing.Size(492, 367);
            this.alternativesTabPage.TabIndex = 4;
            this.alternativesTabPage.Text = "Alternatives";
            // 
            // alternativeComponentsPanel
            // 
            this.alternativeComponentsPanel.BackColor = System.Drawing.SystemColors.Control;
            this.alternativeComponentsPanel.Controls.Add(this.alternativeComponentsGrouper);
            this.alternativeComponentsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.alternativeComponentsPanel.Location = new System.Drawing.Point(0, 0);
            this.alternativeComponentsPanel.Margin = new System.Windows.Forms.Padding(0);
            this.alternativeComponentsPanel.Name = "alternativeComponentsPanel";
            this.alternativeComponentsPanel.Size = new System.Drawing.Size(492, 367);
            this.alternativeComponentsPanel.TabIndex = 50;
            // 
            // alternativeComponentsGrouper
            // 
            this.alternativeComponentsGrouper.BackColor = System.Drawing.Color.White;
            this.alternativeComponentsGrouper.Controls.Add(this.alternativeComponentsContentPanel);
            this.alternativeComponentsGrouper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.alternativeComponentsGrouper.FillInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.alternativeComponentsGrouper.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Gradient;
            this.alternativeComponentsGrouper.FillInfo.HatchStyle = System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal;
            this.alternativeComponentsGrouper.FillInfo.SigmaFocus = 1F;
            this.alternativeComponentsGrouper.FillInfo.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            this.alternativeComponentsGrouper.FillInfo.TextureMode = Nevron.UI.WinForm.Controls.TextureMode.Stretch;
            this.alternativeComponentsGrouper.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.alternativeComponentsGrouper.FooterItem.ContentAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.alternativeComponentsGrouper.FooterItem.Enabled = false;
            this.alternativeComponentsGrouper.FooterItem.Text = "Footer";
            this.alternativeComponentsGrouper.FooterItem.Visible = false;
            this.alternativeComponentsGrouper.HeaderFillInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.alternativeComponentsGrouper.HeaderFillInfo.Gradient1 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.alternativeComponentsGrouper.HeaderFillInfo.Gradient2 = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
            this.alternativeComponentsGrouper.HeaderFillInfo.GradientAngle = 0F;
            this.alternativeComponentsGrouper.HeaderItem.ImageSize = new Nevron.GraphicsCore.NSize(24, 24);
            this.alternativeComponentsGrouper.HeaderItem.Padding = new Nevron.UI.NPadding(4, 5, 7, 4);
            this.alternativeComponentsGrouper.HeaderItem.Style.FontInfo = new Nevron.UI.NThemeFontInfo("Tahoma", 8.25F, Nevron.GraphicsCore.FontStyleEx.Bold);
            this.alternativeComponentsGrouper.HeaderItem.Style.TextFillStyle = new Nevron.GraphicsCore.NColorFillStyle(new Nevron.GraphicsCore.NArgbColor(((byte)(255)), ((byte)(0)), ((byte)(0)), ((byte)(0))));
            this.alternativeComponentsGrouper.HeaderItem.Style.TextRenderMode = Nevron.UI.TextRenderMode.Default;
            this.alternativeComponentsGrouper.HeaderItem.Text = "Alternative Components";
            this.alternativeComponentsGrouper.HeaderStrokeInfo.Draw = false;
            this.alternativeComponentsGrouper.Location = new System.Drawing.Point(0, 0);
            this.alternativeComponentsGrouper.Name = "alternativeComponentsGrouper";
            this.alternativeComponentsGrouper.PaletteInheritance = Nevron.UI.WinForm.Controls.PaletteInheritance.None;
            this.alternativeComponentsGrouper.ShadowInfo.Draw = false;
            this.alternativeComponentsGrouper.ShadowInfo.OffsetX = 0;
            this.alternativeComponentsGrouper.ShadowInfo.OffsetY = 0;
            this.alternativeComponentsGrouper.ShadowInfo.Style = Nevron.UI.WinForm.Controls.ShadowStyle.Solid;
            this.alternativeComponentsGrouper.Size = new System.Drawing.Size(492, 367);
            this.alternativeComponentsGrouper.StrokeInfo.Draw = false;
            this.alternativeComponentsGrouper.TabIndex = 94;
            this.alternativeComponentsGrouper.Text = "nGrouper1";
            // 
            // alternativeComponentsContentPanel
            // 
            this.alternativeComponentsContentPanel.AutoScroll = true;
            this.alternativeComponentsContentPanel.BackColor = System.Drawing.Color.White;
            this.alternativeComponentsContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.alternativeComponentsContentPanel.Location = new System.Drawing.Point(0, 25);
            this.alternativeComponentsContentPanel.Name = "alternativeComponentsContentPanel";
            this.alternativeComponentsContentPanel.Size = new System.Drawing.Size(493, 343);
            this.alternativeComponentsContentPanel.TabIndex = 91;
            // 
            // relatedTabPage
            // 
            this.relatedTabPage.Controls.Add(this.relatedComponentsPanel);
            this.relatedTabPage.Location = new System.Drawing.Point(4, 4);
            this.relatedTabPage.Name = "relatedTabPage";
            this.relatedTabPage.Size = new System.Drawing.Size(492, 367);
            this.relatedTabPage.TabIndex = 5;
            this.relatedTabPage.Text = "Related";
            // 
            // relatedComponentsPanel
            // 
            this.relatedComponentsPanel.BackColor = System.Drawing.SystemColors.Control;
            this.relatedComponentsPanel.Controls.Add(this.relatedComponentsGrouper);
            this.relatedComponentsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.relatedComponentsPanel.Location = new System.Drawing.Point(0, 0);
            this.relatedComponentsPanel.Margin = new System.Windows.Forms.Padding(0);
            this.relatedComponentsPanel.Name = "relatedComponentsPanel";
            this.relatedComponentsPanel.Size = new System.Drawing.Size(492, 367);
            this.relatedComponentsPanel.TabIndex = 51;
            // 
            // relatedComponentsGrouper
            // 
            this.relatedComponentsGrouper.BackColor = System.Drawing.Color.White;
            this.relatedComponentsGrouper.Controls.Add(this.relatedComponentsContentPanel);
            this.relatedComponentsGrouper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.relatedComponentsGrouper.FillInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.relatedComponentsGrouper.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Gradient;
            this.relatedComponentsGrouper.FillInfo.HatchStyle = System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal;
            this.relatedComponentsGrouper.FillInfo.SigmaFocus = 1F;
            this.relatedComponentsGrouper.FillInfo.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            this.relatedComponentsGrouper.FillInfo.TextureMode = Nevron.UI.WinForm.Controls.TextureMode.Stretch;
            this.relatedComponentsGrouper.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.relatedComponentsGrouper.FooterItem.ContentAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.relatedComponentsGrouper.FooterItem.Enabled = false;
            this.relatedComponentsGrouper.FooterItem.Text = "Footer";
            this.relatedComponentsGrouper.FooterItem.Visible = false;
            this.relatedComponentsGrouper.HeaderFillInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.relatedComponentsGrouper.HeaderFillInfo.Gradient1 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.relatedComponentsGrouper.HeaderFillInfo.Gradient2 = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
            this.relatedComponentsGrouper.HeaderFillInfo.GradientAngle = 0F;
            this.relatedComponentsGrouper.HeaderItem.ImageSize = new Nevron.GraphicsCore.NSize(24, 24);
            this.relatedComponentsGrouper.HeaderItem.Padding = new Nevron.UI.NPadding(4, 5, 7, 4);
            this.relatedComponentsGrouper.HeaderItem.Style.FontInfo = new Nevron.UI.NThemeFontInfo("Tahoma", 8.25F, Nevron.GraphicsCore.FontStyleEx.Bold);
            this.relatedComponentsGrouper.HeaderItem.Style.TextFillStyle = new Nevron.GraphicsCore.NColorFillStyle(new Nevron.GraphicsCore.NArgbColor(((byte)(255)), ((byte)(0)), ((byte)(0)), ((byte)(0))));
            this.relatedComponentsGrouper.HeaderItem.Style.TextRenderMode = Nevron.UI.TextRenderMode.Default;
            this.relatedComponentsGrouper.HeaderItem.Text = "Related Components";
            this.relatedComponentsGrouper.HeaderStrokeInfo.Draw = false;
            this.relatedComponentsGrouper.Location = new System.Drawing.Point(0, 0);
            this.relatedComponentsGrouper.Name = "relatedComponentsGrouper";
            this.relatedComponentsGrouper.PaletteInheritance = Nevron.UI.WinForm.Controls.PaletteInheritance.None;
            this.relatedComponentsGrouper.ShadowInfo.Draw = false;
            this.relatedComponentsGrouper.ShadowInfo.OffsetX = 0;
            this.relatedComponentsGrouper.ShadowInfo.OffsetY = 0;
            this.relatedComponentsGrouper.ShadowInfo.Style = Nevron.UI.WinForm.Controls.ShadowStyle.Solid;
            this.relatedComponentsGrouper.Size = new System.Drawing.Size(492, 367);
            this.relatedComponentsGrouper.StrokeInfo.Draw = false;
            this.relatedComponentsGrouper.TabIndex = 94;
            this.relatedComponentsGrouper.Text = "nGrouper1";
            // 
            // relatedComponentsContentPanel
            // 
            this.relatedComponentsContentPanel.AutoScroll = true;
            this.relatedComponentsContentPanel.BackColor = System.Drawing.Color.White;
            this.relatedComponentsContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.relatedComponentsContentPanel.Location = new System.Drawing.Point(0, 25);
            this.relatedComponentsContentPanel.Name = "relatedComponentsContentPanel";
            this.relatedComponentsContentPanel.Size = new System.Drawing.Size(493, 343);
            this.relatedComponentsContentPanel.TabIndex = 91;
            // 
            // CloudComponentDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.mainPanel2);
            this.Name = "CloudComponentDetails";
            this.Size = new System.Drawing.Size(500, 400);
            this.mainPanel2.ResumeLayout(false);
            this.peripheralTabControl.ResumeLayout(false);
            this.technicalTabPage.ResumeLayout(false);
            this.technicalPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.technicalGrouper)).EndInit();
            this.technicalGrouper.ResumeLayout(false);
            this.supplyChainTabPage.ResumeLayout(false);
            this.supplyChainPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.supplyChainGrouper)).EndInit();
            this.supplyChainGrouper.ResumeLayout(false);
            this.headerTableLayoutPanel.ResumeLayout(false);
            this.headerTableLayoutPanel.PerformLayout();
            this.ecadTabPage.ResumeLayout(false);
            this.ecadPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ecadGrouper)).EndInit();
            this.ecadGrouper.ResumeLayout(false);
            this.alternativesTabPage.ResumeLayout(false);
            this.alternativeComponentsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.alternativeComponentsGrouper)).EndInit();
            this.alternativeComponentsGrouper.ResumeLayout(false);
            this.relatedTabPage.ResumeLayout(false);
            this.relatedComponentsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.relatedComponentsGrouper)).EndInit();
            this.relatedComponentsGrouper.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel mainPanel2;
        internal Nevron.UI.WinForm.Controls.NTabControl peripheralTabControl;
        internal Nevron.UI.WinForm.Controls.NTabPage technicalTabPage;
        private System.Windows.Forms.Panel technicalPanel;
        private Alnevio.Platform.WinUI.AlnevioGrouperGradient technicalGrouper;
        internal Nevron.UI.WinForm.Controls.NTabPage supplyChainTabPage;
        private System.Windows.Forms.Panel supplyChainPanel;
        private Alnevio.Platform.WinUI.AlnevioGrouperGradient supplyChainGrouper;
        private System.Windows.Forms.TableLayoutPanel headerTableLayoutPanel;
        private Nevron.UI.WinForm.Controls.NTabPage ecadTabPage;
        private System.Windows.Forms.Panel ecadPanel;
        private Alnevio.Platform.WinUI.AlnevioGrouperGradient ecadGrouper;
        private Nevron.UI.WinForm.Controls.NTabPage alternativesTabPage;
        private System.Windows.Forms.Panel alternativeComponentsPanel;
        private Alnevio.Platform.WinUI.AlnevioGrouperGradient alternativeComponentsGrouper;
        private Nevron.UI.WinForm.Controls.NTabPage relatedTabPage;
        private System.Windows.Forms.Panel relatedComponentsPanel;
        private Alnevio.Platform.WinUI.AlnevioGrouperGradient relatedComponentsGrouper;
        internal System.Windows.Forms.Panel technicalContentPanel;
        internal System.Windows.Forms.Panel supplyChainContentPanel;
        internal System.Windows.Forms.Panel ecadContentPanel;
        internal System.Windows.Forms.Panel alternativeComponentsContentPanel;
        internal System.Windows.Forms.Panel relatedComponentsContentPanel;
        internal System.Windows.Forms.Label activeFilterLabel;
        internal System.Windows.Forms.Button editActiveFilters;
        internal Alnevio.Platform.WinUI.AlnevioComboBox filterSelectionComboBox;
    }
}
