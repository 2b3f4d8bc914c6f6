namespace Alnevio.Platform.Analyser
{
    // System Namespace Dependancies
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.IO;
    using System.Xml.Serialization;
    // Alnevio Namespace Dependancies
    using Alnevio.Platform.Cloud;
    using Alnevio.Platform.Core;

    /// <summary>
    /// A class used to store generic Design Project Data.
    /// </summary>
    public class DesignProjectModelObject : CommonPartModelObject, ICommonPartModel
    {
        [XmlElement("DesignSyncDescription")]
        public bool designSyncDescription = false;
        [XmlArray("ComponentObjects")]
        [XmlArrayItem("ComponentObject")]
        public List<ComponentObject> componentObjects = new List<ComponentObject>();

        [XmlArray("DesignSyncParametricParameterNames")]
        [XmlArrayItem("DesignSyncParametricParameterName")]
        public List<string> designSyncParametricParameterNames = new List<string>();

        [XmlArray("DesignSyncSuppliers")]
        [XmlArrayItem("DesignSyncSupplier")]
        public List<string> designSyncSuppliers = new List<string>();

        [XmlElement("DesignSyncAlnevioID")]
        public bool designSyncAlnevioID = true;
        [XmlElement("DesignSyncAlnevioCategory")]
        public bool designSyncAlnevioCategory = true;
        [XmlElement("DesignSyncManufacturerPart")]
        public bool designSyncManufacturerPart = true;
        [XmlElement("DesignSyncPreferredSupplier")]
        public bool designSyncPreferredSupplier = true;

        [XmlArray("VaultSyncParametricParameterNames")]
        [XmlArrayItem("VaultSyncParametricParameterName")]
        public List<string> vaultSyncParametricParameterNames = new List<string>();
        [XmlElement("VaultSyncManufacturerPartAsComment")]
        public bool vaultSyncManufacturerPartAsComment = true;
        [XmlElement("VaultSyncDescription")]
        public bool vaultSyncDescription = true;
        [XmlElement("VaultCreateFoldersFromCategories")]
        public bool vaultCreateFoldersFromCategories = true;

        // Supporting Code
        /// <summary>
        /// Class Constructor.
        /// </summary>
        public DesignProjectModelObject()
        {
            // Each object kind gets its own base rendition/validator pair. LoadFromXML later adds
            // the project-specific data sources to these pairs.
            dataSourceRenditionValidatorPairCMCAO = CloudManufacturerComponentAnalysisObject.CreateBaseDataSourceRenditionValidationPair();
            dataSourceRenditionValidatorPairSCOO = SupplyChainOptionsObject.CreateBaseDataSourceRenditionValidationPair();
            dataSourceRenditionValidatorPairCO = ComponentObject.CreateBaseDataSourceRenditionValidationPair();
        }

        /// <summary>
        /// Class Constructor.
        /// </summary>
        /// <param name="initAssociatedFileName">Text specifying the associated filename for the Analyser Project Model Object.</param>
        public DesignProjectModelObject(string initAssociatedFileName)
            : this()
        {
            // The associated file name is not serialised, so it must be set again after loading.
            associatedFileName = initAssociatedFileName;
        }

        /// <summary>
        /// Filename which this object is associated with.
        /// </summary>
        [XmlIgnore]
        public string associatedFileName = string.Empty;

        private List<GroupedComponentObject> uniqueComponentObjects = new List<GroupedComponentObject>();
        private List<GroupedComponentObject> vaultUpdateComponentObjects = new List<GroupedComponentObject>();
        private List<SymbolObject> distinctSymbolObjects = new List<SymbolObject>();
        private List<FootprintObject> distinctFootprintObjects = new List<FootprintObject>();

        [XmlIgnore]
        public List<GroupedComponentObject> UniqueComponentObjects
        {
            get { return this.uniqueComponentObjects; }
        }

        [XmlIgnore]
        public List<GroupedComponentObject> VaultUpdateComponentObjects
        {
            get { return this.vaultUpdateComponentObjects; }
        }

        [XmlIgnore]
        public List<SymbolObject> DistinctSymbolObjects
        {
            get { return this.distinctSymbolObjects; }
        }

        [XmlIgnore]
        public List<SymbolObject> AllSymbolObjects
        {
            get
            {
                List<SymbolObject> allSymbolObjects = new List<SymbolObject>();
                // This list is rebuilt on every get and may hold the same symbol more than once.
                // DistinctSymbolObjects holds the de-duplicated set.
                this.componentObjects.ForEach(x => allSymbolObjects.AddRange(x.Symbols));
                return allSymbolObjects;
            }
        }

        [XmlIgnore]
        public List<FootprintObject> DistinctFootprintObjects
        {
            get { return this.distinctFootprintObjects; }
        }

        [XmlIgnore]
        public List<FootprintObject> AllFootprintObjects
        {
            get
            {
                List<FootprintObject> allFootprintObjects = new List<FootprintObject>();
                // This list is rebuilt on every get and may hold duplicates.
                // DistinctFootprintObjects holds the de-duplicated set.
                this.componentObjects.ForEach(x => allFootprintObjects.AddRange(x.Footprints));
                return allFootprintObjects;
            }
        }

        [XmlIgnore]
        public override List<ICommonPartData> PartObjects
        {
            get
            {
                List<ICommonPartData> commonPartData = new List<ICommonPartData>();
                // A new list is returned on each get, so adding to it does not change
                // componentObjects.
                this.componentObjects.ForEach(x => commonPartData.Add(x));
                return commonPartData;
            }
        }

        [XmlIgnore]
        public override List<ICommonPartData> UniquePartObjects
        {
            get
            {
                List<ICommonPartData> commonPartData = new List<ICommonPartData>();
                // A new list of the grouped objects is returned on each get. Adding to it does not
                // change the underlying list.
                this.UniqueComponentObjects.ForEach(x => commonPartData.Add(x));
                return commonPartData;
            }
        }

        /// <summary>
        /// Serialises myself to an XML text file.
        /// </summary>
        public void Serialise(string fileName, FileMode fileMode = FileMode.Create)
        {
            try
            {
                // build serializer
                Type fileType = this.GetType();
                // Extra types are passed to the serializer so that derived instances held in the
                // lists can be written.
                Type[] extraTypes = new Type[2] { typeof(ComponentObject), typeof(CloudManufacturerComponentAnalysisObject) };
                XmlSerializer serial = new XmlSerializer(fileType, extraTypes);
                // serialise to file
                bool append = (fileMode == FileMode.Append);
                // Any mode other than FileMode.Append, the default included, overwrites the file.
                // Appending to a file that already holds a document leaves two root elements.
                using (StreamWriter sw = new StreamWriter(fileName, append, System.Text.Encoding.UTF8))
                {
                    serial.Serialize(sw, this);
                    sw.Close();
                }
                // The modified flag is cleared only after a successful write. On failure it stays
                // set, and the exception is reported as a soft exception rather than rethrown.
                this.IsModified = false;
            }
            catch (Exception exception)
            {
                // Store and Report
                ExceptionData exceptionData = new ExceptionData();
                exceptionData.exceptionCode = ExceptionCode.EXCEPTION_SERIALISING_DESIGN_OBJECT_MODEL;
                exceptionData.associatedException = exception;
                ExceptionHandler.ReportSoftException(exceptionData);
            }
        }

        /// <summary>
        /// De-serialises myself from an XML text file.
        /// </summary>
        public static DesignProjectModelObject LoadFromXML(string fileName)
        {
            // Attempt to create an object from the data read from the specified XML file
            DesignProjectModelObject designProjectModelObject = null;
            try
            {
                if (File.Exists(fileName))
                {
                    // Create the filestream and de-serialise the required data.
                    XmlSerializer designProjectModelObjectSerializer = new XmlSerializer(typeof(DesignProjectModelObject));
                    // The file is opened with read sharing, so other readers can have it open at
                    // the same time.
                    using (FileStream streamReader = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        designProjectModelObject = (DesignProjectModelObject)designProjectModelObjectSerializer.Deserialize(streamReader);
                        streamReader.Close();
                    }
                    // At this point, we need to iniitialise a few data sources.
                    if (designProjectModelObject != null)
                    {
                        // CloudManufacturerComponentAnalysisObjects
                        CloudManufacturerComponentAnalysisObject.ConfigureDesignDataSources(designProjectModelObject.dataSourceRenditionValidatorPairCMCAO, designProjectModelObject.AllDesignParameterNamesAndKeys("cmcao_DesignParam"));
                        // Parametric attributes are registered under their own key prefix,
                        // separate from the design parameters, so the two sets do not collide in
                        // the same rendition/validator pair.
                        CloudManufacturerComponentAnalysisObject.ConfigureParamtericDataSources(designProjectModelObject.dataSourceRenditionValidatorPairCMCAO, designProjectModelObject.NormalisedParametricParameterNamesAndKeys("cmcao_ParamtericParam"));
                        CloudManufacturerComponentAnalysisObject.ConfigureSupplierDataSources(designProjectModelObject.dataSourceRenditionValidatorPairCMCAO, designProjectModelObject.SupportedSuppliersNamesAndKeys("cmcao_SupplyChainParam"));
                        // SupplyChainOptionObjects
                        SupplyChainOptionsObject.ConfigureSupplierDataSources(designProjectModelObject.dataSourceRenditionValidatorPairSCOO, designProjectModelObject.SupportedSuppliersNamesAndKeys("cmcao_SupplyChainParam"));
                        // ComponentObjects
                        ComponentObject.ConfigureDataSources(designProjectModelObject.dataSourceRenditionValidatorPairCO, designProjectModelObject.AllDesignParameterNamesAndKeys("co_ParametricParam"));
                        // Create the Grouped Comonent Objects, and Create the Analysis Objects
                        // Load the UniqueComponentObjects
                        designProjectModelObject.CreateGroupedComponentObjectsUpdateAnalysisObjects();
                        // Reference the GroupedDesComponentObjects with the CloudManufacturerComponentAnalysisObject.
                        designProjectModelObject.CloudManufacturerComponentAnalysisObjects.ForEach(x =>
                        {
                            // Analysis objects are matched to groups by the group's
                            // UniqueReference against the stored SchUniqueID. Object references
                            // are not restored by deserialisation, so this key is the only link.
                            // No match leaves a null group.
                            GroupedComponentObject associatedGroupedComponenentObject = designProjectModelObject.UniqueComponentObjects.Find(y => y.UniqueReference == x.SchUniqueID);
                            x.associatedICommonPartModel = designProjectModelObject;
                            x.AssociatedICommonPartData = associatedGroupedComponenentObject;
                            x.ConfigureAlternateDataSources(designProjectModelObject.DynamicDataSourceRenditionCMCAO, designProjectModelObject.DynamicDataSourceValidatorCMCAO);
                            x.ConfigureAdditionalComparisonAttributes();
                        });
                        // Remove anyAnalysisObjects without an associated parent data object.
                        designProjectModelObject.CloudManufacturerComponentAnalysisObjects.RemoveIfExists(designProjectModelObject.CloudManufacturerComponentAnalysisObjects.Where(x => x.associatedGroupedDesComponentObject == null).ToList());

                        // Reference the ComponentObject with an relevant data source from the DesignProjectModelObject level.
                        designProjectModelObject.componentObjects.ForEach(x =>
                        {
                            x.ConfigureAlternateDataSources(designProjectModelObject.DynamicDataSourceRenditionCO, designProjectModelObject.DynamicDataSourceValidatorCO);
                        });
                        // Reference the SupplyChainOptionsObject with an relevant data source from the DesignProjectModelObject level.
                        designProjectModelObject.CloudManufacturerComponentAnalysisObjects.ForEach(x =>
                        {
                            // Only components that carry a supply chain options object are wired.
                            // Components without one are left untouched.
                            x.cloudManufacturerComponentObjects.Where(y => y.supplyChainOptionsObject != null).ToList().ForEach(z =>
                            {
                                z.supplyChainOptionsObject.ConfigureAlternateDataSources(designProjectModelObject.DynamicDataSourceRenditionSCOO, designProjectModelObject.DynamicDataSourceValidatorSCOO);
                                // Supply chain info objects are restored first, so the following
                                // calls that walk GetSupplyChainInfoObjects see the restored set
                                // rather than an empty one.
                                z.supplyChainOptionsObject.RestoreSupplyChainInfoObjects();
                                z.supplyChainOptionsObject.LinkExternalUpdateEvent(x);
                                z.supplyChainOptionsObject.LinkSuspendUpdateEvents(x);
                                // Back-links to the owning options object and the summary events
                                // are not stored in the XML, so they are rebuilt for every info
                                // object.
                                z.supplyChainOptionsObject.GetSupplyChainInfoObjects().ForEach(a => a.associatedPurchaseOptionsObject = z.supplyChainOptionsObject);
                                z.supplyChainOptionsObject.GetSupplyChainInfoObjects().ForEach(a => a.LinkExternalUpdateEvent(designProjectModelObject.AssociatedAnalysisSummaryObject));
                                z.supplyChainOptionsObject.GetSupplyChainInfoObjects().ForEach(a => designProjectModelObject.AssociatedAnalysisSummaryObject.LinkSuspendUpdateEvents(a));
                            });
                        });
                        // Update the selected Cloud Manufacturer Components.
                        designProjectModelObject.CloudManufacturerComponentAnalysisObjects.Where(x => x.selectedCloudManufacturerComponentObject != null).ToList().ForEach(y =>
                        {
                            y.UpdateAssociatedCloudManufacturerComponentObject(y.cloudManufacturerComponentObjects.Find(z => z.ComponentID == y.selectedCloudManufacturerComponentObject.ComponentID));
                        });
                        // Restore the enabled status of the Supply Chain Info Objects.
                        designProjectModelObject.ConfigureSupplyChainInfoObjectsEnabledStatus();
                        // Restore the EnumerationLibrary from the Package Object.
                        EnumerationLibrary.InitialiseFromDesignProjectModel(designProjectModelObject.ActiveExchangeRate);
                        // Restore the Optimum Supplier Options.
                        designProjectModelObject.GetAllActiveSupplyChainOptionsObjects().ForEach(x => x.ConfigureOptimumSupplyChainOption());
                    }
                }
            }
            catch (Exception exception)
            {
                // Store and Report
                ExceptionData exceptionData = new ExceptionData();
                exceptionData.exceptionCode = ExceptionCode.EXCEPTION_CREATING_DESIGN_OBJECT_MODEL_FROM_XML;
                exceptionData.associatedException = exception;
                ExceptionHandler.ReportSoftException(exceptionData);
            }
            return designProjectModelObject;
        }

        /// <summary>
        /// Initialises the DesignProjectModelObject with a batch size, a preferred currency and the enabled suppliers.
        /// </summary>
        public void Initialise(int defaultBatchSize, string preferredCurrency, List<string> supplierConfiguration)
        {
            this.BatchSize = defaultBatchSize;
            if (EnumerationLibrary.SupportedCurrencies != null)
            {
                // Attempt to locate the preferred currency exchange rate object.
                this.ExchangeRate = EnumerationLibrary.SupportedCurrencies.Find(x => x.Acronym == preferredCurrency);
            }
            // Enable suppliers.
            this.EnabledSuppliers.Clear();
            designSyncSuppliers.Clear();
            // A null configuration enables every supported supplier. An empty list enables none.
            if (supplierConfiguration == null)
            {
                // By Default, all suppliers are enabled.
                this.EnabledSuppliers.AddRange(this.SupportedSuppliersNames);
                designSyncSuppliers.AddRange(this.EnabledSuppliers);
            }
            else
            {
                this.EnabledSuppliers.AddRange(supplierConfiguration);
                // The design sync supplier list is always reset to match the enabled suppliers.
                designSyncSuppliers.AddRange(this.EnabledSuppliers);
            }
        }
        /// <summary>
        /// This method returns the GroupedComponentObject which encapsulates an input ComponentObjects.
        /// </summary>
        /// <param name="componentObject">A Component Object</param>
        /// <returns>Returns a GroupedComponentObject.</returns>
        public GroupedComponentObject GetGroupedComponentObjectFromComponentObject(ComponentObject componentObject)
        {
            GroupedComponentObject groupedComponentObject = null;
            if (this.uniqueComponentObjects != null)
            {
                // A component that belongs to no group returns null.
                groupedComponentObject = this.uniqueComponentObjects.Find(x => x.associatedComponentObjects.Contains(componentObject));
            }
            return groupedComponentObject;
        }

        /// <summary>
        /// This method updates the UniqueComponentObjects
        /// </summary>
        public void CreateGroupedComponentObjectsUpdateAnalysisObjects(bool removeNonMatchingAnalysisObjects = false)
        {
            // Generate a list of compatible objects
            List<GroupedComponentObject> newUniqueGroupedComponentObjects = GroupedComponentObject.CreateGroupedDesComponentObjects(this.dataSourceRenditionValidatorPairCO, this.componentObjects);

            // Attempt to associate said data with the CloudManufacturerComponentAnalysisObjects in the system.
            // Additionally, items must be updated where they have changed with respect to the updated data. 
            List<CloudManufacturerComponentAnalysisObject> redundantAnalysisObjects = new List<CloudManufacturerComponentAnalysisObject>();
            if (this.uniqueComponentObjects != null)
            {
                foreach (GroupedComponentObject newGroupedComponentObject in newUniqueGroupedComponentObjects)
                    {
                    GroupedComponentObject existingGroupedDesComponentObject = this.uniqueComponentObjects.Find(x => x.UniqueReference == newGroupedComponentObject.UniqueReference);
                    if (existingGroupedDesComponentObject != null)
                    {
                        // The analysis object is found by reference equality with the old group,
                        // so this must run before uniqueComponentObjects is replaced.
                        CloudManufacturerComponentAnalysisObject existingAnalysisObject = this.CloudManufacturerComponentAnalysisObjects.Find(x => x.AssociatedICommonPartData == existingGroupedDesComponentObject);
                        if (existingAnalysisObject != null)
                        {
                            if (removeNonMatchingAnalysisObjects == true)
                            {
                                if (existingAnalysisObject.AssociatedICommonPartData != null)
                                {
                                    // A changed hash or a changed quantity marks the analysis as
                                    // stale. For example, a group whose quantity goes from 4 to 5
                                    // loses its analysis when removal is requested.
                                    if (existingAnalysisObject.AssociatedICommonPartData.ComponentHash != newGroupedComponentObject.ComponentHash || existingAnalysisObject.AssociatedICommonPartData.Quantity.Value != newGroupedComponentObject.Quantity.Value)
                                    {
                                        // This analysis object will be erased, as a better match could not be found in the system.
                                        redundantAnalysisObjects.Add(existingAnalysisObject);
                                    }
                                }
                            }
                            // The analysis object is moved onto the new group even when it has
                            // been marked redundant. This keeps its link valid until it is removed
                            // below.
                            existingAnalysisObject.AssociatedICommonPartData = newGroupedComponentObject;
                        }
                    }
                }
            }

            // Analyse the AnalysisObjects to determine hash code matches and remove weak links.
            if (removeNonMatchingAnalysisObjects == true)
            {
                if (redundantAnalysisObjects.Count > 0)
                {
                    this.CloudManufacturerComponentAnalysisObjects.RemoveIfExists(redundantAnalysisObjects);
                }
                // Analysis objects still pointing at a group that is absent from the new grouping
                // are removed as orphans.
                List<CloudManufacturerComponentAnalysisObject> missingParentLinkAnalysisObjects = this.CloudManufacturerComponentAnalysisObjects.Where(x => x.associatedGroupedDesComponentObject != null).Where(x => newUniqueGroupedComponentObjects.Contains(x.associatedGroupedDesComponentObject) == false).ToList();
                this.CloudManufacturerComponentAnalysisObjects.RemoveIfExists(missingParentLinkAnalysisObjects);

                // Analysis objects with no group at all are removed last, after the two passes
                // above.
                this.CloudManufacturerComponentAnalysisObjects.RemoveIfExists(this.CloudManufacturerComponentAnalysisObjects.Where(x => x.associatedGroupedDesComponentObject == null).ToList());
            }

            // At this point, the UniqueDesCommonPatObjectData is fully up to date.
            this.uniqueComponentObjects = newUniqueGroupedComponentObjects;

            // Create a Distinct List of the Symbol Objects to allow a better set of Symbol Objects for printing and document building.
            this.distinctSymbolObjects.Clear();
            List<SymbolObject> allSymbolObjects = new List<SymbolObject>();
            this.UniqueComponentObjects.ForEach(x => allSymbolObjects.AddRange(x.Symbols));
            foreach (SymbolObject symbolObject in allSymbolObjects)
            {
                // A symbol is kept if no earlier symbol has the same ItemHRID. Symbols with an
                // empty ItemHRID are always kept, because an empty ID cannot identify a duplicate.
                if (distinctSymbolObjects.Any(x => x.ItemHRID == symbolObject.ItemHRID) == false |symbolObject.ItemHRID.ToStringEx() == string.Empty)
                {
                    distinctSymbolObjects.Add(symbolObject);
                }
            }

            // Create a Distinct List of the Footprint Objects to allow a better set of Footprint Objects for printing and document building.
            this.distinctFootprintObjects.Clear();
            List<FootprintObject> allFootprintObjects = new List<FootprintObject>();
            this.UniqueComponentObjects.ForEach(x => allFootprintObjects.AddRange(x.Footprints));
            foreach (FootprintObject footprintObject in allFootprintObjects)
            {
                // Same rule as for symbols: the first footprint per ItemHRID is kept, and every
                // footprint with an empty ItemHRID is kept.
                if (distinctFootprintObjects.Any(x => x.ItemHRID == footprintObject.ItemHRID) == false | footprintObject.ItemHRID.ToStringEx() == string.Empty)
                {
                    distinctFootprintObjects.Add(footprintObject);
                }
            }
        }

        /// <summary>
        /// This method updates the VaultUpdateComponentObjects
        /// </summary>
        public void CreateGroupedComponentObjectsUpdatePrivateVault()
        {
            // Clear out the vault update objects, and re-populate.
            this.vaultUpdateComponentObjects.Clear();
            foreach (GroupedComponentObject groupedDesComponentObject in this.UniqueComponentObjects)
            {
                // First, check to see if there is already a component object with the same Alnevio ID.
                if (groupedDesComponentObject.AlnevioID != string.Empty && this.vaultUpdateComponentObjects.Any(x => x.AlnevioID == groupedDesComponentObject.AlnevioID))
                {
                    // The merge target is looked up by AlnevioID, matching the check above.
                    GroupedComponentObject vaultUpdateComponentObject = this.vaultUpdateComponentObjects.Find(x => x.AlnevioID == groupedDesComponentObject.AlnevioID);
                    vaultUpdateComponentObject.VaultSymbols.AddRange(groupedDesComponentObject.Symbols.Where(x => vaultUpdateComponentObject.VaultSymbols.Any(y => y.LibraryFileHash == x.LibraryFileHash) == false));
                    vaultUpdateComponentObject.VaultFootprints.AddRange(groupedDesComponentObject.Footprints.Where(x => vaultUpdateComponentObject.VaultFootprints.Any(y => y.LibraryFileHash == x.LibraryFileHash) == false));
                }
                else
                {
                    // The first group for an ID has its vault lists reset from its own symbols and
                    // footprints, so repeated calls do not accumulate entries.
                    groupedDesComponentObject.VaultSymbols.Clear();
                    groupedDesComponentObject.VaultSymbols.AddRange(groupedDesComponentObject.Symbols);
                    groupedDesComponentObject.VaultFootprints.Clear();
                    groupedDesComponentObject.VaultFootprints.AddRange(groupedDesComponentObject.Footprints);
                    this.vaultUpdateComponentObjects.Add(groupedDesComponentObject);
                }
            }
        }

        /// <summary>
        /// This method finds a suitable GroupedDesComponentObject given the specified AlnevioVault Objects, or returns null if not found.
        /// </summary>
        public GroupedComponentObject GetVaultParentComponentObject(AlnevioVaultObject vaultObject)
        {
            // Declarations
            GroupedComponentObject groupedDesComponentObject = null;

            // Objects that derive from neither SymbolObject nor FootprintObject give null.
            if (vaultObject.GetType().IsTypeDerivedFromType(typeof(SymbolObject)))
            {
                groupedDesComponentObject = this.GetVaultParentComponentObject((SymbolObject)vaultObject);
            }
            else if (vaultObject.GetType().IsTypeDerivedFromType(typeof(FootprintObject)))
            {
                groupedDesComponentObject = this.GetVaultParentComponentObject((FootprintObject)vaultObject);
            }

            // Return
            return groupedDesComponentObject;
        }

        /// <summary>
        /// This method finds a suitable GroupedDesComponentObject given the specified Symbol, or returns null if not found.
        /// </summary>
        public GroupedComponentObject GetVaultParentComponentObject(SymbolObject symbolObject)
        {
            // Declarations
            GroupedComponentObject groupedDesComponentObject = null;

            // Every entry is scanned and the last match is returned. The search covers only the
            // vault update list, so CreateGroupedComponentObjectsUpdatePrivateVault must have run
            // first.
            foreach (GroupedComponentObject searchGroupedDesComponentObject in this.vaultUpdateComponentObjects)
            {
                if (searchGroupedDesComponentObject.VaultSymbols.Contains(symbolObject) == true)
                {
                    groupedDesComponentObject = searchGroupedDesComponentObject;
                }
            }

            // Return
            return groupedDesComponentObject;
        }

        /// <summary>
        /// This method finds a suitable GroupedDesComponentObject given the specified Footprint, or returns null if not found.
        /// </summary>
        public GroupedComponentObject GetVaultParentComponentObject(FootprintObject footprintObject)
        {
            // Declarations
            GroupedComponentObject groupedDesComponentObject = null;

            foreach (GroupedComponentObject searchGroupedDesComponentObject in this.vaultUpdateComponentObjects)
            {
                if (searchGroupedDesComponentObject.VaultFootprints.Contains(footprintObject) == true)
                {
                    groupedDesComponentObject = searchGroupedDesComponentObject;
                }
            }

            // Return
            return groupedDesComponentObject;
        }

        /// <summary>
        /// This method takes a prefix and searches the available supplier records for corresponding information. The first available attribute data encountered is used as a basis.
        /// </summary>
        /// <param name="attributeNamePrefix">A string containing the prefix of the attribute.</param>
        /// <returns>A dictionary mapping the attributeName to attrivuteFriendlyName.</returns>
        protected override Dictionary<string, string> ExtractAttributeDetailsFromAttributeData(string attributeNamePrefix)
        {
            // Only the first analysis object is inspected, and only if it has an attribute
            // containing the prefix. Otherwise the first component object is used. The prefix is
            // matched anywhere in the name, not only at the start.
            if (this.CloudManufacturerComponentAnalysisObjects.Count > 0 && this.CloudManufacturerComponentAnalysisObjects.First().attributeData.Any(x => x.attributeName.Contains(attributeNamePrefix)))
            {
                // ToDictionary throws if the same attribute name appears twice in that object's
                // data.
                return this.CloudManufacturerComponentAnalysisObjects.First().attributeData.Where(x => x.attributeName.Contains(attributeNamePrefix)).ToDictionary(x => x.attributeName, y => y.attributeFriendlyName);
            }
            else if (this.componentObjects.Count > 0 && this.componentObjects.First().attributeData.Any(x => x.attributeName.Contains(attributeNamePrefix)))
            {
                return this.componentObjects.First().attributeData.Where(x => x.attributeName.Contains(attributeNamePrefix)).ToDictionary(x => x.attributeName, y => y.attributeFriendlyName);
            }
            return new Dictionary<string, string>();
        }

        /// <summary>
        /// This method creates a copy of the GroupedComponentObjects, removing items which are being compared.
        /// </summary>
        /// <returns>A list of GroupedComponentObjects</returns>
        public List<GroupedComponentObject> GetUniqueComponentObjectsPendingAnalysis()
        {
            List<GroupedComponentObject> remainingGroupedComponentObjects = new List<GroupedComponentObject>();
            remainingGroupedComponentObjects.AddRange(this.uniqueComponentObjects);
            // Groups already held by an analysis object are removed, so the result is the set of
            // groups that still lack an analysis. The source list is not changed.
            remainingGroupedComponentObjects.RemoveIfExists(this.CloudManufacturerComponentAnalysisObjects.Select(x => x.associatedGroupedDesComponentObject).Cast<GroupedComponentObject>().ToList());

            // Return
            return remainingGroupedComponentObjects;
        }
        /// <summary>
        /// Attaches the parametric comparison handlers of the unique components to their analysis objects.
        /// </summary>
        public void ConfigureForParametricComparison()
        {
            foreach (GroupedComponentObject uniqueGroupedComponentObject in this.UniqueComponentObjects)
            {
                CloudManufacturerComponentAnalysisObject correspondingCMCAObject = this.CloudManufacturerComponentAnalysisObjects.Find(x => x.AssociatedICommonPartData == uniqueGroupedComponentObject);
                if (correspondingCMCAObject != null)
                {
                    if (correspondingCMCAObject.SelectedCloudManufacturerComponentObject != null)
                    {
                        // Handlers are added with +=, so calling this twice without
                        // UnconfigureForParametricComparison attaches the same group handler
                        // twice. Only analyses that have a selected component are wired.
                        correspondingCMCAObject.compareQuarkHandler += new AtomicObject.CompareQuarkDelegate(uniqueGroupedComponentObject.CompareQuark);
                    }
                }
            }
        }
        /// <summary>
        /// Removes the parametric comparison handlers from the analysis objects.
        /// </summary>
        public void UnconfigureForParametricComparison()
        {
            // Assigning null drops every attached handler, including ones not added by
            // ConfigureForParametricComparison.
            this.CloudManufacturerComponentAnalysisObjects.ForEach(x => x.compareQuarkHandler = null);
        }
    }
}
