using Nevron.UI.WinForm.Controls;

namespace Alnevio.Platform.WinUI
{
    /// <summary>
    /// Context-menu command created by AlnevioNContextMenu.CreateCommand.
    /// </summary>
    public class AlnevioNCommand : NCommand
    {
        public AlnevioNCommand()
        {
        }

        /// <summary>
        /// Replaces the shown text, for commands whose text follows the clicked item.
        /// </summary>
        public void SetCommandText(string commandText)
        {
            Properties.Text = commandText;
        }
    }
}
