/*
 * Provides lightweight controls that are drawn into one cell of an AlnevioDynamicUserControl
 * instead of being real window controls. The base constructor adds every control to its owner's
 * dynamicControls list. Render takes the cell's canvas area and a flag for selected colours, and
 * OnCanvas turns each control's cell-relative position into canvas coordinates. OnMouseEvent
 * passes presses and releases on to the optional callback. The text box also reads the owning sub
 * item's key queue and focus while it renders, so its editing advances only as it is drawn.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Alnevio.Platform.WinUI
{
    /// <summary>
    /// A control drawn inside an AlnevioDynamicUserControl's cell. Each registers itself with its
    /// owner on construction; positions are relative to the cell's top-left corner.
    /// </summary>
    public abstract class AlnevioDynamicControl
    {
        #region Public members

        public bool visible = true;

        #endregion
        #region Protected members

        /// <summary>
        /// The cell control that holds the registration list; the text box also reads its sub item,
        /// caret state and periodic updates through it.
        /// </summary>
        protected readonly AlnevioDynamicUserControl owner;
        /// <summary>
        /// May be null, and the gauge always passes null; OnMouseEvent then does nothing beyond
        /// what an override adds.
        /// </summary>
        protected readonly AlnevioDynamicUserControl.DynamicMouseEventHandler mouseEventCallback;

        #endregion
        #region Construction

        protected AlnevioDynamicControl(AlnevioDynamicUserControl initOwner, AlnevioDynamicUserControl.DynamicMouseEventHandler initMouseEventCallback)
        {
            owner = initOwner;
            mouseEventCallback = initMouseEventCallback;
            // Registration happens in the base constructor, so the control is already in the
            // owner's list before a derived constructor's body sets its own fields.
            owner.dynamicControls.Add(this);
        }

        #endregion
        #region Methods

        /// <summary>
        /// The area, relative to the cell, that takes mouse events.
        /// </summary>
        internal abstract Rectangle Bounds { get; }

        /// <summary>
        /// selectedColours only changes the text colour of AlnevioDynamicText and the radio
        /// button's label; the other controls draw the same either way.
        /// </summary>
        internal abstract void Render(Graphics graphics, Rectangle canvasArea, bool selectedColours);

        /// <summary>
        /// buttonDownNotUp is true for a press and false for a release; overrides call this base so
        /// the callback still runs.
        /// </summary>
        internal virtual void OnMouseEvent(MouseEventArgs mouseEventArgs, bool buttonDownNotUp)
        {
            mouseEventCallback?.Invoke(mouseEventArgs, buttonDownNotUp);
        }

        /// <summary>
        /// Example: bounds (5,3,40,12) in a canvas at (100,20) give (105,23,40,12); the size is
        /// kept.
        /// </summary>
        protected static Rectangle OnCanvas(Rectangle bounds, Rectangle canvasArea)
        {
            return new Rectangle(canvasArea.X + bounds.X, canvasArea.Y + bounds.Y, bounds.Width, bounds.Height);
        }

        #endregion
    }

    /// <summary>
    /// A control drawn in a rectangle of the cell, the area that also takes its mouse events.
    /// </summary>
    public abstract class AlnevioDynamicRectangleControl : AlnevioDynamicControl
    {
        /// <summary>
        /// Public and mutable; Bounds returns it directly, so moving it moves the hit area and the
        /// drawn area together.
        /// </summary>
        public Rectangle itemRectangle;

        protected AlnevioDynamicRectangleControl(AlnevioDynamicUserControl initOwner, Rectangle initItemRectangle, AlnevioDynamicUserControl.DynamicMouseEventHandler initMouseEventCallback)
            : base(initOwner, initMouseEventCallback)
        {
            itemRectangle = initItemRectangle;
        }

        internal override Rectangle Bounds
        {
            get { return itemRectangle; }
        }
    }

    /// <summary>
    /// A line of text at a point.
    /// </summary>
    public class AlnevioDynamicText : AlnevioDynamicControl
    {
        public string text;
        public Font font;
        public Color foreColour = Color.Black;

        protected Point location;

        public AlnevioDynamicText(AlnevioDynamicUserControl initOwner, Point initLocation, AlnevioDynamicUserControl.DynamicMouseEventHandler initMouseEventCallback,
            string initText = "", Font initFont = null, FontStyle initFontStyle = FontStyle.Regular)
            : base(initOwner, initMouseEventCallback)
        {
            location = initLocation;
            text = initText;
            // The style applies only to the default font built here; a font that is passed in
            // keeps its own style.
            font = initFont ?? new Font("Tahoma", 8.25F, initFontStyle);
        }

        internal override Rectangle Bounds
        {
            // Measured again on each call from the current text and font, so the hit area follows
            // text changes; null text counts as empty.
            get { return new Rectangle(location, TextRenderer.MeasureText(text ?? string.Empty, font)); }
        }

        internal override void Render(Graphics graphics, Rectangle canvasArea, bool selectedColours)
        {
            // NoPrefix shows an '&' literally instead of turning it into a mnemonic underline.
            TextRenderer.DrawText(graphics, text ?? string.Empty, font, new Point(canvasArea.X + location.X, canvasArea.Y + location.Y),
                selectedColours ? SystemColors.HighlightText : foreColour, TextFormatFlags.NoPrefix);
        }
    }

    /// <summary>
    /// Underlined link text; a left click opens destinationURL in the browser.
    /// </summary>
    public class AlnevioDynamicURL : AlnevioDynamicText
    {
        public string destinationURL;

        public AlnevioDynamicURL(AlnevioDynamicUserControl initOwner, Point initLocation, string initText, AlnevioDynamicUserControl.DynamicMouseEventHandler initMouseEventCallback, string initDestinationURL)
            : base(initOwner, initLocation, initMouseEventCallback, initText, null, FontStyle.Underline)
        {
            destinationURL = initDestinationURL;
            // Set after the base constructor, so blue replaces the black default; when selected,
            // the highlight text colour is still used.
            foreColour = Color.Blue;
        }

        internal override void OnMouseEvent(MouseEventArgs mouseEventArgs, bool buttonDownNotUp)
        {
            // The browser opens only on the release of the left button; the callback below runs
            // for every event, including this one.
            if (!buttonDownNotUp && mouseEventArgs.Button == MouseButtons.Left && !string.IsNullOrEmpty(destinationURL))
            {
                WinUIGlobalLibrary.InvokeBrowser(destinationURL);
            }
            base.OnMouseEvent(mouseEventArgs, buttonDownNotUp);
        }
    }

    /// <summary>
    /// An image drawn into a rectangle.
    /// </summary>
    public class AlnevioDynamicImage : AlnevioDynamicRectangleControl
    {
        public Image image;

        public AlnevioDynamicImage(AlnevioDynamicUserControl initOwner, Rectangle initItemRectangle, AlnevioDynamicUserControl.DynamicMouseEventHandler initMouseEventCallback, Image initImage)
            : base(initOwner, initItemRectangle, initMouseEventCallback)
        {
            image = initImage;
        }

        internal override void Render(Graphics graphics, Rectangle canvasArea, bool selectedColours)
        {
            if (image != null)
            {
                // The image is scaled to fill the whole item rectangle.
                graphics.DrawImage(image, OnCanvas(itemRectangle, canvasArea));
            }
        }
    }

    /// <summary>
    /// Single-line text box edited through the owning cell's queued key presses while the cell has
    /// focus. Enter, or leaving the cell, commits the text through the update function; a refused
    /// update, or Escape, restores the previous text.
    /// </summary>
    public class AlnevioDynamicTextBox : AlnevioDynamicRectangleControl
    {
        /// <summary>
        /// The text being edited; prevText holds the last committed value, which Escape and a
        /// refused update restore.
        /// </summary>
        public string text = string.Empty;
        public string prevText = string.Empty;

        /// <summary>
        /// Called only when a commit finds text different from prevText; false rejects the change,
        /// and a null function accepts every change.
        /// </summary>
        private readonly Func<bool> userUpdate;
        private readonly Font font = new Font("Tahoma", 8.25F);

        public AlnevioDynamicTextBox(AlnevioDynamicUserControl initOwner, Rectangle initItemRectangle, Func<bool> initUserUpdate, AlnevioDynamicUserControl.DynamicMouseEventHandler initMouseEventCallback)
            : base(initOwner, initItemRectangle, initMouseEventCallback)
        {
            userUpdate = initUserUpdate;
        }

        internal override void OnMouseEvent(MouseEventArgs mouseEventArgs, bool buttonDownNotUp)
        {
            if (buttonDownNotUp)
            {
                // Only a press starts the owner's periodic updates, because keys are taken from
                // the queue just while rendering.
                owner.StartPeriodicUpdates();
            }
            base.OnMouseEvent(mouseEventArgs, buttonDownNotUp);
        }

        internal override void Render(Graphics graphics, Rectangle canvasArea, bool selectedColours)
        {
            // Without a sub item the box counts as unfocused.
            bool focussed = owner.ownerSubItem != null && owner.ownerSubItem.focussed;
            // Keys are handled before drawing, so this frame already shows their effect; when the
            // box is unfocused, this call also commits.
            ProcessKeys(focussed);

            Rectangle box = OnCanvas(itemRectangle, canvasArea);
            graphics.FillRectangle(Brushes.White, box);
            graphics.DrawRectangle(focussed ? SystemPens.Highlight : SystemPens.ControlDark, box.X, box.Y, box.Width - 1, box.Height - 1);

            // The text is inset 2 pixels on each side, inside the border.
            Rectangle textBox = new Rectangle(box.X + 2, box.Y, box.Width - 4, box.Height);
            TextRenderer.DrawText(graphics, text, font, textBox, Color.Black, TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine);

            if (focussed && owner.caretVisible)
            {
                int caretX = textBox.X + TextRenderer.MeasureText(graphics, text, font, textBox.Size, TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix).Width;
                // The caret is clamped so long text cannot push it past the border: for a box at
                // X=10 with width 60, the caret stays at or left of 68.
                caretX = Math.Min(caretX, box.Right - 2);
                graphics.DrawLine(Pens.Black, caretX, box.Y + 3, caretX, box.Bottom - 4);
            }
        }

        private void ProcessKeys(bool focussed)
        {
            if (owner.ownerSubItem == null)
            {
                // With no sub item there is no queue to read, and the unfocused commit below is
                // skipped as well.
                return;
            }

            // The loop relies on each read of keyQueue giving the next key and null once none are
            // left.
            for (char? key = owner.ownerSubItem.keyQueue; key != null; key = owner.ownerSubItem.keyQueue)
            {
                switch (key.Value)
                {
                    case '\b':
                        // Backspace removes the last character; on empty text it does nothing.
                        if (text.Length > 0)
                        {
                            text = text.Substring(0, text.Length - 1);
                        }
                        break;
                    case '\r':
                        // Enter commits, and the loop then goes on with any keys still queued.
                        Commit();
                        break;
                    case (char)27:
                        // Escape restores the last committed text without calling the update
                        // function.
                        text = prevText;
                        break;
                    default:
                        // Other control characters, such as Tab, are dropped.
                        if (!char.IsControl(key.Value))
                        {
                            text += key.Value;
                        }
                        break;
                }
            }

            if (!focussed)
            {
                // This runs on every render while the box is unfocused; Commit does nothing once
                // text equals prevText, so repeats are harmless.
                Commit();
            }
        }

        private void Commit()
        {
            if (text != prevText)
            {
                // The update function runs while text already holds the new value and prevText
                // still holds the old one.
                if (userUpdate == null || userUpdate())
                {
                    prevText = text;
                }
                else
                {
                    text = prevText;
                }
            }
        }
    }

    /// <summary>
    /// Horizontal bar showing BarValue as a percentage (0 to 100), with optional extra text after
    /// the figure. The only colour mode is none: one bar colour.
    /// </summary>
    public class AlnevioDynamicProgressBar : AlnevioDynamicRectangleControl
    {
        /// <summary>
        /// The constructor ignores the colour mode, and the bar is always drawn light steel blue.
        /// </summary>
        public enum E_ColourMode
        {
            none
        }

        public string ExtraText;

        public double BarValue
        {
            get { return barValue; }
            // The value is clamped, so 150 becomes 100 and -5 becomes 0.
            set { barValue = Math.Max(0, Math.Min(100, value)); }
        }
        private double barValue;

        private readonly Font font = new Font("Tahoma", 8.25F);

        public AlnevioDynamicProgressBar(AlnevioDynamicUserControl initOwner, Rectangle initItemRectangle, AlnevioDynamicUserControl.DynamicMouseEventHandler initMouseEventCallback, E_ColourMode initColourMode)
            : base(initOwner, initItemRectangle, initMouseEventCallback)
        {
        }

        internal override void Render(Graphics graphics, Rectangle canvasArea, bool selectedColours)
        {
            // The bar is fitted inside the cell with a small margin, however wide its rectangle is.
            Rectangle bar = OnCanvas(itemRectangle, canvasArea);
            // With a canvas at X=0 and width 100 and a rectangle at X=10 with width 200, the width
            // becomes min(200, 100-10-4)=86. The shift of 2 then puts the bar at X=12 with its
            // right edge at 98, a 2-pixel margin.
            bar.Width = Math.Min(bar.Width, canvasArea.Right - bar.X - 4);
            bar.Height = Math.Min(bar.Height, canvasArea.Bottom - bar.Y - 4);
            bar.Offset(2, 2);
            // A cell too small for the bar draws nothing, not even the text.
            if (bar.Width <= 0 || bar.Height <= 0)
            {
                return;
            }

            graphics.FillRectangle(Brushes.White, bar);
            // Example: width 86 at 42.3% fills (int)(36.378)=36 pixels.
            int filledWidth = (int)(bar.Width * barValue / 100.0);
            graphics.FillRectangle(Brushes.LightSteelBlue, bar.X, bar.Y, filledWidth, bar.Height);
            graphics.DrawRectangle(SystemPens.ControlDark, bar.X, bar.Y, bar.Width - 1, bar.Height - 1);

            // The figure has no decimals, so 42.3 shows as "42%" followed by any extra text.
            string barText = barValue.ToString("0") + "%" + (string.IsNullOrEmpty(ExtraText) ? string.Empty : " " + ExtraText);
            // EndEllipsis cuts text that is too long for the bar.
            TextRenderer.DrawText(graphics, barText, font, bar, Color.Black, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis);
        }
    }

    /// <summary>
    /// Radio button glyph with optional text; the rectangle takes the clicks.
    /// </summary>
    public class AlnevioDynamicRadioButton : AlnevioDynamicRectangleControl
    {
        /// <summary>
        /// Set by the caller; clicks do not change it here, they only reach the callback.
        /// </summary>
        public RadioButtonState radioButtonState = RadioButtonState.UncheckedNormal;

        private Point glyphLocation;
        private string text;
        private Point? textLocation;
        private readonly Font font = new Font("Tahoma", 8.25F);

        public AlnevioDynamicRadioButton(AlnevioDynamicUserControl initOwner, Rectangle initItemRectangle, Point initGlyphLocation, AlnevioDynamicUserControl.DynamicMouseEventHandler initMouseEventCallback,
            string initText = null, Point? initTextLocation = null)
            : base(initOwner, initItemRectangle, initMouseEventCallback)
        {
            glyphLocation = initGlyphLocation;
            text = initText;
            textLocation = initTextLocation;
        }

        internal override void Render(Graphics graphics, Rectangle canvasArea, bool selectedColours)
        {
            // The glyph is placed at its own point and may lie anywhere; the item rectangle only
            // decides where clicks land.
            RadioButtonRenderer.DrawRadioButton(graphics, new Point(canvasArea.X + glyphLocation.X, canvasArea.Y + glyphLocation.Y), radioButtonState);

            // The label is drawn only when both text and a text location are given.
            if (!string.IsNullOrEmpty(text) && textLocation.HasValue)
            {
                TextRenderer.DrawText(graphics, text, font, new Point(canvasArea.X + textLocation.Value.X, canvasArea.Y + textLocation.Value.Y),
                    selectedColours ? SystemColors.HighlightText : Color.Black, TextFormatFlags.NoPrefix);
            }
        }
    }

    /// <summary>
    /// Compares values as bars, one row per value, each as long as its share of the largest value
    /// and labelled with its name.
    /// </summary>
    public class AlnevioDynamicValueCompareGauge : AlnevioDynamicRectangleControl
    {
        /// <summary>
        /// Name, value and bar colour, drawn top to bottom in the order they were added.
        /// </summary>
        private readonly List<Tuple<string, decimal, Color>> values = new List<Tuple<string, decimal, Color>>();
        private readonly Font font = new Font("Tahoma", 7.5F);

        public AlnevioDynamicValueCompareGauge(AlnevioDynamicUserControl initOwner, Rectangle initItemRectangle)
            : base(initOwner, initItemRectangle, null)
        {
        }

        public void Clear()
        {
            values.Clear();
        }

        public void Add(string displayName, decimal value, Color colour)
        {
            values.Add(new Tuple<string, decimal, Color>(displayName, value, colour));
        }

        internal override void Render(Graphics graphics, Rectangle canvasArea, bool selectedColours)
        {
            if (values.Count == 0)
            {
                return;
            }

            Rectangle gauge = OnCanvas(itemRectangle, canvasArea);
            // When the largest value is zero or below, every bar gets width zero and only the
            // names are drawn.
            decimal largestValue = values.Max(x => x.Item2);
            // Integer division: a gauge 50 high with 3 values gives rows of 16, leaving 2 pixels
            // unused at the bottom.
            int rowHeight = gauge.Height / values.Count;

            for (int i = 0; i < values.Count; i++)
            {
                // Example: width 120, value 30 and largest 80 give (int)(45) = 45 pixels.
                int barWidth = largestValue > 0 ? (int)(gauge.Width * values[i].Item2 / largestValue) : 0;
                // Each row is 2 pixels shorter than its slot, which leaves a gap between bars.
                Rectangle row = new Rectangle(gauge.X, gauge.Y + i * rowHeight, gauge.Width, rowHeight - 2);
                using (Brush barBrush = new SolidBrush(values[i].Item3))
                {
                    graphics.FillRectangle(barBrush, row.X, row.Y, barWidth, row.Height);
                }
                // The name is drawn over its bar, starting at the left edge of the row.
                TextRenderer.DrawText(graphics, values[i].Item1, font, row, Color.Black, TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis);
            }
        }
    }
}
