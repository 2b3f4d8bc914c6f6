/*
 * Holds one data record as an indexed list of field values, each with a current and an original
 * value, alongside a validator list and a rendition list that describe the field at the same
 * index. Records are built from those description lists, grown field by field, copied, reset,
 * merged and compared through the current and original values, and moved to and from UI forms,
 * DataRows and XML files. Filtering tests the field values against a filter configuration, turning
 * enumerated values into their display text first. Each instance keeps its own external-update,
 * suspend/resume, image and field-update subscriptions, while a static table of image handlers is
 * shared by all instances and fired by key from UpdateImage.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Drawing;
using System.Collections.Generic;
using Alnevio.Platform.Resources;
using System.Data;
using System.Linq;
using System.Text;

namespace Alnevio.Platform.Core
{
    /// <summary>
    /// The XmlInclude attributes let XmlSerializer write and read these derived types where an
    /// AtomicObject is declared, such as the entries of childObjects.
    /// </summary>
    [XmlInclude(typeof(QuarkObject))]
    [XmlInclude(typeof(ViewAttributeConfigurationObject))]
    [XmlInclude(typeof(FilterAttributeConfigurationObject))]
    [XmlInclude(typeof(FilterConditionObject))]
    public class AtomicObject
    {
        public delegate void AssociatedImageUpdateDelegate(AtomicObject associatedImage);
        public delegate bool CompareQuarkDelegate(QuarkObject quarkObject);
        public delegate void QuarkAttributeUpdateDelegate(QuarkObject quarkObject);
        /// <summary>
        /// The boolean picks subscribe (true) or unsubscribe (false); the key function is stored,
        /// not called, so the key it returns is read fresh each time an image update runs.
        /// </summary>
        public delegate void SubscribeComponentImageUpdateHandler(bool subscribeNotUnsubscribe, UpdateImageHandler updateImageHandler, Func<String> updateImageKey);
        public delegate void SuspendSubscriberUpdateEvent(bool suspendNotResume);
        public delegate bool UpdateCallback(int elementIndex, Object newValue);
        /// <summary>
        /// imageKey defaults to an empty string, so handlers can be invoked with the image alone.
        /// </summary>
        public delegate void UpdateImageHandler(Image imageData, String imageKey = "");

        public enum E_FilterHitState
        {
            notFiltered = 0,
            failFilter = 1,
            passFilter = 2,
            partialFilter = 3,
        }

        /// <summary>
        /// Shared by every AtomicObject: each handler maps to a function returning the image key it
        /// wants, and UpdateImage on any instance calls that function to decide whether to notify
        /// the handler.
        /// </summary>
        static Dictionary<UpdateImageHandler, Func<String>> updateImageHandlers = new Dictionary<UpdateImageHandler, Func<String>>();

        /// <summary>
        /// Held in a static delegate field rather than a method, so it can be passed around as a
        /// SubscribeComponentImageUpdateHandler; adding goes through AddUnique and removal through
        /// RemoveIfExists on the shared dictionary.
        /// </summary>
        public static SubscribeComponentImageUpdateHandler SubscribeImageUpdates =
            (bool subscribeNotUnsubscribe, UpdateImageHandler updateImageHandler, Func<String> updateImageKey) =>
        {
            if (subscribeNotUnsubscribe)
            {
                updateImageHandlers.AddUnique(updateImageHandler, updateImageKey);
            }
            else
            {
                updateImageHandlers.RemoveIfExists(updateImageHandler);
            }
        };

        /// <summary>
        /// Shared by all instances and created on the first call to InitialiseDefaultValues, so it
        /// stays null until default values are first needed.
        /// </summary>
        internal static DefaultValueLibrary defaultValueLibrary = null;

        /// <summary>
        /// Per-instance subscribers, each list managed by the matching Register and Unregister
        /// methods.
        /// </summary>
        private AssociatedImageUpdateDelegate associatedImageUpdateHandler;
        private Action externalUpdateHandler;
        private Action suspendExternalUpdatesHandler;
        private Action resumeExternalUpdatesHandler;
        /// <summary>
        /// Only blocks OnExternalUpdate; image and field-update handlers still fire while this is
        /// set.
        /// </summary>
        private bool updatesSuspended;
        [XmlIgnore]
        public CompareQuarkDelegate compareQuarkHandler;
        /// <summary>
        /// Nullable so the backing value can exist before the constructor assigns a new Guid.
        /// </summary>
        private Guid? uniqueIdentifier;
        /// <summary>
        /// Backing field for both AssociatedBaseImage16 and AssociatedImage16.
        /// </summary>
        protected Image associatedImage16;
        protected List<DataSourceRendition> aoDataSourceRendition;
        protected List<DataSourceValidator> aoDataSourceValidator;
        internal QuarkAttributeUpdateDelegate quarkAttributeUpdateHandler;

        /// <summary>
        /// Always reads the backing field directly, so it gives the stored image even when a
        /// derived class overrides AssociatedImage16 to return something else.
        /// </summary>
        [XmlIgnore]
        public Image AssociatedBaseImage16
        {
            get { return this.associatedImage16; }
        }

        [XmlIgnore]
        public virtual Image AssociatedImage16
        {
            get { return this.associatedImage16; }
            set { this.associatedImage16 = value; }
        }

        /// <summary>
        /// Serialised as an AtomicChildObjects element holding one AtomicChildObject element per
        /// child.
        /// </summary>
        [XmlArray("AtomicChildObjects")]
        [XmlArrayItem("AtomicChildObject")]
        public AtomicObjectList childObjects = new AtomicObjectList();

        [XmlIgnore]
        public virtual string CompareFieldValue
        {
            get
            {
                //This should NEVER be hit - make sure to override for any class that uses comparison fields!
                return null;
            }
        }

        /// <summary>
        /// Excluded from XML, so a deserialised object starts with a null parent.
        /// </summary>
        [XmlIgnore]
        public AtomicObject parentAtomicObject = null;

        /// <summary>
        /// Climbs recursively to the top ancestor. For A whose parent is B, whose parent C has no
        /// parent: C gives null, B gives C because C's result is null, and A gives C because B's
        /// result is not null. An object with no parent gives null, not itself.
        /// </summary>
        internal AtomicObject RootParentAtomicObject
        {
            get
            {
                if ((this.parentAtomicObject != null) && (this.parentAtomicObject.RootParentAtomicObject != null))
                {
                    return this.parentAtomicObject.RootParentAtomicObject;
                }
                else
                {
                    return this.parentAtomicObject;
                }
            }
        }

        /// <summary>
        /// One entry per field, in the same order as aoDataSourceValidator and
        /// aoDataSourceRendition, since many methods index all three with the same number.
        /// </summary>
        [XmlArray("AtomicObjectFieldData")]
        [XmlArrayItem("QuarkObject")]
        public QuarkList attributeData = new QuarkList();
        
        [XmlIgnore]
        public Object associatedUIObject = null;

        /// <summary>
        /// Field index to field entry for fields taking part in comparison colouring; created on
        /// the first AddAttributeToComparisonAttributeList call and null until then.
        /// </summary>
        internal Dictionary<int, QuarkObject> comparisonFields = null;

        [XmlIgnore]
        public Object associatedNumericFilterHitState = null;

        [XmlIgnore]
        public Object associatedStringFilterHitState = null;

        [XmlIgnore]
        public Object associatedGenericFilterHitState = null;

        [XmlIgnore]
        public Object associatedNodeFilterHitState = null;

        [XmlIgnore]
        public Guid UniqueIdentifier
        {
            get { return this.uniqueIdentifier.Value; }
            set { this.uniqueIdentifier = value; }
        }

        [XmlIgnore]
        public Boolean allowTextWrap = false;

        [XmlIgnore]
        public String CheckBoxState { get; set; }

        [XmlIgnore]
        public Boolean ExpandTreeListNode { get; set; }

        /// <summary>
        /// Cleared by CopyFromDataRow once values have been read from a row.
        /// </summary>
        internal Boolean pendingRefreshFromDB = false;

        /// <summary>
        /// Copies both description lists into new lists, so later changes to the caller's lists do
        /// not show here. One field entry is created per validator entry, reading the rendition
        /// entry at the same index, so the rendition list needs at least as many entries. A field
        /// with an empty attributeName takes its index as its name, so field 3 becomes "3". The
        /// virtual ConfigureExtendedProperties then runs, followed by assignment of a new unique
        /// identifier.
        /// </summary>
        public AtomicObject(List<DataSourceValidator> initDataSourceValidator, List<DataSourceRendition> initDataSourceRendition)
        {
            this.attributeData.Clear();

            this.aoDataSourceValidator = new List<DataSourceValidator>(initDataSourceValidator ?? new List<DataSourceValidator>());
            this.aoDataSourceRendition = new List<DataSourceRendition>(initDataSourceRendition ?? new List<DataSourceRendition>());

            // The number of fields comes from the validator list; a null validator list leaves the
            // object with no fields.
            if (initDataSourceValidator != null)
            {
                for (int i = 0; i < initDataSourceValidator.Count; i++)
                {
                    this.attributeData.Add(new QuarkObject(this, i, initDataSourceRendition[i].controlType,
                        (initDataSourceRendition[i].attributeName != String.Empty ? initDataSourceRendition[i].attributeName : i.ToString()),
                        initDataSourceRendition[i].friendlyAttributeName,
                        initDataSourceRendition[i].compositeTransferFunction));
                }
            }
            
            // Called from the base constructor, so a derived override runs before the derived
            // class's constructor body.
            this.ConfigureExtendedProperties();
            this.uniqueIdentifier = System.Guid.NewGuid();
        }

        /// <summary>
        /// Stores the given lists as they are, without copying, and leaves attributeData untouched,
        /// so the new lists must line up index by index with the existing fields.
        /// </summary>
        public void ConfigureAlternateDataSources(List<DataSourceRendition> initDataSourceRendition, List<DataSourceValidator> initDataSourceValidator)
        {
            this.aoDataSourceRendition = initDataSourceRendition;
            this.aoDataSourceValidator = initDataSourceValidator;
        }

        /// <summary>
        /// Same as AddFieldDataEntry with the resulting field position discarded.
        /// </summary>
        public List<string> AddAttributeDataEntry(DataSourceValidator newDataSourceValidatorEntry, DataSourceRendition newDataSourceRenditionEntry, int? relativeInsertIndex = null, bool setFieldPosition = true)
        {
            int ignored = -1;
            return this.AddFieldDataEntry(newDataSourceValidatorEntry, newDataSourceRenditionEntry, out ignored, relativeInsertIndex, setFieldPosition);
        }

        /// <summary>
        /// Appends a new field only when both entries are non-null and no existing field has the
        /// same attributeName (exact, case-sensitive match). The returned list does not move the
        /// field, which is always appended at the end; it lists existing friendly names in field
        /// order with the new name placed after the Nth visible field. With A visible, B hidden and
        /// C visible, an index of 2 gives A, B, C, New, and an index of 1 gives A, New, B, C.
        /// Without an index the list is empty.
        /// </summary>
        public List<string> AddFieldDataEntry(DataSourceValidator newDataSourceValidatorEntry, DataSourceRendition newDataSourceRenditionEntry, out int fieldDataPosition, int? relativeInsertIndex = null, bool setFieldPosition = true)
        {
            List<String> oldFriendlyNameOrder = new List<string>();

            if (newDataSourceValidatorEntry != null && newDataSourceRenditionEntry != null &&
                    !this.attributeData.Any(x => x.attributeName == newDataSourceRenditionEntry.attributeName))
            {
                if (relativeInsertIndex != null)
                {
                    var visibleFieldCounter = 0;
                    for (int i = 0; i < this.attributeData.Count; i++)
                    {
                        // Loops over attributeData but reads aoDataSourceRendition at the same
                        // index, relying on both having the same length.
                        oldFriendlyNameOrder.Add(aoDataSourceRendition[i].friendlyAttributeName);
                        if (!aoDataSourceRendition[i].isNormallyHidden)
                        {
                            visibleFieldCounter++;
                            // Hidden fields are listed but not counted, so the index counts
                            // visible fields only, starting at 1; an index of 0 or one beyond the
                            // visible count leaves the new name out.
                            if (visibleFieldCounter == (relativeInsertIndex.Value))
                            {
                                oldFriendlyNameOrder.Add(newDataSourceRenditionEntry.friendlyAttributeName);
                            }
                        }
                    }
                }

                // The new field gets position 1 when there are no renditions, otherwise one more
                // than the highest defaultAttributePosition below 10000; with positions 3, 7 and
                // 10000 the new position is 8.
                if (setFieldPosition)
                {
                    newDataSourceRenditionEntry.DefaultPositions = (this.aoDataSourceRendition.Count == 0) ?
                        1 : this.aoDataSourceRendition.Where(x => x.defaultAttributePosition < 10000).Max(x => x.defaultAttributePosition) + 1;
                }

                // Both description lists are extended before the field entry is built, so the new
                // entry's index is the same in all three lists.
                this.aoDataSourceValidator.Add(newDataSourceValidatorEntry);
                this.aoDataSourceRendition.Add(newDataSourceRenditionEntry);

                // Taken before the Add, so it equals the index the new entry will occupy.
                var fieldIndex = this.attributeData.Count;

                this.attributeData.Add(new QuarkObject(this, fieldIndex, newDataSourceRenditionEntry.controlType,
                    newDataSourceRenditionEntry.attributeName,
                    newDataSourceRenditionEntry.friendlyAttributeName,
                    newDataSourceRenditionEntry.compositeTransferFunction));
            }
            // Set whether or not a field was added, so a rejected entry gives the index of the
            // last existing field, or -1 when there are none.
            fieldDataPosition = (this.attributeData.Count - 1);

            return oldFriendlyNameOrder;
        }

        public void CopyCurrentToOriginal()
        {
            this.attributeData.CopyCurrentToOriginal();
        }

        /// <summary>
        /// Registers a field for comparison colouring under its field index, creating the
        /// dictionary on first use.
        /// </summary>
        public void AddAttributeToComparisonAttributeList(int fieldIndex, QuarkObject existingField)
        {
            if (comparisonFields == null)
            {
                comparisonFields = new Dictionary<int, QuarkObject>();
            }
            comparisonFields.AddUnique(fieldIndex, existingField);
        }

        /// <summary>
        /// False whenever no comparison field has yet been registered.
        /// </summary>
        public Boolean IsComparisonField(int fieldIndex)
        {
            Boolean isComparisonField = false;
            
            if (comparisonFields != null && comparisonFields.ContainsKey(fieldIndex))
                {
                isComparisonField = true;
            }

            return isComparisonField;
        }

        /// <summary>
        /// Derived classes can override this and DiffFieldColour to colour individual fields; the
        /// base versions ignore the index.
        /// </summary>
        public virtual Color MatchFieldColour(int associatedFieldIndex)
        {
            return Color.Green;
        }

        public virtual Color DiffFieldColour(int associatedFieldIndex)
        {
            return Color.DarkOrange;
        }

        /// <summary>
        /// Picks the match or difference colour from ExecuteComparison; the base ExecuteComparison
        /// does not use the index, so every field gets the same answer unless a derived class
        /// overrides it.
        /// </summary>
        public Color CompareFieldColour(int associatedFieldIndex)
        {
            Color fieldColour;

            if (ExecuteComparison(associatedFieldIndex))
            {
                fieldColour = MatchFieldColour(associatedFieldIndex);
            }
            else
            {
                fieldColour = DiffFieldColour(associatedFieldIndex);
            }

            return fieldColour;
        }

        /// <summary>
        /// A new Font is created on each call, and Font is disposable, so callers own the returned
        /// object.
        /// </summary>
        public virtual Font MatchedFieldFont(int associatedFieldIndex)
        {
            //By default, just return the same font
            return new Font("Tahoma", 8.25f, FontStyle.Regular);
        }

        public virtual Font DiffFieldFont(int associatedFieldIndex)
        {
            //By default, just return the same font
            return new Font("Tahoma", 8.25f, FontStyle.Regular);
        }

        /// <summary>
        /// Same selection as CompareFieldColour, returning a font instead of a colour.
        /// </summary>
        public Font CompareFieldFont(int associatedFieldIndex)
        {
            Font fieldFont;

            if (ExecuteComparison(associatedFieldIndex))
            {
                fieldFont = MatchedFieldFont(associatedFieldIndex);
            }
            else
            {
                fieldFont = DiffFieldFont(associatedFieldIndex);
            }

            return fieldFont;
        }

        /// <summary>
        /// Replaces the validator list with the one CoreExtensions.CreateNewDataSourceValidator
        /// builds from the current list with the flag set to true.
        /// </summary>
        public void ConfigureValidatorsReadOnly()
        {
            aoDataSourceValidator = CoreExtensions.CreateNewDataSourceValidator(this.aoDataSourceValidator, true);
        }

        /// <summary>
        /// Always produces a plain AtomicObject, never a derived type. The constructor copies the
        /// description lists and builds empty fields, CopyTo fills in the current and original
        /// values, and copying current to original afterwards leaves the copy with nothing for
        /// HasChanges to report.
        /// </summary>
        internal AtomicObject CreateFromExisting()
        {
            AtomicObject newAtomicObject = new AtomicObject(aoDataSourceValidator, aoDataSourceRendition);
            CopyTo(newAtomicObject);
            newAtomicObject.CopyCurrentToOriginal();
            return newAtomicObject;
        }

        /// <summary>
        /// Used to build a set of shared values: any field whose current value differs in string
        /// form between this and objectToCompare is set to DBNull in atomicObjectCommonProperties,
        /// while matching fields keep what that object already held. With "5" and "5" the field is
        /// kept; with "5" and "6" it becomes DBNull. objectToCompare must have at least as many
        /// fields as this.
        /// </summary>
        public AtomicObject CompareAndCombine(AtomicObject objectToCompare, AtomicObject atomicObjectCommonProperties)
        {
            for (int i = 0; i < this.attributeData.Count; i++)
            {
                if (this.attributeData[i].current.ToStringEx() != objectToCompare.attributeData[i].current.ToStringEx())
                {
                    atomicObjectCommonProperties.attributeData[i].current = DBNull.Value;
                }
            }
            return atomicObjectCommonProperties;
        }

        /// <summary>
        /// Undoes edits field by field by copying each original value back into current.
        /// </summary>
        public void ResetFromOriginal()
        {
            for (int i = 0; i < this.attributeData.Count; i++)
            {
                this.attributeData[i].current = this.attributeData[i].original;
            }
        }

        /// <summary>
        /// True as soon as one item in the list matches this object on every field whose validator
        /// is not read-only; read-only fields are ignored, and an empty list gives false. The
        /// validator list passed in, not this object's own, decides which fields count. Each item
        /// is cast to AtomicObject, so T must be AtomicObject or a derived type.
        /// </summary>
        internal Boolean MatchObjectsOnWriteableFields<T>(System.Collections.Generic.List<T> compareObjectList, System.Collections.Generic.List<DataSourceValidator> dataSourceValidator)
        {
            Boolean matchFound = false;

            foreach (T compareItem in compareObjectList)
            {
                Boolean matchObject = true;
                for (int r = 0; r < this.attributeData.Count; r++)
                {
                    if (dataSourceValidator[r].isReadOnly == false)
                    {
                        if (attributeData[r].current.ToStringEx() != ((AtomicObject)(Object)compareItem).attributeData[r].current.ToStringEx())
                        {
                            matchObject = false;
                        }
                    }
                }
                if (matchObject == true)
                {
                    matchFound = true;
                    break;
                }
            }
            return matchFound;
        }
        
        /// <summary>
        /// Copies original into current only when current is empty (null, DBNull or empty text) or
        /// overwriteExisting is set, original is not empty, and the two differ in string form. A
        /// current of DBNull with an original of "abc" becomes "abc" and returns true; a current of
        /// "x" with overwriteExisting false stays unchanged and returns false.
        /// </summary>
        protected Boolean MergeOrignalIntoCurrent(ref QuarkObject origCurrentValue, Boolean overwriteExisting = false)
        {
            Boolean changed = false;

            if (((origCurrentValue.current == null || origCurrentValue.current == DBNull.Value || origCurrentValue.current.ToString() == String.Empty) ||
                    overwriteExisting) && origCurrentValue.original != null && origCurrentValue.original != DBNull.Value &&
                        origCurrentValue.original.ToString() != String.Empty && origCurrentValue.current.ToStringEx() != origCurrentValue.original.ToStringEx())
            {
                origCurrentValue.current = origCurrentValue.original;
                changed = true;
            }

            return changed;
        }

        /// <summary>
        /// Compares by ToStringEx text, so two values of different types with the same text count
        /// as unchanged.
        /// </summary>
        protected Boolean HasChanged(QuarkObject origCurrentValue)
        {
            Boolean changed = false;

            if (origCurrentValue.original.ToStringEx() != origCurrentValue.current.ToStringEx())
            {
                changed = true;
            }

            return changed;
        }

        /// <summary>
        /// Reports whether any field's current differs from its original. When
        /// ignoreReadOnlyAttributes is true, fields whose validator is read-only are skipped;
        /// otherwise every field is checked.
        /// </summary>
        internal Boolean HasChanges(Boolean ignoreReadOnlyAttributes = false)
        {
            Boolean changed = false;

            for (int i = 0; i < this.attributeData.Count; i++)
            {
                if (!aoDataSourceValidator[i].isReadOnly || !ignoreReadOnlyAttributes)
                {
                    QuarkObject quarkToCompare = this.attributeData[i];
                    // The || stops calling HasChanged once one change has been found.
                    changed = changed || HasChanged(quarkToCompare);
                }
            }

            return changed;
        }

        /// <summary>
        /// Copies field by field by index, not by name, over the smaller of the two field counts.
        /// The source value is the current value, or the original or immutable original when
        /// useOriginalNotCurrent is set. A target field with empty text takes the value only if
        /// updateEmptyFields is set; a non-empty one takes it when updateNonEmptyFields is null, or
        /// when that list holds the source field's attributeName.
        /// </summary>
        public void CopyTo(AtomicObject atomicObject, Boolean ignoreNullValues = false, Boolean copyAllCurrentToOriginal = false,
          Boolean useOriginalNotCurrent = false, Boolean copyOriginal = true, Boolean updateOriginalNotCurrent = false,
          Boolean useImmutableOriginal = false, Boolean updateEmptyFields = true, List<String> updateNonEmptyFields = null)
        {
            for (int i = 0; ((i < this.attributeData.Count) && (i < atomicObject.attributeData.Count)); i++)
            {
                var valueToUse = useOriginalNotCurrent ? (useImmutableOriginal ? attributeData[i].immutableOriginal : attributeData[i].original) : attributeData[i].__current;

                // With ignoreNullValues set, null and DBNull source values leave the target field
                // as it is.
                if (!ignoreNullValues || (valueToUse != DBNull.Value && valueToUse != null))
                {
                    bool copyValue = false;

                    if (atomicObject.attributeData[i].__current.ToStringEx() == String.Empty)
                    {
                        if (updateEmptyFields)
                        {
                            copyValue = true;
                        }
                    }
                    else if (updateNonEmptyFields == null)
                    {
                        copyValue = true;
                    }
                    else if(atomicObject.attributeData[i].__current.ToStringEx() != String.Empty && updateNonEmptyFields.Contains(this.attributeData[i].attributeName))
                    {
                        copyValue = true;
                    }

                    if (copyValue)
                    {
                        // The value goes into the target's original instead of current when
                        // updateOriginalNotCurrent is set.
                        if (updateOriginalNotCurrent)
                        {
                            atomicObject.attributeData[i].original = valueToUse;
                        }
                        else
                        {
                            atomicObject.attributeData[i].current = valueToUse;
                        }

                        // Runs after the write above, so with the default copyOriginal true and
                        // updateOriginalNotCurrent true the target's original ends up holding the
                        // source's __original, not valueToUse.
                        if (copyOriginal)
                        {
                            atomicObject.attributeData[i].original = this.attributeData[i].__original;
                        }
                    }
                }
            }

            // Runs after the loop and covers every target field, including those not copied.
            if (copyAllCurrentToOriginal)
            {
                atomicObject.CopyCurrentToOriginal();
            }
        }

        /// <summary>
        /// Mirror of CopyTo with the roles swapped: the given object is the source and this object
        /// is the target; useOriginal is passed as useOriginalNotCurrent.
        /// </summary>
        public void CopyFrom(AtomicObject atomicObject, Boolean ignoreNullValues = false, Boolean copyAllCurrentToOriginal = false,
          Boolean useOriginal = false, Boolean copyOriginal = true, Boolean updateOriginalNotCurrent = false,
          Boolean useImmutableOriginal = false, Boolean updateEmptyFields = true, List<String> updateNonEmptyFields = null)
        {
            atomicObject.CopyTo(this, ignoreNullValues, copyAllCurrentToOriginal, useOriginal, copyOriginal,
              updateOriginalNotCurrent, useImmutableOriginal, updateEmptyFields, updateNonEmptyFields);
        }

        /// <summary>
        /// Fills fields that are writable and for which IsVirgin is true; when mandatoryFieldsOnly
        /// is set, only fields whose validator is mandatory are considered. An override keyed by
        /// field index wins over the library default, so overrides of {2: "N/A"} put "N/A" in field
        /// 2 while other fields get the value the library gives for their rendition and validator.
        /// </summary>
        public virtual void InitialiseDefaultValues(Boolean mandatoryFieldsOnly = false, Dictionary<int, object> defaultValueOverrides = null)
        {
            if (defaultValueLibrary == null)
            {
                defaultValueLibrary = new DefaultValueLibrary();
            }

            for (int i = 0; i < this.attributeData.Count; i++)
            {
                if (aoDataSourceValidator[i].isMandatory || (!mandatoryFieldsOnly))
                {
                    if (aoDataSourceValidator[i].isReadOnly == false)
                    {
                        if (attributeData[i].IsVirgin)
                        {
                            Boolean overridden = false;

                            if (defaultValueOverrides != null && defaultValueOverrides.ContainsKey(i))
                            {
                                attributeData[i].current = defaultValueOverrides[i];
                                overridden = true;
                            }

                            if (!overridden)
                            {
                                attributeData[i].current = defaultValueLibrary.GetDefaultValue(this.aoDataSourceRendition[i],
                                    this.aoDataSourceValidator[i]);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Exact, case-sensitive lookup of the first matching field; First throws when nothing
        /// matches, and the empty catch turns that into an empty string.
        /// </summary>
        internal String FriendlyNameFromFieldName(String fieldName)
        {
            String friendlyName = String.Empty;
            try
            {
                friendlyName = this.attributeData.First(x => x.attributeName == fieldName).attributeFriendlyName;
            }
            catch
            {
            }
            return friendlyName;
        }

        /// <summary>
        /// Reverse of FriendlyNameFromFieldName with the same rules: first exact match, empty
        /// string when none.
        /// </summary>
        internal String FieldNameFromFriendlyName(String friendlyName)
        {
            String fieldName = String.Empty;
            try
            {
                fieldName = this.attributeData.First(x => x.attributeFriendlyName == friendlyName).attributeName;
            }
            catch
            {
            }
            return fieldName;
        }

        /// <summary>
        /// An index at or beyond the field count gives null, the same result as a field whose
        /// current value is null.
        /// </summary>
        public object QuarkElement(int elementIndex)
        {
            Object element = null;
            {
                if (elementIndex < this.attributeData.Count)
                {
                    element = attributeData[elementIndex].current;
                }
            }
            return element;
        }

        /// <summary>
        /// Matches the name case-insensitively against the rendition list and reads the field at
        /// that index; an unknown name gives null.
        /// </summary>
        public object QuarkElement(String fieldName)
        {
            for (int currentField = 0; currentField < this.aoDataSourceRendition.Count; currentField++)
            {
                if (aoDataSourceRendition[currentField].attributeName.ToLower() == fieldName.ToLower())
                {
                    return QuarkElement(currentField);
                }
            }
            return null;
        }
 
        /// <summary>
        /// Text form of the normalised value for the named field.
        /// </summary>
        public String QuarkElementNormalisedToString(String fieldName)
        {
            return QuarkElementNormalised(fieldName).ToStringEx();
        }

         /// <summary>
         /// Same case-insensitive name search as QuarkElement(String), returning the normalised
         /// value or null for an unknown name.
         /// </summary>
         public object QuarkElementNormalised(String fieldName)
        {
            for (int currentField = 0; currentField < this.aoDataSourceRendition.Count; currentField++)
            {
                if (aoDataSourceRendition[currentField].attributeName.ToLower() == fieldName.ToLower())
                {
                    return QuarkElementNormalised(currentField);
                }
            }
            return null;
        }

        /// <summary>
        /// Text form of the normalised value for the field index.
        /// </summary>
        public String QuarkElementNormalisedToString(int elementIndex)
        {
            return QuarkElementNormalised(elementIndex).ToStringEx();
        }

         /// <summary>
         /// For fields whose validator type is Enum, the stored value is passed through the
         /// rendition's GetEnumValue and replaced by the text it returns; an empty result keeps the
         /// raw value. Other fields return the raw current value.
         /// </summary>
         public object QuarkElementNormalised(int elementIndex)
        {
            Object element = null;

            element = QuarkElement(elementIndex);

            if (this.aoDataSourceValidator[elementIndex].dataType == typeof(Enum))
            {
                //Lookup for any enumerated types and replace accordingly
                String enumValue = aoDataSourceRendition[elementIndex].GetEnumValue(element.ToStringEx());
                if (enumValue != String.Empty)
                {
                    element = enumValue;
                }
            }

            return element;
        }

        /// <summary>
        /// Turns an enumerated field's display text back into its ID when idNotPK is true, or its
        /// key otherwise, through the EnumerationDefinition held in the rendition's
        /// extendedControlData. The search does not stop at the first match, so a later field with
        /// the same name overrides an earlier one; an unknown or non-Enum field gives null.
        /// </summary>
        internal long? QuarkElementEnumKey(String fieldName, Boolean idNotPK, Boolean useFirstIfNull)
        {
            long? enumKey = null;

            for (int currentField = 0; currentField < this.aoDataSourceRendition.Count; currentField++)
            {
                if (aoDataSourceRendition[currentField].attributeName.ToLower() == fieldName.ToLower() &&
                    this.aoDataSourceValidator[currentField].dataType == typeof(Enum))
                {
                    //Lookup for any enumerated types and replace accordingly
                    String enumValue = QuarkElementNormalised(currentField).ToStringEx();

                    if (idNotPK)
                    {
                        enumKey = ((EnumerationDefinition)aoDataSourceRendition[currentField].extendedControlData). 
                            enumerationObjectList.GetIDFromEnumValue(enumValue);
                    }
                    else
                    {
                        enumKey = ((EnumerationDefinition)aoDataSourceRendition[currentField].extendedControlData). 
                            enumerationObjectList.GetKeyFromEnumValue(enumValue);
                    }
                }
            }

            return enumKey;
        }

        /// <summary>
        /// Finds the first field whose associatedUIObject is the same reference as the one given;
        /// fields with a null current value are skipped, so a matching field holding null gives the
        /// same null as no match.
        /// </summary>
        public Object GetCellValue(Object associatedUIObject)
        {
            Object cellValue = null;

            for (int i = 0; i < this.attributeData.Count; i++)
            {
                if (attributeData[i].current != null)
                {
                    if (this.attributeData[i].associatedUIObject == associatedUIObject)
                    {
                        cellValue = this.attributeData[i].current;
                        break;
                    }
                }
            }

            return cellValue;
        }

        /// <summary>
        /// Same search as GetCellValue, returning the field entry itself.
        /// </summary>
        public QuarkObject GetQuarkObject(Object associatedUIObject)
        {
            QuarkObject cellQuarkValue = null;

            for (int i = 0; i < this.attributeData.Count; i++)
            {
                if (attributeData[i].current != null)
                {
                    if (this.attributeData[i].associatedUIObject == associatedUIObject)
                    {
                        cellQuarkValue = this.attributeData[i];
                        break;
                    }
                }
            }

            return cellQuarkValue;
        }

        public Boolean Validate(Boolean showErrorMessage = true)
        {
            Boolean allAttributesPassValidation = true;
        
            return allAttributesPassValidation;
        }

        public Boolean ValidateAndUpdate(int elementIndex, Object newValue)
        {
            Boolean dataValid = true;
            
            return dataValid;
        }

        /// <summary>
        /// Returns true when the two objects match. Different runtime types never match. With no
        /// config every field is compared by string form; with a config only names mapped to true
        /// are compared, and names that are absent or mapped to false are skipped. A config of
        /// {"Name": true, "Size": false} compares only Name, and an empty config skips everything
        /// and returns true.
        /// </summary>
        internal static Boolean CompareAtomicObjects(AtomicObject atomicObjectA, AtomicObject atomicObjectB, 
            Dictionary<String, Boolean> attributeCompareConfig = null)
        {
            Boolean differenceFound = false;

            if (atomicObjectA.GetType() == atomicObjectB.GetType())
            {
                for (int fieldIndex = 0; fieldIndex < atomicObjectA.attributeData.Count; fieldIndex++)
                {
                    Boolean skip = false;
                    if (attributeCompareConfig != null)
                    {
                        if (attributeCompareConfig.ContainsKey(atomicObjectA.attributeData[fieldIndex].attributeName))
                        {
                            skip = (attributeCompareConfig[atomicObjectA.attributeData[fieldIndex].attributeName] != true);
                        }
                        else
                        {
                            skip = true;
                        }
                    }

                    if (!skip)
                    {
                        String fieldAValue = atomicObjectA.attributeData[fieldIndex].current.ToStringEx();
                        String fieldBValue = atomicObjectB.attributeData[fieldIndex].current.ToStringEx();

                        if (fieldAValue != fieldBValue)
                        {
                            differenceFound = true;
                            break;
                        }
                    }
                }
            }
            else
            {
                differenceFound = true;
            }
            
            return (!differenceFound);
        }

        /// <summary>
        /// A null configuration always passes. Attributes are ANDed: the first attribute with no
        /// matching condition fails the object. Conditions within one attribute are ORed, and an
        /// attribute with no conditions passes. An attribute whose field is missing or null is
        /// skipped and counts as a pass. An exception is reported as a soft exception, and the
        /// result then reflects only the attributes checked before it.
        /// </summary>
        public Boolean PassesFilter(FilterConfigurationObject filterConfigurationObject)
        {
            Boolean fail = false;

            if (filterConfigurationObject != null)
            {
                try
                {
                    foreach (FilterAttributeConfigurationObject filterAttribute in filterConfigurationObject.childObjects)
                    {
                        var rawFieldValue = this.QuarkElement(filterAttribute.AttributeName);
                        var normalisedPropertyValue = this.QuarkElementNormalised(filterAttribute.AttributeName);

                        if (rawFieldValue != null && normalisedPropertyValue != null)
                        {
                            Boolean fieldMatch = (filterAttribute.childObjects.Count == 0);

                          
                            foreach (FilterConditionObject filterCondition in filterAttribute.childObjects)
                            {
                                // FilterCondition is read through .Value, so every condition needs
                                // a value set.
                                var condition = (FilterConditionObject.E_FilterCondition)filterCondition.FilterCondition.Value;

                                switch (condition)
                                {
                                    case FilterConditionObject.E_FilterCondition.equals:
                                        // Text conditions compare case-insensitively against the
                                        // normalised value, so enumerated fields are matched by
                                        // display text rather than stored key.
                                        fieldMatch |= (filterCondition.FilterValues.Any(
                                            x => x.ToStringEx().ToLower() == normalisedPropertyValue.ToStringEx().ToLower()));
                                        break;
                                    // True when none of the filter values equals the field, so
                                    // several values act as a list of exclusions.
                                    case FilterConditionObject.E_FilterCondition.not_equals:
                                        fieldMatch |= (!filterCondition.FilterValues.Any(
                                            x => x.ToStringEx().ToLower() == normalisedPropertyValue.ToStringEx().ToLower()));
                                        break;

                                    // True when the field text contains any filter value as a
                                    // substring; doesnt_contain is true only when it contains none
                                    // of them.
                                    case FilterConditionObject.E_FilterCondition.contains:
                                        fieldMatch |= filterCondition.FilterValues.Any(
                                            x => normalisedPropertyValue.ToStringEx().ToLower().Contains(x.ToStringEx().ToLower()));
                                        break;
                                    case FilterConditionObject.E_FilterCondition.doesnt_contain:
                                        fieldMatch |= !filterCondition.FilterValues.Any(
                                            x => normalisedPropertyValue.ToStringEx().ToLower().Contains(x.ToStringEx().ToLower()));
                                        break;

                                    // Numeric and date conditions use the raw value, not the
                                    // normalised one, and compare only the first filter value.
                                    // Both sides must parse as Int64, or the condition adds
                                    // nothing; dates stored as ticks by Update compare as plain
                                    // integers. A raw value of 150 against 100 passes
                                    // greater_than_or_equals and after, and fails
                                    // less_than_or_equals and before.
                                    case FilterConditionObject.E_FilterCondition.less_than_or_equals:
                                    case FilterConditionObject.E_FilterCondition.greater_than_or_equals:
                                    case FilterConditionObject.E_FilterCondition.before:
                                    case FilterConditionObject.E_FilterCondition.after:
                                        Int64 firstValue;
                                        Int64 secondValue;
                                        if (Int64.TryParse(rawFieldValue.ToStringEx(), out firstValue) &&
                                            Int64.TryParse(filterCondition.FilterValues[0].ToStringEx(), out secondValue))
                                        {
                                            if (condition == FilterConditionObject.E_FilterCondition.less_than_or_equals ||
                                                condition == FilterConditionObject.E_FilterCondition.before)
                                            {
                                                fieldMatch |= firstValue <= secondValue;
                                            }
                                            else if (condition == FilterConditionObject.E_FilterCondition.greater_than_or_equals ||
                                                condition == FilterConditionObject.E_FilterCondition.after)
                                            {
                                                fieldMatch |= firstValue >= secondValue;
                                            }
                                        }
                                        break;
                                    // Inclusive at both ends and needs two filter values: 10
                                    // between 1 and 10 passes, 11 does not.
                                    case FilterConditionObject.E_FilterCondition.between:
                                        Int64 firstValueBetween;
                                        Int64 secondValueBetweenA;
                                        Int64 secondValueBetweenB;
                                        if (Int64.TryParse(rawFieldValue.ToStringEx(), out firstValueBetween) &&
                                            Int64.TryParse(filterCondition.FilterValues[0].ToStringEx(), out secondValueBetweenA) &&
                                            Int64.TryParse(filterCondition.FilterValues[1].ToStringEx(), out secondValueBetweenB))
                                        {
                                            fieldMatch |= firstValueBetween >= secondValueBetweenA && firstValueBetween <= secondValueBetweenB;
                                        }
                                        break;
                                }
                            }

                            // Stops at the first failing attribute, since one failure is enough.
                            if (!fieldMatch)
                            {
                                fail = true;
                                break;
                            }
                        }
                    }
                }
                catch(Exception e)
                {
                    ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_FILTERING_ATOMIC_OBJECT, associatedException = e });
                }
            }

            return (!fail);
        }
      
        /// <summary>
        /// Pulls edited values back from the form. Only fields the UI reports as updated, with a
        /// non-null controlType and a control the UI supports by attribute name, are read; control
        /// types not listed here leave the value unchanged.
        /// </summary>
        public virtual void Update(IAlnevioUI objectPropertiesUI)
        {
            for (int fieldIndex = 0; fieldIndex < attributeData.Count; fieldIndex++)
            {
                if (objectPropertiesUI.AttributeUpdated(fieldIndex))
                {
                    if (attributeData[fieldIndex].controlType != null)
                    {
                        {
                            switch ((AlnevioUIElements.E_UIType)attributeData[fieldIndex].controlType)
                            {
                                case AlnevioUIElements.E_UIType.AlnevioUITextLabelEntity:
                                case AlnevioUIElements.E_UIType.AlnevioUITextBox:
                                case AlnevioUIElements.E_UIType.AlnevioUIMultiLineTextBox:
                                    if (objectPropertiesUI.SupportsControl(attributeData[fieldIndex].attributeName))
                                    {
                                        attributeData[fieldIndex].current = objectPropertiesUI.GetTextBoxValue(attributeData[fieldIndex].attributeName);
                                    }
                                    break;
                                // Enumerated fields store the key that matches the chosen text, or
                                // DBNull when the text matches no key; other fields store the text
                                // itself.
                                case AlnevioUIElements.E_UIType.AlnevioUIComboBox:
                                    if (objectPropertiesUI.SupportsControl(attributeData[fieldIndex].attributeName))
                                    {
                                        Int64? newEnumKey = null;

                                        String comboString = objectPropertiesUI.GetComboBoxValue(attributeData[fieldIndex].attributeName);
                                        if (this.aoDataSourceValidator[fieldIndex].dataType == typeof(Enum))
                                        {
                                            newEnumKey = ((EnumerationDefinition)aoDataSourceRendition[fieldIndex].extendedControlData).enumerationObjectList.
                                                GetKeyFromEnumValue(comboString);
                                            if (newEnumKey != null)
                                            {
                                                attributeData[fieldIndex].current = newEnumKey;
                                            }
                                            else
                                            {
                                                attributeData[fieldIndex].current = System.DBNull.Value;
                                            }
                                        }
                                        else
                                        {
                                            attributeData[fieldIndex].current = comboString;
                                        }
                                    }
                                    break;
                                // Dates are stored as their Ticks count in an Int64, the form
                                // PassesFilter parses for before and after.
                                case AlnevioUIElements.E_UIType.AlnevioUIDateTimePicker:
                                    if (objectPropertiesUI.SupportsControl(attributeData[fieldIndex].attributeName))
                                    {
                                        Int64? newDateTimeTicks = null;

                                        if (objectPropertiesUI.SupportsControl(attributeData[fieldIndex].attributeName))
                                        {
                                            newDateTimeTicks = objectPropertiesUI.GetDateTimeValue(attributeData[fieldIndex].attributeName).Ticks;
                                            attributeData[fieldIndex].current = newDateTimeTicks;
                                        }
                                        else
                                        {
                                            attributeData[fieldIndex].current = System.DBNull.Value;
                                        }
                                    }

                                    break;
                                // "Indeterminate" stores DBNull, "Checked" stores true, and any
                                // other text stores false.
                                case AlnevioUIElements.E_UIType.AlnevioUICheckBox:
                                    if (objectPropertiesUI.SupportsControl(attributeData[fieldIndex].attributeName))
                                    {
                                        if (objectPropertiesUI.GetCheckBoxValue(attributeData[fieldIndex].attributeName) == "Indeterminate")
                                        {
                                            attributeData[fieldIndex].current = System.DBNull.Value;
                                        }
                                        else
                                        {
                                            attributeData[fieldIndex].current = (objectPropertiesUI.GetCheckBoxValue(attributeData[fieldIndex].attributeName) == "Checked" ? true : false);
                                        }
                                    }
                                    break;

                                // A null grid result leaves the stored value as it was.
                                case AlnevioUIElements.E_UIType.AlnevioUIDataGridView:
                                    if (objectPropertiesUI.SupportsControl(attributeData[fieldIndex].attributeName))
                                    {
                                        var valueToReturn = objectPropertiesUI.GetDataGridValue(attributeData[fieldIndex].attributeName,
                                            (AlnevioDataGridViewDescriptor)this.aoDataSourceRendition[fieldIndex].extendedControlData);
                                        if (valueToReturn != null)
                                        {
                                            attributeData[fieldIndex].current = valueToReturn;
                                        }
                                    }

                                    break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The serializer is built for the runtime type, so a derived class's public fields are
        /// written too, with QuarkObject given as an extra known type. Only FileMode.Append changes
        /// behaviour; every other mode creates or overwrites the file.
        /// </summary>
        public void Serialise(String fileName, FileMode fileMode = FileMode.Create)            
        {
            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(this.GetType(), new Type[] { typeof(QuarkObject)});

                // By default the file is overwritten; Append leaves several XML documents in one
                // file. Errors are reported, not thrown.
                using (StreamWriter outputStreamWriter = new StreamWriter(fileName, (fileMode == FileMode.Append), System.Text.Encoding.UTF8))
                {
                    xmlSerializer.Serialize(outputStreamWriter, this);
                    outputStreamWriter.Close();
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_SERIALISING_ATOMIC_OBJECT, associatedException = e });
            }
        }

        /// <summary>
        /// Returns this object when IsTypeDerivedFromType reports its type as derived from T.
        /// Otherwise a new T is made through its public parameterless constructor and filled by
        /// CopyFrom with default options, copying current and original values by index. T must be
        /// AtomicObject or a derived type for that cast to succeed.
        /// </summary>
        internal T CastIfRequired<T>()
        {
            if (this.GetType().IsTypeDerivedFromType(typeof(T)))
            {
                return (T)((Object)this);
            }
            else
            {
                T newObject = (T)Activator.CreateInstance(typeof(T));
                ((AtomicObject)((Object)newObject)).CopyFrom(this);
                return newObject;
            }
        }

        /// <summary>
        /// The type's prefix followed by the trimmed summary; any exception from the lookup or the
        /// summary gives an empty string.
        /// </summary>
        public String GetPrefixedSummaryInfo(Dictionary<Type, String> objectPrefixes)
        {
            try
            {
                return objectPrefixes.GetObjectPrefix(this.GetType()) + this.SummaryInformation().Trim();
            }
            catch
            {
                return String.Empty;
            }
        }

        public virtual String SummaryInformation()
        {
            return "<<no summary information>>";
        }

        public virtual void ConfigureExtendedProperties()
        {
            //Override for any special case configuration
        }

        /// <summary>
        /// True only when comparison fields exist and all their current values have the same
        /// ToStringEx text as the first one. Fields {0: "A", 3: "A"} give true, {0: "A", 3: "B"}
        /// give false, and no comparison fields give false. The base version uses neither argument.
        /// </summary>
        public virtual Boolean ExecuteComparison(int? associatedFieldIndex = null, AttributeSelectConfigObject attributeCompareConfigObject = null)
        {
            Boolean executedOK = false;

            if (this.comparisonFields != null && this.comparisonFields.Count > 0)
            {
                executedOK = !this.comparisonFields.Values.Any(x => x.current.ToStringEx() != this.comparisonFields.Values.First().current.ToStringEx());
            }

            return executedOK;
        }

        /// <summary>
        /// Writes by column name matching attributeName, skipping missing columns and fields whose
        /// current value is null; DBNull values are written as they are.
        /// </summary>
        internal virtual void CopyToDataRow(DataRow dataRow)
        {
             for (int i = 0; i < this.attributeData.Count; i++)
             {
                 if (((this.attributeData[i].current != null)) && 
                     (dataRow.Table.Columns.Contains(this.attributeData[i].attributeName)))
                 {
                     dataRow[this.attributeData[i].attributeName] = this.attributeData[i].current;
                 }
             }
        }

        /// <summary>
        /// Each field with a column of the same name takes that row value through its Update
        /// method. pendingRefreshFromDB is cleared afterwards even when no column matched.
        /// </summary>
        public virtual void CopyFromDataRow(DataRow dataRow)
        {
             for (int i = 0; i < this.attributeData.Count; i++)
             {
                 if (dataRow.Table.Columns.Contains(this.attributeData[i].attributeName))
                 {
                     this.attributeData[i].Update(dataRow[this.attributeData[i].attributeName]);
                 }
            }
            this.pendingRefreshFromDB = false;
        }

        /// <summary>
        /// Concatenates the ToStringEx text of every current value in field order, with no
        /// separator, and hashes it with MD5, so values "ab","c" and "a","bc" give the same hash.
        /// </summary>
        public String AttributeHash
        {
            get
            {
                StringBuilder attributeHashData = new StringBuilder();
                foreach (QuarkObject quarkObject in this.attributeData)
                {
                    attributeHashData.Append(quarkObject.current.ToStringEx());
                }

                return CoreGlobalLibrary.MD5HashFromString(attributeHashData.ToStringEx());
            }
        }

        /// <summary>
        /// A linked object's OnExternalUpdate can itself be a subscriber, so one update can run
        /// down a chain of linked objects, with each one checking its own suspension flag.
        /// </summary>
        public virtual void OnExternalUpdate()
        {
            if (externalUpdateHandler != null && updatesSuspended == false)
            {
                externalUpdateHandler();
            }
        }

        /// <summary>
        /// Notifies this instance's own image handler first, then every shared handler whose key
        /// function returns the same key as GetImageKey on this object. The key functions are
        /// called on every update, so a handler's key can change between updates.
        /// </summary>
        public virtual void UpdateImage()
        {
            if (associatedImageUpdateHandler != null)
            {
                associatedImageUpdateHandler(this);
            }

            foreach (var handler in updateImageHandlers)
            {
                if (handler.Value() == this.GetImageKey())
                {
                    handler.Key(this.GetImageData(), this.GetImageKey());
                }
                
            }
        }

        public virtual String GetImageAttributeName()
        {
            return String.Empty;
        }

        public virtual String GetImageKey()
        {
            return String.Empty;
        }
 
        public virtual Image GetImageData()
        {
            return ImageLibrary.transparent16;
        }

        public virtual Byte[] GetRawImageData()
        {
            return new Byte[1];
        }

        /// <summary>
        /// Removing before adding means registering the same handler twice still leaves one
        /// subscription.
        /// </summary>
        public void RegisterExternalUpdateEvent(Action subscriberEvent)
        {
            externalUpdateHandler -= subscriberEvent;
            externalUpdateHandler += subscriberEvent;
        }

        public void UnregisterExternalUpdateEvent(Action subscriberEvent)
        {
            externalUpdateHandler -= subscriberEvent;
        }

        /// <summary>
        /// Chains the other object's OnExternalUpdate onto this one's external updates, using the
        /// same remove-then-add step to avoid duplicate links.
        /// </summary>
        public void LinkExternalUpdateEvent(AtomicObject linkedAtomicObject)
        {
            externalUpdateHandler -= linkedAtomicObject.OnExternalUpdate;
            externalUpdateHandler += linkedAtomicObject.OnExternalUpdate;
        }

        public void UnlinkExternalUpdateEvent(AtomicObject linkedAtomicObject)
        {
            externalUpdateHandler -= linkedAtomicObject.OnExternalUpdate;
        }

        /// <summary>
        /// Sets the flag and then suspends every object linked through LinkSuspendUpdateEvents,
        /// which in turn suspend their own linked objects.
        /// </summary>
        public void SuspendExternalUpdateEvents()
        {
            updatesSuspended = true;
            if (suspendExternalUpdatesHandler != null)
            {
                suspendExternalUpdatesHandler();
            }
        }

        /// <summary>
        /// Clears the flag and resumes linked objects in the same cascading way.
        /// </summary>
        public void ResumeExternalUpdateEvents()
        {
            updatesSuspended = false;
            if (resumeExternalUpdatesHandler != null)
            {
                resumeExternalUpdatesHandler();
            }
        }

        /// <summary>
        /// Links both suspend and resume together so a linked object is never suspended without
        /// also being resumed; remove-then-add keeps a single link.
        /// </summary>
        public void LinkSuspendUpdateEvents(AtomicObject linkedAtomicObject)
        {
            suspendExternalUpdatesHandler -= linkedAtomicObject.SuspendExternalUpdateEvents;
            suspendExternalUpdatesHandler += linkedAtomicObject.SuspendExternalUpdateEvents;
            resumeExternalUpdatesHandler -= linkedAtomicObject.ResumeExternalUpdateEvents;
            resumeExternalUpdatesHandler += linkedAtomicObject.ResumeExternalUpdateEvents;
        }

        public void UnlinkSuspendUpdateEvents(AtomicObject linkedAtomicObject)
        {
            suspendExternalUpdatesHandler -= linkedAtomicObject.SuspendExternalUpdateEvents;
            resumeExternalUpdatesHandler -= linkedAtomicObject.ResumeExternalUpdateEvents;
        }

        /// <summary>
        /// Remove-then-add keeps at most one copy of the handler, which UpdateImage calls with this
        /// object.
        /// </summary>
        public void RegisterAssociatedImageUpdateEvent(AssociatedImageUpdateDelegate subscriberEvent)
        {
            associatedImageUpdateHandler -= subscriberEvent;
            associatedImageUpdateHandler += subscriberEvent;
        }

        public void UnregisterAssociatedImageUpdateEvent(AssociatedImageUpdateDelegate subscriberAssociatedImageUpdateHandler)
        {
            associatedImageUpdateHandler -= subscriberAssociatedImageUpdateHandler;
        }

        /// <summary>
        /// Same single-subscription pattern for the field-update handler, which is held in an
        /// internal field.
        /// </summary>
        public void RegisterQuarkAttributeUpdateEvent(QuarkAttributeUpdateDelegate subscriberQuarkAttributeUpdateHandler)
        {
            quarkAttributeUpdateHandler -= subscriberQuarkAttributeUpdateHandler;
            quarkAttributeUpdateHandler += subscriberQuarkAttributeUpdateHandler;
        }

        public void UnregisterQuarkAttributeUpdateEvent(QuarkAttributeUpdateDelegate subscriberQuarkAttributeUpdateHandler)
        {
            quarkAttributeUpdateHandler -= subscriberQuarkAttributeUpdateHandler;
        }

    }
}
