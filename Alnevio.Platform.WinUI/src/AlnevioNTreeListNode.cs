/*
 * Wraps a tree-list node around an optional AtomicObject. It forwards that object's image changes
 * to the owning AlnevioTreeList and keeps the row tall enough for its custom sub-items. The
 * constructor subscribes to the object's update events and Dispose unsubscribes them, so a node
 * keeps receiving callbacks until it is disposed. Each PostPaint recomputes the row height from
 * GetMinimumNodeHeight, or takes forceHeightOverride when set, and re-lays out the list only when
 * that value changes. Helper members walk visibility up and down the tree and pick display text
 * from a string sub-item.
 */
using System;
using System.Linq;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Nevron.GraphicsCore;
using System.Windows.Forms;
using Alnevio.Platform.Core;

namespace Alnevio.Platform.WinUI
{
    public class AlnevioNTreeListNode : NTreeListNode
    {
        internal bool mergedWithGroup;
        internal AlnevioTreeList parentTreeList;

        public AtomicObject associatedAtomicObject;
        /// <summary>
        /// When set, PostPaint uses this height instead of GetMinimumNodeHeight, so a caller can
        /// pin the row height across repaints.
        /// </summary>
        internal int? forceHeightOverride = new Nullable<int>();

        internal AlnevioNTreeListNode(
            AlnevioTreeList initParentTreeList = null,
            AtomicObject initAssociatedAtomicObject = null
            )
        {
            associatedAtomicObject = initAssociatedAtomicObject;
            parentTreeList = initParentTreeList;
            // Uses only the sub-items present at construction; PostPaint re-evaluates the height
            // later, once custom sub-items have contributed their minimumHeight.
            PreferredHeight = GetMinimumNodeHeight();
            RowHeader.SizeMode = TreeListHeaderSizeMode.Fit;
            mergedWithGroup = false;
            if (associatedAtomicObject != null)
            {
                associatedAtomicObject.RegisterQuarkAttributeUpdateEvent(new AtomicObject.QuarkAttributeUpdateDelegate(QuarkAttributeUpdateHandler));
                associatedAtomicObject.RegisterAssociatedImageUpdateEvent(new AtomicObject.AssociatedImageUpdateDelegate(ImageUpdateHandler));
            }
        }

        private void QuarkAttributeUpdateHandler(QuarkObject associatedQuarkObject)
        {
        }

        private void ImageUpdateHandler(AtomicObject associatedAtomicObject)
        {
            // The image is handed to the tree list's thread-safe update path; this handler does no
            // marshalling of its own.
            parentTreeList.UpdateAssociatedImageThreadSafe(this, associatedAtomicObject.AssociatedImage16);
        }

        public override void PostPaint(NLightUIPaintContext context)
        {
            base.PostPaint(context);

            int currentMinimumNodeHeight;

            if (forceHeightOverride.HasValue)
                currentMinimumNodeHeight = forceHeightOverride.Value;
            else
                currentMinimumNodeHeight = GetMinimumNodeHeight();

            // Layout and a full invalidate (children included) run only when the height actually
            // changes, so a row with a steady height causes no extra layout on each paint.
            if (PreferredHeight != currentMinimumNodeHeight)
            {
                PreferredHeight = currentMinimumNodeHeight;
                parentTreeList.PerformLayout();
                parentTreeList.Invalidate(true);
            }

            // A collapse is found by comparing with the state seen at the previous paint, so the
            // tree re-lays out once, on the first paint after collapsing; prevExpanded is
            // refreshed on every paint.
            if (prevExpanded && !IsExpanded)
            {
                TreeView.PerformLayout();
            }
            prevExpanded = IsExpanded;
        }

        bool prevExpanded = false;

        /// <summary>
        /// Walks from this node up through Parent until null and returns false at the first hidden
        /// node; the node itself is checked as well, and each ancestor is cast to
        /// AlnevioNTreeListNode.
        /// </summary>
        internal bool AllParentNodesVisible()
        {
            AlnevioNTreeListNode iterNode = this;
            while (iterNode != null)
            {
                if (iterNode.Visible == false)
                    return false;
                iterNode = (AlnevioNTreeListNode)iterNode.Parent;
            }
            return true;
        }

        internal int GetMinimumNodeHeight()
        {
            // The base height scales with the vertical zoom and is raised to the largest
            // minimumHeight of any custom sub-item. Example: ZoomScalarY 1.5 gives 30, and a
            // custom sub-item with minimumHeight 40 raises the result to 40.
            int allHeight = (int)(20 * WinUIGlobalLibrary.ZoomScalarY);
            foreach (NTreeListNodeSubItem subItem in SubItems)
                if (subItem.GetType().IsTypeDerivedFromType(typeof(AlnevioNTreeListNodeCustomSubItem)))
                    allHeight = Math.Max(allHeight, ((AlnevioNTreeListNodeCustomSubItem)subItem).minimumHeight);
            return allHeight;
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // Multi-line text switches the node to multi-line processing, scales the current
                // PreferredHeight by the line count and replaces each newline with a <br/> break.
                // Example: "a\nb\nc" has two newlines, so a height of 20 becomes 60. PostPaint
                // later resets PreferredHeight to the minimum or override height whenever the two
                // differ.
                if (value.Contains("\n"))
                {
                    TextProcessMode = Nevron.UI.WinForm.Controls.ItemTextProcessMode.MultiLine;
                    int carriageReturnCount = value.Count(c => c == '\n');
                    PreferredHeight *= carriageReturnCount + 1;
                    string newValue = value.Replace("\n", "<br/>");
                    base.Text = newValue;
                }
                else
                    base.Text = value;
            }
        }

        /// <summary>
        /// Counts only direct children that have Visible set; each child is cast to
        /// AlnevioNTreeListNode.
        /// </summary>
        internal int VisibleChildCount
        {
            get
            {
                int childCount = 0;
                if (Nodes.Count > 0)
                    foreach (AlnevioNTreeListNode childNode in Nodes)
                        if (childNode.Visible)
                            childCount++;
                return childCount;
            }
        }

        /// <summary>
        /// Expands this node, then recurses into visible children only, so a hidden child and its
        /// whole subtree are left as they were.
        /// </summary>
        public void ExpandAllVisible()
        {
            this.Expand();
            foreach (AlnevioNTreeListNode childNode in Nodes)
                if (childNode.Visible)
                    childNode.ExpandAllVisible();
        }

        internal string TextEx
        {
            get
            {
                // Returns the Text of the first sub-item whose exact type is
                // AlnevioNTreeListNodeStringSubItem; a subclass fails this equality check. Without
                // such a sub-item it falls back to the node's own Text.
                if (this.SubItems.Count > 0)
                    foreach (NTreeListNodeSubItem subItem in this.SubItems)
                        if (subItem.GetType() == typeof(AlnevioNTreeListNodeStringSubItem))
                            return ((AlnevioNTreeListNodeStringSubItem)subItem).Text;

                return Text;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Unregisters the same two handler methods the constructor registered, then drops both
            // references before the base disposal.
            if (associatedAtomicObject != null)
            {
                associatedAtomicObject.UnregisterQuarkAttributeUpdateEvent(new AtomicObject.QuarkAttributeUpdateDelegate(QuarkAttributeUpdateHandler));
                associatedAtomicObject.UnregisterAssociatedImageUpdateEvent(new AtomicObject.AssociatedImageUpdateDelegate(ImageUpdateHandler));
            }

            associatedAtomicObject = null;
            parentTreeList = null;

            base.Dispose(disposing);
        }
    }
}
