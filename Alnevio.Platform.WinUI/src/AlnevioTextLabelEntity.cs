/*
 * A tree-list cell shows one attributeData entry of the owner's atomic object as a text label. It
 * can colour the text using decimal thresholds passed in as extended control data. On each
 * OwnerUpdate the current value is written as text. When thresholds exist, the text colour is
 * first reset to black and then changed by every threshold the value exceeds. GetValue returns the
 * text currently shown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Alnevio.Platform.Core;

using Nevron.UI.WinForm.Controls;
using Nevron.UI;

namespace Alnevio.Platform.WinUI
{
    class AlnevioTextLabelEntity : AlnevioDynamicUserControl
    {
        #region Private members

        /// <summary>
        /// Internal, so other classes in the assembly can reach the label directly.
        /// </summary>
        internal AlnevioDynamicText textLabel;

        private int elementIndex;
        /// <summary>
        /// Null unless the extended data passed in is exactly a Dictionary&lt;decimal, Color&gt;.
        /// </summary>
        private Dictionary<decimal, Color> textColourThresholds;

        #endregion
       
        #region Construction 

        internal AlnevioTextLabelEntity(
                                     AlnevioNTreeListNodeTextLabelSubItem initOwnerSubItem,
                                     int initElementIndex,
                                     object initExtendedControlData,
                                     Action initPeriodicUpdateCallback  = null,
                                     int? yStartPos                     = null
                                     ) : base(initOwnerSubItem, initPeriodicUpdateCallback)
        {
            // The vertical position defaults to 4 when no start position is given.
            this.textLabel              = new AlnevioDynamicText(this, new Point(2, yStartPos.HasValue ? yStartPos.Value : 4), this.textBox_MouseEvent);
            this.textLabel.font         = new Font(new FontFamily("Tahoma"), 8.25F, FontStyle.Regular);
            this.textLabel.foreColour   = Color.Black;

            this.elementIndex           = initElementIndex;

            // An exact type match is required, so a derived dictionary type is ignored and the
            // thresholds stay null.
            if (initExtendedControlData != null && initExtendedControlData.GetType() == typeof(Dictionary<decimal, Color>))
            {
                this.textColourThresholds   = (Dictionary<decimal, Color>)initExtendedControlData;
            }
        }

        #endregion

        #region Public Methods

        internal override void OwnerUpdate(Rectangle? ownerCanvasArea = null, object callerObject = null)
        {
            object quarkCurrentValue    = ((AlnevioNTreeListNodeTextLabelSubItem)this.ownerSubItem).associatedAtomicObject.attributeData[this.elementIndex].current;

            if(this.textColourThresholds != null)
            {
                // The colour resets to black on each update, so it drops back when the value falls
                // below every threshold.
                this.textLabel.foreColour   = Color.Black;

                // Only a boxed decimal is compared; other types, and null, keep the text black.
                if(quarkCurrentValue != null && quarkCurrentValue.GetType() == typeof(decimal))
                {
                    foreach (KeyValuePair<decimal, Color> threshold in this.textColourThresholds)
                    {
                        // The comparison is strict and the last exceeded key in enumeration order
                        // wins. With thresholds 10 and 50, a value of 20 takes the colour for 10,
                        // and a value of 10 stays black.
                        if ((decimal)quarkCurrentValue > threshold.Key)
                        {
                            this.textLabel.foreColour   = threshold.Value;
                        }
                    }
                }
            }

            // Without thresholds the text colour is left as it was; only the text changes.
            this.textLabel.text         = quarkCurrentValue.ToStringEx();
        }

        /// <summary>
        /// Returns the displayed text, not the raw attribute value.
        /// </summary>
        internal string GetValue() { return this.textLabel.text.ToStringEx(); }
        #endregion

        #region Event Handling

        private void textBox_MouseEvent(MouseEventArgs mouseEventArgs, bool buttonDownNotUp)
        {
        }

        #endregion
    }
}
