/*
 * Provides a numeric column filter for the tree list that keeps each row's pass or fail result in
 * a per-filter dictionary on the row's AtomicObject. It runs in two modes chosen by
 * filterOnFilterState. When the flag is false, it evaluates rows, records hit states, pushes them
 * up to ancestors and down to descendants, and hides nothing. When the flag is true, it reads the
 * stored states of every filter and hides a row unless they combine to passFilter. Passing rows
 * have their root node expanded. Sub-items that have no AtomicObject fall back to the base numeric
 * filter.
 */
using System.Linq;
using System.Collections.Generic;

using Nevron.UI.WinForm.Controls;
using Nevron.UI;

using Alnevio.Platform.Core;
using CoreExtensions = Alnevio.Platform.Core.CoreExtensions;



namespace Alnevio.Platform.WinUI
{
    public class AlnevioNTreeListColumnNumericFilter : NTreeListColumnNumericFilter
    {
        /// <summary>
        /// Supplies FilterObjectType, the type of the rows whose values are actually compared.
        /// </summary>
        private AlnevioTreeList ownerTreeList;

        internal bool _filterOnFilterState = false;
        internal bool filterOnFilterState
        {
            get { return _filterOnFilterState; }
            set { _filterOnFilterState = value; }
        }



        /// <summary>
        /// Holds the root nodes already expanded during the current read pass; it is cleared
        /// whenever an evaluation call runs.
        /// </summary>
        private List<AlnevioNTreeListNode> expandedNodes = new List<AlnevioNTreeListNode>();
       

        public AlnevioNTreeListColumnNumericFilter(AlnevioTreeList initOwnerTreeList, decimal value1, decimal value2, CommonNumericOptions options)
            : base(value1,value2,options)
        {
            ownerTreeList = initOwnerTreeList;
        }

        protected override bool FilterCore(NTreeListNodeSubItem treeListNodeSubItem)
        {
            bool result = true;

            AtomicObject atomicObject = null;

            if (treeListNodeSubItem != null)
            {
                // Matching uses exact types, so a subclass of these sub-item types yields no
                // AtomicObject and goes to the base filter.
                if (treeListNodeSubItem.GetType() == typeof(AlnevioNTreeListNodeStringSubItem))
                    atomicObject = (AtomicObject)((AlnevioNTreeListNodeStringSubItem)treeListNodeSubItem).associatedObject;
                else if (treeListNodeSubItem.GetType() == typeof(AlnevioNTreeListNodeDateTimeSubItem))
                    atomicObject = (AtomicObject)((AlnevioNTreeListNodeDateTimeSubItem)treeListNodeSubItem).associatedObject;
                else if (treeListNodeSubItem.GetType() == typeof(AlnevioNTreeListNodeBooleanSubItem))
                    atomicObject = (AtomicObject)((AlnevioNTreeListNodeBooleanSubItem)treeListNodeSubItem).associatedObject;
                else if (treeListNodeSubItem.GetType() == typeof(AlnevioNTreeListNodeTextLabelSubItem))
                    atomicObject = ((AlnevioNTreeListNodeTextLabelSubItem)treeListNodeSubItem).associatedAtomicObject;
            }

            if (atomicObject != null)
            {
                if (filterOnFilterState)
                {
                    // All filters' states for this row are combined here, so a row shows only when
                    // the combination is passFilter.
                    if (atomicObject.numericColumnFilterHitState().Values.ToList().CollectiveFilterState()
                        != AtomicObject.E_FilterHitState.passFilter)
                        result = false;
                    else
                    {
                        if (atomicObject.associatedTreeListNode() != null)
                        {
                            // ExpandAll runs only when AddUnique returns true, which keeps each
                            // root from being expanded again on every row under it.
                            if (expandedNodes.AddUnique(atomicObject.associatedTreeListNode().RootParent, false))
                            {
                                ((AlnevioNTreeListNode)atomicObject.associatedTreeListNode().RootParent).ExpandAll();
                            }
                        }
                    }
                }
                else
                {
                    // In this mode result is never changed from true, so this call only records
                    // state.
                    expandedNodes.Clear();
                    // The entry is created as notFiltered first, so that rows of other types still
                    // carry a state for this filter.
                    if (!atomicObject.numericColumnFilterHitState().ContainsKey(this))
                        atomicObject.numericColumnFilterHitState().Add(this, AtomicObject.E_FilterHitState.notFiltered);

                    AtomicObject.E_FilterHitState thisNodeHit = AtomicObject.E_FilterHitState.notFiltered;

                    // Only rows of the tree's filter type are compared; other rows keep
                    // notFiltered, and that value is what gets passed to their ancestors.
                    if (ownerTreeList.FilterObjectType == atomicObject.GetType())
                    {
                        bool passesFilter = false;

                        object curValue = treeListNodeSubItem.GetValue();

                        // The number is taken from the value's string form. If no number is found,
                        // passesFilter stays false and the row is recorded as failFilter.
                        decimal? transform = curValue.ToStringEx().ExtractNumericalComponent();

                        if (transform.HasValue)
                        {
                            switch ((CommonNumericOptions)this.Options)
                            {

                                case CommonNumericOptions.Between: // 4
                                    // Both bounds are exclusive: with a primary value of 5 and a
                                    // secondary value of 10, 7 passes, while 5 and 10 fail.
                                    passesFilter = transform.Value > PrimaryValue && transform.Value < this.SecondaryValue;
                                    break;
                                case CommonNumericOptions.Equals: // 0
                                    passesFilter = transform.Value == PrimaryValue;
                                    break;
                                case CommonNumericOptions.GreaterThan: // 3
                                    passesFilter = transform.Value > PrimaryValue;
                                    break;
                                case CommonNumericOptions.GreaterThanEqual:
                                    passesFilter = transform.Value >= PrimaryValue;
                                    break;
                                case CommonNumericOptions.LessThan:  // 2
                                    passesFilter = transform.Value < PrimaryValue;
                                    break;
                                case CommonNumericOptions.LessThanEqual:
                                    passesFilter = transform.Value <= PrimaryValue;
                                    break;
                                case CommonNumericOptions.NotEqual: // 1
                                    passesFilter = transform.Value != PrimaryValue;
                                    break;
                            }
                        }

                        if (passesFilter)
                            thisNodeHit = AtomicObject.E_FilterHitState.passFilter;
                        else
                            thisNodeHit = AtomicObject.E_FilterHitState.failFilter;

                        atomicObject.numericColumnFilterHitState()[this] = thisNodeHit;
                    }

                    AtomicObject parentAtomicObject = atomicObject.parentAtomicObject;

                    // The walk moves up through ancestors and stops at the first ancestor of the
                    // filter type or at the top of the tree.
                    while (parentAtomicObject != null && ownerTreeList.FilterObjectType != parentAtomicObject.GetType())
                    {
                        if (parentAtomicObject.numericColumnFilterHitState().ContainsKey(this))
                        {
                            // A notFiltered ancestor takes this row's result. A failFilter
                            // ancestor is raised only when this row's combined state passes. An
                            // ancestor at passFilter is never lowered.
                            if (parentAtomicObject.numericColumnFilterHitState()[this] == AtomicObject.E_FilterHitState.notFiltered)
                            {
                                parentAtomicObject.numericColumnFilterHitState()[this] = thisNodeHit;
                            }
                            else if (parentAtomicObject.numericColumnFilterHitState()[this] == AtomicObject.E_FilterHitState.failFilter)
                            {
                                if (atomicObject.numericColumnFilterHitState().Values.ToList().CollectiveFilterState()
                                    == AtomicObject.E_FilterHitState.passFilter)
                                {
                                    parentAtomicObject.numericColumnFilterHitState()[this] = thisNodeHit;
                                }

                            }
                        }
                        else
                        {
                            parentAtomicObject.numericColumnFilterHitState().Add(this, thisNodeHit);
                        }

                        // The next ancestor is reached through the tree node's parent rather than
                        // parentAtomicObject, and the walk ends when there is no tree node or no
                        // parent.
                        if (parentAtomicObject.associatedTreeListNode() != null)
                        {
                            if (parentAtomicObject.associatedTreeListNode().Parent != null)
                                parentAtomicObject = ((AlnevioNTreeListNode)parentAtomicObject.associatedTreeListNode().Parent).associatedAtomicObject;
                            else
                                parentAtomicObject = null;
                        }
                        else
                            parentAtomicObject = null;
                    }

                    // Every descendant of a passing row is marked as passing too, so the rows
                    // under a match remain visible when the states are read back.
                    if (thisNodeHit == AtomicObject.E_FilterHitState.passFilter)
                        SetChildNodeObjectPassFilter(atomicObject.associatedTreeListNode());
                }
            }
            else
                result = base.FilterCore(treeListNodeSubItem);

            return result;
        }

        /// <summary>
        /// Walks all descendants depth-first and sets this filter's state to passFilter, adding the
        /// entry where it is missing.
        /// </summary>
        private void SetChildNodeObjectPassFilter(AlnevioNTreeListNode treeListNode)
        {
            foreach (AlnevioNTreeListNode childNTreeListNode in treeListNode.Nodes)
            {
                AtomicObject childAtomicObject = childNTreeListNode.associatedAtomicObject;
                if (childAtomicObject.numericColumnFilterHitState().ContainsKey(this))
                    childAtomicObject.numericColumnFilterHitState()[this] = AtomicObject.E_FilterHitState.passFilter;
                else
                    childAtomicObject.numericColumnFilterHitState().Add(this, AtomicObject.E_FilterHitState.passFilter);

                SetChildNodeObjectPassFilter(childNTreeListNode);
            }
        }
    }
}
