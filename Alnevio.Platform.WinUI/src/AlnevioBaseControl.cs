using System;
using System.Drawing;
using System.Windows.Forms;

namespace Alnevio.Platform.WinUI
{
    /// <summary>
    /// Shared window-message handling of the Alnevio input controls: the default handling runs
    /// first, then a paint message draws the flat border over the control.
    /// </summary>
    public class AlnevioBaseControl
    {
        #region Win32 definitions

        private const int WM_PAINT = 0x0F;
        private const int WM_NCPAINT = 0x85;

        #endregion
        #region Public members

        public delegate void WndProcDelegate(ref Message message);

        /// <summary>
        /// Area, in the parent's coordinates, outside which the border is not drawn; null draws it
        /// all.
        /// </summary>
        public Rectangle? parentClippingBound;

        /// <summary>
        /// The width the control has when not narrowed. A narrower control is clipped on the right,
        /// so its right border edge is not drawn.
        /// </summary>
        public int? fullSizeWidth;

        #endregion
        #region Private members

        private readonly bool drawFlatBorder;

        #endregion
        #region Construction

        public AlnevioBaseControl(bool initDrawFlatBorder)
        {
            drawFlatBorder = initDrawFlatBorder;
        }

        #endregion
        #region Public methods

        public void ProcessWindowMessage(Control control, ref Message message, WndProcDelegate baseWndProc)
        {
            baseWndProc(ref message);

            if (drawFlatBorder && (message.Msg == WM_PAINT || message.Msg == WM_NCPAINT) && control.IsHandleCreated && control.Visible)
            {
                using (Graphics graphics = control.CreateGraphics())
                {
                    if (parentClippingBound.HasValue)
                    {
                        Rectangle clip = parentClippingBound.Value;
                        clip.Offset(-control.Left, -control.Top);
                        graphics.SetClip(clip);
                    }

                    int borderWidth = Math.Max(control.Width, fullSizeWidth ?? 0);
                    Color borderColour = control.Focused ? SystemColors.Highlight : SystemColors.ControlDark;
                    using (Pen borderPen = new Pen(borderColour))
                    {
                        graphics.DrawRectangle(borderPen, 0, 0, borderWidth - 1, control.Height - 1);
                    }
                }
            }
        }

        #endregion
    }
}
