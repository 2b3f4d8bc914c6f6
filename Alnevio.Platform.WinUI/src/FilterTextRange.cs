/*
 * Collects one or two text values for a filter condition. Configure shows one box for single-value
 * conditions, two for between, and none for anything else. GetFilterConditionObject then reads
 * only the visible boxes into a FilterConditionObject. Optionally it checks that each value parses
 * as a long, and it clears the boxes on success. Until Configure runs, both boxes keep the
 * designer's default visibility.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Dynamic;
using Alnevio.Platform.Core;

namespace Alnevio.Platform.WinUI
{
    public partial class FilterTextRange : UserControl
    {
        /// <summary>
        /// When true, every collected value must parse as a long. For example, "12" passes, while
        /// "1.5" or an empty box fails.
        /// </summary>
        internal bool onlyNumerics = false;

        public FilterTextRange()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A null or unlisted condition hides every field, so GetFilterConditionObject then returns
        /// an empty FilterValues list.
        /// </summary>
        public void Configure(FilterConditionObject.E_FilterCondition? filterCondition = null)
        {
            if (filterCondition != null)
            {
                switch ((FilterConditionObject.E_FilterCondition)filterCondition)
                {
                    case FilterConditionObject.E_FilterCondition.equals:
                    case FilterConditionObject.E_FilterCondition.contains:
                    case FilterConditionObject.E_FilterCondition.greater_than_or_equals:
                    case FilterConditionObject.E_FilterCondition.doesnt_contain:
                    case FilterConditionObject.E_FilterCondition.less_than_or_equals:
                    case FilterConditionObject.E_FilterCondition.not_equals:
                        // The first label is relabelled for single-value conditions, and the
                        // between case sets "Start Value" again, since an earlier call may have
                        // changed it.
                        param1Label.Text = "Value";
                        param1Label.Visible = true;
                        param1TextBox.Visible = true;
                        param2Label.Visible = false;
                        param2TextBox.Visible = false;
                        break;
                    case FilterConditionObject.E_FilterCondition.between:
                        param1Label.Text = "Start Value";
                        param1Label.Visible = true;
                        param1TextBox.Visible = true;
                        param2Label.Visible = true;
                        param2TextBox.Visible = true;
                        break;
                    default:
                        param1Label.Visible = false;
                        param1TextBox.Visible = false;
                        param2Label.Visible = false;
                        param2TextBox.Visible = false;
                        break;
                }
            }
            else
            {
                param1Label.Visible = false;
                param1TextBox.Visible = false;
                param2Label.Visible = false;
                param2TextBox.Visible = false;
            }
        }

        /// <summary>
        /// If the values are not numeric where numerics are required, errorOccurred is set to true.
        /// </summary>
        /// <returns></returns>
        internal FilterConditionObject GetFilterConditionObject(out bool errorOccurred)
        {
            errorOccurred = false;

            FilterConditionObject filterConditionObject = new FilterConditionObject(AlnevioUIElements.E_UIType.AlnevioUIFilterTextRange);

            List<string> filterValues = new List<string>();
            // Values are added in start-then-end order. Visible is also false while this control
            // or a parent is hidden, and then that value is skipped.
            if (param1TextBox.Visible)
            {
                filterValues.Add(param1TextBox.Text); 
            }
            if (param2TextBox.Visible)
            {
                filterValues.Add(param2TextBox.Text);
            }

            if (onlyNumerics)
            {
                bool isNotNumeric = false;
                filterValues.ForEach(x =>
                {
                    long parsedValue;
                    // The results are ORed together, so one failing value flags the whole set.
                    isNotNumeric |= !long.TryParse(x, out parsedValue);
                });

                if (isNotNumeric)
                { 
                    AlnevioMessageBox.Show("Please supply valid numeric values for the filter conditions", "Invalid Filter Values", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    errorOccurred = true;
                }
            }

            // FilterValues is set even on error, so callers must check errorOccurred. The boxes
            // are left filled so the user can correct them.
            filterConditionObject.FilterValues = filterValues;
            if (!errorOccurred)
            { 
                //Clear the textboxs if the conditions were entered, valid and there was no other problem (exceptions etc).
                param1TextBox.Text = String.Empty;
                param2TextBox.Text = String.Empty;
            }

            return filterConditionObject;
        }
    }
}
