/*
 * Checks that AtomicObjectProperties shows a Part in controls built from its renditions and writes
 * edits back to it. Part's static renditions and validators are handed both to the object and to
 * the panel, so one list order lines up the attribute slots, the control names and the types. The
 * test fills the attributes, populates the panel, reads the controls, edits one text box, then
 * calls UpdateObjectsFromControls and checks the stored values.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Alnevio.Platform.Core;
using Alnevio.Platform.WinUI;
using Xunit;

namespace Alnevio.Tests
{
    /// <summary>
    /// WinUI property panels: an AtomicObject shown in the controls built from its renditions, and
    /// the user's edits written back to it.
    /// </summary>
    public class WinUIControlsTests
    {
        public class Part : AtomicObject
        {
            /// <summary>
            /// Internal is the only rendition with the fourth argument true and an order of -1, and
            /// the test expects no control for it; the Lifecycle combo maps stored integers to
            /// text, so a stored 2 shows as "Obsolete".
            /// </summary>
            public static readonly List<DataSourceRendition> renditions = new List<DataSourceRendition>
            {
                new DataSourceRendition("Name", "Name", string.Empty, false, 100, 0, AlnevioUIElements.E_UIType.AlnevioUITextBox),
                new DataSourceRendition("Stock", "Stock", string.Empty, false, 100, 1, AlnevioUIElements.E_UIType.AlnevioUITextBox),
                new DataSourceRendition("RoHS", "RoHS", string.Empty, false, 100, 2, AlnevioUIElements.E_UIType.AlnevioUICheckBox),
                new DataSourceRendition("Lifecycle", "Lifecycle", string.Empty, false, 100, 3, AlnevioUIElements.E_UIType.AlnevioUIComboBox,
                    new Dictionary<int, string> { { 1, "Active" }, { 2, "Obsolete" } }),
                new DataSourceRendition("Internal", "Internal", string.Empty, true, 100, -1, AlnevioUIElements.E_UIType.AlnevioUITextBox)
            };

            /// <summary>
            /// Types follow the renditions' order, so attributeData index 0 is Name, 1 Stock, 2
            /// RoHS and 3 Lifecycle.
            /// </summary>
            public static readonly List<DataSourceValidator> validators = new List<DataSourceValidator>
            {
                new DataSourceValidator("Name", typeof(string)),
                new DataSourceValidator("Stock", typeof(long)),
                new DataSourceValidator("RoHS", typeof(bool)),
                new DataSourceValidator("Lifecycle", typeof(int)),
                new DataSourceValidator("Internal", typeof(string))
            };

            public Part() : base(validators, renditions)
            {
            }
        }

        [Fact]
        public void PropertiesShowTheObjectAndWriteBackOnlyTheFieldsTheUserChanged()
        {
            Part part = new Part();
            // Each value has its validator's type: a long 5 for Stock and an int 2 for Lifecycle,
            // so the checks after the edit can compare both value and type.
            part.attributeData[0].current = "Alpha";
            part.attributeData[1].current = 5L;
            part.attributeData[2].current = true;
            part.attributeData[3].current = 2;

            AtomicObjectProperties<Part> properties = new AtomicObjectProperties<Part>(Part.renditions, Part.validators);
            // The panel is populated from a one-item list, so every control reflects just this
            // part.
            properties.PopulateControlsThreadSafe(new List<Part> { part }, false, false, false, true);
            Control.ControlCollection controls = properties.controlRenderPanel.Controls;

            Assert.Equal("Alpha", controls["Name"].Text);
            Assert.Equal("5", controls["Stock"].Text);
            Assert.Equal(CheckState.Checked, ((CheckBox)controls["RoHS"]).CheckState);
            Assert.Equal("Obsolete", controls["Lifecycle"].Text);
            Assert.False(controls.ContainsKey("Internal"));

            controls["Name"].Text = "Beta";
            // UpdateObjectsFromControls returns true here after only the Name box was changed to
            // "Beta".
            Assert.True(properties.UpdateObjectsFromControls());

            Assert.Equal("Beta", part.attributeData[0].current);
            // Fields the user left alone keep their stored values and types.
            Assert.Equal(5L, part.attributeData[1].current);
            Assert.Equal(2, part.attributeData[3].current);
        }
    }
}
