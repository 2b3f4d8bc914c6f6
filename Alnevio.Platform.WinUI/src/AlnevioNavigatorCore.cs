/*
 * Hosts the owner navigator's tree list under a header row of title, filter and view controls.
 * After the designer layout is built, the constructor puts the tree list into the panel below the
 * header and sets the title. It also hooks a hover tooltip on the filter label and subscribes to
 * the tree list's column-filter updates. Each update stores the total and visible node counts and
 * then calls UpdateFilterStatus. The two visibility methods show or hide the filter controls and
 * the view controls, each set as one unit.
 */
using Alnevio.Platform.Resources.Properties;
using System;
using System.Windows.Forms;

namespace Alnevio.Platform.WinUI
{
    internal partial class AlnevioNavigatorCore : AlnevioUserControl
    {
        AlnevioNavigator ownerAlnevioNavigator;

        int totalObjectsInTreeListView;
        int totalVisibleObjectsInTreeListView;

        internal AlnevioNavigatorCore(string navigatorTitle, AlnevioNavigator initOwnerAlnevioNavigator)
        {
            InitializeComponent();
            
            // In the designer there is no live owner navigator, so every step below that depends
            // on it is skipped.
            if (WinUIGlobalLibrary.InDesignMode()) return;

            ownerAlnevioNavigator = initOwnerAlnevioNavigator;
            // The tree list belongs to the owner navigator. Placing it in treeListPanel, which
            // fills the grouper below the 30-pixel header, makes it the main content.
            treeListPanel.Controls.Add(ownerAlnevioNavigator.baseTreeList);

            this.navigatorTitleLabel.Text = navigatorTitle;
            activeFilterLabel.MouseHover += new EventHandler(filterStatusLabel_MouseHover);
            ownerAlnevioNavigator.baseTreeList.columnFiltersUpdatedEvent += new AlnevioTreeList.ColumnFiltersUpdatedHandler(ColumnFiltersUpdatedHandler);

            WinUIGlobalLibrary.RegisterWithGlobalHelpControlCache(ownerAlnevioNavigator.baseTreeList);
        }

        public void FilterControlVisibility(bool showNotHide)
        {             
            // The chained assignment gives the combo box, the label and the edit button the same
            // visibility.
            filterSelectionComboBox.Visible = activeFilterLabel.Visible = this.editActiveFilters.Visible = showNotHide;
        }

        public void ViewControlVisibility(bool showNotHide)
        {
            viewSelectionComboBox.Visible = activeViewLabel.Visible  = this.editActiveViews.Visible = showNotHide;
        }

        public void UpdateFilterStatus()
        {
            
        }

        public void filterStatusLabel_MouseHover(object sender, EventArgs e)
        {
            // With no filter configuration there is nothing to summarise, so no tooltip is shown.
            if(ownerAlnevioNavigator.filterConfigurationObject!=null)
            {
                AlnevioNTooltipInfo tooltipInfo = new AlnevioNTooltipInfo(0, true, "<b>Active filter configuration summary</b>", ownerAlnevioNavigator.filterConfigurationObject.GetFilterSummary(true), null);
                Nevron.UI.WinForm.Controls.NTooltipController.Instance.Display((Control)sender, tooltipInfo);
            }            
        }

        /// <summary>
        /// Runs on each column-filter update from the tree list. It keeps the latest counts in
        /// fields so UpdateFilterStatus can read them.
        /// </summary>
        private void ColumnFiltersUpdatedHandler(int totalNodeCount, int visibleNodeCount)
        {
            totalObjectsInTreeListView = totalNodeCount;
            totalVisibleObjectsInTreeListView = visibleNodeCount;
            UpdateFilterStatus();
        }

    }

}
