/*
 * Hosts text box and text label entities inside tree-list cells and repaints a cell whenever its
 * entity changes, either through mouse or key input, a periodic callback, or an update event on
 * the linked AtomicObject. A name filter runs in two modes over the same nodes: with
 * filterOnFilterState false it records a hit state per filter on each AtomicObject, pushing passes
 * up to ancestors and down to descendants; with it true it reads those stored states to hide nodes
 * and expand the roots of visible ones. The visibility pass therefore depends on a state pass
 * having run first with the same filter instance. A renderer paints the tree body as a white
 * outline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Alnevio.Platform.Core;
using Nevron.UI.WinForm.Controls;
using Nevron.UI.WinForm.Shell;
using Nevron.GraphicsCore;

namespace Alnevio.Platform.WinUI
{
	#region NTreeListNodeSubItems

	public class AlnevioNTreeListNodeTextBoxSubItem : AlnevioNTreeListNodeCustomSubItem
	{
		internal AlnevioTextBoxEntity textBoxEntity;

		//Control Specific
		public AlnevioNTreeListNodeTextBoxSubItem(AlnevioTreeList initParent, AlnevioNTreeListNode initTreeListNode, AtomicObject.UpdateCallback initUpdateCallbackEvent, int initElementIndex) : base(initParent, initTreeListNode)
		{
			// The entity gets DynamicUserControlPeriodicCallback so it can request a repaint of
			// this cell on its own schedule.
			textBoxEntity = new AlnevioTextBoxEntity(this, initUpdateCallbackEvent, initElementIndex, DynamicUserControlPeriodicCallback);
		}

		public override void PostPaint(NTreeListPaintContext context)
		{
			base.PostPaint(context);

			if (ValidViewBounds())
			{
				textBoxEntity.RenderDynamicControl(context.Graphics, ViewBounds.ToRectangle());
			}
		}

		public override void OnMouseEvent(MouseEventArgs e, bool buttonDownNotUp)
		{
			base.OnMouseEvent(e, buttonDownNotUp);

			if (ValidViewBounds())
			{
				textBoxEntity.UpdateDynamicControl(e, ViewBounds.ToRectangle(), buttonDownNotUp);
				// Redraws the cell after the entity has taken the mouse input, so the new state
				// shows at once.
				parent.Invalidate(ViewBounds.ToRectangle());
			}
		}

		public override void OnKeyEvent(KeyPressEventArgs e, bool keyDownNotUp)
		{
			base.OnKeyEvent(e, keyDownNotUp);

			if (ValidViewBounds())
			{
				parent.Invalidate(ViewBounds.ToRectangle());
			}
		}

		public void DynamicUserControlPeriodicCallback()
		{
			parent.Invalidate(ViewBounds.ToRectangle());
		}
	}

	public class AlnevioNTreeListNodeTextLabelSubItem : AlnevioNTreeListNodeCustomSubItem
	{
		internal AlnevioTextLabelEntity textLabelEntity;
		internal AtomicObject associatedAtomicObject;
		int elementIndex;

		public AlnevioNTreeListNodeTextLabelSubItem(AlnevioTreeList initParent, AlnevioNTreeListNode initTreeListNode, AtomicObject initAtomicObject, int initElementIndex, object initExtendedControlData) : base(initParent, initTreeListNode)
		{
			associatedAtomicObject = initAtomicObject;
			elementIndex = initElementIndex;

			// Paired with the unregister in Dispose; without it the AtomicObject would keep
			// calling into a disposed sub-item.
			associatedAtomicObject.RegisterExternalUpdateEvent(PresentationUpdate);

			// A fixed node height yields a label height of half that height minus 4, e.g. 40 gives
			// 16; without an override null is passed.
			textLabelEntity = new AlnevioTextLabelEntity(this, initElementIndex, initExtendedControlData, null, initTreeListNode.forceHeightOverride != null ? initTreeListNode.forceHeightOverride.Value/2 - 4 : (int?)null);
		}

		void PresentationUpdate()
		{
			if (textLabelEntity != null)
			{
				textLabelEntity.OwnerUpdate(null, null);

				// Repaints only while the owner tree allows invalidation and the cell has real
				// bounds.
				if (parent.InvalidateEnabled && ValidViewBounds())
				{
					parent.Invalidate(ViewBounds.ToRectangle());
				}
			}
		}

		// ####################################
		// ##### Data Handling #################
		// ####################################
		public override object GetValue()
		{
			return textLabelEntity.GetValue();
		}

		public override void PostPaint(NTreeListPaintContext context)
		{
			base.PostPaint(context);

			if (ValidViewBounds())
			{
				// Comparison fields take their font and colour from the AtomicObject on every
				// paint, before the label draws.
				if (associatedAtomicObject.IsComparisonField(elementIndex))
				{
					textLabelEntity.textLabel.font = associatedAtomicObject.CompareFieldFont(elementIndex);
					textLabelEntity.textLabel.foreColour = associatedAtomicObject.CompareFieldColour(elementIndex);
				}
				textLabelEntity.RenderDynamicControl(context.Graphics, ViewBounds.ToRectangle());
			}
		}

		protected override void Dispose(bool disposing)
		{
			associatedAtomicObject.UnregisterExternalUpdateEvent(PresentationUpdate);
			
			base.Dispose(disposing);
		}
	}

	#endregion NTreeListNodeSubItems

	public class AlnevioNTreeNodeNameFilter : NTreeNodeNameFilter
	{
		internal bool filterOnFilterState
		{
			get { return _filterOnFilterState; }
			set { _filterOnFilterState = value; }
		}
		internal bool _filterOnFilterState = false;
		List<AlnevioNTreeListNode> expandedNodes = new List<AlnevioNTreeListNode>();
		AlnevioTreeList ownerTreeList;


		public AlnevioNTreeNodeNameFilter(AlnevioTreeList initOwnerTreeList, string text, bool caseSensitive, Nevron.UI.CommonStringOptions options) : base(text, options, caseSensitive)
		{
			ownerTreeList = initOwnerTreeList;
		}

		protected override bool FilterCore(NTreeNode treeNode)
		{
			bool retVal = true;

			// The type check is exact, so subclasses of AlnevioNTreeListNode and all other nodes
			// fall to the base name match.
			if (treeNode.GetType() == typeof(AlnevioNTreeListNode))
			{
				if (treeNode != null)
				{			
					Type associatedType = ((AlnevioNTreeListNode)treeNode).associatedAtomicObject.GetType();


					if (associatedType.IsTypeDerivedFromType(typeof(AtomicObject)))
					{
						AtomicObject atomObjAssociated = ((AlnevioNTreeListNode)treeNode).associatedAtomicObject;

						if (filterOnFilterState)
						{
							// Hides the node unless the combined state of all its filter entries
							// is passFilter.
							if (atomObjAssociated.nodeFilterHitState().Values.ToList<AtomicObject.E_FilterHitState>().CollectiveFilterState() != AtomicObject.E_FilterHitState.passFilter)
							{
								retVal = false;
							}
							else
							{
								// Expand nodes that pass any filter
								if (atomObjAssociated.associatedTreeListNode() != null && expandedNodes.AddUnique(atomObjAssociated.associatedTreeListNode().RootParent, false))
								{
									((AlnevioNTreeListNode)atomObjAssociated.associatedTreeListNode().RootParent).ExpandAll();
								}
							}
						}
						else
						{

							// Empties the record of expanded roots so the next visibility pass can
							// expand them again.
							expandedNodes.Clear();

							if (!atomObjAssociated.nodeFilterHitState().ContainsKey(this))
							{
								atomObjAssociated.nodeFilterHitState().Add(this, AtomicObject.E_FilterHitState.notFiltered);
							}

							AtomicObject.E_FilterHitState hitStateUpdate = AtomicObject.E_FilterHitState.notFiltered;

							// Only objects of the tree's chosen filter type are matched by name;
							// others keep notFiltered for this filter but still pass that state to
							// their ancestors.
							if (ownerTreeList.FilterObjectType == associatedType)
							{
								if (base.FilterCore(treeNode))
								{
									hitStateUpdate = AtomicObject.E_FilterHitState.passFilter;
								}
								else
								{
									hitStateUpdate = AtomicObject.E_FilterHitState.notFiltered;
								}

								atomObjAssociated.nodeFilterHitState()[this] = hitStateUpdate;
							}

							// Propagate approprate filter state to parents
							for (AtomicObject pAO = atomObjAssociated.parentAtomicObject; pAO != null; pAO = pAO.parentAtomicObject)
							{
								if (pAO.nodeFilterHitState().ContainsKey(this))
								{
									// An ancestor already at passFilter is never lowered, so if
									// child A passes and sibling B fails, the parent stays passing
									// whichever is visited first.
									if (pAO.nodeFilterHitState()[this] != Alnevio.Platform.Core.AtomicObject.E_FilterHitState.passFilter)
									{
										pAO.nodeFilterHitState()[this] = hitStateUpdate;
									}
								}
								else
								{
									pAO.nodeFilterHitState().Add(this, hitStateUpdate);
								}
							}

							// Descendants of a match are marked passing so the subtree stays
							// visible in the visibility pass.
							if (hitStateUpdate == AtomicObject.E_FilterHitState.passFilter)
							{
								SetChildNodeObjectPassFilter((AlnevioNTreeListNode)treeNode);
							}
						}
					}
				}
			}
			else
			{
				retVal = base.FilterCore(treeNode);
			}

			return retVal;
		}

		// Recursively mark all child objects as passing the filter
		void SetChildNodeObjectPassFilter(AlnevioNTreeListNode treeListNode)
		{
			// Each child must be an AlnevioNTreeListNode, or the foreach cast throws.
			foreach (AlnevioNTreeListNode childNode in treeListNode.Nodes)
			{
				AtomicObject atomObjAssociated = childNode.associatedAtomicObject;
				if (atomObjAssociated.nodeFilterHitState().ContainsKey(this))
				{
					atomObjAssociated.nodeFilterHitState()[this] = AtomicObject.E_FilterHitState.passFilter;
				}
				else
				{
					atomObjAssociated.nodeFilterHitState().Add(this, AtomicObject.E_FilterHitState.passFilter);
				}
				SetChildNodeObjectPassFilter(childNode);
			}
		}
	}

	public class AlnevioNTreeViewRenderer : NTreeViewExRenderer
	{
		public override bool PaintBody(NTreeViewEx tree, Graphics g, NRectangle bounds)
		{
			// Draws only a white outline around the body bounds.
			g.DrawRectangle(new Pen(Color.White), bounds.ToRectangle());

			return true;
		} 
	}
}
