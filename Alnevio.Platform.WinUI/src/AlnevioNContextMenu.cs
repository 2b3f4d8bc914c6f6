/*
 * Context menu with a custom palette and Tahoma 8.25 fonts, whose items are drawn by
 * AlnevioNMenuRenderer. CreateCommand builds commands whose icons share one 32-bit image list
 * keyed by command text, and adds each command to the menu or to a parent command. A static flag
 * is set while a command click is handled. Both Show overloads do nothing while that flag is set
 * or while the menu has no commands.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;

namespace Alnevio.Platform.WinUI
{
	public class AlnevioNContextMenu : NContextMenu
	{
		public AlnevioTreeList associatedTreeList;

		/// <summary>
		/// Static, so a click in progress on any menu stops every menu from showing.
		/// </summary>
		private static bool				commandClickInProgress = false;

		private ImageList contextMenuImages = new ImageList();

        public AlnevioNContextMenu() : base()
		{
			// In the designer the menu keeps its default look and renderer.
			if(WinUIGlobalLibrary.InDesignMode())
			{
				return;
			}

			PaletteInheritance                  = PaletteInheritance.None;
            Palette.BaseScheme                  = ColorScheme.Custom;
            Palette.Scheme                      = ColorScheme.Custom;
			MenuOptions.Font                    = new Font("Tahoma", 8.25F);
			MenuOptions.Shadow					= true;
			MenuWindow.Font                     = new Font("Tahoma", 8.25F);
			MenuWindow.Palette.Scheme           = ColorScheme.Custom;

			MenuWindow.Renderer = new AlnevioNMenuRenderer(MenuWindow);
			contextMenuImages.ColorDepth		= ColorDepth.Depth32Bit;
		}

		public AlnevioNCommand CreateCommand(Image commandIcon, string commandText, bool addToMenu = true, Object tagData = null,
			bool commandChecked = false, bool commmandBeginGroup = false, NCommand parentCommand = null)
		{
			AlnevioNCommand locCommand	= new AlnevioNCommand();

			// Checked commands get no image. Icons are stored once per text, so a later command
			// with the same text reuses the first stored icon.
			if(!commandChecked)
			{
				if(!contextMenuImages.Images.ContainsKey(commandText))
				{
					contextMenuImages.Images.Add(commandText, commandIcon);
				}

				locCommand.Properties.ImageList = contextMenuImages;
				locCommand.Properties.ImageIndex = contextMenuImages.Images.IndexOfKey(commandText);
			}

			locCommand.Properties.Text			= commandText;
			locCommand.Properties.BeginGroup	= commmandBeginGroup;
			locCommand.Properties.Tag			= tagData;
			locCommand.Checked					= commandChecked;

			if(addToMenu)
			{
				if(parentCommand != null)
				{
					parentCommand.Commands.Add(locCommand);
				}
				else
				{
					Commands.Add(locCommand);
				}
			}

			return locCommand;
		}

		public override void Show(object owner, Point screenLocation)
		{
			if(!commandClickInProgress && Commands.Count > 0)
			{
				base.Show(owner, screenLocation);
			}
		}

		public override void Show(Point screenLocation)
		{
			if(!commandClickInProgress && Commands.Count > 0)
			{
				base.Show(screenLocation);
			}
		}

		protected override void OnCommandClick(object sender, CommandEventArgs e)
		{
			if(!commandClickInProgress)
			{
				commandClickInProgress				= true;

				base.OnCommandClick(sender, e);

				commandClickInProgress				= false;
			}
		}

		/// <summary>
		/// Clears the shared flag from outside the click handler, so Show works again for all
		/// menus.
		/// </summary>
		public void ResetClickInProgress()
		{
			commandClickInProgress = false;
		}
	}
}
