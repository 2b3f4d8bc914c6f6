/*
 * Hosts a FilterManager built for a given filter control type, filling the dialog's render panel
 * with it. On closing it reloads every filter from FilterConfigurator, and if the manager reports
 * a change it raises the filter-configuration event and returns OK. Ctrl+R, after confirmation,
 * deletes all filters, recreates the standard set, reloads them, raises the same event and sets
 * DialogResult to OK, which closes the dialog when it is shown modally.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Alnevio.Platform.Core;
using Alnevio.Platform.Resources;

namespace Alnevio.Platform.WinUI
{
    public class FilterDialog : AlnevioDialog<AtomicObject>
    {
        private readonly FilterManager filterManager;

        bool controlKeyDown = false;

        public FilterDialog(Type filterControl) : base(new Panel())
        {
            Text = "Filter Manager";
            MinimumSize = new Size(800, 540);

            // set the instruction
            ShowInstruction("Right-click on a filter below to create a new filter (clone), delete an existing filter or " +
                "set the default filter. Select a filter attribute to create a new filter condition.");

            // The manager is built from the control type passed in, and its filter configuration
            // is created before it is docked into the render panel.
            filterManager = new FilterManager(filterControl);
            filterManager.CreateFilterConfiguration();

            filterManager.Dock = DockStyle.Fill;

            updateButton.Visible = false;

            DoubleBuffered = true;
            SetStyle(ControlStyles.ResizeRedraw, true);

            controlRenderPanel.Controls.Add(filterManager);
            RestorePreviousSize();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            WinUIGlobalLibrary.AlnevioBusy();
            // Filters are reloaded on every close, whether or not anything changed, with the busy
            // state held for the duration.
            FilterConfigurator.LoadAllFilters();

            if (filterManager.filterUpdated == true)
            {
                SynchronousEvents.OnFilterConfigurationUpdatedEvent();
                DialogResult = DialogResult.OK;
            }

            base.OnFormClosing(e);

            WinUIGlobalLibrary.AlnevioIdle();
        }

        // check if the control key is down
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // The flag is set by any key event with Control held and cleared in OnKeyUp, so Ctrl+R
            // is caught even when R arrives in a later event than Control.
            if (e.Control == true) controlKeyDown = true;

            if (controlKeyDown == true && e.KeyCode == Keys.R)
            {
                if (AlnevioMessageBox.Show("Do you want to reset all filters?\n\nWARNING: All custom filters will be deleted and the standard filters recreated based on default settings.",
                    "Reset Filters", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                {
                    // Delete, recreate and reload run in this order so the loaded set holds only
                    // the freshly created standard filters; OnFormClosing, reached once
                    // DialogResult is set below, reloads them again.
                    FilterConfigurator.DeleteAllFilters();
                    FilterConfigurator.CreateStandardFilters();
                    FilterConfigurator.LoadAllFilters();

                    SynchronousEvents.OnFilterConfigurationUpdatedEvent();

                    AlnevioMessageBox.Show("Custom filters deleted and standard filters reset to default!\n\nThe filter manager will now be closed.",
                        "Reset Filters", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    DialogResult = DialogResult.OK;
                }
            }
        }

        // check if the control key is up
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);

            // Cleared only by a key-up that arrives with Control no longer held.
            if (e.Control == false && controlKeyDown == true) controlKeyDown = false;
        }
    }
}
