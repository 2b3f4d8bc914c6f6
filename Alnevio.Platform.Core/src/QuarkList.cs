/*
 * Stores QuarkObjects keyed by AttributeName. Adding one whose name is already present replaces
 * the old entry in place and carries over its binding fields, and indexers look entries up by
 * name, by friendly name plus partial name, or by position.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alnevio.Platform.Core
{
    /// <summary>
    /// QuarkList is similar to Generic List except than it does not allow for the duplication of Quark Objects.
    /// </summary>
    public class QuarkList : List<QuarkObject>
    {
        /// <summary>
        /// Hides List.Add with new, so calls made through a List&lt;QuarkObject&gt; or interface
        /// reference bypass this check. For example, adding a new B to [A, B, C] gives [A, B', C],
        /// with B' taking the old B's four binding fields.
        /// </summary>
        public new void Add(QuarkObject quarkObject)
        {
            if (this.Where(x => x.AttributeName == quarkObject.AttributeName).ToList().Count > 0)
            {
                // Preserve Dynamic GenericUIElementPopulation Data

                QuarkObject existingQuarkObject = this.Where(x => x.AttributeName == quarkObject.AttributeName).First();

                quarkObject.associatedAtomicObject = existingQuarkObject.associatedAtomicObject;
                quarkObject.associatedFieldIndex = existingQuarkObject.associatedFieldIndex;
                quarkObject.controlType = existingQuarkObject.controlType;
                quarkObject.compositeTransferFunction = existingQuarkObject.compositeTransferFunction;

                // Replace Duplicate Quark Object With Updated Quark Object

                Int32 quarkObjectIndex = IndexOf(existingQuarkObject);
                RemoveAt(quarkObjectIndex);
                Insert(quarkObjectIndex, quarkObject);
            }
            else
                base.Add(quarkObject); // Add New Quark Object To List
        }

        #region Copy Methods

        /// <summary>
        /// Entries with a compositeTransferFunction keep their original value.
        /// </summary>
        public void CopyCurrentToOriginal()
        {
            // Copy Current Values To Original Values
            for (Int32 i = 0; i < Count; i++) if (this[i].compositeTransferFunction is null) this[i].original = this[i].current;
        }

        #endregion

        #region Indexers

        public QuarkObject this[String attributeName]
        {
            get
            {
                return this.Any(x => x.AttributeName == attributeName) ? this.Where(x => x.AttributeName == attributeName).First() : null;
            }
        }

        /// <summary>
        /// Finds entries by a case-insensitive match on the full friendly name plus a substring of
        /// AttributeName, returning the first match or null.
        /// </summary>
        public QuarkObject this[String attributeFriendlyName, String partialAttributeName]
        {
            get
            {
                return this.Any(x => x.AttributeFriendlyName.ToLower() == attributeFriendlyName.ToLower() && x.AttributeName.ToLower().Contains(partialAttributeName.ToLower())) ?
                       this.Where(x => x.AttributeFriendlyName.ToLower() == attributeFriendlyName.ToLower() && x.AttributeName.ToLower().Contains(partialAttributeName.ToLower())).First() : null;
            }
        }

        /// <summary>
        /// List.IndexOf gives -1 when the object is absent.
        /// </summary>
        public Int32 this[QuarkObject quarkObject]
        {
            get { return IndexOf(quarkObject); }
        }

        #endregion
    }
}
