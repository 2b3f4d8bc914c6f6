/*
 * Hosts a ViewManager built for a given view control type inside the dialog's render panel.
 * Closing reloads every view through ViewConfigurator and returns OK when the manager reports a
 * change; unlike the filter dialog, it raises no configuration event. Ctrl+R, after confirmation,
 * deletes all views, recreates the standard ones, reloads them and sets DialogResult to OK to
 * close the dialog.
 */
using System;
using System.Windows.Forms;
using Alnevio.Platform.Core;

namespace Alnevio.Platform.WinUI
{
    public class ViewDialog : AlnevioDialog<AtomicObject>
    {
        private readonly ViewManager viewManager;

        bool controlKeyDown = false;

        public ViewDialog(Type viewControl)
            : base(new Panel())
        {
            Text = "View Manager";
            MinimumSize = new System.Drawing.Size(620, 540);

            // set the instruction
            ShowInstruction("Right-click on a view below to create a new view (clone), delete an existing view or " +
                "set the default filter. Select a view attribute to change its view properties.");

            viewManager = new ViewManager(viewControl);

            viewManager.Dock = DockStyle.Fill;

            updateButton.Visible = false;

            DoubleBuffered = true;
            SetStyle(ControlStyles.ResizeRedraw, true);

            controlRenderPanel.Controls.Add(viewManager);
            RestorePreviousSize();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            WinUIGlobalLibrary.AlnevioBusy();
            // Views are reloaded on every close, whether or not anything changed, with the busy
            // state held for the duration.
            ViewConfigurator.LoadAllViews();

            if (viewManager.viewUpdated == true)
            {
                DialogResult = DialogResult.OK;
            }

            base.OnFormClosing(e);

            WinUIGlobalLibrary.AlnevioIdle();
        }

        // check if the control key is down
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Set by any key event with Control held and cleared in OnKeyUp, so Ctrl+R is caught
            // across separate key events.
            if (e.Control) controlKeyDown = true;

            if (controlKeyDown && e.KeyCode == Keys.R)
            {
                if (AlnevioMessageBox.Show("Do you want to reset all views?\n\nWARNING: All custom views will be deleted and the standard views recreated based on default settings.",
                    "Reset Views", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                {
                    // Deleting first means the reload picks up only the recreated standard views;
                    // setting DialogResult then closes the dialog, and OnFormClosing reloads them
                    // once more.
                    ViewConfigurator.DeleteAllViews();
                    ViewConfigurator.CreateStandardViews();
                    ViewConfigurator.LoadAllViews();

                    AlnevioMessageBox.Show("Custom views deleted and standard views reset to default!\n\nThe view manager will now be closed.",
                        "Reset Views", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    DialogResult = DialogResult.OK;
                }
            }
        }

        // check if the control key is up
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);

            if (!e.Control && controlKeyDown) controlKeyDown = false;
        }
    }
}
