/*
 * Describes one library component's link to a vault as a row in a data table. Each field value
 * sits in a slot of the inherited attributeData array, reached through the index enum. The slots
 * are shown and checked through the matching dataSourceRendition and dataSourceValidator entries.
 * Subclasses override DetermineVaultAction and the vault key methods. Everything shown to the user
 * comes from DetermineVaultAction: the Action column text from CalculateActionTypes, and the
 * status icon from GetPrivateVaultStatus. MatchType is stored, and CalculateMatchedTypes turns it
 * into display text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;
using Altium.Sdk;
using Altium.Sdk.DxpAppServer;
using Alnevio.ApiServer.SYMENIA.ClientDto;
using Alnevio.Platform.Cloud;
using Alnevio.Platform.Core;
using Alnevio.Platform.Resources;

namespace Alnevio.Platform.Analyser {
    public class AlnevioVaultObject : AtomicObject {

        public const string                             LIBRARY_FILE_HASH   = "LibraryFileHash";

        /// <summary>
        /// Descriptors used to standardize vault actions and match indications.
        /// </summary>
        public enum E_VaultItemActionType { no_action = 0, failed_invalid_alnevio_id = 1, create_new_item = 2, create_new_revision = 3
                                            , error_invalid_symbol = 4, error_invalid_footprint = 5, error_invalid_ecad = 6, failed_to_determine = 7
                                            , sync_disabled_by_user = 8, sync_links_with_design = 9}
        /// <summary>
        /// Only matched_on_guid makes MatchedInVault true. The other match kinds, such as hash or
        /// HRID, still count as not matched there.
        /// </summary>
        public enum E_VaultItemMatchType   { no_match = 0, matched_on_guid = 1, matched_on_hash = 2, matched_on_alnevio_id = 3, matched_on_hrid = 4, invalid_alnevio_id = 5}

        /// <summary>
        /// Positions into attributeData. The members follow the same order as the entries of
        /// dataSourceRendition and dataSourceValidator (vault GUID through library file hash), so a
        /// new field has to be added at the same position in all three. The action_type slot has no
        /// property here, because its column text is computed by CalculateActionTypes.
        /// </summary>
        public enum index                               {vault_guid = 0, item_guid, revision_guid, item_hrid, match_type, action_type, lib_file, lib_file_hash}

        /// <summary>
        /// The vault folder and item references are set at run time, and XmlIgnore leaves them out
        /// of XML serialization.
        /// </summary>
        [XmlIgnore]
        public VaultFolder                                      AssociatedVaultFolder                   { get; set; }
        [XmlIgnore]
        public VaultItem                                        AssociatedVaultItem                     { get; set; }
        /// <summary>
        /// XmlIgnore keeps the XmlSerializer from writing these wrappers, since their values are
        /// already held in attributeData.
        /// </summary>
        [XmlIgnore]
        public string                            VaultGUID                           { 
                                                                                                    get { return (this.attributeData[(int)AlnevioVaultObject.index.vault_guid].current                                                    ).ToStringEx();} 
                                                                                                    set {       this.attributeData[(int)AlnevioVaultObject.index.vault_guid].current                       = value;} }
        [XmlIgnore]
        public string                            ItemGUID                            { 
                                                                                                    get { return (this.attributeData[(int)AlnevioVaultObject.index.item_guid].current                                                      ).ToStringEx();} 
                                                                                                    set {       this.attributeData[(int)AlnevioVaultObject.index.item_guid].current                        = value;} }
        [XmlIgnore]
        public string                            RevisionGUID                        { 
                                                                                                    get { return (this.attributeData[(int)AlnevioVaultObject.index.revision_guid].current                                                  ).ToStringEx();} 
                                                                                                    set {       this.attributeData[(int)AlnevioVaultObject.index.revision_guid].current                    = value;} }
        [XmlIgnore]
        public string                            ItemHRID                            { 
                                                                                                    get { return (this.attributeData[(int)AlnevioVaultObject.index.item_hrid].current                                                      ).ToStringEx();} 
                                                                                                    set {       this.attributeData[(int)AlnevioVaultObject.index.item_hrid].current                        = value;} }
        [XmlIgnore]
        public AlnevioVaultObject.E_VaultItemMatchType? MatchType                           { 
                                                                                                   get { 
                                                                                                        return (this.attributeData[(int)AlnevioVaultObject.index.match_type].__current).ConvertOrNull<AlnevioVaultObject.E_VaultItemMatchType>();} 
                                                                                                   set {       
                                                                                                        this.attributeData[(int)AlnevioVaultObject.index.match_type].current                       = value;} }
        /// <summary>
        /// All vault objects will require a DetermineVaultAction function so that thay can accurately reflect the 
        /// impact of the determination methods based on the current GUID values in relation to the associated data source.
        /// Refreshing of the GUID state of the object data does not force an update to all vault objects, to do this page admins
        /// would have to call OnExternalUpdateRequest on all items in the page, this would be unneccessarily costly.
        /// </summary>
        public virtual AlnevioVaultObject.E_VaultItemActionType DetermineVaultAction() {
            // The base object always reports no_action, which GetPrivateVaultStatus shows as the
            // green checkmark and CalculateActionTypes shows as "No Action".
            return E_VaultItemActionType.no_action;
        }

        [XmlIgnore]
        public string                            LibraryFile                                { 
                                                                                                    get { return (this.attributeData[(int)AlnevioVaultObject.index.lib_file].current                                                       ).ToStringEx();} 
                                                                                                    set {       this.attributeData[(int)AlnevioVaultObject.index.lib_file].current                         = value;} }
        [XmlIgnore]
        public string                            LibraryFileHash                                { 
                                                                                                    get { return (this.attributeData[(int)AlnevioVaultObject.index.lib_file_hash].current                                                  ).ToStringEx();} 
                                                                                                    set {       this.attributeData[(int)AlnevioVaultObject.index.lib_file_hash].current                    = value;} }

        /// <summary>
        /// Gives each column its key, caption, visibility, minimum width and position. The three
        /// GUID columns are hidden at position -1. Item HRID, Match Type and Action are visible at
        /// positions 1 to 3. The library file and its hash are hidden at 5 and 6. Match Type and
        /// Action get composite transfer functions, so the grid shows the computed descriptor text
        /// instead of the stored raw value.
        /// </summary>
        public static readonly List<DataSourceRendition> 	     dataSourceRendition
			                                                        = new List<DataSourceRendition> {
			    new DataSourceRendition("cvo_VaultGUID"		            , "Vault GUID"              , String.Empty	                        ,localIsNormallyHidden: true   , localDefaultMinColumnWidth: 150 , localDefaultFieldPosition: -1 ),
			    new DataSourceRendition("cvo_ItemGUID"		            , "Item GUID"               , String.Empty	                        ,localIsNormallyHidden: true   , localDefaultMinColumnWidth: 150 , localDefaultFieldPosition: -1 ),
			    new DataSourceRendition("cvo_RevisionGUID"	            , "Revision GUID"           , String.Empty	                        ,localIsNormallyHidden: true   , localDefaultMinColumnWidth: 150 , localDefaultFieldPosition: -1 ),
			    new DataSourceRendition("cvo_ItemHRID"		            , "Item HRID"               , String.Empty	                        ,localIsNormallyHidden: false  , localDefaultMinColumnWidth: 250 , localDefaultFieldPosition: 1 	),
			    new DataSourceRendition("cvo_MatchType"		            , "Match Type"              , String.Empty	                        ,localIsNormallyHidden: false  , localDefaultMinColumnWidth: 250 , localDefaultFieldPosition: 2  , localCompositeTransferFunction : new QuarkObject.CompositeTransferFunction(CalculateMatchedTypes)	),
			    new DataSourceRendition("cvo_ActionType"	            , "Action"                  , String.Empty	                        ,localIsNormallyHidden: false  , localDefaultMinColumnWidth: 250 , localDefaultFieldPosition: 3  , localCompositeTransferFunction : new QuarkObject.CompositeTransferFunction(CalculateActionTypes)	),
                new DataSourceRendition("cvo_LibraryFile"               , "Library File"            , String.Empty                          ,localIsNormallyHidden: true   , localDefaultMinColumnWidth: 250 , localDefaultFieldPosition: 5  ),
			    new DataSourceRendition("cvo_LibraryFileHash"   	    , "Library File Hash"       , String.Empty	                        ,localIsNormallyHidden: true   , localDefaultMinColumnWidth: 250 , localDefaultFieldPosition: 6  )
			};

        /// <summary>
        /// Has one validator per rendition key, in the same order. Every column is typed as String,
        /// including Match Type and Action, whose display text is a string from the descriptor
        /// dictionaries.
        /// </summary>
        public static readonly List<DataSourceValidator>         dataSourceValidator
                                                                = new List<DataSourceValidator> {
			    new DataSourceValidator("cvo_VaultGUID"		    , typeof(String)	            , null, null, null, true , true, false, false, false	), 
			    new DataSourceValidator("cvo_ItemGUID"		    , typeof(String)	            , null, null, null, true , true, false, false, false	), 
			    new DataSourceValidator("cvo_RevisionGUID"	    , typeof(String)	            , null, null, null, true , true, false, false, false	), 
                new DataSourceValidator("cvo_ItemHRID"		    , typeof(String)	            , null, null, null, true , true, false, false, false	), 
			    new DataSourceValidator("cvo_MatchType"		    , typeof(String)	            , null, null, null, true , true, false, false, false	), 
			    new DataSourceValidator("cvo_ActionType" 	    , typeof(String)	            , null, null, null, true , true, false, false, false	), 
                new DataSourceValidator("cvo_LibraryFile"       , typeof(String)                , null, null, null, true , true, false, false, false	), 
			    new DataSourceValidator("cvo_LibraryFileHash"   , typeof(String)	            , null, null, null, true , true, false, false, false	)
			};


        /// <summary>
        /// The static lists are passed to the base constructor, so all instances share the same
        /// column definitions.
        /// </summary>
        public AlnevioVaultObject() : base(dataSourceValidator, dataSourceRendition) {
            associatedImage16                       = ImageLibrary.altiumComponent16;
            // A new object starts as no_match, so its Match Type column reads "Not Found" until a
            // match is recorded.
            MatchType                               = E_VaultItemMatchType.no_match;
        }

        /// <summary>
        /// Chaining to this() sets the icon and the no_match default first, and then the three
        /// GUIDs are stored.
        /// </summary>
        public AlnevioVaultObject(string vaultGUID, string itemGUID, string revisionGUID)
        : this(){
            VaultGUID                               = vaultGUID;
            ItemGUID                                = itemGUID;
            RevisionGUID                            = revisionGUID;
        }

        /// <summary>
        /// The dictionary is keyed by the enum's integer value. It has an entry for all six match
        /// types, so a lookup misses only on null or an integer outside the enum.
        /// </summary>
        public static readonly Dictionary<int, string> matchTypeDescriptors = new Dictionary<int, string>{
            { (int)E_VaultItemMatchType.no_match                 , "Not Found"},
            { (int)E_VaultItemMatchType.matched_on_guid          , "Vault Match On GUID"},
            { (int)E_VaultItemMatchType.matched_on_hash          , "Vault Match On Binary Data"},
            { (int)E_VaultItemMatchType.matched_on_alnevio_id      , "Vault Match On Alnevio ID"},
            { (int)E_VaultItemMatchType.matched_on_hrid          , "Vault Match On HRID"},
            { (int)E_VaultItemMatchType.invalid_alnevio_id         , "Invalid Alnevio ID"},
        };

        /// <summary>
        /// Has one label for each of the ten action types. The keys are integers, so the lookup in
        /// CalculateActionTypes must cast the enum the same way.
        /// </summary>
        public static readonly Dictionary<int, string> actionTypeDescriptors = new Dictionary<int, string>{
            { (int)E_VaultItemActionType.no_action              , "No Action"},
            { (int)E_VaultItemActionType.failed_invalid_alnevio_id, "Error - Invalid Alnevio ID"},
            { (int)E_VaultItemActionType.create_new_item        , "Create New Item"},
            { (int)E_VaultItemActionType.create_new_revision    , "Create New Revision"},
            { (int)E_VaultItemActionType.error_invalid_symbol   , "Error - Invalid Symbol"},
            { (int)E_VaultItemActionType.error_invalid_footprint, "Error - Invalid Footprint"},
            { (int)E_VaultItemActionType.error_invalid_ecad     , "Error - Invalid ECAD Data"},
            { (int)E_VaultItemActionType.failed_to_determine    , "Error - Unknown"},
            { (int)E_VaultItemActionType.sync_disabled_by_user  , "Update Disabled By User"},
            { (int)E_VaultItemActionType.sync_links_with_design , "Update Links In Design"},
        };

        /// <summary>
        /// Reads the raw match_type slot directly instead of the MatchType property. A null or
        /// unknown value returns an empty string, so the cell is blank rather than an error.
        /// errorOccurred is always false. For example, a stored matched_on_hash gives "Vault Match
        /// On Binary Data".
        /// </summary>
        private static object   CalculateMatchedTypes(Core.AtomicObject associatedAtomicObject, bool originalNotCurrent, out bool errorOccurred) {
            errorOccurred                                   = false;
            AlnevioVaultObject.E_VaultItemMatchType? matchType       = ((associatedAtomicObject as AlnevioVaultObject).attributeData[(int)AlnevioVaultObject.index.match_type].__current).ConvertOrNull<AlnevioVaultObject.E_VaultItemMatchType>();
            if(matchType != null && matchTypeDescriptors.ContainsKey((int)matchType))
                return matchTypeDescriptors[(int)matchType];
            return String.Empty;
        }

        /// <summary>
        /// Calls the virtual DetermineVaultAction each time the column is rendered. The shown text
        /// therefore follows the subclass's current logic, with no stored action value. For
        /// example, a subclass returning create_new_revision shows "Create New Revision".
        /// </summary>
        private static object   CalculateActionTypes(Core.AtomicObject associatedAtomicObject, bool originalNotCurrent, out bool errorOccurred) {
            errorOccurred                                   = false;
            AlnevioVaultObject.E_VaultItemActionType  actionType     = (associatedAtomicObject as AlnevioVaultObject).DetermineVaultAction();
            if(actionTypeDescriptors.ContainsKey((int)actionType))
                return actionTypeDescriptors[(int)actionType];
            return String.Empty;
        }

        /// <summary>
        /// Maps the same action that the Action column shows onto a 16-pixel status icon. Blue add
        /// means a new item, and orange add means a new revision. Every failure, and sync disabled
        /// by the user, shares the delete icon. Link add means a design link update, and the green
        /// checkmark means no action.
        /// </summary>
        public Image            GetPrivateVaultStatus() {
            // Every enum member has a case below, so the transparent default is returned only for
            // an integer cast outside the enum.
            Image                                           toReturn            = ImageLibrary.transparent16;
            switch(DetermineVaultAction()) {
            case E_VaultItemActionType.create_new_item:                
                toReturn                                                            = ImageLibrary.addBlue16;
                break;
            case E_VaultItemActionType.create_new_revision:
                toReturn                                                            = ImageLibrary.addOrange16;
                break;
            case E_VaultItemActionType.failed_invalid_alnevio_id:         
            case E_VaultItemActionType.error_invalid_symbol:            
            case E_VaultItemActionType.error_invalid_footprint:         
            case E_VaultItemActionType.error_invalid_ecad:              
            case E_VaultItemActionType.failed_to_determine:             
            case E_VaultItemActionType.sync_disabled_by_user:           
                toReturn                                                            = ImageLibrary.delete16;
                break;
            case E_VaultItemActionType.sync_links_with_design:
                toReturn                                                            = ImageLibrary.linkAdd16;
                break;
            case E_VaultItemActionType.no_action:
                toReturn                                                            = ImageLibrary.checkmarkGreen16;
                break;
            }
            return toReturn;
        }
        
        /// <summary>
        /// Subclasses override the vault key name, key value and comment. The base versions return
        /// empty strings.
        /// </summary>
        public virtual string VaultKeyValue() { 
            return String.Empty; 
        }
        public virtual string VaultKeyName() { 
            return String.Empty; 
        }
        public virtual string VaultComment() { 
            return String.Empty; 
        }

        /// <summary>
        /// Depends only on whether AssociatedVaultItem has been set, independent of MatchType. An
        /// object can therefore exist in the vault while MatchedInVault is false, for example after
        /// a hash match.
        /// </summary>
        public bool ExistsInVault {
            get {
                return AssociatedVaultItem != null;
            }
        }

        public bool MatchedInVault {
            get { 
                return MatchType == E_VaultItemMatchType.matched_on_guid;
            }
        }
    }
}
