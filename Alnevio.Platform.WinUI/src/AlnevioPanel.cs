/*
 * Panel with a configurable bottom padding and a stored owning expander. It ignores resize
 * notifications that arrive while one is already being handled.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Alnevio.Platform.WinUI
{
	public class AlnevioPanel : Panel
	{
		internal AlnevioExpanderEx		ownerExpander;
		private bool					isResizing;

		public AlnevioPanel(int bottomPadding = 0, AlnevioExpanderEx initOwnerExpander = null)
		{
			Padding				= new Padding(0, 0, 0, bottomPadding);
			ownerExpander		= initOwnerExpander;
		}

		// Prevent overlapping of controls in the panel during resize event
		protected override void OnResize(EventArgs eventargs)
		{
			// The flag stops nested resizes, raised during base handling, from running it again.
			if (! isResizing)
			{
				isResizing = true;
				base.OnResize(eventargs);
				isResizing = false;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
		}
	}
}
