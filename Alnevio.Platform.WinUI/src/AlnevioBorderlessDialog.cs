/*
 * Draws and hit-tests its own frame for a borderless dialog. A gray strip across the top acts as a
 * drag caption, and a 10-pixel square in the bottom-right corner acts as a resize grip. OnPaint
 * and WndProc share the gripSize and captionSize constants, so the painted regions and the regions
 * that answer the mouse stay the same.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Alnevio.Platform.WinUI {
	public class AlnevioBorderlessDialog<T> : AlnevioDialog<T> {
		const int gripSize = 10;
		const int captionSize = 8;
		
		public AlnevioBorderlessDialog() : base() {}
        public AlnevioBorderlessDialog(Panel initControlRenderPanel)
            : base(initControlRenderPanel) {}

		protected override void OnPaint(PaintEventArgs e) {
			Rectangle rc = new Rectangle(
				ClientSize.Width - gripSize, 
				ClientSize.Height - gripSize,
				gripSize, 
				gripSize);
			ControlPaint.DrawSizeGrip(
				e.Graphics, 
				BackColor, 
				rc);

			Rectangle caption = new Rectangle(0, 0, ClientSize.Width, captionSize);
			e.Graphics.FillRectangle(Brushes.Gray, caption);

            // Width and height are reduced by one because DrawRectangle covers one pixel beyond
            // its size, which would push the right and bottom edges outside the form.
            Rectangle window = new Rectangle(new Point(0, 0), new Size(this.Size.Width - 1, this.Size.Height - 1));
            e.Graphics.DrawRectangle(Pens.DarkGray, window);

		}

		protected override void WndProc(ref Message m) {
			if (m.Msg == 0x0084) {
				// WM_NCHITTEST
				Point pos = new Point((short)(m.LParam.ToInt32() & 0xffff), m.LParam.ToInt32() >> 16);
				pos = PointToClient(pos);
				// The point arrives in screen coordinates and is converted to client coordinates
				// first. The caption test runs before the grip test, so a point in both regions
				// counts as caption.
				if (pos.Y < captionSize) {
					m.Result = (IntPtr)2;  // HTCAPTION
					return;
				}
				if (pos.X >= ClientSize.Width - gripSize &&
					 pos.Y >= ClientSize.Height - gripSize) {
					// With a 300x200 client area, the client point (295,195) falls in the grip
					// square and answers HTBOTTOMRIGHT, so the system resizes from that corner;
					// other points fall through to base.WndProc.
					m.Result = (IntPtr)17; // HTBOTTOMRIGHT
					return;
				}
			}
			else if (m.Msg == 160) {
				// WM_NCMOUSEMOVE
				if (m.WParam == (System.IntPtr)2) {
					Cursor.Current = Cursors.Hand;
				}
			}
			else if (m.Msg == 674) {
				// WM_NCMOUSELEAVE
				Cursor.Current = Cursors.Default;
			}
			base.WndProc(ref m);
		}
	}
}
