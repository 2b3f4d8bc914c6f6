/*
 * Builds a scrollable panel of input controls from a list of field renditions, and moves values
 * between those controls and dictionaries keyed by attribute name. The constructor stores the
 * rendition and validator lists, sets up the panel, then clears it and creates the controls.
 * SetConfigurationPropertyValues pushes values into the control registered under each field's
 * name, and GetConfigurationPropertyValues reads them back into a dictionary keyed the same way.
 * Both walk the rendition list in order, and the validator list is matched to it by index.
 */
using Alnevio.Platform.Core;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Alnevio.Platform.WinUI
{
    public class ConfigurationSectionProperties : AlnevioUserControl
    {
        #region Constructors
        
        public ConfigurationSectionProperties(List<DataSourceRendition> initDataSourceRendition, List<DataSourceValidator> initDataSourceValidator, int? controlOffsetOverride = null, int? maxControlWidthOverride = null)
        {
            // The lists must be stored before the flag array is sized below, which reads the
            // rendition count; a null rendition list throws there.
            dataSourceRendition = initDataSourceRendition;
            dataSourceValidator = initDataSourceValidator;
            controlRenderPanel.AutoScroll = true;
            controlRenderPanel.Dock = DockStyle.Fill;
            controlRenderPanel.Padding = new Padding(0);
            controlRenderPanel.Size = new Size(350, 360);

            // One update flag per rendered field, indexed like the rendition list.
            fieldsUpdated = new bool[dataSourceRendition.Count];

            // Without an override, controlOffset keeps its existing value; the width override, by
            // contrast, is copied even when null.
            if (controlOffsetOverride != null)
            {                
                controlOffset = controlOffsetOverride.Value;
            }

            maxControlWidth = maxControlWidthOverride;

            // Clearing first means CreateControls starts from an empty panel.
            ResetControls(controlRenderPanel.Controls);                
            CreateControls(dataSourceRendition, dataSourceValidator, controlRenderPanel, false);
        }        
        #endregion Constructors

        #region Public Methods

        public void SetConfigurationObject(AtomicObject associatedAtomicObject)
        {
            sourceObjectCommonProperties = associatedAtomicObject;
        }        

        internal Dictionary<string, object> GetConfigurationPropertyValues()
        {
            Dictionary<string, object> userPropertyValues = new Dictionary<string, object>();            
            var userData = new List<ValidationObject>();

            for (int i = 0; i < dataSourceRendition.Count; i++)
            {
                ValidationObject validationObject = new ValidationObject();

                // Controls are looked up by attribute name in a fixed order: text box, combo box,
                // date picker, check box, colour button. The first collection holding the name
                // decides the value's type.
                if (textBoxArray.ContainsKey(dataSourceRendition[i].attributeName))
                {
                    validationObject.data = textBoxArray[dataSourceRendition[i].attributeName].Text;

                    int integerValidation;

                    // The validator at the same index decides whether text is converted. For an
                    // int field, "42" is stored as the integer 42, while "abc" fails to parse and
                    // stays the string "abc".
                    if ((dataSourceValidator[i].dataType == typeof(int)) && (Int32.TryParse(textBoxArray[dataSourceRendition[i].attributeName].Text, out integerValidation)))
                    {
                        validationObject.data = integerValidation;
                    }                    
                }
                else if (comboBoxArray.ContainsKey(dataSourceRendition[i].attributeName))
                {
                    validationObject.data = comboBoxArray[dataSourceRendition[i].attributeName].Text;
                }
                else if (dateTimePickerArray.ContainsKey(dataSourceRendition[i].attributeName))
                {
                    validationObject.data = dateTimePickerArray[dataSourceRendition[i].attributeName].Text;
                }
                else if (checkBoxArray.ContainsKey(dataSourceRendition[i].attributeName))
                {
                    validationObject.data = checkBoxArray[dataSourceRendition[i].attributeName].Checked;
                }
                else if (colourButtonArray.ContainsKey(dataSourceRendition[i].attributeName))
                {
                    Color colourControlColour = colourButtonArray[dataSourceRendition[i].attributeName].Color;
                    // Rebuilding from R, G and B alone gives a fully opaque colour: a button
                    // colour with alpha 128 and RGB 10, 20, 30 comes back as alpha 255 with RGB
                    // 10, 20, 30.
                    validationObject.data = Color.FromArgb(colourControlColour.R, colourControlColour.G, colourControlColour.B);
                }
                userData.Add(validationObject);
            }

            bool validationFailed = false;
            
            for (int i = 0; i < dataSourceRendition.Count; i++)
            {
                // Only entries whose dataWritten flag is set reach the result, so the dictionary
                // can hold fewer keys than there are fields.
                if (userData[i].dataWritten)
                {
                    userPropertyValues.Add(dataSourceRendition[i].attributeName, userData[i].data);
                }
            }

            // On failure, the user sees a warning box and the caller gets null instead of a
            // dictionary.
            if (validationFailed)
            {
                AlnevioMessageBox.Show(string.Empty, "User Settings Validation Failed", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                userPropertyValues = null;
            }

            return userPropertyValues;
        }

        public void SetConfigurationPropertyValues<T>(Dictionary<string, T> propertyValues)
        {
            for (int i = 0; i < dataSourceRendition.Count; i++)
            {
                // Keys in propertyValues that match no rendered field are ignored, and fields
                // without a matching key keep their current value.
                if (propertyValues.ContainsKey(dataSourceRendition[i].attributeName))
                {
                    if (textBoxArray.ContainsKey(dataSourceRendition[i].attributeName))
                    {
                        textBoxArray[dataSourceRendition[i].attributeName].Text = propertyValues[dataSourceRendition[i].attributeName].ToStringEx();
                    }
                    else if (comboBoxArray.ContainsKey(dataSourceRendition[i].attributeName))
                    {
                        comboBoxArray[dataSourceRendition[i].attributeName].Text = propertyValues[dataSourceRendition[i].attributeName].ToStringEx();
                    }
                    else if (dateTimePickerArray.ContainsKey(dataSourceRendition[i].attributeName))
                    {
                        dateTimePickerArray[dataSourceRendition[i].attributeName].Text = propertyValues[dataSourceRendition[i].attributeName].ToStringEx();
                    }
                    else if (checkBoxArray.ContainsKey(dataSourceRendition[i].attributeName))
                    {
                        checkBoxArray[dataSourceRendition[i].attributeName].Checked = propertyValues[dataSourceRendition[i].attributeName].ConvertOrNull<Boolean>(false).Value;
                    }
                    else if (colourButtonArray.ContainsKey(dataSourceRendition[i].attributeName))
                    {
                        // Casting through object unboxes the value, so this throws
                        // InvalidCastException unless the stored value really is a Color, for
                        // example when T is Color or T is object holding a Color.
                        colourButtonArray[dataSourceRendition[i].attributeName].Color = (Color)(object)propertyValues[dataSourceRendition[i].attributeName];
                    }
                }
            }
        }
        #endregion Public Methods

        #region Variables

        private List<DataSourceRendition> dataSourceRendition = null;
        private List<DataSourceValidator> dataSourceValidator = null;
        /// <summary>
        /// Host for every generated control; it fills its parent and scrolls once the controls
        /// outgrow it.
        /// </summary>
        internal AlnevioPanel controlRenderPanel = new AlnevioPanel();
        #endregion Variables
    }
}
