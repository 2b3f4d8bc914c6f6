namespace Alnevio.Platform.WinUI
    {
    partial class FilterEnumerationRange
        {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
            {
            if (disposing && (components != null))
                {
                components.Dispose();
                }
            base.Dispose(disposing);
            }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify/clean
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
            {
            this.filterParametersLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.param1Label = new System.Windows.Forms.Label();
            this.enumValueTreeListPanel = new System.Windows.Forms.Panel();
            this.filterParametersLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // filterParametersLayoutPanel
            // 
            this.filterParametersLayoutPanel.BackColor = System.Drawing.Color.White;
            this.filterParametersLayoutPanel.ColumnCount = 2;
            this.filterParametersLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.filterParametersLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.filterParametersLayoutPanel.Controls.Add(this.param1Label, 0, 0);
            this.filterParametersLayoutPanel.Controls.Add(this.enumValueTreeListPanel, 1, 0);
            this.filterParametersLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filterParametersLayoutPanel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.filterParametersLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.filterParametersLayoutPanel.Name = "filterParametersLayoutPanel";
            this.filterParametersLayoutPanel.Padding = new System.Windows.Forms.Padding(5);
            this.filterParametersLayoutPanel.RowCount = 1;
            this.filterParametersLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.filterParametersLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.filterParametersLayoutPanel.Size = new System.Drawing.Size(400, 200);
            this.filterParametersLayoutPanel.TabIndex = 98;
            // 
            // param1Label
            // 
            this.param1Label.AutoSize = true;
            this.param1Label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.param1Label.Location = new System.Drawing.Point(8, 5);
            this.param1Label.Name = "param1Label";
            this.param1Label.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.param1Label.Size = new System.Drawing.Size(114, 190);
            this.param1Label.TabIndex = 96;
            this.param1Label.Text = "Values";
            this.param1Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // enumValueTreeListPanel
            // 
            this.enumValueTreeListPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.enumValueTreeListPanel.Location = new System.Drawing.Point(128, 8);
            this.enumValueTreeListPanel.Name = "enumValueTreeListPanel";
            this.enumValueTreeListPanel.Size = new System.Drawing.Size(264, 184);
            this.enumValueTreeListPanel.TabIndex = 97;
            // 
            // FilterEnumerationRange
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.filterParametersLayoutPanel);
            this.Name = "FilterEnumerationRange";
            this.Size = new System.Drawing.Size(400, 200);
            this.filterParametersLayoutPanel.ResumeLayout(false);
            this.filterParametersLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

            }

        #endregion

        private System.Windows.Forms.TableLayoutPanel filterParametersLayoutPanel;
        private System.Windows.Forms.Label param1Label;
        private System.Windows.Forms.Panel enumValueTreeListPanel;
        }
    }
