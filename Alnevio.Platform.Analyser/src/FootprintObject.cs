/*
 * Represents a library footprint in the vault as an attribute-backed object that adds a
 * footprint-name attribute to the entries inherited from AlnevioVaultObject. The static
 * constructor builds the rendition/validator pairs once for the type. Each instance constructor
 * then replays those pairs through ExtendDataSources, so attributeData holds the base entries
 * followed by the name entry. Vault lookups key the footprint by its library file hash, and
 * DetermineVaultAction maps the recorded match type to the action the analyser should take.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Collections.Generic;
using Alnevio.Platform.Core;
using Alnevio.Platform.Resources;
using Alnevio.ApiServer.SYMENIA.ClientDto;

namespace Alnevio.Platform.Analyser
{
    public class FootprintObject : AlnevioVaultObject
    {
        /// <summary>
        /// These values are positions into attributeData, so they must agree with the order in
        /// which ExtendDataSources adds entries, with footprint_name coming after the base entries.
        /// </summary>
        public enum index
        {
            vault_guid = 0,
            item_guid = 1,
            revision_guid = 2,
            item_hrid = 3,
            match_type = 4,
            action_type = 5,
            lib_file = 6,
            lib_file_hash = 7,
            footprint_name = 8
        }

        [XmlIgnore]
        public static Dictionary<DataSourceRendition, DataSourceValidator> dataSourceRenditionValidatorPair = new Dictionary<DataSourceRendition, DataSourceValidator>();

        [XmlIgnore]
        public static List<DataSourceRendition> DynamicDataSourceRendition { get { return dataSourceRenditionValidatorPair.Keys.ToList(); } }

        [XmlIgnore]
        public static List<DataSourceValidator> DynamicDataSourceValidator { get { return dataSourceRenditionValidatorPair.Values.ToList(); } }

        static FootprintObject()
        {
            var baseDataSourceRendition = CoreExtensions.CreateNewDataSourceRendition(AlnevioVaultObject.dataSourceRendition);
            var baseDataSourceValidator = CoreExtensions.CreateNewDataSourceValidator(AlnevioVaultObject.dataSourceValidator, true);

            // Pairs each base rendition with the validator at the same list position; ToDictionary
            // throws if two renditions compare equal.
            dataSourceRenditionValidatorPair = baseDataSourceRendition.ToDictionary(x => x, x => baseDataSourceValidator[baseDataSourceRendition.IndexOf(x)]);

            var maxExistingPosition = baseDataSourceRendition.Max(x => x.defaultAttributePosition);

            // The name entry takes the next default position after the highest base position, so a
            // base maximum of 7 places it at 8.
            dataSourceRenditionValidatorPair.Add(new DataSourceRendition("fo_FootprintName", "Footprint Name", String.Empty, false, 0, ++maxExistingPosition, AlnevioUIElements.E_UIType.AlnevioUITextBox, null), new DataSourceValidator("fo_FootprintName", typeof(string), null, null, null, true, true, false, false, false));
        }

        /// <summary>
        /// ExtendDataSources has to run before anything reads FootprintName, because that property
        /// indexes straight into attributeData.
        /// </summary>
        public FootprintObject()
        {
            associatedImage16 = ImageLibrary.altiumFootprint16;
            ExtendDataSources();
        }

        public FootprintObject(string vaultGUID, string itemGUID, string revisionGUID, string footprintName)
            : base(vaultGUID, itemGUID, revisionGUID)
        {
            associatedImage16 = ImageLibrary.altiumFootprint16;
            // The entries must exist before the FootprintName setter below writes into the
            // footprint_name slot.
            ExtendDataSources();

            FootprintName = footprintName;
        }

        void ExtendDataSources()
        {
            foreach (KeyValuePair<DataSourceRendition, DataSourceValidator> drv in dataSourceRenditionValidatorPair)
                AddAttributeDataEntry(drv.Value, drv.Key);
        }

        [XmlIgnore]
        public string FootprintName { get { return attributeData[(int)index.footprint_name].current.ToStringEx(); } set { attributeData[(int)index.footprint_name].current = value; } }

        public override string VaultKeyValue() { return LibraryFileHash; }

        public override string VaultKeyName() { return LIBRARY_FILE_HASH; }

        public override string VaultComment() { return FootprintName; }

        /// <summary>
        /// A guid or hash match needs no work. An hrid match or no match needs a file hash to
        /// upload: if the hash is empty, the footprint is invalid; otherwise an hrid match gets a
        /// new revision and no match gets a new item. Any other match type gives
        /// failed_to_determine.
        /// </summary>
        public override E_VaultItemActionType DetermineVaultAction()
        {
            switch ( MatchType )
            {
                case E_VaultItemMatchType.matched_on_guid:
                case E_VaultItemMatchType.matched_on_hash:
                    return E_VaultItemActionType.no_action;
                case E_VaultItemMatchType.matched_on_hrid:
                case E_VaultItemMatchType.no_match:
                    if (LibraryFileHash.ToStringEx() == String.Empty)
                        return E_VaultItemActionType.error_invalid_footprint;
                    if (MatchType == E_VaultItemMatchType.matched_on_hrid)
                        return E_VaultItemActionType.create_new_revision;
                    if (MatchType == E_VaultItemMatchType.no_match)
                        return E_VaultItemActionType.create_new_item;
                    break;
            }
            return E_VaultItemActionType.failed_to_determine;
        }
    }
}
