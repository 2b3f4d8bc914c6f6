using System;
using System.Windows.Forms;

namespace Alnevio.Platform.WinUI
{
    /// <summary>
    /// The buttons AlnevioNUserControlHostForm puts under a hosted control; combine with |.
    /// </summary>
    [Flags]
    public enum E_FormButtons
    {
        None = 0,
        CloseButton = 1,
        CancelButton = 2,
        OKButton = 4,
        ApplyButton = 8
    }

    /// <summary>
    /// User control shown in an AlnevioNUserControlHostForm: the host form asks it for its buttons,
    /// border, title and sizing, and passes its button clicks to it. Override to change any of
    /// them; the button handlers return false to keep the form open.
    /// </summary>
    public class AlnevioNHostableUserControl : UserControl
    {
        #region Public members

        /// <summary>
        /// The form hosting this control; set by the form when it is built.
        /// </summary>
        public AlnevioNUserControlHostForm userControlHostForm;

        #endregion
        #region Form configuration

        public virtual E_FormButtons GetFormButtons()
        {
            return E_FormButtons.OKButton | E_FormButtons.CancelButton;
        }

        public virtual FormBorderStyle GetFormBorderStyle()
        {
            return FormBorderStyle.FixedDialog;
        }

        public virtual bool GetFormMaximizeBox()
        {
            return false;
        }

        public virtual bool GetFormMinimizeBox()
        {
            return false;
        }

        public virtual string GetFormTitle()
        {
            return Text;
        }

        /// <summary>
        /// True sizes the form to this control's own size; false gives the host's fixed size.
        /// </summary>
        public virtual bool GetFormResizeToFit()
        {
            return true;
        }

        #endregion
        #region Form button handlers

        public virtual bool OnFormOKButtonClicked()
        {
            return true;
        }

        public virtual bool OnFormCancelButtonClicked()
        {
            return true;
        }

        public virtual bool OnFormCloseButtonClicked()
        {
            return true;
        }

        public virtual void OnFormApplyButtonClicked()
        {
        }

        #endregion
    }
}
