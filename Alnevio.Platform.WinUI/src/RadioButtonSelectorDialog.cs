using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Alnevio.Platform.WinUI
{
    /// <summary>
    /// Small borderless pop-up listing options as radio buttons, each with its image. Choosing one
    /// sets selectedText and closes; Escape or clicking elsewhere closes with selectedText left
    /// empty.
    /// </summary>
    public class RadioButtonSelectorDialog : Form
    {
        #region Public members

        /// <summary>
        /// The chosen option's text, or empty when the dialog closed without a choice.
        /// </summary>
        public string selectedText = string.Empty;

        #endregion
        #region Private members

        private readonly FlowLayoutPanel optionsPanel = new FlowLayoutPanel();

        #endregion
        #region Construction

        public RadioButtonSelectorDialog()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            KeyPreview = true;
            BackColor = Color.White;
            Font = new Font("Tahoma", 8.25F);
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            optionsPanel.FlowDirection = FlowDirection.TopDown;
            optionsPanel.WrapContents = false;
            optionsPanel.AutoSize = true;
            optionsPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            optionsPanel.Padding = new Padding(4);
            Controls.Add(optionsPanel);
        }

        #endregion
        #region Public methods

        /// <summary>
        /// One radio button per option, in the dictionary's order; the option whose text equals
        /// selectedOptionText starts checked.
        /// </summary>
        public void ConfigureOptions(Dictionary<string, Image> options, string selectedOptionText)
        {
            optionsPanel.Controls.Clear();

            foreach (KeyValuePair<string, Image> option in options)
            {
                AlnevioRadioButton optionButton = new AlnevioRadioButton();
                optionButton.Text = option.Key;
                optionButton.Image = option.Value;
                optionButton.ImageAlign = ContentAlignment.MiddleLeft;
                optionButton.TextImageRelation = TextImageRelation.ImageBeforeText;
                optionButton.AutoSize = true;
                optionButton.Checked = option.Key == selectedOptionText;
                optionButton.Click += optionButton_Click;
                optionsPanel.Controls.Add(optionButton);
            }
        }

        /// <summary>
        /// Places the dialog at the mouse pointer, kept inside the screen's working area.
        /// </summary>
        public void ConfigureLocation()
        {
            Rectangle workingArea = Screen.FromPoint(Cursor.Position).WorkingArea;
            Size preferredSize = GetPreferredSize(Size.Empty);
            int x = Math.Max(workingArea.Left, Math.Min(Cursor.Position.X, workingArea.Right - preferredSize.Width));
            int y = Math.Max(workingArea.Top, Math.Min(Cursor.Position.Y, workingArea.Bottom - preferredSize.Height));
            Location = new Point(x, y);
        }

        #endregion
        #region Event handling

        private void optionButton_Click(object sender, EventArgs e)
        {
            selectedText = ((RadioButton)sender).Text;
            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.KeyCode == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);

            // Clicking outside the pop-up dismisses it without a choice.
            if (Visible)
            {
                Close();
            }
        }

        #endregion
    }
}
