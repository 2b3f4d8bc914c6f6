using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Nevron.Drawing;
using Nevron.Graphics;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Alnevio.Platform.Core;

namespace Alnevio.Platform.WinUI
{
	public class AlnevioNTreeListColumnStringFilter : NTreeListColumnStringFilter
	{
        private AlnevioTreeList ownerTreeList;

        internal bool _filterOnFilterState;
        internal bool filterOnFilterState
        {
            get { return this._filterOnFilterState; }
            set { this._filterOnFilterState = value; }
        }

        private List<AlnevioNTreeListNode> expandedNodes = new List<AlnevioNTreeListNode>();

        public AlnevioNTreeListColumnStringFilter(AlnevioTreeList initOwnerTreeList, string text, bool caseSensitive, CommonStringOptions options)
            : base(text, caseSensitive, options)
        {
            this.ownerTreeList = initOwnerTreeList;
        }

        protected override bool FilterCore(NTreeListNodeSubItem treeListNodeSubItem)
        {
            bool rowShouldBeFiltered = true;

            AtomicObject objectAssociatedWithThisSubItem = null;

            if (treeListNodeSubItem != null)
            {
                if (treeListNodeSubItem.GetType() == typeof(AlnevioNTreeListNodeStringSubItem))
                {
                    objectAssociatedWithThisSubItem = (AtomicObject)((AlnevioNTreeListNodeStringSubItem)treeListNodeSubItem).associatedObject;
                }
                else if (treeListNodeSubItem.GetType() == typeof(AlnevioNTreeListNodeDateTimeSubItem))
                {
                    objectAssociatedWithThisSubItem = (AtomicObject)((AlnevioNTreeListNodeDateTimeSubItem)treeListNodeSubItem).associatedObject;
                }
                else if (treeListNodeSubItem.GetType() == typeof(AlnevioNTreeListNodeBooleanSubItem))
                {
                    objectAssociatedWithThisSubItem = (AtomicObject)((AlnevioNTreeListNodeBooleanSubItem)treeListNodeSubItem).associatedObject;
                }
                else if (treeListNodeSubItem.GetType() == typeof(AlnevioNTreeListNodeTextLabelSubItem))
                {
                    objectAssociatedWithThisSubItem = ((AlnevioNTreeListNodeTextLabelSubItem)treeListNodeSubItem).associatedAtomicObject;
                }
            }

            if (objectAssociatedWithThisSubItem != null)
            {
                if (this.filterOnFilterState)
                {
                    //This is the 2nd pass of the filter check
                    if (objectAssociatedWithThisSubItem.stringColumnFilterHitState().Values.ToList().CollectiveFilterState() != AtomicObject.E_FilterHitState.passFilter)
                    {
                        rowShouldBeFiltered = false;
                    }
                    else if (objectAssociatedWithThisSubItem.associatedTreeListNode() != null)
                    {
                        //Previously we were expanding the BEST parent level that passes the filter requirement:
                        //but now we have the RootParent at the top - no object parents for nodes that filter on different objects - so we need to expand this RootParent to make sure we see it..
                        if (expandedNodes.AddUnique(objectAssociatedWithThisSubItem.associatedTreeListNode().RootParent) == true)
                        {
                            (objectAssociatedWithThisSubItem.associatedTreeListNode().RootParent as AlnevioNTreeListNode).ExpandAll();
                        }
                    }
                }
                else
                {
                    expandedNodes.Clear();

                    if (objectAssociatedWithThisSubItem.stringColumnFilterHitState().ContainsKey(this) == false)
                    {
                        objectAssociatedWithThisSubItem.stringColumnFilterHitState().Add(this, AtomicObject.E_FilterHitState.notFiltered);
                    }

                    AtomicObject.E_FilterHitState filterState = AtomicObject.E_FilterHitState.notFiltered;

                    if (this.ownerTreeList.FilterObjectType == objectAssociatedWithThisSubItem.GetType())
                    {
                        if (base.FilterCore(treeListNodeSubItem) == true)
                        {
                            filterState = AtomicObject.E_FilterHitState.passFilter;
			            } 
			            else
			            {
	                        filterState = AtomicObject.E_FilterHitState.failFilter;
			            }

                        objectAssociatedWithThisSubItem.stringColumnFilterHitState()[this] = filterState;
                    }

                    AtomicObject parentObject = objectAssociatedWithThisSubItem.parentAtomicObject;

                    while (parentObject != null)
                    {
                        if (this.ownerTreeList.FilterObjectType == parentObject.GetType())
                        {
                            break;
                        }

                        if (parentObject.stringColumnFilterHitState().ContainsKey(this) == true)
                        {
                            if (parentObject.stringColumnFilterHitState()[this] == AtomicObject.E_FilterHitState.notFiltered)
                            {
                                parentObject.stringColumnFilterHitState()[this] = filterState;
                            }
							else if (parentObject.stringColumnFilterHitState()[this] == AtomicObject.E_FilterHitState.failFilter)
							{
                                if (objectAssociatedWithThisSubItem.stringColumnFilterHitState().Values.ToList().CollectiveFilterState() == AtomicObject.E_FilterHitState.passFilter)
								{
	                        	    parentObject.stringColumnFilterHitState()[this] = filterState;
								}	
							}
                        }
                        else
                        {
                            parentObject.stringColumnFilterHitState().Add(this, filterState);
                        }

                        if (parentObject.associatedTreeListNode() != null)
                        {
                            if (parentObject.associatedTreeListNode().Parent != null)
                            {
                                parentObject = ((AlnevioNTreeListNode)parentObject.associatedTreeListNode().Parent).associatedAtomicObject as AtomicObject;
                            }
                            else
                            {
                                parentObject = null;
                            }
                        }
                        else
                        {
                            parentObject = null;
                        }
                    }
                    
                    if (filterState == AtomicObject.E_FilterHitState.passFilter)
                    {
                        this.SetChildNodeObjectPassFilter(objectAssociatedWithThisSubItem.associatedTreeListNode());
                    }
                }
            }
            else
            {
                rowShouldBeFiltered = base.FilterCore(treeListNodeSubItem);
            }

            return rowShouldBeFiltered;
        }

        private void SetChildNodeObjectPassFilter(AlnevioNTreeListNode treeListNode)
        {
            foreach (AlnevioNTreeListNode childTreeListNode in treeListNode.Nodes)
            {
                AtomicObject currentAtomicObject = childTreeListNode.associatedAtomicObject;

                if (currentAtomicObject.stringColumnFilterHitState().ContainsKey(this))
                {
                    currentAtomicObject.stringColumnFilterHitState()[this] = AtomicObject.E_FilterHitState.passFilter;
                }
                else
                {
                    currentAtomicObject.stringColumnFilterHitState().Add(this, AtomicObject.E_FilterHitState.passFilter);
                }

                SetChildNodeObjectPassFilter(childTreeListNode);
            }
        }
	}
}
