/*
 * Remembers and reapplies a tree list's sort column and direction, and each node's expanded and
 * selected state, across a rebuild. Node state is keyed by the text of each node's Tag, so tags
 * must be unique. The Save methods record state into this object or into caller-supplied
 * dictionaries, and the Restore methods read it back onto the current nodes. GetChildren flattens
 * a subtree so nested nodes can be passed to the state methods as one collection.
 */
namespace Alnevio.Platform.WinUI {
    using System;
    using System.Collections.Generic;

   using Alnevio.Platform.Core;

   using Nevron.UI.WinForm.Controls;

   public class TreeViewStateStore {
      /// <summary>
      /// Set once SaveTreeState meets a duplicate tag; nothing here resets it.
      /// </summary>
      internal bool stateStoreDisabled = false;

      private int? sortedColumnIndex = null;
      private TreeListSortMode sortMode = TreeListSortMode.None;
      private AlnevioTreeList ownerTreeList = null;

      public TreeViewStateStore(AlnevioTreeList initOwnerTreeList = null) {
         ownerTreeList = initOwnerTreeList;
      }

      /// <summary>
      /// Pre-order flattening without parentNode itself: for children A (with child A1) and B the
      /// result is A, A1, B.
      /// </summary>
      public NTreeNodeCollection GetChildren(NTreeNode parentNode) {
         NTreeNodeCollection organizedValue = new NTreeNodeCollection();
         NTreeNodeCollection children = new NTreeNodeCollection();

         foreach (NTreeNode node in parentNode.Nodes) {
            organizedValue.Add(node);

            children = GetChildren(node);
            if (children.Count != 0) {
               foreach (NTreeNode childNode in children) {
                  organizedValue.Add(childNode);
               }
            }
         }

         return organizedValue;
      }

      /// <summary>
      /// Clears any earlier record, then stores the first column sorted ascending or descending.
      /// With ignoreAfterPinnedColumn the scan stops at the first unpinned column, so a sort found
      /// only in unpinned columns is not recorded.
      /// </summary>
      public void SaveTreeSortMode(bool ignoreAfterPinnedColumn = false) {
         if (ownerTreeList != null) {
            sortedColumnIndex = null;
            sortMode = TreeListSortMode.None;

            foreach (AlnevioNTreeListColumn column in ownerTreeList.Columns) {
               if (column.PinMode == TreeListColumnPinMode.Unpinned & ignoreAfterPinnedColumn) {
                  return;
               }

               if (column.SortMode == TreeListSortMode.Ascending || column.SortMode == TreeListSortMode.Descending) {
                  sortedColumnIndex = column.Index;
                  sortMode = column.SortMode;
                  break;
               }
            }
         }
      }

      /// <summary>
      /// Returns true only when a column with the saved index still exists and has been re-sorted.
      /// </summary>
      public bool RestoreTreeSortMode() {
         if (sortedColumnIndex != null && ownerTreeList != null) {
            foreach (AlnevioNTreeListColumn column in ownerTreeList.Columns) {
               if (column.Index == sortedColumnIndex) {
                  ownerTreeList.SortColumn(column, sortMode);
                  return true;
               }
            }
         }

         return false;
      }

      /// <summary>
      /// Adds entries to the caller's dictionaries, stopping at the first tag already present and
      /// setting stateStoreDisabled. Entries added before that point remain. Exceptions are
      /// reported as soft exceptions rather than thrown.
      /// </summary>
      public void SaveTreeState(Dictionary<string, bool> nodeStates, Dictionary<string, bool> selectedNodes, NTreeNodeCollection treeNodes) {
         try {
            for (int i = 0; i < treeNodes.Count; i++) {
               if (nodeStates.ContainsKey(treeNodes[i].Tag.ToStringEx())) {
                  stateStoreDisabled = true;
                  break;
               } else {
                  nodeStates.Add(treeNodes[i].Tag.ToStringEx(), treeNodes[i].IsExpanded);

                  if (treeNodes[i].Selected) {
                     if (selectedNodes != null) {
                        selectedNodes.Add(treeNodes[i].Tag.ToStringEx(), true);
                     }
                  }
               }
            }
         } catch (Exception exception) {
            ExceptionData exceptionData = new ExceptionData {
               exceptionCode = ExceptionCode.EXCEPTION_SAVE_TREE_STATE,
               associatedException = exception
            };
            ExceptionHandler.ReportSoftException(exceptionData);
         }
      }

      /// <summary>
      /// Nodes whose tag is missing from treeState keep their expansion. When selectedNodes is
      /// given, every node's selection is set, clearing nodes not listed. With useExpandProperty,
      /// nodes must be AlnevioNTreeListNode, and objects flagged ExpandTreeListNode are expanded
      /// even if the saved state was collapsed.
      /// </summary>
      public void RestoreTreeState(NTreeNodeCollection treeNodes, Dictionary<string, bool> treeState, Dictionary<string, bool> selectedNodes = null, bool useExpandProperty = false) {
         for (int i = 0; i < treeNodes.Count; i++) {
            if (treeState != null && treeState.ContainsKey(treeNodes[i].Tag.ToStringEx())) {
               if (treeState[treeNodes[i].Tag.ToStringEx()] == true) {
                  treeNodes[i].Expand();
               } else {
                  treeNodes[i].Collapse();
               }
            }

            if (selectedNodes != null) {
               if (selectedNodes.ContainsKey(treeNodes[i].Tag.ToStringEx())) {
                  treeNodes[i].Selected = true;
               } else {
                  treeNodes[i].Selected = false;
               }
            }

            if (useExpandProperty && ((AlnevioNTreeListNode)treeNodes[i]).associatedAtomicObject != null &&
                ((AlnevioNTreeListNode)treeNodes[i]).associatedAtomicObject.ExpandTreeListNode) {
               treeNodes[i].Expand();
            }
         }
      }
   }
}
