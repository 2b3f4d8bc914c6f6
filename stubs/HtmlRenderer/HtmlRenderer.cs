// Stand-in for the HTML Renderer library (System.Drawing.Html.HtmlRenderer): Render draws the
// HTML's text with its tags stripped (line-break tags become new lines, the common entities are
// decoded), in the control's default font, inside the given area.
using System.Drawing;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace System.Drawing.Html
{
    public static class HtmlRenderer
    {
        private static readonly Regex LineBreakTags = new Regex(@"<\s*(br|/p|/div|/li|/tr)\b[^>]*>", RegexOptions.IgnoreCase);
        private static readonly Regex Tags = new Regex(@"<[^>]*>");

        /// <summary>
        /// Draws the text of html in area; with clip set, nothing is drawn outside the area.
        /// </summary>
        public static void Render(Graphics g, string html, RectangleF area, bool clip)
        {
            string text = WebUtility.HtmlDecode(Tags.Replace(LineBreakTags.Replace(html ?? string.Empty, "\n"), string.Empty));
            Region previousClip = g.Clip;
            if (clip)
                g.SetClip(area);
            using (StringFormat format = new StringFormat())
            {
                format.Trimming = StringTrimming.EllipsisCharacter;
                g.DrawString(text, Control.DefaultFont, Brushes.Black, area, format);
            }
            if (clip)
                g.Clip = previousClip;
        }
    }
}
