/*
 * Builds a ComponentObject for one design component from its schematic parts. Vault, item,
 * revision and symbol identifiers come from the first schematic part, and the unique ids of all
 * parts are passed on. Parameters on that first part then fill the current values of matching
 * parametric attributes. Finally, values written as "=Name" are replaced by the current value of
 * the attribute with that friendly name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using EDP;
using SCH;

using Alnevio.Platform.Analyser;
using Alnevio.Platform.Core;

namespace Alnevio.Application.Altium
{
    public class ComponentObjectFactory
    {
        /// <summary>
        /// designSchematicComponents must not be empty, because First() throws
        /// InvalidOperationException on an empty list.
        /// </summary>
        internal static ComponentObject CreateComponentObject(Dictionary<DataSourceRendition, DataSourceValidator> dataSourceRenditionValidatorPair, EDP.IComponent designComponent, List<ISch_Component> designSchematicComponents)
        {
            ISch_Component schematicComponent = designSchematicComponents.First();
            string componentVaultGUID = schematicComponent.GetState_VaultGUID().ToStringEx();
            string componentItemGUID = string.Empty;
            string componentRevisionGUID = string.Empty;
            string symbolVaultGUID = string.Empty;
            string symbolItemGUID = string.Empty;
            string symbolRevisionGUID = string.Empty;
            // Item, revision and symbol identifiers are read only when the part has a vault GUID;
            // otherwise they stay empty strings and are passed on that way.
            if(componentVaultGUID != string.Empty)
            {
                componentItemGUID = schematicComponent.GetState_ItemGUID();
                componentRevisionGUID = schematicComponent.GetState_RevisionGUID();
                symbolVaultGUID = schematicComponent.GetState_SymbolVaultGUID();
                symbolItemGUID = schematicComponent.GetState_SymbolItemGUID();
                symbolRevisionGUID = schematicComponent.GetState_SymbolRevisionGUID();
            }
            ComponentObject comp = new ComponentObject(dataSourceRenditionValidatorPair,	componentVaultGUID,
                                                                componentItemGUID,
                                                                componentRevisionGUID,
                                                                designComponent.DM_UniqueId(),
                                                                designSchematicComponents.Select(x => x.GetState_UniqueId()).ToList(),
                                                                designComponent.DM_Description(),
                                                                designComponent.DM_AssignedDesignator());
            comp.AddSymbol(new SymbolObject(    symbolVaultGUID, 
                                         symbolItemGUID, 
                                         symbolRevisionGUID,
                                         schematicComponent.GetState_SymbolReference()));

            // The iterator walks only first-level child objects of the schematic part and filters
            // them to parameters, so the parameters of nested objects are not read.
            ISch_Iterator iter		= schematicComponent.SchIterator_Create();			
            iter.SetState_IterationDepth (TIterationDepth.eIterateFirstLevel);
            TObjectSet objectSet	= new TObjectSet();
            objectSet.Add (TObjectId.eParameter);
            iter.AddFilter_ObjectSet(objectSet);

            ISch_Parameter p		= iter.FirstSchObject() as ISch_Parameter;
            while (p != null)
            {
                string parameterName = p.GetState_Name();
                string parameterValue = p.GetState_Text();
                // A parameter matches a rendition whose attributeName contains co_ParametricParam
                // and whose friendly name equals the parameter name exactly. If several renditions
                // match, the first key in dictionary order wins, and parameters with no match are
                // ignored.
                if (dataSourceRenditionValidatorPair.Keys.Any(x => (x.attributeName.Contains("co_ParametricParam") && x.friendlyAttributeName == parameterName)))
                {
                    DataSourceRendition correspondingDataSourceRendition = dataSourceRenditionValidatorPair.Keys.Where(x => (x.attributeName.Contains("co_ParametricParam") && x.friendlyAttributeName == parameterName)).First();
                    comp.attributeData[correspondingDataSourceRendition.attributeName].current = parameterValue;
                }
            	p = iter.NextSchObject() as ISch_Parameter;
            }
            
            // References are resolved in a single pass. For example, "=Value" copies the current
            // value of the attribute whose friendly name is Value, and TrimStart removes every
            // leading '=', so "==Value" resolves the same way. A name with no match is left as
            // written. A target that itself holds "=..." is copied as that text unless the loop
            // has already resolved it.
            foreach(QuarkObject quark in comp.attributeData)
            {
                if(quark.current.ToStringEx().StartsWith("="))
                {
                    string attributeFriendlyName = quark.current.ToStringEx().TrimStart('=');
                    if(comp.attributeData.Any(x => x.AttributeFriendlyName == attributeFriendlyName))
                    {
                        quark.current = comp.attributeData.First(x => x.AttributeFriendlyName == attributeFriendlyName).current;
                    }
                }
            }
            schematicComponent.SchIterator_Destroy(ref iter);	

            return comp;
        }

    }
}
