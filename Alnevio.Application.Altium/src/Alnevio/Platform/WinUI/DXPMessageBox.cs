/*
 * Gates message output behind a process-wide static switch: while neither dialogsEnabled nor
 * overrideDialogsOn is set, Show does nothing and returns DialogResult.None. Once either is set,
 * Show maps the Windows Forms button and icon choice onto DXP.Utils calls, turns the boolean
 * answer of the confirm calls back into a DialogResult, and records the text in
 * lastReportedErrorMessage. EnableDialogs and DisableDialogs flip the switch for every later Show
 * call from any caller.
 */
using System.Windows.Forms;

namespace Alnevio.Platform.WinUI
{
	public class DXPMessageBox
	{ 
        /// <summary>
        /// Starts false, so Show stays silent until EnableDialogs is called.
        /// </summary>
        private static bool dialogsEnabled = false; 
        /// <summary>
        /// Holds the text of the last message Show let through, whatever its icon or buttons; it
        /// stays unchanged while the gate is closed.
        /// </summary>
        internal static string lastReportedErrorMessage = string.Empty;
        /// <summary>
        /// Second way to open the gate in Show, checked independently of dialogsEnabled.
        /// </summary>
        private static bool overrideDialogsOn = false; 

        public static void DisableDialogs()
        {
            dialogsEnabled = false; 
        }

        public static void EnableDialogs()
        {
            dialogsEnabled = true;
        }

        internal static bool DialogsEnabled
        {
            get { return dialogsEnabled; }
        }

        internal static DialogResult Show(string messageText, string messageCaption, MessageBoxButtons messageBoxButtons, MessageBoxIcon messageBoxIcon)
        {
            // None is what callers get back when the gate is closed, and also for the OK branch
            // and button kinds that set nothing.
            DialogResult result = DialogResult.None;

            if(dialogsEnabled || overrideDialogsOn)
            {
                switch (messageBoxButtons)
                {
                    case MessageBoxButtons.AbortRetryIgnore:
                        // Should not come here with AbortRetryIgnore
                        break; 

                    case MessageBoxButtons.OK:
                        switch (messageBoxIcon)
                        {
                            case MessageBoxIcon.Error:
                                DXP.Utils.ShowError(messageText, messageCaption);
                                break;

                            case MessageBoxIcon.Information:
                                DXP.Utils.ShowInfo(messageText, messageCaption);
                                break;

                            case MessageBoxIcon.None:
                                DXP.Utils.ShowMessage(messageText);
                                break;

                            case MessageBoxIcon.Question:
                                DXP.Utils.ShowMessage(messageText);
                                break;

                            case MessageBoxIcon.Warning:
                                DXP.Utils.ShowWarning(messageText, messageCaption);
                                break;
                        }
                        break;

                    // A true answer from the confirm call maps to OK, anything else to Cancel.
                    case MessageBoxButtons.OKCancel:
                        if(DXP.Utils.ConfirmOKCancel(messageText))
                        {
                            result = DialogResult.OK; 
                        }
                        else
                        {
                            result = DialogResult.Cancel; 
                        }
                        break;

                    case MessageBoxButtons.RetryCancel:
                        break;

                    case MessageBoxButtons.YesNo:
                        if (DXP.Utils.ConfirmNoYes(messageText))
                        {
                            result = DialogResult.Yes;
                        }
                        else
                        {
                            result = DialogResult.No;
                        }
                        break; 

                    case MessageBoxButtons.YesNoCancel:
                        // The confirm call yields only a bool, so a false answer is reported as
                        // Cancel and No is never returned for YesNoCancel.
                        if (DXP.Utils.ConfirmNoYesCancel(messageText))
                        {
                            result = DialogResult.Yes;
                        }
                        else
                        {
                            result = DialogResult.Cancel;
                        }
                        break; 
                }

                // Set after the switch, so it updates even for button kinds whose branch shows
                // nothing.
                lastReportedErrorMessage = messageText; 
            }

            return result; 
        }
	}
}
