namespace Alnevio.Platform.Core
{
    /// <summary>
    /// Common interface that should be implemented by all panels that
    /// provide state control for options in the Alnevio form.
    /// </summary>
    public interface IAlnevioUI
    {
        /// <summary>
        /// A true result indicates that the given attribute index changed in this panel. Treat an
        /// index the panel does not use as unchanged rather than as an error.
        /// </summary>
        bool AttributeUpdated(int attributeIndex);
        /// <summary>
        /// Call this before any of the getters below, because it is the only way to know whether a
        /// panel owns a control name.
        /// </summary>
        bool SupportsControl(string controlName);
        string GetTextBoxValue(string controlName);
        string GetComboBoxValue(string controlName);
        string GetCheckBoxValue(string controlName);
        /// <summary>
        /// This getter returns a non-nullable value type, so it has no null result for an absent or
        /// unset date.
        /// </summary>
        System.DateTime GetDateTimeValue(string controlName);
        /// <summary>
        /// This is the only getter that needs a descriptor, which tells it how to turn the grid's
        /// contents into a single string.
        /// </summary>
        string GetDataGridValue(string controlName, AlnevioDataGridViewDescriptor dataGridViewDescriptor);
    }
}
