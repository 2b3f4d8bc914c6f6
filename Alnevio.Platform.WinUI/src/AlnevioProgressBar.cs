/*
 * A progress bar drawn by hand, with a label docked over it for status text. In normal mode the
 * bar fills from the left in proportion to (Value - Minimum) / (Maximum - Minimum). In wait mode
 * it draws a narrow block whose position follows Value instead. Any thread can stage values in
 * BufferedValue, BufferedText and TaskInfo and then call ApplyUpdatesThreadSafe. That method moves
 * the work to the UI thread, where ApplyUpdates copies the staged values into Value, the label and
 * the optional status bar panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;

namespace Alnevio.Platform.WinUI
{
    public partial class AlnevioProgressBar : UserControl
    {
        private int min = 0;
        private int max = 100;
        private int val = 0;
        /// <summary>
        /// Width in pixels of the moving block drawn in wait mode.
        /// </summary>
        private int waitBarWidth = 5;
        /// <summary>
        /// Amount added to Value on each ApplyUpdates call while in wait mode.
        /// </summary>
        private int waitStep = 1;
        /// <summary>
        /// Staged value that reaches Value only through ApplyUpdates outside wait mode.
        /// </summary>
        private int bufferedValue = 0;

        private bool waitMode = false;

        /// <summary>
        /// Copied to the associated status bar panel by ApplyUpdates.
        /// </summary>
        private string taskInfo = String.Empty;
        /// <summary>
        /// Copied to progressLabel by ApplyUpdates.
        /// </summary>
        private string bufferedText = String.Empty;

        private Color BarColor = SystemColors.Highlight;

        /// <summary>
        /// Optional status bar panel; it stays null when none is passed.
        /// </summary>
        private NStatusBarPanel associatedStatusTextControl;

        public AlnevioProgressBar(NStatusBarPanel initAssociatedStatusTextControl = null)
        {
            InitializeComponent();

            if (WinUIGlobalLibrary.InDesignMode()) return;
            
            associatedStatusTextControl = initAssociatedStatusTextControl;
        }

        protected override void OnResize(EventArgs e)
        {
            // Keeps the overlay label the same size as the control. The full invalidate makes the
            // bar redraw at the new width.
            if (progressLabel.Height != this.Height) progressLabel.Height = this.Height;
            if (progressLabel.Width != this.Width) progressLabel.Width = this.Width;
            this.Invalidate();
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            SolidBrush b = new SolidBrush(BarColor);
            Rectangle r = this.ClientRectangle;
            // Fraction of the range that is done. For example, min 0, max 100 and val 25 give
            // 0.25.
            float f = (float)(val - min) / (float)(max - min);

            if (waitMode)
            {
                f = (float)(val - min) / (float)(max - min);
                int pos = (int)(this.ClientRectangle.Width * f);
                // Centres the block on pos and clamps it inside the client area. For example,
                // width 200, block 5 and f 0.5 give pos 100 and X = 100 - 2 = 98, clamped to the
                // range 0..195.
                r.X = Math.Max(0, Math.Min(this.ClientRectangle.Width - waitBarWidth, pos - (waitBarWidth / 2)));
                r.Width = waitBarWidth;
            }
            else
            {
                // For example, width 200 and f 0.25 give a filled strip 50 pixels wide.
                r.Width = (int)(r.Width * f);
            }
            g.FillRectangle(b, r);

            // The border is drawn after the fill so that it sits on top of the bar.
            DrawFlatBorder(g);

            b.Dispose();
        }

        /// <summary>
        /// Negative values become 0. A minimum above Maximum pushes Maximum up to it, and the
        /// current value is raised to the new minimum.
        /// </summary>
        public int Minimum
        {
            get { return min; }
            set
            {
                if (value < 0)
                {
                    value = 0;
                }

                if (value > max)
                {
                    max = value;
                }

                min = value;

                if (val < min)
                {
                    val = min;
                }
            }
        }
        /// <summary>
        /// A maximum below Minimum pulls Minimum down to it, and the current value is lowered to
        /// the new maximum.
        /// </summary>
        public int Maximum
        {
            get { return max; }
            set
            {
                if (value < min)
                {
                    min = value;
                }

                max = value;

                if (val > max)
                {
                    val = max;
                }
            }
        }
        /// <summary>
        /// Clamps into [Minimum, Maximum] and then repaints. In wait mode it repaints the whole
        /// client area. Otherwise it repaints only the strip between the old and new bar ends.
        /// </summary>
        public int Value
        {
            get { return val; }
            set
            {
                // calculate
                int oldValue = val;
                // make sure the value stays within range
                if (value < min)
                {
                    val = min;
                }
                else if (value > max)
                {
                    val = max;
                }
                else
                {
                    val = value;
                }
                // invalidate only the changed area
                float percent;
                Rectangle newValueRect = this.ClientRectangle;
                Rectangle prevValueRect = this.ClientRectangle;

                // repaint the whole area if we are in waitmode
                if (waitMode)
                {
                    oldValue = max;
                    this.Invalidate(this.ClientRectangle);
                }
                else
                {
                    // new value
                    percent = (float)(val - min) / (float)(max - min);
                    newValueRect.Width = (int)(newValueRect.Width * percent);

                    // prev value
                    percent = (float)(oldValue - min) / (float)(max - min);
                    prevValueRect.Width = (int)(prevValueRect.Width * percent);

                    // invalidation area (only what's changed)
                    Rectangle updateRect = new Rectangle();
                    // For example, width 200, range 0..100, old value 25 and new value 40 give
                    // widths 50 and 80, so the strip starts at X 50 and is 30 wide. A decrease
                    // uses the same strip, starting from the new end.
                    if (newValueRect.Width > prevValueRect.Width)
                    {
                        updateRect.X = prevValueRect.Size.Width;
                        updateRect.Width = newValueRect.Width - prevValueRect.Width;
                    }
                    else
                    {
                        updateRect.X = newValueRect.Size.Width;
                        updateRect.Width = prevValueRect.Width - newValueRect.Width;
                    }
                    // The strip spans the full height of the control.
                    updateRect.Height = this.Height;

                    // update
                    this.Invalidate(updateRect);
                }
            }
        }
        public int WaitBarWidth
        {
            get { return waitBarWidth; }
            set { waitBarWidth = value; }
        }
        public int WaitStep
        {
            get { return waitStep; }
            set { waitStep = value; }
        }
        public bool WaitMode
        {
            get { return waitMode; }
            set { waitMode = value; }
        }
        public Color ProgressBarColor
        {
            get { return BarColor; }
            set { BarColor = value; }
        }

        public string TaskInfo
        {
            get { return taskInfo; }
            set { taskInfo = value; }
        }

        public string BufferedText
        {
            get { return bufferedText; }
            set { bufferedText = value; }
        }

        public string Text
        {
            get { return progressLabel.Text; }
            set { progressLabel.Text = value; }
        }

        public int BufferedValue
        {
            get { return bufferedValue; }
            set { bufferedValue = value; }
        }

        /// <summary>
        /// Dark gray top and left edges and white bottom and right edges give a sunken look. With a
        /// pen width of 1, the far edges fall at Width - 1 and Height - 1, inside the client area.
        /// </summary>
        private void Draw3DBorder(System.Drawing.Graphics g)
        {
            int PenWidth = (int)System.Drawing.Pens.White.Width;
            g.DrawLine(System.Drawing.Pens.DarkGray, new System.Drawing.Point(ClientRectangle.Left, ClientRectangle.Top), new System.Drawing.Point(this.ClientRectangle.Width - PenWidth, ClientRectangle.Top));
            g.DrawLine(System.Drawing.Pens.DarkGray, new System.Drawing.Point(ClientRectangle.Left, ClientRectangle.Top), new System.Drawing.Point(ClientRectangle.Left, this.ClientRectangle.Height - PenWidth));

            g.DrawLine(System.Drawing.Pens.White, new System.Drawing.Point(ClientRectangle.Left, this.ClientRectangle.Height - PenWidth), new System.Drawing.Point(this.ClientRectangle.Width - PenWidth, this.ClientRectangle.Height - PenWidth));//下左下右
            g.DrawLine(System.Drawing.Pens.White, new System.Drawing.Point(this.ClientRectangle.Width - PenWidth, ClientRectangle.Top), new System.Drawing.Point(this.ClientRectangle.Width - PenWidth, this.ClientRectangle.Height - PenWidth));//右上右下
        }

        /// <summary>
        /// Draws the same four edges as Draw3DBorder, all in dark gray. OnPaint uses this one.
        /// </summary>
        private void DrawFlatBorder(System.Drawing.Graphics g)
        {
            int PenWidth = (int)System.Drawing.Pens.White.Width;
            g.DrawLine(System.Drawing.Pens.DarkGray, new System.Drawing.Point(ClientRectangle.Left, ClientRectangle.Top), new System.Drawing.Point(this.ClientRectangle.Width - PenWidth, ClientRectangle.Top));
            g.DrawLine(System.Drawing.Pens.DarkGray, new System.Drawing.Point(ClientRectangle.Left, ClientRectangle.Top), new System.Drawing.Point(ClientRectangle.Left, this.ClientRectangle.Height - PenWidth));

            g.DrawLine(System.Drawing.Pens.DarkGray, new System.Drawing.Point(ClientRectangle.Left, this.ClientRectangle.Height - PenWidth), new System.Drawing.Point(this.ClientRectangle.Width - PenWidth, this.ClientRectangle.Height - PenWidth));//下左下右
            g.DrawLine(System.Drawing.Pens.DarkGray, new System.Drawing.Point(this.ClientRectangle.Width - PenWidth, ClientRectangle.Top), new System.Drawing.Point(this.ClientRectangle.Width - PenWidth, this.ClientRectangle.Height - PenWidth));//右上右下
        }

        /// <summary>
        /// Must run on the UI thread. In wait mode it advances by WaitStep, and once the result
        /// passes Maximum it sets 0, which the Value setter raises to Minimum. For example, with
        /// max 100, step 1 and value 100, the result 101 wraps. Outside wait mode it copies
        /// BufferedValue.
        /// </summary>
        private void ApplyUpdates()
        {
            if (waitMode)
            {
                int updatedValue = Value + WaitStep;
                if (updatedValue > max)
                {
                    Value = 0;
                }
                else
                {
                    Value = updatedValue;
                }
            }
            else
            {
                Value = bufferedValue;
            }

            // The task text goes to the status panel only when one was supplied.
            if (associatedStatusTextControl != null)
            {
                associatedStatusTextControl.Text = taskInfo;
            }
            progressLabel.Text = bufferedText;           
        }

        /// <summary>
        /// From another thread it queues ApplyUpdates with BeginInvoke and returns without waiting.
        /// On the UI thread it runs ApplyUpdates at once.
        /// </summary>
        public void ApplyUpdatesThreadSafe()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(AlnevioMethodInvoker.CreateMethodInvoker(new AlnevioMethodInvoker.VoidFunction(ApplyUpdates)));
                return;
            }
            ApplyUpdates();
        }
    }
}
