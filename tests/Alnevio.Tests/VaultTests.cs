/*
 * Builds design project models and vault models in memory, marks the model's components up against
 * the vault through DesignProjectLibrary, then checks the vault action each group gets, which
 * lines are released together, category folder reuse and generated part numbers.
 * AutoPartNumberGeneration is tested on formulas alone and on a marked-up model.
 * AlnevioPreferences and AlnevioMessageBox are process-wide state, so the dialog test puts back
 * what it changed in a finally block, and the numbering tests set the formula before relying on
 * it. The xUnit collection "Cloud" keeps these tests from running in parallel with the other
 * classes in that collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Alnevio.Application.Altium;
using Alnevio.Platform.Analyser;
using Alnevio.Platform.Core;
using Alnevio.Platform.WinUI;
using Altium.Sdk.DxpAppServer;
using Xunit;
using E_ProcessingErrors = Alnevio.Application.Altium.AutoPartNumberGeneration.E_ProcessingErrors;
using VaultAction = Alnevio.Platform.Analyser.AlnevioVaultObject.E_VaultItemActionType;

namespace Alnevio.Tests
{
    /// <summary>
    /// Altium application rules of the vault update: part numbers (HRIDs) from the formula and the formula's errors, the HRID
    /// configuration dialog of the options page, and the decision per grouped component (add, update, relink).
    /// </summary>
    [Collection("Cloud")]
    public class VaultTests
    {
        /// <summary>
        /// A project model whose components carry the design parameter AlnevioID.
        /// </summary>
        static DesignProjectModelObject Model()
        {
            DesignProjectModelObject model = new DesignProjectModelObject();
            // Registers AlnevioID as a data source, so every component built on this model carries
            // an AlnevioID attribute. Component looks that attribute up with First, which throws
            // without this registration.
            ComponentObject.ConfigureDataSources(model.DataSourceRenditionValidatorPairCO, null, new List<string>() { ComponentObject.PARAMETER_ALNEVIO_ID });
            return model;
        }

        static ComponentObject Component(DesignProjectModelObject model, string designator, string description, string alnevioId, string itemGuid = "", string hrid = "")
        {
            ComponentObject component = new ComponentObject(model.DataSourceRenditionValidatorPairCO, "", itemGuid, "", "U" + designator, new List<string>(), description, designator);
            // The AlnevioID value is what markup matches against vault revision parameters; an
            // empty value, as for U5, ends in failed_invalid_alnevio_id.
            component.attributeData.First(x => x.attributeFriendlyName == ComponentObject.PARAMETER_ALNEVIO_ID).current = alnevioId;
            // A non-empty HRID lets markup match a component to a vault item by part number when
            // no item GUID links them.
            component.ItemHRID = hrid;
            model.componentObjects.Add(component);
            return component;
        }

        static VaultItem Item(VaultModelObject vault, string hrid, string alnevioId = null)
        {
            VaultItem item = new VaultItem(hrid, "component", "folder", "", "", true);
            VaultItemRevision revision = new VaultItemRevision(true) { ItemHRID = hrid, RevisionID = 1, Released = true };
            // The AlnevioID parameter is added only when given, so markup can match the item by id
            // (CMP-00000002 carries 1002) and the other items only by GUID or HRID.
            if (alnevioId != null)
            {
                revision.RevisionParameters.Add(new VaultItemRevisionParameter() { HRID = ComponentObject.PARAMETER_ALNEVIO_ID, ParameterValue = alnevioId });
            }
            item.Revisions.Add(revision);
            vault.AddVaultFolderItem(new VaultFolder("Components", "", true), item);
            return item;
        }

        [Fact]
        public void FormulaGivesPartNumbersFromConstantsCountersAndComponentAttributes()
        {
            DesignProjectModelObject model = Model();
            ComponentObject resistor = Component(model, "R1", "Resistor", "1001");
            AutoPartNumberGeneration generation = new AutoPartNumberGeneration(model);

            // s5000 starts the counter at 5000 and n8 pads it to 8 digits, giving 00005000. In the
            // next formula s42:n3 gives 042 between the constant texts, and the upper-case
            // keywords show that tags are read case-insensitively, with no padding when n is
            // absent.
            Assert.Equal("00005000", generation.ProcessFormula("{autoinc:s5000:n8}", null));
            Assert.Equal("PN-042-X", generation.ProcessFormula("PN-{autodec:s42:n3}-X", null));
            Assert.Equal("7", generation.ProcessFormula("{AUTOINC:S7}", null));
            // For the description "Resistor", uc:f3 takes the first three characters in upper case
            // (RES) and l3:lc the last three in lower case (tor); alnevioid reads the component's
            // attribute (1001).
            Assert.Equal("RES-1001-tor", generation.ProcessFormula("{Description:uc:f3}-{alnevioid}-{Description:l3:lc}", resistor));
            Assert.Empty(generation.allProcessingErrors);
        }

        [Fact]
        public void EachFormulaErrorIsReportedWithItsMessageAndClearedByTheNextFormula()
        {
            AutoPartNumberGeneration generation = new AutoPartNumberGeneration(Model());
            Dictionary<string, E_ProcessingErrors> formulas = new Dictionary<string, E_ProcessingErrors>()
            {
                { "CMP-{autoinc", E_ProcessingErrors.ERROR_START_TAG_WITHOUT_END },
                { "{autoinc{s1}}", E_ProcessingErrors.ERROR_START_TAG_UNEXPECTED },
                { "autoinc}", E_ProcessingErrors.ERROR_END_TAG_UNEXPECTED },
                { "{serial}", E_ProcessingErrors.ERROR_TAG_WITH_INVALID_CONTENT },
                { "{autoinc:uc}", E_ProcessingErrors.ERROR_TAG_WITH_MALFORMED_CONTENT },
                { "{autoinc:n8}", E_ProcessingErrors.ERROR_TAG_WITH_MALFORMED_CONTENT },
                { "{Description:f0}", E_ProcessingErrors.ERROR_INVALID_FIRST_X },
                { "{Description:l100}", E_ProcessingErrors.ERROR_INVALID_LAST_X },
                { "{autoinc:s0}", E_ProcessingErrors.ERROR_INVALID_START_X },
                { "{autoinc:s1:n0}", E_ProcessingErrors.ERROR_INVALID_NORMALISE_X },
            };

            // One generator is reused across all formulas, so each check also shows that a
            // formula's error is found even after earlier failed formulas, and that every error
            // code has a message.
            foreach (KeyValuePair<string, E_ProcessingErrors> formula in formulas)
            {
                generation.ProcessFormula(formula.Key, null);
                Assert.True(generation.allProcessingErrors.Contains(formula.Value), formula.Key);
                Assert.False(string.IsNullOrEmpty(generation.errorCodeMessageMapping[formula.Value]));
            }

            // A valid formula empties allProcessingErrors, so the list holds only the last
            // formula's errors.
            generation.ProcessFormula("CMP{autoinc:s1}", null);
            Assert.Empty(generation.allProcessingErrors);
        }

        /// <summary>
        /// The options page's "vault HRID configuration": OK with an invalid formula names the error and keeps the
        /// dialog and the stored formula; OK with a valid one stores it, which the next vault update then uses.
        /// </summary>
        [Fact]
        public void ConfigurationDialogStoresOnlyAValidFormulaWhichTheNextPartNumberFollows()
        {
            List<string> messages = new List<string>();
            // The handler stands in for the message box: it records each text and answers OK, so
            // the test can count what the dialog reported.
            AlnevioMessageBox.alnevioMessageBoxHandler = (text, caption, buttons, icon) => { messages.Add(text); return DialogResult.OK; };
            AlnevioMessageBox.EnableDialogs();
            AlnevioPreferences.VaultComponentHRIDFormula = "{autoinc:s5000:n8}";
            try
            {
                using (VaultConfigurationDialog dialog = new VaultConfigurationDialog(new DesignProjectModelObject()))
                {
                    TextBox formula = (TextBox)dialog.Controls.Find("formulaTextBox", true).Single();
                    // The OK handler is non-public, so it is invoked by reflection with a null
                    // sender.
                    MethodInfo ok = typeof(VaultConfigurationDialog).GetMethod("updateButton_Click", BindingFlags.Instance | BindingFlags.NonPublic);
                    Assert.Equal("{autoinc:s5000:n8}", formula.Text);

                    // s0 is an invalid start value: one message naming the start keyword, and the
                    // stored formula stays as it was.
                    formula.Text = "P{autoinc:s0}";
                    ok.Invoke(dialog, new object[] { null, EventArgs.Empty });
                    Assert.Contains("Invalid value following 's' (start) keyword", Assert.Single(messages));
                    Assert.Equal("{autoinc:s5000:n8}", AlnevioPreferences.VaultComponentHRIDFormula);

                    // A valid formula is stored with no further message.
                    formula.Text = "P{autoinc:s41:n4}";
                    ok.Invoke(dialog, new object[] { null, EventArgs.Empty });
                    Assert.Single(messages);
                    Assert.Equal("P{autoinc:s41:n4}", AlnevioPreferences.VaultComponentHRIDFormula);
                }

                // Worked example: with the stored formula P{autoinc:s41:n4} and the CMP- prefix
                // the first candidate is CMP-P0041, which the vault holds; CMP-P0042 is in the
                // list of numbers already taken, so the result is CMP-P0043.
                VaultModelObject vault = new VaultModelObject();
                Item(vault, "CMP-P0041");
                string hrid = string.Empty;
                new AutoPartNumberGeneration().GenerateNewHRID(vault, ref hrid, new List<string>() { "CMP-P0042" }, AutoPartNumberGeneration.VAULT_COMPONENT_HRID_PREFIX);
                Assert.Equal("CMP-P0043", hrid);
            }
            finally
            {
                // Puts back the handler, the dialog switch and the default formula, so later tests
                // see the usual settings.
                AlnevioMessageBox.alnevioMessageBoxHandler = null;
                AlnevioMessageBox.DisableDialogs();
                AlnevioPreferences.VaultComponentHRIDFormula = "{autoinc:s5000:n8}";
            }
        }

        /// <summary>
        /// Components marked up with the vault: by item GUID nothing to do, by Alnevio ID relink, by HRID a new
        /// revision, unmatched a new item; a new symbol makes a new revision; disabled sync holds back only vault changes.
        /// </summary>
        [Fact]
        public void MarkupDecidesPerComponentWhatIsAddedUpdatedAndRelinked()
        {
            DesignProjectModelObject model = Model();
            VaultModelObject vault = new VaultModelObject();
            VaultItem known = Item(vault, "CMP-00000001");
            Item(vault, "CMP-00000002", "1002");
            Item(vault, "CMP-00005000");

            // U1 is linked to the vault item by GUID. U2 matches CMP-00000002 only by AlnevioID
            // 1002, U3 matches only by HRID, U4 matches nothing, and U5 has no id.
            Component(model, "U1", "In vault", "1001", known.GUID);
            Component(model, "U2", "In vault by id", "1002");
            Component(model, "U3", "In vault by HRID", "1003", "", "CMP-00005000");
            Component(model, "U4", "New", "1004");
            Component(model, "U5", "No id", "");
            // U6 shares U1's id and GUID but adds a symbol (hash h1), which turns its group's
            // action into a new revision.
            ComponentObject newSymbol = Component(model, "U6", "New symbol", "1001", known.GUID);
            newSymbol.symbolObjects.Add(new SymbolObject("", "", "", "OPAMP") { LibraryFileHash = "h1" });

            new DesignProjectLibrary().MarkupWithVaultModel(model, vault, false, true);
            // ToDictionary throws on duplicate keys, so each description here must form its own
            // group.
            Dictionary<string, GroupedComponentObject> groups = model.UniqueComponentObjects.ToDictionary(x => x.Description);

            Assert.Equal(VaultAction.no_action, groups["In vault"].DetermineVaultAction());
            Assert.Equal(VaultAction.sync_links_with_design, groups["In vault by id"].DetermineVaultAction());
            Assert.Equal("CMP-00000002", groups["In vault by id"].ItemHRID);
            Assert.Equal(VaultAction.create_new_revision, groups["In vault by HRID"].DetermineVaultAction());
            Assert.Equal(VaultAction.create_new_item, groups["New"].DetermineVaultAction());
            Assert.Equal(VaultAction.failed_invalid_alnevio_id, groups["No id"].DetermineVaultAction());
            Assert.Equal(VaultAction.create_new_revision, groups["New symbol"].DetermineVaultAction());

            // Disabling sync on the groups turns the new item into sync_disabled_by_user but
            // leaves the relink (sync_links_with_design) untouched. The flag set on the group
            // reaches its component's syncToVaultEnabled.
            groups["New"].SyncToVaultEnabled = false;
            groups["In vault by id"].SyncToVaultEnabled = false;
            Assert.Equal(VaultAction.sync_disabled_by_user, groups["New"].DetermineVaultAction());
            Assert.Equal(VaultAction.sync_links_with_design, groups["In vault by id"].DetermineVaultAction());
            Assert.False(model.componentObjects.Single(x => x.Description == "New").syncToVaultEnabled);
        }

        /// <summary>
        /// Two lines of one part (same Alnevio ID, another symbol) are released as one vault component with both lines'
        /// symbols; an unrelated new component gets none of them.
        /// </summary>
        [Fact]
        public void LinesOfOnePartAreReleasedTogetherUnderTheirOwnComponent()
        {
            DesignProjectModelObject model = Model();
            // U2 and U3 share AlnevioID 1005 but U3 has a symbol with hash h2; U1 is unrelated.
            Component(model, "U1", "New", "1004");
            Component(model, "U2", "Op amp", "1005");
            Component(model, "U3", "Op amp, other symbol", "1005").symbolObjects.Add(new SymbolObject("", "", "", "OPAMP") { LibraryFileHash = "h2" });

            new DesignProjectLibrary().MarkupWithVaultModel(model, new VaultModelObject(), true, true);
            model.CreateGroupedComponentObjectsUpdatePrivateVault();

            // Two vault update objects come out for three lines: 1005's carries h2, and 1004 gets
            // no symbols.
            Assert.Equal(2, model.VaultUpdateComponentObjects.Count);
            Assert.Empty(model.VaultUpdateComponentObjects.Single(x => x.AlnevioID == "1004").VaultSymbols);
            Assert.Contains(model.VaultUpdateComponentObjects.Single(x => x.AlnevioID == "1005").VaultSymbols, x => x.LibraryFileHash == "h2");
        }

        /// <summary>
        /// A category folder is reused only under its own parent; a top-level folder is found wherever the vault holds it.
        /// </summary>
        [Fact]
        public void CategoryFoldersAreReusedOnlyUnderTheirOwnParent()
        {
            VaultModelObject vault = new VaultModelObject();
            // The Components root has no parent. A "Res" folder already exists, but under another
            // parent (OTHER).
            VaultFolder components = new VaultFolder("Components", "CAEF4CC2-E317-11DF-B822-12313F0024A2", true) { ParentFolderGUID = "" };
            VaultFolder elsewhere = new VaultFolder("Res", "", true) { ParentFolderGUID = "OTHER" };
            vault.AddVaultFolder(components);
            vault.AddVaultFolder(elsewhere);
            ScriptCommandAddFolder command = null;

            // Asking for "Res" under Components does not reuse the folder under OTHER; a folder is
            // made whose parent is the Components GUID.
            VaultFolder category = new VaultModel().CreateCategoryFolders("Res", components, vault, ref command, new VaultScript().AddCommandGroup("Create Folders"));
            Assert.NotSame(elsewhere, category);
            Assert.Equal(components.GUID, category.ParentFolderGUID);
            // A new VaultFolder object with the same name and GUID is resolved to the instance the
            // vault already holds.
            Assert.Same(components, new VaultModel().GetFolder("Components", new VaultFolder("Components", "CAEF4CC2-E317-11DF-B822-12313F0024A2", true), vault, ref command, new VaultScript().AddCommandGroup("Create Folders")));
        }

        /// <summary>
        /// New part numbers skip the numbers the vault holds and those given to other components; components in the
        /// vault keep the vault's; a new symbol gets its own number series.
        /// </summary>
        [Fact]
        public void NewComponentsAndSymbolsGetFreePartNumbers()
        {
            // The vault holds CMP-00000001 (linked to U1) and CMP-00005000. With the formula
            // starting at 5000, 5000 is taken, so the two new components get 5001 and 5002 in
            // model order.
            DesignProjectModelObject model = Model();
            VaultModelObject vault = new VaultModelObject();
            VaultItem known = Item(vault, "CMP-00000001");
            Item(vault, "CMP-00005000");
            ComponentObject inVault = Component(model, "U1", "In vault", "1001", known.GUID);
            inVault.symbolObjects.Add(new SymbolObject("", "", "", "OPAMP") { LibraryFileHash = "h1" });
            Component(model, "U2", "New", "1002");
            Component(model, "U3", "Also new", "1003");
            AlnevioPreferences.VaultComponentHRIDFormula = "{autoinc:s5000:n8}";

            new DesignProjectLibrary().MarkupWithVaultModel(model, vault, true, true);
            model.CreateGroupedComponentObjectsUpdatePrivateVault();
            // Numbering runs after markup and grouping, because it works on the grouped components
            // and the distinct symbols.
            new AutoPartNumberGeneration(model).GenerateNewHRIDs(model, vault);

            Dictionary<string, GroupedComponentObject> groups = model.UniqueComponentObjects.ToDictionary(x => x.Description);
            Assert.Equal("CMP-00000001", groups["In vault"].ItemHRID);
            Assert.Equal("CMP-00005001", groups["New"].ItemHRID);
            Assert.Equal("CMP-00005002", groups["Also new"].ItemHRID);
            // The group's new HRID is also written back to the component it groups.
            Assert.Equal("CMP-00005002", model.componentObjects.Single(x => x.Description == "Also new").ItemHRID);
            // The symbol series is separate: no SYM item exists in the vault, so the one new
            // symbol gets the formula's start, SYM-00005000.
            Assert.Equal("SYM-00005000", model.DistinctSymbolObjects.Single().ItemHRID);
        }
    }
}
