/*
 * Represents a library symbol in the vault as an attribute-backed object that adds a symbol-name
 * attribute to the entries shared with AlnevioVaultObject. A static constructor pairs each base
 * rendition with its validator and appends the name entry once per type. Both instance
 * constructors copy every pair into attributeData before the name is read or written. The library
 * file hash is the vault key, and DetermineVaultAction turns the match type into an action, or
 * into error_invalid_symbol when no hash exists.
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
    public class SymbolObject : AlnevioVaultObject
    {
        /// <summary>
        /// The numbers index attributeData and only hold if entries are added in this order, with
        /// symbol_name after the base entries.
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
            symbol_name = 8
        }

        [XmlIgnore]
        public static Dictionary<DataSourceRendition, DataSourceValidator> dataSourceRenditionValidatorPair = new Dictionary<DataSourceRendition, DataSourceValidator>();

        [XmlIgnore]
        public static List<DataSourceRendition> DynamicDataSourceRendition { get { return dataSourceRenditionValidatorPair.Keys.ToList(); } }

        [XmlIgnore]
        public static List<DataSourceValidator> DynamicDataSourceValidator { get { return dataSourceRenditionValidatorPair.Values.ToList(); } }

        static SymbolObject()
        {
            var baseDataSourceRendition = CoreExtensions.CreateNewDataSourceRendition(AlnevioVaultObject.dataSourceRendition);
            var baseDataSourceValidator = CoreExtensions.CreateNewDataSourceValidator(AlnevioVaultObject.dataSourceValidator, true);

            // Validators are matched to renditions by list position, so both base lists must have
            // the same order and length.
            dataSourceRenditionValidatorPair = baseDataSourceRendition.ToDictionary(x => x, x => baseDataSourceValidator[baseDataSourceRendition.IndexOf(x)]);

            var maxExistingPosition = baseDataSourceRendition.Max(x => x.defaultAttributePosition);

            // The new entry's default position is one past the largest base position: a base
            // maximum of 7 gives 8.
            dataSourceRenditionValidatorPair.Add(new DataSourceRendition("so_SymbolName", "Symbol Name", String.Empty, false, 0, ++maxExistingPosition, AlnevioUIElements.E_UIType.AlnevioUITextBox, null), new DataSourceValidator("so_SymbolName", typeof(string), null, null, null, true, true, false, false, false));
        }

        /// <summary>
        /// Calls ExtendDataSources first; without it, attributeData lacks the symbol_name slot that
        /// SymbolName reads.
        /// </summary>
        public SymbolObject()
        {
            associatedImage16 = ImageLibrary.altiumSymbol16;
            ExtendDataSources();
        }

        public SymbolObject(string vaultGUID, string itemGUID, string revisionGUID, string symbolName)
            : base(vaultGUID, itemGUID, revisionGUID)
        {
            associatedImage16 = ImageLibrary.altiumSymbol16;
            ExtendDataSources();

            // Runs only after ExtendDataSources, because the setter writes into the symbol_name
            // slot.
            SymbolName = symbolName;
        }

        void ExtendDataSources()
        {
            foreach (KeyValuePair<DataSourceRendition, DataSourceValidator> drv in dataSourceRenditionValidatorPair)
                AddAttributeDataEntry(drv.Value, drv.Key);
        }

        [XmlIgnore]
        public string SymbolName { get { return attributeData[(int)index.symbol_name].current.ToStringEx(); } set { attributeData[(int)index.symbol_name].current = value; } }

        /// <summary>
        /// The hash, not the symbol name, identifies the item in the vault; the name is only the
        /// vault comment.
        /// </summary>
        public override string VaultKeyValue() { return LibraryFileHash; }

        public override string VaultKeyName() { return LIBRARY_FILE_HASH; }

        public override string VaultComment() { return SymbolName; }

        /// <summary>
        /// A guid or hash match gives no_action. For an hrid match or no match, an empty hash gives
        /// error_invalid_symbol; otherwise an hrid match gives a new revision and no match gives a
        /// new item. Other match types fall through to failed_to_determine.
        /// </summary>
        public override E_VaultItemActionType DetermineVaultAction()
        {
            switch (MatchType)
            {
                case E_VaultItemMatchType.matched_on_guid:
                case E_VaultItemMatchType.matched_on_hash:
                    return E_VaultItemActionType.no_action;
                case E_VaultItemMatchType.matched_on_hrid:
                case E_VaultItemMatchType.no_match:
                    if (LibraryFileHash.ToStringEx() == String.Empty)
                        return E_VaultItemActionType.error_invalid_symbol;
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
