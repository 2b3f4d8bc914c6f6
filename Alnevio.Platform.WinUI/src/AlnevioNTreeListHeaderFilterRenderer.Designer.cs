using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Nevron.Drawing;
using Nevron.Graphics;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;

namespace Alnevio.Platform.WinUI
{
	public class AlnevioNTreeListHeaderFilterRenderer : AlnevioNTreeListHeaderRenderer
	{
        public AlnevioNTreeListHeaderFilterRenderer(AlnevioTreeList initTreeList) : base(initTreeList)
        {

        }

        public override void PaintColumnHeaderItem(NTreeListPaintContext context, NTreeListColumnHeader treeListColumnHeader)
        {
            Font paintFont = this.treeList.Font;

            LinearGradientBrush brush = new LinearGradientBrush(new Point(context.PaintBounds.X, context.PaintBounds.Y), new Point(context.PaintBounds.X, context.PaintBounds.Y + context.PaintBounds.Height), Color.White, Color.White);
            Rectangle rect = new Rectangle(context.PaintBounds.X, context.PaintBounds.Y, context.PaintBounds.Width, context.PaintBounds.Height);
            context.Graphics.FillRectangle(brush, rect);

            Rectangle textRectangle = new Rectangle(context.PaintBounds.X + 4, context.PaintBounds.Y + 4, context.PaintBounds.Width - 8, context.PaintBounds.Height - 8);
                        
            TextRenderer.DrawText(context.Graphics, treeListColumnHeader.Text, paintFont, textRectangle, Color.Black, TextFormatFlags.EndEllipsis | TextFormatFlags.PreserveGraphicsClipping);
    
            if (treeListColumnHeader.Tag != null)
            {
                if (treeListColumnHeader.Tag.GetType() == typeof(AlnevioTreeListTextFilter))
                {
                    AlnevioTreeListTextFilter treeListTextFilter = (AlnevioTreeListTextFilter)treeListColumnHeader.Tag;

                    treeListTextFilter.ParentClippingBound = context.PaintBounds.ToRectangle();
                    
                    // we want to redraw all controls that are "attached" to the header - in this case - the AlnevioTreeListTextFilter control..
                    Rectangle graphicsClipRectangle = new Rectangle(System.Convert.ToInt32(context.Graphics.ClipBounds.X), System.Convert.ToInt32(context.Graphics.ClipBounds.Y), System.Convert.ToInt32(context.Graphics.ClipBounds.Width), System.Convert.ToInt32(context.Graphics.ClipBounds.Height));

                    treeListTextFilter.Redraw(context.PaintBounds.ToRectangle(), graphicsClipRectangle, true);
                }
            }

            context.Graphics.DrawRectangle(this.BorderPenNormal, context.PaintBounds.ToRectangle());

            this.PaintSortGlyph(context, treeListColumnHeader);
        }

        public override void PaintColumnHeader(NTreeListPaintContext context)
        {
        }

	}
}
