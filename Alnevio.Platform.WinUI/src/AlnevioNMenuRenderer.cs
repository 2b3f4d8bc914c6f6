/*
 * Draws a menu command's text left-aligned and vertically centered, and picks the text color from
 * the command's visual state.
 */
using System.Drawing;
using System.Windows.Forms;
using Nevron.GraphicsCore;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;

namespace Alnevio.Platform.WinUI
{
	class AlnevioNMenuRenderer : NMenuRenderer
	{
		public AlnevioNMenuRenderer(NMenuWindow menuWindow) : base (menuWindow)
		{}

		public override void DrawText (Nevron.UI.WinForm.Controls.NCommand menuCommand, System.Drawing.Graphics menuGraphics)
		{

			// Without a parent nothing is drawn.
			if (Parent != null)
			{
				UpdateStringFormat ();
				UpdateTextBrush (menuCommand);
				Rectangle textRect = GetTextRect (menuCommand);
				// Tahoma 8.25 matches the menu fonts set in AlnevioNContextMenu. A command's own
				// font replaces it.
				Font commandFont = new Font("Tahoma", 8.25F);

				if(menuCommand.Properties.Font != null)
				{
					commandFont = menuCommand.Properties.Font;
				}

				// The hot, expanded and pressed states are checked first and use the
				// highlight-text color, so a disabled command in one of those states is not
				// grayed. Other disabled commands are gray, and the rest use control text.
				Color screentipColor = new Color();

				if (menuCommand.VisualState.State == CommandState.Hot || menuCommand.VisualState.State == CommandState.Expanded || menuCommand.VisualState.State == CommandState.Pressed)
				{
					screentipColor = this.Palette.HighlightText;
				}
				else if(! menuCommand.Enabled)
				{
					screentipColor = Color.Gray;
				}
				else
				{
					screentipColor = this.Palette.ControlText;
				}

				TextRenderer.DrawText(menuGraphics, menuCommand.Properties.Text, commandFont, textRect, screentipColor, TextFormatFlags.VerticalCenter);
			}
		}
	}
}
