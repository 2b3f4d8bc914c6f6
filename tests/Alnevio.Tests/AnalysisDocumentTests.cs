/*
 * Drives the plug-in end to end through its registered commands, on a host model with a sample
 * project and a local API service. Each test creates a parts list with the new-list command. It
 * then edits the design file, answers dialogs, runs filters or clicks the context menu, and checks
 * the document as saved and read back. Dialogs are answered by a timer started before the command
 * that opens them. Grid rows are found by their joined designators, and design parts by their
 * Designator text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Alnevio.Application.Altium;
using Alnevio.Platform.Analyser;
using Alnevio.Platform.Cloud;
using Alnevio.Platform.Core;
using Alnevio.Platform.WinUI;
using Altium.StandIn;
using Nevron.GraphicsCore;
using Nevron.UI.WinForm.Controls;
using Xunit;

namespace Alnevio.Tests
{
    /// <summary>
    /// The parts list document through the commands as the plug-in registers them, on a copy of the sample design
    /// with the API server stand-in: created and analysed, filtered, saved and read back, brought up to date with
    /// design changes, and written back to the schematics.
    /// </summary>
    [Collection("Cloud")]
    public class AnalysisDocumentTests
    {
        [Fact]
        public void NewPartsListIsAnalysedFilteredSavedAndImportsDesignChanges()
        {
            // WithPlugin hands each test the host client and the plug-in's server module. Commands
            // run through the host, and their states are asked of the module.
            TestHost.WithPlugin((client, module) =>
            {
                Run("NewAlnevioBOM");
                AlnevioAnalysisDocument document = client.Documents.OfType<AlnevioAnalysisDocument>().Single();
                // Once a list exists the new-list command is disabled, and the import command's
                // caption names the project file.
                Assert.False(State(client, module, "NewAlnevioBOM").Enabled);
                Assert.Equal("Import Changes from alnevio_demo.prjpcb", State(client, module, "ImportChanges").Caption);
                // The model is read from the saved file, so the assertions check what was stored:
                // C1 and C2 share one line with a chosen part, while TP1 has none.
                DesignProjectModelObject model = Saved(client, document);
                Assert.Equal("GRM21BR61E106KA73L", Row(model, "C1, C2").SelectedCloudManufacturerComponentObject.ManufacturerPartNumber);
                Assert.Equal(2, Row(model, "C1, C2").Quantity);
                Assert.Null(Row(model, "TP1").SelectedCloudManufacturerComponentObject);

                Run("NoSolution", "nosolution");
                // Filters are exclusive: running the no-solution filter checks it and unchecks
                // show-all.
                Assert.True(State(client, module, "NoSolution", "nosolution").Checked);
                Assert.False(State(client, module, "ShowAll", "showall").Checked);

                // In the design file: a resistor like R1 added, the test point removed, U3's part number changed.
                XDocument design = XDocument.Load(client.Workspace.FileName);
                List<XElement> parts = design.Descendants("Component").Where(x => x.Element("Designator") != null).ToList();
                // The copy keeps R1's parameters, so R99 groups with R1, while a new UniqueId and
                // designator make it a distinct component.
                XElement copy = new XElement(Part(parts, "R1"));
                copy.SetAttributeValue("UniqueId", "NEWRESAA");
                copy.Element("Designator").SetAttributeValue("Text", "R99");
                Part(parts, "R1").Parent.Add(copy);
                Part(parts, "TP1").Remove();
                Part(parts, "U3").Elements("Parameter").Single(x => (string)x.Attribute("Name") == "Manufacturer Part Number").SetAttributeValue("Text", "LM1117MPX-5.0/NOPB");
                design.Save(client.Workspace.FileName);
                // The edits are saved to the project file before the import so the command sees
                // them.
                Run("ImportChanges");

                model = Saved(client, document);
                // After the import, R99 joins R1's line, TP1's row is gone and U3's part follows
                // its new part number. The untouched C1, C2 line keeps its part.
                Assert.Equal(2, Row(model, "R1, R99").Quantity);
                Assert.DoesNotContain(model.CloudManufacturerComponentAnalysisObjects, x => x.AssociatedICommonPartData.Designators == "TP1");
                Assert.Equal("LM1117MPX-5.0/NOPB", Row(model, "U3").SelectedCloudManufacturerComponentObject.ManufacturerPartNumber);
                Assert.Equal("GRM21BR61E106KA73L", Row(model, "C1, C2").SelectedCloudManufacturerComponentObject.ManufacturerPartNumber);
            });
        }

        [Fact]
        public void DesignUpdateWritesTickedGroupsToEachOfTheirComponentsAndNothingUnticked()
        {
            TestHost.WithPlugin((client, module) =>
            {
                Run("NewAlnevioBOM");
                // In the dialog: the C1, C2 row and "Add Alnevio Category" unticked, then Update.
                bool importEnabledWhileUpdating = true;
                AnswerWithUpdate<DesignUpdateDialog>(dialog =>
                {
                    importEnabledWhileUpdating = State(client, module, "ImportChanges").Enabled;
                    List<AlnevioTreeList> lists = TestHost.Controls(dialog).OfType<AlnevioTreeList>().ToList();
                    // Unticking a row's tree node keeps that line out of the update, and unticking
                    // the option keeps the category parameter from being written.
                    lists.SelectMany(x => x.GetAllObjects<CloudManufacturerComponentAnalysisObject>()).Single(x => x.AssociatedICommonPartData.Designators == "C1, C2").associatedTreeListNode().CheckState = ItemCheckState.Unchecked;
                    lists.SelectMany(x => x.GetAllObjects<GenericObject>()).Single(x => x.Description == "Add Alnevio Category").associatedTreeListNode().CheckState = ItemCheckState.Unchecked;
                });
                // C3 holds a supplier entry from an earlier update with more suppliers.
                List<XElement> parts = client.Workspace.Design.Descendants("Component").Where(x => x.Element("Designator") != null).ToList();
                Part(parts, "C3").Add(new XElement("Parameter", new XAttribute("Name", "Supplier 9"), new XAttribute("Text", "Old")));
                // The timer set up above answers the update dialog while this command waits on it.
                // The parts are the live design elements, so what the update writes can be read
                // from them afterwards without reloading.
                Run("UpdateSchematics");
                Assert.False(importEnabledWhileUpdating);

                // Gives the value of a named parameter on a component, or null when the component
                // has no such parameter.
                Func<string, string, string> parameter = (designator, name) => (string)Part(parts, designator).Elements("Parameter").SingleOrDefault(x => (string)x.Attribute("Name") == name)?.Attribute("Text");
                // The stale supplier entry is gone from C3. C3 and C4 share one line and both get
                // that line's part id, while the unticked C1 and C2 get none.
                Assert.Null(parameter("C3", "Supplier 9"));
                Assert.Equal(new[] { "1009", "1009" }, new[] { parameter("C3", "AlnevioID"), parameter("C4", "AlnevioID") });
                Assert.Equal(new string[] { null, null }, new[] { parameter("C1", "AlnevioID"), parameter("C2", "AlnevioID") });
                // With the category option unticked, no component gains a category parameter.
                Assert.Empty(parts.Where(x => parameter(x.Element("Designator").Attribute("Text").Value, "AlnevioCategory") != null));
            });
        }

        [Fact]
        public void FilterCommandsOfTheMenuAndTheRowSizeToggleActOnAPricedAnalysis()
        {
            TestHost.WithPlugin((client, module) =>
            {
                // Every menu command with a Parameters attribute is a filter, mapped from command
                // name to its parameters.
                Dictionary<string, string> filters = XDocument.Load(Path.Combine(TestHost.Bin, "Alnevio.Menu.xml")).Descendants("Command").Where(x => x.Attribute("Parameters") != null)
                    .ToDictionary(x => (string)x.Attribute("Name"), x => (string)x.Attribute("Parameters"));
                // Before any parts list exists, no filter is enabled and neither is the row-size
                // toggle.
                Assert.DoesNotContain(filters.Concat(new[] { new KeyValuePair<string, string>("ShowDetailedInfo", "") }), x => State(client, module, x.Key, x.Value).Enabled);
                Run("NewAlnevioBOM");
                // Enabling every supported supplier on the saved model and reopening the document
                // gives the grid priced offers to filter on.
                AlnevioAnalysisDocument document = Reopened(client, client.Documents.OfType<AlnevioAnalysisDocument>().Single(), x => x.UpdateEnabledSuppliers(x.SupportedSuppliersNames));
                AlnevioTreeList grid = TestHost.Controls(document.View).OfType<AnalysisNavigator>().Single().baseTreeList;
                Func<string[]> shown = () => grid.GetAllObjects<CloudManufacturerComponentAnalysisObject>().Select(x => x.AssociatedICommonPartData.Designators).ToArray();

                // Each supplier column shows the offer (price, stock) of its supplier, not the list it holds.
                NTreeListNode u2 = Row(grid, "U2").associatedTreeListNode();
                // U2's row has four purchase-detail cells, and none of them shows a collection's
                // type name in place of the offer.
                Assert.Equal(4, u2.SubItems.Cast<NTreeListNodeSubItem>().Count(x => x.GetType().Name == "AlnevioNTreeListNodePurchaseDetailsSubItem"));
                Assert.DoesNotContain(u2.SubItems.Cast<NTreeListNodeSubItem>(), x => Convert.ToString(x.GetValue()).Contains("System.Collections"));

                // The command run is the one checked, with the parameters of the plug-in's menu.
                foreach (KeyValuePair<string, string> filter in filters)
                {
                    Run(filter.Key, filter.Value);
                    // After each filter runs, exactly that command is checked and no other filter
                    // is.
                    Assert.Equal(new[] { filter.Key }, filters.Keys.Where(x => State(client, module, x, filters[x]).Checked));
                    switch (filter.Key)
                    {
                        case "Top5":
                            // The five dearest of the seven priced rows, dearest first.
                            Assert.Equal(new[] { "U2", "U1", "J1", "C1, C2", "C3, C4" }, shown());
                            break;
                        case "Top10":
                        // Only seven rows are priced, so the top 10 and the top 20 both show all
                        // seven.
                        case "Top20":
                            Assert.Equal(7, shown().Length);
                            break;
                        case "NoSolution":
                            // Sorted before comparing, so this filter's row order is not asserted.
                            Assert.Equal(new[] { "D1", "LED1", "TP1", "U3", "Y1" }, shown().OrderBy(x => x));
                            break;
                        default:
                            // Every other filter shows all twelve lines.
                            Assert.Equal(12, shown().Length);
                            break;
                    }
                }

                // Large rows by default; the toggle makes them small, unchecks the command and keeps the choice.
                Assert.True(State(client, module, "ShowDetailedInfo").Checked);
                // Large rows are 128 high and small ones 64. The choice is written to the options
                // file under Use Large Rows.
                Assert.Equal(128, Row(grid, "D1").associatedTreeListNode().PreferredHeight);
                Run("ShowDetailedInfo");
                Assert.False(State(client, module, "ShowDetailedInfo").Checked);
                Assert.Equal(64, Row(grid, "D1").associatedTreeListNode().PreferredHeight);
                Assert.Contains("Use Large Rows=False", File.ReadAllLines(HostSettings.OptionsFile));
            });
        }

        [Fact]
        public void ChangeManufacturerComponentFromTheGridReplacesTheRowsPartAndTheSummary()
        {
            TestHost.WithPlugin((client, module) =>
            {
                Run("NewAlnevioBOM");
                AlnevioAnalysisDocument document = Reopened(client, client.Documents.OfType<AlnevioAnalysisDocument>().Single(), x => x.UpdateEnabledSuppliers(x.SupportedSuppliersNames));
                // The unit cost value is the second label counted from the one captioned Unit
                // Cost, that is, the label just after the caption.
                Func<string> unitCost = () => TestHost.Controls(document.View).OfType<Label>().SkipWhile(x => x.Text != "Unit Cost").ElementAt(1).Text;
                string unitCostBefore = unitCost();
                // In the dialog: the other suggestion, then Update.
                List<string> suggested = null;
                AnswerWithUpdate<ChangeManufacturerComponentDialog>(dialog =>
                {
                    List<CloudManufacturerComponentObject> suggestions = dialog.cloudSearchNavigator.suggestionsTreeList.GetAllObjects<CloudManufacturerComponentObject>();
                    suggested = suggestions.Select(x => x.ManufacturerPartNumber).ToList();
                    // Selecting the second suggestion is the answer; the Update click then
                    // replaces the row's part.
                    suggestions.Single(x => x.ManufacturerPartNumber == "CL21A106KAYNNNE").associatedTreeListNode().Selected = true;
                });
                ContextMenu(document, "C1, C2", "Change Manufacturer Component");

                // The dialog offered the current part first, then the alternative.
                Assert.Equal(new[] { "GRM21BR61E106KA73L", "CL21A106KAYNNNE" }, suggested);
                Assert.Equal("CL21A106KAYNNNE", Row(Saved(client, document), "C1, C2").SelectedCloudManufacturerComponentObject.ManufacturerPartNumber);
                // The summary's unit cost changes with the new part's price.
                Assert.NotEqual(unitCostBefore, unitCost());
                ContextMenu(document, "C1, C2", "View On Web");
                // Every URL the host opened for View On Web has the same part page path.
                Assert.Equal(new[] { "/part/1015" }, client.NavigatedUrls.Select(x => new Uri(x).AbsolutePath).Distinct());
            });
        }

        #region Helpers

        static void Run(string command, string parameters = "")
        {
            // Command names take the plug-in's prefix and a colon, as registered.
            DXP.Utils.RunCommand("Alnevio:" + command, parameters);
        }

        static DXP.CommandState State(HostClient client, DXP.ServerModule module, string command, string parameters = "")
        {
            // State is asked for the focused document's view, or for no view when nothing is
            // focused.
            return module.CommandLauncher.GetCommandState(command, client.FocusedDocument?.View, parameters);
        }

        /// <summary>
        /// The document saved as the host saves it, and read back from its file.
        /// </summary>
        static DesignProjectModelObject Saved(HostClient client, AlnevioAnalysisDocument document)
        {
            // Save must succeed. The model is then loaded from the file, not taken from memory.
            Assert.True(client.SaveDocument(document));
            return DesignProjectModelObject.LoadFromXML(document.FileName);
        }

        static CloudManufacturerComponentAnalysisObject Row(DesignProjectModelObject model, string designators)
        {
            // Single throws unless exactly one row has these designators.
            return model.CloudManufacturerComponentAnalysisObjects.Single(x => x.AssociatedICommonPartData.Designators == designators);
        }

        static CloudManufacturerComponentAnalysisObject Row(AlnevioTreeList grid, string designators)
        {
            return grid.GetAllObjects<CloudManufacturerComponentAnalysisObject>().Single(x => x.AssociatedICommonPartData.Designators == designators);
        }

        /// <summary>
        /// The document closed and opened again from its file, as the host reopens it, once the saved model was changed
        /// through its own API.
        /// </summary>
        static AlnevioAnalysisDocument Reopened(HostClient client, AlnevioAnalysisDocument document, Action<DesignProjectModelObject> change)
        {
            DesignProjectModelObject model = Saved(client, document);
            // The change goes into the loaded copy, which then overwrites the file. Closing and
            // reopening the document by its kind shows the change the way the host does.
            change(model);
            model.Serialise(document.FileName, FileMode.Create);
            client.CloseDocument(document);
            AlnevioAnalysisDocument reopened = (AlnevioAnalysisDocument)client.OpenDocument("SmartParts", document.FileName);
            client.ShowDocument(reopened);
            return reopened;
        }

        /// <summary>
        /// A right click on the row in the analysis grid, then the entry of the context menu the plug-in shows.
        /// </summary>
        static void ContextMenu(AlnevioAnalysisDocument document, string designators, string entry)
        {
            AnalysisNavigator navigator = TestHost.Controls(document.View).OfType<AnalysisNavigator>().Single();
            // The header hit test lays the rows out.
            navigator.baseTreeList.HeaderHitTest(new NPoint());
            Rectangle bounds = Row(navigator.baseTreeList, designators).associatedTreeListNode().ViewBounds.ToRectangle();
            // OnMouseUp is protected, so it is called through reflection with a right click 5
            // pixels into the row at half its height.
            typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(navigator.baseTreeList, new object[] { new MouseEventArgs(MouseButtons.Right, 1, bounds.X + 5, bounds.Y + bounds.Height / 2, 0) });
            // The menu and its strip are private fields read by name. The strip is closed, and its
            // entry is then clicked by text.
            NContextMenu menu = (NContextMenu)typeof(AnalysisNavigator).GetField("analysisNavigatorContextMenu", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(navigator);
            ContextMenuStrip strip = (ContextMenuStrip)typeof(NContextMenu).GetField("menuStrip", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(menu);
            strip.Close();
            strip.Items.OfType<ToolStripMenuItem>().Single(x => x.Text == entry).PerformClick();
        }

        static XElement Part(List<XElement> parts, string designator)
        {
            return parts.Single(x => (string)x.Element("Designator").Attribute("Text") == designator);
        }

        /// <summary>
        /// Once a dialog of the type shows: the answer given to it, then its Update button.
        /// </summary>
        static void AnswerWithUpdate<T>(Action<T> answer) where T : Form
        {
            // A Windows Forms timer ticks on the UI thread, so it keeps firing while a command
            // shows its dialog modally and can reach the dialog from there.
            Timer timer = new Timer { Interval = 500 };
            timer.Tick += (sender, e) =>
            {
                // Ticks before the dialog is visible do nothing. The first tick that finds it
                // stops the timer, so the answer is given once.
                T dialog = System.Windows.Forms.Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible);
                if (dialog == null)
                {
                    return;
                }
                timer.Stop();
                answer(dialog);
                // Exactly one button on the dialog must read Update.
                TestHost.Controls(dialog).OfType<Button>().Single(x => x.Text == "Update").PerformClick();
            };
            timer.Start();
        }

        #endregion
    }
}
