namespace Alnevio.Platform.Cloud
{
    /// <summary>
    /// A link to a web page held in an attribute: the text shown, the page opened and the tool tip.
    /// </summary>
    public class WebLinkObject
    {
        public WebLinkObject(string displayText, string externalWebpageLink, string toolTipText)
        {
            this.displayText = displayText;
            this.externalWebpageLink = externalWebpageLink;
            this.toolTipText = toolTipText;
        }

        public readonly string displayText;
        public readonly string externalWebpageLink;
        public readonly string toolTipText;

        /// <summary>
        /// The shown text, so that the attribute reads as its link text.
        /// </summary>
        public override string ToString()
        {
            return displayText;
        }
    }
}
