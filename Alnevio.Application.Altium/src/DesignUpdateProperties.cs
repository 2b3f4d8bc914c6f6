/*
 * A WinForms user control that lets the user choose what Alnevio data is synchronized into a
 * design, using three check-box settings trees (fixed general items, parametric parameter names
 * and supplier names) beside a tree of components. Populate fills every tree from a
 * DesignProjectModelObject and sets the checks from that model's stored sync settings.
 * UpdateDesignSyncConfiguration reads the checks back into the same model, marks it modified and
 * may ask the user to confirm. The model is kept in a field between calls, so Populate must first
 * run with a non-null model before UpdateDesignSyncConfiguration or the property-tree menu
 * commands are used, because both dereference it. While the user edits, checking a property node
 * shows or hides the component column of the same name, and right-click menus offer Select All and
 * Deselect All.
 */
#region References
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Nevron.UI.WinForm.Docking;

using Alnevio.Platform.Core;
using Alnevio.Platform.WinUI;
using Alnevio.Application.Altium;
using Alnevio.Platform.Resources;
using Alnevio.Platform.Analyser;
#endregion

namespace Alnevio.Application.Altium
{
	/// <summary>
	/// Class providing UI to configure which Alnevio component data is synchronized to the design.
	/// </summary>
	public class DesignUpdateProperties : AlnevioUserControl
	{
		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public DesignUpdateProperties()
		{
			#region Indicative Code

			// InitializeComponent creates the content panels that the tree lists are added to
			// below, so it has to run before those Controls.Add calls.
			InitializeComponent();

			// In the designer the constructor stops here, so the tree lists are neither placed in
			// the panels nor wired to menus and events.
			if (WinUIGlobalLibrary.InDesignMode())
			{
				return;
			}
														
			// Each settings tree is configured for GenericObject, the one type its nodes wrap. The
			// component tree gets no configuration here; its columns are built in Populate because
			// they depend on the model.
			generalSettingsTreeList.CreateSimpleConfiguration<GenericObject>("");
			propertySettingsTreeList.CreateSimpleConfiguration<GenericObject>("");
			supplyChainSettingsTreeList.CreateSimpleConfiguration<GenericObject>("");

			// The tree lists are created as fields rather than by InitializeComponent, so they are
			// added to their content panels here.
			generalSettingsContentPanel.Controls.Add(generalSettingsTreeList);
			propertiesSettingsContentPanel.Controls.Add(propertySettingsTreeList);
			supplyChainSettingsContentPanel.Controls.Add(supplyChainSettingsTreeList);
			// The component tree is placed now but has no columns until Populate calls
			// CreateListColumns.
			componentObjectContentPanel.Controls.Add(componentTreeList);

			// Create SettingsTreeList context menu options.

			settingsSelectAll = settingsContextMenu.CreateCommand(ImageLibrary.transparent16, "Select All", false, null, false, false);
			settingsDeselectAll = settingsContextMenu.CreateCommand(ImageLibrary.transparent16, "Deselect All", false, null, false, false);
			// One CommandClick handler serves the shared settings menu. It works out which tree to
			// act on from associatedTreeList, not from the sender.
			settingsContextMenu.CommandClick += new CommandEventHandler(settingsContextMenu_CommandClick);

			generalSettingsTreeList.MouseUp += new MouseEventHandler(settingsTreeList_MouseUp);
			propertySettingsTreeList.MouseUp += new MouseEventHandler(settingsTreeList_MouseUp);
			supplyChainSettingsTreeList.MouseUp += new MouseEventHandler(settingsTreeList_MouseUp);
			// Only the property tree drives component columns, because each property node's
			// description is also a column name in the component tree.
			propertySettingsTreeList.nodeCheckBoxChanged += updateAttributeTreeList_checkedNodeChangedEvent;

			// Create ComponentTreeList context menu options.

			componentSelectAll = componentContextMenu.CreateCommand(ImageLibrary.transparent16, "Select All", false, null, false, false);
			componentDeselectAll = componentContextMenu.CreateCommand(ImageLibrary.transparent16, "Deselect All", false, null, false, false);
			componentContextMenu.CommandClick += new CommandEventHandler(componentContextMenu_CommandClick);

			// The component tree has its own menu, so its handlers need no record of the clicked
			// tree and always act on componentTreeList.
			componentTreeList.MouseUp += new MouseEventHandler(componentTreeList_MouseUp);

			#endregion
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Populates the control with the current CommonModel data.
		/// </summary>
		/// <param name="initDesignProjectModelObject"></param>
		/// <param name="initReadOnly"></param>
		public void Populate(DesignProjectModelObject initDesignProjectModelObject = null, bool initReadOnly = false)
		{
			#region Indicative Code

			WinUIGlobalLibrary.AlnevioBusy();

			// Exceptions are reported and swallowed, so AlnevioIdle below still runs after a
			// failure.
			try
			{
				// readOnly is assigned before the model null check, so it changes even when no
				// model is available and nothing is repopulated.
				this.readOnly = initReadOnly;

				// A null argument keeps the model from an earlier call, so Populate() with no
				// arguments redraws the current model. If no model was ever given, the panels stay
				// as they are.
				if (initDesignProjectModelObject != null)
				{
					designProjectModelObject = initDesignProjectModelObject;
				}

				if (designProjectModelObject != null)
				{
					//-------------------------------------
					// Populate the general settings panel.
					//-------------------------------------

					generalSettingsTreeList.ClearAllNodes();
					// The general items are fixed field instances, added in this order and not
					// sorted. Because they are the same objects on every call, the
					// associatedTreeListNode lookups further down find the nodes added here.
					generalSettingsTreeList.AddAtomicObjects(new List<GenericObject>() { addAlnevioID, addAlnevioCategory, updateDescription, addManufacturerPartDescription, addPreferredSupplierDescription }, null, false, false, ItemCheckStyle.ThreeState, false);

					//----------------------------------
					// Populate the attribute settings panel.
					//----------------------------------

					List<GenericObject> normalisedParametricParameterObjects = new List<GenericObject>();

					// Each parameter name becomes its own node. The list is sorted by description
					// only for display, and the stored settings match by name, not by position.
					this.designProjectModelObject.NormalisedParametricParameterNames.ForEach(x => normalisedParametricParameterObjects.Add(new GenericObject(x)));

					// The tree is cleared before it is filled again so that repeated Populate
					// calls don't add duplicate nodes.
					propertySettingsTreeList.ClearAllNodes();
					// Sorting by Description changes only the display order. For example, names
					// [Voltage, Capacitance] appear as Capacitance, then Voltage.
					propertySettingsTreeList.AddAtomicObjects(normalisedParametricParameterObjects.OrderBy(x => x.Description).ToList(), null, false, false, ItemCheckStyle.ThreeState, false);

					//-----------------------------------
					// Populate the supply chain settings panel.
					//-----------------------------------

					List<GenericObject> supplyChainObjects = new List<GenericObject>();

					// Supplier names are handled the same way as the parametric parameters above.
					this.designProjectModelObject.SupportedSuppliersNames.ForEach(x => supplyChainObjects.Add(new GenericObject(x)));

					supplyChainSettingsTreeList.ClearAllNodes();
					supplyChainSettingsTreeList.AddAtomicObjects(supplyChainObjects.OrderBy(x => x.Description).ToList(), null, false, false, ItemCheckStyle.ThreeState, false);


					//---------------------------------
					// Populate the component panel.
					//---------------------------------

					dataSourceObjectToRenditionMapping.Clear();
					// One rendition list drives both the column layout (through the mapping below)
					// and the row values (passed to AddAtomicObjects), so the columns and the rows
					// are built from the same description.
					var manufacturerComponentListRenditions = CloudManufacturerComponentAnalysisObject.CreateDataSourceRenditionForView(CloudManufacturerComponentAnalysisObject.E_View.design_update, this.designProjectModelObject);
					// The mapping is cleared first because Dictionary.Add throws ArgumentException
					// on a duplicate key. Without the Clear, a second Populate would throw here,
					// and the catch below would report it and skip the rest of the population.
					dataSourceObjectToRenditionMapping.Add(typeof(CloudManufacturerComponentAnalysisObject), manufacturerComponentListRenditions);

					// The columns are rebuilt on every Populate before any nodes are added, so the
					// rows always match the current rendition list.
					componentTreeList.CreateListColumns(dataSourceObjectToRenditionMapping, false, GetType(), false, false, "", true);
					componentTreeList.ConfigureColumnHeaders(typeof(CloudManufacturerComponentAnalysisObject));

					// Components without a selected cloud component are left out of the tree, so
					// they can't be checked or changed.
					componentTreeList.ClearAllNodes();
					componentTreeList.AddAtomicObjects(this.designProjectModelObject.CloudManufacturerComponentAnalysisObjects.Where(x => x.SelectedCloudManufacturerComponentObject != null).ToList(), manufacturerComponentListRenditions);
					// Every listed component starts out checked on each Populate. The stored
					// enableParameterSyncToDesign flags are not read here.
					componentTreeList.ConfigureNodeCheckStates(true);

					//---------------------------------
					// Set check states.
					//---------------------------------

					addAlnevioID.associatedTreeListNode().CheckState = designProjectModelObject.designSyncAlnevioID ? ItemCheckState.Checked : ItemCheckState.Unchecked;
					// These check states are set after the general items were added to
					// generalSettingsTreeList, so each item already has a node in the tree.
					addAlnevioCategory.associatedTreeListNode().CheckState = designProjectModelObject.designSyncAlnevioCategory ? ItemCheckState.Checked : ItemCheckState.Unchecked;
					updateDescription.associatedTreeListNode().CheckState = designProjectModelObject.designSyncDescription ? ItemCheckState.Checked : ItemCheckState.Unchecked;
					addManufacturerPartDescription.associatedTreeListNode().CheckState = designProjectModelObject.designSyncManufacturerPart ? ItemCheckState.Checked : ItemCheckState.Unchecked;
					addPreferredSupplierDescription.associatedTreeListNode().CheckState = designProjectModelObject.designSyncPreferredSupplier ? ItemCheckState.Checked : ItemCheckState.Unchecked;

					// This runs after the trees were cleared and refilled above, so it sets checks
					// on the new nodes and not on stale ones.
					propertySettingsTreeList.ConfigureNodeCheckStates(this.designProjectModelObject.designSyncParametricParameterNames);
					supplyChainSettingsTreeList.ConfigureNodeCheckStates(this.designProjectModelObject.designSyncSuppliers);

					// All parameter columns are hidden first and then the synced ones are shown.
					// Reversing the order would leave every parameter column hidden.
					designProjectModelObject.NormalisedParametricParameterNames.ForEach(x => componentTreeList.HideColumn(x));
					// Worked example: the parameters are A, B and C and the stored synced list is
					// [B]. A, B and C are hidden first, then B is shown again, so only B's column
					// is visible.
					designProjectModelObject.designSyncParametricParameterNames.ForEach(x => componentTreeList.ShowColumn(x));
				}
			}
			catch(Exception e)
			{
				// Steps after the failing one are skipped, so the panels can be left partly
				// filled, some with old nodes and some cleared.
				CoreGlobalLibrary.ReportException(e);
			}

			// This matches the AlnevioBusy call at the start of the method on every path, because
			// the catch above consumes any exception.
			WinUIGlobalLibrary.AlnevioIdle();

			#endregion
		}

		#endregion

		#region Protected Methods

		/// <summary>
		/// MouseUp handler.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void settingsTreeList_MouseUp(object sender, MouseEventArgs e)
		{
			#region Indicative Code

			base.OnMouseUp(e);

			// Only a right-button release opens the menu. Other buttons do nothing beyond the base
			// call.
			if (e.Button == MouseButtons.Right)
			{
				// One menu serves all three settings trees. Recording the sender lets the command
				// handler act on the tree that was right-clicked.
				settingsContextMenu.associatedTreeList = (AlnevioTreeList)sender;

				// The command list is cleared and refilled on every right-click, so the menu shows
				// exactly these two commands and never accumulates duplicates.
				settingsContextMenu.Commands.Clear();
				settingsContextMenu.Commands.Add(settingsSelectAll);
				settingsContextMenu.Commands.Add(settingsDeselectAll);
				// MousePosition is the cursor position in screen coordinates, so the menu opens at
				// the cursor whichever tree was clicked.
				settingsContextMenu.Show(MousePosition);
			}

			#endregion
		}

		/// <summary>
		/// MouseUp handler.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void componentTreeList_MouseUp(object sender, MouseEventArgs e)
		{
			#region Indicative Code

			base.OnMouseUp(e);

			if (e.Button == MouseButtons.Right)
			{
				// The same clear-and-refill pattern as the settings menu keeps this menu to its
				// two commands.
				componentContextMenu.Commands.Clear();
				componentContextMenu.Commands.Add(componentSelectAll);
				componentContextMenu.Commands.Add(componentDeselectAll);
				componentContextMenu.Show(MousePosition);
			}

			#endregion
		}

		/// <summary>
		/// CommandClick handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void settingsContextMenu_CommandClick(object sender, CommandEventArgs e)
		{
			#region Indicative Code

			// associatedTreeList holds the tree from the most recent right-click, so the command
			// applies to that tree only.
			if (e.Command == settingsSelectAll)
			{
				settingsContextMenu.associatedTreeList.ConfigureNodeCheckStates(true);

				// Select All on the property tree also shows every parameter column, so the
				// columns stay in step with the checks.
				if (settingsContextMenu.associatedTreeList == propertySettingsTreeList)
				{
					designProjectModelObject.NormalisedParametricParameterNames.ForEach(x => componentTreeList.ShowColumn(x));
				}
			}
			else if (e.Command == settingsDeselectAll)
			{
				settingsContextMenu.associatedTreeList.ConfigureNodeCheckStates(false);

				// Deselect All on the property tree hides every parameter column in the same way.
				if (settingsContextMenu.associatedTreeList == propertySettingsTreeList)
				{
					designProjectModelObject.NormalisedParametricParameterNames.ForEach(x => componentTreeList.HideColumn(x));
				}
			}

			#endregion
		}

		/// <summary>
		/// CommandClick handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void componentContextMenu_CommandClick(object sender, CommandEventArgs e)
		{
			#region Indicative Code

			if (e.Command == componentSelectAll)
			{
				// Component checks change only the tree. The model's per-component flags are
				// written when UpdateDesignSyncConfiguration reads the checked objects.
				componentTreeList.ConfigureNodeCheckStates(true);
			}
			else if (e.Command == componentDeselectAll)
			{
				componentTreeList.ConfigureNodeCheckStates(false);
			}

			#endregion
		}

		/// <summary>
		/// Method given to the TreeList nodeCheckBoxChanged event
		/// </summary>
		/// <param name="treeListNode"></param>
		private void updateAttributeTreeList_checkedNodeChangedEvent(AlnevioNTreeListNode treeListNode)
		{
			// Every node in the property tree wraps a GenericObject whose Description is a
			// parameter name and the matching column key.
			var genericObject = (GenericObject)treeListNode.associatedAtomicObject;

			if (treeListNode.CheckState == ItemCheckState.Checked)
			{
				// A checked parameter shows its column in the component tree; any other state,
				// including indeterminate, hides it.
				componentTreeList.ShowColumn(genericObject.Description);
			}
			else
			{
				componentTreeList.HideColumn(genericObject.Description);
			}
		}

		#endregion

		#region Internal Methods

		/// <summary>
		/// Updates the design sync configuration.
		/// </summary>
		internal bool UpdateDesignSyncConfiguration()
		{
			#region Indicative Code

			// result is true when the user declines the warning. Starting at false means that when
			// no prompt is shown, the caller is told to go on.
			bool result = false;

			// Only the Checked state counts as enabled; Unchecked and Indeterminate both store
			// false.
			designProjectModelObject.designSyncAlnevioID = addAlnevioID.associatedTreeListNode().CheckState == ItemCheckState.Checked;
			// Each general item maps to one model flag by position in this block. Adding a general
			// item means adding it to Populate's list, its check-state line there, and a line
			// here.
			designProjectModelObject.designSyncAlnevioCategory = addAlnevioCategory.associatedTreeListNode().CheckState == ItemCheckState.Checked;
			designProjectModelObject.designSyncDescription = updateDescription.associatedTreeListNode().CheckState == ItemCheckState.Checked;
			designProjectModelObject.designSyncManufacturerPart = addManufacturerPartDescription.associatedTreeListNode().CheckState == ItemCheckState.Checked;
			designProjectModelObject.designSyncPreferredSupplier = addPreferredSupplierDescription.associatedTreeListNode().CheckState == ItemCheckState.Checked;
			// The stored lists are replaced, not merged, and they hold node descriptions. Populate
			// matches these same strings against parameter and supplier names to restore the check
			// states.
			designProjectModelObject.designSyncParametricParameterNames = propertySettingsTreeList.GetCheckedObjects<GenericObject>().Select(x => x.Description).ToList();
			designProjectModelObject.designSyncSuppliers = supplyChainSettingsTreeList.GetCheckedObjects<GenericObject>().Select(x => x.Description).ToList();

			// Every listed component's flag is cleared first and then only the checked ones are
			// set back to true, so unchecked components end up false. Swapping these two lines
			// would switch parameter sync off for every component.
			designProjectModelObject.CloudManufacturerComponentAnalysisObjects.Where(x => x.SelectedCloudManufacturerComponentObject != null).ToList().ForEach(x => x.SelectedCloudManufacturerComponentObject.enableParameterSyncToDesign = false);
			// The component tree only holds objects whose SelectedCloudManufacturerComponentObject
			// was non-null when Populate ran, so the checked objects can be dereferenced here.
			componentTreeList.GetCheckedObjects<CloudManufacturerComponentAnalysisObject>().ForEach(x => x.SelectedCloudManufacturerComponentObject.enableParameterSyncToDesign = true);

			// Only the Alnevio ID item triggers a confirmation. Clearing any other general item,
			// parameter or supplier is saved without a prompt.
			if (designProjectModelObject.designSyncAlnevioID == false)
			{
				// Worked example: the user answers Yes, so the comparison is true and result
				// becomes false, and the method returns true. Any other answer, such as No, sets
				// result to true, and the method returns false.
				result = !(AlnevioMessageBox.Show("Warning: The current configuration will not synchronize the Alnevio ID back to components in the design.\n\nThis will prevent the design from being synchronized with the Alnevio BOM and the Vault.\n\nDo you wish to continue?","Alnevio ID Synchronization",MessageBoxButtons.YesNo, MessageBoxIcon.Warning) ==  DialogResult.Yes);
			}

			// The model is flagged as modified whether or not the user accepted the warning,
			// because all the writes above have already happened.
			designProjectModelObject.IsModified = true;

			// Returns true when ID sync stays on or the user answers Yes, and false only when the
			// user declines the warning. The model has already been updated and marked modified at
			// that point, so the return value only tells the caller whether to go on.
			return result == false;

			#endregion
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			#region Indicative Code

			// The tree lists were added to the content panels, and disposing a control disposes
			// its child controls, so the tree lists are released through base.Dispose.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);

			#endregion
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.componentObjectPanel = new System.Windows.Forms.Panel();
			this.componentObjectGrouper = new Nevron.UI.WinForm.Controls.NGrouper();
			this.componentObjectContentPanel = new System.Windows.Forms.Panel();
			this.mainPanelSplitter = new Nevron.UI.WinForm.Controls.NSplitter();
			this.compareConfigurationPanel = new System.Windows.Forms.Panel();
			this.supplyChainSettingsPanel = new System.Windows.Forms.Panel();
			this.supplyChainSettingsGrouper = new Nevron.UI.WinForm.Controls.NGrouper();
			this.supplyChainSettingsContentPanel = new System.Windows.Forms.Panel();
			this.nSplitter2 = new Nevron.UI.WinForm.Controls.NSplitter();
			this.propertiesSettingsPanel = new System.Windows.Forms.Panel();
			this.propertiesSettingsGrouper = new Nevron.UI.WinForm.Controls.NGrouper();
			this.propertiesSettingsContentPanel = new System.Windows.Forms.Panel();
			this.nSplitter1 = new Nevron.UI.WinForm.Controls.NSplitter();
			this.generalSettingsPanel = new System.Windows.Forms.Panel();
			this.generalSettingsGrouper = new Nevron.UI.WinForm.Controls.NGrouper();
			this.generalSettingsContentPanel = new System.Windows.Forms.Panel();
			this.tableLayoutPanel1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel3.SuspendLayout();
			this.componentObjectPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.componentObjectGrouper)).BeginInit();
			this.componentObjectGrouper.SuspendLayout();
			this.compareConfigurationPanel.SuspendLayout();
			this.supplyChainSettingsPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.supplyChainSettingsGrouper)).BeginInit();
			this.supplyChainSettingsGrouper.SuspendLayout();
			this.propertiesSettingsPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.propertiesSettingsGrouper)).BeginInit();
			this.propertiesSettingsGrouper.SuspendLayout();
			this.generalSettingsPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.generalSettingsGrouper)).BeginInit();
			this.generalSettingsGrouper.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 600F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(1000, 600);
			this.tableLayoutPanel1.TabIndex = 1;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.panel3);
			this.panel1.Controls.Add(this.mainPanelSplitter);
			this.panel1.Controls.Add(this.compareConfigurationPanel);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(3, 3);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(994, 594);
			this.panel1.TabIndex = 3;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.componentObjectPanel);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(255, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(739, 594);
			this.panel3.TabIndex = 93;
			// 
			// componentObjectPanel
			// 
			this.componentObjectPanel.Controls.Add(this.componentObjectGrouper);
			this.componentObjectPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.componentObjectPanel.Location = new System.Drawing.Point(0, 0);
			this.componentObjectPanel.Name = "componentObjectPanel";
			this.componentObjectPanel.Size = new System.Drawing.Size(739, 594);
			this.componentObjectPanel.TabIndex = 94;
			// 
			// componentObjectGrouper
			// 
			this.componentObjectGrouper.BackColor = System.Drawing.Color.White;
			this.componentObjectGrouper.Controls.Add(this.componentObjectContentPanel);
			this.componentObjectGrouper.Dock = System.Windows.Forms.DockStyle.Fill;
			((Nevron.UI.WinForm.Controls.NRenderInfo)(this.componentObjectGrouper.FillInfo)).Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.componentObjectGrouper.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Solid;
			this.componentObjectGrouper.FillInfo.HatchStyle = System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal;
			this.componentObjectGrouper.FillInfo.SigmaFocus = 1F;
			((Nevron.UI.WinForm.Controls.NRenderInfo)(this.componentObjectGrouper.FillInfo)).SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
			this.componentObjectGrouper.FillInfo.TextureMode = Nevron.UI.WinForm.Controls.TextureMode.Stretch;
			this.componentObjectGrouper.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.componentObjectGrouper.FooterItem.ContentAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.componentObjectGrouper.FooterItem.Enabled = false;
			this.componentObjectGrouper.FooterItem.Text = "Footer";
			this.componentObjectGrouper.FooterItem.Visible = false;
			((Nevron.UI.WinForm.Controls.NRenderInfo)(this.componentObjectGrouper.HeaderFillInfo)).Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.componentObjectGrouper.HeaderFillInfo.Gradient1 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.componentObjectGrouper.HeaderFillInfo.Gradient2 = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
			this.componentObjectGrouper.HeaderFillInfo.GradientAngle = 0F;
			this.componentObjectGrouper.HeaderItem.ImageSize = new Nevron.GraphicsCore.NSize(24F, 24F);
			this.componentObjectGrouper.HeaderItem.Padding = new Nevron.UI.NPadding(4, 5, 7, 4);
			this.componentObjectGrouper.HeaderItem.Style.FontInfo = new Nevron.UI.NThemeFontInfo("Tahoma", 8.25F, Nevron.GraphicsCore.FontStyleEx.Bold);
			this.componentObjectGrouper.HeaderItem.Style.TextFillStyle = new Nevron.GraphicsCore.NColorFillStyle(((Nevron.GraphicsCore.NColor)(new Nevron.GraphicsCore.NArgbColor(((byte)(255)), ((byte)(0)), ((byte)(0)), ((byte)(0))))));
			this.componentObjectGrouper.HeaderItem.Style.TextRenderMode = Nevron.UI.TextRenderMode.Normal;
			this.componentObjectGrouper.HeaderItem.Text = "Components";
			((Nevron.UI.WinForm.Controls.NRenderInfo)(this.componentObjectGrouper.HeaderStrokeInfo)).Draw = false;
			this.componentObjectGrouper.Location = new System.Drawing.Point(0, 0);
			this.componentObjectGrouper.Name = "componentObjectGrouper";
			this.componentObjectGrouper.PaletteInheritance = Nevron.UI.WinForm.Controls.PaletteInheritance.Custom;
			((Nevron.UI.WinForm.Controls.NRenderInfo)(this.componentObjectGrouper.ShadowInfo)).Draw = false;
			this.componentObjectGrouper.ShadowInfo.OffsetX = 0;
			this.componentObjectGrouper.ShadowInfo.OffsetY = 0;
			this.componentObjectGrouper.ShadowInfo.Style = Nevron.UI.WinForm.Controls.ShadowStyle.None;
			this.componentObjectGrouper.Size = new System.Drawing.Size(739, 594);
			((Nevron.UI.WinForm.Controls.NRenderInfo)(this.componentObjectGrouper.StrokeInfo)).Draw = false;
			this.componentObjectGrouper.TabIndex = 94;
			this.componentObjectGrouper.Text = "nGrouper1";
			// 
			// componentObjectContentPanel
			// 
			this.componentObjectContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.componentObjectContentPanel.Location = new System.Drawing.Point(0, 25);
			this.componentObjectContentPanel.Name = "componentObjectContentPanel";
			this.componentObjectContentPanel.Padding = new System.Windows.Forms.Padding(5);
			this.componentObjectContentPanel.Size = new System.Drawing.Size(740, 570);
			this.componentObjectContentPanel.TabIndex = 0;
			// 
			// mainPanelSplitter
			// 
			this.mainPanelSplitter.GripperStyle = Nevron.UI.GripperStyle.GripTinyDots;
			this.mainPanelSplitter.Location = new System.Drawing.Point(250, 0);
			this.mainPanelSplitter.MinimumSize = new System.Drawing.Size(5, 34);
			this.mainPanelSplitter.Name = "mainPanelSplitter";
			this.mainPanelSplitter.Size = new System.Drawing.Size(5, 594);
			this.mainPanelSplitter.TabIndex = 92;
			this.mainPanelSplitter.TabStop = false;
			// 
			// compareConfigurationPanel
			// 
			this.compareConfigurationPanel.Controls.Add(this.supplyChainSettingsPanel);
			this.compareConfigurationPanel.Controls.Add(this.nSplitter2);
			this.compareConfigurationPanel.Controls.Add(this.propertiesSettingsPanel);
			this.compareConfigurationPanel.Controls.Add(this.nSplitter1);
			this.compareConfigurationPanel.Controls.Add(this.generalSettingsPanel);
			this.compareConfigurationPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.compareConfigurationPanel.Location = new System.Drawing.Point(0, 0);
			this.compareConfigurationPanel.Name = "compareConfigurationPanel";
			this.compareConfigurationPanel.Size = new System.Drawing.Size(250, 594);
			this.compareConfigurationPanel.TabIndex = 0;
			// 
			// supplyChainSettingsPanel
			// 
			this.supplyChainSettingsPanel.Controls.Add(this.supplyChainSettingsGrouper);
			this.supplyChainSettingsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.supplyChainSettingsPanel.Location = new System.Drawing.Point(0, 463);
			this.supplyChainSettingsPanel.Name = "supplyChainSettingsPanel";
			this.supplyChainSettingsPanel.Size = new System.Drawing.Size(250, 131);
			this.supplyChainSettingsPanel.TabIndex = 98;
			// 
			// supplyChainSettingsGrouper
			// 
			this.supplyChainSettingsGrouper.BackColor = System.Drawing.Color.White;
			this.supplyChainSettingsGrouper.Controls.Add(this.supplyChainSettingsContentPanel);
			this.supplyChainSettingsGrouper.Dock = System.Windows.Forms.DockStyle.Fill;
			((Nevron.UI.WinForm.Controls.NRenderInfo)(this.supplyChainSettingsGrouper.FillInfo)).Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.supplyChainSettingsGrouper.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Solid;
			this.supplyChainSettingsGrouper.FillInfo.HatchStyle = System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal;
			this.supplyChainSettingsGrouper.FillInfo.SigmaFocus = 1F;
			((Nevron.UI.WinForm.Controls.NRenderInfo)(this.supplyChainSettingsGrouper.FillInfo)).SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
			this.supplyChainSettingsGrouper.FillInfo.TextureMode = Nevron.UI.WinForm.Controls.TextureMode.Stretch;
			this.supplyChainSettingsGrouper.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.supplyChainSettingsGrouper.FooterItem.ContentAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.supplyChainSettingsGrouper.FooterItem.Enabled = false;
			this.supplyChainSettingsGrouper.FooterItem.Text = "Footer";
			this.supplyChainSettingsGrouper.FooterItem.Visible = false;
			((Nevron.UI.WinForm.Controls.NRenderInfo)(this.supplyChainSettingsGrouper.HeaderFillInfo)).Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.supplyChainSettingsGrouper.HeaderFillInfo.Gradient1 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.supplyChainSettingsGrouper.HeaderFillInfo.Gradient2 = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
			this.supplyChainSettingsGrouper.HeaderFillInfo.GradientAngle = 0F;
			this.supplyChainSettingsGrouper.HeaderItem.ImageSize = new Nevron.GraphicsCore.NSize(24F, 24F);
			this.supplyChainSettingsGrouper.HeaderItem.Padding = new Nevron.UI.NPadding(4, 5, 7, 4);
			this.supplyChainSettingsGrouper.HeaderItem.Style.FontInfo = new Nevron.UI.NThemeFontInfo("Tahoma", 8.25F, Nevron.GraphicsCore.FontStyleEx.Bold);
			this.supplyChainSettingsGrouper.HeaderItem.Style.TextFillStyle = new Nevron.GraphicsCore.NColorFillStyle(((Nevron.GraphicsCore.NColor)(new Nevron.GraphicsCore.NArgbColor(((byte)(255)), ((byte)(0)), ((byte)(0)), ((byte)(0))))));
			this.supplyChainSettingsGrouper.HeaderItem.Style.TextRenderMode = Nevron.UI.TextRenderMode.Normal;
			this.supplyChainSettingsGrouper.HeaderItem.Text = "Supply Chain";
			((Nevron.UI.WinForm.Controls.NRenderInfo)(this.supplyChainSettingsGrouper.HeaderStrokeInfo)).Draw = false;
			this.supplyChainSettingsGrouper.Location = new System.Drawing.Point(0, 0);
			this.supplyChainSettingsGrouper.Name = "supplyChainSettingsGrouper";
			this.supplyChainSettingsGrouper.PaletteInheritance = Nevron.UI.WinForm.Controls.PaletteInheritance.Custom;
			((Nevron.UI.WinForm.Controls.NRenderInfo)(this.supplyChainSettingsGrouper.ShadowInfo)).Draw = false;
			this.supplyChainSettingsGrouper.ShadowInfo.OffsetX = 0;
			this.supplyChainSettingsGrouper.ShadowInfo.OffsetY = 0;
			this.supplyChainSettingsGrouper.ShadowInfo.Style = Nevron.UI.WinForm.Controls.ShadowStyle.None;
			this.supplyChainSettingsGrouper.Size = new System.Drawing.Size(250, 131);
			((Nevron.UI.WinForm.Controls.NRenderInfo)(this.supplyChainSettingsGrouper.StrokeInfo)).Draw = false;
			this.supplyChainSettingsGrouper.TabIndex = 94;
			this.supplyChainSettingsGrouper.Text = "nGrouper1";
			// 
			// supplyChainSettingsContentPanel
			// 
			this.supplyChainSettingsContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.supplyChainSettingsContentPanel.Location = new System.Drawing.Point(0, 25);
			this.supplyChainSettingsContentPanel.Name = "supplyChainSettingsContentPanel";
			this.supplyChainSettingsContentPanel.Padding = new System.Windows.Forms.Padding(5);
			this.supplyChainSettingsContentPanel.Size = new System.Drawing.Size(251, 107);
			this.supplyChainSettingsContentPanel.TabIndex = 0;
			// 
			// nSplitter2
			// 
			this.nSplitter2.Dock = System.Windows.Forms.DockStyle.Top;
			this.nSplitter2.GripperStyle = Nevron.UI.GripperStyle.GripTinyDots;
			this.nSplitter2.Location = new System.Drawing.Point(0, 458);
			this.nSplitter2.MinimumSize = new System.Drawing.Size(34, 5);
			this.nSplitter2.Name = "nSplitter2";
			this.nSplitter2.Size = new System.Drawing.Size(250, 5);
			this.nSplitter2.TabIndex = 97;
			this.nSplitter2.TabStop = false;
			// 
			// propertiesSettingsPanel
			// 
			this.propertiesSettingsPanel.Controls.Add(this.propertiesSettingsGrouper);
			this.propertiesSettingsPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.propertiesSettingsPanel.Location = new System.Drawing.Point(0, 158);
			this.propertiesSettingsPanel.Name = "propertiesSettingsPanel";
			this.propertiesSettingsPanel.Size = new System.Drawing.Size(250, 300);
			this.propertiesSettingsPanel.TabIndex = 96;
			// 
			// propertiesSettingsGrouper
			// 
			this.propertiesSettingsGrouper.BackColor = System.Drawing.Color.White;
			this.propertiesSettingsGrouper.Controls.Add(this.propertiesSettingsContentPanel);
			this.propertiesSettingsGrouper.Dock = System.Windows.Forms.DockStyle.Fill;
			((Nevron.UI.WinForm.Controls.NRenderInfo)(this.propertiesSettingsGrouper.FillInfo)).Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.propertiesSettingsGrouper.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Solid;
			this.propertiesSettingsGrouper.FillInfo.HatchStyle = System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal;
			this.propertiesSettingsGrouper.FillInfo.SigmaFocus = 1F;
			((Nevron.UI.WinForm.Controls.NRenderInfo)(this.propertiesSettingsGrouper.FillInfo)).SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
			this.propertiesSettingsGrouper.FillInfo.TextureMode = Nevron.UI.WinForm.Controls.TextureMode.Stretch;
			this.propertiesSettingsGrouper.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.propertiesSettingsGrouper.FooterItem.ContentAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.propertiesSettingsGrouper.FooterItem.Enabled = false;
			this.propertiesSettingsGrouper.FooterItem.Text = "Footer";
			this.propertiesSettingsGrouper.FooterItem.Visible = false;
			((Nevron.UI.WinForm.Controls.NRenderInfo)(this.propertiesSettingsGrouper.HeaderFillInfo)).Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.propertiesSettingsGrouper.HeaderFillInfo.Gradient1 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.propertiesSettingsGrouper.HeaderFillInfo.Gradient2 = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
			this.propertiesSettingsGrouper.HeaderFillInfo.GradientAngle = 0F;
			this.propertiesSettingsGrouper.HeaderItem.ImageSize = new Nevron.GraphicsCore.NSize(24F, 24F);
			this.propertiesSettingsGrouper.HeaderItem.Padding = new Nevron.UI.NPadding(4, 5, 7, 4);
			this.propertiesSettingsGrouper.HeaderItem.Style.FontInfo = new Nevron.UI.NThemeFontInfo("Tahoma", 8.25F, Nevron.GraphicsCore.FontStyleEx.Bold);
			this.propertiesSettingsGrouper.HeaderItem.Style.TextFillStyle = new Nevron.GraphicsCore.NColorFillStyle(((Nevron.GraphicsCore.NColor)(new Nevron.GraphicsCore.NArgbColor(((byte)(255)), ((byte)(0)), ((byte)(0)), ((byte)(0))))));
			this.propertiesSettingsGrouper.HeaderItem.Style.TextRenderMode = Nevron.UI.TextRenderMode.Normal;
			this.propertiesSettingsGrouper.HeaderItem.Text = "Component Properties";
			((Nevron.UI.WinForm.Controls.NRenderInfo)(this.propertiesSettingsGrouper.HeaderStrokeInfo)).Draw = false;
			this.propertiesSettingsGrouper.Location = new System.Drawing.Point(0, 0);
			this.propertiesSettingsGrouper.Name = "propertiesSettingsGrouper";
			this.propertiesSettingsGrouper.PaletteInheritance = Nevron.UI.WinForm.Controls.PaletteInheritance.Custom;
			((Nevron.UI.WinForm.Controls.NRenderInfo)(this.propertiesSettingsGrouper.ShadowInfo)).Draw = false;
			this.propertiesSettingsGrouper.ShadowInfo.OffsetX = 0;
			this.propertiesSettingsGrouper.ShadowInfo.OffsetY = 0;
			this.propertiesSettingsGrouper.ShadowInfo.Style = Nevron.UI.WinForm.Controls.ShadowStyle.None;
			this.propertiesSettingsGrouper.Size = new System.Drawing.Size(250, 300);
			((Nevron.UI.WinForm.Controls.NRenderInfo)(this.propertiesSettingsGrouper.StrokeInfo)).Draw = false;
			this.propertiesSettingsGrouper.TabIndex = 94;
			this.propertiesSettingsGrouper.Text = "nGrouper1";
			// 
			// propertiesSettingsContentPanel
			// 
			this.propertiesSettingsContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertiesSettingsContentPanel.Location = new System.Drawing.Point(0, 25);
			this.propertiesSettingsContentPanel.Name = "propertiesSettingsContentPanel";
			this.propertiesSettingsContentPanel.Padding = new System.Windows.Forms.Padding(5);
			this.propertiesSettingsContentPanel.Size = new System.Drawing.Size(251, 276);
			this.propertiesSettingsContentPanel.TabIndex = 0;
			// 
			// nSplitter1
			// 
			this.nSplitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.nSplitter1.GripperStyle = Nevron.UI.GripperStyle.GripTinyDots;
			this.nSplitter1.Location = new System.Drawing.Point(0, 153);
			this.nSplitter1.MinimumSize = new System.Drawing.Size(34, 5);
			this.nSplitter1.Name = "nSplitter1";
			this.nSplitter1.Size = new System.Drawing.Size(250, 5);
			this.nSplitter1.TabIndex = 95;
			this.nSplitter1.TabStop = false;
			// 
			// generalSettingsPanel
			// 
			this.generalSettingsPanel.Controls.Add(this.generalSettingsGrouper);
			this.generalSettingsPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.generalSettingsPanel.Location = new System.Drawing.Point(0, 0);
			this.generalSettingsPanel.Name = "generalSettingsPanel";
			this.generalSettingsPanel.Size = new System.Drawing.Size(250, 153);
			this.generalSettingsPanel.TabIndex = 94;
			// 
			// generalSettingsGrouper
			// 
			this.generalSettingsGrouper.BackColor = System.Drawing.Color.White;
			this.generalSettingsGrouper.Controls.Add(this.generalSettingsContentPanel);
			this.generalSettingsGrouper.Dock = System.Windows.Forms.DockStyle.Fill;
			((Nevron.UI.WinForm.Controls.NRenderInfo)(this.generalSettingsGrouper.FillInfo)).Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.generalSettingsGrouper.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Solid;
			this.generalSettingsGrouper.FillInfo.HatchStyle = System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal;
			this.generalSettingsGrouper.FillInfo.SigmaFocus = 1F;
			((Nevron.UI.WinForm.Controls.NRenderInfo)(this.generalSettingsGrouper.FillInfo)).SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
			this.generalSettingsGrouper.FillInfo.TextureMode = Nevron.UI.WinForm.Controls.TextureMode.Stretch;
			this.generalSettingsGrouper.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.generalSettingsGrouper.FooterItem.ContentAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.generalSettingsGrouper.FooterItem.Enabled = false;
			this.generalSettingsGrouper.FooterItem.Text = "Footer";
			this.generalSettingsGrouper.FooterItem.Visible = false;
			((Nevron.UI.WinForm.Controls.NRenderInfo)(this.generalSettingsGrouper.HeaderFillInfo)).Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.generalSettingsGrouper.HeaderFillInfo.Gradient1 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.generalSettingsGrouper.HeaderFillInfo.Gradient2 = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
			this.generalSettingsGrouper.HeaderFillInfo.GradientAngle = 0F;
			this.generalSettingsGrouper.HeaderItem.ImageSize = new Nevron.GraphicsCore.NSize(24F, 24F);
			this.generalSettingsGrouper.HeaderItem.Padding = new Nevron.UI.NPadding(4, 5, 7, 4);
			this.generalSettingsGrouper.HeaderItem.Style.FontInfo = new Nevron.UI.NThemeFontInfo("Tahoma", 8.25F, Nevron.GraphicsCore.FontStyleEx.Bold);
			this.generalSettingsGrouper.HeaderItem.Style.TextFillStyle = new Nevron.GraphicsCore.NColorFillStyle(((Nevron.GraphicsCore.NColor)(new Nevron.GraphicsCore.NArgbColor(((byte)(255)), ((byte)(0)), ((byte)(0)), ((byte)(0))))));
			this.generalSettingsGrouper.HeaderItem.Style.TextRenderMode = Nevron.UI.TextRenderMode.Normal;
			this.generalSettingsGrouper.HeaderItem.Text = "General";
			((Nevron.UI.WinForm.Controls.NRenderInfo)(this.generalSettingsGrouper.HeaderStrokeInfo)).Draw = false;
			this.generalSettingsGrouper.Location = new System.Drawing.Point(0, 0);
			this.generalSettingsGrouper.Name = "generalSettingsGrouper";
			this.generalSettingsGrouper.PaletteInheritance = Nevron.UI.WinForm.Controls.PaletteInheritance.Custom;
			((Nevron.UI.WinForm.Controls.NRenderInfo)(this.generalSettingsGrouper.ShadowInfo)).Draw = false;
			this.generalSettingsGrouper.ShadowInfo.OffsetX = 0;
			this.generalSettingsGrouper.ShadowInfo.OffsetY = 0;
			this.generalSettingsGrouper.ShadowInfo.Style = Nevron.UI.WinForm.Controls.ShadowStyle.None;
			this.generalSettingsGrouper.Size = new System.Drawing.Size(250, 153);
			((Nevron.UI.WinForm.Controls.NRenderInfo)(this.generalSettingsGrouper.StrokeInfo)).Draw = false;
			this.generalSettingsGrouper.TabIndex = 94;
			this.generalSettingsGrouper.Text = "nGrouper1";
			// 
			// generalSettingsContentPanel
			// 
			this.generalSettingsContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.generalSettingsContentPanel.Location = new System.Drawing.Point(0, 25);
			this.generalSettingsContentPanel.Name = "generalSettingsContentPanel";
			this.generalSettingsContentPanel.Padding = new System.Windows.Forms.Padding(5);
			this.generalSettingsContentPanel.Size = new System.Drawing.Size(251, 129);
			this.generalSettingsContentPanel.TabIndex = 0;
			// 
			// DesignUpdateProperties
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "DesignUpdateProperties";
			this.Size = new System.Drawing.Size(1000, 600);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.componentObjectPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.componentObjectGrouper)).EndInit();
			this.componentObjectGrouper.ResumeLayout(false);
			this.compareConfigurationPanel.ResumeLayout(false);
			this.supplyChainSettingsPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.supplyChainSettingsGrouper)).EndInit();
			this.supplyChainSettingsGrouper.ResumeLayout(false);
			this.propertiesSettingsPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.propertiesSettingsGrouper)).EndInit();
			this.propertiesSettingsGrouper.ResumeLayout(false);
			this.generalSettingsPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.generalSettingsGrouper)).EndInit();
			this.generalSettingsGrouper.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		#endregion

		#region Data

		/// <summary>
		/// The three settings trees share one configuration. Each holds flat GenericObject nodes
		/// whose Description is both the text shown and the value stored in the model.
		/// </summary>
		private readonly AlnevioTreeList generalSettingsTreeList = new AlnevioTreeList(checkBoxes: false, checkedColumnsDisplayed: false, itemSelectionMode: ItemSelectionMode.MultiObjects, columnsEditable: false, isTier3: false, multiColumnHeaders: false);
		private readonly AlnevioTreeList propertySettingsTreeList = new AlnevioTreeList(checkBoxes: false, checkedColumnsDisplayed: false, itemSelectionMode: ItemSelectionMode.MultiObjects, columnsEditable: false, isTier3: false, multiColumnHeaders: false);
		private readonly AlnevioTreeList supplyChainSettingsTreeList = new AlnevioTreeList(checkBoxes: false, checkedColumnsDisplayed: false, itemSelectionMode: ItemSelectionMode.MultiObjects, columnsEditable: false, isTier3: false, multiColumnHeaders: false);
		/// <summary>
		/// The component tree holds CloudManufacturerComponentAnalysisObject rows. Its parameter
		/// columns are keyed by parameter name, which is what ShowColumn and HideColumn are given
		/// elsewhere in this class.
		/// </summary>
		private readonly AlnevioTreeList componentTreeList = new AlnevioTreeList(true, true, ItemSelectionMode.MultiObjects, true, false, false, 3, null, false, false, true, false, null, new Dictionary<Type, int>() { { typeof(CloudManufacturerComponentAnalysisObject), 48 } });

		/// <summary>
		/// This maps each row type to its column renditions. Populate rebuilds it on every call,
		/// and it holds a single entry for CloudManufacturerComponentAnalysisObject.
		/// </summary>
		private Dictionary<Type, List<DataSourceRendition>> dataSourceObjectToRenditionMapping = new Dictionary<Type, List<DataSourceRendition>>();

		/// <summary>
		/// One menu is shared by the three settings trees. The MouseUp handler sets its
		/// associatedTreeList to whichever tree was right-clicked.
		/// </summary>
		private readonly AlnevioNContextMenu settingsContextMenu = new AlnevioNContextMenu();
		private readonly AlnevioNContextMenu componentContextMenu = new AlnevioNContextMenu();

		/// <summary>
		/// These are null until the constructor runs past the design-mode check. In the designer
		/// they are never created, but no handler is wired there either.
		/// </summary>
		private AlnevioNCommand settingsSelectAll;
		private AlnevioNCommand settingsDeselectAll;
		private AlnevioNCommand componentSelectAll;
		private AlnevioNCommand componentDeselectAll;

		/// <summary>
		/// This is null until the first Populate with a non-null model, and it keeps that model
		/// across later calls that pass null.
		/// </summary>
		private DesignProjectModelObject designProjectModelObject = null;

		/// <summary>
		/// Only Populate sets this, from its initReadOnly argument.
		/// </summary>
		private bool readOnly = false;

		#region Designer Controls

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel compareConfigurationPanel;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel componentObjectPanel;
		internal Nevron.UI.WinForm.Controls.NSplitter mainPanelSplitter;
		private Nevron.UI.WinForm.Controls.NGrouper componentObjectGrouper;
		private System.Windows.Forms.Panel componentObjectContentPanel;
		private System.Windows.Forms.Panel supplyChainSettingsPanel;
		private Nevron.UI.WinForm.Controls.NGrouper supplyChainSettingsGrouper;
		private System.Windows.Forms.Panel supplyChainSettingsContentPanel;
		internal Nevron.UI.WinForm.Controls.NSplitter nSplitter2;
		private System.Windows.Forms.Panel propertiesSettingsPanel;
		private Nevron.UI.WinForm.Controls.NGrouper propertiesSettingsGrouper;
		private System.Windows.Forms.Panel propertiesSettingsContentPanel;
		internal Nevron.UI.WinForm.Controls.NSplitter nSplitter1;
		private System.Windows.Forms.Panel generalSettingsPanel;
		private Nevron.UI.WinForm.Controls.NGrouper generalSettingsGrouper;
		private System.Windows.Forms.Panel generalSettingsContentPanel;

		#endregion

		#region AtomicObject Declarations

		//---------------------------------
		// Generic Object
		//---------------------------------

		GenericObject addAlnevioID = new GenericObject("Add Alnevio ID");
		/// <summary>
		/// Together with addAlnevioID above, these items pair one-to-one with the model's
		/// designSync flags. They live for the control's lifetime, so their tree nodes can be found
		/// again after each Populate.
		/// </summary>
		GenericObject addAlnevioCategory = new GenericObject("Add Alnevio Category");
		GenericObject updateDescription = new GenericObject("Update Description");
		GenericObject addManufacturerPartDescription = new GenericObject("Add Manufacturer Part Information");
		/// <summary>
		/// The label text is also the node's Description. Renaming it changes only what is
		/// displayed, because the general items are matched by object, not by text.
		/// </summary>
		GenericObject addPreferredSupplierDescription = new GenericObject("Add Preferred Supplier Part Information");
		#endregion

		#endregion
	}
}
