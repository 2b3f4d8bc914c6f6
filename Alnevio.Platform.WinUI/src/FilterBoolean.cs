using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Alnevio.Platform.Core;

namespace Alnevio.Platform.WinUI
{
    /// <summary>
    /// Filter parameter control for true/false attributes: one True/False choice, shown for the
    /// equals and not-equals conditions.
    /// </summary>
    public class FilterBoolean : UserControl
    {
        #region Private members

        private TableLayoutPanel filterParametersLayoutPanel = new TableLayoutPanel();
        private Label param1Label = new Label();
        private AlnevioComboBox param1ComboBox = new AlnevioComboBox();

        #endregion
        #region Construction

        public FilterBoolean()
        {
            filterParametersLayoutPanel.BackColor = Color.White;
            filterParametersLayoutPanel.ColumnCount = 2;
            filterParametersLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            filterParametersLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            filterParametersLayoutPanel.RowCount = 1;
            filterParametersLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            filterParametersLayoutPanel.Dock = DockStyle.Fill;
            filterParametersLayoutPanel.Padding = new Padding(5);
            filterParametersLayoutPanel.Font = new Font("Tahoma", 8.25F);

            param1Label.Text = "Value";
            param1Label.Dock = DockStyle.Fill;
            param1Label.TextAlign = ContentAlignment.MiddleRight;

            param1ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            param1ComboBox.FlatStyle = FlatStyle.Flat;
            param1ComboBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            param1ComboBox.Items.AddRange(new object[] { bool.TrueString, bool.FalseString });
            param1ComboBox.SelectedIndex = 0;

            filterParametersLayoutPanel.Controls.Add(param1Label, 0, 0);
            filterParametersLayoutPanel.Controls.Add(param1ComboBox, 1, 0);
            Controls.Add(filterParametersLayoutPanel);
            Size = new Size(400, 200);
        }

        #endregion
        #region Public methods

        /// <summary>
        /// The choice is shown for equals and not-equals; any other condition, or none, hides it so
        /// that no value is collected.
        /// </summary>
        public void Configure(FilterConditionObject.E_FilterCondition? filterCondition = null)
        {
            bool showValue = filterCondition == FilterConditionObject.E_FilterCondition.equals
                || filterCondition == FilterConditionObject.E_FilterCondition.not_equals;

            param1Label.Visible = showValue;
            param1ComboBox.Visible = showValue;
        }

        /// <summary>
        /// The condition holds "True" or "False", the text a boolean attribute's value compares
        /// with; nothing here can be invalid, so errorOccurred is always false.
        /// </summary>
        internal FilterConditionObject GetFilterConditionObject(out bool errorOccurred)
        {
            errorOccurred = false;

            FilterConditionObject filterConditionObject = new FilterConditionObject(AlnevioUIElements.E_UIType.AlnevioUIFilterBoolean);

            List<string> filterValues = new List<string>();
            if (param1ComboBox.Visible)
            {
                filterValues.Add(param1ComboBox.Text);
            }
            filterConditionObject.FilterValues = filterValues;

            return filterConditionObject;
        }

        #endregion
    }
}
