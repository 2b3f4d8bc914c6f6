using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Alnevio.Platform.WinUI;

using Nevron.UI.WinForm.Controls;

namespace Alnevio.Application.Altium
{
    /// <summary>
    /// ECAD previews side by side: the symbol on the left, the footprint on the right. Same members
    /// as CloudECADPropertiesVertical, which stacks them; CloudComponentDetails swaps the two with
    /// the layout.
    /// </summary>
    public class CloudECADPropertiesHorizontal : AlnevioUserControl
    {
        private IContainer components;

        private Panel leftPanel;
        private NGrouper symbolGrouper;
        internal AlnevioPictureBox symbolPictureBox;

        protected NSplitter compNavSplitter;

        private Panel rightPanel;
        private NGrouper footprintGrouper;
        internal AlnevioPictureBox footprintPictureBox;

        public CloudECADPropertiesHorizontal()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clears both previews; the layout and splitter position stay as they are.
        /// </summary>
        public void ClearControl()
        {
            symbolPictureBox.ClearImages();
            footprintPictureBox.ClearImages();
        }

        public void ShowComponentLoadingInstruction()
        {
            // The text is set before the instruction is shown.
            this.UnpopulatedInstructionLabel = "Component details loading...";
            ShowPopulateInstruction();
        }

        /// <summary>
        /// The two previews share the width equally whenever the control is resized.
        /// </summary>
        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            if (leftPanel != null) { leftPanel.Width = ClientSize.Width / 2; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer
        private static NGrouper CreateGrouper(string name, string headerText, Control content)
        {
            NGrouper grouper = new NGrouper();
            grouper.Name = name;
            grouper.BackColor = Color.White;
            grouper.Dock = DockStyle.Fill;
            grouper.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            grouper.FillInfo.FillStyle = FillStyle.Solid;
            grouper.FooterItem.Visible = false;
            grouper.HeaderItem.Text = headerText;
            grouper.HeaderStrokeInfo.Draw = false;
            grouper.StrokeInfo.Draw = false;
            grouper.ShadowInfo.Draw = false;
            grouper.Padding = new Padding(0, 30, 0, 0);
            grouper.Controls.Add(content);
            return grouper;
        }

        private static AlnevioPictureBox CreatePictureBox(string name, int tabIndex)
        {
            return new AlnevioPictureBox { Name = name, Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, TabIndex = tabIndex, TabStop = false };
        }

        private void InitializeComponent()
        {
            this.symbolPictureBox = CreatePictureBox("symbolPictureBox", 0);
            this.footprintPictureBox = CreatePictureBox("footprintPictureBox", 1);
            this.symbolGrouper = CreateGrouper("symbolGrouper", "Symbol", this.symbolPictureBox);
            this.footprintGrouper = CreateGrouper("footprintGrouper", "Footprint", this.footprintPictureBox);

            this.leftPanel = new Panel { Name = "leftPanel", BackColor = Color.White, Dock = DockStyle.Left, Padding = new Padding(5), Width = 400 };
            this.leftPanel.Controls.Add(this.symbolGrouper);

            this.compNavSplitter = new NSplitter { Name = "compNavSplitter", Dock = DockStyle.Left, GripperStyle = Nevron.UI.GripperStyle.Text, MinimumSize = new Size(5, 34), Width = 5, TabStop = false };

            this.rightPanel = new Panel { Name = "rightPanel", BackColor = Color.White, Dock = DockStyle.Fill, Padding = new Padding(5) };
            this.rightPanel.Controls.Add(this.footprintGrouper);

            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            // Fill first, then the left-docked controls, so the splitter sits between the panels.
            this.Controls.Add(this.rightPanel);
            this.Controls.Add(this.compNavSplitter);
            this.Controls.Add(this.leftPanel);
            this.Name = "CloudECADPropertiesHorizontal";
            this.Size = new Size(805, 400);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
