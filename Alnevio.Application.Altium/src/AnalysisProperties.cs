/*
 * Builds a fixed grid of named settings and read-only summary labels over the summary's chart
 * panel. PopulateControl fills the settings and labels from a DesignProjectModelObject with the
 * populating flag raised. The three setting controls report only the user's own changes,
 * forwarding the view, the currency or the batch size to the associated AnalysisNavigator. The
 * navigator then updates the model and calls back here, so a change and its refresh follow one
 * path.
 */
#region "Using Directives"
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Alnevio.Platform.Analyser;
using Alnevio.Platform.Cloud;
using Alnevio.Platform.Core;
using Alnevio.Platform.WinUI;
#endregion

namespace Alnevio.Application.Altium
{
    /// <summary>
    /// Summary panel of a parts list analysis: the grid's view, the currency and batch size the
    /// costs are worked out for, and the model's AnalysisSummaryObject (unit and
    /// total cost, coverage, component counts, unit cost against quantity, lifecycle and supplier
    /// source charts). The user's changes go to the model through the associated
    /// AnalysisNavigator, which populates this panel again.
    /// </summary>
    public class AnalysisProperties : AlnevioUserControl
    {
        #region Private Fields
        /// <summary>
        /// Set by the document that hosts both controls.
        /// </summary>
        public AnalysisNavigator associatedAnalysisNavigator;

        /// <summary>
        /// Set while the controls are filled from the model, so that filling them is not taken as a
        /// change made by the user.
        /// </summary>
        bool populating;

        /// <summary>
        /// The model last shown; replaced on every populate.
        /// </summary>
        DesignProjectModelObject designProjectModelObject;

        readonly AlnevioComboBox viewComboBox = new AlnevioComboBox() { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
        readonly AlnevioComboBox currencyComboBox = new AlnevioComboBox() { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill, DisplayMember = "CurrencyName" };
        /// <summary>
        /// The maximum of int.MaxValue keeps the (int) cast in the batch size handler in range.
        /// </summary>
        readonly AlnevioNNumericUpDown batchSizeUpDown = new AlnevioNNumericUpDown() { Minimum = 1, Maximum = int.MaxValue, Dock = DockStyle.Fill };
        readonly Label unitCostLabel = new Label() { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
        readonly Label totalCostLabel = new Label() { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
        readonly Label coverageLabel = new Label() { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
        readonly Label componentsLabel = new Label() { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
        // The summary's charts; its cost, coverage and count fields are hidden from property views
        // and shown in the labels above.
        readonly AtomicObjectProperties<AtomicObject> analysisSummaryPropertiesUI = new AtomicObjectProperties<AtomicObject>(AnalysisSummaryObject.dataSourceRendition, AnalysisSummaryObject.dataSourceValidator);
        #endregion

        #region Constructor
        /// <summary>
        /// The navigator link is not set here, so the handlers check it for null.
        /// </summary>
        public AnalysisProperties()
        {
            // In the form designer nothing is built and no handler is attached.
            if (WinUIGlobalLibrary.InDesignMode()) return;

            BackColor = Color.White;
            TableLayoutPanel settingsPanel = new TableLayoutPanel() { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2 };
            // Setting names get a fixed 80 pixel column and the values take the rest of the width.
            settingsPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80));
            settingsPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            // Each entry fills one row of the two-column table: a caption label, then its control.
            foreach (KeyValuePair<string, Control> setting in new Dictionary<string, Control> { { "View", viewComboBox }, { "Currency", currencyComboBox }, { "Batch Size", batchSizeUpDown },
                { "Unit Cost", unitCostLabel }, { "Total Cost", totalCostLabel }, { "Coverage", coverageLabel }, { "Components", componentsLabel } })
            {
                settingsPanel.Controls.Add(new Label() { Text = setting.Key, TextAlign = ContentAlignment.MiddleLeft, Dock = DockStyle.Fill });
                settingsPanel.Controls.Add(setting.Value);
            }
            // The none and design_update views are left out, so the user can't pick them here.
            viewComboBox.Items.AddRange(Enum.GetValues(typeof(CloudManufacturerComponentAnalysisObject.E_View)).Cast<object>()
                .Where(x => (CloudManufacturerComponentAnalysisObject.E_View)x != CloudManufacturerComponentAnalysisObject.E_View.none && (CloudManufacturerComponentAnalysisObject.E_View)x != CloudManufacturerComponentAnalysisObject.E_View.design_update).ToArray());

            Controls.Add(analysisSummaryPropertiesUI.controlRenderPanel);
            Controls.Add(settingsPanel);

            // Handlers are attached after the lists are filled, so filling them calls no handler.
            viewComboBox.SelectedIndexChanged += viewComboBox_SelectedIndexChanged;
            currencyComboBox.SelectedIndexChanged += currencyComboBox_SelectedIndexChanged;
            batchSizeUpDown.ValueChanged += batchSizeUpDown_ValueChanged;
        }
        #endregion

        #region Populate
        /// <summary>
        /// Shows the model's settings and summary; may be called from any thread.
        /// </summary>
        public void PopulateControlThreadSafe(DesignProjectModelObject designProjectModelObject)
        {
            // BeginInvoke queues the work, so when called off the UI thread this returns before
            // the controls are filled.
            if (InvokeRequired)
                BeginInvoke(AlnevioMethodInvoker.CreateMethodInvoker(() => PopulateControl(designProjectModelObject)));
            else
                PopulateControl(designProjectModelObject);
        }

        void PopulateControl(DesignProjectModelObject initDesignProjectModelObject)
        {
            designProjectModelObject = initDesignProjectModelObject;
            // Setting SelectedItem and Value below raises the change events; the flag stops the
            // handlers from sending these values back to the navigator.
            populating = true;
            try
            {
                ClearPopulateInstruction();
                // Currencies load on the first populate only; if that load fails or finds none,
                // the list stays empty and the next populate tries again.
                if (currencyComboBox.Items.Count == 0)
                    LoadCurrencies();
                if (associatedAnalysisNavigator != null)
                    viewComboBox.SelectedItem = associatedAnalysisNavigator.CurrentView;
                // Matches by acronym because the rate objects in the list and on the model are
                // compared by code; with no active rate or no match the item is null and the
                // handler ignores it.
                currencyComboBox.SelectedItem = currencyComboBox.Items.Cast<AlnevioExchangeRate>().FirstOrDefault(x => designProjectModelObject.ActiveExchangeRate != null && x.Acronym == designProjectModelObject.ActiveExchangeRate.Acronym);
                // A model batch size of 0 or below shows as 1, the control's minimum.
                batchSizeUpDown.Value = Math.Max(designProjectModelObject.BatchSize, 1);
                // The batch size only counts in views that show the supply chain costs.
                batchSizeUpDown.Enabled = designProjectModelObject.AssociatedAnalysisSummaryObject.batchSizeControlEnabled;
                AnalysisSummaryObject analysisSummaryObject = designProjectModelObject.AssociatedAnalysisSummaryObject;
                string currencySymbol = designProjectModelObject.ActiveExchangeRate == null ? string.Empty : SupplyChainLibrary.CurrencySymbol(designProjectModelObject.ActiveExchangeRate.Acronym);
                // Missing values show as zero; a unit cost of 1.23456 reads as the currency symbol
                // followed by 1.2346, as N4 keeps four decimals.
                unitCostLabel.Text = currencySymbol + analysisSummaryObject.UnitCost.GetValueOrDefault().ToString("N4");
                // N2 keeps two decimals and group separators, e.g. 1234.5 reads as 1,234.50 after
                // the symbol.
                totalCostLabel.Text = currencySymbol + analysisSummaryObject.TotalCost.GetValueOrDefault().ToString("N2");
                // Coverage is taken as a percentage already: 87.26 shows as "87.3 %".
                coverageLabel.Text = analysisSummaryObject.Coverage.GetValueOrDefault().ToString("N1") + " %";
                componentsLabel.Text = analysisSummaryObject.UniqueComponents + " unique, " + analysisSummaryObject.TotalComponents + " in total";
                analysisSummaryPropertiesUI.PopulateControlsThreadSafe(new List<AnalysisSummaryObject> { analysisSummaryObject });
            }
            finally
            {
                // Cleared in finally, so a failed populate does not leave the handlers silenced.
                populating = false;
            }
        }

        /// <summary>
        /// The currencies the catalogue quotes prices in; none when it cannot be reached.
        /// </summary>
        void LoadCurrencies()
        {
            try
            {
                // Items are sorted by name, the same member the list displays.
                if (EnumerationLibrary.SupportedCurrencies != null)
                    currencyComboBox.Items.AddRange(EnumerationLibrary.SupportedCurrencies.OrderBy(x => x.CurrencyName).Cast<object>().ToArray());
            }
            catch (Exception e)
            {
                // Reported as a soft exception, so the panel still opens with an empty currency
                // list.
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_ANALYSIS_PANEL_LOADING_CURRENCIES, associatedException = e });
            }
        }
        #endregion

        #region Event Handlers
        void viewComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A null selection and changes made while populating are skipped.
            if (!populating && associatedAnalysisNavigator != null && viewComboBox.SelectedItem != null)
                associatedAnalysisNavigator.CurrentView = (CloudManufacturerComponentAnalysisObject.E_View)viewComboBox.SelectedItem;
        }

        void currencyComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The navigator applies the chosen rate to the model.
            if (!populating && associatedAnalysisNavigator != null && currencyComboBox.SelectedItem != null)
                associatedAnalysisNavigator.SetPreferredCurrency((AlnevioExchangeRate)currencyComboBox.SelectedItem);
        }

        void batchSizeUpDown_ValueChanged(object sender, EventArgs e)
        {
            // Only user edits reach the navigator, which recalculates the costs for the new batch
            // size.
            if (!populating && associatedAnalysisNavigator != null)
                associatedAnalysisNavigator.ProcessUpdatedBatchSize((int)batchSizeUpDown.Value);
        }
        #endregion
    }
}
