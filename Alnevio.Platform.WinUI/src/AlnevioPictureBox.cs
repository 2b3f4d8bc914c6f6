/*
 * Shows a list of local image files one at a time, painting round previous and next arrow buttons
 * and an "n / total" counter over the current image. Files are added by path, or downloaded from a
 * URL into a temp file. Each paint registers the button rectangles and their step actions in
 * controlCallbacks. Mouse moves and presses hit-test those regions to show a hand cursor, and a
 * click runs the first matching action, so a button responds only after it has been painted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using System.IO;
using Alnevio.Platform.Core;
using Alnevio.Platform.Resources;

namespace Alnevio.Platform.WinUI
{
    public class AlnevioPictureBox : PictureBox
    {
        /// <summary>
        /// Size of the block that ConvertToArrowPolygon turns into the white arrow inside each
        /// round button.
        /// </summary>
        protected const int arrowButtonWidth = 6;
        protected const int arrowButtonHeight = 16;
        protected const int buttonWidth = 35;
        protected const int buttonHeight = 35;

        protected const int guidanceOuterBorderWidth = 20;
        protected const int guidanceInnerBorderWidth = 30;
        protected const int workflowBlockArrowDivisor = 2;

        /// <summary>
        /// Keys are either Point[] polygons or Rectangles, and the hit tests ignore any other key
        /// type. Rectangle keys compare by value, so a button repainted at the same bounds matches
        /// its existing key. Point[] keys compare by reference.
        /// </summary>
        protected Dictionary<object, Action> controlCallbacks = new Dictionary<object, Action>();
        private List<string> imageLocations = new List<string>();
        private List<string> imageURLs = new List<string>();

        public void AddImageLocation(string imageLocation)
        {
            // The first path added becomes the current image, over a transparent placeholder.
            // Later paths are only appended, so the view stays on the first one until it is
            // stepped.
            if (imageLocations.Count == 0)
            {
                Image = ImageLibrary.transparent16;
                ImageLocation = imageLocation;
            }

            imageLocations.Add(imageLocation);
        }

        public void DownloadAddImageLocation(string imageURL)
        {
            // The response body is written to a new temp file, and that file's path is then added
            // like any local one. Any exception is swallowed, and a failure before
            // AddImageLocation adds no path.
            try
            {
                // Download and save image to local storage
                WebResponse webResponse = Cloud.WebClientProxy.ExecuteRequestOnProxyAwareWebRequest(imageURL);
                Stream responseStream = webResponse.GetResponseStream();

                string locImageLocation = System.IO.Path.GetTempFileName();

                using (FileStream fileStream = new FileStream(locImageLocation, FileMode.Create))
                {
                    webResponse.GetResponseStream().CopyTo(fileStream);
                }
                webResponse.Close();

                AddImageLocation(locImageLocation);
            }
            catch {} // We don't want to halt execution if this fails
        }

        public void ClearImages()
        {
            ImageLocation = null;
            imageLocations.Clear();
        }

        private void ManageMouseCursor(Point location)
        {
            Cursor cursorToSet = null;

            // The first region in dictionary order that contains the point sets a hand cursor, and
            // with no hit the default cursor is restored. Each assignment is skipped when
            // Cursor.Current already matches.
            foreach (var callback in controlCallbacks.Keys)
            {
                if (callback.GetType() == typeof(Point[]))
                {
                    if (((Point[])callback).PolygonHitTest(location))
                    {
                        cursorToSet = Cursors.Hand;
                        break;
                    }
                }
                else if (callback.GetType() == typeof(Rectangle))
                {
                    if (((Rectangle)callback).Contains(location))
                    {
                        cursorToSet = Cursors.Hand;
                        break;
                    }
                }
            }

            if (cursorToSet != null)
            {
                if (Cursor.Current != cursorToSet)
                {
                    Cursor = cursorToSet;
                } 
            }
            else
            {
                if (Cursor.Current != Cursors.Default)
                {
                    Cursor = Cursors.Default;
                }
            }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

            if (imageLocations.Count > 0)
            {
                // The buttons depend on the current path's index: a previous button when it is
                // above 0, and a next button when it is below the last index. A current path
                // missing from the list gives -1, which shows only the next button.
                if (imageLocations.IndexOf(ImageLocation) > 0)
                {
                    CreatePrevButton(pe.Graphics);
                }

                if (imageLocations.IndexOf(ImageLocation) < imageLocations.Count - 1)
                {
                    CreateNextButton(pe.Graphics);
                }
            }

            // The counter is 1-based: the second of three images shows "2 / 3" at (10, 10).
            if (imageLocations.Count > 1)
            {
                string imagesPosition = (imageLocations.IndexOf(ImageLocation) + 1).ToString() + " / " + imageLocations.Count.ToString();

                TextRenderer.DrawText(pe.Graphics, imagesPosition, WinUIGlobalLibrary.StandardFont, new Point(10, 10), Color.Gray);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            ManageMouseCursor(e.Location);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            ManageMouseCursor(e.Location);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            // The matched action runs after the loop, so it never runs while controlCallbacks is
            // being enumerated.
            Action executeCallback = null;

            foreach (var controlCallback in controlCallbacks)
            {
                if (controlCallback.Key.GetType() == typeof(Point[]))
                {
                    if (((Point[])controlCallback.Key).PolygonHitTest(e.Location))
                    {
                        executeCallback = controlCallback.Value;
                        break;
                    }
                }
                else if (controlCallback.Key.GetType() == typeof(Rectangle))
                {
                    if (((Rectangle)controlCallback.Key).Contains(e.Location))
                    {
                        executeCallback = controlCallback.Value;
                        break;
                    }
                }
            }

            if (executeCallback != null)
            {
                executeCallback();
            }
        }

        /// <summary>
        /// Overridable. The base version steps back one path and does nothing at the first.
        /// </summary>
        protected virtual void PreviousStepClick()
        {
            if (imageLocations.IndexOf(ImageLocation) > 0)
            {
                ImageLocation = imageLocations[imageLocations.IndexOf(ImageLocation) - 1];
            }
        }

        protected virtual void NextStepClick()
        {
            if (imageLocations.IndexOf(ImageLocation) < imageLocations.Count - 1)
            {
                ImageLocation = imageLocations[imageLocations.IndexOf(ImageLocation) + 1];
            }
        }

        protected void CreatePrevButton(Graphics graphics)
        {
            // Placed 15 pixels from the left edge and centered vertically: a height of 200 gives y
            // = (200 - 35) / 2 = 82.
            Rectangle arrowButton = new Rectangle(15, (Height - buttonHeight) / 2, buttonWidth, buttonHeight);

            CreateArrowButton(graphics, arrowButton, true, PreviousStepClick);
        }

        protected void CreateNextButton(Graphics graphics)
        {
            // Mirrors the previous button, 15 pixels from the right edge: a width of 400 gives x =
            // 400 - 35 - 15 = 350.
            Rectangle arrowButton = new Rectangle(Width - buttonWidth - 15, (Height - buttonHeight) / 2, buttonWidth, buttonHeight);

            CreateArrowButton(graphics, arrowButton, false, NextStepClick);
        }

        protected void CreateArrowButton(Graphics graphics, Rectangle arrowButton, bool reverseArrow, Action clickCallback)
        {
            int invertFactor = 1;

            if (reverseArrow)
            {
                invertFactor = -invertFactor;
            }

            Rectangle workflowBlock = new Rectangle(arrowButton.X, arrowButton.Y, arrowButtonWidth, arrowButtonHeight);

            // The 6 by 16 block starts at the button's corner. It is shifted horizontally by (35 -
            // 6) / 2 = 14 plus invertFactor, which is 15 for next and 13 for previous, and
            // vertically by (35 - 16) / 2 = 9, so it sits near the circle's center.
            Point[] workflowBlockArrow = ConvertToArrowPolygon(workflowBlock, reverseArrow, ((arrowButton.Width - arrowButtonWidth) / 2) + invertFactor, (arrowButton.Height - arrowButtonHeight) / 2);

            graphics.FillEllipse(Brushes.LightGray, arrowButton);
            graphics.FillPolygon(Brushes.White, workflowBlockArrow);

            controlCallbacks.AddUnique(arrowButton, clickCallback);
        }

        protected Point[] ConvertToArrowPolygon(Rectangle workflowStageRectangle, bool invertArrow = false, int? xPosOffset = null, int? yPosOffset = null)
        {
            Point[] workflowStageArrow = new Point[6];

            // The point depth is half the height, negated to flip the arrow left, and the shape is
            // shifted back by half that depth. For a 6 by 16 block at (0, 0), depth 8 and x = -4
            // give (-4,0), (2,0), tip (10,8), (2,16), (-4,16) and notch (4,8). Inverted, depth -8
            // and x = 4 give tip (2,8) and notch (-4,8).
            int arrowWidthPoint = workflowStageRectangle.Height / 2;

            if (invertArrow)
            {
                arrowWidthPoint = -arrowWidthPoint;
            }

            int x = workflowStageRectangle.X - arrowWidthPoint / 2;

            workflowStageArrow[0] = new Point(x, workflowStageRectangle.Y);
            workflowStageArrow[1] = new Point(x + workflowStageRectangle.Width, workflowStageRectangle.Y);
            workflowStageArrow[2] = new Point(x + workflowStageRectangle.Width + arrowWidthPoint, workflowStageRectangle.Y + workflowStageRectangle.Height / 2);
            workflowStageArrow[3] = new Point(x + workflowStageRectangle.Width, workflowStageRectangle.Y + workflowStageRectangle.Height);
            workflowStageArrow[4] = new Point(x, workflowStageRectangle.Y + workflowStageRectangle.Height);
            workflowStageArrow[5] = new Point(x + arrowWidthPoint, workflowStageRectangle.Y + workflowStageRectangle.Height / 2);

            if (xPosOffset != null)
            {
                for (int i = 0; i < workflowStageArrow.Length; i++)
                {
                    workflowStageArrow[i].X = workflowStageArrow[i].X + ((int)xPosOffset);
                }
            }

            if (yPosOffset != null)
            {
                for (int i = 0; i < workflowStageArrow.Length; i++)
                {
                    workflowStageArrow[i].Y = workflowStageArrow[i].Y + ((int)yPosOffset);
                }
            }

            return workflowStageArrow;
        }
    }
}
