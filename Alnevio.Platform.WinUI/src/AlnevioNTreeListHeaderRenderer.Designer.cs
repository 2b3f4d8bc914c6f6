using System.Drawing;
using System.Windows.Forms;
using Nevron.Drawing;
using Nevron.Graphics;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;

namespace Alnevio.Platform.WinUI
{
	public class AlnevioNTreeListHeaderRenderer : NTreeListHeaderRenderer
	{
        protected AlnevioTreeList treeList;
        protected Pen BorderPenNormal = new Pen(SystemColors.ControlDark, 1.0f);

        public AlnevioNTreeListHeaderRenderer(AlnevioTreeList initTreeList)
        {
            this.treeList = initTreeList;
        }

        protected override void PaintSortGlyph(NTreeListPaintContext context, NTreeListColumnHeader item)
        {
            if (item.Owner.SortMode != TreeListSortMode.None)
            {
                Rectangle rect = item.SortedGlyphRect.ToRectangle();

                Pen pen = new Pen(new SolidBrush(Color.FromArgb(100, 100, 100)), 1.0f);

                Point point = new Point(rect.X + rect.Width / 2 - 2, rect.Y + rect.Y / 3 + rect.Height / 2);
                
                if (item.Owner.SortMode == TreeListSortMode.Ascending)
                {
                    context.Graphics.DrawLine(pen, new Point(point.X - 5, point.Y + 5), point);
                    context.Graphics.DrawLine(pen, new Point(point.X + 5, point.Y + 5), point);

                    context.Graphics.DrawLine(pen, new Point(point.X - 4, point.Y + 5), new Point(point.X, point.Y + 1));
                    context.Graphics.DrawLine(pen, new Point(point.X + 4, point.Y + 5), new Point(point.X, point.Y + 1));

                    context.Graphics.DrawLine(pen, new Point(point.X - 4, point.Y + 6), new Point(point.X, point.Y + 2));
                    context.Graphics.DrawLine(pen, new Point(point.X + 4, point.Y + 6), new Point(point.X, point.Y + 2));
                }
                else if (item.Owner.SortMode == TreeListSortMode.Descending)
                {
                    context.Graphics.DrawLine(pen, new Point(point.X - 5, point.Y - 5), point);
                    context.Graphics.DrawLine(pen, new Point(point.X + 5, point.Y - 5), point);

                    context.Graphics.DrawLine(pen, new Point(point.X - 4, point.Y - 5), new Point(point.X, point.Y - 1));
                    context.Graphics.DrawLine(pen, new Point(point.X + 4, point.Y - 5), new Point(point.X, point.Y - 1));

                    context.Graphics.DrawLine(pen, new Point(point.X - 4, point.Y - 6), new Point(point.X, point.Y - 2));
                    context.Graphics.DrawLine(pen, new Point(point.X + 4, point.Y - 6), new Point(point.X, point.Y - 2));
                }    
            }
        }
	}
}
