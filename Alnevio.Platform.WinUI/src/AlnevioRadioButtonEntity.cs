/*
 * A radio button cell shows a label taken from a shared radio text object and checks itself when
 * clicked. A click first sets the shared object's IsSelected flag and calls its mouseClickEvent
 * with this cell, then marks the local button checked. OwnerUpdate copies the shared IsSelected
 * flag into the button's checked state. A cell is shown unchecked only through OwnerUpdate.
 */
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Drawing;
using Alnevio.Platform.Core;

using Nevron.UI.WinForm.Controls;
using Nevron.UI;

namespace Alnevio.Platform.WinUI
{
    /// <summary>
    /// Radio button cell bound to a shared AlnevioRadioTextObject, which holds the selected state
    /// for the group.
    /// </summary>
    public class AlnevioRadioButtonEntity : AlnevioDynamicUserControl
    {
        #region Private members

        private AlnevioDynamicRadioButton radioButton;

        private int elementIndex;

        #endregion

        #region Internal members

        internal AlnevioRadioTextObject radioTextObject;

        #endregion

        #region Construction

        public AlnevioRadioButtonEntity(AlnevioNTreeListNodeRadioButtonSubItem initOwnerSubItem, AlnevioRadioTextObject initRadioTextObject, int initElementIndex) : base(initOwnerSubItem)
        {
            // Instantiate fields
            this.radioTextObject            = initRadioTextObject;
            // Stored in the constructor; no other member of this class reads it.
            this.elementIndex               = initElementIndex;

            // Instantiate UI controls
            this.radioButton                = new AlnevioDynamicRadioButton(this, new Rectangle(6, 3, 10, 10), new Point(6, 3), this.radioButton_MouseEvent, this.radioTextObject.DisplayAttributeValueEx, new Point(20, 3));
        }

        #endregion

        #region Event handling

        private void radioButton_MouseEvent(MouseEventArgs mouseEventArgs, bool buttonDownNotUp)
        {
            // Any event with a click count counts as a click, whether the button went down or up.
            if (mouseEventArgs.Clicks > 0)
            {
                // OWNER
                this.radioTextObject.IsSelected = true;
                // The shared object is updated and notified before the local state changes; no
                // other button is unchecked by this handler.
                this.radioTextObject.mouseClickEvent(this);

                // LOCAL
                this.radioButton.radioButtonState = RadioButtonState.CheckedNormal;
            }
        }
        #endregion
        #region Public Methods

        internal override void OwnerUpdate(Rectangle? ownerCanvasArea = null, object callerObject = null)
        {
            // The check state is always taken from the shared object, whatever the button showed
            // before.
            if (this.radioTextObject.IsSelected)
            {
                this.radioButton.radioButtonState = RadioButtonState.CheckedNormal;
            }

            else
            {
                this.radioButton.radioButtonState = RadioButtonState.UncheckedNormal;
            }
        }

        #endregion
    }
}
