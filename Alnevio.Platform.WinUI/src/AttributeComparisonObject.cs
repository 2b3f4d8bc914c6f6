/*
 * Builds a side-by-side comparison of two objects of the same kind, one row per visible attribute,
 * each holding the attribute name, value A, value B and a rendered difference.
 * CompareAtomicObjects creates the rows, in either radio-button mode or plain text-box mode. In
 * radio mode the A and B cells hold AlnevioRadioTextObject instances whose callbacks point back at
 * the row. A click clears the other selections, redraws each button and then raises
 * radioCheckedStateChangedEvent. CreateMergedObject reads each row's selection to assemble a new
 * object from chosen A or B values. The radio objects' associatedRadioButtonEntity must be wired
 * by the hosting control before any click or SetFirst/SecondObjectChecked call, since both redraw
 * through it.
 */
namespace Alnevio.Platform.WinUI {
   using System;
   using System.Collections.Generic;
   using System.Drawing;

   using Alnevio.Platform.Core;
   using Alnevio.Platform.Resources;

   using DiffPlex;
   using DiffPlex.DiffBuilder;

   internal class AttributeComparisonObject : AtomicObject {
      /// <summary>
      /// Slot positions in attributeData; the rendition lists and validator list below are ordered
      /// to match these values.
      /// </summary>
      internal enum index : int {
         _attribute_name = 0,
         _object_attribute_value_a = 1,
         _object_attribute_value_b = 2,

         _object_attribute_differences = 3,
      }

      private static SideBySideDiffBuilder sideBySideDiffBuilder = new SideBySideDiffBuilder(new Differ());
      /// <summary>
      /// Raised after a click has been fully handled, with the clicked control, so listeners learn
      /// of a selection change.
      /// </summary>
      internal AlnevioRadioTextObject.MouseClickEventDelegate radioCheckedStateChangedEvent = null;

      /// <summary>
      /// Radio layout: both value columns render as radio buttons and the result column as rich
      /// text.
      /// </summary>
      internal static readonly List<DataSourceRendition> radioTextCellDataSourceRendition = new List<DataSourceRendition>(new DataSourceRendition[] {
         new DataSourceRendition("aco_Attribute", "Attribute", "Attrib", false, 150, (int) index._attribute_name, null),
         new DataSourceRendition("aco_Field1", string.Empty, string.Empty, false, 150, (int) index._object_attribute_value_a, AlnevioUIElements.E_UIType.AlnevioUIRadioButtonEntity),
         new DataSourceRendition("aco_Field2", string.Empty, string.Empty, false, 150, (int) index._object_attribute_value_b, AlnevioUIElements.E_UIType.AlnevioUIRadioButtonEntity),
         new DataSourceRendition("aco_result", string.Empty, string.Empty, false, 150, (int) index._object_attribute_differences, AlnevioUIElements.E_UIType.AlnevioUIRichTextBox),
      });

      /// <summary>
      /// Text-box layout: same four columns, but the value columns are plain text boxes.
      /// </summary>
      internal static readonly List<DataSourceRendition> textBoxDataSourceRendition = new List<DataSourceRendition>(new DataSourceRendition[] {
         new DataSourceRendition("aco_Attribute", "Attribute", "Attrib", false, 150, (int) index._attribute_name, null),
         new DataSourceRendition("aco_Field1", string.Empty, string.Empty, false, 150, (int) index._object_attribute_value_a, AlnevioUIElements.E_UIType.AlnevioUITextBox),
         new DataSourceRendition("aco_Field2", string.Empty, string.Empty, false, 150, (int) index._object_attribute_value_b, AlnevioUIElements.E_UIType.AlnevioUITextBox),
         new DataSourceRendition("aco_result", string.Empty, string.Empty, false, 150, (int) index._object_attribute_differences, AlnevioUIElements.E_UIType.AlnevioUIRichTextBox),
      });

      /// <summary>
      /// One validator per slot in index order; all four slots hold strings.
      /// </summary>
      internal static readonly List<DataSourceValidator> dataSourceValidator = new List<DataSourceValidator>(new DataSourceValidator[] {
         new DataSourceValidator(string.Empty, typeof(string), null, null, null, false, true, false, false, false),
         new DataSourceValidator(string.Empty, typeof(string), null, null, null, false, true, false, false, false),
         new DataSourceValidator(string.Empty, typeof(string), null, null, null, false, true, false, false, false),
         new DataSourceValidator(string.Empty, typeof(string), null, null, null, false, true, false, false, false),
      });

      /// <summary>
      /// Both radio objects are created in every mode, so the IsSelected accessors below always
      /// have an object to read.
      /// </summary>
      private AlnevioRadioTextObject radioTextObjectA;
      private AlnevioRadioTextObject radioTextObjectB;
      private bool useRadioTextObject;

      /// <summary>
      /// Position of this row's attribute in the compared objects' attributeData and in the
      /// rendition list, not in this row's own slots.
      /// </summary>
      internal int dataSourceRenditionIndex = 0;

      public AttributeComparisonObject(List<DataSourceRendition> initDataSourceRendition, bool initUseRadioTextObject) : base(dataSourceValidator, initDataSourceRendition) {
         aoDataSourceRendition = initDataSourceRendition;
         AssociatedImage16 = ImageLibrary.attributesDisplay16;

         radioTextObjectA = new AlnevioRadioTextObject(RadioButtonMouseClickEvent);
         radioTextObjectB = new AlnevioRadioTextObject(RadioButtonMouseClickEvent);

         useRadioTextObject = initUseRadioTextObject;

         // In radio mode the value cells hold the radio objects themselves, so the value accessors
         // below redirect into them instead of the cells.
         if (useRadioTextObject) {
            attributeData[(int) index._object_attribute_value_a].current = radioTextObjectA;
            attributeData[(int) index._object_attribute_value_b].current = radioTextObjectB;
         }
      }

      internal string AttributeName {
         get {
            return attributeData[(int) index._attribute_name].current.ToStringEx();
         }
         set {
            attributeData[(int) index._attribute_name].current = value;
         }
      }

      internal string AttributeDifferences {
         get {
            return attributeData[(int) index._object_attribute_differences].current.ToStringEx();
         }
      }

      /// <summary>
      /// Alternate display text takes precedence when either side has it. For example, alt A "Red"
      /// and no alt B diffs "Red" against B's alternate text, not against the raw values.
      /// </summary>
      internal void CalculateAttributeDifferences() {
         if (AltDisplayAttributeValueA.ToStringEx() != string.Empty || AltDisplayAttributeValueB.ToStringEx() != string.Empty) {
            attributeData[(int) index._object_attribute_differences].current = AlnevioTextBoxDiffRenderer.GenerateDifferenceView(AltDisplayAttributeValueA.ToStringEx(), AltDisplayAttributeValueB.ToStringEx());
         } else {
            attributeData[(int) index._object_attribute_differences].current = AlnevioTextBoxDiffRenderer.GenerateDifferenceView(AttributeValueA.ToStringEx(), AttributeValueB.ToStringEx());
         }
      }

      /// <summary>
      /// In text-box mode this cell is shared with AltDisplayAttributeValueA, so setting either
      /// overwrites the other.
      /// </summary>
      internal object AttributeValueA {
         get {
            if (useRadioTextObject) {
               return radioTextObjectA.AttributeValue;
            } else {
               return attributeData[(int) index._object_attribute_value_a].current;
            }
         }
         set {
            if (useRadioTextObject) {
               radioTextObjectA.AttributeValue = value;
            } else {
               attributeData[(int) index._object_attribute_value_a].current = value;
            }
         }
      }

      internal object AltDisplayAttributeValueA {
         get {
            if (useRadioTextObject) {
               return radioTextObjectA.AltDisplayAttributeValue;
            } else {
               return attributeData[(int)index._object_attribute_value_a].current;
            }
         }
         set {
            if (useRadioTextObject) {
               radioTextObjectA.AltDisplayAttributeValue = value;
            } else {
               attributeData[(int)index._object_attribute_value_a].current = value;
            }
         }
      }

      /// <summary>
      /// Reads the radio object in both modes; in text-box mode it stays false unless set, so
      /// CreateMergedObject then takes value B.
      /// </summary>
      internal bool AttributeValueIsSelectedA {
         get {
            return radioTextObjectA.IsSelected;
         }
         set {
            radioTextObjectA.IsSelected = value;
         }
      }

      internal object AttributeValueB {
         get {
            if (useRadioTextObject) {
               return radioTextObjectB.AttributeValue;
            } else {
               return attributeData[(int) index._object_attribute_value_b].current;
            }
         }
         set {
            if (useRadioTextObject) {
               radioTextObjectB.AttributeValue = value;
            } else {
               attributeData[(int) index._object_attribute_value_b].current = value;
            }
         }
      }

      internal object AltDisplayAttributeValueB {
         get {
            if (useRadioTextObject) {
               return radioTextObjectB.AltDisplayAttributeValue;
            } else {
               return attributeData[(int) index._object_attribute_value_b].current;
            }
         }
         set {
            if (useRadioTextObject) {
               radioTextObjectB.AltDisplayAttributeValue = value;
            } else {
               attributeData[(int) index._object_attribute_value_b].current = value;
            }
         }
      }

      internal bool AttributeValueIsSelectedB {
         get {
            return radioTextObjectB.IsSelected;
         }
         set {
            radioTextObjectB.IsSelected = value;
         }
      }

      /// <summary>
      /// Walks every slot and handles only those holding a radio object: each one except the
      /// clicked control's object is deselected, and each one is redrawn. In radio mode
      /// callingControl must be non-null, because its radioTextObject is read for every radio slot.
      /// </summary>
      internal void RadioButtonMouseClickEvent(AlnevioRadioButtonEntity callingControl = null) {
         foreach (QuarkObject quark in attributeData) {
            // Exact type match, so only slots holding AlnevioRadioTextObject itself are treated as
            // radio cells.
            if (quark.current != null && quark.current.GetType() == typeof(AlnevioRadioTextObject)) {
               AlnevioRadioTextObject rto = (AlnevioRadioTextObject) quark.current;

               if (rto != callingControl.radioTextObject) {
                  rto.IsSelected = false;
               }

               rto.associatedRadioButtonEntity.OwnerUpdate();
            }
         }

         // Somewhat clumsy, this mechanism avoids an infinite loop and provides notification that a radio button has changed state.
         if (radioCheckedStateChangedEvent != null) {
            radioCheckedStateChangedEvent(callingControl);
         }
      }

      /// <summary>
      /// Sets and redraws A only, without clearing B, so it is meant for a row with nothing
      /// selected yet.
      /// </summary>
      internal void SetFirstObjectChecked() {
         radioTextObjectA.IsSelected = true;
         radioTextObjectA.associatedRadioButtonEntity.OwnerUpdate();
      }

      internal void SetSecondObjectChecked() {
         radioTextObjectB.IsSelected = true;
         radioTextObjectB.associatedRadioButtonEntity.OwnerUpdate();
      }

      /// <summary>
      /// Compares the raw values, not the alternate display text: two blanks give a transparent
      /// icon, "5" and "5" a green check, "5" and "6" a warning.
      /// </summary>
      internal Image GetCompareStatus() {
         if (AttributeValueA.ToStringEx() == string.Empty && AttributeValueB.ToStringEx() == string.Empty) {
            return ImageLibrary.transparent16;
         } else {
            if (AttributeValueA.ToStringEx() == AttributeValueB.ToStringEx()) {
               return ImageLibrary.checkmarkGreen16;
            } else {
               return ImageLibrary.warning16;
            }
         }
      }

      /// <summary>
      /// Returns null when both objects are null or no rendition list is given. Otherwise it
      /// returns one row per rendition not marked normally hidden, possibly an empty list.
      /// </summary>
      internal static List<AttributeComparisonObject> CompareAtomicObjects(bool enableRadioButtons, AtomicObject objectToCompareA, AtomicObject objectToCompareB, List<DataSourceRendition> compareObjectDataSourceRenditionList = null) {
         List<AttributeComparisonObject> comparisonObjects = null;

         Type type = null;

         // This code exposes a defect, states that make this function callable when objectToCompareA or objectToCompareB may be null.
         if (objectToCompareA != null) {
            type = objectToCompareA.GetType();
         } else if (objectToCompareB != null) {
            type = objectToCompareB.GetType();
         }

         if (type != null && compareObjectDataSourceRenditionList != null) {
            comparisonObjects = new List<AttributeComparisonObject>();

            // i indexes both the rendition list and each object's attributeData, so the list must
            // follow the compared type's attribute order.
            for (int i = 0; i < compareObjectDataSourceRenditionList.Count; i++) {
               DataSourceRendition quark = compareObjectDataSourceRenditionList[i];
               if (!quark.isNormallyHidden) {
                  AttributeComparisonObject cao;

                  if (enableRadioButtons) {
                     cao = new AttributeComparisonObject(radioTextCellDataSourceRendition, true);
                  } else {
                     cao = new AttributeComparisonObject(textBoxDataSourceRendition, false);
                  }

                  cao.dataSourceRenditionIndex = i;
                  cao.AttributeName = quark.friendlyAttributeName;

                  if (objectToCompareA != null) {
                     // Date fields are formatted with FormatDateTime rather than the generic
                     // string conversion, so both sides render dates the same way.
                     if (quark.controlType == AlnevioUIElements.E_UIType.AlnevioUIDateTimePicker) {
                        cao.AttributeValueA = objectToCompareA.attributeData[i].current.FormatDateTime();
                     } else {
                        cao.AttributeValueA = objectToCompareA.attributeData[i].current.ToStringEx();
                     }
                  }

                  if (objectToCompareB != null) {
                     if (quark.controlType == AlnevioUIElements.E_UIType.AlnevioUIDateTimePicker) {
                        cao.AttributeValueB = objectToCompareB.attributeData[i].current.FormatDateTime();
                     } else {
                        cao.AttributeValueB = objectToCompareB.attributeData[i].current.ToStringEx();
                     }
                  }

                  // Alternate display text is filled only for renditions carrying
                  // extendedControlData, using each object's normalised string for slot i.
                  if (quark.extendedControlData != null) {
                     if (objectToCompareA != null) {
                        cao.AltDisplayAttributeValueA = objectToCompareA.QuarkElementNormalisedToString(i);
                     }

                     if (objectToCompareB != null) {
                        cao.AltDisplayAttributeValueB = objectToCompareB.QuarkElementNormalisedToString(i);
                     }
                  }

                  // The difference view is built only when both objects exist; otherwise the
                  // result cell keeps whatever the constructor left there.
                  if (objectToCompareA != null && objectToCompareB != null) {
                     cao.CalculateAttributeDifferences();
                  }

                  comparisonObjects.Add(cao);
               }
            }
         }

         return comparisonObjects;
      }

      /// <summary>
      /// T must have a public parameterless constructor and be an AtomicObject. Each row copies A
      /// when A is selected and B otherwise, and attributes without a row keep the new instance's
      /// defaults.
      /// </summary>
      internal static T CreateMergedObject<T>(List<AttributeComparisonObject> comparisonObjects) {
         T newObject = (T) Activator.CreateInstance(typeof(T));

         foreach (AttributeComparisonObject cao in comparisonObjects) {
            if (cao.AttributeValueIsSelectedA) {
               ((AtomicObject) ((object) newObject)).attributeData[cao.dataSourceRenditionIndex].current = cao.AttributeValueA;
            } else {
               ((AtomicObject) ((object) newObject)).attributeData[cao.dataSourceRenditionIndex].current = cao.AttributeValueB;
            }
         }

         return newObject;
      }
   }
}
