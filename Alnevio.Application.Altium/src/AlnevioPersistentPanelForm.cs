using System;
using System.Windows.Forms;

namespace Alnevio.Application.Altium
{
    /// <summary>
    /// The persistent "Alnevio Search" panel: one CloudSearchNavigator filling the form. Its layout
    /// (details beside or below the results) and the details height are kept in the preferences.
    /// </summary>
    public class AlnevioPersistentPanelForm : DXP.ServerPanelForm
    {
        internal readonly CloudSearchNavigator cloudSearchNavigator;

        public AlnevioPersistentPanelForm()
        {
            // The vault GUIDs must be known before the favourites are populated.
            ConfigureVaultSettings();

            cloudSearchNavigator = new CloudSearchNavigator();
            cloudSearchNavigator.Dock = DockStyle.Fill;

            // Set before the navigator's Load, which restores the saved layout through them.
            cloudSearchNavigator.ConfigurePanelLayoutHandlers(GetPanelLayoutConfiguration, SetPanelLayoutConfiguration, PanelSplitterMoved);

            Controls.Add(cloudSearchNavigator);
            cloudSearchNavigator.InitialiseVisuals();
        }

        /// <summary>
        /// The private vault can change while the panel lives (options page), so the GUIDs are
        /// taken again each time the panel is shown.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible) { ConfigureVaultSettings(); }
        }

        private static void ConfigureVaultSettings()
        {
            CloudSearchNavigator.ConfigureVaultSettings(VaultGlobal.GetContentVaultGUID(), VaultGlobal.GetPrivateVaultGUID());
        }

        #region Panel layout event handlers

        private bool GetPanelLayoutConfiguration()
        {
            return AlnevioPreferences.ArrangeSearchPanelsVertically;
        }

        /// <summary>
        /// Saves straight away, as the change component dialog does.
        /// </summary>
        private void SetPanelLayoutConfiguration(bool arrangeVertically)
        {
            AlnevioPreferences.ArrangeSearchPanelsVertically = arrangeVertically;

            AlnevioPreferences.Save();
        }

        /// <summary>
        /// Keeps the details height (read by InitialiseVisuals) while the details sit below the results.
        /// </summary>
        private void PanelSplitterMoved(object sender, SplitterEventArgs e)
        {
            if (cloudSearchNavigator.componentDetailsPanel.Dock == DockStyle.Bottom)
            {
                AlnevioPreferences.SearchPeripheralPanelHeight = cloudSearchNavigator.componentDetailsPanel.Height;
            }
        }

        #endregion Panel layout event handlers
    }
}
