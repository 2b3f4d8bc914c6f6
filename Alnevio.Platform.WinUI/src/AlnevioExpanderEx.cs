/*
 * Draws a clickable header band (grey fill, bottom rule, plus or minus glyph, bold caption) and
 * flips Expanded on each click. A change of Expanded repaints the band and raises ExpandedChanged;
 * the control itself shows or hides nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Alnevio.Platform.WinUI
{
    /// <summary>
    /// Captioned section header that expands or collapses the section below it when clicked.
    /// </summary>
    public class AlnevioExpanderEx : Control
    {
        #region Private members

        private bool expanded = true;

        #endregion
        #region Construction

        public AlnevioExpanderEx(string initCaption = "")
        {
            // ResizeRedraw repaints on every resize, which the glyph needs because it is centred
            // on the current height.
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            Text = initCaption;
            Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            Height = WinUIGlobalLibrary.NormalisedHeight(22);
            Cursor = Cursors.Hand;
        }

        #endregion
        #region Public members

        public event EventHandler ExpandedChanged;

        public bool Expanded
        {
            get { return expanded; }
            set
            {
                // Setting the current value again neither repaints nor raises ExpandedChanged.
                if (expanded != value)
                {
                    expanded = value;
                    Invalidate();
                    ExpandedChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        #endregion
        #region Event handling

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            Expanded = !Expanded;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Rectangle band = ClientRectangle;
            using (Brush bandBrush = new SolidBrush(Color.FromArgb(235, 235, 235)))
            {
                e.Graphics.FillRectangle(bandBrush, band);
            }
            e.Graphics.DrawLine(SystemPens.ControlDark, band.Left, band.Bottom - 1, band.Right, band.Bottom - 1);

            // A minus sign while expanded, a plus sign while collapsed.
            int glyphSize = 8;
            // For a height of 22 the box top is (22 - 8) / 2 = 7, so the box spans y 7 to 15.
            int glyphTop = (band.Height - glyphSize) / 2;
            e.Graphics.DrawRectangle(SystemPens.ControlDarkDark, 4, glyphTop, glyphSize, glyphSize);
            // The bar runs from x 6 to 10 at y glyphTop + 4, inside the box drawn from x 4 to 12.
            e.Graphics.DrawLine(SystemPens.ControlDarkDark, 6, glyphTop + glyphSize / 2, 4 + glyphSize - 2, glyphTop + glyphSize / 2);
            if (!expanded)
            {
                // The vertical bar at x 8 turns the minus into a plus.
                e.Graphics.DrawLine(SystemPens.ControlDarkDark, 4 + glyphSize / 2, glyphTop + 2, 4 + glyphSize / 2, glyphTop + glyphSize - 2);
            }

            // The caption starts at x 18, clear of the glyph; Math.Max keeps the width from going
            // negative when the control is very narrow.
            Rectangle textBounds = new Rectangle(glyphSize + 10, 0, Math.Max(0, band.Width - glyphSize - 10), band.Height);
            TextRenderer.DrawText(e.Graphics, Text, Font, textBounds, Color.Black, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }

        #endregion
    }
}
