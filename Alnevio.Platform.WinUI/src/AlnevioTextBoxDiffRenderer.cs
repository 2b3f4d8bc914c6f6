using System.Net;
using System.Text;
using DiffPlex;
using DiffPlex.Chunkers;
using DiffPlex.Model;

namespace Alnevio.Platform.WinUI
{
    /// <summary>
    /// Renders the character differences between two values as HTML for a rich-text cell: text
    /// only in the first value is struck through in red, text only in the second is green, text in
    /// both is plain.
    /// </summary>
    public static class AlnevioTextBoxDiffRenderer
    {
        #region Public methods

        public static string GenerateDifferenceView(string valueA, string valueB)
        {
            string oldText = valueA ?? string.Empty;
            string newText = valueB ?? string.Empty;

            DiffResult diffResult = Differ.Instance.CreateDiffs(oldText, newText, false, false, CharacterChunker.Instance);
            StringBuilder html = new StringBuilder();

            int oldPosition = 0;
            foreach (DiffBlock diffBlock in diffResult.DiffBlocks)
            {
                // Unchanged text up to the block, then what the block removes and inserts.
                AppendSpan(html, oldText.Substring(oldPosition, diffBlock.DeleteStartA - oldPosition), null);
                AppendSpan(html, oldText.Substring(diffBlock.DeleteStartA, diffBlock.DeleteCountA), "<span style=\"color:red\"><s>{0}</s></span>");
                AppendSpan(html, newText.Substring(diffBlock.InsertStartB, diffBlock.InsertCountB), "<span style=\"color:green\">{0}</span>");
                oldPosition = diffBlock.DeleteStartA + diffBlock.DeleteCountA;
            }
            AppendSpan(html, oldText.Substring(oldPosition), null);

            return html.ToString();
        }

        #endregion
        #region Private methods

        private static void AppendSpan(StringBuilder html, string text, string format)
        {
            if (text.Length > 0)
            {
                string encodedText = WebUtility.HtmlEncode(text);
                html.Append(format == null ? encodedText : string.Format(format, encodedText));
            }
        }

        #endregion
    }
}
