/*
 * Shows a tree-list text cell and keeps its text in step with one field of an atomic object. When
 * the associated object derives from AtomicObject, the constructor subscribes PresentationUpdate
 * to its external update event. That handler reads the quark at the field index, formats it with
 * the rendition, sets Text and repaints the cell's area. PostPaint draws the display value with
 * comparison styling from the same object, through either the HTML renderer or TextRenderer with
 * alignment, wrapping and ellipsis. Dispose removes the subscription and records the instance id
 * in a list shared by every instance.
 */
using System;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Nevron.GraphicsCore;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;

using Alnevio.Platform.Core;

namespace Alnevio.Platform.WinUI
{
    /// <summary>
    /// Text cell with optional rich (HTML) rendering, word wrap, comparison highlighting and
    /// refresh from an atomic object's field.
    /// </summary>
    public class AlnevioNTreeListNodeStringSubItem : NTreeListNodeStringSubItem
    {
        /// <summary>
        /// Static and shared by every instance in every tree list; the shown code only adds to
        /// these lists, so each holds one entry per constructed or disposed cell.
        /// </summary>
        private static System.Collections.Generic.List<string> allGuids = new System.Collections.Generic.List<string>();
        private static System.Collections.Generic.List<string> disposedGuids = new System.Collections.Generic.List<string>();

        /// <summary>
        /// Unique per instance and used only as the entry in the two static lists.
        /// </summary>
        private string guid = System.Guid.NewGuid().ToString();

        /// <summary>
        /// Fixed in the constructor from the zoom at that moment; with ZoomScalarY 1.5 it is
        /// (int)21.0 = 21, and later zoom changes do not update it.
        /// </summary>
        private int nodeHeightConstant;

        DataSourceRendition dataSourceRenditionElement;
        protected AlnevioTreeList parent;

        internal object associatedObject;
        /// <summary>
        /// A null index disables both the refresh in PresentationUpdate and the comparison styling
        /// in PostPaint.
        /// </summary>
        internal int? associatedFieldIndex;
        /// <summary>
        /// No constructor sets this, so it starts false; while false, text wider than the cell gets
        /// an ellipsis instead of wrapping.
        /// </summary>
        internal bool allowTextWrap;
        internal bool isRichText;

        public AlnevioNTreeListNodeStringSubItem(AlnevioTreeList initParent, object initAssociatedObject = null, int? initAssociatedFieldIndex = null, DataSourceRendition initDataSourceRenditionElement = null, bool initIsRichText = false)
        {
            parent = initParent;
            associatedObject = initAssociatedObject;
            associatedFieldIndex = initAssociatedFieldIndex;
            dataSourceRenditionElement = initDataSourceRenditionElement;
            isRichText = initIsRichText;

            // Every instance records its id here and adds it to the disposed list when disposed,
            // so the two lists can be compared.
            allGuids.Add(guid);

            // Only an AtomicObject gets the subscription; any other associated object is stored
            // but never triggers a refresh.
            if (associatedObject != null && associatedObject.GetType().IsTypeDerivedFromType(typeof(AtomicObject)))
                ((AtomicObject)associatedObject).RegisterExternalUpdateEvent(new Action(PresentationUpdate));

            NFillInfo info = new NFillInfo();

            // Scaled line height used to check whether wrapped text fits a forced row height.
            nodeHeightConstant = (int)(14 * WinUIGlobalLibrary.ZoomScalarY);
        }

        private void PresentationUpdate()
        {
            // Text is refreshed only when the cell is tied to an atomic object field and has a
            // rendition to format it.
            if (associatedObject != null)
                if (associatedFieldIndex != null)
                    if (dataSourceRenditionElement != null)
                        if (associatedObject.GetType().IsTypeDerivedFromType(typeof(AtomicObject)))
                        {
                            // attributeData is indexed directly by the field index, so an index
                            // outside its range throws here.
                            QuarkObject quarkObject = ((AtomicObject)associatedObject).attributeData[associatedFieldIndex.Value];
                            Text = quarkObject.GetDisplayValue(dataSourceRenditionElement);
                            // Repainting is skipped while the tree list has invalidation turned
                            // off.
                            if (parent.InvalidateEnabled)
                                if (ValidViewBounds())
                                {
                                    // Only this cell's rectangle is invalidated, not the whole
                                    // tree list.
                                    parent.Invalidate(base.ViewBounds.ToRectangle());
                                }
                        }
        }

        /// <summary>
        /// Reports whether ViewBounds can be converted to a rectangle; any exception from that
        /// conversion yields false, and PresentationUpdate then skips the repaint.
        /// </summary>
        internal bool ValidViewBounds()
        {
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

        /// <summary>
        /// The whole body sits inside a catch-all, so an exception anywhere stops this cell's
        /// drawing without reaching the tree list.
        /// </summary>
        public override void PostPaint(NTreeListPaintContext context)
        {
            try
            {
                string displayValue = DisplayValue;

                // A null value gets the grid's null placeholder; an empty string draws nothing.
                if (displayValue == null)
                {
                    PaintNullValueString(context);
                }
                else
                {
                    Font font;
                    // Black is the default; comparison styling can replace it, and a selected row
                    // overrides both.
                    Color textColor = Color.Black;
                    NFillInfo textFill = TextFillInfo;
                    if (textFill == null)
                        textFill = context.VisualState.TextFillInfo;
                    // The cell's own font is preferred over the context font, and a comparison
                    // font replaces either.
                    if (Font == null)
                        font = context.Font;
                    else
                        font = Font;

                    // Comparison styling applies only to cells bound to a field of an atomic
                    // object.
                    if (associatedFieldIndex != null && associatedObject.GetType().IsTypeDerivedFromType(typeof(AtomicObject)))
                    {
                        AtomicObject atomicObject = (AtomicObject)associatedObject;
                        if (atomicObject.IsComparisonField(associatedFieldIndex.Value) == true)
                        {
                            font = atomicObject.CompareFieldFont(associatedFieldIndex.Value);
                            textColor = atomicObject.CompareFieldColour(associatedFieldIndex.Value);
                            // A comparison value, when present, also replaces the text that is
                            // shown.
                            if (atomicObject.CompareFieldValue != null)
                                displayValue = atomicObject.CompareFieldValue.ToStringEx();
                        }
                    }

                    // An empty string, including an empty comparison value, draws nothing.
                    if (displayValue.Length != 0)
                    {
                        if (isRichText == true)
                        {
                            // Padding is removed so the text stays inside the cell's inner area.
                            NRectangle cellRect = context.TreeList.GetSubItemRect(this);
                            cellRect = NLayoutHelper.ApplyPadding(cellRect, Padding);

                            // Rich text is drawn as HTML and ignores the alignment, wrap and
                            // selection-colour handling below.
                            System.Drawing.Html.HtmlRenderer.Render(context.Graphics, displayValue, cellRect.ToRectangle(), true);
                        }
                        else
                        {
                            // PreserveGraphicsClipping keeps the drawing within the clip region
                            // the tree list has set on the graphics.
                            TextFormatFlags textFormatFlags = TextFormatFlags.Default;
                            textFormatFlags |= TextFormatFlags.PreserveGraphicsClipping;

                            NRectangle cellRect;
                            TextRenderingHint oldHint;

                            // Alignment is built in two passes, vertical first and horizontal
                            // second; Top and Left add nothing because Default is zero, so
                            // MiddleRight gives VerticalCenter plus Right.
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
                                    textFormatFlags |= TextFormatFlags.Default;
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
                            cellRect = NLayoutHelper.ApplyPadding(cellRect, Padding);
                            // The previous hint is saved so it can be restored after this cell is
                            // drawn, leaving later painting unaffected.
                            oldHint = context.Graphics.TextRenderingHint;
                            context.Graphics.TextRenderingHint = RenderingHint;

                            // TextRenderer treats a single ampersand as a mnemonic prefix, so each
                            // one is doubled to show it as written.
                            displayValue = displayValue.Replace("&", "&&");
                            // Trailing line breaks are removed so they do not add blank lines or
                            // widen the measured size.
                            displayValue = displayValue.TrimEnd(new char[] { '\n', '\r' });

                            // The width is measured after the ampersand doubling and trimming,
                            // with the font chosen above; only text wider than the padded cell
                            // goes on to wrap or get an ellipsis.
                            Size dimension = Size.Round(context.Graphics.MeasureString(displayValue, font));
                            if (dimension.Width > cellRect.Width)
                            {
                                if (allowTextWrap == true)
                                {
                                    int ex;
                                    // Wraps to the cell width; ex receives the resulting line
                                    // count.
                                    displayValue = displayValue.WordWrap((int)cellRect.Width, new WinUIExtensions.MeasureStringSizeHandler(context.Graphics.MeasureString),
                                    font, out ex);

                                    // The owner is cast to AlnevioNTreeListNode, so this cell must
                                    // belong to that node type to read its forced height.
                                    AlnevioNTreeListNode ownerNode = (AlnevioNTreeListNode)this.Owner;

                                    // Without a forced height the wrapped text draws all its
                                    // lines; with one, the ellipsis is added when the lines do not
                                    // fit, e.g. at zoom 1.0 three lines need 14 * 3 + 7 = 49,
                                    // which exceeds a forced height of 40.
                                    if (ownerNode.forceHeightOverride != null)
                                        if (nodeHeightConstant * ex + 7 > ((AlnevioNTreeListNode)(this.Owner)).forceHeightOverride)
                                        {
                                            textFormatFlags |= TextFormatFlags.EndEllipsis;
                                        }
                                }
                                else
                                    textFormatFlags |= TextFormatFlags.EndEllipsis;
                            }

                            // Selected rows always draw white text, comparison colours included.
                            if (Owner.Selected)
                                textColor = Color.White;


                            // Drawing uses the padded rectangle and the flags gathered above, so
                            // alignment, wrapping and ellipsis all apply here.
                            TextRenderer.DrawText(context.Graphics, displayValue, font, cellRect.ToRectangle(), textColor, textFormatFlags);

                            context.Graphics.TextRenderingHint = oldHint;
                        }
                    }
                }
            }
            catch
            {
            }
        }


        protected override void Dispose(bool disposing)
        {
            // Adding the id here pairs with the entry made in the constructor.
            disposedGuids.Add(guid);

            // A new Action on the same instance method compares equal to the one registered in the
            // constructor, so this removes that subscription; clearing associatedObject afterwards
            // makes any later PresentationUpdate call do nothing.
            if (associatedObject != null && associatedObject.GetType().IsTypeDerivedFromType(typeof(AtomicObject)))
                ((AtomicObject)associatedObject).UnregisterExternalUpdateEvent(new Action(PresentationUpdate));

            associatedObject = null;

            base.Dispose(disposing);
        }
    }
}
