namespace Alnevio.Platform.WinUI
{
    partial class FilterTextRange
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
            this.filterParametersLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.param2Label = new System.Windows.Forms.Label();
            this.param1Label = new System.Windows.Forms.Label();
            this.param1TextBox = new Alnevio.Platform.WinUI.AlnevioTextBox();
            this.param2TextBox = new Alnevio.Platform.WinUI.AlnevioTextBox();
            this.filterParametersLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // filterParametersLayoutPanel
            // 
            this.filterParametersLayoutPanel.BackColor = System.Drawing.Color.White;
            this.filterParametersLayoutPanel.ColumnCount = 2;
            this.filterParametersLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.filterParametersLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.filterParametersLayoutPanel.Controls.Add(this.param2TextBox, 1, 1);
            this.filterParametersLayoutPanel.Controls.Add(this.param2Label, 0, 1);
            this.filterParametersLayoutPanel.Controls.Add(this.param1Label, 0, 0);
            this.filterParametersLayoutPanel.Controls.Add(this.param1TextBox, 1, 0);
            this.filterParametersLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filterParametersLayoutPanel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.filterParametersLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.filterParametersLayoutPanel.Name = "filterParametersLayoutPanel";
            this.filterParametersLayoutPanel.Padding = new System.Windows.Forms.Padding(5);
            this.filterParametersLayoutPanel.RowCount = 2;
            this.filterParametersLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.filterParametersLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.filterParametersLayoutPanel.Size = new System.Drawing.Size(400, 200);
            this.filterParametersLayoutPanel.TabIndex = 97;
            // 
            // param2Label
            // 
            this.param2Label.AutoSize = true;
            this.param2Label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.param2Label.Location = new System.Drawing.Point(8, 100);
            this.param2Label.Name = "param2Label";
            this.param2Label.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.param2Label.Size = new System.Drawing.Size(114, 95);
            this.param2Label.TabIndex = 98;
            this.param2Label.Text = "End Value";
            this.param2Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // param1Label
            // 
            this.param1Label.AutoSize = true;
            this.param1Label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.param1Label.Location = new System.Drawing.Point(8, 5);
            this.param1Label.Name = "param1Label";
            this.param1Label.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.param1Label.Size = new System.Drawing.Size(114, 95);
            this.param1Label.TabIndex = 96;
            this.param1Label.Text = "Start Value";
            this.param1Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // param1TextBox
            // 
            this.param1TextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.param1TextBox.Location = new System.Drawing.Point(128, 42);
            this.param1TextBox.Name = "param1TextBox";
            this.param1TextBox.Size = new System.Drawing.Size(264, 21);
            this.param1TextBox.TabIndex = 99;
            // 
            // param2TextBox
            // 
            this.param2TextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.param2TextBox.Location = new System.Drawing.Point(128, 137);
            this.param2TextBox.Name = "param2TextBox";
            this.param2TextBox.Size = new System.Drawing.Size(264, 21);
            this.param2TextBox.TabIndex = 100;
            //
            // FilterTextRange
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.filterParametersLayoutPanel);
            this.Name = "FilterTextRange";
            this.Size = new System.Drawing.Size(400, 200);
            this.filterParametersLayoutPanel.ResumeLayout(false);
            this.filterParametersLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel filterParametersLayoutPanel;
        private System.Windows.Forms.Label param2Label;
        private System.Windows.Forms.Label param1Label;
        private AlnevioTextBox param1TextBox;
        private AlnevioTextBox param2TextBox;

    }
}
