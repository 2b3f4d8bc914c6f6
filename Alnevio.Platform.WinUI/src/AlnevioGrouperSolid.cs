using System.Drawing;
using Nevron.UI.WinForm.Controls;

namespace Alnevio.Platform.WinUI
{
    /// <summary>
    /// Grouper whose header band is filled with one colour.
    /// </summary>
    public class AlnevioGrouperSolid : NGrouper
    {
        public AlnevioGrouperSolid()
        {
            FillInfo.FillStyle = FillStyle.Solid;
            HeaderFillInfo.FillStyle = FillStyle.Solid;
            HeaderFillInfo.Color = Color.FromArgb(221, 221, 221);
            ShadowInfo.Draw = false;
        }
    }
}
