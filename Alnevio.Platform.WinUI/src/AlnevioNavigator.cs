/*
 * A WinForms base control that keeps a filter drop-down and a view drop-down in step with the
 * configurations stored for the concrete control type. It reacts to a change by reconfiguring and
 * repopulating. InitialiseNavigator must run first: it stores the supplied combo boxes, buttons,
 * populate callback and instruction panel, fills both lists, then wires the handlers. Selection
 * changes, configuration-updated notifications and context-menu toggles all end in
 * ConfigureSelectedFilter or ConfigureSelectedView, which are virtual and empty here, followed by
 * the populateControl callback. A right click on a tree list header builds a menu of column
 * visibility toggles whose clicks update and save the view configuration.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using Nevron.GraphicsCore;
using Alnevio.Platform.Core;
using System.Drawing;
using Nevron.UI.WinForm.Controls;
using Alnevio.Platform.Resources;

namespace Alnevio.Platform.WinUI
{
    /// <summary>
    /// Every configurator and dialog call passes this.GetType(), so each derived navigator type
    /// sees its own set of filters and views rather than one shared list.
    /// </summary>
    public class AlnevioNavigator : AlnevioUserControl
    {
        /// <summary>
        /// Added to instructionPanel only by ConfigureInstructionPanel, and only when its label has
        /// text.
        /// </summary>
        protected readonly UserInstruction userInstruction = new UserInstruction();
        public FilterConfigurationObject filterConfigurationObject;
        protected AlnevioComboBox filterSelectionComboBox;
        protected Button editActiveFilters;
        /// <summary>
        /// Name of the filter last applied. The SelectedValueChanged handler compares against it,
        /// so selecting an item that is already applied does not reconfigure or repopulate again.
        /// </summary>
        string lastSelectedFilterName = string.Empty;
        public ViewConfigurationObject viewConfigurationObject;
        protected AlnevioComboBox viewSelectionComboBox;
        protected Button editActiveViews;
        string lastSelectedViewName = string.Empty;
        private System.Windows.Forms.Panel instructionPanel;
        /// <summary>
        /// Supplied through InitialiseNavigator and invoked without a null check after every
        /// configuration change. It must therefore be set before any selection change, forced
        /// update or menu toggle can happen.
        /// </summary>
        protected Action populateControl;
        protected AlnevioNContextMenu alnevioContextMenu = new AlnevioNContextMenu();

        /// <summary>
        /// Fallback tree list for treeList_MouseUp when the sender is not an AlnevioTreeList, and
        /// the tree list that receives every copy-command click.
        /// </summary>
        public AlnevioTreeList baseTreeList = null;
        internal AlnevioNavigatorCore alnevioNavigatorCore = null;

        /// <summary>
        /// Client position of the last right click that hit a tree node; handed to
        /// ProcessCopyCommandMenuClick so copy commands act on that node.
        /// </summary>
        public System.Drawing.Point lastMouseUpLocation = new System.Drawing.Point();

        public AlnevioNavigator() 
            : base()
        {
            // Subscribed once here; the menu's commands are cleared and rebuilt on each mouse up,
            // so this one subscription serves every menu shown.
            this.alnevioContextMenu.CommandClick += new CommandEventHandler(this.alnevioContextMenu_CommandClick);
        }

        /// <summary>
        /// Any control argument may be null and its wiring is then skipped. The lists are filled
        /// before the SelectedValueChanged handlers are attached, so setting the initial selection
        /// neither reconfigures nor calls populateControl.
        /// </summary>
        public void InitialiseNavigator(AlnevioComboBox initFilterSelectionComboBox, Button initEditActiveFilters,
            AlnevioComboBox initViewSelectionComboBox, Button initEditActiveViews, Action initPopulateControl, 
            System.Windows.Forms.Panel initInstructionPanel)
        {
            this.filterSelectionComboBox = initFilterSelectionComboBox;
            this.editActiveFilters = initEditActiveFilters;
            this.viewSelectionComboBox = initViewSelectionComboBox;
            this.editActiveViews = initEditActiveViews;
            this.populateControl = initPopulateControl;
            this.instructionPanel = initInstructionPanel;

            UpdateAvailableFilters();
            UpdateAvailableViews();

            if (this.filterSelectionComboBox != null)
            {
                this.filterSelectionComboBox.SelectedValueChanged += new EventHandler(this.filterSelectionComboBox_SelectedValueChanged);
            }
            if (this.editActiveFilters != null)
            {
                this.editActiveFilters.Click += new EventHandler(this.editActiveFilters_Click);
            }

            if (this.viewSelectionComboBox != null)
            {
                this.viewSelectionComboBox.SelectedValueChanged += new EventHandler(this.viewSelectionComboBox_SelectedValueChanged);
            }
            if (this.editActiveViews != null)
            {
                this.editActiveViews.Click += new EventHandler(this.editActiveViews_Click);
            }
        }
        /// <summary>
        /// Rebuilds the filter list and keeps the current selection when a filter of that name
        /// still exists, otherwise selecting the type's default. Example: "Open" was selected but
        /// only "All" and "Closed" now exist, so the default is chosen. With forceRepopulate the
        /// filter is reapplied even when no configurations exist; filterConfigurationObject then
        /// keeps its previous value.
        /// </summary>
        protected virtual void UpdateAvailableFilters(bool forceRepopulate = false)
        {
            if (this.filterSelectionComboBox != null)
            {
                string selectedFilterName = string.Empty;
                if (this.filterSelectionComboBox.Items.Count > 0)
                {
                    // Captured before Clear because clearing the items also drops the selection.
                    selectedFilterName = this.filterSelectionComboBox.SelectedItem.ToStringEx();
                }
                this.filterSelectionComboBox.Items.Clear();

                List<FilterConfigurationObject> availableFilterConfigurations = FilterConfigurator.GetFilterConfigurations(this.GetType());
                if (availableFilterConfigurations.Count > 0)
                {
                    this.filterSelectionComboBox.Items.AddRange(availableFilterConfigurations.Select(x => x.FilterName).ToArray());

                    // The items are filter names, not objects, so the matching configuration is
                    // found again by name.
                    if (selectedFilterName != String.Empty && availableFilterConfigurations.Any(x => x.FilterName == selectedFilterName))
                    {
                        this.filterConfigurationObject = availableFilterConfigurations.Where(x => x.FilterName == selectedFilterName).First();
                        this.filterSelectionComboBox.SelectedItem = selectedFilterName;
                    }
                    else
                    {
                        // Reached when nothing was selected before or when the previous name is no
                        // longer among the configurations.
                        this.filterConfigurationObject = FilterConfigurator.GetDefaultFilterConfiguration(this.GetType());
                        this.filterSelectionComboBox.SelectedItem = this.filterConfigurationObject.FilterName;
                    }

                    // Recorded so the SelectedValueChanged handler treats this selection as
                    // already applied.
                    this.lastSelectedFilterName = this.filterSelectionComboBox.SelectedItem.ToString();
                }

                if (forceRepopulate == true)
                {
                    this.ConfigureSelectedFilter();
                    this.populateControl();
                }
            }
        }
        /// <summary>
        /// Same steps as UpdateAvailableFilters, applied to view names and ViewConfigurator. The
        /// previous view name survives a refresh only if it still exists.
        /// </summary>
        protected virtual void UpdateAvailableViews(bool forceRepopulate = false)
        {
            if (this.viewSelectionComboBox != null)
            {
                string selectedViewName = string.Empty;
                if (this.viewSelectionComboBox.Items.Count > 0)
                {
                    selectedViewName = this.viewSelectionComboBox.SelectedItem.ToStringEx();
                }
                this.viewSelectionComboBox.Items.Clear();

                List<ViewConfigurationObject> availableViewConfigurations = ViewConfigurator.GetViewConfigurations(this.GetType());
                if (availableViewConfigurations.Count > 0)
                {
                    this.viewSelectionComboBox.Items.AddRange(availableViewConfigurations.Select(x => x.ViewName).ToArray());

                    if (selectedViewName != String.Empty && availableViewConfigurations.Any(x => x.ViewName == selectedViewName))
                    {
                        this.viewConfigurationObject = availableViewConfigurations.Where(x => x.ViewName == selectedViewName).First();
                        this.viewSelectionComboBox.SelectedItem = selectedViewName;
                    }
                    else
                    {
                        this.viewConfigurationObject = ViewConfigurator.GetDefaultViewConfiguration(this.GetType());
                        this.viewSelectionComboBox.SelectedItem = this.viewConfigurationObject.ViewName;
                    }

                    this.lastSelectedViewName = this.viewSelectionComboBox.SelectedItem.ToString();
                }

                if (forceRepopulate == true)
                {
                    this.ConfigureSelectedView();
                    this.populateControl();
                }
            }
        }
        public virtual void ConfigureSelectedFilter() { }
        public virtual void ConfigureSelectedView(bool reassembleComponentProperties = true) { }
        /// <summary>
        /// Shows the instruction control filling the panel when its label has text; otherwise
        /// collapses the panel to zero height so it takes no space.
        /// </summary>
        public virtual void ConfigureInstructionPanel()
        {
            if (this.instructionPanel != null)
            {
                if (this.userInstruction.instructionLabel.Text != string.Empty)
                {
                    this.userInstruction.Dock = DockStyle.Fill;
                    this.instructionPanel.Controls.Add(this.userInstruction);
                    this.userInstruction.closeButtonClicked += new MouseEventHandler(UserInstructionCloseButtonClicked);
                }
                else
                {
                    this.instructionPanel.Height = 0;
                }
            }
        }
        /// <summary>
        /// Unlike ConfigureInstructionPanel, this needs instructionPanel to be non-null.
        /// </summary>
        public void DisableInstructionPanel()
        {
            this.instructionPanel.Height = 0;
        }
        /// <summary>
        /// Acts only when the selected name differs from lastSelectedFilterName. It looks the
        /// configuration up again by name, and First throws if none matches. Any failure is
        /// reported as a soft exception with the filter-change code instead of escaping the event.
        /// </summary>
        private void filterSelectionComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                if ((this.lastSelectedFilterName != this.filterSelectionComboBox.SelectedItem.ToStringEx()))
                {
                    this.lastSelectedFilterName = this.filterSelectionComboBox.SelectedItem.ToStringEx();
                    List<FilterConfigurationObject> availableFilterConfigurations = FilterConfigurator.GetFilterConfigurations(this.GetType());
                    this.filterConfigurationObject = availableFilterConfigurations.Where(x => x.FilterName == this.filterSelectionComboBox.SelectedItem.ToStringEx()).First();

                    this.ConfigureSelectedFilter();
                    this.populateControl();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData { exceptionCode = ExceptionCode.EXCEPTION_CHANGING_ACTIVE_FILTER, associatedException = ex });
            }
        }
        private void editActiveFilters_Click(object sender, EventArgs e)
        {
            this.FilterManager();
        }
        /// <summary>
        /// Command-event counterpart of the edit button, so menu commands can open the same filter
        /// dialog.
        /// </summary>
        public void filterManagerCommand_Click(object sender, CommandEventArgs e)
        {
            this.FilterManager();
        }
        /// <summary>
        /// Same pattern as the filter handler: it reapplies only on a real name change and reports
        /// failures with the view-change code.
        /// </summary>
        private void viewSelectionComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                if ((this.lastSelectedViewName != this.viewSelectionComboBox.SelectedItem.ToStringEx()))
                {
                    this.lastSelectedViewName = this.viewSelectionComboBox.SelectedItem.ToStringEx();
                    List<ViewConfigurationObject> availableViewConfigurations = ViewConfigurator.GetViewConfigurations(this.GetType());
                    this.viewConfigurationObject = availableViewConfigurations.Where(x => x.ViewName == this.viewSelectionComboBox.SelectedItem.ToStringEx()).First();

                    this.ConfigureSelectedView();
                    this.populateControl();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData { exceptionCode = ExceptionCode.EXCEPTION_CHANGING_ACTIVE_VIEW, associatedException = ex });
            }
        }
        private void editActiveViews_Click(object sender, EventArgs e)
        {
            this.ViewManager();
        }
        public void viewManagerCommand_Click(object sender, CommandEventArgs e)
        {
            this.ViewManager();
        }

        /// <summary>
        /// On a right click over a column header it builds and shows the column visibility menu. On
        /// a right click over a node it records the location for copy commands. Other buttons only
        /// clear the menu.
        /// </summary>
        protected virtual void treeList_MouseUp(object sender, MouseEventArgs e)
        {
            // Runs this control's own mouse-up handling, so MouseUp subscribers of the navigator
            // also see the tree list's click.
            base.OnMouseUp(e);

            AlnevioTreeList currentTreeList = this.baseTreeList;
            // Lets one handler serve several tree lists: the sender is used when it is an
            // AlnevioTreeList or derives from it.
            if (sender != null && sender.GetType().IsTypeDerivedFromType(typeof(AlnevioTreeList)) == true)
            {
                currentTreeList = (AlnevioTreeList)sender;
            }

            // Cleared on every mouse up so commands from an earlier menu never carry over.
            this.alnevioContextMenu.Commands.Clear();
            if (e.Button == MouseButtons.Right)
            {
                // Clicked on the column header
                if (currentTreeList.HeaderHitTest(new NPoint(e.Location)) != null)
                {
                    if (this.viewSelectionComboBox != null)
                    {
                        try
                        {
                            TreeListColumnMousePosition columnPosition = currentTreeList.GetTreeListColumnMousePosition(e.Location);
                            if (columnPosition.columnHeaderAttributes != null)
                            {
                                // Uses the view named by lastSelectedViewName, which is the one
                                // currently applied. First throws if it is missing, and the catch
                                // below reports that.
                                ViewConfigurationObject availableView = ViewConfigurator.GetViewConfigurations(this.GetType())
                                    .Where(x => x.ViewName == this.lastSelectedViewName).First();

                                // Each command's Tag is the configuration object it toggles, and
                                // its checked state is the current value.
                                // alnevioContextMenu_CommandClick tells the commands apart by the
                                // Tag's type.
                                this.alnevioContextMenu.CreateCommand(ImageLibrary.transparent16, "Autosize Columns", true, availableView, availableView.AutosizeColumns.Value);
                                // Columns are listed alphabetically by friendly name, with the
                                // group name in brackets. firstColumn is true only for the first
                                // entry.
                                List<ViewAttributeConfigurationObject> allInvolvedAttributes = availableView.childObjects.OrderBy(x => ((ViewAttributeConfigurationObject)x).AttributeFriendlyName).Cast<ViewAttributeConfigurationObject>().ToList();
                                bool firstColumn = true;
                                foreach (ViewAttributeConfigurationObject viewAttributeConfigurationObject in allInvolvedAttributes)
                                {
                                    this.alnevioContextMenu.CreateCommand(ImageLibrary.transparent16, viewAttributeConfigurationObject.AttributeFriendlyName + "   [" + viewAttributeConfigurationObject.GroupName + "]", true, viewAttributeConfigurationObject, viewAttributeConfigurationObject.ColumnVisible.Value, firstColumn);
                                    firstColumn = false;
                                }

                                if (this.alnevioContextMenu.Commands.Count > 0)
                                {
                                    // Control.MousePosition is in screen coordinates, unlike
                                    // e.Location, which is relative to the tree list.
                                    this.alnevioContextMenu.Show(Control.MousePosition);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ExceptionHandler.ReportSoftException(new ExceptionData { exceptionCode = ExceptionCode.EXCEPTION_CONFIGURING_VISIBLE_COLUMNS_CONTEXT_MENU, associatedException = ex });
                        }
                    }
                }
                // Clicked on an actual item in the tree list
                else if (currentTreeList.notifyTreeListNode != null)
                {
                    // The location is stored only when the click hits a node, so copy commands
                    // keep targeting the last node actually clicked.
                    if (currentTreeList.Nodes.NodeHitTest(e.Location) == true)
                    {
                        this.lastMouseUpLocation = e.Location;
                    }
                }
            }
        }

        /// <summary>
        /// A command's Checked state holds the old value, and the new value is its negation.
        /// Example: a visible column shows checked, and clicking it sets ColumnVisible to false.
        /// The change is saved for all views, the view is reapplied without reassembling component
        /// properties, and the control is repopulated. Every click, toggle or not, is then passed
        /// to baseTreeList as a possible copy command.
        /// </summary>
        protected virtual void alnevioContextMenu_CommandClick(object sender, CommandEventArgs e)
        {
            // View/ViewAttribute commands
            if (e.Command.Properties.Tag != null)
            {
                // An exact type comparison, so subclasses of these configuration types are not
                // toggled here.
                if (e.Command.Properties.Tag.GetType() == typeof(ViewConfigurationObject))
                {
                    ((ViewConfigurationObject)e.Command.Properties.Tag).AutosizeColumns = !e.Command.Checked;
                    ViewConfigurator.SaveAllViews();
                    this.ConfigureSelectedView(false);
                    this.populateControl();
                }
                else if (e.Command.Properties.Tag.GetType() == typeof(ViewAttributeConfigurationObject))
                {
                    ((ViewAttributeConfigurationObject)e.Command.Properties.Tag).ColumnVisible = !e.Command.Checked;
                    ViewConfigurator.SaveAllViews();
                    this.ConfigureSelectedView(false);
                    this.populateControl();
                }
            }

            // Copy commands
            baseTreeList.ProcessCopyCommandMenuClick(e.Command, this.lastMouseUpLocation);
        }

        /// <summary>
        /// Modal dialog built for this control's type so it edits the same view set. It is disposed
        /// once it closes.
        /// </summary>
        protected void ViewManager()
        {
            ViewDialog viewDialog = new ViewDialog(this.GetType());
            viewDialog.ShowDialog();
            viewDialog.Dispose();
        }
        /// <summary>
        /// Filter counterpart of ViewManager: a modal dialog for this type, disposed after closing.
        /// </summary>
        public void FilterManager()
        {
            FilterDialog filterDialog = new FilterDialog(this.GetType());
            filterDialog.ShowDialog();
            filterDialog.Dispose();
        }

        /// <summary>
        /// When called off the UI thread, BeginInvoke queues the refresh onto the control's thread
        /// and returns immediately; otherwise it runs directly. Passing true reapplies the view and
        /// repopulates even when the selected name is unchanged.
        /// </summary>
        protected void SynchronousEvents_viewConfigurationUpdatedEvent()
        {
            if (this.InvokeRequired == true)
            {
                this.BeginInvoke(AlnevioMethodInvoker.CreateMethodInvoker(
                    delegate()
                    {
                        UpdateAvailableViews(true);
                    }));
            }
            else
            {
                UpdateAvailableViews(true);
            }
        }
        /// <summary>
        /// Same thread marshalling as the view handler, forcing the filter to be reapplied and the
        /// control repopulated.
        /// </summary>
        protected void SynchronousEvents_filterConfigurationUpdatedEvent()
        {
            if (this.InvokeRequired == true)
            {
                this.BeginInvoke(AlnevioMethodInvoker.CreateMethodInvoker(
                    delegate()
                    {
                        UpdateAvailableFilters(true);
                    }));
            }
            else
            {
                UpdateAvailableFilters(true);
            }
        }

        /// <summary>
        /// Only collapses the panel; userInstruction stays in the panel's controls.
        /// </summary>
        protected void UserInstructionCloseButtonClicked(object sender, MouseEventArgs e)
        {
            this.instructionPanel.Height = 0;
        }
    }
}
