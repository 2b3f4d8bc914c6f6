/*
 * Provides a user control for editing the saved view configurations of one view control type. A
 * tree lists each view, its attribute groups and the attributes in column order, and a panel below
 * shows the property editor for the selected node. Each edit (a property change, a column move
 * from the arrow buttons, clone, set default or delete) changes the objects, calls
 * ViewConfigurator.SaveAllViews, ORs the result into viewUpdated and rebuilds the tree through
 * PopulateViewConfigurations. Two flags keep the selection handler and the property-change handler
 * from setting each other off while editors are filled or the tree is rebuilt.
 */
using Alnevio.Platform.Resources;
using Alnevio.Platform.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;

namespace Alnevio.Platform.WinUI
{
	public partial class ViewManager : AlnevioUserControl
	{
		readonly AlnevioTreeList viewConfigurationTreeList = new AlnevioTreeList();
		readonly AlnevioNContextMenu viewManagerContextMenu = new AlnevioNContextMenu();
		/// <summary>
		/// Property editors for a whole view and for a single attribute; both are created in
		/// CreateUIControls and share the same panel, so only one of them is visible at a time.
		/// </summary>
		AtomicObjectProperties<ViewConfigurationObject> viewConfigurationPropertiesUI;
		AtomicObjectProperties<ViewAttributeConfigurationObject> viewAttributeConfigurationPropertiesUI;
		NCommand deleteViewCommand;
		NCommand cloneViewCommand;
		NCommand setAsDefaultCommand;

		/// <summary>
		/// The view control type passed to the constructor; every reload of
		/// viewConfigurationObjects asks ViewConfigurator for the configurations of this type.
		/// </summary>
		Type viewControl;
		List<ViewConfigurationObject> viewConfigurationObjects;
		/// <summary>
		/// Set while the selected object is copied into an editor, so ViewPropertyChanged ignores
		/// the change events that filling the controls raises.
		/// </summary>
		bool populateInProgress = false;
		/// <summary>
		/// Set while ViewPropertyChanged applies an edit, so the selection events raised by
		/// rebuilding the tree do not refill the editors.
		/// </summary>
		bool updateInProgress = false;
		/// <summary>
		/// Only ever ORed with SaveAllViews results, so once one save returns true it stays true
		/// for the life of this control; it is internal so code elsewhere in the assembly can read
		/// it.
		/// </summary>
		internal bool viewUpdated = false;

		public ViewManager(Type initViewControl)
		{
			InitializeComponent();

			// In the designer only the generated layout is built; the tree, context menu and
			// editors are never created, and viewControl stays null.
			if (WinUIGlobalLibrary.InDesignMode())
				return;

			viewControl = initViewControl;

			viewConfigurationPanel.Controls.Add(viewConfigurationTreeList);

			// Tells the tree which rendition to use for the columns of each object type it will
			// show.
			var rootAtomicType = new Dictionary<Type, List<DataSourceRendition>>()
			{
				{ typeof(ViewConfigurationObject), ViewConfigurationObject.dataSourceRendition },
				{ typeof(ViewAttributeConfigurationObject), ViewAttributeConfigurationObject.dataSourceRendition },
			};

			viewConfigurationTreeList.CreateListColumns(rootAtomicType, false, this.GetType(), false, false, "", forColumnRendition: true);
			viewConfigurationTreeList.ConfigureColumnHeaders(typeof(ViewConfigurationObject));
			viewConfigurationTreeList.MouseUp += viewConfigurationTreeList_MouseUp;
			viewConfigurationTreeList.selectedNodeChangedEvent += viewConfigurationTreeList_selectedNodeChangedEvent;
			viewConfigurationTreeList.nodeExpandedEvent += new AlnevioTreeList.NodeProperyChangedEventHandler(NodeExpandedCollapsedEvent);
			viewConfigurationTreeList.nodeCollapsedEvent += new AlnevioTreeList.NodeProperyChangedEventHandler(NodeExpandedCollapsedEvent);

			// Context Menu Setup.
			viewManagerContextMenu.CommandClick += viewManagerContextMenu_CommandClick;
			deleteViewCommand = viewManagerContextMenu.CreateCommand(ImageLibrary.delete16, "Delete");
			cloneViewCommand = viewManagerContextMenu.CreateCommand(ImageLibrary.clone16, "Clone");
			setAsDefaultCommand = viewManagerContextMenu.CreateCommand(ImageLibrary.checkmarkBlue16, "Set As Default");

			// The editors must exist before CreateViewConfiguration fills the tree, because
			// selecting a node makes the handlers use them.
			CreateUIControls();

			CreateViewConfiguration();
		}

		private void CreateUIControls()
		{
			viewConfigurationPropertiesUI = new AtomicObjectProperties<ViewConfigurationObject>(ViewConfigurationObject.dataSourceRendition, ViewConfigurationObject.dataSourceValidator, initValueChangedEventHandler: new EventHandler(ViewPropertyChanged));
			viewAttributeConfigurationPropertiesUI = new AtomicObjectProperties<ViewAttributeConfigurationObject>(ViewAttributeConfigurationObject.dataSourceRendition, ViewAttributeConfigurationObject.dataSourceValidator, initValueChangedEventHandler: new EventHandler(ViewPropertyChanged));

			instructionLabel.Visible = true;
			viewConfigurationPropertiesUI.controlRenderPanel.Visible = false;
			viewAttributeConfigurationPropertiesUI.controlRenderPanel.Visible = false;

			this.viewAttributePanel.Controls.Add(viewConfigurationPropertiesUI.controlRenderPanel);
			this.viewAttributePanel.Controls.Add(viewAttributeConfigurationPropertiesUI.controlRenderPanel);
		}

		public void CreateViewConfiguration()
		{
			WinUIGlobalLibrary.AlnevioBusy();

			// Fetch first so the count check below sees the same list that fills the tree.
			viewConfigurationObjects = ViewConfigurator.GetViewConfigurations(viewControl);

			// With 10 or more views the tree is still filled and the warning is shown as well.
			PopulateViewConfigurations(true);
			if (viewConfigurationObjects.Count >= 10)
				AlnevioMessageBox.Show("The maximum number of permitted views is 10.", "View Not Created", MessageBoxButtons.OK, MessageBoxIcon.Warning);

			WinUIGlobalLibrary.AlnevioIdle();
		}

		/// <summary>
		/// Rebuilds the whole tree from viewConfigurationObjects: view nodes first, then under each
		/// view one GenericObject node per distinct GroupName, then that group's attributes sorted
		/// by ColumnPosition. The expand and selection state is saved before clearing and restored
		/// afterwards; only CreateViewConfiguration passes true for useExpandProperty.
		/// </summary>
		public void PopulateViewConfigurations(bool useExpandProperty = false)
		{
			viewConfigurationTreeList.SaveTreeStates();

			viewConfigurationTreeList.ClearAllNodes();

			viewConfigurationTreeList.AddAtomicObjects(viewConfigurationObjects, ViewConfigurationObject.dataSourceRendition, false);

			viewConfigurationObjects.ForEach(x =>
			{
				// Groups keep the order in which their first attribute appears among the view's
				// children.
				var attributeGroups = x.childObjects.Cast<ViewAttributeConfigurationObject>().GroupBy(y => y.GroupName).ToDictionary(z => z.Key, z => z.ToList());

				foreach (var attributeGroup in attributeGroups)
				{
					var groupObject = new GenericObject(attributeGroup.Key);

					viewConfigurationTreeList.AddAtomicSubObjectsToAtomicObject(x, new List<GenericObject>() { groupObject }, isOfTotalPrimitiveDataType: false, forColumnRendition: false);

					viewConfigurationTreeList.AddAtomicSubObjectsToAtomicObject<ViewAttributeConfigurationObject>(groupObject, attributeGroup.Value.OrderBy(y => y.ColumnPosition).ToList(), ViewAttributeConfigurationObject.dataSourceRendition, false, forColumnRendition: false);
				}
			});

			viewConfigurationTreeList.RestoreTreeStates(false, useExpandProperty);
		}

		#region Manage Controls

		/// <summary>
		/// Swaps the selected attribute's ColumnPosition with the nearest occupied position in the
		/// offset direction within the same view and group. Example: group positions {0, 2, 5},
		/// selected at 2, offset +1: targets 3 and 4 are empty and within range, 5 is occupied, so
		/// the attribute at 5 moves to 2 and the selected one to 5. Moving up from 0 stops at -1
		/// and moving down from the highest position stops past max+1, so nothing changes at either
		/// end.
		/// </summary>
		private void AdjustColumnPosition(int offset)
		{
			try
			{
				AtomicObject currentSelectedAtomicObject = viewConfigurationTreeList.GetSelectedObject();

				// Views and group nodes are ignored; only an attribute node can be moved.
				if (currentSelectedAtomicObject != null && viewConfigurationObjects != null)
					if (currentSelectedAtomicObject.GetType() == typeof(ViewAttributeConfigurationObject))
					{
						var selectedViewAttributeConfigurationObject = (ViewAttributeConfigurationObject)currentSelectedAtomicObject;
						var currColumnPosition = selectedViewAttributeConfigurationObject.ColumnPosition.Value;
						// The attribute's parent object is the view itself, not the group node in
						// the tree, so the group's members are found by filtering the view's
						// children on GroupName.
						var groupAttributes = ((ViewConfigurationObject)selectedViewAttributeConfigurationObject.parentAtomicObject).childObjects.Cast<ViewAttributeConfigurationObject>().Where(x => x.GroupName == selectedViewAttributeConfigurationObject.GroupName).ToList();
						var targetColumnPosition = currColumnPosition + offset;
						var maximumColumnPosition = groupAttributes.Max(x => x.ColumnPosition);

						// If the target column position is not occupied, keep moving in the same direction until an occupied position is found or the range is left.
						while (!groupAttributes.Any(x => x.ColumnPosition == targetColumnPosition) && targetColumnPosition >= 0 && targetColumnPosition <= maximumColumnPosition.Value + 1)
							targetColumnPosition += offset;

						// False when the search left the range without finding an occupant, which
						// leaves positions unchanged and skips the save.
						if (groupAttributes.Any(x => x.ColumnPosition == targetColumnPosition))
						{
							// Switch column positions.
							groupAttributes.Where(x => x.ColumnPosition == targetColumnPosition).First().ColumnPosition = currColumnPosition;
							selectedViewAttributeConfigurationObject.ColumnPosition = targetColumnPosition;

							viewUpdated |= ViewConfigurator.SaveAllViews();

							// Refresh controls.
							PopulateViewConfigurations();
						}
					}
			}
			catch (Exception e)
			{
				AlnevioMessageBox.Show("An unexpected error occurred updating the view. If you continue to experience this error, please contact support@vendor.example.", "Error Updating View", MessageBoxButtons.OK, MessageBoxIcon.Error);
				ExceptionHandler.ReportSoftException(new ExceptionData { exceptionCode = ExceptionCode.EXCEPTION_UPDATING_ATTRIBUTE_POSITION_IN_VIEW, associatedException = e });
			}
		}

		public void CloneView(ViewConfigurationObject sourceViewConfigurationObject)
		{
			WinUIGlobalLibrary.AlnevioBusy();

			// Unlike set-default and delete, cloning reloads every view from ViewConfigurator
			// after the save before fetching this type's list again, so the clone comes from that
			// reload.
			sourceViewConfigurationObject.CloneViewConfigurationObject();
			viewUpdated |= ViewConfigurator.SaveAllViews();
			ViewConfigurator.LoadAllViews();
			viewConfigurationObjects = ViewConfigurator.GetViewConfigurations(viewControl);

			PopulateViewConfigurations();
			WinUIGlobalLibrary.AlnevioIdle();
		}

		public void SetDefaultView(ViewConfigurationObject sourceViewConfigurationObject)
		{
			WinUIGlobalLibrary.AlnevioBusy();

			// Clears the flag on every listed view before setting the chosen one, so only the
			// chosen view keeps it among those views.
			viewConfigurationObjects.ForEach(x => x.IsDefaultView = false);
			sourceViewConfigurationObject.IsDefaultView = true;
			viewUpdated |= ViewConfigurator.SaveAllViews();
			viewConfigurationObjects = ViewConfigurator.GetViewConfigurations(viewControl);

			PopulateViewConfigurations();

			WinUIGlobalLibrary.AlnevioIdle();
		}

		public void DeleteView(ViewConfigurationObject sourceViewConfigurationObject)
		{
			WinUIGlobalLibrary.AlnevioBusy();

			ViewConfigurator.DeleteView(sourceViewConfigurationObject);
			viewUpdated |= ViewConfigurator.SaveAllViews();
			viewConfigurationObjects = ViewConfigurator.GetViewConfigurations(viewControl);

			PopulateViewConfigurations();

			WinUIGlobalLibrary.AlnevioIdle();
		}
		#endregion

		#region Event Handling
		private void viewManagerContextMenu_CommandClick(object sender, CommandEventArgs e)
		{
			// The tree gets first chance at the command, for the common items it added; only
			// commands it does not handle are ours.
			if (!viewConfigurationTreeList.ProcessCommandMenuClick(e.Command))
			{
				// MouseUp selected the right-clicked node and adds these three commands only for a
				// view node, so the selection is treated as a view.
				var targetViewConfigurationObject = (ViewConfigurationObject)viewConfigurationTreeList.GetSelectedObject();

				if (e.Command == cloneViewCommand)
				{
					CloneView(targetViewConfigurationObject);
				}
				else if (e.Command == setAsDefaultCommand)
				{
					SetDefaultView(targetViewConfigurationObject);
				}
				else if (e.Command == deleteViewCommand)
				{
					// Deletion is the only command that asks for confirmation, and a No answer
					// changes nothing.
					if (AlnevioMessageBox.Show("The following view will be permanently deleted:\n\n" + targetViewConfigurationObject.ViewName + "\n\nContinue?", "Confirm Deletion", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
						DeleteView(targetViewConfigurationObject);
				}
			}
		}

		private void viewConfigurationTreeList_selectedNodeChangedEvent()
		{
			// Skipped while an edit is being applied, so a tree rebuild does not refill or swap
			// the editors.
			if (!updateInProgress)
			{
				AtomicObject selectedObject = viewConfigurationTreeList.GetSelectedObject();

				if (selectedObject != null)
				{
					populateInProgress = true;

					// A view node shows the view editor, an attribute node the attribute editor,
					// and any other node (such as a group node) brings back the instruction text.
					if (selectedObject.GetType() == typeof(ViewConfigurationObject))
					{
						ViewConfigurationObject vco = (ViewConfigurationObject)selectedObject;
						viewConfigurationPropertiesUI.PopulateControlsThreadSafe(new List<ViewConfigurationObject>() { vco });
						instructionLabel.Visible = false;
						viewAttributeConfigurationPropertiesUI.controlRenderPanel.Visible = false;
						viewConfigurationPropertiesUI.controlRenderPanel.Visible = true;
					}
					else if (selectedObject.GetType() == typeof(ViewAttributeConfigurationObject))
					{
						ViewAttributeConfigurationObject vaco = (ViewAttributeConfigurationObject)selectedObject;
						viewAttributeConfigurationPropertiesUI.PopulateControlsThreadSafe(new List<ViewAttributeConfigurationObject>() { vaco });
						instructionLabel.Visible = false;
						viewConfigurationPropertiesUI.controlRenderPanel.Visible = false;
						viewAttributeConfigurationPropertiesUI.controlRenderPanel.Visible = true;
					}
					else
					{
						instructionLabel.Visible = true;
						viewConfigurationPropertiesUI.controlRenderPanel.Visible = false;
						viewAttributeConfigurationPropertiesUI.controlRenderPanel.Visible = false;
					}

					populateInProgress = false;
				}
			}
		}

		private void viewConfigurationTreeList_MouseUp(object sender, MouseEventArgs e)
		{
			base.OnMouseUp(e);

			if (e.Button == MouseButtons.Right)
			{
				// The menu is rebuilt on every right-click, so its items match the node under the
				// cursor.
				viewManagerContextMenu.Commands.Clear();

				if (viewConfigurationTreeList.notifyTreeListNode != null)
				{
					if (viewConfigurationTreeList.Nodes.NodeHitTest(e.Location))
					{
						// Make sure the notify node is the one that is selected.
						viewConfigurationTreeList.notifyTreeListNode.Selected = true;

						if (viewConfigurationTreeList.GetSelectedObject().GetType() == typeof(ViewConfigurationObject))
						{
							ViewConfigurationObject vco = (ViewConfigurationObject)viewConfigurationTreeList.GetSelectedObject();

							// Add common menu items.
							viewConfigurationTreeList.CreateCommonMenuItems(viewManagerContextMenu, false, false, true);

							// Clone is always offered; set-default is left out for the current
							// default view, and delete for standard views.
							viewManagerContextMenu.Commands.Add(cloneViewCommand);

							if (!vco.IsDefaultView.Value)
								viewManagerContextMenu.Commands.Add(setAsDefaultCommand);

							if (!vco.IsStandardView.Value)
								viewManagerContextMenu.Commands.Add(deleteViewCommand);
						}
					}
				}

				viewManagerContextMenu.Show(Control.MousePosition);
			}
		}

		private void moveUpButton_Click(object sender, EventArgs e)
		{
			AdjustColumnPosition(-1);
		}

		private void moveDownButton_Click(object sender, EventArgs e)
		{
			AdjustColumnPosition(1);
		}

		/// <summary>
		/// Called by both editors when a value changes. The object's current values are copied to
		/// its original before the editor is read back, so a failed update or a duplicate name can
		/// be undone with ResetFromOriginal; only a successful update is saved and redrawn.
		/// </summary>
		private void ViewPropertyChanged(object sender, EventArgs eventArgs)
		{
			if (!populateInProgress)
			{
				AtomicObject selectedAtomicObject = viewConfigurationTreeList.GetSelectedObject();

				if (selectedAtomicObject != null)
				{
					updateInProgress = true;

					if (selectedAtomicObject.GetType() == typeof(ViewConfigurationObject))
					{
						selectedAtomicObject.CopyCurrentToOriginal();

						// A view name must be unique among the other views of the same
						// ViewControl; a clash shows a warning and restores the previous values
						// without saving.
						if (viewConfigurationPropertiesUI.UpdateObjectsFromControls())
							if (viewConfigurationObjects.Except(new List<ViewConfigurationObject> { (ViewConfigurationObject)selectedAtomicObject }).Any(x => x.ViewName == ((ViewConfigurationObject)selectedAtomicObject).ViewName && x.ViewControl == ((ViewConfigurationObject)selectedAtomicObject).ViewControl))
							{
								AlnevioMessageBox.Show("Please specify a unique name for the view", "Unique Name Required", MessageBoxButtons.OK, MessageBoxIcon.Warning);
								selectedAtomicObject.ResetFromOriginal();
							}
							else
							{
								viewUpdated |= ViewConfigurator.SaveAllViews();
								PopulateViewConfigurations();
							}
						else
							selectedAtomicObject.ResetFromOriginal();
					}
					else if (selectedAtomicObject.GetType() == typeof(ViewAttributeConfigurationObject))
					{
						selectedAtomicObject.CopyCurrentToOriginal();

						if (viewAttributeConfigurationPropertiesUI.UpdateObjectsFromControls())
						{
							viewUpdated |= ViewConfigurator.SaveAllViews();
							PopulateViewConfigurations();
						}
						else
							selectedAtomicObject.ResetFromOriginal();
					}

					updateInProgress = false;
				}
			}
		}

		private void NodeExpandedCollapsedEvent(AlnevioNTreeListNode treeListNode)
		{
			// Expanding or collapsing a node saves all views, but the result is not ORed into
			// viewUpdated, so these events alone never mark the view as updated.
			AtomicObject nodeAtomicObject = treeListNode.associatedAtomicObject;

			// Save all configurations in case appearance was changed.
			ViewConfigurator.SaveAllViews();
		}
		#endregion
	}
}
