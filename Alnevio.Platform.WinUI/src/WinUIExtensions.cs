/*
 * Collects extension helpers for the WinForms user interface: grid text building and type checks,
 * redraw suspension through the Win32 SendMessage call, tree-list hit testing, text wrapping and
 * truncation, DataRow and DataTable lookups, and helpers over enumeration, rendition and
 * filter-state collections. Most helpers are independent and keep no state between calls. The
 * exceptions are the static suspend and resume failure flags, shared by every control and thread,
 * and the static split-character and ignored-word lists. Redraw stays off after
 * SuspendDrawingThreadSafe until ResumeDrawingThreadSafe is called for the same control, so the
 * two are meant to be paired.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;
using Nevron.UI.WinForm.Controls;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Text;
using System.Data;
using Alnevio.Platform.Core;
using System.Linq;
using Alnevio.Platform.Resources;

namespace Alnevio.Platform.WinUI
{
    /// <summary>
    /// All members are static, so the two redraw-failure flags below are process-wide rather than
    /// per control.
    /// </summary>
    public static class WinUIExtensions
    {
        #region extension methods

        /// <summary>
        /// The bool wParam is marshalled as a Win32 BOOL, which is what WM_SETREDRAW reads as its
        /// on/off switch; the int return value is ignored by every caller here.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hWnd, int wMsg, bool wParam, int lParam);
        /// <summary>
        /// Win32 message that turns a window's redraw on or off without hiding it.
        /// </summary>
        private const int WM_SETREDRAW = 11;

        /// <summary>
        /// Wraps the text in backticks only when it has a non-whitespace character; for example
        /// "name" becomes "`name`", while "" or "   " comes back unchanged.
        /// </summary>
        public static string QuoteReq(this string localString)
        {
            if (localString.Trim() != string.Empty)
            {
                return "`" + localString + "`";
            }
            else
            {
                return localString;
            }
        }

        /// <summary>
        /// Removes every control from the collection without disposing it here.
        /// </summary>
        public static void RemoveAll(this Control.ControlCollection controlCollection)
        {
            // Walking from the last index down keeps the remaining indices valid, since each
            // RemoveAt shifts later controls down by one and a forward loop would skip every other
            // control.
            for (int controlIndex = controlCollection.Count - 1; controlIndex >= 0; controlIndex--)
            {
                controlCollection.RemoveAt(controlIndex);
            }
        }

        /// <summary>
        /// Builds one string from the whole grid, cell by cell and row by row, with the
        /// descriptor's column and row separators between them, and returns false if any checked
        /// cell fails its column's decimal or int parse or holds a value after an empty cell in the
        /// same row. The text is built even when false is returned.
        /// </summary>
        public static bool ConcatenateCellValues(this DataGridView dataGridView, AlnevioDataGridViewDescriptor dataGridViewDescriptor, int? columnIndex, int? rowIndex, object formattedValue, out string concatenatedCellValues)
        {
            concatenatedCellValues = string.Empty;

            // Characters stripped from the end of the result once every row has been appended.
            char[] trimChars = dataGridViewDescriptor.GetSeparators();
            bool dataTypeMismatchFound = false;
            foreach (DataGridViewRow currentRow in dataGridView.Rows)
            {
                // Reset for each row, so a gap in one row does not affect the next.
                bool concatenationTerminated = false;
                foreach (DataGridViewColumn currentColumn in dataGridView.Columns)
                {
                    if (currentRow.Cells[currentColumn.Index].Value != null)
                    {
                        bool checkCellDataType = false;
                        // With both indices given only that single cell is type-checked and takes
                        // formattedValue; with either index missing every non-null cell is checked
                        // and every one is replaced by formattedValue when it is not null.
                        if (columnIndex.HasValue == true && rowIndex.HasValue == true)
                        {
                            if (columnIndex.Value == currentColumn.Index && rowIndex.Value == currentRow.Index)
                            {
                                checkCellDataType = true;
                            }
                        }
                        else
                        {
                            checkCellDataType = true;
                        }

                        object cellValue = currentRow.Cells[currentColumn.Index].Value;
                        if (checkCellDataType == true)
                        {
                            // formattedValue stands in for the stored value of a checked cell, so
                            // the pending text is what gets validated and concatenated.
                            if (formattedValue != null)
                            {
                                cellValue = formattedValue;
                            }

                            if (cellValue.ToString() != string.Empty)
                            {
                                // A non-empty checked value after an empty or null cell in the
                                // same row counts as a mismatch; for example cells "12", "", "5"
                                // flag the "5".
                                if (concatenationTerminated == true)
                                {
                                    dataTypeMismatchFound = true;
                                }
                                else
                                {
                                    // Only decimal and int columns are parsed; any other column
                                    // type accepts any non-empty text.
                                    if (dataGridViewDescriptor.columnDataTypes[currentColumn.Index] == typeof(decimal))
                                    {
                                        decimal parsedValue = 0.0M;
                                        if (decimal.TryParse(cellValue.ToString(), out parsedValue) == false)
                                        {
                                            dataTypeMismatchFound = true;
                                        }
                                    }
                                    else if (dataGridViewDescriptor.columnDataTypes[currentColumn.Index] == typeof(int))
                                    {
                                        int parsedValue = 0;
                                        if (int.TryParse(cellValue.ToString(), out parsedValue) == false)
                                        {
                                            dataTypeMismatchFound = true;
                                        }
                                    }
                                }
                            }
                        }

                        // An empty value ends the row's unbroken run, so later non-empty checked
                        // cells in that row are rejected.
                        if (cellValue.ToStringEx() == string.Empty)
                        {
                            concatenationTerminated = true;
                        }

                        concatenatedCellValues += cellValue.ToString().Trim();
                    }
                    else
                    {
                        // A null cell also ends the run and is written back as an empty string, so
                        // this call changes the grid itself.
                        concatenationTerminated = true;
                        currentRow.Cells[currentColumn.Index].Value = string.Empty;
                    }

                    // Columns past the end of columnSeparators get no separator after them, so the
                    // trailing columns run together.
                    if (currentColumn.Index < dataGridViewDescriptor.columnSeparators.Count)
                    {
                        concatenatedCellValues = concatenatedCellValues + dataGridViewDescriptor.columnSeparators[currentColumn.Index];
                    }
                }

                // Each row, including the last, ends with the row separator; that trailing
                // separator is removed by the TrimEnd below when its characters are among
                // GetSeparators.
                concatenatedCellValues = concatenatedCellValues + dataGridViewDescriptor.rowSeparator;
            }

            // TrimEnd strips every trailing separator character, so empty trailing cells and their
            // separators vanish too, not only the final row separator.
            concatenatedCellValues = concatenatedCellValues.TrimEnd(trimChars);

            return dataTypeMismatchFound == false;
        }

        /// <summary>
        /// When invokeRequired is true the work is queued with BeginInvoke onto the control's
        /// thread and this method returns before redraw is actually turned off; otherwise it runs
        /// immediately on the caller's thread.
        /// </summary>
        public static void SuspendDrawingThreadSafe(this Control control, bool invokeRequired, bool includeChildren = true)
        {
            if (invokeRequired == true)
            {
                control.BeginInvoke(AlnevioMethodInvoker.CreateMethodInvoker(() =>
                {
                    SuspendDrawing(control, invokeRequired, includeChildren);
                }));
            }
            else
            {
                SuspendDrawing(control, invokeRequired, includeChildren);
            }
        }

        /// <summary>
        /// Shared by all controls; set after the first reported failure so repeated failures are
        /// reported once until a later success clears it.
        /// </summary>
        static bool suspendExceptionReported = false;

        /// <summary>
        /// Turns redraw off for the control and, by default, for its whole subtree.
        /// </summary>
        static void SuspendDrawing(this Control control, bool invokeRequired, bool includeChildren = true)
        {
            try
            {
                SendMessage(control.Handle, WM_SETREDRAW, false, 0);

                if (includeChildren == true)
                {
                    // Each child decides for itself whether to marshal, and the recursive call
                    // uses the default includeChildren, so the whole subtree is covered once the
                    // top call asks for children.
                    foreach (Control lCtrl in control.Controls)
                    {
                        //Check if we need to call BeginInvoke for the current control.
                        SuspendDrawingThreadSafe(lCtrl, lCtrl.InvokeRequired);
                    }
                }

                // A success following a reported failure is reported as a recovery and rearms
                // failure reporting.
                if (suspendExceptionReported == true)
                {
                    ExceptionData exceptionData = new ExceptionData()
                    {
                        exceptionCode = ExceptionCode.EXCEPTION_SUSPEND_DRAWING_RECOVERED
                    };
                    ExceptionHandler.ReportSoftException(exceptionData);

                    suspendExceptionReported = false;
                }
            }
            catch (Exception exception)
            {
                // Any exception, for example from reading Handle or from BeginInvoke, is reported
                // as a soft exception and swallowed, never rethrown to the caller.
                if (suspendExceptionReported == false)
                {
                    ExceptionData exceptionData = new ExceptionData()
                    {
                        exceptionCode = ExceptionCode.EXCEPTION_SUSPENDING_DRAWING,
                        associatedException = exception
                    };
                    ExceptionHandler.ReportSoftException(exceptionData);

                    suspendExceptionReported = true;
                }
            }
        }

        static bool resumeExceptionReported = false;

        /// <summary>
        /// Mirror of SuspendDrawingThreadSafe that turns redraw back on; the same BeginInvoke rule
        /// makes it asynchronous when invokeRequired is true.
        /// </summary>
        public static void ResumeDrawingThreadSafe(this Control control, bool invokeRequired, bool includeChildren = true, bool forceRefresh = true)
        {
            if (invokeRequired == true)
            {
                control.BeginInvoke(AlnevioMethodInvoker.CreateMethodInvoker(() =>
                {
                    ResumeDrawing(control, invokeRequired, includeChildren, forceRefresh);
                }));
            }
            else
            {
                ResumeDrawing(control, invokeRequired, includeChildren, forceRefresh);
            }
        }

        /// <summary>
        /// Turns redraw on, recurses into children with their own InvokeRequired and default flags,
        /// then optionally repaints.
        /// </summary>
        static void ResumeDrawing(this Control control, bool invokeRequired, bool includeChildren = true, bool forceRefresh = true)
        {
            try
            {
                SendMessage(control.Handle, WM_SETREDRAW, true, 0);

                if (includeChildren == true)
                {
                    // Children are resumed with the default forceRefresh, so each child repaints
                    // before its parent does.
                    foreach (Control lCtrl in control.Controls)
                    {
                        //Check if we need to call BeginInvoke for the current control.
                        ResumeDrawingThreadSafe(lCtrl, lCtrl.InvokeRequired);
                    }
                }

                // Without a Refresh the control keeps showing whatever was painted before redraw
                // was disabled until something else invalidates it.
                if (forceRefresh == true)
                {
                    control.Refresh();
                }

                // Uses its own flag, so suspend and resume failures are reported and recovered
                // independently.
                if (resumeExceptionReported == true)
                {
                    ExceptionData exceptionData = new ExceptionData()
                    {
                        exceptionCode = ExceptionCode.EXCEPTION_RESUME_DRAWING_RECOVERED,
                    };
                    ExceptionHandler.ReportSoftException(exceptionData);

                    resumeExceptionReported = false;
                }
            }
            catch (Exception exception)
            {
                if (resumeExceptionReported == false)
                {
                    ExceptionData exceptionData = new ExceptionData()
                    {
                        exceptionCode = ExceptionCode.EXCEPTION_RESUMING_DRAWING,
                        associatedException = exception
                    };
                    ExceptionHandler.ReportSoftException(exceptionData);

                    resumeExceptionReported = true;
                }
            }
        }


        /// <summary>
        /// Copies only the collection's direct nodes, not their descendants, into a new list.
        /// </summary>
        public static List<AlnevioNTreeListNode> CreateTreeNodeList(this NTreeNodeCollection treeNodeCollection)
        {
            List<AlnevioNTreeListNode> treeNodeList = new List<AlnevioNTreeListNode>();

            foreach (NTreeListNode node in treeNodeCollection)
            {
                // A node that is not an AlnevioNTreeListNode makes this cast throw
                // InvalidCastException.
                treeNodeList.Add((AlnevioNTreeListNode)node);
            }

            return treeNodeList;
        }

        /// <summary>
        /// Always encodes as JPEG, whatever format the image was loaded from, and returns the
        /// encoded bytes.
        /// </summary>
        public static byte[] ImageToByteArray(this System.Drawing.Image imageIn)
        {
            MemoryStream ms = new MemoryStream();
            imageIn.Save(ms, ImageFormat.Jpeg);
            return ms.ToArray();
        }

        /// <summary>
        /// Builds one AtomicObject from a DataRow; CreateAtomicObjectsFromDataTable calls it once
        /// per row.
        /// </summary>
        public delegate AtomicObject AtomicObjectConstructor(DataRow dataRow);

        /// <summary>
        /// True when GetNodeForLocation finds any visible node under the point at any depth.
        /// </summary>
        public static bool NodeHitTest(this NTreeNodeCollection nTreeNodeCollection, Point location)
        {
            return nTreeNodeCollection.GetNodeForLocation(location) != null;
        }

        /// <summary>
        /// Depth-first, parent before children, in collection order; the first visible node whose
        /// ViewBounds contain the point wins, or null when none does.
        /// </summary>
        public static NTreeListNode GetNodeForLocation(this NTreeNodeCollection nTreeNodeCollection, Point location)
        {
            foreach (NTreeListNode nTreeListNode in nTreeNodeCollection)
            {
                // A node has to contain the point and be visible to match; a hidden node is
                // skipped, but its children are still searched.
                if (nTreeListNode.ViewBounds.InclusiveContains(location.X, location.Y) == true && nTreeListNode.IsVisible == true)
                {
                    return nTreeListNode;
                }

                if (nTreeListNode.Nodes.Count > 0)
                {
                    NTreeListNode subNode = nTreeListNode.Nodes.GetNodeForLocation(location);
                    if (subNode != null)
                    {
                        return subNode;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns a suffix with a leading space and square brackets; only a count of exactly 1
        /// uses "result", so 0 and negative counts use "results".
        /// </summary>
        public static string FormatToResultCount(this int resultCount)
        {
            if (resultCount == 1)
            {
                return " [" + resultCount.ToStringEx() + " result]";
            }
            else
            {
                return " [" + resultCount.ToStringEx() + " results]";
            }
        }

        /// <summary>
        /// Builds a closed polygon from the points and tests the pointer against its filled area
        /// using the path's fill mode.
        /// </summary>
        public static bool PolygonHitTest(this Point[] points, Point mousePointer)
        {
            GraphicsPath graphPath = new GraphicsPath();

            graphPath.Reset();
            graphPath.AddPolygon(points);
            return graphPath.IsVisible(mousePointer);
        }

        /// <summary>
        /// Guards Remove so a control that is not in the collection is simply ignored.
        /// </summary>
        public static void RemoveIfExists(this Control.ControlCollection controlCollection, Control control)
        {
            if (controlCollection.Contains(control) == true)
            {
                controlCollection.Remove(control);
            }
        }

        /// <summary>
        /// Guards Add so a control already in the collection is not added a second time.
        /// </summary>
        public static void AddIfNotExists(this Control.ControlCollection controlCollection, Control control)
        {
            if (controlCollection.Contains(control) == false)
            {
                controlCollection.Add(control);
            }
        }

        /// <summary>
        /// Links only the first occurrence of visibleText; the Action is stored as the link's
        /// LinkData, so the LinkClicked handler has to read and invoke it.
        /// </summary>
        public static void HyperlinkText(this LinkLabel linkLabel, string visibleText, Action url)
        {
            int linkIndex = linkLabel.Text.IndexOf(visibleText);

            if (linkIndex >= 0)
            {
                // Links.Add takes the start index, the length and the link data.
                linkLabel.Links.Add(linkIndex, visibleText.Length, url);
            }

            // Styling is applied even when visibleText was not found and no link was added.
            linkLabel.LinkBehavior = LinkBehavior.AlwaysUnderline;
            linkLabel.LinkColor = Color.Blue;
            linkLabel.VisitedLinkColor = Color.Blue;
        }

        /// <summary>
        /// Null and DBNull give false, as does any text bool.TryParse rejects, such as "1" or
        /// "yes"; "True" or "false" in any letter case parse normally.
        /// </summary>
        public static bool GetBoolValue(this object value)
        {
            bool sState = false;

            if (value != DBNull.Value && value != null)
            {
                // When parsing fails, TryParse leaves sState false, which becomes the result.
                bool.TryParse(value.ToString(), out sState);
            }

            return sState;
        }

        public static string FormatDateTime(this object rawData)
        {
            string stringData = string.Empty;

            long longRepresentation;
            DateTime dateTime;

            // Text that parses as a long is read as DateTime ticks and shown in the long-date
            // pattern, date only, in the current culture.
            if (long.TryParse(rawData.ToStringEx(), out longRepresentation) == true)
            {
                stringData = new DateTime(longRepresentation).ToString("D");
            }
            else if (DateTime.TryParse(rawData.ToStringEx(), out dateTime) == true)
            {
                // Otherwise parseable date text is shown in the full date and time pattern;
                // anything else gives an empty string.
                stringData = dateTime.ToString("F");
            }

            return stringData;
        }

        /// <summary>
        /// Column names in collection order.
        /// </summary>
        public static List<string> GetNames(this DataColumnCollection dataColumnCollection)
        {
            List<string> columnNames = new List<string>();
            foreach (DataColumn column in dataColumnCollection)
            {
                columnNames.Add(column.ColumnName);
            }

            return columnNames;
        }

        /// <summary>
        /// Writes updatedValue only when it differs from the stored value, returning true when a
        /// write happened.
        /// </summary>
        public static bool UpdateIfDifferent<T>(this DataRow rowToUpdate, string fieldName, T updatedValue)
        {
            bool dataIsUpdated = false;
            // The stored value is converted to the runtime type of updatedValue before comparing;
            // for example a stored int 5 against a long 5 converts to long 5, compares equal, and
            // nothing is written.
            T targetValue = (T)Convert.ChangeType(rowToUpdate[fieldName], updatedValue.GetType());
            if (EqualityComparer<T>.Default.Equals(targetValue, updatedValue) == false)
            {
                rowToUpdate[fieldName] = updatedValue;
                dataIsUpdated = true;
            }

            return dataIsUpdated;
        }

        /// <summary>
        /// Returns the first row whose column text equals the search text, or null when the column
        /// does not exist or nothing matches.
        /// </summary>
        public static DataRow CheckIfExists(this DataTable dataTable, string columnName, string searchEnumValue, bool ignoreCase = false)
        {
            DataRow foundRow = null;

            if (dataTable.Columns.Contains(columnName) == true)
            {
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    string tableValue = dataRow[columnName].ToString();
                    // Case-insensitive matching lowercases both sides with the current culture's
                    // ToLower.
                    if (ignoreCase == true)
                    {
                        tableValue = tableValue.ToLower();
                        searchEnumValue = searchEnumValue.ToLower();
                    }
                    if (tableValue == searchEnumValue)
                    {
                        foundRow = dataRow;
                        break;
                    }
                }
            }

            return foundRow;
        }

        /// <summary>
        /// Builds one object per row, in row order, through the supplied delegate.
        /// </summary>
        public static List<T> CreateAtomicObjectsFromDataTable<T>(this DataTable dataTable, AtomicObjectConstructor constructorDelegate)
        {
            List<T> atomicObjectList = new List<T>();

            foreach (DataRow dataRow in dataTable.Rows)
            {
                // The delegate's result goes through Convert.ChangeType to T before being added.
                T atomicObject = (T)Convert.ChangeType(constructorDelegate(dataRow), typeof(T));
                atomicObjectList.Add(atomicObject);
            }

            return atomicObjectList;
        }

        /// <summary>
        /// Collects the distinct non-null values of one column, converted to T and in first-seen
        /// order; rows can be limited to those whose filter column equals filterfieldNameValue,
        /// compared as U.
        /// </summary>
        public static List<T> CreateListFromDataTableColumn<T, U>(this DataTable dataTable, string fieldName, string filterFieldName = null, object filterfieldNameValue = null)
        {
            List<T> collatedList = new List<T>();

            if (dataTable.Columns.Contains(fieldName) == true)
            {
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    // DBNull cells are skipped entirely.
                    if (dataRow[fieldName].Equals(DBNull.Value) == false)
                    {
                        bool excludeData = false;
                        // Filtering happens only when both filter arguments are given and the
                        // filter column exists; otherwise every row is kept.
                        if (filterFieldName != null && filterfieldNameValue != null && dataTable.Columns.Contains(filterFieldName) == true)
                        {
                            Type dataType = dataRow[filterFieldName].GetType();
                            excludeData = true;

                            // filterfieldNameValue is unboxed straight to U, so it must already
                            // hold a U; for example U = int with a filter of 3 keeps rows whose
                            // filter column converts to int 3.
                            if (((U)Convert.ChangeType(dataRow[filterFieldName], dataType)).Equals((U)filterfieldNameValue) == true)
                            {
                                excludeData = false;
                            }
                        }

                        Type fieldDataType = dataRow[fieldName].GetType();
                        T newListItem = (T)Convert.ChangeType(Convert.ChangeType(dataRow[fieldName], fieldDataType), typeof(T));
                        // List.Contains with default equality makes duplicates drop out; this
                        // costs a linear scan for each row.
                        if (excludeData == false && collatedList.Contains(newListItem) == false)
                        {
                            collatedList.Add(newListItem);
                        }
                    }
                }
            }

            return collatedList;
        }

        /// <summary>
        /// Measures how much space a string takes in a font; WordWrap calls it for each token and
        /// for each line built so far.
        /// </summary>
        public delegate SizeF MeasureStringSizeHandler(string text, Font font);

        /// <summary>
        /// Greedy wrap: tokens from Explode are appended to the current line until the next one
        /// would exceed availableWidth, then the line is flushed with a newline. lineCount starts
        /// at 1 and goes up once per break. A token wider than the whole width stays unbroken on
        /// its own line.
        /// </summary>
        public static string WordWrap(this string textString, int availableWidth, MeasureStringSizeHandler MeasureStringSize, Font displayTextFont, out int lineCount)
        {
            string[] words = Explode(textString, splitChars);

            lineCount = 1;

            int currentWidth = 0;
            StringBuilder wrappedTextString = new StringBuilder();
            StringBuilder concatenatedString = new StringBuilder();
            for (int i = 0; i < words.Length; i += 1)
            {
                String word = words[i];

                int wordWidth = Size.Round(MeasureStringSize(word, displayTextFont)).Width;

                int expectedWidth = currentWidth + wordWidth;

                if (expectedWidth > availableWidth)
                {
                    // A token that is too wide for an empty line causes no break, which keeps
                    // blank lines out of the output.
                    if (currentWidth > 0)
                    {
                        wrappedTextString.Append(concatenatedString.ToString());
                        wrappedTextString.Append(Environment.NewLine);

                        concatenatedString.Clear();

                        lineCount++;

                        currentWidth = 0;
                    }

                    // An empty char array makes TrimStart remove whitespace, so a space token that
                    // triggered the break becomes empty instead of starting the new line.
                    word = word.TrimStart(new char[0]);
                }

                concatenatedString.Append(word);

                // The width is re-measured over the whole line rather than summed per token, so
                // spacing between glyphs is counted the way it will be drawn.
                currentWidth = Size.Round(MeasureStringSize(concatenatedString.ToString(), displayTextFont)).Width;
            }

            wrappedTextString.Append(concatenatedString.ToString());

            return wrappedTextString.ToString();
        }

        /// <summary>
        /// Break points for WordWrap; whitespace becomes its own token, while '-' and ',' stay
        /// attached to the word before them.
        /// </summary>
        static char[] splitChars = new char[] { ' ', '-', '\t', ',' };

        /// <summary>
        /// Splits text so that joining the tokens gives back the original string; "well-known, ok"
        /// gives "well-", "known,", "", " ", "ok".
        /// </summary>
        private static string[] Explode(string textString, char[] splitChars)
        {
            List<string> words = new List<string>();

            int index = 0;
            while (true)
            {
                int split = textString.IndexOfAny(splitChars, index);

                // With no delimiter left the remainder, which is empty after a trailing delimiter,
                // becomes the last token, ending the loop.
                if (split == -1)
                {
                    words.Add(textString.Substring(index));
                    return words.ToArray();
                }

                // Two adjacent delimiters produce an empty word here, as in "known," followed by a
                // space.
                string word = textString.Substring(index, split - index);
                char c = textString.Substring(split, 1)[0];

                if (char.IsWhiteSpace(c))
                {
                    words.Add(word);
                    words.Add(c.ToString());
                }
                else
                {
                    words.Add(word + c);
                }
                index = split + 1;
            }
        }

        /// <summary>
        /// Shortens text over the limit to exactly length characters, three of them "..."; null and
        /// short text come back unchanged.
        /// </summary>
        public static string Truncate(this string value, int length, bool fromEnd = false)
        {
            if (value == null || value.Length <= length)
            {
                return value;
            }

            if (fromEnd == true)
            {
                // For "abcdefghijkl" with length 10, startIndex is 12 - 7 = 5, giving
                // "...fghijkl".
                int startIndex = value.Length - (length - 3);
                return "..." + value.Substring(startIndex, length - 3);
            }
            else // Truncate from beginning of string
            {
                // The same input gives "abcdefg...".
                return value.Substring(0, length - 3) + "...";
            }
        }

        /// <summary>
        /// Lowercase words dropped by RemoveSmallWords.
        /// </summary>
        static List<string> ignoredWords = new List<string>()
        {
            "a", "all", "am", "an", "and", "be", "can", "do", "does", "for", "go", "in", "is", "it", "of", "on", "the", "that", "to", "with"
        };

        internal static string RemoveSmallWords(this string inputString)
        {
            // Except also removes duplicates, so "The cat and the Cat." gives "cat": words are
            // lowercased, split on spaces and punctuation, empties dropped, then ignored words and
            // repeats removed, in first-seen order.
            return string.Join(" ", inputString.ToLower().Split(new char[] { ' ', ',', '.', '?', '!', '(', ')' }, StringSplitOptions.RemoveEmptyEntries).Except(ignoredWords));
        }

        /// <summary>
        /// True only when both characters occur, in equal numbers, strictly alternating and
        /// starting with charA; "(a)(b)" passes with '(' and ')', while ")(", "(())" and text
        /// lacking either character fail.
        /// </summary>
        public static bool ValidCharPairSequence(this string inputString, char charA, char charB)
        {
            bool invalidSequence = false;

            if ((inputString.Contains(charA) == true && inputString.Contains(charB) == true) == true)
            {
                // Equal counts alone are not enough; the scan below also rejects out-of-order
                // pairs such as ")(".
                if (inputString.Where(x => x == charA).ToList().Count == inputString.Where(x => x == charB).ToList().Count)
                {
                    //Iterate char string and make sure that 'a', 'b', 'a', 'b' sequence is obeyed
                    bool sequenceA = true;
                    // sequenceA is true while a charA is expected next; any repeat of the same
                    // character before its partner marks the string invalid, and the scan runs to
                    // the end regardless.
                    foreach (char inputChar in inputString)
                    {
                        if (inputChar == charA)
                        {
                            if (sequenceA == true)
                            {
                                sequenceA = false;
                            }
                            else
                            {
                                invalidSequence = true;
                            }
                        }
                        else if (inputChar == charB)
                        {
                            if (sequenceA == false)
                            {
                                sequenceA = true;
                            }
                            else
                            {
                                invalidSequence = true;
                            }
                        }
                    }
                }
                else
                {
                    //char sets are of an unequal numbers
                    invalidSequence = true;
                }
            }
            else
            {
                invalidSequence = true;
            }

            return invalidSequence == false;
        }

        /* What follows is a series of extensions to the base classes to cater for potential run-time pitfalls. */
        public static T UpdateIfNotEmpty<T>(this T dataStore, T newValue)
        {
            // Strings are replaced when ToStringEx gives empty text; other types only when null,
            // so value types come back unchanged. The result must be assigned by the caller
            // because dataStore is a by-value copy.
            if (typeof(T) == typeof(string))
            {
                if (dataStore.ToStringEx() == string.Empty)
                {
                    dataStore = newValue;
                }
            }
            else
            {
                if (dataStore == null)
                {
                    dataStore = newValue;
                }
            }

            return dataStore;
        }

        /// <summary>
        /// Appends to the list under index, creating that list the first time the key is seen.
        /// </summary>
        public static void AddEx(this Dictionary<long, List<long>> dictionary, long index, long value)
        {
            if (dictionary.ContainsKey(index) == true)
            {
                dictionary[index].Add(value);
            }
            else
            {
                List<long> newList = new List<long>();
                newList.Add(value);
                dictionary.Add(index, newList);
            }
        }

        /// <summary>
        /// Counts entries whose table name matches exactly, with case-sensitive string equality.
        /// </summary>
        public static int GetPrimaryAnatomyCount(this List<DataSourceAnatomy> dataSourceAnatomyList, string primaryTableName)
        {
            int primaryFieldCount = 0;

            foreach (DataSourceAnatomy dataSourceAnatomy in dataSourceAnatomyList)
            {
                if (dataSourceAnatomy.tableName == primaryTableName)
                {
                    primaryFieldCount++;
                }
            }

            return primaryFieldCount;
        }

        /// <summary>
        /// Stops at the first entry whose field name matches exactly.
        /// </summary>
        public static bool ContainsField(this List<DataSourceAnatomy> dataSourceAnatomyList, string fieldName)
        {
            bool fieldFound = false;

            foreach (DataSourceAnatomy dataSourceAnatomy in dataSourceAnatomyList)
            {
                if (dataSourceAnatomy.fieldName == fieldName)
                {
                    fieldFound = true;
                    break;
                }
            }

            return fieldFound;
        }

        /// <summary>
        /// A null controlsToChange changes every control; otherwise only controls at the listed
        /// positions, and positions outside the list are simply never matched.
        /// </summary>
        public static void ConfigureControlState(this List<Control> controlArray, List<int> controlsToChange, bool enabled)
        {
            for (int controlIndex = 0; controlIndex < controlArray.Count; controlIndex++)
            {
                if (controlsToChange == null || controlsToChange.Contains(controlIndex) == true)
                {
                    controlArray[controlIndex].Enabled = enabled;
                }
            }
        }

        /// <summary>
        /// Returns the compile-time type argument, not the items' runtime types, so it also works
        /// on an empty list.
        /// </summary>
        public static Type GetListType<T>(this List<T> list)
        {
            return typeof(T);
        }

        /// <summary>
        /// Tests the compile-time type argument, not the items.
        /// </summary>
        public static bool IsListTypeDerivedFromType<T>(this List<T> list, Type derivedType)
        {
            return typeof(T).IsTypeDerivedFromType(derivedType);
        }

        /// <summary>
        /// Returns the one runtime type shared by every item, or null for an empty list or mixed
        /// types; a base and a derived type count as mixed.
        /// </summary>
        public static Type GetObjectTypeInList<T>(this List<T> list)
        {
            Type listItemType = null;
            foreach (T item in list)
            {
                object itemObject = item;
                if (listItemType == null)
                {
                    listItemType = itemObject.GetType();
                }
                else
                {
                    if (listItemType != itemObject.GetType())
                    {
                        listItemType = null;
                        break;
                    }
                }
            }

            return listItemType;
        }

        /// <summary>
        /// Precedence is passFilter, then partialFilter, then notFiltered; for example
        /// [partialFilter, notFiltered, passFilter] gives passFilter, and an empty list gives
        /// notFiltered.
        /// </summary>
        public static AtomicObject.E_FilterHitState CollectiveFilterState(this List<AtomicObject.E_FilterHitState> filterStateList)
        {
            AtomicObject.E_FilterHitState filterState = AtomicObject.E_FilterHitState.notFiltered;

            foreach (AtomicObject.E_FilterHitState currentFilterState in filterStateList)
            {
                // Once passFilter is set, the partialFilter branch cannot lower it again.
                if (currentFilterState == AtomicObject.E_FilterHitState.passFilter)
                {
                    filterState = AtomicObject.E_FilterHitState.passFilter;
                }
                else if (currentFilterState == AtomicObject.E_FilterHitState.partialFilter && filterState != AtomicObject.E_FilterHitState.passFilter)
                {
                    filterState = AtomicObject.E_FilterHitState.partialFilter;
                }
            }

            return filterState;
        }

        /// <summary>
        /// Makes one view configuration per rendition that is not normally hidden, in list order.
        /// </summary>
        public static List<ViewAttributeConfigurationObject> CreateViewAttributeConfigurationObjects(this List<DataSourceRendition> dataSourceRenditionList, string groupName)
        {
            List<ViewAttributeConfigurationObject> viewAttributeConfigurationObjects = new List<ViewAttributeConfigurationObject>();

            dataSourceRenditionList.ForEach(x =>
            {
                if (x.isNormallyHidden == false)
                {
                    ViewAttributeConfigurationObject attributeConfigurationObject = new ViewAttributeConfigurationObject(x.attributeName, x.friendlyAttributeName, groupName, null);
                    // Width and position are assigned after InitialiseDefaultValues, so the
                    // rendition's values are the ones left in place.
                    attributeConfigurationObject.InitialiseDefaultValues();
                    attributeConfigurationObject.DefaultColumnWidth = x.defaultMinColumnWidth;
                    attributeConfigurationObject.ColumnPosition = x.defaultAttributePosition;
                    viewAttributeConfigurationObjects.Add(attributeConfigurationObject);
                }
            });

            return viewAttributeConfigurationObjects;
        }

        /// <summary>
        /// Same selection as the view version, but only the defaults are applied.
        /// </summary>
        public static List<FilterAttributeConfigurationObject> CreateFilterAttributeConfigurationObjects(this List<DataSourceRendition> dataSourceRenditionList, string groupName)
        {
            List<FilterAttributeConfigurationObject> filterAttributeConfigurationObjects = new List<FilterAttributeConfigurationObject>();

            dataSourceRenditionList.ForEach(x =>
            {
                if (x.isNormallyHidden == false)
                {
                    FilterAttributeConfigurationObject attributeConfigurationObject = new FilterAttributeConfigurationObject(x.attributeName, x.friendlyAttributeName, groupName, null);
                    attributeConfigurationObject.InitialiseDefaultValues();
                    filterAttributeConfigurationObjects.Add(attributeConfigurationObject);
                }
            });

            return filterAttributeConfigurationObjects;
        }

        /// <summary>
        /// Deleted and historic entries are left out unless their flag asks for them; values follow
        /// dictionary enumeration order.
        /// </summary>
        public static List<string> GetEnumValues(this Dictionary<long, EnumerationObject> enumerationObjects, bool includeDeletions = false, bool includeHistoric = false)
        {
            List<string> enumStringValues = new List<string>();
            foreach (KeyValuePair<long, EnumerationObject> enumerationObject in enumerationObjects)
            {
                if ((enumerationObject.Value.isDeleted == false || includeDeletions == true) && (enumerationObject.Value.isHistoric == false || includeHistoric == true))
                {
                    enumStringValues.Add(enumerationObject.Value.enumValue);
                }
            }

            return enumStringValues;
        }

        /// <summary>
        /// Returns the key of the first non-historic entry with the identifier, deleted ones
        /// included, or null when none matches.
        /// </summary>
        public static long? GetEnumKeyFromID(this Dictionary<long, EnumerationObject> enumerationObjects, long idValue)
        {
            long? enumKey = null;
            foreach (KeyValuePair<long, EnumerationObject> enumerationObject in enumerationObjects)
            {
                if (enumerationObject.Value.isHistoric == false)
                {
                    if (enumerationObject.Value.identifier == idValue)
                    {
                        enumKey = enumerationObject.Key;
                        break;
                    }
                }
            }

            return enumKey;
        }

        /// <summary>
        /// Unlike GetEnumKeyFromID, deleted entries are skipped unless includeDeletions is set;
        /// returns an empty string when none matches.
        /// </summary>
        public static string GetEnumValueFromID(this Dictionary<long, EnumerationObject> enumerationObjects, long idValue, bool includeDeletions = false)
        {
            string enumValue = string.Empty;
            foreach (KeyValuePair<long, EnumerationObject> enumerationObject in enumerationObjects)
            {
                if ((enumerationObject.Value.isDeleted == false || includeDeletions == true) && enumerationObject.Value.isHistoric == false)
                {
                    if (enumerationObject.Value.identifier == idValue)
                    {
                        enumValue = enumerationObject.Value.enumValue;
                        break;
                    }
                }
            }

            return enumValue;
        }

        /// <summary>
        /// This method accepts a key value to identify an EnumerationObject within the enumerationObjects collection. The IdentifierField value corrolates across historic objects and the specified object is then looked 
        /// up to return only the most recent EnumerationObject PK.
        /// </summary>
        /// <param name="enumerationObjects"></param>
        /// <param name="keyValue"></param>
        /// <returns></returns>
        public static long GetLatestEnumPKFromKey(this Dictionary<long, EnumerationObject> enumerationObjects, long keyValue)
        {
            // When keyValue is not in the dictionary, or no non-historic entry shares its
            // identifier, keyValue itself is returned.
            long latestPKValue = keyValue;

            long? identifierField = null;

            foreach (KeyValuePair<long, EnumerationObject> enumerationObject in enumerationObjects)
            {
                if (enumerationObject.Key == keyValue)
                {
                    identifierField = enumerationObject.Value.identifier;
                    break;
                }
            }

            if (identifierField.HasValue == true)
            {
                foreach (KeyValuePair<long, EnumerationObject> enumerationObject in enumerationObjects)
                {
                    // Deleted entries are not excluded here; the first non-historic match in
                    // enumeration order wins.
                    if (enumerationObject.Value.isHistoric == false)
                    {
                        if (enumerationObject.Value.identifier == identifierField.Value)
                        {
                            latestPKValue = enumerationObject.Key;
                            break;
                        }
                    }
                }
            }

            return latestPKValue;
        }

        /// <summary>
        /// Rebuilds the dictionary with keys inserted from the longest list to the shortest.
        /// </summary>
        public static Dictionary<T, List<U>> SortDictionaryByValueCount<T, U>(this Dictionary<T, List<U>> unsortedDictionary)
        {
            var listOfKeyValuePair = unsortedDictionary.ToList();

            listOfKeyValuePair.Sort((firstPair, nextPair) =>
            {
                // Negating CompareTo turns the ascending sort into descending; counts 2, 5, 1
                // become 5, 2, 1. List.Sort is unstable, so keys with equal counts have no set
                // order.
                return -firstPair.Value.Count.CompareTo(nextPair.Value.Count);
            });

            Dictionary<T, List<U>> sortedDictionary = new Dictionary<T, List<U>>();
            foreach (KeyValuePair<T, List<U>> keyValue in listOfKeyValuePair)
            {
                sortedDictionary.Add(keyValue.Key, keyValue.Value);
            }

            return sortedDictionary;
        }

        /// <summary>
        /// Copies into a new dictionary with lowercased keys; when two keys collide after
        /// lowercasing, the first one enumerated keeps its value.
        /// </summary>
        public static Dictionary<string, T> LowerCaseKeys<T>(this Dictionary<string, T> sourceDictionary)
        {
            Dictionary<string, T> lowerCaseKeyDictionary = new Dictionary<string, T>();

            foreach (KeyValuePair<string, T> keyPair in sourceDictionary)
            {
                string lowerCaseKey = keyPair.Key.ToLower();
                if (lowerCaseKeyDictionary.ContainsKey(lowerCaseKey) == false)
                {
                    lowerCaseKeyDictionary.Add(lowerCaseKey, keyPair.Value);
                }
            }

            return lowerCaseKeyDictionary;
        }

        /// <summary>
        /// Gives every price table the same set of breaks. Each table missing a break gets the
        /// price of its nearest lower break, or 0 when it has none. The tables are changed in
        /// place.
        /// </summary>
        public static void NormalisePriceBreaks(this Dictionary<string, SortedDictionary<int, decimal>> priceDataCollection)
        {
            List<int> collatedPriceBreaks = new List<int>();
            foreach (KeyValuePair<string, SortedDictionary<int, decimal>> priceKeyValue in priceDataCollection)
            {
                foreach (int priceBreak in priceKeyValue.Value.Keys)
                {
                    collatedPriceBreaks.AddUnique(priceBreak, false);
                }
            }

            // Breaks are filled in ascending order, so a value just added can carry forward to the
            // next missing break.
            collatedPriceBreaks.Sort();

            foreach (int priceBreak in collatedPriceBreaks)
            {
                foreach (SortedDictionary<int, decimal> priceDictionary in priceDataCollection.Values)
                {
                    bool foundPriceBreak = false;
                    // Holds the largest key below the current break, or -1 when there is none.
                    int priceBreakCheck = -1;
                    foreach (KeyValuePair<int, decimal> priceData in priceDictionary)
                    {
                        if (priceData.Key == priceBreak)
                        {
                            foundPriceBreak = true;
                            break;
                        }
                        else if (priceData.Key < priceBreak)
                        {
                            if (priceData.Key > priceBreakCheck)
                            {
                                priceBreakCheck = priceData.Key;
                            }
                        }
                    }

                    if (foundPriceBreak == false)
                    {
                        if (priceBreakCheck < 0)
                        {
                            priceDictionary.Add(priceBreak, 0.0M);
                        }
                        else
                        {
                            // With A = {1:10, 10:8} and B = {5:9}: A gets 5:10; B gets 1:0, then
                            // 10:9 taken from its break at 5.
                            priceDictionary.Add(priceBreak, priceDictionary[priceBreakCheck]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sums all values starting from default(T), with + resolved at runtime through dynamic;
        /// {a:2, b:3} gives 5, an empty dictionary gives default(T), and a T without + fails at
        /// runtime.
        /// </summary>
        public static T ValueSumTotal<T>(this Dictionary<string, T> sourceDictionary)
        {
            dynamic averageValue = default(T);

            foreach (T value in sourceDictionary.Values)
            {
                averageValue += value;
            }

            return (T)averageValue;
        }

        /// <summary>
        /// Groups objects by the value of the quark element at quarkIndex converted to long,
        /// keeping list order within each group; a null or empty list gives an empty dictionary.
        /// </summary>
        public static Dictionary<long, List<T>> CreateObjectDictionary<T>(this List<T> atomicObjectList, int quarkIndex)
        {
            Dictionary<long, List<T>> objectDefinitionDictionary = new Dictionary<long, List<T>>();
            if (atomicObjectList != null && atomicObjectList.Count > 0)
            {
                foreach (T atomicObject in atomicObjectList)
                {
                    long? pkValue = (atomicObject as AtomicObject).QuarkElement(quarkIndex).ConvertOrNull<long>();
                    // Objects whose element gives no long value are left out of every group.
                    if (pkValue.HasValue == true)
                    {
                        if (objectDefinitionDictionary.ContainsKey(pkValue.Value) == false)
                        {
                            objectDefinitionDictionary.Add(pkValue.Value, new List<T>());
                        }

                        objectDefinitionDictionary[pkValue.Value].Add(atomicObject);
                    }
                }
            }

            return objectDefinitionDictionary;
        }

        /// <summary>
        /// Returns the associated UI object only when its type derives from AlnevioNTreeListNode,
        /// otherwise null.
        /// </summary>
        public static AlnevioNTreeListNode associatedTreeListNode(this AtomicObject atomicObject)
        {
            if (atomicObject.associatedUIObject != null && atomicObject.associatedUIObject.GetType().IsTypeDerivedFromType(typeof(AlnevioNTreeListNode)) == true)
            {
                return (AlnevioNTreeListNode)atomicObject.associatedUIObject;
            }

            return null;
        }

        /// <summary>
        /// Lazily creates the dictionary and stores it on the object, so every later call returns
        /// the same instance and updates made through it persist.
        /// </summary>
        public static Dictionary<AlnevioNTreeListColumnNumericFilter, AtomicObject.E_FilterHitState> numericColumnFilterHitState(this AtomicObject atomicObject)
        {
            if (atomicObject.associatedNumericFilterHitState != null)
            {
                return (Dictionary<AlnevioNTreeListColumnNumericFilter, AtomicObject.E_FilterHitState>)atomicObject.associatedNumericFilterHitState;
            }
            else
            {
                // The cast assumes anything already stored is this exact dictionary type; a value
                // of another type makes it throw InvalidCastException.
                atomicObject.associatedNumericFilterHitState = new Dictionary<AlnevioNTreeListColumnNumericFilter, AtomicObject.E_FilterHitState>();
                return (Dictionary<AlnevioNTreeListColumnNumericFilter, AtomicObject.E_FilterHitState>)atomicObject.associatedNumericFilterHitState;
            }
        }

        /// <summary>
        /// Same lazy create-and-store pattern for generic column filters.
        /// </summary>
        public static Dictionary<AlnevioNTreeListColumnGenericFilter, AtomicObject.E_FilterHitState> genericColumnFilterHitState(this AtomicObject atomicObject)
        {
            if (atomicObject.associatedGenericFilterHitState != null)
            {
                return (Dictionary<AlnevioNTreeListColumnGenericFilter, AtomicObject.E_FilterHitState>)atomicObject.associatedGenericFilterHitState;
            }
            else
            {
                atomicObject.associatedGenericFilterHitState = new Dictionary<AlnevioNTreeListColumnGenericFilter, AtomicObject.E_FilterHitState>();
                return (Dictionary<AlnevioNTreeListColumnGenericFilter, AtomicObject.E_FilterHitState>)atomicObject.associatedGenericFilterHitState;
            }
        }

        /// <summary>
        /// Same lazy create-and-store pattern for string column filters.
        /// </summary>
        public static Dictionary<AlnevioNTreeListColumnStringFilter, AtomicObject.E_FilterHitState> stringColumnFilterHitState(this AtomicObject atomicObject)
        {
            if (atomicObject.associatedStringFilterHitState != null)
            {
                return (Dictionary<AlnevioNTreeListColumnStringFilter, AtomicObject.E_FilterHitState>)atomicObject.associatedStringFilterHitState;
            }
            else
            {
                atomicObject.associatedStringFilterHitState = new Dictionary<AlnevioNTreeListColumnStringFilter, AtomicObject.E_FilterHitState>();
                return (Dictionary<AlnevioNTreeListColumnStringFilter, AtomicObject.E_FilterHitState>)atomicObject.associatedStringFilterHitState;
            }
        }

        /// <summary>
        /// Same lazy create-and-store pattern for node name filters.
        /// </summary>
        public static Dictionary<AlnevioNTreeNodeNameFilter, AtomicObject.E_FilterHitState> nodeFilterHitState(this AtomicObject atomicObject)
        {
            if (atomicObject.associatedNodeFilterHitState != null)
            {
                return (Dictionary<AlnevioNTreeNodeNameFilter, AtomicObject.E_FilterHitState>)atomicObject.associatedNodeFilterHitState;
            }
            else
            {
                atomicObject.associatedNodeFilterHitState = new Dictionary<AlnevioNTreeNodeNameFilter, AtomicObject.E_FilterHitState>();
                return (Dictionary<AlnevioNTreeNodeNameFilter, AtomicObject.E_FilterHitState>)atomicObject.associatedNodeFilterHitState;
            }
        }

        #endregion
    }
}
