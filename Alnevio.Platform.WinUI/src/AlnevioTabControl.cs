/*
 * Tab control that fills its container, uses a fixed color palette and Tahoma 8.25, lays its tabs
 * along the left with text reading bottom to top, and starts with no tab selected. Its bottom
 * padding is held at 26 pixels: it is set on Load and restored whenever anything else changes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Alnevio.Platform.WinUI
{
	public class AlnevioTabControl : Nevron.UI.WinForm.Controls.NTabControl
	{
		public AlnevioTabControl() : base()
		{
			// AlnevioTabControl
			Dock                        = DockStyle.Fill;
			Font                        = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			Location                    = new Point(0, 0);
			Name                        = "alnevioTabControl";
			Palette.BaseScheme          = (Nevron.UI.WinForm.Controls.ColorScheme)29;
			Palette.Border              = Color.FromArgb(150, 150, 150);
			Palette.Caption             = Color.FromArgb(86, 86, 86);
			Palette.CaptionText         = Color.FromArgb(255, 255, 255);
			Palette.CheckedDark         = Color.FromArgb(51, 153, 255);
			Palette.CheckedLight        = Color.FromArgb(185, 209, 234);
			Palette.Control             = Color.FromArgb(255, 255, 255);
			Palette.ControlBorder       = Color.FromArgb(180, 180, 180);
			Palette.ControlDark         = Color.FromArgb(225, 225, 225);
			Palette.ControlLight        = Color.FromArgb(255, 255, 255);
			Palette.Highlight           = Color.FromArgb(51, 153, 255);
			Palette.HighlightDark       = Color.FromArgb(51, 153, 255);
			Palette.HighlightLight      = Color.FromArgb(185, 209, 234);
			Palette.Menu                = Color.FromArgb(255, 255, 255);
			Palette.PressedDark         = Color.FromArgb(185, 209, 234);
			Palette.PressedLight        = Color.FromArgb(51, 153, 255);
			Palette.SelectedBorder      = Color.FromArgb(180, 180, 180);
			Palette.Window              = Color.FromArgb(245, 245, 245);
			PaletteInheritance          = Nevron.UI.WinForm.Controls.PaletteInheritance.None;
			Selectable                  = true;
			SelectedIndex               = -1;
			ShowFocusRect               = false;
			TabAlign                    = Nevron.UI.WinForm.Controls.TabAlign.Left;
			TabBorderPadding            = 4;
			TabHeightPadding            = 0;
			TextOrientation             = Nevron.UI.TextOrientation.VerticalBottomToTop;
			// Both handlers are attached in the constructor, so every instance keeps its padding
			// fixed.
			Load                        += new EventHandler(AlnevioTabControl_Load);
			PaddingChanged				+= new EventHandler(AlnevioTabControl_PaddingChanged);

		}

		/// <summary>
		/// The default padding never raises PaddingChanged, so Load is where the 26-pixel bottom
		/// padding is first applied.
		/// </summary>
		private void AlnevioTabControl_Load(object sender, EventArgs e)
		{
			((Control)sender).Padding = new Padding(0, 0, 0, 26);
		}

		void AlnevioTabControl_PaddingChanged(object sender, EventArgs e)
		{
			// The comparison ends the cycle. Restoring the padding raises PaddingChanged again,
			// and that second call finds 26 already in place and returns.
			if(((Control)sender).Padding != new Padding(0, 0, 0, 26))
			{
				((Control)sender).Padding = new Padding(0, 0, 0, 26);
			}
		}
	}
}
