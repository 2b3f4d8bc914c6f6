namespace Alnevio.Platform.WinUI
{
	partial class ViewManager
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
			this.viewManagerLayoutPanel = new Alnevio.Platform.WinUI.AlnevioTableLayoutPanel();
			this.viewAttributePanel = new System.Windows.Forms.Panel();
			this.instructionLabel = new System.Windows.Forms.Label();
			this.viewConfigurationPanel = new System.Windows.Forms.Panel();
			this.upDownButtonLayoutPanel = new Alnevio.Platform.WinUI.AlnevioTableLayoutPanel();
			this.moveDownButton = new System.Windows.Forms.Button();
			this.moveUpButton = new System.Windows.Forms.Button();
			this.viewManagerLayoutPanel.SuspendLayout();
			this.viewAttributePanel.SuspendLayout();
			this.upDownButtonLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// viewManagerLayoutPanel
			// 
			this.viewManagerLayoutPanel.ColumnCount = 1;
			this.viewManagerLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.viewManagerLayoutPanel.Controls.Add(this.viewAttributePanel, 0, 2);
			this.viewManagerLayoutPanel.Controls.Add(this.viewConfigurationPanel, 0, 0);
			this.viewManagerLayoutPanel.Controls.Add(this.upDownButtonLayoutPanel, 0, 1);
			this.viewManagerLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.viewManagerLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this.viewManagerLayoutPanel.Name = "viewManagerLayoutPanel";
			this.viewManagerLayoutPanel.RowCount = 3;
			this.viewManagerLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.viewManagerLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
			this.viewManagerLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 160F));
			this.viewManagerLayoutPanel.Size = new System.Drawing.Size(400, 360);
			this.viewManagerLayoutPanel.TabIndex = 57;
			// 
			// viewAttributePanel
			// 
			this.viewAttributePanel.AutoScroll = true;
			this.viewAttributePanel.Controls.Add(this.instructionLabel);
			this.viewAttributePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.viewAttributePanel.Location = new System.Drawing.Point(3, 203);
			this.viewAttributePanel.Name = "viewAttributePanel";
			this.viewAttributePanel.Size = new System.Drawing.Size(394, 154);
			this.viewAttributePanel.TabIndex = 60;
			// 
			// instructionLabel
			// 
			this.instructionLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.instructionLabel.Location = new System.Drawing.Point(0, 0);
			this.instructionLabel.Name = "instructionLabel";
			this.instructionLabel.Padding = new System.Windows.Forms.Padding(15);
			this.instructionLabel.Size = new System.Drawing.Size(394, 154);
			this.instructionLabel.TabIndex = 0;
			this.instructionLabel.Text = "Select a view or view attribute to edit properties. Right-click on a view to clone or delete it. Use the arrow buttons to change the column position of an attribute.";
			this.instructionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// viewConfigurationPanel
			// 
			this.viewConfigurationPanel.AutoScroll = true;
			this.viewConfigurationPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.viewConfigurationPanel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.viewConfigurationPanel.Location = new System.Drawing.Point(3, 3);
			this.viewConfigurationPanel.Name = "viewConfigurationPanel";
			this.viewConfigurationPanel.Size = new System.Drawing.Size(394, 154);
			this.viewConfigurationPanel.TabIndex = 58;
			// 
			// upDownButtonLayoutPanel
			// 
			this.upDownButtonLayoutPanel.ColumnCount = 4;
			this.upDownButtonLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.upDownButtonLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
			this.upDownButtonLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
			this.upDownButtonLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.upDownButtonLayoutPanel.Controls.Add(this.moveDownButton, 2, 0);
			this.upDownButtonLayoutPanel.Controls.Add(this.moveUpButton, 1, 0);
			this.upDownButtonLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.upDownButtonLayoutPanel.Location = new System.Drawing.Point(3, 163);
			this.upDownButtonLayoutPanel.Name = "upDownButtonLayoutPanel";
			this.upDownButtonLayoutPanel.RowCount = 1;
			this.upDownButtonLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.upDownButtonLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 44F));
			this.upDownButtonLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 44F));
			this.upDownButtonLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 44F));
			this.upDownButtonLayoutPanel.Size = new System.Drawing.Size(394, 34);
			this.upDownButtonLayoutPanel.TabIndex = 57;
			// 
			// moveDownButton
			// 
			this.moveDownButton.Dock = System.Windows.Forms.DockStyle.Fill;
			this.moveDownButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.moveDownButton.Location = new System.Drawing.Point(200, 3);
			this.moveDownButton.Name = "moveDownButton";
			this.moveDownButton.Size = new System.Drawing.Size(44, 28);
			this.moveDownButton.TabIndex = 49;
			this.moveDownButton.UseVisualStyleBackColor = true;
			this.moveDownButton.Click += new System.EventHandler(this.moveDownButton_Click);
			// 
			// moveUpButton
			// 
			this.moveUpButton.Dock = System.Windows.Forms.DockStyle.Fill;
			this.moveUpButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.moveUpButton.Location = new System.Drawing.Point(150, 3);
			this.moveUpButton.Name = "moveUpButton";
			this.moveUpButton.Size = new System.Drawing.Size(44, 28);
			this.moveUpButton.TabIndex = 48;
			this.moveUpButton.UseVisualStyleBackColor = true;
			this.moveUpButton.Click += new System.EventHandler(this.moveUpButton_Click);
			// 
			// ViewManager
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.viewManagerLayoutPanel);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "ViewManager";
			this.Size = new System.Drawing.Size(400, 360);
			this.viewManagerLayoutPanel.ResumeLayout(false);
			this.viewAttributePanel.ResumeLayout(false);
			this.upDownButtonLayoutPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private AlnevioTableLayoutPanel viewManagerLayoutPanel;
		private System.Windows.Forms.Panel viewConfigurationPanel;
		private AlnevioTableLayoutPanel upDownButtonLayoutPanel;
		public System.Windows.Forms.Button moveDownButton;
		public System.Windows.Forms.Button moveUpButton;
		private System.Windows.Forms.Panel viewAttributePanel;
		private System.Windows.Forms.Label instructionLabel;
	}
}
