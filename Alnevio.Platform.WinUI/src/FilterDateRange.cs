/*
 * Turns user input into a FilterConditionObject for two kinds of filter. FilterDateRange shows no,
 * one or two date pickers depending on the chosen condition. It returns the values of the visible
 * pickers as tick strings, then resets both pickers to today. FilterEnumerationRange lists the
 * distinct, sorted labels of an enumeration as checkable items and has a right-click menu to
 * select or deselect all. It returns the descriptions of the checked items. Configure decides
 * which inputs are visible, and visibility is what GetFilterConditionObject in FilterDateRange
 * reads, so Configure should run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Alnevio.Platform.Core;
using Alnevio.Platform.Resources;
using Nevron.UI.WinForm.Controls;

namespace Alnevio.Platform.WinUI
    {
    public partial class FilterDateRange : UserControl
        {
        public FilterDateRange()
            {
            InitializeComponent();

            // With the checkbox hidden, each picker shows only its date.
            param1DateTimePicker.ShowCheckBox = false;
            param2DateTimePicker.ShowCheckBox = false;
            }

        /// <summary>
        /// Single-date conditions (after, before, equals, not_equals) show one picker; between
        /// shows both; any other condition or null hides every input, so GetFilterConditionObject
        /// then returns an empty value list.
        /// </summary>
        public void Configure(FilterConditionObject.E_FilterCondition? filterCondition = null)
            {
            if (filterCondition != null)
                {
                switch (filterCondition)
                    {
                    case FilterConditionObject.E_FilterCondition.after:
                    case FilterConditionObject.E_FilterCondition.before:
                    case FilterConditionObject.E_FilterCondition.equals:
                    case FilterConditionObject.E_FilterCondition.not_equals:
                        // The label is set again because the between branch sets it to "Start
                        // Date", and this control can be reconfigured.
                        param1Label.Text = "Date";
                        param1Label.Visible = true;
                        param1DateTimePicker.Visible = true;
                        param2Label.Visible = false;
                        param2DateTimePicker.Visible = false;
                        break;
                    case FilterConditionObject.E_FilterCondition.between:
                        param1Label.Text = "Start Date";
                        param1Label.Visible = true;
                        param1DateTimePicker.Visible = true;
                        param2Label.Visible = true;
                        param2DateTimePicker.Visible = true;
                        break;
                    default:
                        param1Label.Visible = false;
                        param1DateTimePicker.Visible = false;
                        param2Label.Visible = false;
                        param2DateTimePicker.Visible = false;
                        break;
                    }
                }
            else
                {
                param1Label.Visible = false;
                param1DateTimePicker.Visible = false;
                param2Label.Visible = false;
                param2DateTimePicker.Visible = false;
                }
            }

        /// <summary>
        /// Values are added start first, then end, each as DateTime.Ticks in decimal text; for
        /// example, between yields two entries and before yields one.
        /// </summary>
        internal FilterConditionObject GetFilterConditionObject(out Boolean errorOccurred)
            {
            errorOccurred = false;

            FilterConditionObject filterCondition = new FilterConditionObject(AlnevioUIElements.E_UIType.AlnevioUIFilterDateRange);

            List<String> filterValues = new List<String>();

            if (param1DateTimePicker.Visible)
                {
                filterValues.Add(param1DateTimePicker.Value.Ticks.ToString());
                }

            if (param2DateTimePicker.Visible)
                {
                filterValues.Add(param2DateTimePicker.Value.Ticks.ToString());
                }

            filterCondition.FilterValues = filterValues;

            // errorOccurred is only set to false above, so both pickers, including a hidden one,
            // are reset to today after their values are read.
            if (!errorOccurred)
                {
                param1DateTimePicker.Value = DateTime.Today;
                param2DateTimePicker.Value = DateTime.Today;
                }

            return filterCondition;
            }
        }

    public partial class FilterEnumerationRange : UserControl
        {
        /// <summary>
        /// The menu and its two commands are created once in the constructor and reused on every
        /// right-click.
        /// </summary>
        private readonly AlnevioNContextMenu optionsContextMenu = new AlnevioNContextMenu();
        private NCommand selectAll;
        private NCommand deselectAll;
        readonly AlnevioTreeList enumValueTreeList = new AlnevioTreeList();

        public FilterEnumerationRange()
            {
            InitializeComponent();
            // The tree list is built in code and placed in the designer's panel, since the
            // designer only lays out that panel.
            enumValueTreeList.CreateSimpleConfiguration<GenericObject>("");
            enumValueTreeListPanel.Controls.Add(enumValueTreeList);
            selectAll = optionsContextMenu.CreateCommand(ImageLibrary.transparent16, "Select All");
            deselectAll = optionsContextMenu.CreateCommand(ImageLibrary.transparent16, "Deselect All");
            optionsContextMenu.CommandClick += OptionsContextMenu_CommandClick;
            enumValueTreeList.MouseUp += treeList_MouseUp;
            }

        /// <summary>
        /// Any non-null condition shows the value list and its label; null hides both.
        /// </summary>
        public void Configure(FilterConditionObject.E_FilterCondition? filterCondition = null)
            {
            enumValueTreeList.Visible = filterCondition != null;
            param1Label.Visible = filterCondition != null;
            }

        public void AddEnumValues(EnumerationDefinition enumerationDefinition)
            {
            List<GenericObject> enumerationValues = new List<GenericObject>();

            // Keys of the definition are dropped and only its labels are kept, deduplicated; for
            // example, labels B, A, B become items A, B after the sort.
            List<String> sortedEnumLabels = enumerationDefinition.GetSimpleDefintion().Select(x => x.Value).Distinct().ToList();
            sortedEnumLabels.Sort();

            sortedEnumLabels.ForEach(x => enumerationValues.Add(new GenericObject(x)));
            enumValueTreeList.AddAtomicObjects(enumerationValues);
            }

        void treeList_MouseUp(object sender, MouseEventArgs e)
            {
            // Raises this control's own MouseUp, so containers also see clicks made on the tree
            // list.
            OnMouseUp(e);
            if (e.Button == MouseButtons.Right)
                {
                // Clearing and re-adding means the menu holds exactly these two commands each time
                // it opens.
                optionsContextMenu.Commands.Clear();

                optionsContextMenu.Commands.Add(selectAll);
                optionsContextMenu.Commands.Add(deselectAll);

                // MousePosition is in screen coordinates, which is where the menu opens.
                optionsContextMenu.Show(MousePosition);
                }
            }

        private void OptionsContextMenu_CommandClick(object sender, CommandEventArgs e)
            {
            if (e.Command == selectAll)
                {
                // Checks every node when Select All is chosen and unchecks them for Deselect All.
                enumValueTreeList.ConfigureNodeCheckStates(true);
                }
            else if (e.Command == deselectAll)
                {
                enumValueTreeList.ConfigureNodeCheckStates(false);
                }
            }

        internal FilterConditionObject GetFilterConditionObject(out Boolean errorOccurred)
            {
            errorOccurred = false;

            FilterConditionObject filterCondition = new FilterConditionObject(AlnevioUIElements.E_UIType.AlnevioUIFilterEnumerationRange);
            // Returns the labels of the checked items, the same text that AddEnumValues added;
            // with nothing checked, the list is empty.
            filterCondition.FilterValues = enumValueTreeList.GetCheckedObjects<GenericObject>().Select(x => x.Description).ToList();

            return filterCondition;
            }
        }
    }
