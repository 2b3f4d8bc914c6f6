using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Nevron.Drawing;
using Nevron.Graphics;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Alnevio.Platform.Core;

namespace Alnevio.Platform.WinUI
{
	public class AlnevioNTreeListColumnGenericFilter : NTreeListColumnFilter
	{
        private AlnevioTreeList ownerTreeList;

        internal bool _filterOnFilterState;
        internal bool filterOnFilterState
        {
            get { return this._filterOnFilterState; }
            set { this._filterOnFilterState = value; }
        }

        private List<AlnevioNTreeListNode> expandedNodes = new List<AlnevioNTreeListNode>();

        private object searchValue;
        private object secondarySearchValue;

        private E_SearchOption searchOption;

        public AlnevioNTreeListColumnGenericFilter(AlnevioTreeList initOwnerTreeList, object initSearchValue, E_SearchOption initSearchOption = E_SearchOption.exactMatch, object initSecondarySearchValue = null)
        {
            this.ownerTreeList = initOwnerTreeList;

            searchValue = initSearchValue;
            secondarySearchValue = initSecondarySearchValue;
            searchOption = initSearchOption;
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
                    if (objectAssociatedWithThisSubItem.genericColumnFilterHitState().Values.ToList().CollectiveFilterState() != AtomicObject.E_FilterHitState.passFilter)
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

                    if (objectAssociatedWithThisSubItem.genericColumnFilterHitState().ContainsKey(this) == false)
                    {
                        objectAssociatedWithThisSubItem.genericColumnFilterHitState().Add(this, AtomicObject.E_FilterHitState.notFiltered);
                    }

                    AtomicObject.E_FilterHitState filterState = AtomicObject.E_FilterHitState.notFiltered;

                    if (this.ownerTreeList.FilterObjectType == objectAssociatedWithThisSubItem.GetType())
                    {
                        bool passesGenericFilter = false;

                        object columnSubValue = treeListNodeSubItem.GetValue();

                        if (columnSubValue != null)
                        {
                            Type columnSubValueDataType = columnSubValue.GetType();

                            if (this.searchOption == E_SearchOption.exactMatch)
                            {
                                if (columnSubValueDataType == this.searchValue.GetType())
                                {
                                    if (columnSubValue.Equals(this.searchValue))
                                    {
                                        passesGenericFilter = true;
                                    }
                                }
                            }
                            else if (this.searchOption == E_SearchOption.specificDate)
                            {
                                if (columnSubValueDataType == typeof(DateTime) && columnSubValueDataType == this.searchValue.GetType())
                                {
                                    if (((DateTime)columnSubValue).Date == ((DateTime)this.searchValue).Date)
                                    {
                                        passesGenericFilter = true;
                                    }
                                }
                            }
                            else if (this.searchOption == E_SearchOption.dateRange)
                            {
                                if (columnSubValueDataType == typeof(DateTime) && columnSubValueDataType == this.searchValue.GetType() && columnSubValueDataType == this.secondarySearchValue.GetType())
                                {
                                    if (((DateTime)columnSubValue).Ticks >= ((DateTime)this.searchValue).Ticks)
                                    {
                                        if (((DateTime)columnSubValue).Ticks <= ((DateTime)this.secondarySearchValue).Ticks)
                                        {
                                            passesGenericFilter = true;
                                        }
                                    }
                                }
                            }
                        }

                        if (passesGenericFilter == true)
                        {
                            filterState = AtomicObject.E_FilterHitState.passFilter; 
                        }
                        else
                        {
                            filterState = AtomicObject.E_FilterHitState.failFilter;
                        }

                        objectAssociatedWithThisSubItem.genericColumnFilterHitState()[this] = filterState;
                    }

                    AtomicObject parentObject = objectAssociatedWithThisSubItem.parentAtomicObject;

                    while (parentObject != null)
                    {
                        if (this.ownerTreeList.FilterObjectType == parentObject.GetType())
                        {
                            break;
                        }

                        if (parentObject.genericColumnFilterHitState().ContainsKey(this))
                        {
                            if (parentObject.genericColumnFilterHitState()[this] == AtomicObject.E_FilterHitState.notFiltered)
                            {
                                parentObject.genericColumnFilterHitState()[this] = filterState;
                            }
                            else if (parentObject.genericColumnFilterHitState()[this] == AtomicObject.E_FilterHitState.failFilter)
                            {
                                if (objectAssociatedWithThisSubItem.genericColumnFilterHitState().Values.ToList().CollectiveFilterState() == AtomicObject.E_FilterHitState.passFilter)
                                {
                                    parentObject.genericColumnFilterHitState()[this] = filterState;
                                }
                            }
                        }
                        else
                        {
                            parentObject.genericColumnFilterHitState().Add(this, filterState);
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

                if (currentAtomicObject.genericColumnFilterHitState().ContainsKey(this))
                {
                    currentAtomicObject.genericColumnFilterHitState()[this] = AtomicObject.E_FilterHitState.passFilter;
                }
                else
                {
                    currentAtomicObject.genericColumnFilterHitState().Add(this, AtomicObject.E_FilterHitState.passFilter);
                }

                SetChildNodeObjectPassFilter(childTreeListNode);
            }
        }

        public enum E_SearchOption
        {
            exactMatch,
            specificDate,
            dateRange
        }
	}
}
