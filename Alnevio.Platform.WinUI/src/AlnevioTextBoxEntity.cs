/*
 * A tree-list cell wraps an editable text box tied to one element index. Values from the model
 * come in through OwnerUpdate(string). User edits go out through UserUpdate, which passes the
 * element index and the current text to the update callback given to the constructor. The
 * callback's answer tells the text box whether an update is needed.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Alnevio.Platform.Core;

using Nevron.UI.WinForm.Controls;
using Nevron.UI;

namespace Alnevio.Platform.WinUI
{
    class AlnevioTextBoxEntity : AlnevioDynamicUserControl
    {
        #region Private Members

        private AlnevioDynamicTextBox textBox;
        /// <summary>
        /// May be null; UserUpdate then reports no update needed.
        /// </summary>
        private AtomicObject.UpdateCallback updateCallbackEvent;

        private int elementIndex;
        
        #endregion

        #region Construction

        internal AlnevioTextBoxEntity(AlnevioNTreeListNodeTextBoxSubItem initOwnerSubItem, AtomicObject.UpdateCallback initUpdateCallbackEvent, int initElementIndex, Action initPeriodicUpdateCallback = null) : base(initOwnerSubItem, initPeriodicUpdateCallback)
        {
            // The text box gets UserUpdate as its edit callback, so user changes flow through this
            // class.
            this.textBox                = new AlnevioDynamicTextBox(this, new Rectangle(2, 1, 60, 18), this.UserUpdate, this.textBox_MouseEvent);
            this.updateCallbackEvent    = initUpdateCallbackEvent;

            this.elementIndex           = initElementIndex;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// This is an overload taking a string, not an override of the base OwnerUpdate.
        /// </summary>
        public void OwnerUpdate(string textBoxVaue)
        {
            // text and prevText are set to the same value, so both hold the pushed value
            // afterwards.
            this.textBox.prevText = this.textBox.text = textBoxVaue;
        }

        internal bool UserUpdate()
        {
            bool updateRequired = false;

            if(this.updateCallbackEvent != null)
            {
                // The callback gets the element index with the text, so one callback can serve
                // several cells.
                updateRequired = this.updateCallbackEvent(this.elementIndex, this.textBox.text);
            }

            return updateRequired;
        }
        #endregion

        #region Event Handling

        private void textBox_MouseEvent(MouseEventArgs mouseEventArgs, bool buttonDownNotUp)
        {
        }

        #endregion
    }
}
