using System.Drawing;
using System.Windows.Forms;
using Nevron.Chart;

namespace Alnevio.Platform.WinUI
{
    /// <summary>
    /// Base of the Alnevio charts: a chart control with a choice of layout templates and a text
    /// overlay for charts that have nothing to show yet.
    /// </summary>
    public class AlnevioBaseChartControl : NChartControl
    {
        #region Protected methods

        /// <summary>
        /// Template 0 is the single chart with its legend shown and a title when one is given;
        /// any other template shows the chart alone.
        /// </summary>
        protected void ApplyLayoutTemplate(int layoutTemplate, NChart chart, NLabel title, NLegend legend)
        {
            bool standardLayout = layoutTemplate == 0;

            if (legend != null)
            {
                legend.Visible = standardLayout;
            }
            if (title != null && !standardLayout)
            {
                title.Text = string.Empty;
            }
        }

        /// <summary>
        /// Draws the text centred over the chart on a translucent white band.
        /// </summary>
        protected void DrawChartOverlayText(PaintEventArgs e, string overlayText)
        {
            if (string.IsNullOrEmpty(overlayText))
            {
                return;
            }

            using (Font overlayFont = new Font("Tahoma", 9F, FontStyle.Bold))
            {
                Size textSize = TextRenderer.MeasureText(overlayText, overlayFont);
                Rectangle band = new Rectangle(0, (Height - textSize.Height) / 2 - 6, Width, textSize.Height + 12);
                using (Brush bandBrush = new SolidBrush(Color.FromArgb(200, 255, 255, 255)))
                {
                    e.Graphics.FillRectangle(bandBrush, band);
                }
                TextRenderer.DrawText(e.Graphics, overlayText, overlayFont, band, Color.DimGray, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
            }
        }

        #endregion
    }
}
