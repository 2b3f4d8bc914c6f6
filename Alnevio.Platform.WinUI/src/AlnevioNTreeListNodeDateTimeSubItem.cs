/*
 * Draws a date/time tree-list cell itself instead of using the base painting, formatted with the
 * standard long-date pattern "D". PostPaint turns the column's ContentAlign into TextFormatFlags,
 * takes the padded cell rectangle and draws DisplayValue with TextRenderer. When the cell is bound
 * to a field that its AtomicObject marks as a comparison field, that object supplies the font and
 * colour, and selected rows turn black text white. The graphics' TextRenderingHint is swapped for
 * the cell's RenderingHint during the draw and restored afterwards.
 */
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Nevron.GraphicsCore;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;

using Alnevio.Platform.Core;

namespace Alnevio.Platform.WinUI
{
    public class AlnevioNTreeListNodeDateTimeSubItem : NTreeListNodeDateTimeSubItem
    {
        internal object associatedObject;
        internal int? associatedFieldIndex;

        public AlnevioNTreeListNodeDateTimeSubItem(object initAssociatedObject = null, int? initAssociatedFieldIndex = null)
        {
            associatedObject = initAssociatedObject;
            associatedFieldIndex = initAssociatedFieldIndex;
            FormatString = "D";
        }

        /// <summary>
        /// Any exception raised while reading Value counts as no value.
        /// </summary>
        internal bool HasValue()
        {
            try
            {
                return this.Value != null;
            }
            catch
            {
                return false;
            }
        }

        public override void PostPaint(NTreeListPaintContext context)
        {
            string displayValue = DisplayValue;
            // Null or empty display text draws nothing at all, since base.PostPaint is never
            // called.
            if (displayValue != null && displayValue.Length != 0)
            {
                Font font;
                Color textColor = Color.Black;
                NFillInfo textFill = TextFillInfo;
                if (textFill == null)
                    textFill = context.VisualState.TextFillInfo;
                // Falls back to the paint context's font when the cell has none of its own.
                if (Font == null)
                    font = context.Font;
                else
                    font = Font;

                TextFormatFlags textFormatFlags = TextFormatFlags.Default;
                // PreserveGraphicsClipping keeps the tree list's current clip region in force
                // while the text is drawn.
                textFormatFlags |= TextFormatFlags.PreserveGraphicsClipping;

                NRectangle cellRect;
                TextRenderingHint oldHint;

                // The first switch sets vertical placement and the second sets horizontal
                // placement. TextFormatFlags.Default and Left are both zero, so top and left
                // alignments add no bits. Example: MiddleRight yields PreserveGraphicsClipping |
                // VerticalCenter | Right.
                switch (Column.ContentAlign)
                {
                    case ContentAlignment.TopLeft:
                    case ContentAlignment.TopCenter:
                    case ContentAlignment.TopRight:
                        textFormatFlags |= TextFormatFlags.Default;
                        break;
                    case ContentAlignment.MiddleLeft:
                    case ContentAlignment.MiddleCenter:
                    case ContentAlignment.MiddleRight:
                        textFormatFlags |= TextFormatFlags.VerticalCenter;
                        break;
                    case ContentAlignment.BottomLeft:
                    case ContentAlignment.BottomCenter:
                    case ContentAlignment.BottomRight:
                        textFormatFlags |= TextFormatFlags.Bottom;
                        break;
                }

                switch (Column.ContentAlign)
                {
                    case ContentAlignment.TopLeft:
                    case ContentAlignment.MiddleLeft:
                    case ContentAlignment.BottomLeft:
                        textFormatFlags |= TextFormatFlags.Left;
                        break;
                    case ContentAlignment.TopCenter:
                    case ContentAlignment.MiddleCenter:
                    case ContentAlignment.BottomCenter:
                        textFormatFlags |= TextFormatFlags.HorizontalCenter;
                        break;
                    case ContentAlignment.TopRight:
                    case ContentAlignment.MiddleRight:
                    case ContentAlignment.BottomRight:
                        textFormatFlags |= TextFormatFlags.Right;
                        break;
                }
                cellRect = context.TreeList.GetSubItemRect(this);
                // Padding shrinks the cell rectangle before drawing, so the text is inset from the
                // cell edges.
                cellRect = NLayoutHelper.ApplyPadding(cellRect, Padding);
                oldHint = context.Graphics.TextRenderingHint;
                context.Graphics.TextRenderingHint = RenderingHint;

                // Only a bound field index on an AtomicObject-derived object can override the
                // style; a comparison field takes both its font and its colour from that object.
                if (associatedFieldIndex != null && associatedObject.GetType().IsTypeDerivedFromType(typeof(AtomicObject)))
                {
                    AtomicObject atomicObject = (AtomicObject)associatedObject;
                    if (atomicObject.IsComparisonField(associatedFieldIndex.Value) == true)
                    {
                        font = atomicObject.CompareFieldFont(associatedFieldIndex.Value);
                        textColor = atomicObject.CompareFieldColour(associatedFieldIndex.Value);
                    }
                }

                // Only black is swapped for white on selection, so a comparison colour keeps its
                // own colour on a selected row.
                if (Owner.Selected && textColor == Color.Black)
                    textColor = Color.White;

                TextRenderer.DrawText(context.Graphics, displayValue, font, cellRect.ToRectangle(), textColor, textFormatFlags);

                // Restores the hint so later painting on the shared Graphics runs with its
                // previous setting.
                context.Graphics.TextRenderingHint = oldHint;
            }
        }
    }
}
