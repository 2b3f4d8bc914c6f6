#region References
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;

using Alnevio.Platform.Core;
using Alnevio.Platform.WinUI;
using Alnevio.Platform.Analyser;
#endregion

namespace Alnevio.Application.Altium
{
    /// <summary>
    /// Editor of the formula that gives new vault components their part number (HRID), with a preview of the next
    /// part number and the formula's errors, both from AutoPartNumberGeneration.ProcessFormula as the user types.
    /// </summary>
    public class VaultConfiguration : AlnevioUserControl
    {
        #region Constructor

        /// <summary>
        /// The project's components give the attribute tags the formula may use (none for an empty project) and
        /// the first component gives their values in the preview.
        /// </summary>
        public VaultConfiguration(DesignProjectModelObject initDesignProjectModelObject)
        {
            designProjectModelObject = initDesignProjectModelObject ?? new DesignProjectModelObject();
            autoPartNumberGeneration = new AutoPartNumberGeneration(designProjectModelObject);

            InitializeComponent();

            List<string> attributeNames = designProjectModelObject.DynamicDataSourceRenditionCO.Select(x => x.friendlyAttributeName).Except(AlnevioVaultObject.dataSourceRendition.Select(x => x.friendlyAttributeName)).ToList();
            helpLabel.Text = string.Join(Environment.NewLine, "Text outside braces is copied; each tag in braces gives a value:", "{autoinc:s<start>:n<digits>} or {autodec:s<start>:n<digits>}: a counter, zero-padded to the digits",
                "{<text attribute>:uc|lc:f<first>|l<last>}: the attribute's text, upper/lower case, its first/last characters", "{<number attribute>:n<digits>}: the attribute's number, zero-padded") + Environment.NewLine + "Attributes: " + (attributeNames.Count > 0 ? string.Join(", ", attributeNames) : "none (no project components)");

            formulaTextBox.TextChanged += (sender, e) => ProcessFormula();
            formulaTextBox.Text = AlnevioPreferences.VaultComponentHRIDFormula;
            ProcessFormula();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Stores the formula in the preferences; an invalid formula is refused with its errors and nothing is stored.
        /// </summary>
        public bool SaveChanges()
        {
            try
            {
                List<string> errors = ProcessFormula();
                if (errors.Count > 0)
                {
                    AlnevioMessageBox.Show("The part number formula is invalid:\n\n" + string.Join("\n", errors), "Invalid Part Number Formula", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                AlnevioPreferences.VaultComponentHRIDFormula = formulaTextBox.Text.Trim();
                return true;
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_AUTO_GEN_VAULT_COMPONENT_PART_NUMBERS, associatedException = e });
            }

            return false;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Processes the typed formula, shows the part number it gives (with the component prefix) or its errors,
        /// and returns the error messages.
        /// </summary>
        private List<string> ProcessFormula()
        {
            string partNumber = autoPartNumberGeneration.ProcessFormula(formulaTextBox.Text.Trim(), designProjectModelObject.componentObjects.FirstOrDefault());
            List<string> errors = autoPartNumberGeneration.allProcessingErrors.Select(x => autoPartNumberGeneration.errorCodeMessageMapping[x]).ToList();

            previewValueLabel.Text = errors.Count == 0 ? AutoPartNumberGeneration.VAULT_COMPONENT_HRID_PREFIX + partNumber : "-";
            errorsLabel.Text = string.Join(Environment.NewLine, errors);
            return errors;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            formulaGrouper = new NGrouper() { Dock = DockStyle.Fill, BackColor = Color.White, Padding = new Padding(10) };
            formulaGrouper.HeaderItem.Text = "Component Part Number (HRID) Formula";
            formulaGrouper.FooterItem.Visible = false;
            formulaGrouper.HeaderItem.Style.FontInfo = new Nevron.UI.NThemeFontInfo("Tahoma", 8.25F, Nevron.GraphicsCore.FontStyleEx.Bold);

            TableLayoutPanel layoutPanel = new TableLayoutPanel() { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 4 };
            layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150));
            layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));

            formulaTextBox = new TextBox() { Name = "formulaTextBox", Dock = DockStyle.Fill };
            previewValueLabel = new Label() { AutoSize = true, Font = new Font("Tahoma", 8.25F, FontStyle.Bold) };
            errorsLabel = new Label() { AutoSize = true, ForeColor = Color.Red };
            helpLabel = new Label() { AutoSize = true, ForeColor = Color.DimGray, MaximumSize = new Size(700, 0) };

            layoutPanel.Controls.Add(new Label() { Text = "Formula", AutoSize = true }, 0, 0);
            layoutPanel.Controls.Add(formulaTextBox, 1, 0);
            layoutPanel.Controls.Add(new Label() { Text = "Next part number", AutoSize = true }, 0, 1);
            layoutPanel.Controls.Add(previewValueLabel, 1, 1);
            layoutPanel.Controls.Add(new Label() { Text = "Errors", AutoSize = true }, 0, 2);
            layoutPanel.Controls.Add(errorsLabel, 1, 2);
            layoutPanel.Controls.Add(helpLabel, 1, 3);

            formulaGrouper.Controls.Add(layoutPanel);
            Controls.Add(formulaGrouper);

            BackColor = Color.White;
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            Name = "VaultConfiguration";
            Size = new Size(800, 300);
        }

        #endregion

        #region Data

        private readonly DesignProjectModelObject designProjectModelObject;
        private readonly AutoPartNumberGeneration autoPartNumberGeneration;

        private System.ComponentModel.IContainer components = null;
        private NGrouper formulaGrouper;
        private TextBox formulaTextBox;
        private Label previewValueLabel;
        private Label errorsLabel;
        private Label helpLabel;

        #endregion
    }
}
