/*
 * Text box that routes every window message through AlnevioBaseControl, passing base.WndProc as
 * the default handler, and repaints the whole control after text, focus or size changes. Outside
 * the designer it also turns on double buffering and all-in-WM_PAINT drawing.
 */
using System.Windows.Forms;

namespace Alnevio.Platform.WinUI
{
	public class AlnevioTextBox : TextBox
	{
		protected AlnevioBaseControl alnevioBaseControl = new AlnevioBaseControl(true);

		public AlnevioTextBox()
		{
			if(WinUIGlobalLibrary.InDesignMode())
			{
				return;
			}

			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }

		protected override void OnTextChanged(System.EventArgs e)
		{
			base.OnTextChanged(e);

			Invalidate();
		}

		protected override void WndProc(ref Message wMessage)
		{
			alnevioBaseControl.ProcessWindowMessage(this, ref wMessage, new AlnevioBaseControl.WndProcDelegate(base.WndProc));
		}

		protected override void OnLostFocus(System.EventArgs e)
		{
			base.OnLostFocus(e);

			Invalidate();
		}

		protected override void OnGotFocus(System.EventArgs e)
		{
			base.OnGotFocus(e);

			Invalidate();
		}

		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize(e);

			Invalidate();
		}
	}
}
