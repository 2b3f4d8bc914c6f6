using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace Alnevio.Platform.WinUI
{
    /// <summary>
    /// Owner-drawn content of a tree-list cell: a set of lightweight AlnevioDynamic* controls laid
    /// out relative to the cell's top-left corner. The owning sub-item passes its paint and mouse
    /// events here with the cell's bounds; derived entities fill the controls in OwnerUpdate.
    /// </summary>
    public class AlnevioDynamicUserControl
    {
        #region Public members

        /// <summary>
        /// Mouse callback of a dynamic control; the event's location is relative to the cell.
        /// </summary>
        public delegate void DynamicMouseEventHandler(MouseEventArgs mouseEventArgs, bool buttonDownNotUp);

        #endregion
        #region Internal members

        internal AlnevioNTreeListNodeCustomSubItem ownerSubItem;

        /// <summary>
        /// When false, text is drawn in the highlight text colour while the row is selected.
        /// </summary>
        internal bool blockForeColourChangeOnSelection = false;

        internal readonly List<AlnevioDynamicControl> dynamicControls = new List<AlnevioDynamicControl>();

        /// <summary>
        /// Toggled by the periodic timer; a focussed text box shows its caret while it is set.
        /// </summary>
        internal bool caretVisible = true;

        #endregion
        #region Private members

        private readonly Action periodicUpdateCallback;
        private Timer periodicUpdateTimer;
        private bool ownerUpdated;

        #endregion
        #region Construction

        public AlnevioDynamicUserControl(AlnevioNTreeListNodeCustomSubItem initOwnerSubItem, Action initPeriodicUpdateCallback = null)
        {
            ownerSubItem = initOwnerSubItem;
            periodicUpdateCallback = initPeriodicUpdateCallback;
        }

        #endregion
        #region Public methods

        /// <summary>
        /// Refreshes the controls from the owner's data; callerObject names the object that
        /// changed, when one did.
        /// </summary>
        internal virtual void OwnerUpdate(Rectangle? ownerCanvasArea = null, object callerObject = null)
        {
        }

        /// <summary>
        /// Greys the text until the next OwnerUpdate sets it from fresh data.
        /// </summary>
        internal void OwnerUpdatePending()
        {
            foreach (AlnevioDynamicText dynamicText in dynamicControls.OfType<AlnevioDynamicText>())
            {
                dynamicText.foreColour = Color.LightGray;
            }
        }

        /// <summary>
        /// Draws the visible controls inside canvasArea, the cell's bounds. The first paint fills
        /// the controls from the owner's data; later changes arrive through OwnerUpdate.
        /// </summary>
        public void RenderDynamicControl(Graphics graphics, Rectangle canvasArea)
        {
            if (!ownerUpdated)
            {
                ownerUpdated = true;
                OwnerUpdate(canvasArea);
            }

            bool selectedColours = !blockForeColourChangeOnSelection && ownerSubItem != null && ownerSubItem.Owner != null && ownerSubItem.Owner.Selected;

            GraphicsState graphicsState = graphics.Save();
            graphics.SetClip(canvasArea, CombineMode.Intersect);
            foreach (AlnevioDynamicControl dynamicControl in dynamicControls.Where(x => x.visible).ToList())
            {
                dynamicControl.Render(graphics, canvasArea, selectedColours);
            }
            graphics.Restore(graphicsState);
        }

        /// <summary>
        /// Passes a mouse event, located in the same coordinates as canvasArea, to the visible
        /// controls under it.
        /// </summary>
        public void UpdateDynamicControl(MouseEventArgs mouseEventArgs, Rectangle canvasArea, bool buttonDownNotUp)
        {
            MouseEventArgs cellMouseEventArgs = new MouseEventArgs(mouseEventArgs.Button, mouseEventArgs.Clicks,
                mouseEventArgs.X - canvasArea.X, mouseEventArgs.Y - canvasArea.Y, mouseEventArgs.Delta);

            foreach (AlnevioDynamicControl dynamicControl in dynamicControls.Where(x => x.visible).ToList())
            {
                if (dynamicControl.Bounds.Contains(cellMouseEventArgs.Location))
                {
                    dynamicControl.OnMouseEvent(cellMouseEventArgs, buttonDownNotUp);
                }
            }
        }

        #endregion
        #region Internal methods

        /// <summary>
        /// Calls the periodic callback twice a second, for the caret, while the owning cell has
        /// focus; a last call after focus is lost lets the cell repaint without the caret.
        /// </summary>
        internal void StartPeriodicUpdates()
        {
            if (periodicUpdateCallback == null)
            {
                return;
            }

            if (periodicUpdateTimer == null)
            {
                periodicUpdateTimer = new Timer();
                periodicUpdateTimer.Interval = 500;
                periodicUpdateTimer.Tick += periodicUpdateTimer_Tick;
            }
            caretVisible = true;
            periodicUpdateTimer.Start();
        }

        #endregion
        #region Event handling

        private void periodicUpdateTimer_Tick(object sender, EventArgs e)
        {
            if (ownerSubItem == null || !ownerSubItem.focussed)
            {
                periodicUpdateTimer.Stop();
                caretVisible = false;
            }
            else
            {
                caretVisible = !caretVisible;
            }

            try
            {
                periodicUpdateCallback();
            }
            catch (Exception ex)
            {
                periodicUpdateTimer.Stop();
                WinUIGlobalLibrary.ReportException(ex);
            }
        }

        #endregion
    }
}
