/*
 * Routes message-box requests to a handler that the UI installs, so callers never show a dialog
 * directly. Two static flags gate whether the handler runs. Dialogs start disabled, so
 * EnableDialogs must be called before Show returns anything other than DialogResult.None.
 */
using System.Windows.Forms;


using Alnevio.Platform.Core;
using CoreExtensions = Alnevio.Platform.Core.CoreExtensions;


using Nevron.UI.WinForm.Controls;

namespace Alnevio.Platform.WinUI
{
    public class AlnevioMessageBox
    {
        // use a delegate to allow us to reroute messages to the UI
        public delegate DialogResult AlnevioMessageBoxHandler(string messageText, string messageCaption, MessageBoxButtons messageBoxButtons, MessageBoxIcon messageBoxIcon);
        /// <summary>
        /// Stays null until the UI assigns it; while it is null, Show returns None without
        /// displaying anything.
        /// </summary>
        public static AlnevioMessageBoxHandler alnevioMessageBoxHandler = null;

        private static bool dialogsEnabled = false;

        /// <summary>
        /// When true, it lets Show call the handler even while dialogs are disabled.
        /// </summary>
        private static bool overrideDialogsOn = false;

        internal static string lastReportedErrorMessage = string.Empty;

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



        /// <summary>
        /// Returns None when no handler is set, or when dialogs are disabled and the override is
        /// off; otherwise it returns whatever the handler returns.
        /// </summary>
        public static DialogResult Show(string messageText, string messageCaption, MessageBoxButtons messageBoxButtons, MessageBoxIcon messageBoxIcon)
        {
            DialogResult result = DialogResult.None;

            if (alnevioMessageBoxHandler != null)
            {
                if (dialogsEnabled || overrideDialogsOn == true)
                {   
                    result = alnevioMessageBoxHandler(messageText, messageCaption, messageBoxButtons, messageBoxIcon);
                }
            }

            return result;
        }
    }
}
