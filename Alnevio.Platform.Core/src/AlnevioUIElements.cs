/*
 * Defines an enumeration of UI element kinds, each with an explicit integer value, nested in a
 * class that holds no other state or behaviour.
 */
namespace Alnevio.Platform.Core
{
    public class AlnevioUIElements
    {
        #region Public Constructors

        /// <summary>
        /// The empty constructor does no setup, so every instance is the same.
        /// </summary>
        public AlnevioUIElements()
        {
        }

        #endregion Public Constructors
        #region Public Enumerations

        /// <summary>
        /// Numeric values are explicit; keep them stable if they are stored or compared as integers
        /// anywhere.
        /// </summary>
        public enum E_UIType
        {
            /// <summary>
            /// The values run from 0 to 24 without gaps, so a stored integer outside that range
            /// matches no member; a new kind needs the next unused number so that no existing value
            /// changes meaning.
            /// </summary>
            AlnevioUITextBox = 0
          , AlnevioUIMultiLineTextBox = 1
          , AlnevioUICheckBox = 2
          , AlnevioUIComboBox = 3
          , AlnevioUIDateTimePicker = 4
          , AlnevioUIFilterDateRange = 5
          , AlnevioUIFilterBoolean = 6
          , AlnevioUIFilterEnumerationRange = 7
          , AlnevioUIFilterTextRange = 8
          , AlnevioUITextLabelEntity = 9
          , AlnevioUILinkLabel = 10
          , AlnevioUIPictureBox = 11
          , AlnevioUIDataGridView = 12
          , AlnevioUIProgressBarEntity = 13
          , AlnevioUIAsyncDataGridView = 14
          , AlnevioUIPurchaseDetailsEntity = 15
          , AlnevioUIRadioButtonEntity = 16
          , AlnevioUIRichTextBox = 17
          , AlnevioUIXYLineChart = 18
          , AlnevioUIPieChart = 19
          , AlnevioUIBarChart = 20
          , AlnevioUIColourButton = 21
          , AlnevioUIAtomicObjectCompare = 22
          , PropertiesTreeViewNew = 23
          , custom_score_selector = 24
        }

        #endregion Public Enumerations
    }
}
