/*
 * Holds one row of a side-by-side comparison: slot 0 carries a description object, and each later
 * attribute slot holds one compared object, filled by identifier through
 * AddAtomicObjectComparisonElement. ExecuteComparison walks those later slots, records whether
 * slots were empty or missing, and sets the match flag. The status methods then turn these flags
 * into an icon, a label and a row colour, all using one shared order of checks. An optional extra
 * status flag, null by default, can force ObjectsAndLinksMatch to false.
 * CompareAtomicComparisonObjects compares two whole rows slot by slot by text value, and can
 * recurse into child rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Alnevio.Platform.Resources;

namespace Alnevio.Platform.Core
{
    public class AtomicComparisonObject : AtomicObject
    {
        /// <summary>
        /// Set by ExecuteComparison when a null comparison slot is met before the first compared
        /// object; a row counts as added or deleted only when exactly one of this flag and
        /// nextObjectMissing is true.
        /// </summary>
        internal bool firstObjectMissing = false;
        /// <summary>
        /// Set when a comparison slot is null while the first object was present; it is never set
        /// once firstObjectMissing is true.
        /// </summary>
        internal bool nextObjectMissing = false;
        bool objectsMatch;
        /// <summary>
        /// Null means no extra status is recorded; only an explicit false changes
        /// ObjectsAndLinksMatch and ExtraCompareStatusIsMatch.
        /// </summary>
        internal Nullable<bool> extraCompareStatusIsMatch = null;

        /// <summary>
        /// False whenever the extra status is explicitly false; otherwise the plain object match
        /// result.
        /// </summary>
        internal bool ObjectsAndLinksMatch
        {
            get
            { 
                if (extraCompareStatusIsMatch != null && (bool)extraCompareStatusIsMatch == false)
                    return false;
                else
                    return objectsMatch; 
            }
        }

        internal bool ObjectsMatch
        {
            get
            {
                return objectsMatch;
            }
        }

        /// <summary>
        /// True when the extra status is null or true, so an unset status counts as a match.
        /// </summary>
        internal bool ExtraCompareStatusIsMatch
        {
            get
            {
                return (extraCompareStatusIsMatch == null || (bool)extraCompareStatusIsMatch == true);
            }
        }

        /// <summary>
        /// Read by CompareAtomicComparisonObjects when recurseOnChildren is set; children of two
        /// rows are paired by position.
        /// </summary>
        internal List<AtomicComparisonObject> childAtomicComparisonObjects = new List<AtomicComparisonObject>();

        /// <summary>
        /// Stays true until ExecuteComparison meets a slot holding a compared object; every status
        /// method tests it before any other flag.
        /// </summary>
        internal bool objectsEmpty = true;

        internal List<string> compressedDescriptors = new List<string>();

        /// <summary>
        /// Fixed slots that come before the compared objects. ExecuteComparison starts its scans at
        /// the highest value here plus one, so with only compare_description (0) the compared
        /// objects begin at slot 1.
        /// </summary>
        public enum index
        {
            compare_description
        };
        
        /// <summary>
        /// Passes both lists to the base and also stores them in aoDataSourceValidator and
        /// aoDataSourceRendition.
        /// </summary>
        public AtomicComparisonObject(List<DataSourceValidator> initDataSourceValidator, List<DataSourceRendition> initDataSourceRendition)
        :base(initDataSourceValidator, initDataSourceRendition)
        {
            aoDataSourceValidator = initDataSourceValidator;
            aoDataSourceRendition = initDataSourceRendition;
        }

        /// <summary>
        /// A subclass that overrides this with more fixed slots moves the start of
        /// ExecuteComparison's scans to match.
        /// </summary>
        internal virtual Array GetIndexValues()
        {
            return Enum.GetValues(typeof(index));
        }

        public override string SummaryInformation()
        {
            return CompareDescription.Description;
        }

        /// <summary>
        /// Checks run in a fixed order. An empty row wins over everything. Next, exactly one
        /// missing side means added (first missing) or deleted (later missing). Only after that
        /// does the match flag choose between the warning and the check mark. If both missing flags
        /// are set, they are ignored and the match flag decides.
        /// </summary>
        public virtual Image GetCompareStatus()
        {
            if (objectsEmpty)
                return ImageLibrary.transparent16;
            else if (firstObjectMissing && !nextObjectMissing)
                return ImageLibrary.addBlue16;
            else if (!firstObjectMissing && nextObjectMissing)
                return ImageLibrary.delete16;
            else if (!objectsMatch)
                return ImageLibrary.warning16;
            else
                return ImageLibrary.checkmarkGreen16;
        }

        /// <summary>
        /// Uses the same order of checks as GetCompareStatus, so the label always agrees with the
        /// icon.
        /// </summary>
        internal virtual string GetCompareStatusString()
        {
            if (objectsEmpty)
                return "Empty";
            else if (firstObjectMissing && !nextObjectMissing)
                return "Added";
            else if (!firstObjectMissing && nextObjectMissing)
                return "Deleted";
            else if (!objectsMatch)
                return "Different";
            else
                return "No Differences";
        }

        /// <summary>
        /// Same order again; an empty row gets null instead of a colour.
        /// </summary>
        internal virtual Nullable<Color> GetCompareStatusColour()
        {
            if (objectsEmpty)
                return null;
            else if (firstObjectMissing && !nextObjectMissing)
                return Color.LightBlue;
            else if (!firstObjectMissing && nextObjectMissing)
                return Color.LightCoral;
            else if (!objectsMatch)
                return Color.Orange;
            else
                return Color.LightGreen;
        }

        #region ExtraCompareStatus
        public virtual Image GetExtraCompareStatus()
        {
            return ImageLibrary.transparent16;
        }
        #endregion ExtraCompareStatus

        /// <summary>
        /// Typed view of slot 0; the getter casts, so that slot must hold a GenericObject or null.
        /// </summary>
        internal GenericObject CompareDescription
        {
            get { return (GenericObject)attributeData[(int)index.compare_description].current; }
            set { attributeData[(int)index.compare_description].current = value; }
        }

        /// <summary>
        /// Puts comparisonObject into every slot whose friendly name equals the identifier's
        /// UniqueIdentifier text; nothing changes when no slot matches, and slots with duplicate
        /// names all receive it.
        /// </summary>
        public void AddAtomicObjectComparisonElement(AtomicObject comparisonIdentifierObject, AtomicObject comparisonObject)
        {
            foreach (QuarkObject qo in this.attributeData)
            {
                if (qo.attributeFriendlyName == comparisonIdentifierObject.UniqueIdentifier.ToString())
                    qo.current = comparisonObject;
            }
        }

        /// <summary>
        /// Collects, in slot order, the current values that IsTypeDerivedFromType accepts as
        /// AtomicObject types, leaving out plain GenericObject values such as the description.
        /// </summary>
        internal List<AtomicObject> GetAtomicObjects()
        {
            List<AtomicObject> atomicObjects = new List<AtomicObject>();
            for (int i = 0; i < attributeData.Count; i++)
            {
                if (attributeData[i].current != null)
                {
                    Type currentType = attributeData[i].current.GetType();
                    if ((CoreExtensions.IsTypeDerivedFromType(currentType, typeof(AtomicObject))) && (currentType != typeof(GenericObject)))
                    {
                        atomicObjects.Add((AtomicObject)attributeData[i].current);
                    }
                }
            }
            return atomicObjects;
        }

        /// <summary>
        /// Same scan for any type T; it includes slot 0 and does not exclude GenericObject.
        /// </summary>
        internal List<T> GetComparisonElementObjects<T>()
        {
            List<T> comparisonObjects = new List<T>();
            for (int i = 0; i < attributeData.Count; i++)
            {
                if ((attributeData[i].current != null) && (CoreExtensions.IsTypeDerivedFromType(attributeData[i].current.GetType(), typeof(T))))
                    comparisonObjects.Add((T)attributeData[i].current);
            }
            return comparisonObjects;
        }

        /// <summary>
        /// Makes two passes over the comparison slots. The first pass takes the first slot holding
        /// a compared object as the reference. The second compares every later object with it
        /// through CompareAtomicObjects and stops at the first mismatch. Example: with slots [desc,
        /// A, null], slot 1 is the reference and is skipped, slot 2 sets nextObjectMissing, and the
        /// final check returns false (deleted).
        /// </summary>
        public override bool ExecuteComparison(Nullable<int> associatedFieldIndex = null, AttributeSelectConfigObject attributeCompareConfigObject = null)
        {
            // Get first non-null value.
            AtomicObject previousObject = null;
            // Assumed true until a comparison fails, so a row with one object or none stays
            // matched until the missing-flag check.
            objectsMatch = true;
            // Stays empty when no config object is given; otherwise its entries go unchanged to
            // CompareAtomicObjects.
            Dictionary<string, bool> comparisonConfig = new Dictionary<string, bool>();

            if (attributeCompareConfigObject != null)
                comparisonConfig = attributeCompareConfigObject.GetConfigurationAsDictionary<bool>();

            for (int i = GetIndexValues().Cast<int>().Max() + 1; i < attributeData.Count; i++)
            {
                if (attributeData[i].current != null)
                {
                    if ((CoreExtensions.IsTypeDerivedFromType(attributeData[i].current.GetType(), typeof(AtomicObject))) && (attributeData[i].current.GetType() != typeof(GenericObject)))
                    {
                        objectsEmpty = false;

                        previousObject = (AtomicObject)attributeData[i].current;
                        break;
                    }
                }
                else
                    firstObjectMissing = true;
            }

            for (int i = GetIndexValues().Cast<int>().Max() + 1; i < attributeData.Count; i++)
            {
                if (attributeData[i].current != null)
                {
                    if (!(CoreExtensions.IsTypeDerivedFromType(attributeData[i].current.GetType(), typeof(AtomicObject))) || (attributeData[i].current.GetType() == typeof(GenericObject)))
                        continue;

                    objectsEmpty = false;

                    // The reference-equality test below skips the reference object itself and any
                    // slot that holds the same instance.
                    AtomicObject currentObject = (AtomicObject)attributeData[i].current;

                    // Compare object code.
                    if (previousObject == currentObject)
                        continue;

                    // Compare objects and data inside.
                    for (int j = 0; j < attributeData.Count; j++) 
                    {
                        objectsMatch = CompareAtomicObjects(previousObject, currentObject, comparisonConfig);
                        
                        if (!objectsMatch)
                            break;
                    }

                    if (objectsMatch)
                        continue;

                    // The first mismatch ends the scan and leaves objectsMatch false.
                    break;
                }
                else if (!firstObjectMissing)
                    nextObjectMissing = true;
            }

            // Exactly one missing flag means an added or deleted row, which is reported as a
            // mismatch even when the objects present agreed.
            if ((firstObjectMissing && !nextObjectMissing) || (!firstObjectMissing && nextObjectMissing))
                objectsMatch = false;

            return objectsMatch;
        }

        /// <summary>
        /// Returns true when the rows agree; results records that a difference was found. Slots are
        /// paired by index. A slot that is null in one row but not in the other ends the scan. Two
        /// compared objects of the same type differ if any attribute's ToStringEx text differs. The
        /// second row needs at least as many slots, and its object at least as many attributes, as
        /// the first.
        /// </summary>
        internal static bool CompareAtomicComparisonObjects(AtomicComparisonObject atomicComparisonObject1, AtomicComparisonObject atomicComparisonObject2, bool recurseOnChildren)
        {
            bool results = false;
            for (int j = 0; j < atomicComparisonObject1.attributeData.Count; j++)
            {
                QuarkObject atomicDataQ1 = atomicComparisonObject1.attributeData[j];
                QuarkObject atomicDataQ2 = atomicComparisonObject2.attributeData[j];

                if ((atomicDataQ1.current != null) && (atomicDataQ2.current != null))
                {
                    if ((atomicDataQ1.current.GetType() == atomicDataQ2.current.GetType()) && (CoreExtensions.IsTypeDerivedFromType(atomicDataQ1.current.GetType(), typeof(AtomicObject))) && (atomicDataQ1.current.GetType() != typeof(GenericObject)))
                    {
                        AtomicObject atomic1 = (AtomicObject)atomicDataQ1.current;
                        AtomicObject atomic2 = (AtomicObject)atomicDataQ2.current;

                        for (int i = 0; i < atomic1.attributeData.Count; i++)
                        {
                            if (CoreExtensions.ToStringEx(atomic1.attributeData[i].current) != CoreExtensions.ToStringEx(atomic2.attributeData[i].current))
                            {
                                results = true;
                                break;
                            }
                        }
                    }
                }
                else if (atomicDataQ1.current != null || atomicDataQ2.current != null)
                {
                    results = true;
                    break;
                }
            }

            // Children are checked only when recursion is requested and the rows themselves
            // matched. Different child counts mean a difference; otherwise children are compared
            // pairwise and any failing pair sets results. A null child list on only one side
            // counts as a difference.
            if (recurseOnChildren && !results)
            {
                if ((atomicComparisonObject1.childAtomicComparisonObjects != null) && (atomicComparisonObject2.childAtomicComparisonObjects != null))
                {
                    if (atomicComparisonObject1.childAtomicComparisonObjects.Count != atomicComparisonObject2.childAtomicComparisonObjects.Count)
                    {
                        results = true;
                    }
                    else
                    {
                        for (int i = 0; i < atomicComparisonObject1.childAtomicComparisonObjects.Count; i++)
                        {
                            AtomicComparisonObject next = atomicComparisonObject1.childAtomicComparisonObjects[i];
                            AtomicComparisonObject previous = atomicComparisonObject2.childAtomicComparisonObjects[i];
                            results |= !CompareAtomicComparisonObjects(next, previous, true);
                        }
                    }
                }
                else if (atomicComparisonObject1.childAtomicComparisonObjects != null || atomicComparisonObject2.childAtomicComparisonObjects != null)
                {
                    results = true;
                }
            }
            return !results;
        }
    }
}
