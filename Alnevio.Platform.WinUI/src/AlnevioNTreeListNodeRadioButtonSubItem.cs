/*
 * Hosts an AlnevioRadioButtonEntity, built from a radio text object and an element index, inside a
 * tree-list cell. Mouse events pass through the base focus handling and then go to the entity with
 * the cell's current bounds. The cell is then invalidated so that PostPaint redraws the entity in
 * its new state.
 */
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Nevron.GraphicsCore;
using System.Windows.Forms;
using System.Drawing;

using Alnevio.Platform.Core;


namespace Alnevio.Platform.WinUI
{
    public class AlnevioNTreeListNodeRadioButtonSubItem : AlnevioNTreeListNodeCustomSubItem
    {
        internal AlnevioRadioButtonEntity radioButtonEntity;

        public AlnevioNTreeListNodeRadioButtonSubItem(AlnevioTreeList initParent, AlnevioNTreeListNode initTreeListNode, AlnevioRadioTextObject initRadioTextObject, int initElementIndex)
            : base(initParent, initTreeListNode)
        {
            radioButtonEntity = new AlnevioRadioButtonEntity(this, initRadioTextObject, initElementIndex);
        }

        public override void OnMouseEvent(MouseEventArgs e, bool buttonDownNotUp)
        {
            base.OnMouseEvent(e, buttonDownNotUp);

            // Both input handling and drawing are skipped while ViewBounds can't be read.
            if (ValidViewBounds())
            {
                Rectangle rectangle = base.ViewBounds.ToRectangle();
                radioButtonEntity.UpdateDynamicControl(e, rectangle, buttonDownNotUp);
                parent.Invalidate(rectangle);
            }
        }

        public override void PostPaint(NTreeListPaintContext context)
        {
            base.PostPaint(context);

            if (ValidViewBounds())
            {
                radioButtonEntity.RenderDynamicControl(context.Graphics, base.ViewBounds.ToRectangle());
            }
        }
    }
}
