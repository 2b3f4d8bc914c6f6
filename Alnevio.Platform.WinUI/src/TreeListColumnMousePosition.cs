using System.Collections.Generic;

namespace Alnevio.Platform.WinUI
{
    /// <summary>
    /// What lies under the mouse in a tree list's header: the attribute names shown by the column
    /// there, or null when the mouse is over no column or over a column without attributes (an
    /// image column).
    /// </summary>
    public class TreeListColumnMousePosition
    {
        public List<string> columnHeaderAttributes;

        public TreeListColumnMousePosition(List<string> initColumnHeaderAttributes)
        {
            columnHeaderAttributes = initColumnHeaderAttributes;
        }
    }
}
