using System.Windows.Forms;

namespace Alnevio.Platform.WinUI
{
    /// <summary>
    /// Combo box of the Alnevio forms and filters; derived classes such as the tree-list combo
    /// filter override its selection handling.
    /// </summary>
    public class AlnevioComboBox : ComboBox
    {
    }
}
