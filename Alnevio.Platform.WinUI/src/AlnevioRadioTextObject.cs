/*
 * Holds the state behind one radio-button cell: a selected flag, the underlying value, an optional
 * alternate display value and the click callback to raise. Display text prefers the alternate
 * value and falls back to the underlying value. The internal entity reference links back to the
 * control showing this object, so owners can ask it to redraw after changing the selection.
 */
namespace Alnevio.Platform.WinUI {
   using Alnevio.Platform.Core;

   public class AlnevioRadioTextObject {
      /// <summary>
      /// callingControl identifies the button that was clicked, so a handler can tell it apart from
      /// the other radio objects it manages.
      /// </summary>
      public delegate void MouseClickEventDelegate(AlnevioRadioButtonEntity callingControl = null);

      private bool isSelected;
      private object attributeValue;
      private object altDisplayAttributeValue;

      /// <summary>
      /// Assigned outside this class; owners call OwnerUpdate on it after changing IsSelected, so
      /// it must be set before any such refresh.
      /// </summary>
      internal AlnevioRadioButtonEntity associatedRadioButtonEntity;
   
      public MouseClickEventDelegate mouseClickEvent;

      /// <summary>
      /// Chains to the single-argument constructor first, so the callback is stored and isSelected
      /// is reset to false before being overwritten here.
      /// </summary>
      public AlnevioRadioTextObject(MouseClickEventDelegate initMouseClickEvent, bool initIsSelected, object initAttributeValue) : this(initMouseClickEvent) {
         isSelected = initIsSelected;
         attributeValue = initAttributeValue;
      }

      public AlnevioRadioTextObject(MouseClickEventDelegate initMouseClickEvent) {
         mouseClickEvent = initMouseClickEvent;
         isSelected = false;
      }

      internal bool IsSelected {
         get {
            return isSelected;
         }
         set {
            isSelected = value;
         }
      }

      internal object AttributeValue {
         get {
            return attributeValue;
         }
         set {
            attributeValue = value;
         }
      }

      internal object AltDisplayAttributeValue {
         get {
            return altDisplayAttributeValue;
         }
         set {
            altDisplayAttributeValue = value;
         }
      }

      /// <summary>
      /// If the alternate value renders as text other than string.Empty it wins; otherwise the
      /// underlying value's text is shown.
      /// </summary>
      internal string DisplayAttributeValueEx {
         get {
            string altDisplayText = AltDisplayAttributeValue.ToStringEx();

            if (altDisplayText != string.Empty) {
               return altDisplayText;
            } else {
               return AttributeValue.ToStringEx();
            }
         }
      }
   }
}
