/*
 * Base class for owner-drawn tree-list cells. Each instance registers itself in the parent list's
 * treeListNodeCustomSubItems and seeds minimumHeight, which the node's GetMinimumNodeHeight reads.
 * A mouse press inside the cell makes it the focused cell through the parent's
 * ResetFocussedSubItems. Key releases on the focused cell are queued and read back later through
 * keyQueue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Nevron.GraphicsCore;
using System.Windows.Forms;


namespace Alnevio.Platform.WinUI
{
    public class AlnevioNTreeListNodeCustomSubItem : NTreeListNodeSubItem
    {
        protected AlnevioTreeList parent;
        protected AlnevioNTreeListNode treeListNode;

        /// <summary>
        /// Reading dequeues and so consumes one key, returning null when the queue is empty;
        /// writing enqueues. Both lock this instance so that writes and reads coming from different
        /// threads don't interleave.
        /// </summary>
        internal char? keyQueue
        {
            get
            {
                lock (this)
                {
                    if (_keyQueue.Count > 0)
                        return (char)_keyQueue.Dequeue();
                    return null;
                }
            }
            set { lock (this) { _keyQueue.Enqueue(value); } }
        }
        private System.Collections.Queue _keyQueue = new System.Collections.Queue();

        internal int minimumHeight;

        internal bool focussed = false;

        public AlnevioNTreeListNodeCustomSubItem(AlnevioTreeList initParent, AlnevioNTreeListNode initTreeListNode)
        {
            parent = initParent;
            treeListNode = initTreeListNode;
            // Starts from the node's current row height, so the cell asks for no less than the row
            // had when the cell was created.
            minimumHeight = initTreeListNode.PreferredHeight;
            initParent.treeListNodeCustomSubItems.Add(this);
        }

        public override void PostPaint(NTreeListPaintContext context)
        {
            base.PostPaint(context);
        }

        public virtual void OnMouseEvent(MouseEventArgs e, bool buttonDownNotUp)
        {
            // Focus moves only on a button press that lands inside readable ViewBounds; presses
            // elsewhere leave focus unchanged.
            if (buttonDownNotUp && ValidViewBounds())
            {
                if (base.ViewBounds.ToRectangle().Contains(e.Location))
                {
                    parent.ResetFocussedSubItems();
                    focussed = true;
                }
            }
        }

        public virtual void OnKeyEvent(KeyPressEventArgs e, bool keyDownNotUp)
        {
            // Keys are queued on release rather than on press, and only while this cell is
            // focused.
            if (!keyDownNotUp && focussed)
                keyQueue = e.KeyChar;
        }

        internal bool ValidViewBounds()
        {
            // Reading ViewBounds can throw. Any exception here means the cell has no usable
            // bounds, and callers then skip drawing and hit testing.
            try
            {
                var rect = base.ViewBounds.ToRectangle();
                return true;
            }
            catch
            {
                return false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            parent = null;
            treeListNode = null;

            base.Dispose(disposing);
        }
    }
}
