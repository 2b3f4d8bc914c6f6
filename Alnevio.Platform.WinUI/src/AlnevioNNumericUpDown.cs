/*
 * Holds three preconfigured Nevron controls: a numeric up-down with a fixed custom palette, a
 * balloon popup notification that slides in with an image, and a tooltip whose caption, content
 * and footer are filled from up to three optional texts. Each one sets its look entirely in its
 * constructor and adds no behavior after that.
 */
using Nevron.GraphicsCore;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Alnevio.Platform.WinUI
{
    public class AlnevioNNumericUpDown : NNumericUpDown
	{
		public AlnevioNNumericUpDown()
		{
			Palette.BaseScheme          = Nevron.UI.WinForm.Controls.ColorScheme.Custom;
			Palette.Border              = SystemColors.ControlDark;
			Palette.Caption             = SystemColors.ControlDarkDark;
			Palette.CaptionText         = Color.White;
			Palette.CheckedDark         = Color.FromArgb(208, 232, 255);
			Palette.CheckedLight        = Color.FromArgb(208, 232, 255);
			Palette.ControlBorder       = Color.FromArgb(171, 173, 179);
			Palette.ControlDark         = Color.FromArgb(208, 208, 208);
			Palette.ControlLight        = Color.FromArgb(241, 241, 241);
			Palette.Highlight           = SystemColors.Highlight;
			Palette.HighlightDark       = Color.FromArgb(175, 215, 255);
			Palette.HighlightLight      = Color.FromArgb(175, 215, 255);
			Palette.HighlightText       = SystemColors.HighlightText;
			Palette.Menu                = Color.FromArgb(248, 248, 248);
			Palette.PressedLight        = Color.FromArgb(193, 224, 255);
			Palette.SelectedBorder      = Color.FromArgb(0, 51, 102);
			Palette.Window              = SystemColors.Window;

			PaletteInheritance          = Nevron.UI.WinForm.Controls.PaletteInheritance.None;
		}
	}

	class AlnevioNPopupNotify : NPopupNotify
	{
		/// <summary>
		/// Only code in this assembly can create it. The image passed in becomes the content image,
		/// sized to 32 by 32.
		/// </summary>
		internal AlnevioNPopupNotify (Image contentImage)
		{
			PredefinedStyle					= PredefinedPopupStyle.Balloon;
			Animation						= PopupAnimation.Sliding;
			AnimationDirection				= PopupAnimationDirection.Left;
			// With 20 steps spaced 50 units apart, the slide takes 1000 interval units in all.
			AnimationInterval				= 50;
			AnimationSteps					= 20;
			AutoHide						= false;

			Content.Image					= contentImage;
			Content.ImageSize				= new NSize(32, 32);
			Content.TextMargins				= new NPadding(0, 4, 0, 0);
			Font							= new System.Drawing.Font ("Tahoma", 8.25F);
			FullOpacityOnMouseOver			= false;
			Moveable						= false;
			Opacity							= 255;
			OptionsButton					= false;
			VisibleOnMouseOver				= true;
			VisibleSpan						= 10000;

			Palette.Scheme					= Nevron.UI.WinForm.Controls.ColorScheme.Custom;
			Palette.BaseScheme				= Nevron.UI.WinForm.Controls.ColorScheme.Custom;
			Palette.ControlDark             = Color.FromArgb(225, 225, 225);
			Palette.ControlLight            = Color.FromArgb(255, 255, 255);
			Palette.Window                  = Color.FromArgb(245, 245, 245);
		}
	}

	public class AlnevioNTooltipInfo : NTooltipInfo
	{
		private Image informationImage = Alnevio.Platform.Resources.ImageLibrary.information16;
		private Image instructionImage = Alnevio.Platform.Resources.ImageLibrary.hand16;

		/// <summary>
		/// visibleDurationSeconds is multiplied by 1000, so 5 gives a VisibleDuration of 5000. A
		/// null text leaves the matching tooltip part unset.
		/// </summary>
		public AlnevioNTooltipInfo(int visibleDurationSeconds, bool isRichText, string titleRichText = null,
			string informationRichText = null, string instructionRichText = null)
		{
			Background				= new NRectShape(System.Drawing.Drawing2D.SmoothingMode.Default, new NSize(0, 0), new NPadding(0, 0, 0, 0),
				null, new NColorFillStyle(Color.FromArgb(255, 255, 192)), null, 0, RoundingEdges.All);

			VisibleDuration			= 1000 * visibleDurationSeconds;

			if(titleRichText != null)
			{
				CaptionText				= titleRichText;
			}

			// When information text is given, it takes the content with the information icon, and
			// any instruction text goes into the footer with the hand icon. With no information
			// text, instruction text moves up into the content with the hand icon. With neither,
			// no content is set.
			if(informationRichText != null)
			{
				ContentImage			= informationImage;
				ContentText				= informationRichText;

				if(instructionRichText != null)
				{
					FooterImage				= instructionImage;
					FooterText				= instructionRichText;
				}
			}
			else if(instructionRichText != null)
			{
				ContentImage			= instructionImage;
				ContentText				= instructionRichText;
			}

			// isRichText sets only the content text render mode.
			if(isRichText)
			{
				ContentTextRenderMode	= TextRenderMode.Rich;
			}
			else
			{
				ContentTextRenderMode	= TextRenderMode.Simple;
			}
		}
	}
}
