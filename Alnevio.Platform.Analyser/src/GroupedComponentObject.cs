/*
 * Collapses design components that share a component hash into one row, so identical parts appear
 * once with their combined designators and a count. CreateGroupedDesComponentObjects builds the
 * groups. The first component seen for each hash supplies the attribute values, vault item,
 * folder, symbols and footprints, and later ones add only designators and membership. Designators
 * and quantity are computed through composite transfer functions that call back into the group.
 * DetermineVaultAction starts from the group's match type, then lets its symbols, footprints and
 * members' sync flags override the result.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Collections.Generic;
using Alnevio.Platform.Core;
using Alnevio.Platform.Resources;
using DXP = DxpServerSDK.Classes;
using Alnevio.ApiServer.SYMENIA.ClientDto;

namespace Alnevio.Platform.Analyser
{
    public class GroupedComponentObject : ComponentObject
    {
        /// <summary>
        /// Holds the designators gathered from every member; both the joined designator text and
        /// the quantity are derived from it.
        /// </summary>
        protected List<string> allDesignators = new List<string>();

        [XmlIgnore]
        public List<ComponentObject> associatedComponentObjects = new List<ComponentObject>();

        public GroupedComponentObject()
            : base()
        {
            allowTextWrap = true;
        }

        [XmlIgnore]
        public bool SyncToVaultEnabled
        {
            // True only when every member has sync enabled; a group with no members reports true.
            // The setter writes the same value to every member.
            get { return !this.associatedComponentObjects.Any(x => !x.syncToVaultEnabled); }
            set { this.associatedComponentObjects.ForEach(x => x.syncToVaultEnabled = value); }
        }

        /// <summary>
        /// Steps run in order. First the match type is mapped. Then any symbol or footprint that is
        /// invalid or undetermined forces error_invalid_ecad. Next, pending symbol or footprint
        /// uploads raise an otherwise idle group to create_new_revision. Finally, disabled sync
        /// replaces any action that would do work. For example, matched_on_guid with one footprint
        /// needing create_new_item becomes create_new_revision, and then sync_disabled_by_user if
        /// any member has sync off.
        /// </summary>
        public override E_VaultItemActionType DetermineVaultAction()
        {
            var vaultItemActionType = E_VaultItemActionType.no_action;

            switch ( MatchType )
            {
                case E_VaultItemMatchType.invalid_alnevio_id:
                    vaultItemActionType = E_VaultItemActionType.failed_invalid_alnevio_id;
                    break;
                case E_VaultItemMatchType.matched_on_guid:
                    vaultItemActionType = E_VaultItemActionType.no_action;
                    break;
                case E_VaultItemMatchType.matched_on_alnevio_id:
                    vaultItemActionType = E_VaultItemActionType.sync_links_with_design;
                    break;
                case E_VaultItemMatchType.matched_on_hrid:
                    vaultItemActionType = E_VaultItemActionType.create_new_revision;
                    break;
                case E_VaultItemMatchType.no_match:
                    vaultItemActionType = E_VaultItemActionType.create_new_item;
                    break;
                // This case also catches matched_on_hash, which the switch does not map for
                // groups.
                default:
                    vaultItemActionType = E_VaultItemActionType.failed_to_determine;
                    break;
            }

            if (symbolObjects.Any(x => ( x.DetermineVaultAction() == E_VaultItemActionType.error_invalid_symbol || x.DetermineVaultAction() == E_VaultItemActionType.failed_to_determine )) ||
                    footprintObjects.Any(x => ( x.DetermineVaultAction() == E_VaultItemActionType.error_invalid_footprint || x.DetermineVaultAction() == E_VaultItemActionType.failed_to_determine )))
                        vaultItemActionType = E_VaultItemActionType.error_invalid_ecad;

            if ((vaultItemActionType == E_VaultItemActionType.no_action || vaultItemActionType == E_VaultItemActionType.sync_links_with_design) &&
                    ( symbolObjects.Any(x => ( x.DetermineVaultAction() == E_VaultItemActionType.create_new_item ||
                        x.DetermineVaultAction() == E_VaultItemActionType.create_new_revision )) ||
                        footprintObjects.Any(x => ( x.DetermineVaultAction() == E_VaultItemActionType.create_new_item ||
                        x.DetermineVaultAction() == E_VaultItemActionType.create_new_revision))))
            {
                vaultItemActionType = E_VaultItemActionType.create_new_revision;
            }

            // Error results such as error_invalid_ecad are replaced here too, since only no_action
            // and sync_links_with_design are exempt.
            if (!SyncToVaultEnabled && (vaultItemActionType != E_VaultItemActionType.no_action && vaultItemActionType != E_VaultItemActionType.sync_links_with_design))
            {
                vaultItemActionType = E_VaultItemActionType.sync_disabled_by_user;
            }

            return vaultItemActionType;
        }

        /// <summary>
        /// Walks the components in input order and searches the groups built so far for a matching
        /// hash. For example, two components with designators R1 and R2 sharing a hash, plus R3
        /// with another hash, give two groups; the first shows "R1, R2" with quantity 2.
        /// </summary>
        internal static List<GroupedComponentObject> CreateGroupedDesComponentObjects(Dictionary<DataSourceRendition, DataSourceValidator> dataSourceRenditionValidatorPair, List<ComponentObject> componentObjects)
        {
            var groupedComponentObjects = new List<GroupedComponentObject>();

            foreach (var componentObject in componentObjects)
            {
                GroupedComponentObject groupedComponentObject = null;

                if (groupedComponentObjects.Any(x => x.ComponentHash == componentObject.ComponentHash))
                {
                    groupedComponentObject = groupedComponentObjects.First(x => x.ComponentHash == componentObject.ComponentHash);
                    groupedComponentObject.allDesignators.AddUnique(componentObject.Designators);

                    groupedComponentObject.associatedComponentObjects.Add(componentObject);
                }
                else
                {
                    groupedComponentObject = new GroupedComponentObject();
                    // The data sources must be extended first so that the slots copied into and
                    // indexed below exist.
                    groupedComponentObject.ExtendDataSources(dataSourceRenditionValidatorPair);
                    groupedComponentObject.CopyFrom(componentObject, true, false, false, true, false, false, true);

                    // From here on, these two slots are computed from allDesignators rather than
                    // taken from the values copied from the first component.
                    groupedComponentObject.attributeData[(int)index.designators].compositeTransferFunction = new QuarkObject.CompositeTransferFunction(GroupDesignators);
                    groupedComponentObject.attributeData[(int)index.quantity].compositeTransferFunction = new QuarkObject.CompositeTransferFunction(CalculateQuantity);

                    groupedComponentObject.allDesignators.AddUnique(componentObject.Designators);
                    groupedComponentObject.AssociatedVaultItem = componentObject.AssociatedVaultItem;
                    groupedComponentObject.AssociatedVaultFolder = componentObject.AssociatedVaultFolder;

                    groupedComponentObject.associatedComponentObjects.Add(componentObject);

                    // Symbols and footprints come only from the first component seen for each
                    // hash.
                    componentObject.symbolObjects.ForEach(x => groupedComponentObject.AddSymbol(x));
                    componentObject.footprintObjects.ForEach(x => groupedComponentObject.AddFootprint(x));

                    groupedComponentObjects.Add(groupedComponentObject);
                }
            }

            return groupedComponentObjects;
        }

        /// <summary>
        /// Callback for the designators slot. An object that fails the type check gets the text
        /// "&lt;&lt; error &gt;&gt;", while errorOccurred stays false.
        /// </summary>
        internal static object GroupDesignators(AtomicObject associatedAtomicObject, bool originalNotCurrent, out bool errorOccurred)
        {
            errorOccurred = false;

            if (associatedAtomicObject.GetType().IsTypeDerivedFromType(typeof(GroupedComponentObject)))
                return (((GroupedComponentObject)associatedAtomicObject).GroupDesignators());

            return "<< error >>";
        }

        public override string GroupDesignators()
        {
            return String.Join(", ", this.allDesignators);
        }

        /// <summary>
        /// Callback for the quantity slot. It returns the boxed count, or the same error text as
        /// GroupDesignators when the type check fails.
        /// </summary>
        internal static object CalculateQuantity(AtomicObject associatedAtomicObject, bool originalNotCurrent, out bool errorOccurred)
        {
            errorOccurred = false;

            if (associatedAtomicObject.GetType().IsTypeDerivedFromType(typeof(GroupedComponentObject)))
                return (((GroupedComponentObject)associatedAtomicObject).CalculateQuantity());

            return "<< error >>";
        }

        /// <summary>
        /// Counts entries in allDesignators rather than members, so the quantity follows the
        /// designator list.
        /// </summary>
        public override int? CalculateQuantity()
        {
            return this.allDesignators.Count;
        }
    }
}
