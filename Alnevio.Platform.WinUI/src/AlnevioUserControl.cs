/*
 * Builds a form of labelled fields from a list of renditions, fills it from an object's attribute
 * values and reports back which fields the user changed and what they now hold. CreateControls
 * makes one control per visible rendition, registers it by attribute name in a per-kind dictionary
 * and records it in layoutEntries; LayoutControls then stacks those entries down renderPanel and
 * hides the rows of collapsed sections. UpdateControls writes values in with controlsUpdating set,
 * so the change handlers ignore them. Later user edits go through FieldChanged, which sets the
 * rendition's flag in fieldsUpdated and highlights the control, and the IAlnevioUI methods read
 * those flags and the control values by attribute name. ResetControls should run before
 * CreateControls builds a new set, since the layout list is only emptied there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Alnevio.Platform.Core;
using static Alnevio.Platform.Core.AlnevioUIElements;

namespace Alnevio.Platform.WinUI
{
    /// <summary>
    /// Base of the Alnevio panels. It builds one labelled input control per DataSourceRendition
    /// into a panel (CreateControls), fills them from an AtomicObject (UpdateControls) and, as the
    /// object's IAlnevioUI, hands the values of the fields the user changed back to
    /// AtomicObject.Update. It also shows a populate instruction over the panel while it has
    /// nothing to show.
    /// </summary>
    public class AlnevioUserControl : UserControl, IAlnevioUI
    {
        #region Enumerations

        /// <summary>
        /// Extra controls CreateControls adds below the fields; combine with |.
        /// </summary>
        [Flags]
        public enum ExtendedUIControls
        {
            /// <summary>
            /// Values are tested with &amp; in CreateControls, so each added value needs a bit of
            /// its own.
            /// </summary>
            none = 0,
            addFileButton = 1
        }

        #endregion
        #region Protected members

        // Input controls by attribute name; AtomicObject.Update reads them back through IAlnevioUI.
        protected Dictionary<string, TextBox> textBoxArray = new Dictionary<string, TextBox>();
        /// <summary>
        /// CreateControl registers each control in exactly one of these dictionaries. UpdateControl
        /// takes the first dictionary that holds the name, in the order text box, combo box, check
        /// box, date picker, colour button, grid, display.
        /// </summary>
        protected Dictionary<string, AlnevioComboBox> comboBoxArray = new Dictionary<string, AlnevioComboBox>();
        protected Dictionary<string, AlnevioDateTimePicker> dateTimePickerArray = new Dictionary<string, AlnevioDateTimePicker>();
        protected Dictionary<string, CheckBox> checkBoxArray = new Dictionary<string, CheckBox>();
        protected Dictionary<string, ColourButton> colourButtonArray = new Dictionary<string, ColourButton>();
        /// <summary>
        /// A grid's contents go back as one string through GetDataGridValue, not cell by cell.
        /// </summary>
        protected Dictionary<string, DataGridView> dataGridViewArray = new Dictionary<string, DataGridView>();

        /// <summary>
        /// Display-only controls by attribute name: links, pictures, charts, progress bars, trees.
        /// </summary>
        protected Dictionary<string, Control> displayControlArray = new Dictionary<string, Control>();

        /// <summary>
        /// Set only when CreateControls is asked for ExtendedUIControls.addFileButton;
        /// ResetControls sets it back to null.
        /// </summary>
        protected Button addFileButton;

        /// <summary>
        /// X position of the input controls; the labels take the width to its left.
        /// </summary>
        protected int controlOffset = WinUIGlobalLibrary.NormalisedWidth(150);
        /// <summary>
        /// Optional cap on the width LayoutControls gives a control; while null, controls fill the
        /// panel's width.
        /// </summary>
        protected int? maxControlWidth;

        /// <summary>
        /// One flag per rendition (and attribute) index, set when the user changes that field.
        /// </summary>
        protected bool[] fieldsUpdated;

        /// <summary>
        /// When false, a field the user changes is highlighted until the visuals are reset.
        /// </summary>
        protected bool disableChangeVisualAids;

        /// <summary>
        /// The object UpdateControls last showed.
        /// </summary>
        protected AtomicObject associatedSingleAtomicObject;

        /// <summary>
        /// The object the controls stand for: an AtomicObject merged from the selected objects.
        /// </summary>
        protected object sourceObjectCommonProperties;

        #endregion
        #region Public members

        /// <summary>
        /// The first editable control CreateControls made; a dialog focuses it when shown.
        /// </summary>
        public Control initialFocusedControl;

        #endregion
        #region Private members

        /// <summary>
        /// Background FieldChanged gives an edited control. ResetControlVisuals sets it back to
        /// Color.Empty, so the control takes its default background again.
        /// </summary>
        private static readonly Color changedFieldColour = Color.FromArgb(255, 250, 205);
        /// <summary>
        /// Height of a normal row and of each label; also the least width a control is given.
        /// </summary>
        private static readonly int rowHeight = WinUIGlobalLibrary.NormalisedHeight(21);
        /// <summary>
        /// Gap above the first row, between rows and at the panel's edges.
        /// </summary>
        private static readonly int controlSpacing = WinUIGlobalLibrary.NormalisedHeight(4);

        /// <summary>
        /// Rows in the order CreateControls added them. LayoutControls walks this list and not the
        /// panel's Controls, so only rows listed here are positioned.
        /// </summary>
        private readonly List<LayoutEntry> layoutEntries = new List<LayoutEntry>();
        /// <summary>
        /// One undo action per picture box subscription; ResetControls and Dispose run them and
        /// empty the list.
        /// </summary>
        private readonly List<Action> imageUpdateUnsubscribers = new List<Action>();
        /// <summary>
        /// Shared by every label that shows a help note.
        /// </summary>
        private readonly ToolTip notesToolTip = new ToolTip();
        /// <summary>
        /// Panel the controls live in. CreateControls sets it and hooks its Resize once per new
        /// panel.
        /// </summary>
        private Panel renderPanel;
        /// <summary>
        /// When true, LayoutControls stretches the last control down to the bottom of the panel's
        /// client area.
        /// </summary>
        private bool anchorLastControlBottom;
        /// <summary>
        /// Caller's handler, invoked after each user change that FieldChanged records.
        /// </summary>
        private EventHandler valueChangedEventHandler;

        /// <summary>
        /// Set while UpdateControls fills the controls, so that filling is not taken as user edits.
        /// </summary>
        private bool controlsUpdating;

        /// <summary>
        /// Created by the first ShowPopulateInstruction and then reused. It is kept after being
        /// removed from Controls, so the text setter can still reach it.
        /// </summary>
        private Label populateInstructionLabel;
        /// <summary>
        /// Never null: the property setter turns null into an empty string.
        /// </summary>
        private string unpopulatedInstructionLabel = string.Empty;

        /// <summary>
        /// One row of the layout: a section header, or a label with its control.
        /// </summary>
        private class LayoutEntry
        {
            /// <summary>
            /// Set only for header rows; label and control then stay null and height is unused.
            /// </summary>
            public AlnevioExpanderEx sectionHeader;
            /// <summary>
            /// Null for full-width controls, which then start at the left margin.
            /// </summary>
            public Label label;
            public Control control;
            /// <summary>
            /// Height the row takes when laid out, as chosen by CreateControl or for the add-file
            /// button.
            /// </summary>
            public int height;
        }

        #endregion
        #region Construction

        /// <summary>
        /// Starts empty; nothing shows until CreateControls is given a panel.
        /// </summary>
        public AlnevioUserControl()
        {
        }

        #endregion
        #region Control creation and update

        /// <summary>
        /// Builds a label and a control for each rendition not hidden from property views, in list
        /// order, into renderPanel. A rendition naming a sub-panel starts a collapsible section.
        /// Each control is named after its attribute.
        /// </summary>
        public void CreateControls(List<DataSourceRendition> dataSourceRendition, List<DataSourceValidator> dataSourceValidator, Panel initRenderPanel, bool showNotes,
            ExtendedUIControls extendedUIControls = ExtendedUIControls.none, Dictionary<ExtendedUIControls, EventHandler> extendedControlsAddButtonEventHandlers = null,
            EventHandler mouseHoverEventHandler = null, EventHandler initValueChangedEventHandler = null, bool initAnchorLastControlBottom = false, bool doubleGridHeight = false)
        {
            // The Resize hook is added only when the panel changes, so repeated calls with the
            // same panel do not lay out several times per resize.
            if (renderPanel != initRenderPanel)
            {
                renderPanel = initRenderPanel;
                renderPanel.Resize += renderPanel_Resize;
            }
            // These two replace the settings of any earlier call.
            anchorLastControlBottom = initAnchorLastControlBottom;
            valueChangedEventHandler = initValueChangedEventHandler;

            // When the rendition count is unchanged, the flags are kept with whatever they hold; a
            // different count starts a fresh all-false array. They are indexed by rendition
            // position, hidden renditions included.
            if (fieldsUpdated == null || fieldsUpdated.Length != dataSourceRendition.Count)
            {
                fieldsUpdated = new bool[dataSourceRendition.Count];
            }

            // Layout is suspended while many controls are added. ResumeLayout(false) below skips a
            // layout pass because LayoutControls positions everything right after.
            renderPanel.SuspendLayout();
            for (int fieldIndex = 0; fieldIndex < dataSourceRendition.Count; fieldIndex++)
            {
                DataSourceRendition rendition = dataSourceRendition[fieldIndex];
                // A hidden rendition gets no control and no section header, but fieldIndex still
                // advances, so TabIndex and the flag index keep the rendition positions.
                if (rendition.isPropertyHidden)
                {
                    continue;
                }

                // The header goes before the rendition's own row, so the section starts with that
                // field. Every later row belongs to it until the next header.
                if (!string.IsNullOrEmpty(rendition.newSubPanelString))
                {
                    AlnevioExpanderEx sectionHeader = new AlnevioExpanderEx(rendition.newSubPanelString);
                    sectionHeader.ExpandedChanged += sectionHeader_ExpandedChanged;
                    renderPanel.Controls.Add(sectionHeader);
                    layoutEntries.Add(new LayoutEntry() { sectionHeader = sectionHeader });
                }

                // Validators are matched to renditions by position; a missing or shorter list
                // leaves the field editable.
                DataSourceValidator validator = (dataSourceValidator != null && fieldIndex < dataSourceValidator.Count) ? dataSourceValidator[fieldIndex] : null;
                bool fullWidth;
                int height;
                Control control = CreateControl(fieldIndex, rendition, validator != null && validator.isReadOnly, doubleGridHeight, out fullWidth, out height);
                // The control's Name is the attribute name, the same key the dictionaries use.
                control.Name = rendition.attributeName;
                control.TabIndex = fieldIndex;

                Label label = null;
                // Full-width controls (pictures, grids, charts, trees) get no label and also use
                // the label's width.
                if (!fullWidth)
                {
                    label = new Label() { Text = rendition.friendlyAttributeName, AutoEllipsis = true, TextAlign = ContentAlignment.MiddleLeft };
                    renderPanel.Controls.Add(label);
                    // The note shows as a tooltip on the label only, not on the control.
                    if (showNotes && rendition.helpFeatureDescriptor != null)
                    {
                        notesToolTip.SetToolTip(label, rendition.helpFeatureDescriptor.ToStringEx());
                    }
                }
                if (mouseHoverEventHandler != null)
                {
                    control.MouseHover += mouseHoverEventHandler;
                }
                // The first control that is registered as an input, enabled and not a read-only
                // text box gets the initial focus. SupportsControl already sees it because
                // CreateControl has registered it. Later calls do not replace it until
                // ResetControls clears it.
                if (initialFocusedControl == null && SupportsControl(rendition.attributeName) && control.Enabled && !(control is TextBoxBase && ((TextBoxBase)control).ReadOnly))
                {
                    initialFocusedControl = control;
                }

                // Headers, labels and controls go into layoutEntries in the order they are added,
                // and that is the order LayoutControls stacks them in.
                renderPanel.Controls.Add(control);
                layoutEntries.Add(new LayoutEntry() { label = label, control = control, height = height });
            }

            // The button comes after all the fields, so it is the last control when
            // anchorLastControlBottom stretches one.
            if ((extendedUIControls & ExtendedUIControls.addFileButton) != 0)
            {
                addFileButton = new Button() { Text = "Add File...", UseVisualStyleBackColor = true };
                // Only the handler keyed by addFileButton is used; without it the button does
                // nothing when clicked.
                if (extendedControlsAddButtonEventHandlers != null && extendedControlsAddButtonEventHandlers.ContainsKey(ExtendedUIControls.addFileButton))
                {
                    addFileButton.Click += extendedControlsAddButtonEventHandlers[ExtendedUIControls.addFileButton];
                }
                renderPanel.Controls.Add(addFileButton);
                layoutEntries.Add(new LayoutEntry() { control = addFileButton, height = WinUIGlobalLibrary.NormalisedHeight(25) });
            }
            renderPanel.ResumeLayout(false);

            // Positions the new rows at once, since nothing else places them in the panel.
            LayoutControls();
        }

        /// <summary>
        /// Builds the control for one rendition's control type and registers it by attribute name.
        /// A rendition without a control type, or with one that has no input control, gets a text
        /// box (read-only for display-only types).
        /// </summary>
        private Control CreateControl(int fieldIndex, DataSourceRendition rendition, bool readOnly, bool doubleGridHeight, out bool fullWidth, out int height)
        {
            // Defaults are a labelled control one row high; only the full-width and multi-line
            // cases change them.
            fullWidth = false;
            height = rowHeight;
            string attributeName = rendition.attributeName;
            // A null control type falls back to a plain editable text box.
            E_UIType controlType = rendition.controlType ?? E_UIType.AlnevioUITextBox;

            // Each input case hooks its own change event to FieldChanged with the rendition's
            // index captured. Display-only cases hook none, so they never set a flag.
            switch (controlType)
            {
                case E_UIType.AlnevioUICheckBox:
                    CheckBox checkBox = new CheckBox() { Enabled = !readOnly };
                    // CheckStateChanged also fires for changes to and from Indeterminate, and each
                    // counts as an edit.
                    checkBox.CheckStateChanged += (sender, e) => FieldChanged(fieldIndex, checkBox, e);
                    checkBoxArray[attributeName] = checkBox;
                    return checkBox;

                case E_UIType.AlnevioUIComboBox:
                    AlnevioComboBox comboBox = new AlnevioComboBox() { DropDownStyle = ComboBoxStyle.DropDownList, FlatStyle = FlatStyle.Flat, Enabled = !readOnly };
                    // Items come from the rendition's enumeration or int-to-string dictionary.
                    // DropDownList lets the user pick only listed text, which GetComboBoxValue
                    // later returns.
                    comboBox.Items.AddRange(GetComboBoxItems(rendition.extendedControlData).ToArray());
                    comboBox.SelectedIndexChanged += (sender, e) => FieldChanged(fieldIndex, comboBox, e);
                    comboBoxArray[attributeName] = comboBox;
                    return comboBox;

                case E_UIType.AlnevioUIDateTimePicker:
                    AlnevioDateTimePicker dateTimePicker = new AlnevioDateTimePicker() { Enabled = !readOnly };
                    dateTimePicker.ValueChanged += (sender, e) => FieldChanged(fieldIndex, dateTimePicker, e);
                    dateTimePickerArray[attributeName] = dateTimePicker;
                    return dateTimePicker;

                case E_UIType.AlnevioUIColourButton:
                    ColourButton colourButton = new ColourButton() { Enabled = !readOnly };
                    // ColorChanged fires from the Color setter even when UpdateControls sets it;
                    // controlsUpdating makes FieldChanged ignore that case.
                    colourButton.ColorChanged += (sender, e) => FieldChanged(fieldIndex, colourButton, e);
                    colourButtonArray[attributeName] = colourButton;
                    return colourButton;

                case E_UIType.AlnevioUILinkLabel:
                    LinkLabel linkLabel = new LinkLabel() { AutoEllipsis = true, TextAlign = ContentAlignment.MiddleLeft };
                    // The link's shown text is what gets opened, so the value must hold the
                    // address itself.
                    linkLabel.LinkClicked += (sender, e) => WinUIGlobalLibrary.InvokeBrowser(linkLabel.Text);
                    displayControlArray[attributeName] = linkLabel;
                    return linkLabel;

                case E_UIType.AlnevioUIPictureBox:
                    AlnevioPictureBox pictureBox = new AlnevioPictureBox() { SizeMode = PictureBoxSizeMode.Zoom };
                    // Image updates are subscribed only when extendedControlData is the subscribe
                    // delegate. With any other data, only UpdateControls sets the picture.
                    SubscribeImageUpdates(rendition.extendedControlData as AtomicObject.SubscribeComponentImageUpdateHandler, pictureBox);
                    displayControlArray[attributeName] = pictureBox;
                    fullWidth = true;
                    height = WinUIGlobalLibrary.NormalisedHeight(120);
                    return pictureBox;

                case E_UIType.AlnevioUIDataGridView:
                case E_UIType.AlnevioUIAsyncDataGridView:
                    DataGridView dataGridView = new DataGridView()
                    {
                        ReadOnly = readOnly,
                        AllowUserToAddRows = false,
                        AllowUserToDeleteRows = false,
                        RowHeadersVisible = false,
                        AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                        BackgroundColor = Color.White
                    };
                    AlnevioDataGridViewDescriptor gridDescriptor = rendition.extendedControlData as AlnevioDataGridViewDescriptor;
                    if (gridDescriptor != null)
                    {
                        // Each header becomes both the column name and its header text. The column
                        // count is how many values FillDataGridView puts in each row.
                        gridDescriptor.columnHeaders.ForEach(x => dataGridView.Columns.Add(x, x));
                    }
                    // Any CellValueChanged raised while UpdateControls fills the grid is ignored
                    // by FieldChanged; only later edits count.
                    dataGridView.CellValueChanged += (sender, e) => FieldChanged(fieldIndex, dataGridView, e);
                    dataGridViewArray[attributeName] = dataGridView;
                    fullWidth = true;
                    // doubleGridHeight doubles the grid's height for every grid made in this call.
                    height = WinUIGlobalLibrary.NormalisedHeight(doubleGridHeight ? 300 : 150);
                    return dataGridView;

                case E_UIType.AlnevioUIBarChart:
                    // The rendition's extended data is passed to the chart as text.
                    AlnevioBarChart barChart = new AlnevioBarChart(rendition.extendedControlData.ToStringEx());
                    displayControlArray[attributeName] = barChart;
                    fullWidth = true;
                    height = WinUIGlobalLibrary.NormalisedHeight(200);
                    return barChart;

                case E_UIType.AlnevioUIPieChart:
                    // The pie chart paints this text while it has no positive values.
                    PieChart pieChart = new PieChart() { populateInstruction = rendition.extendedControlData.ToStringEx() };
                    displayControlArray[attributeName] = pieChart;
                    fullWidth = true;
                    height = WinUIGlobalLibrary.NormalisedHeight(200);
                    return pieChart;

                case E_UIType.AlnevioUIProgressBarEntity:
                    // The 0 to 100 range matches the clamp in UpdateDisplayControl.
                    AlnevioProgressBar progressBar = new AlnevioProgressBar() { Minimum = 0, Maximum = 100 };
                    displayControlArray[attributeName] = progressBar;
                    return progressBar;

                case E_UIType.PropertiesTreeViewNew:
                    TreeView treeView = new TreeView() { BorderStyle = BorderStyle.FixedSingle };
                    displayControlArray[attributeName] = treeView;
                    fullWidth = true;
                    height = WinUIGlobalLibrary.NormalisedHeight(150);
                    return treeView;

                default:
                    // Only TextBox and MultiLineTextBox are editable. RichTextBox and every type
                    // without its own case, display types included, land here as read-only text,
                    // and RichTextBox still gets the multi-line layout.
                    bool inputTextBox = controlType == E_UIType.AlnevioUITextBox || controlType == E_UIType.AlnevioUIMultiLineTextBox;
                    bool multiLine = controlType == E_UIType.AlnevioUIMultiLineTextBox || controlType == E_UIType.AlnevioUIRichTextBox;
                    AlnevioTextBox textBox = new AlnevioTextBox()
                    {
                        ReadOnly = readOnly || !inputTextBox,
                        Multiline = multiLine,
                        ScrollBars = multiLine ? ScrollBars.Vertical : ScrollBars.None,
                        UseSystemPasswordChar = rendition.isPasswordField
                    };
                    if (multiLine)
                    {
                        // Multi-line boxes get a taller row and a vertical scroll bar; single-line
                        // ones keep rowHeight.
                        height = WinUIGlobalLibrary.NormalisedHeight(60);
                    }
                    // Read-only boxes keep the handler too; FieldChanged ignores the text changes
                    // UpdateControls makes in them.
                    textBox.TextChanged += (sender, e) => FieldChanged(fieldIndex, textBox, e);
                    textBoxArray[attributeName] = textBox;
                    return textBox;
            }
        }

        /// <summary>
        /// Removes and disposes every control in the collection and forgets the controls built by
        /// CreateControls, so CreateControls can build them afresh.
        /// </summary>
        public void ResetControls(ControlCollection controls)
        {
            // Image subscriptions are undone first, so no handler reaches a picture box that is
            // being disposed.
            UnsubscribeImageUpdates();

            // A copy of the collection is walked because Remove changes it during the loop.
            foreach (Control control in controls.Cast<Control>().ToList())
            {
                // The caller chooses the collection. Passing renderPanel.Controls also removes
                // section headers and labels, which no dictionary holds.
                controls.Remove(control);
                control.Dispose();
            }

            // fieldsUpdated is left as it is; ResetAllFieldsNotUpdated clears it.
            textBoxArray.Clear();
            comboBoxArray.Clear();
            dateTimePickerArray.Clear();
            checkBoxArray.Clear();
            colourButtonArray.Clear();
            dataGridViewArray.Clear();
            displayControlArray.Clear();
            layoutEntries.Clear();
            addFileButton = null;
            initialFocusedControl = null;
        }

        /// <summary>
        /// Shows the object's values, field by field in rendition order, in the controls built for
        /// those renditions. Filling the controls does not count as a user change.
        /// </summary>
        public void UpdateControls(AtomicObject atomicObject, List<DataSourceRendition> dataSourceRendition, List<DataSourceValidator> dataSourceValidator)
        {
            // The object is stored before the null check, so after a null call the image key
            // lookup finds no object.
            associatedSingleAtomicObject = atomicObject;
            if (atomicObject == null)
            {
                return;
            }

            // The flag stays set for the whole loop, so every change event raised by filling is
            // ignored.
            controlsUpdating = true;
            try
            {
                // Renditions and attribute values are paired by position, and the shorter list
                // ends the loop, so surplus controls keep their old values. Hidden renditions are
                // visited too, but with no control under their name nothing is written.
                for (int fieldIndex = 0; fieldIndex < dataSourceRendition.Count && fieldIndex < atomicObject.attributeData.Count; fieldIndex++)
                {
                    UpdateControl(dataSourceRendition[fieldIndex], atomicObject.attributeData[fieldIndex]);
                }
            }
            catch (Exception e)
            {
                // A failing value ends the whole fill, leaving later fields as they were, and is
                // reported as a soft error instead of being thrown.
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_INVALID_DATA_VALUE, associatedException = e });
            }
            finally
            {
                controlsUpdating = false;
            }
        }

        private void UpdateControl(DataSourceRendition rendition, QuarkObject quark)
        {
            string attributeName = rendition.attributeName;
            // current holds the raw value. GetDisplayValue gives the rendition's text form, which
            // text boxes, combo boxes and text-only display controls show.
            object value = quark.current;
            string displayValue = quark.GetDisplayValue(rendition);

            // A text box shows the display value whatever the underlying type.
            if (textBoxArray.ContainsKey(attributeName))
            {
                textBoxArray[attributeName].Text = displayValue;
            }
            else if (comboBoxArray.ContainsKey(attributeName))
            {
                AlnevioComboBox comboBox = comboBoxArray[attributeName];
                // A dated history (the lifecycle status by date) lists "date: value" per entry, named by the
                // enumeration where it has the value; the latest is selected.
                if (value is IDictionary)
                {
                    EnumerationDefinition names = rendition.extendedControlData as EnumerationDefinition;
                    comboBox.Items.Clear();
                    foreach (DictionaryEntry entry in (IDictionary)value)
                    {
                        // Each entry's value is read as a number to look up its name, and a value
                        // missing from the enumeration shows as it is. Example: a date key with
                        // value 3, where entry 3 is named Active, gives "<short date>: Active". A
                        // value that cannot be converted throws, and UpdateControls catches it.
                        long key = Convert.ToInt64(entry.Value);
                        comboBox.Items.Add(string.Format("{0:d}: {1}", entry.Key, names != null && names.enumerationObjectList.ContainsKey(key) ? names.enumerationObjectList[key].enumValue : entry.Value));
                    }
                    // The last entry in the dictionary's own order is selected; with no entries
                    // nothing is selected.
                    displayValue = comboBox.Items.Count > 0 ? comboBox.Items[comboBox.Items.Count - 1].ToString() : string.Empty;
                }
                // A value the list does not offer, such as a historic entry, is added so it shows.
                if (displayValue != string.Empty && !comboBox.Items.Contains(displayValue))
                {
                    comboBox.Items.Add(displayValue);
                }
                // IndexOf returns -1 for an empty display value that is not listed, which clears
                // the selection.
                comboBox.SelectedIndex = comboBox.Items.IndexOf(displayValue);
            }
            else if (checkBoxArray.ContainsKey(attributeName))
            {
                // A value that gives no bool leaves the box Indeterminate, which GetCheckBoxValue
                // reads back as "Indeterminate".
                bool? isChecked = value.ConvertOrNull<bool>(true);
                checkBoxArray[attributeName].CheckState = isChecked.HasValue ? (isChecked.Value ? CheckState.Checked : CheckState.Unchecked) : CheckState.Indeterminate;
            }
            else if (dateTimePickerArray.ContainsKey(attributeName))
            {
                // Dates are stored as ticks; a date outside the picker's range is not shown.
                DateTime? dateTime = value is DateTime ? (DateTime)value : (DateTime?)null;
                long? ticks = value.ConvertOrNull<long>(true);
                // A DateTime value is used before a tick count. The bounds test keeps the DateTime
                // constructor from throwing on out-of-range ticks.
                if (dateTime == null && ticks.HasValue && ticks.Value >= DateTime.MinValue.Ticks && ticks.Value <= DateTime.MaxValue.Ticks)
                {
                    dateTime = new DateTime(ticks.Value);
                }
                AlnevioDateTimePicker dateTimePicker = dateTimePickerArray[attributeName];
                // Outside MinDate to MaxDate, the picker keeps its previous value instead of
                // throwing.
                if (dateTime.HasValue && dateTime.Value >= dateTimePicker.MinDate && dateTime.Value <= dateTimePicker.MaxDate)
                {
                    dateTimePicker.Value = dateTime.Value;
                }
            }
            else if (colourButtonArray.ContainsKey(attributeName))
            {
                // A value that is not a Color leaves the button's colour as it was.
                if (value is Color)
                {
                    colourButtonArray[attributeName].Color = (Color)value;
                }
            }
            else if (dataGridViewArray.ContainsKey(attributeName))
            {
                // The grid is rebuilt from the value's text form, in the rendition's descriptor
                // format.
                FillDataGridView(dataGridViewArray[attributeName], rendition.extendedControlData as AlnevioDataGridViewDescriptor, value.ToStringEx());
            }
            else if (displayControlArray.ContainsKey(attributeName))
            {
                UpdateDisplayControl(displayControlArray[attributeName], value, displayValue);
            }
        }

        private static void UpdateDisplayControl(Control control, object value, string displayValue)
        {
            // The final else catches every other display control, the link label for one, which
            // just shows the display text. A value that is not an Image clears the picture.
            if (control is AlnevioPictureBox)
            {
                ((AlnevioPictureBox)control).Image = value as Image;
            }
            else if (control is AlnevioBarChart)
            {
                AlnevioBarChart barChart = (AlnevioBarChart)control;
                BarChartDataObject barChartData = value as BarChartDataObject;
                // No data, or data with no series, shows the empty chart instead of an empty plot.
                if (barChartData == null || barChartData.dataSeries.Count == 0)
                {
                    barChart.ConfigureAsEmpty();
                }
                else
                {
                    barChart.dataSeriesCollection = barChartData.dataSeries;
                    barChart.PopulateChart(barChartData.suppressGraphWarnings);
                }
            }
            else if (control is PieChart)
            {
                ((PieChart)control).pieChartData = value as PieChartDataObject;
                // The pie chart paints from pieChartData in OnPaint, so it is invalidated to
                // redraw.
                control.Invalidate();
            }
            else if (control is AlnevioProgressBar)
            {
                // Progress is clamped to the bar's 0 to 100 range, and a null conversion gives 0.
                // Example: 130.7 gives 100, -5 gives 0, and 42.9 gives 42 after the cast.
                double? progress = value.ConvertOrNull<double>(true);
                ((AlnevioProgressBar)control).Value = (int)Math.Max(0, Math.Min(100, progress ?? 0));
            }
            else if (control is TreeView)
            {
                FillTreeView((TreeView)control, value);
            }
            else
            {
                control.Text = displayValue;
            }
        }

        /// <summary>
        /// One row per row-separated part of the data, cells split on the column separators; a
        /// stored value with an alternate (display) value shows the alternate.
        /// </summary>
        private static void FillDataGridView(DataGridView dataGridView, AlnevioDataGridViewDescriptor gridDescriptor, string gridData)
        {
            // Rows are cleared first, so an empty value or a missing descriptor leaves an empty
            // grid.
            dataGridView.Rows.Clear();
            if (gridDescriptor == null || gridData == string.Empty)
            {
                return;
            }

            // A trailing row separator yields a last row of empty cells.
            foreach (string row in gridData.Split(gridDescriptor.rowSeparator))
            {
                string[] cells = row.Split(gridDescriptor.columnSeparators.ToArray());
                // Each row gets exactly one value per header: extra cells are dropped and missing
                // ones become empty. Example: three headers and the row "a,b" split on ',' give
                // "a", "b", "".
                object[] rowValues = new object[gridDescriptor.columnHeaders.Count];
                for (int column = 0; column < rowValues.Length; column++)
                {
                    string cell = column < cells.Length ? cells[column] : string.Empty;
                    // alternateValues maps a stored value to the value shown; GetDataGridValue
                    // maps it back.
                    rowValues[column] = (gridDescriptor.alternateValues != null && gridDescriptor.alternateValues.ContainsKey(cell)) ? gridDescriptor.alternateValues[cell] : cell;
                }
                dataGridView.Rows.Add(rowValues);
            }
        }

        /// <summary>
        /// A dictionary value becomes one node per key; a value that is itself a dictionary gives
        /// the key's child nodes ("key: value").
        /// </summary>
        private static void FillTreeView(TreeView treeView, object value)
        {
            // BeginUpdate holds repainting until all nodes are added.
            treeView.BeginUpdate();
            treeView.Nodes.Clear();
            // A value that is not a dictionary leaves the tree empty.
            IDictionary dictionary = value as IDictionary;
            if (dictionary != null)
            {
                foreach (DictionaryEntry entry in dictionary)
                {
                    IDictionary childDictionary = entry.Value as IDictionary;
                    // Only two levels are built, and a dictionary nested inside a child shows as
                    // its text form. Example: {A: {x: 1}, B: 2} gives node A with child "x: 1",
                    // and node "B: 2".
                    TreeNode node = treeView.Nodes.Add(childDictionary != null ? entry.Key.ToStringEx() : entry.Key.ToStringEx() + ": " + entry.Value.ToStringEx());
                    if (childDictionary != null)
                    {
                        foreach (DictionaryEntry childEntry in childDictionary)
                        {
                            node.Nodes.Add(FormatTreeValue(childEntry.Key) + ": " + FormatTreeValue(childEntry.Value));
                        }
                    }
                }
            }
            treeView.EndUpdate();
        }

        private static string FormatTreeValue(object value)
        {
            // Dates in child rows show as short dates; top-level values are shown through
            // ToStringEx as they are.
            return value is DateTime ? ((DateTime)value).ToShortDateString() : value.ToStringEx();
        }

        private static List<string> GetComboBoxItems(object extendedControlData)
        {
            EnumerationDefinition enumerationDefinition = extendedControlData as EnumerationDefinition;
            if (enumerationDefinition != null && enumerationDefinition.enumerationObjectList != null)
            {
                // Deleted and historic names are not offered for picking. UpdateControl adds a
                // historic value back only when an object holds it.
                IEnumerable<string> enumValues = enumerationDefinition.enumerationObjectList.Values.Where(x => !x.isDeleted && !x.isHistoric).Select(x => x.enumValue);
                // displaySorted orders the names by text; otherwise they keep the dictionary's
                // order.
                return (enumerationDefinition.displaySorted ? enumValues.OrderBy(x => x) : enumValues).ToList();
            }
            // An int-keyed dictionary offers its strings in the dictionary's order; any other data
            // gives an empty list.
            if (extendedControlData is Dictionary<int, string>)
            {
                return ((Dictionary<int, string>)extendedControlData).Values.ToList();
            }
            return new List<string>();
        }

        #endregion
        #region Field state and visuals

        private void FieldChanged(int fieldIndex, Control control, EventArgs e)
        {
            // Changes made while UpdateControls fills the controls are not edits: they set no
            // flag, add no highlight and send no notice to the caller.
            if (controlsUpdating)
            {
                return;
            }

            // The bounds check covers an index beyond the current flag array, which is then not
            // recorded.
            if (fieldsUpdated != null && fieldIndex < fieldsUpdated.Length)
            {
                fieldsUpdated[fieldIndex] = true;
            }
            // Colour buttons are not highlighted, and ResetControlVisuals skips them too, so their
            // background is left alone.
            if (!disableChangeVisualAids && !(control is ColourButton))
            {
                control.BackColor = changedFieldColour;
            }
            // The caller receives the changed control as sender.
            valueChangedEventHandler?.Invoke(control, e);
        }

        /// <summary>
        /// Clears the change highlights; with showAsyncLoadInstruction the populate instruction is
        /// shown until the caller clears it.
        /// </summary>
        public void ResetControlVisuals(bool showAsyncLoadInstruction = false)
        {
            // Goes over every recorded control, hidden ones included; header rows have no control
            // and are passed over.
            foreach (LayoutEntry layoutEntry in layoutEntries.Where(x => x.control != null && !(x.control is ColourButton)))
            {
                layoutEntry.control.BackColor = Color.Empty;
            }

            if (showAsyncLoadInstruction)
            {
                ShowPopulateInstruction();
            }
        }

        public void ResetAllFieldsNotUpdated()
        {
            if (fieldsUpdated != null)
            {
                // Marks every field as unchanged without touching the highlights; the array keeps
                // its length.
                Array.Clear(fieldsUpdated, 0, fieldsUpdated.Length);
            }
        }

        #endregion
        #region Layout

        /// <summary>
        /// Lays the controls out again for the render panel's width; resetControlPositions also
        /// scrolls back to the top.
        /// </summary>
        public virtual void ResizeUserControl(bool resetControlPositions = false)
        {
            if (resetControlPositions && renderPanel != null)
            {
                // Point.Empty scrolls to the top before layout, and LayoutControls reads
                // AutoScrollPosition, so the rows are placed from the top.
                renderPanel.AutoScrollPosition = Point.Empty;
            }
            LayoutControls();
        }

        private void LayoutControls()
        {
            if (renderPanel == null)
            {
                return;
            }

            // Rows are placed relative to the current scroll offset, whose Y is zero or negative,
            // so a scrolled panel keeps its rows in place. Example: scrolled down by 100 with
            // spacing 4, y starts at -96.
            int y = renderPanel.AutoScrollPosition.Y + controlSpacing;
            // The width never drops below one label column plus one row height. Example: with
            // controlOffset 150, rowHeight 21, spacing 4 and a 120-wide client area, the width is
            // 171, not 116.
            int width = Math.Max(controlOffset + rowHeight, renderPanel.ClientSize.Width - controlSpacing);
            AlnevioExpanderEx currentSection = null;
            // Found once before the loop, so anchorLastControlBottom stretches only the final row
            // with a control; that is the add-file button when one was made.
            LayoutEntry lastControlEntry = layoutEntries.LastOrDefault(x => x.control != null);

            renderPanel.SuspendLayout();
            foreach (LayoutEntry layoutEntry in layoutEntries)
            {
                if (layoutEntry.sectionHeader != null)
                {
                    currentSection = layoutEntry.sectionHeader;
                    // Headers span the full width and keep their own height.
                    currentSection.SetBounds(0, y, width, currentSection.Height);
                    y += currentSection.Height + controlSpacing;
                    continue;
                }

                // Rows of a collapsed section are hidden and take no space.
                bool shown = currentSection == null || currentSection.Expanded;
                layoutEntry.control.Visible = shown;
                if (layoutEntry.label != null)
                {
                    layoutEntry.label.Visible = shown;
                }
                if (!shown)
                {
                    continue;
                }

                // Labelled rows start at controlOffset and full-width rows at the left margin.
                // Example: width 600, controlOffset 150 and spacing 4 give a 446-wide labelled
                // control and a 592-wide full-width one.
                int controlX = layoutEntry.label != null ? controlOffset : controlSpacing;
                int controlWidth = width - controlX - controlSpacing;
                if (maxControlWidth.HasValue)
                {
                    // The cap narrows a control but does not move it.
                    controlWidth = Math.Min(controlWidth, maxControlWidth.Value);
                }
                int height = layoutEntry.height;
                if (anchorLastControlBottom && layoutEntry == lastControlEntry)
                {
                    // Stretches the last control to fill what is left of the visible client
                    // height, never below its own height. Example: client height 500, y 300 and
                    // spacing 4 give 196 when the row's own height is smaller.
                    height = Math.Max(height, renderPanel.ClientSize.Height - y - controlSpacing);
                }

                if (layoutEntry.label != null)
                {
                    // Labels fill the column left of controlOffset less a margin on each side;
                    // with 150 and 4 that is 142 wide.
                    layoutEntry.label.SetBounds(controlSpacing, y, controlOffset - 2 * controlSpacing, rowHeight);
                }
                // The Max with rowHeight keeps a control at least one row wide when the cap or a
                // narrow panel would leave less.
                layoutEntry.control.SetBounds(controlX, y, Math.Max(controlWidth, rowHeight), height);
                y += height + controlSpacing;
            }
            // ResumeLayout(true) performs any pending layout now that all rows are placed.
            renderPanel.ResumeLayout(true);
        }

        private void renderPanel_Resize(object sender, EventArgs e)
        {
            // Widths depend on the client width, so every resize places all rows again.
            LayoutControls();
        }

        private void sectionHeader_ExpandedChanged(object sender, EventArgs e)
        {
            // Collapsing or expanding a section changes which rows take space, so every row is
            // placed again.
            LayoutControls();
        }

        #endregion
        #region Populate instruction

        /// <summary>
        /// Text of the instruction shown over the control while it has nothing to show.
        /// </summary>
        public string UnpopulatedInstructionLabel
        {
            get { return unpopulatedInstructionLabel; }
            set
            {
                // Null becomes empty, and an instruction already created takes the new text at
                // once.
                unpopulatedInstructionLabel = value ?? string.Empty;
                if (populateInstructionLabel != null)
                {
                    populateInstructionLabel.Text = unpopulatedInstructionLabel;
                }
            }
        }

        /// <summary>
        /// Covers the control with the instruction text; may be called from any thread.
        /// </summary>
        public void ShowPopulateInstruction()
        {
            // From another thread, the call is queued to the UI thread and returns at once, so the
            // label may not show yet when it returns.
            if (InvokeRequired)
            {
                BeginInvoke(AlnevioMethodInvoker.CreateMethodInvoker(ShowPopulateInstruction));
                return;
            }

            if (populateInstructionLabel == null)
            {
                populateInstructionLabel = new Label()
                {
                    TextAlign = ContentAlignment.MiddleCenter,
                    BackColor = Color.White,
                    ForeColor = Color.DimGray,
                    Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
                };
            }
            populateInstructionLabel.Text = unpopulatedInstructionLabel;
            // The label covers the whole client area of this control, not just renderPanel, and
            // its anchors keep it covering as the control resizes.
            populateInstructionLabel.Bounds = ClientRectangle;
            if (!Controls.Contains(populateInstructionLabel))
            {
                // Added only once; later calls only refresh its text and size.
                Controls.Add(populateInstructionLabel);
            }
            // Brought to the front every time, so it stays above controls added since.
            populateInstructionLabel.BringToFront();
        }

        /// <summary>
        /// Removes the instruction; refreshControl also repaints the control at once. May be called
        /// from any thread.
        /// </summary>
        public void ClearPopulateInstruction(bool refreshControl = false)
        {
            if (InvokeRequired)
            {
                // refreshControl is captured, so the queued call does the same as a direct one.
                BeginInvoke(AlnevioMethodInvoker.CreateMethodInvoker(() => ClearPopulateInstruction(refreshControl)));
                return;
            }

            if (populateInstructionLabel != null && Controls.Contains(populateInstructionLabel))
            {
                // The label is removed but kept for the next ShowPopulateInstruction.
                Controls.Remove(populateInstructionLabel);
            }
            if (refreshControl)
            {
                // Refresh repaints at once instead of waiting for the next paint message.
                Refresh();
            }
        }

        #endregion
        #region Events

        /// <summary>
        /// Derived controls register their library and settings callbacks here; each registration
        /// must be undone in UnsubscribeFromEvents.
        /// </summary>
        protected virtual void SubscribeToEvents()
        {
        }

        /// <summary>
        /// Counterpart of SubscribeToEvents; overrides undo there what they registered.
        /// </summary>
        protected virtual void UnsubscribeFromEvents()
        {
        }

        /// <summary>
        /// Subscribes the picture box to the objects' image updates, so an image that arrives
        /// later for the shown object replaces the one shown.
        /// </summary>
        private void SubscribeImageUpdates(AtomicObject.SubscribeComponentImageUpdateHandler subscribeImageUpdates, AlnevioPictureBox pictureBox)
        {
            if (subscribeImageUpdates == null)
            {
                return;
            }

            // The handler may run off the UI thread and then queues the assignment to it. It does
            // nothing once the picture box is disposed.
            AtomicObject.UpdateImageHandler updateImageHandler = (image, imageKey) =>
            {
                if (pictureBox.IsDisposed)
                {
                    return;
                }
                if (pictureBox.InvokeRequired)
                {
                    pictureBox.BeginInvoke(AlnevioMethodInvoker.CreateMethodInvoker(() => pictureBox.Image = image));
                }
                else
                {
                    pictureBox.Image = image;
                }
            };
            // The key function reads associatedSingleAtomicObject each time it is called, so it
            // gives the key of the object UpdateControls showed last, or null when there is none.
            Func<string> imageKey = () => associatedSingleAtomicObject != null ? associatedSingleAtomicObject.GetImageKey() : null;

            // true subscribes. The undo action stored below passes the same two delegate instances
            // with false.
            subscribeImageUpdates(true, updateImageHandler, imageKey);
            imageUpdateUnsubscribers.Add(() => subscribeImageUpdates(false, updateImageHandler, imageKey));
        }

        private void UnsubscribeImageUpdates()
        {
            // Each undo action runs once, and clearing the list makes a second call do nothing.
            imageUpdateUnsubscribers.ForEach(x => x());
            imageUpdateUnsubscribers.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            // The subscriptions are undone and the tooltip released only when called through
            // Dispose(), not from a finalizer.
            if (disposing)
            {
                UnsubscribeImageUpdates();
                notesToolTip.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        #region IAlnevioUI

        public bool AttributeUpdated(int attributeIndex)
        {
            // No array yet, or an index outside it, counts as not updated.
            return fieldsUpdated != null && attributeIndex >= 0 && attributeIndex < fieldsUpdated.Length && fieldsUpdated[attributeIndex];
        }

        public bool SupportsControl(string controlName)
        {
            // Display-only controls are not counted, so links, pictures, charts, progress bars and
            // trees never report values; read-only text boxes do.
            return textBoxArray.ContainsKey(controlName) || comboBoxArray.ContainsKey(controlName) || dateTimePickerArray.ContainsKey(controlName)
                || checkBoxArray.ContainsKey(controlName) || colourButtonArray.ContainsKey(controlName) || dataGridViewArray.ContainsKey(controlName);
        }

        public string GetTextBoxValue(string controlName)
        {
            // Null means there is no text box of that name, which differs from an empty text.
            return textBoxArray.ContainsKey(controlName) ? textBoxArray[controlName].Text : null;
        }

        public string GetComboBoxValue(string controlName)
        {
            // Returns the shown text, which for a dated history is the whole "date: value" entry.
            return comboBoxArray.ContainsKey(controlName) ? comboBoxArray[controlName].Text : null;
        }

        /// <summary>
        /// "Checked", "Unchecked" or "Indeterminate".
        /// </summary>
        public string GetCheckBoxValue(string controlName)
        {
            // Null when no check box has that name.
            return checkBoxArray.ContainsKey(controlName) ? checkBoxArray[controlName].CheckState.ToString() : null;
        }

        public DateTime GetDateTimeValue(string controlName)
        {
            // Gives default(DateTime) when there is no picker of that name, since DateTime cannot
            // be null.
            return dateTimePickerArray.ContainsKey(controlName) ? dateTimePickerArray[controlName].Value : default(DateTime);
        }

        /// <summary>
        /// The grid's rows in the descriptor's format: cells joined by the first column separator,
        /// rows by the row separator, display values turned back into the values they stand for.
        /// Null when no grid has that name.
        /// </summary>
        public string GetDataGridValue(string controlName, AlnevioDataGridViewDescriptor dataGridViewDescriptor)
        {
            if (!dataGridViewArray.ContainsKey(controlName) || dataGridViewDescriptor == null)
            {
                return null;
            }

            List<string> rows = new List<string>();
            foreach (DataGridViewRow row in dataGridViewArray[controlName].Rows)
            {
                List<string> cells = new List<string>();
                foreach (DataGridViewCell cell in row.Cells)
                {
                    // Cells are read in column order, and each text is mapped back through
                    // alternateValues by value. When several keys share a display value, the first
                    // match in the dictionary's order wins.
                    string cellValue = cell.Value.ToStringEx();
                    if (dataGridViewDescriptor.alternateValues != null && dataGridViewDescriptor.alternateValues.ContainsValue(cellValue))
                    {
                        cellValue = dataGridViewDescriptor.alternateValues.First(x => x.Value == cellValue).Key;
                    }
                    cells.Add(cellValue);
                }
                // Only the first column separator is used when joining, while FillDataGridView
                // splits on all of them. Example: separators ',' and ';' with cells a and b give
                // "a,b".
                rows.Add(string.Join(dataGridViewDescriptor.columnSeparators[0].ToString(), cells));
            }
            // An empty grid gives an empty string, not null.
            return string.Join(dataGridViewDescriptor.rowSeparator.ToString(), rows);
        }

        #endregion
        #region Nested controls

        /// <summary>
        /// Button showing a colour swatch; clicking it picks another colour.
        /// </summary>
        protected class ColourButton : Button
        {
            /// <summary>
            /// Starts as Color.Empty, whose alpha is zero, so the swatch shows the button face
            /// until a colour is set.
            /// </summary>
            private Color colour = Color.Empty;

            public event EventHandler ColorChanged;

            public Color Color
            {
                get { return colour; }
                set
                {
                    // The event fires on every assignment, even for the same colour, and also when
                    // UpdateControls sets it; FieldChanged drops that case.
                    colour = value;
                    Invalidate();
                    ColorChanged?.Invoke(this, EventArgs.Empty);
                }
            }

            protected override void OnClick(EventArgs e)
            {
                base.OnClick(e);
                using (ColorDialog colorDialog = new ColorDialog() { Color = colour })
                {
                    // The dialog is owned by the button's form. Any result other than OK leaves
                    // the colour unchanged.
                    if (colorDialog.ShowDialog(FindForm()) == DialogResult.OK)
                    {
                        Color = colorDialog.Color;
                    }
                }
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                // The swatch is inset 4 pixels on each side and outlined. Example: a 100 by 25
                // client area gives a 92 by 17 swatch at (4, 4).
                Rectangle swatch = Rectangle.Inflate(ClientRectangle, -4, -4);
                using (Brush swatchBrush = new SolidBrush(colour))
                {
                    e.Graphics.FillRectangle(swatchBrush, swatch);
                }
                e.Graphics.DrawRectangle(SystemPens.ControlDark, swatch);
            }
        }

        /// <summary>
        /// Pie of a PieChartDataObject's values with a legend of their names on the right; the
        /// populate instruction shows while there is no data.
        /// </summary>
        private class PieChart : Control
        {
            /// <summary>
            /// Slices cycle through these eight colours, so a ninth slice reuses the first.
            /// </summary>
            private static readonly Color[] sliceColours = { Color.SteelBlue, Color.IndianRed, Color.SeaGreen, Color.Goldenrod, Color.MediumPurple, Color.Gray, Color.Teal, Color.Orange };

            public PieChartDataObject pieChartData;
            public string populateInstruction = string.Empty;

            public PieChart()
            {
                // User painting with double buffering and redraw on resize, so OnPaint draws the
                // whole pie at every size.
                SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
                BackColor = Color.White;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);

                // Zero and negative values are left out of the total and out of the slices alike,
                // so the drawn slices make a full circle.
                int total = pieChartData == null ? 0 : pieChartData.dataSeries.Values.Where(x => x > 0).Sum();
                // No data, or no positive value, shows the populate instruction instead of a pie.
                if (total == 0)
                {
                    TextRenderer.DrawText(e.Graphics, populateInstruction, Font, ClientRectangle, Color.DimGray, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
                    return;
                }

                // With a legend the pie takes at most half the width, 8 pixels are left as margin,
                // and the diameter is at least 1. Example: 400 by 200 with a legend gives min(200,
                // 200) - 8 = 192.
                int diameter = Math.Max(1, Math.Min(Height, pieChartData.showLegend ? Width / 2 : Width) - 8);
                // The pie sits 4 pixels from the left and is centred vertically.
                Rectangle pie = new Rectangle(4, (Height - diameter) / 2, diameter, diameter);
                // Slices start at the top, at -90 degrees, and advance by their sweep angles.
                float startAngle = -90;
                int slice = 0;
                foreach (KeyValuePair<string, int> dataPoint in pieChartData.dataSeries.Where(x => x.Value > 0))
                {
                    // Each slice's angle is its share of the total. Example: values 30 and 10 give
                    // 270 and 90 degrees.
                    float sweepAngle = 360F * dataPoint.Value / total;
                    using (Brush sliceBrush = new SolidBrush(sliceColours[slice % sliceColours.Length]))
                    {
                        e.Graphics.FillPie(sliceBrush, pie, startAngle, sweepAngle);
                        if (pieChartData.showLegend)
                        {
                            // Legend rows stack from the top beside the pie, one font height plus
                            // 4 pixels apart, and each uses its slice's brush.
                            int legendY = 4 + slice * (Font.Height + 4);
                            e.Graphics.FillRectangle(sliceBrush, pie.Right + 12, legendY, Font.Height, Font.Height);
                            // Each legend entry reads "name (value)" next to its colour square.
                            TextRenderer.DrawText(e.Graphics, dataPoint.Key + " (" + dataPoint.Value + ")", Font, new Point(pie.Right + 16 + Font.Height, legendY), Color.Black);
                        }
                    }
                    startAngle += sweepAngle;
                    slice++;
                }
            }
        }

        #endregion
    }
}
