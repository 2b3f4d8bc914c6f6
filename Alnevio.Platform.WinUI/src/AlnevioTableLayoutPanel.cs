/*
 * Table layout panel that joins the global help control cache when created outside the designer,
 * and leaves the cache when disposed.
 */
using System.Windows.Forms;

namespace Alnevio.Platform.WinUI
{
	public class AlnevioTableLayoutPanel : TableLayoutPanel
	{
		public AlnevioTableLayoutPanel()
		{
			if(WinUIGlobalLibrary.InDesignMode())
			{
				return;
			}

			WinUIGlobalLibrary.RegisterWithGlobalHelpControlCache(this);
		}

		protected override void Dispose(bool disposing)
		{
			WinUIGlobalLibrary.UnregisterWithGlobalHelpControlCache(this);

			base.Dispose(disposing);
		}
	}
}
