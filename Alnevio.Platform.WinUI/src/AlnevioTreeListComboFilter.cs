/*
 * Provides filtering and sorting helpers for a Nevron tree list. A combo box sets an exact-match
 * string filter on one column. A natural-order comparer and a sub-item comparer sort a column by
 * value length first and then in natural order. A header text box turns typed search syntax into
 * node-name, string, numeric, boolean or date filters, and a tree node type carries an attached
 * object and a tooltip. The text box drives the main flow: each text change runs ApplyFilter,
 * which resets the previous filters with the owner tree list, installs a new filter on the column
 * or the whole tree, and asks the owner to recombine all column filters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Nevron.UI.WinForm.Docking;

using Alnevio.Platform.Core;
using static Alnevio.Platform.Core.AlnevioUIElements;

namespace Alnevio.Platform.WinUI
{
    /// <summary>
    /// Combo box bound to one tree list column; picking an entry filters that column to rows whose
    /// value equals the picked text, and ClearFilter removes that filter.
    /// </summary>
    public class AlnevioTreeListComboFilter : AlnevioComboBox
    {
        #region Class Variables
        /// <summary>
        /// Column whose VisibleFilter this box replaces; set once by the constructor.
        /// </summary>
        private NTreeListColumn treeListColumn;
        #endregion 

        #region Constructors
        public AlnevioTreeListComboFilter(NTreeListColumn initTreeListColumn)
        {
            treeListColumn = initTreeListColumn;

        }
        #endregion

        #region Class Functions
        /// <summary>
        /// Appends after any items already present, so calling it twice adds each entry twice;
        /// nothing is selected, so no filter applies until the user picks an entry.
        /// </summary>
        public void PopulateControl(List<string> comboBoxItems)
        {
            Items.AddRange(comboBoxItems.ToArray());
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);

            // Text already holds the newly selected item here, and assigning VisibleFilter
            // replaces the column's previous filter rather than adding to it; the Equals option
            // makes it a whole-value match.
            treeListColumn.VisibleFilter = new NTreeListColumnStringFilter(Text, false, Nevron.UI.CommonStringOptions.Equals);
        }

        /// <summary>
        /// Shows all rows of the column again; the combo box's selection and text are left as they
        /// are.
        /// </summary>
        public void ClearFilter()
        {
            treeListColumn.VisibleFilter = null;
        }
        #endregion 
    }

	/// <summary>
	/// Base comparer whose CompareNatural helpers order strings with digit runs compared by numeric
	/// value, for subclasses to call from Compare.
	/// </summary>
	public class AlnevioTreeListComparer : NTreeListComparer
	{
		//Compares the strings treating numbers like a human
    	protected static Int32 CompareNatural(String strA, String strB)
    	{
            // Uses the current culture and ignores case, so 'Item2' and 'item2' compare equal.
            return CompareNatural(strA, strB, System.Globalization.CultureInfo.CurrentCulture, System.Globalization.CompareOptions.IgnoreCase);
        }

    	// Compares the strings treating numbers like a human
    	// This because: '2' < '12' < '3'
    	protected static Int32 CompareNatural(String strA, String strB, System.Globalization.CultureInfo culture, System.Globalization.CompareOptions options)
    	{
        	// Walks both strings in lockstep, alternating between text runs compared by the
        	// culture and digit runs compared by value; a decisive difference returns at once,
        	// while a soft one is held in softResult and returned only if nothing later tells the
        	// strings apart.
        	System.Globalization.CompareInfo cmp = culture.CompareInfo;

        	// The two cursors move independently because matching runs, such as leading zeros or
        	// text, can have different lengths in each string.
        	Int32 iA = 0;
        	Int32 iB = 0;
        	// softResult keeps a tie-break sign and softResultWeight ranks its source: 0 none, 1 a
        	// text run, 2 a digit-range difference; a weight-2 result replaces a weight-1 one, but
        	// a later result never replaces an earlier one of the same weight.
        	int softResult = 0;
        	int softResultWeight = 0;

        	while (iA < strA.Length && iB < strB.Length)
        	{
            	bool isDigitA = Char.IsDigit(strA[iA]);
            	bool isDigitB = Char.IsDigit(strB[iB]);

            	// A digit on one side and a non-digit on the other: the culture comparison of the
            	// two remaining suffixes decides, e.g. 'a1' against 'ab' compares '1' with 'b'.
            	if (isDigitA != isDigitB)
            	{
                	// One is a number and one is not, let the compare function do the job
                	return cmp.Compare(strA, iA, strB, iB, options);
            	}
            	else if (!isDigitA && !isDigitB)
            	{
                	// Both sides are text: each end index scans to the next digit or the string
                	// end, so the runs can differ in length, e.g. 'abc12' and 'ab7' give runs
                	// 'abc' and 'ab'.
                	int iEndA = iA + 1;
                    int iEndB = iB + 1;

                    while (iEndA < strA.Length && !Char.IsDigit(strA[iEndA]))
                        iEndA++;

                    while (iEndB < strB.Length && !Char.IsDigit(strB[iEndB]))
                        iEndB++;

                    // Compares only the two text runs, not the rest of the strings.
                    int cmpResult = cmp.Compare(strA, iA, iEndA - iA, strB, iB, iEndB - iB, options);
                    if (cmpResult != 0)
                    {
                        // Certain strings may be considered different due to "soft" differences that are ignored if more significant differences follow
                        // e.g. a hyphen only affects the comparison if no other differences follow
                        String strX = strA.Substring(iA, iEndA - iA);
                        String strY = strB.Substring(iB, iEndB - iB);
                        // Tests whether the difference is hard: if appending '1' to one run and
                        // '2' to the other gives the same sign as the swapped pair, the runs
                        // differ whatever follows and the suffixes decide now; otherwise the sign
                        // depends on later characters and is kept as a weight-1 soft result.
                        if (cmp.Compare(strX + "1", strY + "2", options) == cmp.Compare(strX + "2", strY + "1", options))
                        {
                            return cmp.Compare(strA, iA, strB, iB, options);
                        }
                        else if (softResultWeight < 1)
                        {
                            softResult = cmpResult;
                            softResultWeight = 1;
                        }
                     }
                     // Both cursors move to the start of their next digit run or to the string
                     // end.
                     iA = iEndA;
                     iB = iEndB;
                }
            	else
            	{
                    // Subtracting a digit's numeric value from its character gives the zero of its
                    // Unicode digit range, e.g. '7' minus 7 is '0'; this identifies the range, and
                    // a digit from another range ends the number.
                    char slashA = (char)(strA[iA] - (int)Char.GetNumericValue(strA[iA]));
                    char slashB = (char)(strB[iB] - (int)Char.GetNumericValue(strB[iB]));
                    // Skips leading zeros of that range, so '007' and '7' both start their
                    // significant digits at '7'.
                    int endSlashIndexA = iA;
                    int endSlashIndexB = iB;
                    while (endSlashIndexA < strA.Length && strA[endSlashIndexA] == slashA)
                        endSlashIndexA++;
                    while (endSlashIndexB < strB.Length && strB[endSlashIndexB] == slashB)
                        endSlashIndexB++;

                    int numCmp = 0;
                    bool bothNums;
                    // Reads significant digits in pairs until either side runs out of same-range
                    // digits; numCmp keeps the sign of the first differing pair, e.g. '135'
                    // against '142' gives -1 at the second digit.
                    do
                    {
            	        isDigitA = endSlashIndexA < strA.Length && Char.IsDigit(strA[endSlashIndexA]);
                        isDigitB = endSlashIndexB < strB.Length && Char.IsDigit(strB[endSlashIndexB]);
                        int digitValueA = isDigitA ? (int)Char.GetNumericValue(strA[endSlashIndexA]) : 0;
                        int digitValueB = isDigitB ? (int)Char.GetNumericValue(strB[endSlashIndexB]) : 0;

                        // A digit from a different range than the run's first digit ends the
                        // number here.
                        if (isDigitA && (char)(strA[endSlashIndexA] - digitValueA) != slashA)
                            isDigitA = false;
                        if (isDigitB && (char)(strB[endSlashIndexB] - digitValueB) != slashB)
                            isDigitB = false;

                        bothNums = isDigitA && isDigitB;
                        if (bothNums)
                        {
                            if (digitValueA != digitValueB&& numCmp == 0)
                                numCmp = digitValueA < digitValueB ? -1 : 1;
                            ++endSlashIndexA; ++endSlashIndexB;
                        }
                    } while (bothNums);

                    // If one number still has digits, it has more significant digits and is
                    // larger: '007' against '12' compares 7 with 1 (numCmp 1), but '12' still has
                    // '2', so the result is -1.
                    if (isDigitA != isDigitB)
                    {
                        if (!isDigitA)
                            return -1;
                        else
                            return 1;
                    }
                    else if (numCmp != 0)
                        return numCmp;

                    // In cases of 7 numbers and 050151, the longest string wins
                    int lenA = endSlashIndexA - iA;
                    // Values are equal; the lengths are counted from the run start and include
                    // leading zeros, so '007' against '7' has lenA 3 and lenB 1, returns -1, and
                    // puts the padded form first.
                    int lenB = endSlashIndexB - iB;
                    if (lenA != lenB)
                    {
                        if (lenA > lenB)
                            return -1;
                        else
                            return 1;
                    }

                    // Same value and same length but different digit ranges: the culture
                    // comparison of the first characters is kept as a weight-2 soft result, which
                    // outranks a weight-1 text result.
                    if (slashA != slashB && softResultWeight < 2)
                    {
                        // soft result
                        softResult = cmp.Compare(strA, iA, 1, strB, iB, 1, options);
                        softResultWeight = 2;
                    }
                    // Advance to next number
                    iA = endSlashIndexA;
                    iB = endSlashIndexB;
                }
            }
    
            // The loop stops when either string is used up; the one used up first is smaller, so
            // 'a1' sorts before 'a1b', two empty strings compare equal, and an empty string sorts
            // before any non-empty one.
            if (iA < strA.Length || iB < strB.Length)
            {
                if (iA >= strA.Length)
                    return -1;
                else
                    return 1;
            }
            else if (softResult != 0)
                return softResult;
            else
                return 0;
        }
	}
	
	// Sorting delegate used to sort tack-on sub-item columns
	public class AlnevioTreeListComparerCustomSubItem : AlnevioTreeListComparer
	{
    	/// <summary>
    	/// Column whose sub-item values are sorted; its position in ownerTreeList.Columns is looked
    	/// up on each comparison, so the current position is used.
    	/// </summary>
    	private AlnevioNTreeListColumn treeListColumn;
    	private AlnevioTreeList ownerTreeList;

    	public AlnevioTreeListComparerCustomSubItem(AlnevioTreeList initOwnerTreeList, AlnevioNTreeListColumn initTreeListColumn)
    	{
        	treeListColumn = initTreeListColumn;
        	ownerTreeList = initOwnerTreeList;
    	}

    	/// <summary>
    	/// A descending sort swaps the two arguments rather than negating the result; the column's
    	/// sub-item values are then compared as strings.
    	/// </summary>
    	public override int Compare(object x, object y)
    	{
            AlnevioNTreeListNode xNode;
            AlnevioNTreeListNode yNode;

            if (Ascending) 
            {
                xNode = (AlnevioNTreeListNode)x;
                yNode = (AlnevioNTreeListNode)y;
            }
            else
            {
                xNode = (AlnevioNTreeListNode)y;
                yNode = (AlnevioNTreeListNode)x;
            }

        	// Both values are fetched by the column's index in the owner's Columns, on the
        	// assumption that each node's SubItems is indexed in that same order.
        	String xstr = (xNode.SubItems[ownerTreeList.Columns.IndexOf(treeListColumn)].GetValue()).ToStringEx();
        	String ystr = (yNode.SubItems[ownerTreeList.Columns.IndexOf(treeListColumn)].GetValue()).ToStringEx();
        	// By length first? This handles (ordered by number of digits)|7|5|42|4|107...
        	if (xstr.Length != ystr.Length) 
        	{
            	// Shorter strings sort first whatever their content, e.g. '42' (length 2) before
            	// '107' (length 3) gives -1, and 'b' sorts before 'aa'; only strings of equal
            	// length reach CompareNatural.
            	return xstr.Length - ystr.Length;
        	}

        	// If mismatched numbers are found, compare like a human
        	return CompareNatural(xstr, ystr);
    	}
	}
	


	
    /// <summary>
    /// Header text box for one column that turns typed search syntax into a tree list filter on
    /// each text change and colors itself by whether the text parsed.
    /// </summary>
    public class AlnevioTreeListTextFilter : AlnevioTextBox
    {
        #region Class Constants
        /// <summary>
        /// Vertical offset from the top of the column bounds, scaled once in the constructor by the
        /// zoom factor: at a factor of 1.25, 22 becomes 27 because the cast truncates 27.5.
        /// </summary>
        private int textFilterYPosition = 22;
        #endregion 

        #region Class Variables
        /// <summary>
        /// Reads and writes the base control's parentClippingBound directly; no separate copy is
        /// kept here.
        /// </summary>
        public Rectangle? ParentClippingBound
        {
            get 
			{ 
				return alnevioBaseControl.parentClippingBound; 
			}
            set 
			{ 
				alnevioBaseControl.parentClippingBound = value; 
			}
        }
        private AlnevioTreeList ownerTreeList;
        private AlnevioNTreeListColumn treeListColumn;
        
		/// <summary>
		/// The latest filter of each kind, kept so ApplyFilter and ClearFilter can hand it to the
		/// owner's reset method; a field is set to null only by ClearFilter, not when a filter of
		/// another kind replaces it.
		/// </summary>
		private AlnevioNTreeListColumnStringFilter columnStringFilter;
        private AlnevioNTreeListColumnNumericFilter columnNumericFilter;
        private AlnevioNTreeListColumnGenericFilter columnGenericFilter;
        private AlnevioNTreeNodeNameFilter nodeStringFilter;

        /// <summary>
        /// When set, the text becomes a node-name Contains filter on the whole tree list instead of
        /// a column filter.
        /// </summary>
        private bool isMainNodeColumn;

        /// <summary>
        /// Clip rectangle last stored by Redraw.
        /// </summary>
        internal Rectangle ownerClipBounds;
        #endregion

        #region Constructors
        public AlnevioTreeListTextFilter(AlnevioNTreeListColumn initTreeListColumn, AlnevioTreeList initOwnerTreeList, List<Type> initSupportSearchObjectTypes, bool initIsMainNodeColumn = false)
        {
            ownerTreeList = initOwnerTreeList;
            // Each scroll of the owner invalidates the box so that it is repainted.
            ownerTreeList.OnScrollEvent += new AlnevioTreeList.OnScrollEventHandler(OnScroll);
            treeListColumn = initTreeListColumn;
            supportSearchObjectTypes = initSupportSearchObjectTypes;
            // Starts hidden; Redraw makes it visible.
            Visible = false;
            isMainNodeColumn = initIsMainNodeColumn;

            textFilterYPosition = (int)((decimal)textFilterYPosition * WinUIGlobalLibrary.ZoomScalarY);
        }
        #endregion

        #region Class Functions
        /// <summary>
        /// Every change of Text, including the clearing done in ClearFilter, reruns ApplyFilter, so
        /// the filter updates as the user types.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            ApplyFilter();
        }

        private void OnScroll(ScrollBarEventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// Data type inferred from a column's values by GetSubItemDataType.
        /// </summary>
        enum E_SubItemDataType
        {
            text,
            numerical
        };

        internal List<Type> supportSearchObjectTypes;

        /// <summary>
        /// Rebuilds this column's filter from Text. Any exception is reported as a soft exception
        /// and not rethrown, so a failed parse or filter does not stop the UI.
        /// </summary>
        public void ApplyFilter()
        {
            try
            {
                bool invalidSearchTerm = false;

                //If the text box is empty, we want to clear the filter
                if (Text == String.Empty)
                {
                    ClearFilter(true);
                }
                //Otherwise, the text box has text, so we want to put some text in the filter
                else
                {
                    //Clear out the old filter to make sure there's not conflicting filters
                    if (nodeStringFilter != null)
                    {
                        // Every previous filter is reset with the owner before a new one is built,
                        // whatever kind the new one will be, e.g. the numeric filter left by '>5'
                        // is reset when the text changes to 'abc'.
                        ownerTreeList.ResetNodeFilteredAtomicObjects<AlnevioNTreeNodeNameFilter>(nodeStringFilter);

                    }
                    if (columnStringFilter != null)
                    {
                        ownerTreeList.ResetColumnFilteredAtomicObjects<AlnevioNTreeListColumnStringFilter>(columnStringFilter);
                    }
                    if (columnGenericFilter != null)
                    {
                        ownerTreeList.ResetColumnFilteredAtomicObjects<AlnevioNTreeListColumnGenericFilter>(columnGenericFilter);
                    }
                    if (columnNumericFilter != null)
                    {
                        ownerTreeList.ResetColumnFilteredAtomicObjects<AlnevioNTreeListColumnNumericFilter>(columnNumericFilter);
                    }

                    if (isMainNodeColumn)
                    {
                        // Node names are matched with Contains, so 'pump' keeps nodes with 'pump'
                        // anywhere in their name.
                        nodeStringFilter = new AlnevioNTreeNodeNameFilter(ownerTreeList, Text, false, Nevron.UI.CommonStringOptions.Contains);
                        // The filter is applied twice: first normally, then reassigned through
                        // null while filterOnFilterState is set, so the same object is assigned
                        // again; the flag is cleared afterwards.
                        ownerTreeList.VisibleFilter = nodeStringFilter;
                        nodeStringFilter.filterOnFilterState = true;
                        ownerTreeList.VisibleFilter = null;
                        ownerTreeList.VisibleFilter = nodeStringFilter;
                        nodeStringFilter.filterOnFilterState = false;
                    }
                    else
                    {
                        // Checkbox columns accept only text that Boolean.TryParse reads, that is
                        // 'true' or 'false', and match it exactly; other text only marks the term
                        // invalid.
                        if (treeListColumn.associatedControlDataType == E_UIType.AlnevioUICheckBox)
                        {
                            bool boolSearchTerm;

                            if (Boolean.TryParse(Text.ToLower(), out boolSearchTerm))
                            {
                                columnGenericFilter = new AlnevioNTreeListColumnGenericFilter(ownerTreeList, boolSearchTerm, AlnevioNTreeListColumnGenericFilter.E_SearchOption.exactMatch, null);
                                treeListColumn.VisibleFilter = columnGenericFilter;
                                // UpdateVisibleFilter runs once with filterOnFilterState false and
                                // once with it true, and the flag is left false; the date, numeric
                                // and string branches repeat this sequence.
                                treeListColumn.UpdateVisibleFilter();
                                columnGenericFilter.filterOnFilterState = true;
                                treeListColumn.UpdateVisibleFilter();
                                columnGenericFilter.filterOnFilterState = false;
                            }
                            else
                            {
                                invalidSearchTerm = true;
                            }
                        }
                        else if (treeListColumn.associatedControlDataType == E_UIType.AlnevioUIDateTimePicker)
                        {
                            DateTime initDateTime;
                            // Date columns take either one date, matched as a specific date, or
                            // two comma-separated dates, used as a range from the first to the
                            // second; three or more parts, or a part that does not parse, mark the
                            // term invalid and install no new filter.
                            List<String> splitSearchTerm = Text.ToLower().Split(',').ToList<String>();

                            if (splitSearchTerm.Count == 1)
                            {
                                if (DateTime.TryParse(Text.ToLower(), out initDateTime))
                                {
                                    columnGenericFilter = new AlnevioNTreeListColumnGenericFilter(ownerTreeList, initDateTime, AlnevioNTreeListColumnGenericFilter.E_SearchOption.specificDate, null);
                                    treeListColumn.VisibleFilter = columnGenericFilter;
                                    treeListColumn.UpdateVisibleFilter();
                                    columnGenericFilter.filterOnFilterState = true;
                                    treeListColumn.UpdateVisibleFilter();
                                    columnGenericFilter.filterOnFilterState = false;
                                }
                                else
                                {
                                    invalidSearchTerm = true;
                                }
                            }
                            else if (splitSearchTerm.Count == 2)
                            {
                                DateTime initDateTime2;
                                if (DateTime.TryParse(splitSearchTerm[0].ToLower(), out initDateTime) && DateTime.TryParse(splitSearchTerm[1].ToLower(), out initDateTime2))
                                {
                                    columnGenericFilter = new AlnevioNTreeListColumnGenericFilter(ownerTreeList, initDateTime, AlnevioNTreeListColumnGenericFilter.E_SearchOption.dateRange, initDateTime2);
                                    treeListColumn.VisibleFilter = columnGenericFilter;
                                    treeListColumn.UpdateVisibleFilter();
                                    columnGenericFilter.filterOnFilterState = true;
                                    treeListColumn.UpdateVisibleFilter();
                                    columnGenericFilter.filterOnFilterState = false;
                                }
                                else
                                {
                                    invalidSearchTerm = true;
                                }
                            }
                            else
                            {
                                invalidSearchTerm = true;
                            }

                        }
                        else
                        {
                            // For other columns the filter is numeric when every non-empty value
                            // parses as a decimal, or when the text itself is a numeric range or
                            // comparison; otherwise it is a string filter.
                            List<NTreeListNodeSubItem> treeListNodeSubItems = ownerTreeList.GetSubItemsForColumn(treeListColumn);
                            E_SubItemDataType subItemDataType = GetSubItemDataType(treeListNodeSubItems);
                            // A bare number such as '5' on a text column still gives a string
                            // Contains filter, because IsNumericSearchCriteria needs '<', '>' or
                            // '<>'; '>5' on the same column gives a numeric MoreThan filter.
                            if (subItemDataType == E_SubItemDataType.numerical || IsNumericSearchCriteria(Text))
                            {
                                Tuple<Nevron.UI.CommonNumericOptions, string> initSearchCriteria = ExtractNumericSearchCriteria(Text);

                                // '10<>20' gives Between with bounds (10, 20) and '>5' gives
                                // MoreThan with (5, 0); values that do not parse set
                                // invalidSearchTerm and give (0, 0).
                                Tuple<decimal, decimal> initFilterValues = ExtractNumericalSearchValues(initSearchCriteria.Item2, out invalidSearchTerm);

                                columnNumericFilter = new AlnevioNTreeListColumnNumericFilter(ownerTreeList, initFilterValues.Item1, initFilterValues.Item2, initSearchCriteria.Item1);

                                treeListColumn.VisibleFilter = columnNumericFilter;
                                treeListColumn.UpdateVisibleFilter();
                                columnNumericFilter.filterOnFilterState = true;
                                treeListColumn.UpdateVisibleFilter();
                                columnNumericFilter.filterOnFilterState = false;
                            }
                            else if (subItemDataType == E_SubItemDataType.text)
                            {
                                Tuple<Nevron.UI.CommonStringOptions, string> initSearchCriteria = ExtractTextSearchCriteria(Text);

                                columnStringFilter = new AlnevioNTreeListColumnStringFilter(ownerTreeList, initSearchCriteria.Item2, false, initSearchCriteria.Item1);

                                treeListColumn.VisibleFilter = columnStringFilter;
                                treeListColumn.UpdateVisibleFilter();
                                columnStringFilter.filterOnFilterState = true;
                                treeListColumn.UpdateVisibleFilter();
                                columnStringFilter.filterOnFilterState = false;
                            }
                        }
                    }
                    //If the text in the box is invalid, we color it light orange, otherwise green
                    if (invalidSearchTerm)
                    {
                        BackColor = Color.FromArgb(255, 218, 185);
                    }
                    else
                    {
                        BackColor = Color.FromArgb(144, 238, 144);
                    }

                    // Marks the owner as filtered whether or not the term was valid.
                    ownerTreeList.filterActive = true;
                }

                //reapply all filters
                ownerTreeList.ColumnFiltersUpdated();

            }
            catch(Exception e)
            {
                // The exception is reported and swallowed, so the box and the tree keep whatever
                // state they had reached.
                ExceptionHandler.ReportSoftException(new ExceptionData() { associatedException = e, exceptionCode = ExceptionCode.EXCEPTION_APPLYING_COLUMN_FILTERS });
            }


        }

        /// <summary>
        /// True only for a range 'a&lt;&gt;b' with both sides decimals, or for '&gt;' or '&lt;'
        /// followed by a decimal such as '&lt;3.5'; a bare '7' or '!=7' returns false because
        /// valueSearchCriteria stays empty, and '&lt;&gt;' alone splits into two empty parts and
        /// fails.
        /// </summary>
        private bool IsNumericSearchCriteria(string searchTerm)
        {
            bool isNumericSearchCriteria = false;

            decimal dummy1;
            decimal dummy2;
            List<String> splitSearchTerm = searchTerm.ToLower().Split(new string[] { "<>" }, StringSplitOptions.None).ToList<String>();

            if (splitSearchTerm.Count == 2)
            {
                if (decimal.TryParse(splitSearchTerm[0], out dummy1) && decimal.TryParse(splitSearchTerm[1], out dummy2))
                {
                    isNumericSearchCriteria = true;
                }
            }
            else
            {
                String valueSearchCriteria = String.Empty;
                if (searchTerm.StartsWith(">") || searchTerm.StartsWith("<"))
                {
                    valueSearchCriteria = searchTerm.Length > 1 ? searchTerm.Substring(1) : String.Empty;
                }

                if (decimal.TryParse(valueSearchCriteria, out dummy1))
                {
                    isNumericSearchCriteria = true;
                }
            }

            return isNumericSearchCriteria;
        }

        /// <summary>
        /// Splits on '&lt;&gt;': one part gives (value, 0) and two parts give (min, max) in the
        /// typed order, so '20&lt;&gt;10' gives (20, 10) without swapping.
        /// </summary>
        private Tuple<decimal, decimal> ExtractNumericalSearchValues(string searchTerm, out bool invalidSearchTerm)
        {
            invalidSearchTerm = false;
            decimal initMinValue;
            decimal initMaxValue;
            List<String> splitSearchTerm = searchTerm.ToLower().Split(new string[] { "<>" }, StringSplitOptions.None).ToList<String>();

            if (splitSearchTerm.Count == 1)
            {
                if (decimal.TryParse(splitSearchTerm[0], out initMinValue))
                {
                    return new Tuple<decimal, decimal>(initMinValue, 0.0m);
                }
            }
            else if (splitSearchTerm.Count == 2)
            {
                if (decimal.TryParse(splitSearchTerm[0], out initMinValue) && decimal.TryParse(splitSearchTerm[1], out initMaxValue))
                {
                    return new Tuple<decimal, decimal>(initMinValue, initMaxValue);
                }
            }

            // Reached when a part does not parse or when '<>' appears more than once, e.g.
            // '1<>2<>3'.
            invalidSearchTerm = true;

            return new Tuple<decimal, decimal>(0.0m, 0.0m);

        }

        /// <summary>
        /// Maps a search marker to a string option and strips it: '!*x' NotEndsWith, 'x!*'
        /// NotStartsWith, '!=x' NotEquals, '=x' Equals, '*x' EndsWith, 'x*' StartsWith, '!x'
        /// NotContains, and anything else Contains.
        /// </summary>
        private Tuple<Nevron.UI.CommonStringOptions, string> ExtractTextSearchCriteria(string searchTerm)
        {
            Tuple<Nevron.UI.CommonStringOptions, string> searchCriteria = new Tuple<Nevron.UI.CommonStringOptions, string>(Nevron.UI.CommonStringOptions.Equals, String.Empty);
            // Order matters: the two-character markers are tested before '!' and '*', otherwise
            // 'abc!*' would become StartsWith 'abc!' and '!=abc' would become NotContains '=abc';
            // only one marker is stripped, so '*abc*' gives EndsWith 'abc*'.
            if (searchTerm.StartsWith("!*"))
            {
                searchCriteria = new Tuple<Nevron.UI.CommonStringOptions, string>(Nevron.UI.CommonStringOptions.NotEndsWith, searchTerm.Length > 2 ? searchTerm.Substring(2) : String.Empty);
            }
            else if (searchTerm.EndsWith("!*"))
            {
                searchCriteria = new Tuple<Nevron.UI.CommonStringOptions, string>(Nevron.UI.CommonStringOptions.NotStartsWith, searchTerm.Length > 2 ? searchTerm.Substring(0, searchTerm.Length - 2): String.Empty);
            }
            else if (searchTerm.StartsWith("!="))
            {
                searchCriteria = new Tuple<Nevron.UI.CommonStringOptions, string>(Nevron.UI.CommonStringOptions.NotEquals, searchTerm.Length > 2 ? searchTerm.Substring(2) : String.Empty);
            }
            else if (searchTerm.StartsWith("="))
            {
                searchCriteria = new Tuple<Nevron.UI.CommonStringOptions, string>(Nevron.UI.CommonStringOptions.Equals, searchTerm.Length > 1 ? searchTerm.Substring(1) : String.Empty);
            }
            else if (searchTerm.StartsWith("*"))
            {
                searchCriteria = new Tuple<Nevron.UI.CommonStringOptions, string>(Nevron.UI.CommonStringOptions.EndsWith, searchTerm.Length > 1 ? searchTerm.Substring(1) : String.Empty);
            }
            else if (searchTerm.EndsWith("*"))
            {
                searchCriteria = new Tuple<Nevron.UI.CommonStringOptions, string>(Nevron.UI.CommonStringOptions.StartsWith, searchTerm.Length > 1 ? searchTerm.Substring(0, searchTerm.Length - 1) : String.Empty);
            }
            else if (searchTerm.StartsWith("!"))
            {
                searchCriteria = new Tuple<Nevron.UI.CommonStringOptions, string>(Nevron.UI.CommonStringOptions.NotContains, searchTerm.Length > 1 ? searchTerm.Substring(1) : String.Empty);
            }
            else
            {
                searchCriteria = new Tuple<Nevron.UI.CommonStringOptions, string>(Nevron.UI.CommonStringOptions.Contains, searchTerm);
            }

            return searchCriteria;
        }

        /// <summary>
        /// '&lt;&gt;' anywhere makes the option Between and keeps the whole text, which
        /// ExtractNumericalSearchValues then splits; the other markers are stripped, so '!=4' gives
        /// Different with '4'.
        /// </summary>
        private Tuple<Nevron.UI.CommonNumericOptions, string> ExtractNumericSearchCriteria(string searchTerm)
        {
            Tuple<Nevron.UI.CommonNumericOptions, string> searchCriteria = new Tuple<Nevron.UI.CommonNumericOptions, string>(Nevron.UI.CommonNumericOptions.Equal, String.Empty);

            if (searchTerm.Contains("<>"))
            {
                searchCriteria = new Tuple<Nevron.UI.CommonNumericOptions, string>(Nevron.UI.CommonNumericOptions.Between, searchTerm);
            }
            else if (searchTerm.StartsWith(">"))
            {
                searchCriteria = new Tuple<Nevron.UI.CommonNumericOptions, string>(Nevron.UI.CommonNumericOptions.MoreThan, searchTerm.Length > 1 ? searchTerm.Substring(1) : String.Empty);
            }
            else if (searchTerm.StartsWith("<"))
            {
                searchCriteria = new Tuple<Nevron.UI.CommonNumericOptions, string>(Nevron.UI.CommonNumericOptions.LessThan, searchTerm.Length > 1 ? searchTerm.Substring(1) : String.Empty);
            }
            else if (searchTerm.StartsWith("!="))
            {
                searchCriteria = new Tuple<Nevron.UI.CommonNumericOptions, string>(Nevron.UI.CommonNumericOptions.Different, searchTerm.Length > 2 ? searchTerm.Substring(2) : String.Empty);
            }
            else
            {
                searchCriteria = new Tuple<Nevron.UI.CommonNumericOptions, string>(Nevron.UI.CommonNumericOptions.Equal, searchTerm);
            }

            return searchCriteria;
        }

        /// <summary>
        /// Returns text if any non-empty value fails to parse as a decimal, and numerical
        /// otherwise, which includes an empty column or one with only empty values; e.g. '1',
        /// '2.5', '' gives numerical, while '1', 'n/a' gives text.
        /// </summary>
        private E_SubItemDataType GetSubItemDataType(List<NTreeListNodeSubItem> treeListNodeSubItems)
        {
            decimal dummy;

            List<E_SubItemDataType> attributeDataTypes = new List<E_SubItemDataType>();

            foreach (NTreeListNodeSubItem nodeSubItem in treeListNodeSubItems)
            {
                String nodeSubItemText = nodeSubItem.GetValue().ToStringEx();

                if (nodeSubItemText != String.Empty)
                {
                    if (decimal.TryParse(nodeSubItemText, out dummy))
                    {
                        attributeDataTypes.AddUnique(E_SubItemDataType.numerical);
                        continue;
                    }
                    else
                    {
                        attributeDataTypes.AddUnique(E_SubItemDataType.text);
                        continue;
                    }
                }


            }

            if (attributeDataTypes.Contains(E_SubItemDataType.text))
            {
                return E_SubItemDataType.text;
            }
            else
            {
                return E_SubItemDataType.numerical;
            }
        }



        /// <summary>
        /// Drops whichever filter is installed: the node filter is checked first, and only when it
        /// is null are the column filters reset, all three together; with reapplyAllFilters false
        /// the owner's ReapplyAllFilters is not called.
        /// </summary>
        public void ClearFilter(bool reapplyAllFilters)
        {
            try
            {
                if (nodeStringFilter != null)
                {
                    ownerTreeList.ResetNodeFilteredAtomicObjects<AlnevioNTreeNodeNameFilter>(nodeStringFilter);
                    ownerTreeList.VisibleFilter = null;
                    nodeStringFilter = null;
                    // Fields are set to null before Text is cleared because clearing a non-empty
                    // Text raises OnTextChanged and re-enters ApplyFilter, which calls
                    // ClearFilter(true) again; that nested pass finds nothing to clear, and
                    // ApplyFilter then calls the owner's ColumnFiltersUpdated.
                    Text = String.Empty;
                    if (reapplyAllFilters)
                    {
                        ownerTreeList.ReapplyAllFilters();
                    }
                }
                else if (columnStringFilter != null || columnGenericFilter != null || columnNumericFilter != null)
                {
                    ownerTreeList.ResetColumnFilteredAtomicObjects<AlnevioNTreeListColumnStringFilter>(columnStringFilter);
                    ownerTreeList.ResetColumnFilteredAtomicObjects<AlnevioNTreeListColumnGenericFilter>(columnGenericFilter);
                    ownerTreeList.ResetColumnFilteredAtomicObjects<AlnevioNTreeListColumnNumericFilter>(columnNumericFilter);

                    treeListColumn.VisibleFilter = null;
                    columnStringFilter = null;
                    columnGenericFilter = null;
                    columnNumericFilter = null;
                    Text = String.Empty;
                    if (reapplyAllFilters)
                    { 
                        ownerTreeList.ReapplyAllFilters();
                    }
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_CLEARING_COLUMN_FILTERS, associatedException = e });
            }



            // Placed outside the try, so the background returns to the normal window color even
            // when clearing failed.
            BackColor = SystemColors.Window;
        }

        /// <summary>
        /// Positions and sizes the box within its column's bounds and stores the clip rectangle.
        /// </summary>
        public void Redraw(Rectangle ownerControlBounds, Rectangle initOwnerClipBounds, bool makeVisible = true)
        {
            ownerClipBounds = initOwnerClipBounds;
            // The box is hidden when its column starts left of the clip area and the tree has a
            // pinned column; otherwise, with makeVisible false, its visibility is left unchanged.
            if (ownerControlBounds.X < ownerClipBounds.X && ownerTreeList.PinnedColumn != null)
            {
                Visible = false;
            }
            else if (makeVisible)
            {
                Visible = true;
            }

            // Inset 4 pixels from the column's left edge and moved down by the zoom-scaled offset.
            Location = new Point(ownerControlBounds.X + 4, ownerControlBounds.Y + textFilterYPosition);

            // The full width leaves 24 pixels of the column free on the right.
            alnevioBaseControl.fullSizeWidth = ownerControlBounds.Width - 24;

            // For a column at X 0 or more, Width is cut to the visible part less 4 pixels: a
            // column 200 wide at X 50, with a clip area ending at 150, has full width 176 and
            // visible width 100, so Width is 96. Intersect changes only this method's copy of the
            // bounds.
            if (ownerControlBounds.X >= 0)
            {
                ownerControlBounds.Intersect(ownerClipBounds);
                Width = Math.Min(alnevioBaseControl.fullSizeWidth.Value, ownerControlBounds.Width - 4);
            }
            else
            {
                Width = alnevioBaseControl.fullSizeWidth.Value;
            }
        }
        
        protected override void OnPaint(PaintEventArgs e)
        {
            e.ClipRectangle.Intersect(ownerClipBounds);
            base.OnPaint(e);
        }

        #endregion
    }

    /// <summary>
    /// Tree node that carries an attached object and a list of text lines that
    /// AppendInformationToNode turns into its tooltip.
    /// </summary>
    internal class AlnevioNTreeNode : NTreeNode
    {
        internal object associatedAtomicObject;
        internal AlnevioNTooltipInfo CustomTooltipInfo;
        /// <summary>
        /// Lines for the tooltip body; AppendInformationToNode sorts this list in place and does
        /// not empty it, so later lines join earlier ones on the next call.
        /// </summary>
        internal List<String> informationElements = new List<String>();

        public AlnevioNTreeNode()
        {
        }

        /// <summary>
        /// Walks from this node up the Parent chain and returns false at the first hidden node; the
        /// node's own Visible flag counts because the walk starts at this.
        /// </summary>
        internal bool AllParentNodesVisible()
        {
             
            for (NTreeNode parentNode = this; parentNode != null; parentNode = (NTreeNode)parentNode.Parent)
            {
                if (!parentNode.Visible)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Builds a tooltip with titleText in bold above the sorted lines, one per line, with bold
        /// tags removed from the lines; e.g. lines 'Size: 4' and 'Name: x' give the body 'Name:
        /// x&lt;br/&gt;Size: 4'. Each call replaces TooltipInfo, not CustomTooltipInfo.
        /// </summary>
        public void AppendInformationToNode(String titleText)
        {
            informationElements.Sort();

            String titleInfo = "<b>" + titleText + "</b>";
            String subInfo = String.Join("<br/>", informationElements.ToArray());
            subInfo = subInfo.Replace("<b>", String.Empty).Replace("</b>", String.Empty);

            TooltipInfo = new AlnevioNTooltipInfo(0, true, titleInfo, subInfo,null);
        }

     
        protected override void OnLabelDoubleClick(EventArgs e)
        {
            base.OnLabelDoubleClick(e);
        }
    }
}
