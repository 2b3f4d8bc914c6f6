#region "Using Directives"
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using Alnevio.Platform.Analyser;
using Alnevio.Platform.Core;
using Alnevio.Platform.WinUI;
using CSharpPlugin;
#endregion

namespace Alnevio.Application.Altium
{
    /// <summary>
    /// The "SmartParts" parts list document of a project. It owns the project's design model: the
    /// schematic components grouped into parts list rows, analysed against the catalogue, shown in
    /// an AnalysisNavigator with an AnalysisProperties summary, and saved to the document's file.
    /// Its work runs on the host's thread, one task at a time: while a task runs FSMIsBusy is true
    /// and the commands are disabled, and a command that returns has finished its work.
    /// </summary>
    public class AlnevioAnalysisDocument : DXP.ServerDocument
    {
        #region Private Libraries
        readonly DesignProjectLibrary designProjectLibrary = new DesignProjectLibrary();
        readonly AnalyserAPILibrary analyserAPILibrary = new AnalyserAPILibrary();
        readonly AnalyserLibrary analyserLibrary = new AnalyserLibrary(false);
        readonly VaultModel vaultModel = new VaultModel();
        readonly VaultSynchronisation vaultSynchronisation = new VaultSynchronisation();
        #endregion

        #region Private Fields
        DesignProjectModelObject designProjectModelObject;
        readonly AnalysisNavigator analysisNavigator = new AnalysisNavigator();
        readonly AnalysisProperties analysisProperties = new AnalysisProperties();
        #endregion

        #region Finite State Machine
        /// <summary>
        /// The task a document is doing; idle when none.
        /// </summary>
        enum E_FSMState { idle, analysing, updating_design, synchronising_vault }

        /// <summary>
        /// One state for all documents: the host and the schematic documents serve one task at a
        /// time.
        /// </summary>
        static E_FSMState fsmState = E_FSMState.idle;

        public static bool FSMIsBusy
        {
            get { return fsmState != E_FSMState.idle; }
        }

        /// <summary>
        /// Runs the task in the given state and returns to idle when it ends, even when it fails.
        /// Nothing runs while another task is running.
        /// </summary>
        void ExecuteInState(E_FSMState state, Action task)
        {
            if (FSMIsBusy)
                return;
            fsmState = state;
            try
            {
                task();
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_DURING_FSM_EXECUTION, associatedException = e, associatedValue = state.ToString() });
            }
            finally
            {
                WinUIGlobalLibrary.AlnevioIdle();
                fsmState = E_FSMState.idle;
            }
        }
        #endregion

        #region Constructor
        public AlnevioAnalysisDocument(PluginServerModule argModule, string argKind, string argFileName)
            : base(argModule, argKind, argFileName)
        {
            analysisNavigator.associatedAnalysisProperties = analysisProperties;
            analysisProperties.associatedAnalysisNavigator = analysisNavigator;
        }
        #endregion

        #region Document
        /// <summary>
        /// The view: the analysis grid, with the summary on its right. A document with no model yet
        /// (a new one, or a file that could not be read) analyses the design now; a loaded one
        /// shows its saved analysis, brought up to date with the design first when the preferences
        /// ask for it.
        /// </summary>
        public override DXP.ServerDocumentView CreateView()
        {
            DXP.ServerDocumentView view = new DXP.ServerDocumentView(this);
            try
            {
                analysisNavigator.Dock = DockStyle.Fill;
                analysisProperties.Dock = DockStyle.Right;
                analysisProperties.Width = 340;
                view.Controls.Add(analysisNavigator);
                view.Controls.Add(new Splitter() { Dock = DockStyle.Right });
                view.Controls.Add(analysisProperties);

                if (designProjectModelObject == null || AlnevioPreferences.SyncAnalysisStatusOnOpen)
                    ExecuteIncrementalAnalysis();
                else
                    analysisNavigator.PopulateAnalysisResults(designProjectModelObject);
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_CREATING_ANALYSIS_DOCUMENT, associatedException = e });
            }
            return view;
        }

        /// <summary>
        /// Reads the saved model from the document's file. When it cannot be read the document
        /// stays without a model and analyses the design again.
        /// </summary>
        public override bool DoFileLoad()
        {
            DesignProjectModelObject loadedDesignProjectModelObject = DesignProjectModelObject.LoadFromXML(FileName);
            if (loadedDesignProjectModelObject != null)
            {
                loadedDesignProjectModelObject.associatedFileName = FileName;
                AttachModel(loadedDesignProjectModelObject);
            }
            return loadedDesignProjectModelObject != null;
        }

        /// <summary>
        /// Writes the model to the document's file; Serialise clears the model's modified mark
        /// only when the file was written.
        /// </summary>
        public override bool DoFileSave()
        {
            if (designProjectModelObject == null)
                return false;
            designProjectModelObject.Serialise(FileName, FileMode.Create);
            return !designProjectModelObject.IsModified;
        }

        /// <summary>
        /// Any change to the model marks the document modified, so the host saves it with the
        /// project.
        /// </summary>
        void AttachModel(DesignProjectModelObject newDesignProjectModelObject)
        {
            designProjectModelObject = newDesignProjectModelObject;
            designProjectModelObject.OnModelModifiedEvent = () => SetModified(true);
        }
        #endregion

        #region Analysis
        /// <summary>
        /// Reads the design into the model and analyses what has no analysis yet: on the first run
        /// the model is created and every row is analysed; later runs take in the components added,
        /// removed or changed since, dropping the analysis of changed rows, and analyse only those.
        /// </summary>
        public void ExecuteIncrementalAnalysis()
        {
            ExecuteInState(E_FSMState.analysing, () =>
            {
                analysisProperties.UnpopulatedInstructionLabel = "Analysing the design...";
                analysisProperties.ShowPopulateInstruction();
                WinUIGlobalLibrary.AlnevioBusy();
                bool incrementalMode = designProjectModelObject != null;
                if (incrementalMode)
                {
                    designProjectLibrary.UpdateDesignProjectObjectModel(designProjectModelObject, FileName, true);
                }
                else
                {
                    DesignProjectModelObject newDesignProjectModelObject = new DesignProjectModelObject(FileName);
                    designProjectLibrary.CreateDesignProjectObjectModel(newDesignProjectModelObject, FileName);
                    AttachModel(newDesignProjectModelObject);
                    SetModified(true);
                }

                List<GroupedComponentObject> pendingGroupedComponentObjects = designProjectModelObject.GetUniqueComponentObjectsPendingAnalysis();
                if (pendingGroupedComponentObjects.Count > 0 && analyserAPILibrary.SendBOMToAnalyser(CreateBOMData(pendingGroupedComponentObjects)) && analyserAPILibrary.GetBOMData())
                {
                    analyserLibrary.MarkupWithAnalysisModel(designProjectModelObject, analyserAPILibrary, incrementalMode);
                }
                // Rows the analyser left out (or all of them, when it could not be reached) keep
                // the part their AlnevioID names.
                analyserLibrary.MarkupWithOmittedAnalysisComponents(designProjectModelObject);
                analyserLibrary.CheckForAlnevioIDsOnSelectedManufacturerComponents(designProjectModelObject);
                analyserLibrary.GetCompleteDataForSelectedManufacturerComponents(designProjectModelObject, incrementalMode);

                analysisProperties.ClearPopulateInstruction();
                analysisNavigator.PopulateAnalysisResults(designProjectModelObject);
            });
        }

        /// <summary>
        /// The BOM sent to the analyser: one row per group, identified by the group's unique
        /// reference (which MarkupWithAnalysisModel matches the results with), with its
        /// designators, quantity, description, footprint and design parameters as columns.
        /// </summary>
        string CreateBOMData(List<GroupedComponentObject> groupedComponentObjects)
        {
            List<string> columnNames = new List<string> { "UniqueIdentifier", "Designator", "Quantity", "Description", "Footprint" };
            return new XElement("Bom", groupedComponentObjects.Select(x => new XElement("Row",
                new XAttribute(columnNames[0], x.UniqueReference.ToStringEx()),
                new XAttribute(columnNames[1], x.Designators.ToStringEx()),
                new XAttribute(columnNames[2], x.Quantity.ToStringEx()),
                new XAttribute(columnNames[3], x.Description.ToStringEx()),
                new XAttribute(columnNames[4], string.Join(", ", x.Footprints.Select(y => y.FootprintName))),
                designProjectModelObject.AllDesignParameterNames.Where(y => !columnNames.Contains(y, StringComparer.OrdinalIgnoreCase))
                    .Select(y => new XAttribute(XmlConvert.EncodeLocalName(y), x.GetParametricParameterValueFromName(designProjectModelObject.DataSourceRenditionValidatorPairCO, y)))))).ToString();
        }
        #endregion

        #region Design and Vault Updates
        /// <summary>
        /// Writes the chosen parts' data into the schematic components once the user confirms what
        /// to write, then reads the design back so the model holds what was written.
        /// </summary>
        public void ExecuteDesignUpdate()
        {
            ExecuteInState(E_FSMState.updating_design, () =>
            {
                if (designProjectModelObject == null)
                    return;
                DesignUpdateDialog designUpdateDialog = new DesignUpdateDialog();
                if (designUpdateDialog.Initialise(designProjectModelObject, false) && designUpdateDialog.ShowDialog() == DialogResult.OK)
                {
                    WinUIGlobalLibrary.AlnevioBusy();
                    designProjectLibrary.SynchroniseModelToDesign(designProjectModelObject, FileName, DesignProjectLibrary.E_SyncAction.sync_model_to_design);
                    designProjectLibrary.UpdateDesignProjectObjectModel(designProjectModelObject, FileName, false);
                    analysisNavigator.PopulateAnalysisResults(designProjectModelObject);
                }
            });
        }

        /// <summary>
        /// Releases the design's components, symbols and footprints to the private vault: the
        /// library files are extracted and hashed, the model is matched with the vault's items and
        /// new part numbers are made for what the vault lacks; once the user confirms, the vault is
        /// updated, matched again, and the design is linked to the items.
        /// </summary>
        public void ExecuteVaultSync()
        {
            ExecuteInState(E_FSMState.synchronising_vault, () =>
            {
                if (designProjectModelObject == null || !VaultGlobal.PrivateVaultConnector.IsVaultConnectedAttemptConnect(true))
                    return;
                WinUIGlobalLibrary.AlnevioBusy();
                VaultModelObject vaultModelObject = vaultModel.CreateVaultObjectModel();
                // Each placed symbol and footprint is exported on its own when the project's
                // integrated library cannot be built.
                if (!ECADLibrary.ExtractLibraryFromProject(designProjectModelObject))
                {
                    ECADLibrary.ExtractSymbols(designProjectModelObject);
                    ECADLibrary.ExtractFootprints(designProjectModelObject);
                }
                designProjectLibrary.MarkupWithVaultModel(designProjectModelObject, vaultModelObject, true, true);
                designProjectModelObject.CreateGroupedComponentObjectsUpdatePrivateVault();
                new AutoPartNumberGeneration(designProjectModelObject).GenerateNewHRIDs(designProjectModelObject, vaultModelObject);
                WinUIGlobalLibrary.AlnevioIdle();

                VaultUpdateDialog vaultUpdateDialog = new VaultUpdateDialog();
                if (vaultUpdateDialog.Initialise(designProjectModelObject, vaultModelObject, false) && vaultUpdateDialog.ShowDialog() == DialogResult.OK)
                {
                    WinUIGlobalLibrary.AlnevioBusy();
                    if (vaultSynchronisation.SynchroniseDesignToPrivateVault(designProjectModelObject, vaultModelObject))
                    {
                        // The items just released are found by their AlnevioID and library file
                        // hash parameters, so the design can be linked to them; their AlnevioID
                        // mappings go to the API server (the search indexes).
                        vaultModelObject = vaultModel.CreateVaultObjectModel();
                        vaultSynchronisation.SynchronisePrivateVaultToAlnevioIDMappings(vaultModelObject);
                        designProjectLibrary.MarkupWithVaultModel(designProjectModelObject, vaultModelObject, false, true);
                        designProjectLibrary.SynchroniseModelToDesign(designProjectModelObject, FileName, DesignProjectLibrary.E_SyncAction.sync_vault);
                    }
                    analysisNavigator.PopulateAnalysisResults(designProjectModelObject);
                }
            });
        }
        #endregion

        #region Analysis Results View
        /// <summary>
        /// Shows all rows (null), the given number of cheapest ("price") or those without a
        /// solution ("nosolution").
        /// </summary>
        public void ConfigureAnalysisResultsFilter(string resultFilter, int? resultLimit)
        {
            analysisNavigator.ConfigureAnalysisResultsFilter(resultFilter, resultLimit);
            analysisNavigator.PopulateAnalysisResults();
        }

        /// <summary>
        /// "showall", or the filter name followed by its limit, e.g. "price5".
        /// </summary>
        public string GetActiveResultsFilter()
        {
            return analysisNavigator.GetActiveResultsFilter();
        }

        public void ToggleMoreOrLess()
        {
            analysisNavigator.ToggleMoreOrLess();
        }
        #endregion
    }
}
