/*
 * Loads the filter configurations for one filter-control type from FilterConfigurator and shows
 * them in a tree of configurations, attribute groups and attributes. The right side edits either a
 * configuration's properties or an attribute's conditions. Selecting a node runs
 * ConfigureFilterOptions, which picks the right panel and the parameter control, and then
 * PopulateFilterConditions, which fills the condition list below. Each change made here (property
 * edits, adding or removing conditions, cloning, setting a default, deleting) calls SaveAllFilters
 * and ORs its result into filterUpdated before the lists are rebuilt. The constructor only builds
 * the UI; CreateFilterConfiguration must be called to load data.
 */
using Alnevio.Platform.Core;
using Alnevio.Platform.Resources;
using Nevron.UI.WinForm.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Alnevio.Platform.WinUI
{
	/// <summary>
	/// Admin control that lists filter configurations, their attribute groups and attributes on the
	/// left. On the right it edits a configuration's properties or an attribute's conditions, and
	/// it saves every change through FilterConfigurator.
	/// </summary>
	public class FilterManager : AlnevioUserControl
	{
		// View configuratoon UI
		private AtomicObjectProperties<FilterConfigurationObject> filterConfigurationPropertiesUI;
		/// <summary>
		/// Matches the Configure method of each parameter control; the optional argument carries
		/// the condition picked in the combo.
		/// </summary>
		private delegate void ConfigureFilterParamsDelegate(FilterConditionObject.E_FilterCondition? filterCondition = null);
		/// <summary>
		/// Points at the active parameter control's Configure method, or is null when the selection
		/// has no parameter control; every call site checks for null first.
		/// </summary>
		private ConfigureFilterParamsDelegate configureFilterParamsHandler = null;
		/// <summary>
		/// Matches each parameter control's GetFilterConditionObject; errorOccurred set to true
		/// tells Add to save nothing.
		/// </summary>
		private delegate FilterConditionObject GetFilterConditionObjectDelegate(out bool errorOccurred);
		/// <summary>
		/// Non-null only while a single attribute with a mapped data type is selected; while it is
		/// null, addFilterButton_Click does nothing.
		/// </summary>
		private GetFilterConditionObjectDelegate getFilterConditionObjectHandler = null;

		// lists and collections
		List<FilterConfigurationObject> filterConfigurationObjects = null;

		// Other
		Type filterControl;
		/// <summary>
		/// The attribute that Add writes new conditions to. It is set in ConfigureFilterOptions
		/// before the handlers are assigned and cleared on every selection change, so it is never
		/// null while getFilterConditionObjectHandler is set.
		/// </summary>
		FilterAttributeConfigurationObject filterAttributeConfigurationObject = null;
		/// <summary>
		/// The three commands are created once in the constructor, added to the menu again on each
		/// right-click, and identified in CommandClick by reference.
		/// </summary>
		NCommand deleteViewCommand; 
		NCommand cloneViewCommand;
		NCommand setAsDefaultCommand;
		/// <summary>
		/// True only while a tree selection is being applied; FilterPropertyChanged checks it.
		/// </summary>
		bool populateInProgress = false;
		/// <summary>
		/// Becomes true once any save here reports a change and stays true, since it is only ever
		/// ORed. Saves made from expand and collapse do not feed into it.
		/// </summary>
		internal bool filterUpdated = false;

		// Designer controls
		private IContainer components = null;
		/// <summary>
		/// Designer controls, created in InitializeComponent. filterDefinitionPanel later also
		/// holds the instruction label and the properties panel, and visibility flags decide which
		/// of the three is shown.
		/// </summary>
		private AlnevioTableLayoutPanel filterManagerLayoutPanel;
		private Panel objectTypePanel;
		private TableLayoutPanel filterDefinitionLayoutPanel;
		private Panel filterDefinitionPanel;
		private NGrouper filterDefinitionGrouper;
		private Panel filterConfigurationPanel;
		private TableLayoutPanel tableLayoutPanel2;
		private Button removeFilterButton;
		private Button addFilterButton;
		private TableLayoutPanel filterConditionAndParameterLayoutPanel;
		private TableLayoutPanel filterConditionLayoutPanel;
		private Label filterConditonLabel;
		private AlnevioComboBox filterConditionComboBox;
		private Panel filterParametersPanel;

		/// <summary>
		/// The configuration tree in the left panel; its selection drives everything on the right.
		/// </summary>
		readonly AlnevioTreeList filterConfigurationTreeList = new AlnevioTreeList(false, true, ItemSelectionMode.SelectWhenEntering, true);
		/// <summary>
		/// The flat condition list in the lower right panel, rebuilt by PopulateFilterConditions.
		/// </summary>
		readonly AlnevioTreeList filterConditionTreeList = new AlnevioTreeList(false, true, ItemSelectionMode.SelectWhenEntering, true);
		/// <summary>
		/// Its commands are cleared and rebuilt on every right-click.
		/// </summary>
		readonly AlnevioNContextMenu filterConfigurationContextMenu = new AlnevioNContextMenu();
		/// <summary>
		/// The parameter controls are created once and reused. ConfigureFilterOptions places one of
		/// them into the parameter panel for each attribute selection.
		/// </summary>
		private FilterDateRange filterDateRange = new FilterDateRange();
		private FilterTextRange filterTextRange = new FilterTextRange();
		private FilterEnumerationRange filterEnumerationRange = new FilterEnumerationRange();
		private FilterBoolean filterBoolean = new FilterBoolean();
		/// <summary>
		/// Maps condition keys to display names. It is read both ways: by key to fill the combo,
		/// and by name to map the combo text back to a condition.
		/// </summary>
		Dictionary<long, string> filterConditionEnums = FilterConditionObject.filterConditionEnumVals.GetSimpleDefintion();
		/// <summary>
		/// Shown when no single configuration or attribute is selected.
		/// </summary>
		private Label filterInstruction = new Label();

		/// <summary>
		/// initFilterControl decides which configurations GetFilterConfigurations returns, and is
		/// kept for every later reload.
		/// </summary>
		public FilterManager(Type initFilterControl)
		{
			// Runs before the design-mode check, so the designer still gets the full layout.
			this.InitializeComponent();
			// In design mode the constructor stops after the designer layout, so no trees, menus
			// or data are set up.
			if (WinUIGlobalLibrary.InDesignMode()) { return; }
			this.filterControl = initFilterControl;

			// The configuration tree gets columns for both configurations and attributes, because
			// both kinds appear as nodes.
			this.objectTypePanel.Controls.Add(this.filterConfigurationTreeList);
			Dictionary<Type, List<DataSourceRendition>> dataSourceRenditions = new Dictionary<Type, List<DataSourceRendition>>();
			dataSourceRenditions.Add(typeof(FilterConfigurationObject), FilterConfigurationObject.dataSourceRendition);
			dataSourceRenditions.Add(typeof(FilterAttributeConfigurationObject), FilterAttributeConfigurationObject.dataSourceRendition);
			// The image-column callback is assigned before CreateListColumns builds the columns.
			this.filterConfigurationTreeList.getImageColumnDefintions = this.GetImageColumnDefintions;
			this.filterConfigurationTreeList.CreateListColumns(dataSourceRenditions, true, this.GetType(), false, false, "", true);
			this.filterConfigurationTreeList.ConfigureColumnHeaders(typeof(FilterConfigurationObject), false);

			// Each tree selection runs ConfigureFilterOptions and then PopulateFilterConditions.
			this.filterConfigurationTreeList.selectedNodeChangedEvent += new AlnevioTreeList.SelectedNodeChangedEventHandler(filterConfigurationTreeList_selectedNodeChangedEvent);
			this.filterConfigurationTreeList.MouseUp += new MouseEventHandler(filterConfigurationTreeList_MouseUp);
			// Expanding and collapsing both go to one handler, which saves all filters.
			this.filterConfigurationTreeList.nodeExpandedEvent += NodeExpandedCollapsedEvent;
			this.filterConfigurationTreeList.nodeCollapsedEvent += NodeExpandedCollapsedEvent;
			this.filterConfigurationContextMenu.CommandClick += new CommandEventHandler(this.filterAttributeContextMenu_CommandClick);
			// Only created here; MouseUp decides which of them go into the menu.
			deleteViewCommand = filterConfigurationContextMenu.CreateCommand(ImageLibrary.delete16, "Delete");
			cloneViewCommand = filterConfigurationContextMenu.CreateCommand(ImageLibrary.clone16, "Clone");
			setAsDefaultCommand = filterConfigurationContextMenu.CreateCommand(ImageLibrary.checkmarkBlue16, "Set As Default");

			// The condition list needs only the condition rendition, since it holds nothing else.
			this.filterConfigurationPanel.Controls.Add(this.filterConditionTreeList);
			dataSourceRenditions = new Dictionary<Type, List<DataSourceRendition>>();
			dataSourceRenditions.Add(typeof(FilterConditionObject), FilterConditionObject.dataSourceRendition);
			this.filterConditionTreeList.CreateListColumns(dataSourceRenditions, true, this.GetType(), false, false, string.Empty, false);
			this.filterConditionTreeList.ConfigureColumnHeaders(typeof(FilterConditionObject), false);
			// Changing the condition reconfigures the current parameter control.
			this.filterConditionComboBox.SelectedValueChanged += this.filterConditionComboBox_SelectedValueChanged;

			// Each parameter control fills the parameter panel when it is added to it.
			this.filterDateRange.Dock = System.Windows.Forms.DockStyle.Fill;
			this.filterTextRange.Dock = System.Windows.Forms.DockStyle.Fill;
			this.filterEnumerationRange.Dock = System.Windows.Forms.DockStyle.Fill;
			this.filterBoolean.Dock = System.Windows.Forms.DockStyle.Fill;
			// Both buttons stay disabled until PopulateFilterConditions enables them for a
			// selection.
			this.removeFilterButton.Enabled = false;
			this.addFilterButton.Enabled = false;

			// Runs last, once the panels it adds to exist.
			this.CreateUIControls();
		}

		/// <summary>
		/// Supplies the single extra image column of the configuration tree, with GetFilterStatus
		/// as the per-node image callback.
		/// </summary>
		private List<Tuple<AlnevioNTreeListImageColumn, AlnevioTreeList.GetImageForImageColumnDelegate>> GetImageColumnDefintions()
		{
			List<Tuple<AlnevioNTreeListImageColumn, AlnevioTreeList.GetImageForImageColumnDelegate>> returnColumns = new List<Tuple<AlnevioNTreeListImageColumn, AlnevioTreeList.GetImageForImageColumnDelegate>>();

			var imageColumn = new AlnevioNTreeListImageColumn(this.filterConfigurationTreeList)
			{
				Name = "filterConditionPresentColumn",
			};

			returnColumns.Add(new Tuple<AlnevioNTreeListImageColumn, AlnevioTreeList.GetImageForImageColumnDelegate>(imageColumn, GetFilterStatus));
			return returnColumns;
		}

		private Image GetFilterStatus(AtomicObject atomicObject)
		{
			// Only attribute nodes show a status image; other nodes get a transparent image.
			if (atomicObject.GetType().IsTypeDerivedFromType(typeof(FilterAttributeConfigurationObject)))
			{ return ((FilterAttributeConfigurationObject)atomicObject).GetFilterStatus(); }

			return ImageLibrary.transparent16;
		}

		/// <summary>
		/// Builds the configuration properties editor, with FilterPropertyChanged as its change
		/// callback. It then sets the starting state, where only the instruction label is visible.
		/// </summary>
		private void CreateUIControls()
		{
			this.filterConfigurationPropertiesUI = new AtomicObjectProperties<FilterConfigurationObject>(
				FilterConfigurationObject.dataSourceRendition,
				FilterConfigurationObject.dataSourceValidator,
				null, false, AlnevioUserControl.ExtendedUIControls.none, null, null, this.FilterPropertyChanged);

			this.filterInstruction.Text = "Please select a view configuration or attribute from the tree view on the left";
			this.filterInstruction.Dock = DockStyle.Fill;
			this.filterInstruction.TextAlign = ContentAlignment.MiddleCenter;
			this.filterInstruction.Padding = new Padding(15);
			this.filterInstruction.Visible = true;

			this.filterDefinitionGrouper.Visible = false;
			this.filterConfigurationPropertiesUI.controlRenderPanel.Visible = false;

			// The label and the editor panel join the grouper that the designer already placed in
			// filterDefinitionPanel. Only the visibility flags choose between them.
			this.filterDefinitionPanel.Controls.Add(this.filterInstruction);
			this.filterDefinitionPanel.Controls.Add(this.filterConfigurationPropertiesUI.controlRenderPanel);
		}

		/// <summary>
		/// Loads this filter control's configurations and builds the tree with useExpandProperty
		/// set to true. The rebuilds after edits use the default instead. The work is bracketed by
		/// the busy and idle calls.
		/// </summary>
		public void CreateFilterConfiguration()
		{
			WinUIGlobalLibrary.AlnevioBusy();

			this.filterConfigurationObjects = FilterConfigurator.GetFilterConfigurations(this.filterControl);
			this.PopulateFilterConfigurations(true);
			WinUIGlobalLibrary.AlnevioIdle();
		}

		/// <summary>
		/// Rebuilds the tree from filterConfigurationObjects as held and fetches nothing. Callers
		/// that changed the store refresh that list first.
		/// </summary>
		public void PopulateFilterConfigurations(bool useExpandProperty = false)
		{
			// The tree state is saved before the nodes are cleared and restored after the rebuild.
			this.filterConfigurationTreeList.SaveTreeStates();
			this.filterConfigurationTreeList.ClearAllNodes();
			// Configurations become the root nodes; their group and attribute nodes are added
			// below.
			this.filterConfigurationTreeList.AddAtomicObjects(this.filterConfigurationObjects, FilterConfigurationObject.dataSourceRendition, false, false);
			this.filterConfigurationObjects.ForEach(x =>
			{
				// Each configuration's attributes are grouped by GroupName, and a GenericObject
				// node sits between the configuration and its attributes. Example: attributes in
				// groups A, A, B give two group nodes holding two and one attribute.
				var attributeGroups = x.childObjects.Cast<FilterAttributeConfigurationObject>().GroupBy(y => y.GroupName)
				.ToDictionary(z => z.Key, z => z.ToList());

				foreach (var attGroup in attributeGroups)
				{
					// A new group object is made on every rebuild, named by the group key.
					var tempGenericObjState = new GenericObject(attGroup.Key, null, true);
					this.filterConfigurationTreeList.AddAtomicSubObjectsToAtomicObject(x, new List<GenericObject>() { tempGenericObjState });

					this.filterConfigurationTreeList.AddAtomicSubObjectsToAtomicObject(
						tempGenericObjState,
						attGroup.Value.OrderBy(y => y.AttributeFriendlyName).ToList(),
						FilterAttributeConfigurationObject.dataSourceRendition);

					// PopulateFilterConditions reads childObjects of a selected group node. The
					// group's attributes must be added to it here as well as to the tree, or
					// selecting the group lists no conditions.
					tempGenericObjState.childObjects.AddRange(attGroup.Value);
				}
			});

			this.filterConfigurationTreeList.RestoreTreeStates(false, useExpandProperty);
			// If the restore selects nothing, the first root node is selected.
			if (this.filterConfigurationTreeList.SelectedNodes.ToList().Count == 0 && this.filterConfigurationTreeList.Nodes.Count > 0)
			{
				this.filterConfigurationTreeList.Nodes[0].Selected = true;
			}
		}

		/// <summary>
		/// Fills the condition list from the selected node and sets both buttons. With nothing
		/// selected the previous list stays as it is, and only Add is disabled.
		/// </summary>
		public void PopulateFilterConditions()
		{
			AtomicObject ao = this.filterConfigurationTreeList.GetSelectedObject();
			List<FilterAttributeConfigurationObject> selectedFilterAtts = new List<FilterAttributeConfigurationObject>();

			this.addFilterButton.Enabled = false;
			if (ao != null)
			{
				// A configuration or group node lists the conditions of all its attributes. Only a
				// single attribute node enables Add, because conditions are added to one
				// attribute.
				if (ao.GetType() == typeof(FilterConfigurationObject))
				{
					selectedFilterAtts.AddRange(((FilterConfigurationObject)ao).childObjects.Cast<FilterAttributeConfigurationObject>());
				}
				else if (ao.GetType() == typeof(GenericObject))
				{
					selectedFilterAtts.AddRange(((GenericObject)ao).childObjects.Cast<FilterAttributeConfigurationObject>());
				}
				else if (ao.GetType() == typeof(FilterAttributeConfigurationObject))
				{
					selectedFilterAtts.Add((FilterAttributeConfigurationObject)ao);
					this.addFilterButton.Enabled = true;
				}

				this.filterConditionTreeList.ClearAllNodes();
				// Each attribute's conditions are added as root nodes, so the list is flat across
				// attributes.
				selectedFilterAtts.ForEach(x => this.filterConditionTreeList.AddAtomicObjects(x.childObjects, FilterConditionObject.dataSourceRendition, false, false));

				// Repaints the configuration tree so the status images reflect the current
				// conditions.
				this.filterConfigurationTreeList.Invalidate();
			}

			// Remove is enabled whenever any condition is listed, whatever node type is selected.
			this.removeFilterButton.Enabled = this.filterConditionTreeList.Nodes.Count > 0;
		}

		/// <summary>
		/// Chooses the right-side view from a single selected node: the properties editor for a
		/// configuration, the condition combo and parameter control for an attribute, and the
		/// instruction label otherwise. With zero or several nodes selected the visibility flags
		/// are left as they were.
		/// </summary>
		private void ConfigureFilterOptions()
		{
			// Handlers, combo items and the parameter panel are reset first. A selection with
			// several nodes, no mapped type, or a non-attribute node then leaves nothing from the
			// previous attribute for Add to use.
			this.configureFilterParamsHandler = null;
			this.getFilterConditionObjectHandler = null;
			this.filterConditionComboBox.Items.Clear();
			this.filterParametersPanel.Controls.Clear();

			if (this.filterConfigurationTreeList.selectedTreeListNodes.Count == 1)
			{
				if (filterConfigurationTreeList.selectedObjectType.IsTypeDerivedFromType(typeof(FilterConfigurationObject)))
				{
					FilterConfigurationObject selo = (FilterConfigurationObject)filterConfigurationTreeList.GetSelectedObject();
					// Filling the editor can raise property changes. These arrive while
					// populateInProgress is set.
					this.filterConfigurationPropertiesUI.PopulateControlsThreadSafe(new List<FilterConfigurationObject>() { selo }, true);
					this.filterInstruction.Visible = false;
					this.filterDefinitionGrouper.Visible = false;
					this.filterConfigurationPropertiesUI.controlRenderPanel.Visible = true;
				}
				else if (filterConfigurationTreeList.selectedObjectType.IsTypeDerivedFromType(typeof(FilterAttributeConfigurationObject)))
				{
					this.filterAttributeConfigurationObject = (FilterAttributeConfigurationObject)this.filterConfigurationTreeList.GetSelectedObject();
					// The validator gives the attribute's data type; the rendition can carry enum
					// values for the list control.
					DataSourceValidator dsv = FilterViewObject.GetDataSourceValidationFromAttribute(filterAttributeConfigurationObject);
					DataSourceRendition rendition = FilterViewObject.GetDataSourceRenditionFromAttribute(filterAttributeConfigurationObject);

					// Choices come from the mapping for the attribute's data type. A type with no
					// mapping leaves the combo and parameter panel empty and both handlers null.
					if (dsv != null && FilterConditionObject.typeToFilterConditionMapping.ContainsKey(dsv.dataType))
					{
						// The mapping holds enum values, which are converted to ints to match the
						// dictionary's long keys.
						List<int> applicableFilterConditions = FilterConditionObject.typeToFilterConditionMapping[dsv.dataType].Cast<int>().ToList();
						// Enum keys are compared as ints. Example: a type mapped to conditions 1
						// and 3 lists only the display names whose keys are 1 and 3, in dictionary
						// order.
						List<string> vals = this.filterConditionEnums.Where(x => applicableFilterConditions.Contains((int)x.Key)).Select(y => y.Value).ToList();

						this.filterConditionComboBox.Items.AddRange(vals.ToArray());
						// Setting SelectedIndex raises SelectedValueChanged while the handlers are
						// still null from the reset above. Nothing is configured then, so the
						// ConfigureFilterParams call at the end of this method is what prepares
						// the chosen parameter control.
						this.filterConditionComboBox.SelectedIndex = 0;

						if (dsv.dataType == typeof(string) || dsv.dataType == typeof(int) || dsv.dataType == typeof(long) || dsv.dataType == typeof(decimal))
						{
							// int, long and decimal share the text control limited to numeric
							// input; string uses it unrestricted.
							this.filterTextRange.onlyNumerics = dsv.dataType != typeof(string);
							this.filterParametersPanel.Controls.Add(this.filterTextRange);
							this.configureFilterParamsHandler = this.filterTextRange.Configure;
							this.getFilterConditionObjectHandler = this.filterTextRange.GetFilterConditionObject;
						}
						else if (dsv.dataType == typeof(bool))
						{
							this.filterParametersPanel.Controls.Add(this.filterBoolean);
							this.configureFilterParamsHandler = this.filterBoolean.Configure;
							this.getFilterConditionObjectHandler = this.filterBoolean.GetFilterConditionObject;
						}
						else if (dsv.dataType == typeof(DateTime))
						{
							this.filterParametersPanel.Controls.Add(this.filterDateRange);
							this.configureFilterParamsHandler = this.filterDateRange.Configure;
							this.getFilterConditionObjectHandler = this.filterDateRange.GetFilterConditionObject;
						}
						else if (dsv.dataType == typeof(Enum))
						{
							this.filterParametersPanel.Controls.Add(this.filterEnumerationRange);
							this.configureFilterParamsHandler = this.filterEnumerationRange.Configure;
							this.getFilterConditionObjectHandler = this.filterEnumerationRange.GetFilterConditionObject;

							// The list control receives values only when the rendition carries an
							// EnumerationDefinition.
							if (rendition.extendedControlData != null && rendition.extendedControlData.GetType() == typeof(EnumerationDefinition))
							{
								this.filterEnumerationRange.AddEnumValues((EnumerationDefinition)rendition.extendedControlData);
							}
						}
					}

					// The condition view is shown even when the data type has no mapping. In that
					// case the combo is empty and Add does nothing.
					this.filterInstruction.Visible = false;
					this.filterDefinitionGrouper.Visible = true;
					this.filterConfigurationPropertiesUI.controlRenderPanel.Visible = false;
				}
				else
				{
					this.filterInstruction.Visible = true;
					this.filterDefinitionGrouper.Visible = false;
					this.filterConfigurationPropertiesUI.controlRenderPanel.Visible = false;
				}
			}

			// Runs for every selection. When the combo is empty its text matches no name, so
			// nothing is configured.
			this.ConfigureFilterParams();
		}

		public void CloneFilter(FilterConfigurationObject sourceFilterConfigurationObject)
		{
			WinUIGlobalLibrary.AlnevioBusy();
			// The source object makes the clone itself; saving and reloading then picks it up.
			sourceFilterConfigurationObject.CloneFilterConfigurationObject();
			// The |= keeps filterUpdated true once any save has reported a change. A later save
			// returning false does not clear it.
			this.filterUpdated |= FilterConfigurator.SaveAllFilters();
			// Filters are saved and reloaded before the list is fetched again, so the rebuilt tree
			// comes from the reloaded set.
			FilterConfigurator.LoadAllFilters();
			this.filterConfigurationObjects = FilterConfigurator.GetFilterConfigurations(this.filterControl);
			this.PopulateFilterConfigurations();
			WinUIGlobalLibrary.AlnevioIdle();
		}

		public void SetDefaultFilter(FilterConfigurationObject sourceFilterConfigurationObject)
		{
			WinUIGlobalLibrary.AlnevioBusy();
			// All flags in the list are cleared before the chosen one is set, so it is the only
			// default among these configurations.
			this.filterConfigurationObjects.ForEach(x => x.IsDefaultFilter = false);
			// Saved at once, and the list is fetched again afterwards without a LoadAllFilters
			// call.
			sourceFilterConfigurationObject.IsDefaultFilter = true;
			this.filterUpdated |= FilterConfigurator.SaveAllFilters();
			this.filterConfigurationObjects = FilterConfigurator.GetFilterConfigurations(this.filterControl);
			this.PopulateFilterConfigurations();
			WinUIGlobalLibrary.AlnevioIdle();
		}

		public void DeleteFilter(FilterConfigurationObject sourceFilterConfigurationObject)
		{
			WinUIGlobalLibrary.AlnevioBusy();
			// The object is removed from the store before the save, so the fetch that follows no
			// longer contains it.
			FilterConfigurator.DeleteFilter(sourceFilterConfigurationObject);
			this.filterUpdated |= FilterConfigurator.SaveAllFilters();

			this.filterConfigurationObjects = FilterConfigurator.GetFilterConfigurations(this.filterControl);
			// The default flag is read from the deleted object, which still holds its values. The
			// first standard filter becomes the new default; if there is none, First throws and no
			// filter is made default here.
			if (sourceFilterConfigurationObject.IsDefaultFilter.Value)
			{
				try
				{
					this.filterConfigurationObjects.Where(x => x.IsStandardFilter.Value).First().IsDefaultFilter = true;
					this.filterUpdated |= FilterConfigurator.SaveAllFilters();
					this.filterConfigurationObjects = FilterConfigurator.GetFilterConfigurations(this.filterControl);
				}
				catch { }
			}

			this.PopulateFilterConfigurations();
			WinUIGlobalLibrary.AlnevioIdle();
		}

		#region event handlers
		/// <summary>
		/// Runs on every selection in the configuration tree.
		/// </summary>
		private void filterConfigurationTreeList_selectedNodeChangedEvent()
		{
			// Cleared so that selecting anything other than an attribute leaves no attribute for
			// Add to target.
			this.filterAttributeConfigurationObject = null;

			// While the flag is set, FilterPropertyChanged ignores the properties UI being filled
			// from the new selection, so populating is not saved as a user edit. It must be
			// cleared again afterwards or real edits are ignored.
			this.populateInProgress = true;
			this.ConfigureFilterOptions();
			this.PopulateFilterConditions();
			// Repaints this control and its children after the panels switch.
			this.Invalidate(true);
			this.populateInProgress = false;
		}

		/// <summary>
		/// On a right-click, builds the context menu for the node under the cursor. If the click
		/// misses every node, the menu is still shown with its commands cleared.
		/// </summary>
		private void filterConfigurationTreeList_MouseUp(object sender, MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button == MouseButtons.Right)
			{
				this.filterConfigurationContextMenu.Commands.Clear();

				// Right-clicking a node selects it before the menu is built, so the command acts
				// on that node. Set As Default is hidden for the current default and Delete for
				// standard filters.
				if (this.filterConfigurationTreeList.notifyTreeListNode != null &&
					this.filterConfigurationTreeList.Nodes.NodeHitTest(e.Location))
				{
					this.filterConfigurationTreeList.notifyTreeListNode.Selected = true;
					if (this.filterConfigurationTreeList.GetSelectedObject().GetType() == typeof(FilterConfigurationObject))
					{
						FilterConfigurationObject selo = (FilterConfigurationObject)this.filterConfigurationTreeList.GetSelectedObject();
						// Adds the tree's own common commands. ProcessCommandMenuClick handles
						// these later.
						this.filterConfigurationTreeList.CreateCommonMenuItems(filterConfigurationContextMenu, false, false, true);
						filterConfigurationContextMenu.Commands.Add(this.cloneViewCommand);
						if (!selo.IsDefaultFilter.Value)
						{
							filterConfigurationContextMenu.Commands.Add(this.setAsDefaultCommand);
						}
						if (!selo.IsStandardFilter.Value)
						{
							filterConfigurationContextMenu.Commands.Add(this.deleteViewCommand);
						}
					}
				}
				// MousePosition is in screen coordinates, which is what Show is given here.
				this.filterConfigurationContextMenu.Show(MousePosition);
			}
		}

		private void filterAttributeContextMenu_CommandClick(object sender, CommandEventArgs e)
		{
			// Commands the tree list handles itself stop here. The remaining commands are only
			// added for FilterConfigurationObject nodes, so the cast holds for them.
			if (!this.filterConfigurationTreeList.ProcessCommandMenuClick(e.Command))
			{
				FilterConfigurationObject selo = (FilterConfigurationObject)this.filterConfigurationTreeList.GetSelectedObject();
				if (e.Command == this.cloneViewCommand)
				{ this.CloneFilter(selo); }
				else if (e.Command == this.setAsDefaultCommand)
				{ this.SetDefaultFilter(selo); }
				else if (e.Command == this.deleteViewCommand)
				{
					// Deletion goes ahead only after a Yes answer, and shows the filter's name.
					if (AlnevioMessageBox.Show("The following filter will be permanently deleted:\n\n" + selo.FilterName + "\n\nContinue?",
						"Confirm Deletion", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{ this.DeleteFilter(selo); }
				}
			}
		}

		private void filterConditionComboBox_SelectedValueChanged(object sender, EventArgs e)
		{
			this.ConfigureFilterParams();
		}

		/// <summary>
		/// Passes the condition picked in the combo to the active parameter control. Example: if
		/// the combo text equals the name stored under key 3, the handler receives the condition
		/// whose int value is 3. It is called on every combo change and at the end of
		/// ConfigureFilterOptions.
		/// </summary>
		private void ConfigureFilterParams()
		{
			// The combo text is mapped back to the enum by display name. If no name matches, for
			// example with an empty combo, no control is configured; if names repeat, the first
			// key wins.
			if (this.filterConditionEnums.Any(x => x.Value == this.filterConditionComboBox.Text))
			{
				var comboBoxValue = (FilterConditionObject.E_FilterCondition)(int)filterConditionEnums.Where(x => x.Value == this.filterConditionComboBox.Text).First().Key;
				if (this.configureFilterParamsHandler != null) { this.configureFilterParamsHandler(comboBoxValue); }
			}
		}

		/// <summary>
		/// Builds a condition from the active parameter control and adds it to the stored
		/// attribute, then saves and refreshes. When the handler reports an error, nothing is added
		/// or saved.
		/// </summary>
		private void addFilterButton_Click(object sender, EventArgs e)
		{
			if (this.getFilterConditionObjectHandler != null)
			{
				bool errorOccurred = false;
				var newFilterConditionObject = this.getFilterConditionObjectHandler(out errorOccurred);
				if (!errorOccurred)
				{
					// The condition is named from the combo's selected display text.
					newFilterConditionObject.UpdateFilterCondition(this.filterConditionComboBox.SelectedItem.ToStringEx());
					this.filterAttributeConfigurationObject.AddFilterCondition(newFilterConditionObject);
					this.filterUpdated |= FilterConfigurator.SaveAllFilters();
					// The selection is still the attribute, so the list refreshes to show its new
					// condition.
					this.PopulateFilterConditions();
				}
			}
		}

		/// <summary>
		/// Deletes every selected condition through FilterConfigurator, then saves once and
		/// refreshes. If nothing is selected, nothing is saved.
		/// </summary>
		private void removeFilterButton_Click(object sender, EventArgs e)
		{
			List<FilterConditionObject> selected = this.filterConditionTreeList.GetSelectedObjects<FilterConditionObject>();
			if (selected.Count > 0)
			{
				selected.ForEach(x => FilterConfigurator.DeleteFilterCondition(x));
				this.filterUpdated |= FilterConfigurator.SaveAllFilters();
				this.PopulateFilterConditions();
			}
		}

		/// <summary>
		/// Saves user edits made in the configuration properties editor. Changes on any other node
		/// type, or during a selection, are ignored.
		/// </summary>
		private void FilterPropertyChanged(object sender, EventArgs eventArgs)
		{
			if (!this.populateInProgress)
			{
				AtomicObject selectedAtomicObject = this.filterConfigurationTreeList.GetSelectedObject();
				if (selectedAtomicObject != null && selectedAtomicObject.GetType() == typeof(FilterConfigurationObject))
				{
					// The current values are copied to original before the control values are
					// applied, so ResetFromOriginal can undo an update that fails validation.
					selectedAtomicObject.CopyCurrentToOriginal();
					// Returns false when the control values fail validation; the object is then
					// reset and nothing is saved.
					if (filterConfigurationPropertiesUI.UpdateObjectsFromControls(true))
					{
						// The name must be unique among configurations with the same
						// FilterControl. The selected object is excluded so its own name does not
						// count as a clash.
						if (this.filterConfigurationObjects.Except(new List<FilterConfigurationObject>() { (FilterConfigurationObject)selectedAtomicObject }).
							Any(x => x.FilterName == ((FilterConfigurationObject)selectedAtomicObject).FilterName && x.FilterControl == ((FilterConfigurationObject)selectedAtomicObject).FilterControl))
						{
							AlnevioMessageBox.Show("Please specify a unique name for the filter", "Unique Name Required", MessageBoxButtons.OK, MessageBoxIcon.Warning);
							selectedAtomicObject.ResetFromOriginal();
							return;
						}
						// The list is not fetched again; the rebuild uses
						// filterConfigurationObjects, which holds the edited object.
						this.filterUpdated |= FilterConfigurator.SaveAllFilters();
						this.PopulateFilterConfigurations();
					}
					else
					{
						selectedAtomicObject.ResetFromOriginal();
					}
				}
			}
		}

		/// <summary>
		/// Saves all filters on every expand and collapse of a configuration tree node. The result
		/// does not feed into filterUpdated.
		/// </summary>
		private void NodeExpandedCollapsedEvent(AlnevioNTreeListNode treeListNode)
		{
			AtomicObject ao = treeListNode.associatedAtomicObject;
			FilterConfigurator.SaveAllFilters();
		}

		#endregion

		#region designer
		/// <summary>
		/// Disposes the designer container, then the base control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. The left 40 percent holds the configuration tree panel. The right 60
		/// percent has three rows: the definition panel (50 percent), a 40-pixel row with Add and
		/// Remove, and the condition list panel (50 percent). The grouper stacks a 60-pixel
		/// condition row above the parameter panel.
		/// </summary>
		private void InitializeComponent()
		{
			this.filterManagerLayoutPanel = new AlnevioTableLayoutPanel();
			this.objectTypePanel = new System.Windows.Forms.Panel();
			this.filterDefinitionLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.filterDefinitionPanel = new System.Windows.Forms.Panel();
			this.filterDefinitionGrouper = new Nevron.UI.WinForm.Controls.NGrouper();
			this.filterConfigurationPanel = new System.Windows.Forms.Panel();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.removeFilterButton = new System.Windows.Forms.Button();
			this.addFilterButton = new System.Windows.Forms.Button();
			this.filterParametersPanel = new System.Windows.Forms.Panel();
			this.filterConditionLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.filterConditionComboBox = new AlnevioComboBox();
			this.filterConditonLabel = new System.Windows.Forms.Label();
			this.filterConditionAndParameterLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.filterManagerLayoutPanel.SuspendLayout();
			this.filterDefinitionLayoutPanel.SuspendLayout();
			this.filterDefinitionPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.filterDefinitionGrouper)).BeginInit();
			this.filterDefinitionGrouper.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.filterConditionLayoutPanel.SuspendLayout();
			this.filterConditionAndParameterLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// filterManagerLayoutPanel
			// 
			this.filterManagerLayoutPanel.ColumnCount = 2;
			this.filterManagerLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
			this.filterManagerLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
			this.filterManagerLayoutPanel.Controls.Add(this.objectTypePanel, 0, 0);
			this.filterManagerLayoutPanel.Controls.Add(this.filterDefinitionLayoutPanel, 1, 0);
			this.filterManagerLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.filterManagerLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this.filterManagerLayoutPanel.Name = "filterManagerLayoutPanel";
			this.filterManagerLayoutPanel.RowCount = 1;
			this.filterManagerLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.filterManagerLayoutPanel.Size = new System.Drawing.Size(800, 500);
			this.filterManagerLayoutPanel.TabIndex = 58;
			// 
			// objectTypePanel
			// 
			this.objectTypePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.objectTypePanel.Location = new System.Drawing.Point(3, 3);
			this.objectTypePanel.Name = "objectTypePanel";
			this.objectTypePanel.Size = new System.Drawing.Size(314, 494);
			this.objectTypePanel.TabIndex = 62;
			// 
			// filterDefinitionLayoutPanel
			// 
			this.filterDefinitionLayoutPanel.ColumnCount = 1;
			this.filterDefinitionLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.filterDefinitionLayoutPanel.Controls.Add(this.filterDefinitionPanel, 0, 0);
			this.filterDefinitionLayoutPanel.Controls.Add(this.filterConfigurationPanel, 0, 2);
			this.filterDefinitionLayoutPanel.Controls.Add(this.tableLayoutPanel2, 0, 1);
			this.filterDefinitionLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.filterDefinitionLayoutPanel.Location = new System.Drawing.Point(323, 3);
			this.filterDefinitionLayoutPanel.Name = "filterDefinitionLayoutPanel";
			this.filterDefinitionLayoutPanel.RowCount = 3;
			this.filterDefinitionLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.filterDefinitionLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
			this.filterDefinitionLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.filterDefinitionLayoutPanel.Size = new System.Drawing.Size(474, 494);
			this.filterDefinitionLayoutPanel.TabIndex = 1;
			// 
			// filterDefinitionPanel
			// 
			this.filterDefinitionPanel.AutoScroll = true;
			this.filterDefinitionPanel.Controls.Add(this.filterDefinitionGrouper);
			this.filterDefinitionPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.filterDefinitionPanel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.filterDefinitionPanel.Location = new System.Drawing.Point(0, 0);
			this.filterDefinitionPanel.Margin = new System.Windows.Forms.Padding(0);
			this.filterDefinitionPanel.Name = "filterDefinitionPanel";
			this.filterDefinitionPanel.Size = new System.Drawing.Size(474, 227);
			this.filterDefinitionPanel.TabIndex = 59;
			// 
			// filterDefinitionGrouper
			// 
			this.filterDefinitionGrouper.BackColor = System.Drawing.Color.White;
			this.filterDefinitionGrouper.Controls.Add(this.filterConditionAndParameterLayoutPanel);
			this.filterDefinitionGrouper.Dock = System.Windows.Forms.DockStyle.Fill;
			this.filterDefinitionGrouper.FillInfo.Color = System.Drawing.Color.FromArgb(255, 255, 255);
			this.filterDefinitionGrouper.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Gradient;
			this.filterDefinitionGrouper.FillInfo.HatchStyle = System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal;
			this.filterDefinitionGrouper.FillInfo.SigmaFocus = 1F;
			this.filterDefinitionGrouper.FillInfo.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
			this.filterDefinitionGrouper.FillInfo.TextureMode = Nevron.UI.WinForm.Controls.TextureMode.Stretch;
			this.filterDefinitionGrouper.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.filterDefinitionGrouper.FooterItem.ContentAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.filterDefinitionGrouper.FooterItem.Enabled = false;
			this.filterDefinitionGrouper.FooterItem.Text = "Footer";
			this.filterDefinitionGrouper.FooterItem.Visible = false;
			this.filterDefinitionGrouper.HeaderFillInfo.Color = System.Drawing.Color.FromArgb(255, 255, 255);
			this.filterDefinitionGrouper.HeaderFillInfo.Gradient1 = System.Drawing.Color.FromArgb(255, 255, 255);
			this.filterDefinitionGrouper.HeaderFillInfo.Gradient2 = System.Drawing.Color.FromArgb(225, 225, 225);
			this.filterDefinitionGrouper.HeaderFillInfo.GradientAngle = 0F;
			this.filterDefinitionGrouper.HeaderItem.ImageSize = new Nevron.GraphicsCore.NSize(24, 24);
			this.filterDefinitionGrouper.HeaderItem.Padding = new Nevron.UI.NPadding(4, 5, 7, 4);
			this.filterDefinitionGrouper.HeaderItem.Style.FontInfo = new Nevron.UI.NThemeFontInfo("Tahoma", 8.25F, Nevron.GraphicsCore.FontStyleEx.Bold);
			this.filterDefinitionGrouper.HeaderItem.Style.TextFillStyle = new Nevron.GraphicsCore.NColorFillStyle(new Nevron.GraphicsCore.NArgbColor(((byte)(255)), ((byte)(0)), ((byte)(0)), ((byte)(0))));
			this.filterDefinitionGrouper.HeaderItem.Style.TextRenderMode = Nevron.UI.TextRenderMode.Gdi;
			this.filterDefinitionGrouper.HeaderItem.Text = "Filter Configuration";
			this.filterDefinitionGrouper.HeaderStrokeInfo.Draw = false;
			this.filterDefinitionGrouper.Location = new System.Drawing.Point(0, 0);
			this.filterDefinitionGrouper.Name = "filterDefinitionGrouper";
			this.filterDefinitionGrouper.PaletteInheritance = Nevron.UI.WinForm.Controls.PaletteInheritance.None;
			this.filterDefinitionGrouper.ShadowInfo.Draw = false;
			this.filterDefinitionGrouper.ShadowInfo.OffsetX = 0;
			this.filterDefinitionGrouper.ShadowInfo.OffsetY = 0;
			this.filterDefinitionGrouper.ShadowInfo.Style = Nevron.UI.WinForm.Controls.ShadowStyle.Solid;
			this.filterDefinitionGrouper.Size = new System.Drawing.Size(474, 227);
			this.filterDefinitionGrouper.StrokeInfo.Draw = false;
			this.filterDefinitionGrouper.TabIndex = 90;
			// 
			// filterConfigurationPanel
			// 
			this.filterConfigurationPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.filterConfigurationPanel.Location = new System.Drawing.Point(0, 267);
			this.filterConfigurationPanel.Margin = new System.Windows.Forms.Padding(0);
			this.filterConfigurationPanel.Name = "filterConfigurationPanel";
			this.filterConfigurationPanel.Size = new System.Drawing.Size(474, 227);
			this.filterConfigurationPanel.TabIndex = 60;
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.ColumnCount = 2;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel2.Controls.Add(this.removeFilterButton, 1, 0);
			this.tableLayoutPanel2.Controls.Add(this.addFilterButton, 0, 0);
			this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 230);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 1;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel2.Size = new System.Drawing.Size(468, 34);
			this.tableLayoutPanel2.TabIndex = 61;
			// 
			// removeFilterButton
			// 
			this.removeFilterButton.Dock = System.Windows.Forms.DockStyle.Fill;
			this.removeFilterButton.Location = new System.Drawing.Point(237, 3);
			this.removeFilterButton.Name = "removeFilterButton";
			this.removeFilterButton.Size = new System.Drawing.Size(228, 28);
			this.removeFilterButton.TabIndex = 1;
			this.removeFilterButton.Text = "Remove Filter";
			this.removeFilterButton.UseVisualStyleBackColor = true;
			this.removeFilterButton.Click += new System.EventHandler(this.removeFilterButton_Click);
			// 
			// addFilterButton
			// 
			this.addFilterButton.Dock = System.Windows.Forms.DockStyle.Fill;
			this.addFilterButton.Location = new System.Drawing.Point(3, 3);
			this.addFilterButton.Name = "addFilterButton";
			this.addFilterButton.Size = new System.Drawing.Size(228, 28);
			this.addFilterButton.TabIndex = 0;
			this.addFilterButton.Text = "Add Filter";
			this.addFilterButton.UseVisualStyleBackColor = true;
			this.addFilterButton.Click += new System.EventHandler(this.addFilterButton_Click);
			// 
			// filterParametersPanel
			// 
			this.filterParametersPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.filterParametersPanel.Location = new System.Drawing.Point(3, 63);
			this.filterParametersPanel.Name = "filterParametersPanel";
			this.filterParametersPanel.Size = new System.Drawing.Size(469, 137);
			this.filterParametersPanel.TabIndex = 96;
			// 
			// filterConditionLayoutPanel
			// 
			this.filterConditionLayoutPanel.ColumnCount = 2;
			this.filterConditionLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
			this.filterConditionLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.filterConditionLayoutPanel.Controls.Add(this.filterConditonLabel, 0, 0);
			this.filterConditionLayoutPanel.Controls.Add(this.filterConditionComboBox, 1, 0);
			this.filterConditionLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.filterConditionLayoutPanel.Location = new System.Drawing.Point(3, 3);
			this.filterConditionLayoutPanel.Name = "filterConditionLayoutPanel";
			this.filterConditionLayoutPanel.Padding = new System.Windows.Forms.Padding(5);
			this.filterConditionLayoutPanel.RowCount = 1;
			this.filterConditionLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.filterConditionLayoutPanel.Size = new System.Drawing.Size(469, 54);
			this.filterConditionLayoutPanel.TabIndex = 95;
			// 
			// filterConditionComboBox
			// 
			this.filterConditionComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.filterConditionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.filterConditionComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.filterConditionComboBox.FormattingEnabled = true;
			this.filterConditionComboBox.Location = new System.Drawing.Point(128, 16);
			this.filterConditionComboBox.Name = "filterConditionComboBox";
			this.filterConditionComboBox.Size = new System.Drawing.Size(333, 21);
			this.filterConditionComboBox.TabIndex = 95;
			// 
			// filterConditonLabel
			// 
			this.filterConditonLabel.AutoSize = true;
			this.filterConditonLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.filterConditonLabel.Location = new System.Drawing.Point(8, 5);
			this.filterConditonLabel.Name = "filterConditonLabel";
			this.filterConditonLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.filterConditonLabel.Size = new System.Drawing.Size(114, 44);
			this.filterConditonLabel.TabIndex = 96;
			this.filterConditonLabel.Text = "Filter Condition";
			this.filterConditonLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// filterConditionAndParameterLayoutPanel
			// 
			this.filterConditionAndParameterLayoutPanel.ColumnCount = 1;
			this.filterConditionAndParameterLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.filterConditionAndParameterLayoutPanel.Controls.Add(this.filterConditionLayoutPanel, 0, 0);
			this.filterConditionAndParameterLayoutPanel.Controls.Add(this.filterParametersPanel, 0, 1);
			this.filterConditionAndParameterLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.filterConditionAndParameterLayoutPanel.Location = new System.Drawing.Point(0, 25);
			this.filterConditionAndParameterLayoutPanel.Name = "filterConditionAndParameterLayoutPanel";
			this.filterConditionAndParameterLayoutPanel.RowCount = 2;
			this.filterConditionAndParameterLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
			this.filterConditionAndParameterLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.filterConditionAndParameterLayoutPanel.Size = new System.Drawing.Size(475, 203);
			this.filterConditionAndParameterLayoutPanel.TabIndex = 0;
			// 
			// FilterManager
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.filterManagerLayoutPanel);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "FilterManager";
			this.Size = new System.Drawing.Size(800, 500);
			this.filterManagerLayoutPanel.ResumeLayout(false);
			this.filterDefinitionLayoutPanel.ResumeLayout(false);
			this.filterDefinitionPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.filterDefinitionGrouper)).EndInit();
			this.filterDefinitionGrouper.ResumeLayout(false);
			this.tableLayoutPanel2.ResumeLayout(false);
			this.filterConditionLayoutPanel.ResumeLayout(false);
			this.filterConditionLayoutPanel.PerformLayout();
			this.filterConditionAndParameterLayoutPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
