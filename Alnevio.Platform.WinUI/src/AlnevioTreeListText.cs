/*
 * An empty class: it holds no state, and its constructor does nothing.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing.Design;
using Alnevio.Platform.Core;
using Alnevio.Platform.Resources;

namespace Alnevio.Platform.WinUI
{
    public class AlnevioTreeListText
    {

        public AlnevioTreeListText()
        {
            
        }

    }
}
