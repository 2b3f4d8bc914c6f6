/*
 * Builds a one-line banner whose text fills the width, with a hand-cursor label docked on the
 * right as its close button. A mouse click on that label is passed to closeButtonClicked with this
 * control as sender; the banner does not hide itself, so subscribers decide what closing does.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Alnevio.Platform.WinUI
{
    /// <summary>
    /// Instruction banner: a line of text with a close button on the right that raises
    /// closeButtonClicked.
    /// </summary>
    public class UserInstruction : UserControl
    {
        #region Public members

        /// <summary>
        /// Public so owners set the instruction text directly; it starts empty.
        /// </summary>
        public Label instructionLabel = new Label();

        public event MouseEventHandler closeButtonClicked;

        #endregion
        #region Private members

        private Label closeButton = new Label();

        #endregion
        #region Construction

        public UserInstruction()
        {
            BackColor = Color.FromArgb(255, 255, 225);
            Font = new Font("Tahoma", 8.25F);
            Height = WinUIGlobalLibrary.NormalisedHeight(28);

            closeButton.Text = "\u00D7";
            closeButton.Dock = DockStyle.Right;
            closeButton.Width = WinUIGlobalLibrary.NormalisedWidth(24);
            closeButton.TextAlign = ContentAlignment.MiddleCenter;
            closeButton.Cursor = Cursors.Hand;
            closeButton.MouseClick += closeButton_MouseClick;

            instructionLabel.Text = string.Empty;
            instructionLabel.Dock = DockStyle.Fill;
            instructionLabel.TextAlign = ContentAlignment.MiddleLeft;
            instructionLabel.Padding = new Padding(6, 0, 0, 0);

            // The filling label is added before the right-docked button because docking lays out
            // the last-added control first, so the button claims its strip and the label fills the
            // rest.
            Controls.Add(instructionLabel);
            Controls.Add(closeButton);
        }

        #endregion
        #region Event handling

        private void closeButton_MouseClick(object sender, MouseEventArgs e)
        {
            // With no subscriber the click does nothing.
            closeButtonClicked?.Invoke(this, e);
        }

        #endregion
    }
}
