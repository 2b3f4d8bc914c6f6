/*
 * Two classes of tree-list cell share the same base control. Each shows a progress bar whose value
 * comes from one entry of the owning sub-item's atomic object's attributeData. On each OwnerUpdate
 * the entry's current value is parsed as a double and copied to the bar. When an extra-info index
 * was supplied, a second entry's text is shown alongside it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Alnevio.Platform.Core;

using Nevron.UI.WinForm.Controls;
using Nevron.UI;

namespace Alnevio.Platform.WinUI
{
    class AlnevioProgressBarEntity : AlnevioDynamicUserControl
    {
        #region Private Members

        /// <summary>
        /// Created once in the constructor with an empty rectangle; its size is set on each
        /// OwnerUpdate.
        /// </summary>
        private AlnevioDynamicProgressBar progressBar;

        /// <summary>
        /// Index into the owner's associatedAtomicObject.attributeData; its current value drives
        /// the bar.
        /// </summary>
        private int elementIndex;
        /// <summary>
        /// When set, the index of a second attributeData entry whose text becomes the bar's
        /// ExtraText; null shows no extra text.
        /// </summary>
        private int? extraInfoElementIndex;
        
        #endregion

        #region Construction

        /// <summary>
        /// Reads the bar's value directly, so it reflects the last value parsed successfully in
        /// OwnerUpdate.
        /// </summary>
        internal double BarValue { get { return progressBar.BarValue; } }

        internal AlnevioProgressBarEntity(
                                        AlnevioNTreeListNodeProgressBarSubItem initOwnerSubItem,
                                        int initElementIndex,
                                        Action initPeriodicUpdateCallback                           = null,
                                        AlnevioDynamicProgressBar.E_ColourMode initColourMode         = AlnevioDynamicProgressBar.E_ColourMode.none,
                                        int? initExtraInfoElementIndex                              = null
                                       ) : base(initOwnerSubItem, initPeriodicUpdateCallback)
        {
            this.progressBar                    = new AlnevioDynamicProgressBar(
                                                                              this,
                                                                              new Rectangle(0, 0, 0, 0),
                                                                              this.progressBar_MouseEvent,
                                                                              initColourMode
                                                                              );

            this.elementIndex               = initElementIndex;
            this.extraInfoElementIndex      = initExtraInfoElementIndex;

            // Set to true for every progress bar entity, whatever the colour mode.
            this.blockForeColourChangeOnSelection = true;
        }

        #endregion

        #region Public Methods

        internal override void OwnerUpdate(Rectangle? ownerCanvasArea = null, object callerObject = null)
        {
            // The owner is cast to the progress-bar sub-item type, which the constructor's
            // parameter type ensures.
            QuarkObject valueQuark = ((AlnevioNTreeListNodeProgressBarSubItem)this.ownerSubItem).associatedAtomicObject.attributeData[this.elementIndex];

            if (valueQuark.current != null)
            {
                try
                {
                    Rectangle relativeCanvasArea    = new Rectangle(0, 0, ownerCanvasArea.Value.Width, ownerCanvasArea.Value.Height);
                    // The bar is sized to a fixed 1024 width and the scaled bar height on every
                    // update.
                    this.progressBar.itemRectangle  = new Rectangle(0, 0, 1024, AlnevioProgressBarEntity.UI_PROGRESS_BAR_H);

                    double barDoubleValue;

                    // Text that does not parse as a double leaves BarValue unchanged, so the bar
                    // keeps its previous value.
                    if (double.TryParse(valueQuark.current.ToStringEx(), out barDoubleValue))
                    {
                        this.progressBar.BarValue = barDoubleValue;
                    }

                    if (this.extraInfoElementIndex.HasValue)
                    {
                        // Updated only inside the outer null check on the main value, so a null
                        // main value also leaves ExtraText unchanged.
                        this.progressBar.ExtraText = ((AlnevioNTreeListNodeProgressBarSubItem)this.ownerSubItem).associatedAtomicObject.attributeData[this.extraInfoElementIndex.Value].current.ToStringEx();
                    }
                }

                catch (Exception ex)
                {
                    // Any exception in this block, including one thrown when ownerCanvasArea is
                    // null and .Value is read, is reported here rather than passed to the caller.
                    WinUIGlobalLibrary.ReportException(ex);
                }
            }
        }

        #endregion

        #region Event Handling

        private void progressBar_MouseEvent(MouseEventArgs mouseEventArgs, bool buttonDownNotUp)
        {
        }

        #endregion

        /// <summary>
        /// Computed once, when the type is first initialised, from a base height of 44.
        /// </summary>
        private static int UI_PROGRESS_BAR_H = WinUIGlobalLibrary.NormalisedHeight(44);
    }
}
