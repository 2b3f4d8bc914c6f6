/*
 * Hosts an AlnevioProgressBarEntity inside a tree-list cell. The AtomicObject's external update
 * event drives PresentationUpdate, which passes the cell bounds to the entity and invalidates just
 * that area. The next repaint calls PostPaint, which renders the bar, and Dispose unregisters the
 * event.
 */
using System;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Nevron.GraphicsCore;
using System.Windows.Forms;
using System.Drawing;

using Alnevio.Platform.Core;

namespace Alnevio.Platform.WinUI
{
    internal class AlnevioNTreeListNodeProgressBarSubItem : AlnevioNTreeListNodeCustomSubItem
    {
        internal AlnevioProgressBarEntity progressBarEntity;
        internal AtomicObject associatedAtomicObject;

        internal AlnevioNTreeListNodeProgressBarSubItem(AlnevioTreeList initParent, AlnevioNTreeListNode initTreeListNode, AtomicObject initAtomicObject, int initElementIndex,
            AlnevioDynamicProgressBar.E_ColourMode initColourMode = AlnevioDynamicProgressBar.E_ColourMode.none, int? initExtraInfoElementIndex = null)
            : base(initParent, initTreeListNode)
        {
            associatedAtomicObject = initAtomicObject;

            associatedAtomicObject.RegisterExternalUpdateEvent(new Action(PresentationUpdate));

            progressBarEntity = new AlnevioProgressBarEntity(this, initElementIndex, null, initColourMode, initExtraInfoElementIndex);
        }

        private void PresentationUpdate()
        {
            // Does nothing while the cell's bounds can't be read.
            if (progressBarEntity != null && ValidViewBounds())
            {
                progressBarEntity.OwnerUpdate(base.ViewBounds.ToRectangle());
                parent.Invalidate(base.ViewBounds.ToRectangle());
            }
        }

        public override object GetValue()
        {
            // The cell's value is the bar's current value, not a value stored in the cell itself.
            return progressBarEntity.BarValue;
        }

        public override void PostPaint(NTreeListPaintContext context)
        {
            base.PostPaint(context);

            if (ValidViewBounds())
                progressBarEntity.RenderDynamicControl(context.Graphics, base.ViewBounds.ToRectangle());
        }

        protected override void Dispose(bool disposing)
        {
            associatedAtomicObject.UnregisterExternalUpdateEvent(new Action(PresentationUpdate));
            base.Dispose(disposing);
        }
    }
}
