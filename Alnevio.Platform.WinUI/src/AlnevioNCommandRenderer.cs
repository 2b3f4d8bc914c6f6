/*
 * Draws a toolbar command's caption centered horizontally and vertically in its text rectangle, in
 * the palette's control-text color, using the command's own font when it has one and the parent's
 * font otherwise.
 */
using System.Drawing;
using System.Windows.Forms;
using Nevron.GraphicsCore;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;

namespace Alnevio.Platform.WinUI
{
	class AlnevioNCommandRenderer : NCommandRenderer
	{
		public AlnevioNCommandRenderer(NCommandParent parent) : base(parent)
		{}

		public override void DrawText (Nevron.UI.WinForm.Controls.NCommand toolbarCommand, System.Drawing.Graphics toolbarGraphics)
		{
			// Nothing is drawn when the renderer has no parent, because the fallback font comes
			// from the parent.
			if (Parent != null)
			{
				UpdateStringFormat ();
				UpdateTextBrush (toolbarCommand);

				Rectangle textRect = GetTextRect (toolbarCommand);
				Font commandFont = Parent.Font;

				// if the command has custom font, draw the text with this custom font
				if (toolbarCommand.Properties.Font != null)
					commandFont = toolbarCommand.Properties.Font;
				TextRenderer.DrawText(toolbarGraphics, toolbarCommand.Properties.Text, commandFont, textRect, this.Palette.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
			}
		}
	}
}
