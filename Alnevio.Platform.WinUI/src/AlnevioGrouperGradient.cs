using System.Drawing;
using Nevron.UI.WinForm.Controls;

namespace Alnevio.Platform.WinUI
{
    /// <summary>
    /// Grouper whose header band runs from white into light grey.
    /// </summary>
    public class AlnevioGrouperGradient : NGrouper
    {
        public AlnevioGrouperGradient()
        {
            FillInfo.FillStyle = FillStyle.Solid;
            HeaderFillInfo.FillStyle = FillStyle.Gradient;
            HeaderFillInfo.Gradient1 = Color.FromArgb(255, 255, 255);
            HeaderFillInfo.Gradient2 = Color.FromArgb(225, 225, 225);
            ShadowInfo.Draw = false;
        }
    }
}
