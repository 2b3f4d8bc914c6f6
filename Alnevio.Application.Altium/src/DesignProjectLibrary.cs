/*
 * Builds and refreshes a design project model from a project's compiled schematic, matches its
 * components, symbols and footprints against vault items, and writes the results back into the
 * schematic and PCB documents. Creation walks the flattened schematic, collects each normal
 * component's schematic parts and parameter names, configures data sources, and builds one
 * component object per component, merging them into an existing model on update. Vault markup sets
 * each object's associated vault item and match type. The sync methods read those to stamp vault,
 * item and revision GUIDs onto schematic and PCB components and to write manufacturer and supplier
 * parameters. All entry points resolve the project through the cached project field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Altium.Sdk.DxpAppServer;
using Alnevio.Platform.Core;
using Alnevio.Platform.Analyser;
using Alnevio.Platform.Cloud;
using Alnevio.Platform.WinUI;

namespace Alnevio.Application.Altium
{
	public class DesignProjectLibrary
	{
		#region Constants

		public const string SCHEMATIC_DOC_TYPE = "SCH";
		public const string PCB_DOC_TYPE = "PCB";
		/// <summary>
		/// Model type string that marks an implementation as a footprint; only current
		/// implementations of this type become FootprintObjects.
		/// </summary>
		public const string FOOTPRINT_ITEM_TYPE = "PCBLIB";

		public const string PRIVATE_VAULT_ID	 = "PrivateVaultID";
		public const string PRIVATE_ITEM_ID		 = "PrivateItemID";
		public const string PRIVATE_REVISION_ID	 = "PrivateRevisionID";

		/// <summary>
		/// SyncParameters writes the two preferred-supplier names below. Both also match its
		/// removal filter, because each contains "Supplier" plus "Name" or "Part Number", so they
		/// are deleted unless an active supplier rewrites them.
		/// </summary>
		private const string PREFERRED_SUPPLIER_NAME          = "Preferred Supplier Name";
		private const string PREFERRED_SUPPLIER_PART_NUMBER   = "Preferred Supplier Part Number";
		internal const string MANUFACTURER_NAME	              = "Manufacturer Name";
		internal const string MANUFACTURER_PART_NUMBER        = "Manufacturer Part Number";

		#endregion

		#region Private Members
		/// <summary>
		/// Used only to fetch the supported supplier list while the cloud connection is up.
		/// </summary>
		readonly CloudAPILibrary apiLibrary = new CloudAPILibrary(false); 

		/// <summary>
		/// Set by GetProject only while it is null. Once set, every later call on this instance
		/// reuses it.
		/// </summary>
		EDP.IProject project = null;

		/// <summary>
		/// Keyed by the design component's DM_UniqueId. Both maps are cleared and refilled on each
		/// create or update run, after the schematic documents open.
		/// </summary>
		Dictionary<string, EDP.IComponent> uniqueReferenceToComponentMapping = new Dictionary<string, EDP.IComponent>();
		/// <summary>
		/// Holds only components that resolved to at least one schematic part. A multi-part
		/// component maps to one entry per sub-part.
		/// </summary>
		Dictionary<string, List<SCH.ISch_Component>> uniqueReferenceToSchematicComponentMapping = new Dictionary<string, List<SCH.ISch_Component>>();

		#endregion

		#region Private Properties

		/// <summary>
		/// Reads the global private vault connector on every access, so nothing is cached here.
		/// </summary>
		BaseVaultConnector PrivateVaultConenctor
		{
			get { return VaultGlobal.PrivateVaultConnector; }
		}

		/// <summary>
		/// Can be null; SyncSchematicVaultLinks checks it before writing any GUIDs.
		/// </summary>
		VaultClient PrivateVaultClient
		{
			get { return PrivateVaultConenctor.ActiveVaultClient; }
		}

		#endregion


		#region Object Model Construction (DesignProjectModelObject and all Child Objects Creation)

		/// <summary>
		/// Builds a fresh model from the design, with no existing model to merge into.
		/// </summary>
		public void CreateDesignProjectObjectModel(DesignProjectModelObject newDesignProjectModelObject, string fileName)
		{
			CreateUpdateDesignProjectObjectModel(newDesignProjectModelObject, null, fileName, false);
		}

		/// <summary>
		/// The design is read into a throwaway model. Component objects are merged into
		/// existingDesignProjectModelObject, and removeChangedObjects is passed to its final
		/// regrouping.
		/// </summary>
		public void UpdateDesignProjectObjectModel(DesignProjectModelObject existingDesignProjectModelObject, string fileName, bool removeChangedObjects)
		{
			DesignProjectModelObject expiredDesignProjectModelObject = new DesignProjectModelObject();
			CreateUpdateDesignProjectObjectModel(expiredDesignProjectModelObject, existingDesignProjectModelObject, fileName, removeChangedObjects);
		}

		/// <summary>
		/// Shared path for create and update. It reads the flattened schematic, rebuilds both
		/// unique-reference maps and the parameter name list, configures data sources, then adds
		/// component objects to the new model and replaces them in the existing one. The new model
		/// is regrouped even after an exception, and schematic documents opened here are closed
		/// again before returning.
		/// </summary>
		void CreateUpdateDesignProjectObjectModel(DesignProjectModelObject newDesignProjectModelObject, DesignProjectModelObject existingDesignProjectModelObject, string fileName, bool removeChangedObjects = false)
		{
			try
			{
				// The supplier list is only filled when the cloud is reachable. Offline,
				// ApiSupportedSuppliers keeps whatever it held.
				if (CloudGlobal.CloudConnector.IsCloudConnectedAttemptReconnect())
				{
					newDesignProjectModelObject.ApiSupportedSuppliers = apiLibrary.GetAllSuppliers(true).Keys.ToList();
				}
                
				newDesignProjectModelObject.Initialise(AlnevioPreferences.DefaultBatchSize, AlnevioPreferences.PreferredCurrency, AlnevioPreferences.SupplierConfiguration);
				// Both models are flagged modified up front, so this happens even if later steps
				// fail or find no schematic.
				newDesignProjectModelObject.IsModified = true;
				if (existingDesignProjectModelObject != null)
				{
					existingDesignProjectModelObject.IsModified = true;
				}
				
				// If no schematic server is running, one is started. If it still cannot be
				// obtained, the whole build is skipped silently, apart from the final regrouping.
				SCH.ISch_ServerInterface schServer = SCH.GlobalVars.SchServer;
				if (schServer == null)
				{
					if (DXP.GlobalVars.Client.StartServer(SCHEMATIC_DOC_TYPE))
					{
						schServer = SCH.GlobalVars.SchServer;
					}
				} 

				if (schServer != null)
				{
					GetProject(fileName);

					if (project != null) 
					{
						// Schematic parts are resolved through the data model, which needs their
						// documents open. If opening fails, the user is warned and nothing is
						// rebuilt, but the close at the end still runs.
						if (DesignDocumentCache.OpenRequiredSchematicDocuments(project))
						{
                            // The maps are instance fields, so they are cleared here to drop
                            // entries from an earlier run.
                            uniqueReferenceToComponentMapping.Clear();
                            uniqueReferenceToSchematicComponentMapping.Clear();

							// Compiling first keeps the flattened document and the component
							// unique IDs current.
							if (project.DM_NeedsCompile()) { project.DM_Compile(); }
					
							EDP.IDocument logicalDoc = EDP.IProjectHelper.DM_DocumentFlattened(project);
							// Only a flattened document of the schematic kind is read; any other
							// kind leaves both models without new component objects.
							if (logicalDoc != null&& logicalDoc.DM_DocumentKind() == SCHEMATIC_DOC_TYPE)
							{
								// allUniqueReferences gathers the unique ID of every schematic
								// part. Later, existing component objects whose UniqueReference is
								// absent from it are treated as deleted from the design.
								List<string> allUniqueReferences	= new List<string>();
                                List<string> parameterNames				= new List<string>();

								for (int j = logicalDoc.DM_ComponentCount(), k = 0; k < j; k++)
								{
									EDP.IComponent component = EDP.IDocumentHelper.DM_Components(logicalDoc, k);

									// Required to populate DM_UniqueId()
									string uniqueID = component.DM_UniqueId();
                                    // Only normal components are modelled, so other component
                                    // kinds contribute neither parts nor parameter names.
                                    if (EDP.IPartHelper.DM_ComponentKind(component) == EDP.TComponentKind.eComponentKind_Normal)
									{
										uniqueReferenceToComponentMapping.AddUnique(component.DM_UniqueId(), component);

										List<SCH.ISch_Component> schematicComponents = GetSchematicComponents(component, project);
										foreach (SCH.ISch_Component schematicComponent in schematicComponents) 
                                        {
                                            allUniqueReferences.Add(schematicComponent.GetState_UniqueId());
                                            // Names are collected across all parts without
                                            // duplicates, giving the model one design-parameter
                                            // column per distinct name.
                                            foreach(string parameterName in ObtainParameters(schematicComponent).Keys)
                                            {                                            
                                                parameterNames.AddUnique(parameterName);
                                            }
                                        }

										if (schematicComponents.Count > 0)
										{
											uniqueReferenceToSchematicComponentMapping.AddUnique(component.DM_UniqueId(), schematicComponents);
										}
									}
								}

                                if (existingDesignProjectModelObject != null)
                                {
                                    // On update, names already known to the existing model are
                                    // kept, so its columns survive even if no current part carries
                                    // them.
                                    parameterNames.AddUnique(existingDesignProjectModelObject.AllDesignParameterNames);
                                }
                                // Sorting gives both models the same column order. For example,
                                // names {"Value", "Comment"} become ["Comment", "Value"].
                                parameterNames.Sort();

                                // The new model receives freshly built data sources for the
                                // current parameter names.
                                newDesignProjectModelObject.DataSourceRenditionValidatorPairCO = ComponentObject.CreateBaseDataSourceRenditionValidationPair();
                                ComponentObject.ConfigureDataSources(newDesignProjectModelObject.DataSourceRenditionValidatorPairCO, null, parameterNames);
                                CloudManufacturerComponentAnalysisObject.ConfigureDesignDataSources(newDesignProjectModelObject.DataSourceRenditionValidatorPairCMCAO, null, parameterNames);

                                if (existingDesignProjectModelObject != null)
                                {
                                    // The existing model's data sources are rebuilt for the same
                                    // name list, and its analysis objects are extended with any
                                    // new attributes before component objects are swapped.
                                    existingDesignProjectModelObject.DataSourceRenditionValidatorPairCO = ComponentObject.CreateBaseDataSourceRenditionValidationPair();
                                    ComponentObject.ConfigureDataSources(existingDesignProjectModelObject.DataSourceRenditionValidatorPairCO, null, parameterNames);
                                    CloudManufacturerComponentAnalysisObject.ConfigureDesignDataSources(existingDesignProjectModelObject.DataSourceRenditionValidatorPairCMCAO, null, parameterNames);
                                    existingDesignProjectModelObject.CloudManufacturerComponentAnalysisObjects.ForEach(x => x.ExtendAttributeObjects(existingDesignProjectModelObject.DataSourceRenditionValidatorPairCMCAO));

									// For example, if the existing model holds references A, B and
									// C and the schematic now yields only A and C, B is removed
									// here.
									List<ComponentObject> componentsToRemove = existingDesignProjectModelObject.componentObjects.Where(x => !allUniqueReferences.Contains(x.UniqueReference)).ToList();
									existingDesignProjectModelObject.componentObjects.RemoveIfExists(componentsToRemove);
								}

								// One component object is built per component that has schematic
								// parts, so components with no resolvable part never reach the
								// model.
								foreach (KeyValuePair<string, List<SCH.ISch_Component>> uniqueReferenceToSchematicComponent in uniqueReferenceToSchematicComponentMapping)
								{
									if (uniqueReferenceToComponentMapping.ContainsKey(uniqueReferenceToSchematicComponent.Key))
									{
										ComponentObject componentObject = CreateComponentWithSymbolsAndFootprint(newDesignProjectModelObject, uniqueReferenceToComponentMapping[uniqueReferenceToSchematicComponent.Key], uniqueReferenceToSchematicComponent.Value);
									
										// Add component object to model
										newDesignProjectModelObject.componentObjects.Add(componentObject);

										if (existingDesignProjectModelObject != null)
                                        {
											// Update analysis repositories
											if (existingDesignProjectModelObject.componentObjects.Any(x => x.UniqueReference == componentObject.UniqueReference))
											{
												// The old object with the same reference is dropped
												// and the freshly built one added. The existing
												// model thereby takes the new object's symbols,
												// footprints and parameter values.
												existingDesignProjectModelObject.componentObjects.Remove(existingDesignProjectModelObject.componentObjects.Find(x => x.UniqueReference == componentObject.UniqueReference));
											}

											existingDesignProjectModelObject.componentObjects.Add(componentObject);
										}
									}
								}

								if (existingDesignProjectModelObject != null)
				                {
				                    // Regrouping the existing model refreshes its analysis objects
				                    // after the component swap. removeChangedObjects only affects
				                    // this call.
				                    existingDesignProjectModelObject.CreateGroupedComponentObjectsUpdateAnalysisObjects(removeChangedObjects);
				                }
							}
						}
                        else
                        {
                            AlnevioMessageBox.Show("An error occurred opening the required schematic documents to create the part analysis. Please try re-opening the part analysis.", "Error Opening Schematics", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}

						DesignDocumentCache.CloseRequiredSchematicDocuments(project);
					}
					else
					{
						AlnevioMessageBox.Show("Could not get project information. Please try closing the document and try again.", "Unknown Project", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
            catch(Exception ex)
            {
				ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_CREATING_DESIGN_PROJECT_OBJECT_MODEL, associatedException = ex });
			}

			// This runs outside the try, so the new model is always grouped, even when the build
			// failed or no schematic server was available.
			newDesignProjectModelObject.CreateGroupedComponentObjectsUpdateAnalysisObjects(false);
		}

		// Assumes all schematic components in list are equal
		ComponentObject CreateComponentWithSymbolsAndFootprint(DesignProjectModelObject designProjectModelObject, EDP.IComponent component, List<SCH.ISch_Component> schematicComponents)
		{
			// The factory receives every part of the component, but footprints below come from the
			// first part only.
			ComponentObject componentObject = ComponentObjectFactory.CreateComponentObject(designProjectModelObject.DataSourceRenditionValidatorPairCO, component, schematicComponents);

			// Footprints are associated with schematic component, not logical part
			foreach(SCH.ISch_Implementation implementation in GetState_AllImplementations(schematicComponents.First())) 
			{
				// Only the current footprint implementation counts. Non-current alternatives and
				// other model types are skipped, so a part can end up with zero footprints.
				if(implementation.GetState_ModelType() == FOOTPRINT_ITEM_TYPE && implementation.GetState_IsCurrent())
				{
					string vaultID = implementation.GetState_ModelVaultGUID().ToStringEx();
					string itemID = string.Empty;
					string revisionID = string.Empty;

					// Item and revision GUIDs are read only when the model has a vault GUID;
					// otherwise the footprint is recorded by name with empty IDs.
					if(vaultID != string.Empty)
					{
						itemID = implementation.GetState_ModelItemGUID();
						revisionID = implementation.GetState_ModelRevisionGUID();
					}

					componentObject.AddFootprint(new FootprintObject(vaultID, itemID, revisionID, implementation.GetState_ModelName()));
				}
			}

			return componentObject;
		}

		/// <summary>
		/// Resolves each sub-part's schematic handle through the project's data model under a read
		/// lock. Only objects that are schematic components are kept, so a two-part component
		/// normally yields two entries. A failure on one sub-part is reported and the loop moves on
		/// to the next.
		/// </summary>
		List<SCH.ISch_Component> GetSchematicComponents(EDP.IComponent component, EDP.IProject project)
		{
			List<SCH.ISch_Component> schematicComponents = new List<SCH.ISch_Component>();

			EDP.IUnifiedDataModel unidm = EDP.IProjectHelper.DM_DataModel(project);
			for (int j = component.DM_SubPartCount(), k = 0; k < j; k++)
			{
				EDP.IPart subPart = EDP.IComponentHelper.DM_SubParts(component, k);
				object schObject = new object();
				try 
				{
					unidm.BeginRead();
					// SupportsInterface turns the sub-part's schematic handle into a live object;
					// a null result leaves the sub-part out.
					if (unidm.SupportsInterface(subPart.DM_SchHandle(), out schObject) && schObject != null)
					{
						SCH.ISch_BasicContainer basicContainer = (SCH.ISch_BasicContainer)schObject;
						if (SCH.ISch_BasicContainerHelper.GetState_ObjectId(basicContainer) == SCH.TObjectId.eSchComponent)
						{
							schematicComponents.Add((SCH.ISch_Component)basicContainer);
						}
					}
				}
                catch(Exception ex) 
				{
					ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_GETTING_SCHEMATIC_COMPONENTS, associatedException = ex });
				}
				finally 
                {
					// EndRead sits in finally so each BeginRead is paired even when resolution
					// throws.
					unidm.EndRead();
				}
			}

			return schematicComponents;
		}

		/// <summary>
		/// Collects the implementation objects directly under a schematic component. First-level
		/// depth and the object-set filter keep nested objects out, and the object ID is checked
		/// again before each add. The iterator is destroyed after the walk.
		/// </summary>
		List<SCH.ISch_Implementation> GetState_AllImplementations(SCH.ISch_Component component)
		{
			List<SCH.ISch_Implementation> implementations = new List<SCH.ISch_Implementation>();

			SCH.TObjectSet objectSet = new SCH.TObjectSet();
			objectSet.Add(SCH.TObjectId.eSchImplementation);
			SCH.ISch_Iterator iterator = SCH.ISch_BasicContainerHelper.SchIterator_Create(component);
			SCH.ISch_IteratorHelper.SetState_IterationDepth(iterator, SCH.TIterationDepth.eIterateFirstLevel);
			SCH.ISch_IteratorHelper.AddFilter_ObjectSet(iterator, objectSet);

			SCH.ISch_BasicContainer schematicObject = SCH.ISch_IteratorHelper.FirstSchObject(iterator);

			while (schematicObject != null)
			{
				if (SCH.ISch_BasicContainerHelper.GetState_ObjectId(schematicObject) == SCH.TObjectId.eSchImplementation)
				{
					implementations.Add(schematicObject as SCH.ISch_Implementation);
				}

    			schematicObject = SCH.ISch_IteratorHelper.NextSchObject(iterator);
			}

			SCH.ISch_BasicContainerHelper.SchIterator_Destroy(component, ref iterator);

			return implementations;
		}
		#endregion


		#region Vault Markup
		/// <summary>
		/// For each component, clears HRIDs if asked and matches the component, its symbols and its
		/// footprints against the vault model, then regroups the model. Footprint HRIDs are not
		/// reset here. Any exception, including a null model reaching the regrouping call, is
		/// reported instead of thrown.
		/// </summary>
		public void MarkupWithVaultModel(DesignProjectModelObject designProjectModelObject, VaultModelObject vaultModelObject, bool resetHRID, bool considerHRID)
		{
			try 
			{
				if (designProjectModelObject != null && vaultModelObject != null)
				{
					foreach (ComponentObject componentObject in designProjectModelObject.componentObjects)
					{
						if (resetHRID)
						{
							componentObject.ItemHRID = string.Empty;
						}

						// Match Most attempt Match Component
						AttemptMatchVaultObject(vaultModelObject, componentObject, considerHRID);
					
						// Match Symbols
						foreach(SymbolObject symbolObject in componentObject.Symbols)
						{
							if (resetHRID)
							{
								symbolObject.ItemHRID = string.Empty;
							}
							
							AttemptMatchVaultObject(vaultModelObject, symbolObject, considerHRID);
						}
						
						// Match Footprints
						foreach(FootprintObject footprintObject in componentObject.Footprints)
						{
							AttemptMatchVaultObject(vaultModelObject, footprintObject, considerHRID);
						}
					}
				}

				designProjectModelObject.CreateGroupedComponentObjectsUpdateAnalysisObjects(false);
			}
			catch(Exception ex)
			{
				ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_MARKUP_MODEL_WITH_VAULT, associatedException = ex });
			}
		}

		/// <summary>
		/// Match priority is: exact item GUID, then parameter value, then HRID when considerHRID is
		/// set. A ComponentObject without a NumericalAlnevioID stops after the GUID check and is
		/// marked NOT_ASSOCIATED.
		/// </summary>
		void AttemptMatchVaultObject(VaultModelObject vaultModelObject, AlnevioVaultObject vaultObject, bool considerHRID)
		{
			// This flag marks a component that lacks a numeric ID. It stops the parameter and HRID
			// fallbacks, leaving the invalid_alnevio_id match type.
			bool hasHitCloudComponent = false;
			
			// The association and match type are cleared first, so an object that matches nothing
			// loses any earlier link.
			vaultObject.AssociatedVaultItem = null;
			vaultObject.AssociatedVaultFolder = null;
			VaultItem associatedVaultItem = null;

			vaultObject.MatchType = AlnevioVaultObject.E_VaultItemMatchType.no_match;
			
			if (vaultModelObject.AllVaultItems.Any(x => x.GUID == vaultObject.ItemGUID))
            {
                associatedVaultItem = vaultModelObject.AllVaultItems.First(x => x.GUID == vaultObject.ItemGUID);
				vaultObject.MatchType = AlnevioVaultObject.E_VaultItemMatchType.matched_on_guid;
			}
            else
            {
				if (vaultObject.GetType().IsTypeDerivedFromType(typeof(ComponentObject)))
				{
					if (!((ComponentObject)vaultObject).NumericalAlnevioID.HasValue)
					{
                        vaultObject.MatchType = AlnevioVaultObject.E_VaultItemMatchType.invalid_alnevio_id;
						hasHitCloudComponent = true;
					}
				}

                if (!hasHitCloudComponent)
                {
					associatedVaultItem = MatchOnParameter(vaultModelObject, vaultObject.VaultKeyName(), vaultObject.VaultKeyValue());
                    if (associatedVaultItem != null)
                    {
                        // A parameter match is labelled by the kind of object: components match on
                        // their numeric ID, while symbols and footprints match on their hash.
                        vaultObject.MatchType = vaultObject.GetType().IsTypeDerivedFromType(typeof(ComponentObject)) ? AlnevioVaultObject.E_VaultItemMatchType.matched_on_alnevio_id : AlnevioVaultObject.E_VaultItemMatchType.matched_on_hash;
                    }
                    else if (considerHRID && associatedVaultItem == null && vaultModelObject.AllVaultItems.Any(x => x.HRID == vaultObject.ItemHRID))
                    {
                            associatedVaultItem = vaultModelObject.AllVaultItems.First(x => x.HRID == vaultObject.ItemHRID);
                            vaultObject.MatchType = AlnevioVaultObject.E_VaultItemMatchType.matched_on_hrid;
                    }
				}
			}

			// On a match, the object gains the item, the folder that holds it, and the item's
			// HRID. This overwrites any HRID the object had.
			if (associatedVaultItem != null)
			{
				vaultObject.AssociatedVaultItem = associatedVaultItem;
				vaultObject.AssociatedVaultFolder = vaultModelObject.GetVaultFolderFromItem(associatedVaultItem);
				vaultObject.ItemHRID = associatedVaultItem.HRID;
			}
		}

		/// <summary>
		/// Returns a vault item that has any revision with a parameter whose HRID equals
		/// vaultParameterName and whose value equals searchParameterValue. A null or empty value
		/// returns null without scanning.
		/// </summary>
		VaultItem MatchOnParameter(VaultModelObject vaultModelObject, string vaultParameterName, string searchParameterValue)
		{
			VaultItem associatedVaultItem = null;

			if (searchParameterValue.ToStringEx() != string.Empty)
			{
				foreach(VaultItem selectVaultItem in vaultModelObject.AllVaultItems)
				{
					foreach(VaultItemRevision selectVaultItemRevision in selectVaultItem.Revisions)
					{
                        if (selectVaultItemRevision.RevisionParameters.Any(x => x.HRID == vaultParameterName && x.ParameterValue == searchParameterValue))
						{
							associatedVaultItem = selectVaultItem;
							break;
						}
					}
				}
			}

			return associatedVaultItem;
		}

		#endregion

		#region Sync Model To Design
		/// <summary>
		/// Selects what the schematic pass does for each matched component. Only sync_vault and
		/// sync_model_to_design have cases in the switch, so sync_design_to_model changes nothing
		/// there.
		/// </summary>
		public enum E_SyncAction
		{
			sync_vault,
			sync_model_to_design,
			sync_design_to_model,
		}

		/// <summary>
		/// The non-short-circuit &amp; makes the PCB pass run even when the schematic pass reports
		/// an inaccessible document. The result is true only if neither pass hit an inaccessible
		/// document.
		/// </summary>
		internal bool SynchroniseModelToDesign(DesignProjectModelObject designProjectModelObject, string fileName, E_SyncAction syncAction)
		{
			bool schAccessed = SynchroniseModelToSchematicDesign(designProjectModelObject, fileName, syncAction);
			bool pcbAccessed = SynchroniseModelToPCBDesign(designProjectModelObject, fileName);
			return schAccessed & pcbAccessed;
		}
		#endregion

		#region Sync Model To Schematic Design
		/// <summary>
		/// Opens each schematic logical document of the project without taking focus and syncs the
		/// components in it. A document that cannot be reached as a schematic document triggers a
		/// warning and a false result, but the other documents are still processed. Unlike the PCB
		/// pass, this does not start a server, so with none running it returns true without
		/// changes.
		/// </summary>
		internal bool SynchroniseModelToSchematicDesign(DesignProjectModelObject designProjectModelObject, string fileName, E_SyncAction syncAction)
		{
			bool noSchAccess = false;

			try
			{
				SCH.ISch_ServerInterface schServer = SCH.GlobalVars.SchServer;

				if (schServer != null)
				{
					GetProject(fileName);

					if (project != null) 
					{
						if (project.DM_NeedsCompile()) { project.DM_Compile(); }

						for (int i = project.DM_LogicalDocumentCount(), j = 0; j < i; j++)
					    {
							EDP.IDocument logicalDoc = EDP.IProjectHelper.DM_LogicalDocuments(project, j);

							if (logicalDoc.DM_DocumentKind() == SCHEMATIC_DOC_TYPE)
							{
								string fullPath = logicalDoc.DM_FullPath();

								DXP.IServerDocument serverDoc;

								serverDoc = DXP.IClientHelper.OpenDocument(DXP.GlobalVars.Client, SCHEMATIC_DOC_TYPE, fullPath);

                                if (serverDoc != null)
								{
									DXP.GlobalVars.Client.ShowDocumentDontFocus(serverDoc);
								}
								
								SCH.ISch_Document schematicDocument = SCH.ISch_ServerInterfaceHelper.GetSchDocumentByPath(schServer, fullPath);
							
								if (schematicDocument != null) 
                                {
                                    bool modified = SynchroniseModelToSchematicDocument(designProjectModelObject, fileName, syncAction, schematicDocument);
									if (modified)
									{
										// The server document is flagged modified only when at
										// least one component actually changed, so untouched
										// sheets are not marked dirty.
										serverDoc.SetModified(modified);
									}
                                }
								else
								{
									noSchAccess = true;
									AlnevioMessageBox.Show("Could not access the schematic document:\n\n" +  fullPath + "\n\nUpdates to this document will not be made. If the problem persists, manually open the document and try again.", "Cannot Access Schematic Document", MessageBoxButtons.OK, MessageBoxIcon.Warning);
								}
							}
						}
					}
					else
					{
						AlnevioMessageBox.Show("Could not get project information. Please try closing the document and try again.", "Unknown Project", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
            catch(Exception ex)
            {
				ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_SYNCING_MODEL_WITH_DESIGN, associatedException = ex });
			}

			// Exceptions are reported but do not make this false; only an unreachable document
			// does.
			return !noSchAccess;
		}
		
		/// <summary>
		/// Walks every component on one sheet and pairs it with the first component object whose
		/// part references include its unique ID. Unmatched components are left alone. The result
		/// is the OR of the per-component changes, so one change marks the whole sheet modified.
		/// </summary>
		bool SynchroniseModelToSchematicDocument(DesignProjectModelObject designProjectModelObject, string fileName, E_SyncAction syncAction, SCH.ISch_Document schDoc)
		{
			SCH.ISch_Iterator iter = SCH.ISch_BasicContainerHelper.SchIterator_Create(schDoc);

			bool modified = false;

			if (iter != null)
			{
				SCH.TObjectSet objectSet = new SCH.TObjectSet();
				objectSet.Add(SCH.TObjectId.eSchComponent);
				SCH.ISch_IteratorHelper.AddFilter_ObjectSet(iter, objectSet);

				SCH.ISch_Component schematicComponent = SCH.ISch_IteratorHelper.FirstSchObject(iter) as SCH.ISch_Component;

				while (schematicComponent != null) 
				{
					if(designProjectModelObject.componentObjects.Any(x  => x.allUniquePartReferences.Any(y => y == schematicComponent.GetState_UniqueId())))
					{
						ComponentObject componentObject = designProjectModelObject.componentObjects.First(x  => x.allUniquePartReferences.Any(y => y == schematicComponent.GetState_UniqueId()));

						switch (syncAction)
						{
							case E_SyncAction.sync_vault:
							{
								modified |= SyncSchematicVaultLinks(componentObject, schematicComponent);
								break;
							}
							case E_SyncAction.sync_model_to_design:
							{
								modified |= SyncParameters(designProjectModelObject, componentObject, schematicComponent);
								break;
							}
						}
					}

					schematicComponent = SCH.ISch_IteratorHelper.NextSchObject(iter) as SCH.ISch_Component;
				}

				SCH.ISch_BasicContainerHelper.SchIterator_Destroy(schDoc, ref iter);
			}

			return modified;
		}

		/// <summary>
		/// Writes the private vault, the associated item and its first revision onto the schematic
		/// component, and mirrors the same GUIDs into the model object. The first symbol is linked
		/// the same way only if it has a vault item with revisions. The result is true whenever the
		/// component link is written, even if the symbol is not.
		/// </summary>
		bool SyncSchematicVaultLinks(ComponentObject componentObject, SCH.ISch_Component schematicComponent)
		{
            bool hasSynced = false;
			if (PrivateVaultClient != null && componentObject.AssociatedVaultItem != null && componentObject.AssociatedVaultItem.Revisions.Count > 0)
			{
				schematicComponent.SetState_VaultGUID(PrivateVaultClient.Guid);
				schematicComponent.SetState_ItemGUID(componentObject.AssociatedVaultItem.GUID);
				// Revisions[0] is the revision used, for both the schematic and the model; the
				// Count > 0 check above keeps this index valid.
				schematicComponent.SetState_RevisionGUID(componentObject.AssociatedVaultItem.Revisions[0].GUID);

				componentObject.VaultGUID = PrivateVaultClient.Guid;
				componentObject.ItemGUID = componentObject.AssociatedVaultItem.GUID;
				componentObject.RevisionGUID = componentObject.AssociatedVaultItem.Revisions[0].GUID;

                if (componentObject.Symbols.Count > 0 && componentObject.Symbols.First().AssociatedVaultItem != null && componentObject.Symbols.First().AssociatedVaultItem.Revisions.Count > 0)
                {
                    SymbolObject symbolObject = componentObject.Symbols.First();

                    schematicComponent.SetState_SymbolVaultGUID(PrivateVaultClient.Guid);
                    schematicComponent.SetState_SymbolItemGUID(symbolObject.AssociatedVaultItem.GUID);
                    schematicComponent.SetState_SymbolRevisionGUID(symbolObject.AssociatedVaultItem.Revisions[0].GUID);

                    symbolObject.VaultGUID = PrivateVaultClient.Guid;
                    symbolObject.ItemGUID = symbolObject.AssociatedVaultItem.GUID;
                    symbolObject.RevisionGUID = symbolObject.AssociatedVaultItem.Revisions[0].GUID;
                }

				hasSynced = true;
			}

            return hasSynced;
		}
		#endregion

		#region Sync Model To PCB Design

		/// <summary>
		/// Same per-document flow as the schematic pass, but for PCB documents. It also starts the
		/// PCB server if none is running, and skips silently if that fails.
		/// </summary>
		internal bool SynchroniseModelToPCBDesign(DesignProjectModelObject designProjectModelObject, string fileName)
		{
			bool noPCBAccess = false;
			
			try
			{
				PCB.IPCB_ServerInterface pcbServer = PCB.GlobalVars.PCBServer;
				if (pcbServer == null)
				{
					if (DXP.GlobalVars.Client.StartServer(PCB_DOC_TYPE))
					{
						pcbServer = PCB.GlobalVars.PCBServer;
					}
				} 

				if (pcbServer != null)
				{
					// Like the schematic sync, this resolves the project from fileName through the
					// cached field.
					GetProject(fileName);

					if (project != null) 
					{
						if (project.DM_NeedsCompile()) { project.DM_Compile(); }
						
						for (int i = project.DM_LogicalDocumentCount(), j = 0; j < i; j++)
						{
							EDP.IDocument logicalDoc = EDP.IProjectHelper.DM_LogicalDocuments(project, j);

							if (logicalDoc.DM_DocumentKind() == PCB_DOC_TYPE)
							{
								string fullPath = logicalDoc.DM_FullPath();
                                DXP.IServerDocument serverDoc;
								serverDoc = DXP.IClientHelper.OpenDocument(DXP.GlobalVars.Client, PCB_DOC_TYPE, fullPath);
								if (serverDoc != null)
								{
									DXP.GlobalVars.Client.ShowDocumentDontFocus(serverDoc);
								}
								
								PCB.IPCB_Board pcbBoard = PCB.IPCB_ServerInterfaceHelper.GetPCBBoardByPath(pcbServer, fullPath);
							
								if (pcbBoard != null) 
                                {
									// The model is passed in unchanged, so footprint GUIDs written
									// on the board are also recorded in the model's footprint
									// objects.
									bool modified =  SynchroniseModelToPCBDocument(designProjectModelObject, fileName, pcbBoard);
									if (modified)
									{
										serverDoc.SetModified(modified);
									}
                                }
								else
								{
									noPCBAccess = true;
									AlnevioMessageBox.Show("Could not access the PCB document:\n\n" + fullPath + "\n\nUpdates to this document will not be made. If the problem persists, manually open the document and try again.", "Cannot Access PCB Document", MessageBoxButtons.OK, MessageBoxIcon.Warning);
								}
							}
						}
					}
					else
					{
						AlnevioMessageBox.Show("Could not get project information. Please try closing the document and try again.", "Unknown Project", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
            catch(Exception ex)              
            {
				ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_SYNCING_MODEL_WITH_DESIGN, associatedException = ex });
			}

			return !noPCBAccess;
		}
		
		/// <summary>
		/// Walks every component on all layers. Each PCB component is linked through the first of
		/// its source unique IDs that names a component object. Its footprint is then chosen by
		/// pattern name, and the vault, item and first-revision GUIDs are stamped on both the board
		/// component and the footprint object.
		/// </summary>
		bool SynchroniseModelToPCBDocument(DesignProjectModelObject designProjectModelObject, string fileName, PCB.IPCB_Board pcbBoard)
		{
            bool modified = false;

            PCB.IPCB_BoardIterator iter = PCB.IPCB_BoardHelper.BoardIterator_Create(pcbBoard);

			if(iter != null)
			{
				PCB.TObjectSet objectSet = new PCB.TObjectSet();
				objectSet.Add(PCB.TObjectId.eComponentObject);
				PCB.IPCB_AbstractIteratorHelper.AddFilter_ObjectSet(iter, objectSet);
				iter.AddFilter_AllLayers();

				PCB.IPCB_Component pcbComponent = PCB.IPCB_AbstractIteratorHelper.FirstPCBObject(iter) as PCB.IPCB_Component;
				while(pcbComponent != null)
				{
					// The source ID is a backslash-separated path. For example, "\A1\B2" splits
					// into ["A1", "B2"], with the leading empty entry removed.
					List<string> uniqueIDs = pcbComponent.GetState_SourceUniqueId().ToStringEx().Split(new char[]{'\\'}, StringSplitOptions.RemoveEmptyEntries).ToList();
					foreach(string selectID in uniqueIDs)
					{
						string uniqueID = selectID.Trim(new char[]{'\\'});

						ComponentObject componentObject = designProjectModelObject.componentObjects.Find(x => x.UniqueReference == uniqueID);
						if(componentObject != null)
						{
							if(componentObject.Footprints.Count > 0)
							{
								FootprintObject footprintObject = componentObject.Footprints.Find(x => x.FootprintName == pcbComponent.GetState_Pattern());

								if(footprintObject != null && footprintObject.AssociatedVaultItem != null && footprintObject.AssociatedVaultItem.Revisions.Count > 0)
								{
									pcbComponent.SetState_VaultGUID(PrivateVaultClient.Guid);
									pcbComponent.SetState_ItemGUID(footprintObject.AssociatedVaultItem.GUID);
									pcbComponent.SetState_ItemRevisionGUID(footprintObject.AssociatedVaultItem.Revisions[0].GUID);

									footprintObject.VaultGUID = PrivateVaultClient.Guid;
									footprintObject.ItemGUID = footprintObject.AssociatedVaultItem.GUID;
									footprintObject.RevisionGUID = footprintObject.AssociatedVaultItem.Revisions[0].GUID;
									modified = true;
								}
							}
							// The break runs once any reference matches a component object, even
							// when no footprint link was written, so later IDs in the path are not
							// tried.
							break;
						}
					}
					pcbComponent = PCB.IPCB_AbstractIteratorHelper.NextPCBObject(iter) as PCB.IPCB_Component;
				}
				
				PCB.IPCB_BoardHelper.BoardIterator_Destroy(pcbBoard, ref iter);
			}

            return modified;
		}
		#endregion
		
		#region Sync Parameters
		/// <summary>
		/// Writes analysis results onto one schematic component: the ID, category, description,
		/// manufacturer and parametric values, plus numbered supplier entries. Each is enabled by
		/// its own model flag. It needs a grouped component object with an analysis object that has
		/// a selected manufacturer component, and it reports modified as soon as that selection
		/// exists.
		/// </summary>
		bool SyncParameters(DesignProjectModelObject designProjectModelObject, ComponentObject componentObject, SCH.ISch_Component schematicComponent)
		{
			bool modified = false;

			GroupedComponentObject groupedComponentObject = designProjectModelObject.GetGroupedComponentObjectFromComponentObject(componentObject);

			if(groupedComponentObject != null)
			{
				CloudManufacturerComponentAnalysisObject cloudManufacturerComponentAnalysisObject = designProjectModelObject.CloudManufacturerComponentAnalysisObjects.Find(x => x.AssociatedICommonPartData == groupedComponentObject);

                if (cloudManufacturerComponentAnalysisObject != null && cloudManufacturerComponentAnalysisObject.SelectedCloudManufacturerComponentObject != null)
				{
                    modified = true;

                    // Parameters are read once into a name map. AddParameter and DeleteParameter
                    // use it for case-insensitive lookups, and DeleteParameter keeps it in step
                    // with removals.
                    Dictionary<string, SCH.ISch_Parameter> existingComponentParameters = ObtainParameters(schematicComponent);
                    if (cloudManufacturerComponentAnalysisObject.SelectedCloudManufacturerComponentObject.enableParameterSyncToDesign)
                    {
					    if (designProjectModelObject.designSyncAlnevioID)
					    {
						    // ComponentID.Value throws if the selected component has no ID; the
						    // outer sync catch reports it.
						    AddParameter(schematicComponent, "AlnevioID", cloudManufacturerComponentAnalysisObject.SelectedCloudManufacturerComponentObject.ComponentID.Value.ToStringEx(), existingComponentParameters);
					    }
					    
					    if (designProjectModelObject.designSyncAlnevioCategory)
					    {
						    AddParameter(schematicComponent, "AlnevioCategory", cloudManufacturerComponentAnalysisObject.SelectedCloudManufacturerComponentObject.FirstCategory, existingComponentParameters);
					    }
					    
					    // An empty description is skipped, so an existing schematic description is
					    // never blanked.
					    if (designProjectModelObject.designSyncDescription && cloudManufacturerComponentAnalysisObject.SelectedCloudManufacturerComponentObject.Description.ToStringEx() != string.Empty)
					    {
						    schematicComponent.SetState_ComponentDescription(cloudManufacturerComponentAnalysisObject.SelectedCloudManufacturerComponentObject.Description);
					    }

					    if (designProjectModelObject.designSyncManufacturerPart)
					    {
							AddParameter(schematicComponent, MANUFACTURER_NAME, cloudManufacturerComponentAnalysisObject.SelectedCloudManufacturerComponentObject.ManufacturerName, existingComponentParameters);
							AddParameter(schematicComponent, MANUFACTURER_PART_NUMBER, cloudManufacturerComponentAnalysisObject.SelectedCloudManufacturerComponentObject.ManufacturerPartNumber, existingComponentParameters);
					    }					    

                        foreach (string parameterName in designProjectModelObject.designSyncParametricParameterNames)
					    {
						    // Only parametric attributes that exist and have a non-empty current
						    // value are written. Names without data leave the existing schematic
						    // parameter unchanged.
						    if (cloudManufacturerComponentAnalysisObject.attributeData[parameterName, "cmcao_ParamtericParam"] != null)
						    {
							    string parameterValue = cloudManufacturerComponentAnalysisObject.attributeData[parameterName, "cmcao_ParamtericParam"].current.ToStringEx();
							    if (parameterValue != string.Empty)
							    {
								    AddParameter(schematicComponent, parameterName, parameterValue, existingComponentParameters);
							    }
						    }
					    }

                        // The supplier number follows position in designSyncSuppliers, not the
                        // count written. For suppliers [A, B, C] with no data for B, only
                        // "Supplier 1" and "Supplier 3" are written, and any old "Supplier 2" pair
                        // is deleted.
                        int index = 0;
						// This holds every existing parameter whose name has Supplier with Name or
						// Part Number, or is "Supplier N". Anything not rewritten below is deleted, so stale "Supplier
						// N" entries and a preferred supplier that is no longer active are
						// removed.
						List<string> parametersToRemoveFromModel = existingComponentParameters.Keys.Where(x => x.Contains("Supplier") && x.Contains("Name") || x.Contains("Supplier") && x.Contains("Part Number") || x.StartsWith("Supplier ") && x.Length > 9 && x.Substring(9).All(char.IsDigit)).ToList();

                        foreach (string supplierName in designProjectModelObject.designSyncSuppliers)
					    {
						    ++index;

						    SupplyChainInfoObject supplyChainInfoObject = cloudManufacturerComponentAnalysisObject.selectedCloudManufacturerComponentObject.supplyChainOptionsObject.supplyChainInfoObjects.Find(x => x.SupplierName == supplierName);	
						    if (supplyChainInfoObject != null)
						    {
							    if (supplyChainInfoObject.supplyChainUIObject != null && supplyChainInfoObject.supplyChainUIObject.SelectedPurchaseInfoObject != null)
							    {
								    // When the UI has a purchase option selected for this
								    // supplier, that option supplies the name and part number
								    // instead of the supplier-level entry.
								    supplyChainInfoObject = supplyChainInfoObject.supplyChainUIObject.SelectedPurchaseInfoObject;
							    }

							    if (supplyChainInfoObject != null)
							    {
                                    string supplierParameterName = "Supplier " + index.ToString();
                                    string supplierPartNumberParameterName = "Supplier Part Number " + index.ToString();

                                    AddParameter(schematicComponent, supplierParameterName, supplyChainInfoObject.SupplierName, existingComponentParameters);
								    AddParameter(schematicComponent, supplierPartNumberParameterName, supplyChainInfoObject.PartNumber, existingComponentParameters);

                                    parametersToRemoveFromModel.RemoveIfExists(supplierParameterName);
                                    parametersToRemoveFromModel.RemoveIfExists(supplierPartNumberParameterName);

								    // Active.Value throws if Active has no value. If several
								    // suppliers are active, the preferred-supplier parameters end
								    // up holding the last one in list order.
								    if (supplyChainInfoObject.Active.Value && designProjectModelObject.designSyncPreferredSupplier)
								    {
									    AddParameter(schematicComponent, PREFERRED_SUPPLIER_NAME, supplyChainInfoObject.SupplierName, existingComponentParameters);
									    AddParameter(schematicComponent, PREFERRED_SUPPLIER_PART_NUMBER, supplyChainInfoObject.PartNumber, existingComponentParameters);

                                        parametersToRemoveFromModel.RemoveIfExists(PREFERRED_SUPPLIER_NAME);
                                        parametersToRemoveFromModel.RemoveIfExists(PREFERRED_SUPPLIER_PART_NUMBER);
								    }
							    }
						    }
					    }

						// Deletion runs last, so only supplier-style parameters not rewritten in
						// this pass are removed.
						parametersToRemoveFromModel.ForEach(x => DeleteParameter(schematicComponent, x, existingComponentParameters));
				    }
                }
			}

			return modified;
		}

		/// <summary>
		/// Looks up the name case-insensitively. A hit updates the first matching parameter's text,
		/// so "manufacturer name" updates an existing "Manufacturer Name". Otherwise a new text
		/// parameter is added with the exact name given, but it is not added to existingParameters.
		/// </summary>
		void AddParameter(SCH.ISch_Component component, string name, string value, Dictionary<string, SCH.ISch_Parameter> existingParameters)
		{
			if (existingParameters.Keys.Any(x => x.ToLower() == name.ToLower()))
			{
				existingParameters[existingParameters.Keys.First(x => x.ToLower() == name.ToLower())].SetState_Text(value);
			}
			else
			{
				SCH.ISch_Parameter param = SCH.ISch_ComponentHelper.AddSchParameter(component);
				SCH.ISch_ParameterHelper.SetState_ParamType(param, SCH.TParameterType.eParameterText);
				param.SetState_Name(name);
				param.SetState_Text(value);
			}
		}
		
		/// <summary>
		/// Removes the first case-insensitive match from the schematic component and from the map,
		/// so later lookups in the same pass no longer see it. A name that is not present is
		/// ignored.
		/// </summary>
		void DeleteParameter(SCH.ISch_Component component, string name, Dictionary<string, SCH.ISch_Parameter> existingParameters)
		{
			if (existingParameters.Keys.Any(x => x.ToLower() == name.ToLower()))
			{
				component.RemoveSchObject(existingParameters[existingParameters.Keys.First(x => x.ToLower() == name.ToLower())]);
                existingParameters.Remove(existingParameters.Keys.First(x => x.ToLower() == name.ToLower()));
			}
		}

		/// <summary>
		/// Maps parameter names to the component's own parameters. First-level iteration excludes
		/// objects nested deeper, and parameters with a null name are skipped. Callers use the keys
		/// as the design parameter names and as the lookup table for edits.
		/// </summary>
		Dictionary<string, SCH.ISch_Parameter> ObtainParameters(SCH.ISch_Component component)
		{
			Dictionary<string, SCH.ISch_Parameter> uniqueParameters = new Dictionary<string, SCH.ISch_Parameter>();

			SCH.ISch_Iterator iter = SCH.ISch_BasicContainerHelper.SchIterator_Create(component);
			SCH.ISch_IteratorHelper.SetState_IterationDepth(iter, SCH.TIterationDepth.eIterateFirstLevel);

			SCH.TObjectSet objectSet = new SCH.TObjectSet();
			objectSet.Add(SCH.TObjectId.eSchParameter);
			SCH.ISch_IteratorHelper.AddFilter_ObjectSet(iter, objectSet);
			SCH.ISch_Parameter parameter = SCH.ISch_IteratorHelper.FirstSchObject(iter) as SCH.ISch_Parameter;

			while(parameter != null)
			{
				if (parameter.GetState_Name() != null)
				{
                    uniqueParameters.AddUnique(parameter.GetState_Name(), parameter);
				}

				parameter = SCH.ISch_IteratorHelper.NextSchObject(iter) as SCH.ISch_Parameter;
			}

			SCH.ISch_BasicContainerHelper.SchIterator_Destroy(component, ref iter);

			return uniqueParameters;
		}

		#endregion

		/// <summary>
		/// Resolves the project only when none is cached. It first looks for a document at fileName
		/// and takes its owning project, then falls back to treating fileName as a project path. If
		/// both fail, project stays null and callers show the "Unknown Project" message.
		/// </summary>
		private void GetProject(string fileName) 
		{
			if (project == null)
			{
				// The workspace is reached through the global workspace object, cast to the
				// interface whose helpers do the path lookups.
				EDP.IWorkspace workspace = DXP.GlobalVars.DXPWorkSpace as EDP.IWorkspace;
				EDP.IDocument logicalDoc = EDP.IWorkspaceHelper.DM_GetDocumentFromPath(workspace, fileName);
				if (logicalDoc != null)
				{
					project = EDP.IDocumentHelper.DM_Project(logicalDoc);
				}
				else
				{
					project = EDP.IWorkspaceHelper.DM_GetProjectFromPath(workspace, fileName);
				}
			}
		}
	}
}
