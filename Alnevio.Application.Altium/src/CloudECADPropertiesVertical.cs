/*
 * Shows a component's symbol and footprint in two zooming picture boxes stacked above a filling
 * panel. ClearControl empties both images, and ShowComponentLoadingInstruction sets a loading text
 * before calling the inherited instruction display.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Alnevio.Platform.Analyser;
using Alnevio.Platform.Cloud;
using Alnevio.Platform.Core;
using Alnevio.Platform.WinUI;

using Nevron.GraphicsCore;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;


namespace Alnevio.Application.Altium
{
    public partial class CloudECADPropertiesVertical : AlnevioUserControl
    {
        public CloudECADPropertiesVertical()
        {
            InitializeComponent();

            if (WinUIGlobalLibrary.InDesignMode())
            {
                return;
            }
        }

        public void ClearControl()
        {
            // Both views are cleared together so neither keeps an image from an earlier call.
            symbolPictureBox.ClearImages();
            footprintPictureBox.ClearImages();
        }

        public void ShowComponentLoadingInstruction()
        {
            this.UnpopulatedInstructionLabel = "Component details loading...";
            ShowPopulateInstruction();
        }
    }
}
