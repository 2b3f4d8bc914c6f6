using System.Windows.Forms;

namespace Alnevio.Platform.WinUI
{
    /// <summary>
    /// Date picker of the Alnevio forms and the date-range filter; shows dates in the short format.
    /// </summary>
    public class AlnevioDateTimePicker : DateTimePicker
    {
        public AlnevioDateTimePicker()
        {
            Format = DateTimePickerFormat.Short;
        }
    }
}
