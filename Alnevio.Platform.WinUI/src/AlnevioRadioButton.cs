using System.ComponentModel;
using System.Windows.Forms;

namespace Alnevio.Platform.WinUI
{
	/// <summary>
	/// Radio button whose window messages all go through AlnevioBaseControl. The default handling
	/// runs only if that helper invokes the base.WndProc delegate.
	/// </summary>
	public class AlnevioRadioButton : RadioButton
	{
		#region Win32 definitions

		private const int WM_PAINT = 0x0F;

		#endregion
		#region Private data members

		private IContainer components;
		private AlnevioBaseControl alnevioBaseControl = new AlnevioBaseControl(true);

		#endregion
        #region Construction and destruction

        public AlnevioRadioButton()
		{
			InitializeComponent();

			// The components container already exists at this point, so Dispose still works when
			// the designer returns early without double buffering.
			if(WinUIGlobalLibrary.InDesignMode())
			{
				return;
			}

			SetStyle(ControlStyles.DoubleBuffer, true);
		}

		protected override void WndProc(ref Message wMessage)
		{
            alnevioBaseControl.ProcessWindowMessage(this, ref wMessage, new AlnevioBaseControl.WndProcDelegate(base.WndProc));
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#endregion
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
