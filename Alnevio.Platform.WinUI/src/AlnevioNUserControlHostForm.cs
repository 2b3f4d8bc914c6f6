/*
 * Wraps an AlnevioNHostableUserControl in a dialog form whose title, border, maximize and minimize
 * boxes, size and buttons all come from that control. Initialize fills the form with a panel,
 * places the control in a sub-panel above a 43-pixel button strip, and builds the buttons the
 * control asks for. Each button click goes to the control's matching handler.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Nevron.Editors;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Alnevio.Platform.Resources.Properties;

namespace Alnevio.Platform.WinUI				   
{
	[ToolboxItem(false)]
	public class AlnevioNUserControlHostForm : Form
	{
		#region Fields

		internal Button closeButton;
		internal Button cancelButton;
		internal Button okButton;
		internal Button applyButton;
		private Panel panel;
		/// <summary>
		/// Also handed back to the control through its userControlHostForm field, so each side
		/// refers to the other.
		/// </summary>
		private AlnevioNHostableUserControl hostableUserControl;
		private Panel subPanel;

		#endregion

		#region Constructors

		public AlnevioNUserControlHostForm(AlnevioNHostableUserControl uc)
		{
			Initialize(uc);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Buttons are laid out right to left in the order Close, Cancel, OK, Apply, each 75x23 and
		/// spaced by widthOffset. With a 400x300 panel, a 43-pixel strip and offsets of 10, the
		/// first button lands at (315, 267) and the next at (230, 267).
		/// </summary>
		private void CreateButtons(int heightOffset, int widthOffset, int buttonTopMargin)
		{
			E_FormButtons flags = hostableUserControl.GetFormButtons();

			Size buttonSize = new System.Drawing.Size(75, 23);
			Point point = new Point(panel.Width - buttonSize.Width - widthOffset, panel.Height - heightOffset + buttonTopMargin);

			ArrayList buttons = new ArrayList();

			if ( (flags & E_FormButtons.CloseButton) != 0)
			{
				closeButton = new System.Windows.Forms.Button();
				closeButton.Text = "Close";
				closeButton.Click += new System.EventHandler(closeButton_Click);
				closeButton.Size = buttonSize;
				closeButton.Location = point;
				closeButton.UseVisualStyleBackColor = true;
				point.X -= buttonSize.Width + widthOffset;
				buttons.Add(closeButton);

				//Default Cancel button
				this.CancelButton = closeButton;
			}

			// When both Close and Cancel are requested, Cancel is set after Close and becomes the
			// form's CancelButton.
			if ( (flags & E_FormButtons.CancelButton) != 0)
			{
				cancelButton = new System.Windows.Forms.Button();
				cancelButton.Text = "Cancel";
				cancelButton.Click += new System.EventHandler(cancelButton_Click);
				cancelButton.Size = buttonSize;
				cancelButton.Location = point;
				cancelButton.UseVisualStyleBackColor = true;
				point.X -= buttonSize.Width + widthOffset;
				buttons.Add(cancelButton);

				//Default Cancel button
				this.CancelButton = cancelButton;
			}

			if ( (flags & E_FormButtons.OKButton) != 0)
			{
				okButton = new System.Windows.Forms.Button();
				okButton.Text = "OK";
				okButton.Click += new System.EventHandler(okButton_Click);
				okButton.Size = buttonSize;
				okButton.Location = point;
				okButton.UseVisualStyleBackColor = true;
				point.X -= buttonSize.Width + widthOffset;
				buttons.Add(okButton);

				//Default Accept button
				this.AcceptButton = okButton;
			}

			if ( (flags & E_FormButtons.ApplyButton) != 0)
			{
				applyButton = new System.Windows.Forms.Button();
				applyButton.Text = "Apply";
				applyButton.Click += new System.EventHandler(applyButton_Click);
				applyButton.Size = buttonSize;
				applyButton.Location = point;
				applyButton.UseVisualStyleBackColor = true;
				point.X -= buttonSize.Width + widthOffset;
				buttons.Add(applyButton);
			}

			// Buttons are added to the panel in reverse creation order, leftmost first. They are
			// anchored bottom-right so they follow that corner when the form is resized.
			for (int i = buttons.Count - 1; i >= 0; i--)
			{
				Button b = (Button)(buttons[i]);
				b.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
				panel.Controls.Add(b);
			}
		}

		private void Initialize(AlnevioNHostableUserControl uc)
		{
			const int widthOffet = 10;
			const int heightOffet = 10;
			const int buttonBottomSpace = 43;

			// A null control is rejected before any state changes.
			if (uc == null)
				throw new System.ArgumentNullException("uc");

			Size userControlSize = uc.Size;
			this.hostableUserControl = uc;
			uc.userControlHostForm = this;

			SuspendLayout();
			panel = new System.Windows.Forms.Panel();
			panel.Dock = DockStyle.Fill;
			this.Controls.Add(this.panel);

			subPanel = new System.Windows.Forms.Panel();
			subPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			subPanel.Location = new Point(0, 0);
			subPanel.Width = panel.Width;
			// The sub-panel leaves buttonBottomSpace pixels free at the bottom for the buttons.
			// Because it is anchored on all sides, it keeps that gap as the panel grows.
			subPanel.Height = panel.Height - buttonBottomSpace;
			subPanel.TabIndex = 0;
			panel.Controls.Add(this.subPanel);
			hostableUserControl.Dock = DockStyle.Fill;
			this.subPanel.Controls.Add(hostableUserControl);

			// Runs before ClientSize is set below. The button positions come from the panel's size
			// at this point, and their bottom-right anchor carries them to the final size.
			CreateButtons(buttonBottomSpace, widthOffet, heightOffet);

			Icon = Resources.Properties.Resources.AlnevioIcon32;
			Name = "AlnevioNUserControlHostForm";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;

			FormBorderStyle = uc.GetFormBorderStyle();
			MaximizeBox = uc.GetFormMaximizeBox();
			MinimizeBox = uc.GetFormMinimizeBox();
			Text = uc.GetFormTitle();

			Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			BackColor = Color.White;

			// Resize-to-fit uses the control's size from before it was docked and adds the button
			// strip, so a 500x200 control gives a 500x243 client area. Otherwise the client area
			// is 400x300.
			if (uc.GetFormResizeToFit())
			{
				ClientSize = new Size(userControlSize.Width, userControlSize.Height + buttonBottomSpace);
			}
			else
			{
				ClientSize = new Size(400, 300);
			}
			ResumeLayout(true);
		}

		//Button Events

		private void closeButton_Click(object sender, EventArgs e)
		{
			// Close, Cancel and OK each close the form only when the control's handler returns
			// true, so the control can keep the form open. Close leaves DialogResult as None,
			// while Cancel and OK set Cancel and OK.
			if (hostableUserControl.OnFormCloseButtonClicked())
			{
				this.DialogResult = DialogResult.None;
				this.Close();
			}
		}

		private void applyButton_Click(object sender, EventArgs e)
		{
			// Apply only notifies the control and leaves the form open.
			hostableUserControl.OnFormApplyButtonClicked();
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			if (hostableUserControl.OnFormCancelButtonClicked())
			{
				this.DialogResult = DialogResult.Cancel;
				this.Close();
			}
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			if (hostableUserControl.OnFormOKButtonClicked())
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		#endregion

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// The palette is applied after the base load, when the buttons and the hosted control
			// are already in place.
			NUIManager.ApplyPalette(this);
		}

		#region Properties

		[Browsable(false)]
		public AlnevioNHostableUserControl HostedUserControl
		{
			get	{return hostableUserControl;}
		}

		#endregion

	}
}
