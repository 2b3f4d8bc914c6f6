namespace Alnevio.Platform.WinUI {
    partial class FilterDateRange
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

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du Concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
            {
            this.filterParametersLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.param2DateTimePicker = new AlnevioDateTimePicker();
            this.param2Label = new System.Windows.Forms.Label();
            this.param1Label = new System.Windows.Forms.Label();
            this.param1DateTimePicker = new AlnevioDateTimePicker();
            this.filterParametersLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // filterParametersLayoutPanel
            // 
            this.filterParametersLayoutPanel.ColumnCount = 2;
            this.filterParametersLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.filterParametersLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.filterParametersLayoutPanel.Controls.Add(this.param2DateTimePicker, 1, 1);
            this.filterParametersLayoutPanel.Controls.Add(this.param2Label, 0, 1);
            this.filterParametersLayoutPanel.Controls.Add(this.param1Label, 0, 0);
            this.filterParametersLayoutPanel.Controls.Add(this.param1DateTimePicker, 1, 0);
            this.filterParametersLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filterParametersLayoutPanel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.filterParametersLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.filterParametersLayoutPanel.Name = "filterParametersLayoutPanel";
            this.filterParametersLayoutPanel.Padding = new System.Windows.Forms.Padding(5);
            this.filterParametersLayoutPanel.RowCount = 2;
            this.filterParametersLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.filterParametersLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.filterParametersLayoutPanel.Size = new System.Drawing.Size(400, 200);
            this.filterParametersLayoutPanel.TabIndex = 96;
            // 
            // param2DateTimePicker
            // 
            this.param2DateTimePicker.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.param2DateTimePicker.Checked = false;
            this.param2DateTimePicker.Location = new System.Drawing.Point(128, 137);
            this.param2DateTimePicker.Name = "param2DateTimePicker";
            this.param2DateTimePicker.Size = new System.Drawing.Size(264, 21);
            this.param2DateTimePicker.TabIndex = 99;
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
            this.param2Label.Text = "End Date";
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
            this.param1Label.Text = "Start Date";
            this.param1Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // param1DateTimePicker
            // 
            this.param1DateTimePicker.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.param1DateTimePicker.Checked = false;
            this.param1DateTimePicker.Location = new System.Drawing.Point(128, 42);
            this.param1DateTimePicker.Name = "param1DateTimePicker";
            this.param1DateTimePicker.Size = new System.Drawing.Size(264, 21);
            this.param1DateTimePicker.TabIndex = 97;
            // 
            // FilterDateRange
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.filterParametersLayoutPanel);
            this.Name = "FilterDateRange";
            this.Size = new System.Drawing.Size(400, 200);
            this.filterParametersLayoutPanel.ResumeLayout(false);
            this.filterParametersLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

            }
        #endregion

        private System.Windows.Forms.TableLayoutPanel filterParametersLayoutPanel;
        private System.Windows.Forms.Label param1Label;
        private AlnevioDateTimePicker param1DateTimePicker;
        private System.Windows.Forms.Label param2Label;
        private AlnevioDateTimePicker param2DateTimePicker;
        }
    }
