using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Nevron.GraphicsCore;
using Nevron.UI.WinForm.Controls;
using Alnevio.Platform.Core;
using Alnevio.Platform.Cloud;
using Alnevio.Platform.Resources;
using E_UIType = Alnevio.Platform.Core.AlnevioUIElements.E_UIType;

namespace Alnevio.Platform.WinUI
{
    /// <summary>
    /// Tree list of atomic objects. Columns come from data source renditions: column k shows, for
    /// each object type, that type's k-th shown rendition in column order, so one column can hold
    /// the main attribute of every tier of a tree. Each row is an AlnevioNTreeListNode holding one
    /// sub-item per column (SubItems[i] belongs to Columns[i]), chosen from the rendition's
    /// E_UIType. Filters (header search boxes, name filter) record hit states on the objects;
    /// only objects of FilterObjectType are tested, their ancestors and descendants follow them.
    /// </summary>
    public class AlnevioTreeList : NTreeList
    {
        #region Delegates and events

        public delegate void ColumnFiltersUpdatedHandler(int totalNodeCount, int visibleNodeCount);
        public delegate void OnScrollEventHandler(ScrollBarEventArgs e);
        public delegate void SelectedNodeChangedEventHandler();
        public delegate void NodeProperyChangedEventHandler(AlnevioNTreeListNode treeListNode);
        public delegate Image GetImageForImageColumnDelegate(AtomicObject atomicObject);

        /// <summary>Raised after filters change with the count of FilterObjectType rows and of those shown.</summary>
        public event ColumnFiltersUpdatedHandler columnFiltersUpdatedEvent;
        public event OnScrollEventHandler OnScrollEvent;
        public event SelectedNodeChangedEventHandler selectedNodeChangedEvent;
        public event NodeProperyChangedEventHandler nodeExpandedEvent;
        public event NodeProperyChangedEventHandler nodeCollapsedEvent;
        public event NodeProperyChangedEventHandler nodeCheckBoxChanged;

        #endregion

        #region Class Variables

        /// <summary>The row under the mouse at the last button press or release.</summary>
        public AlnevioNTreeListNode notifyTreeListNode;
        public Type selectedObjectType;
        public List<AlnevioNTreeListNode> selectedTreeListNodes = new List<AlnevioNTreeListNode>();
        public List<AlnevioNTreeListNodeCustomSubItem> treeListNodeCustomSubItems = new List<AlnevioNTreeListNodeCustomSubItem>();
        public bool filterActive;
        /// <summary>Only objects of exactly this type are tested by the column and name filters.</summary>
        public Type FilterObjectType { get; set; }
        /// <summary>Set by the navigators that keep their rows mirrored in a data table; the tree list only holds the flag.</summary>
        public bool EnableDataTableShadowing { get; set; }
        /// <summary>
        /// Receives every mouse press (true) and release (false); it passes them to the owner-drawn
        /// cells. Setting it to null stops that.
        /// </summary>
        public Action<MouseEventArgs, bool> OnMouseEvent;
        /// <summary>Supplies the image columns (and the image of each row) when the columns are created.</summary>
        public Func<List<Tuple<AlnevioNTreeListImageColumn, GetImageForImageColumnDelegate>>> getImageColumnDefintions;

        private readonly bool checkBoxes;
        private readonly bool checkedColumnsDisplayed;
        private readonly bool columnsEditable;
        private readonly int? pinnedColumnCount;
        private readonly Type filterObjectTypeOverride;
        private readonly string numberDecimalFormatting;
        private readonly Dictionary<Type, int> nodeHeights;
        private bool fillLastColumn;
        private Point lastMouseUpLocation;
        private List<Tuple<AlnevioNTreeListImageColumn, GetImageForImageColumnDelegate>> imageColumns = new List<Tuple<AlnevioNTreeListImageColumn, GetImageForImageColumnDelegate>>();
        private readonly Dictionary<AlnevioNTreeListColumn, Dictionary<Type, DataSourceRendition>> columnRenditions = new Dictionary<AlnevioNTreeListColumn, Dictionary<Type, DataSourceRendition>>();
        private readonly TreeViewStateStore treeViewStateStore;
        private readonly Dictionary<string, bool> savedNodeStates = new Dictionary<string, bool>();
        private readonly Dictionary<string, bool> savedSelectedNodes = new Dictionary<string, bool>();

        private enum E_TreeListCommand { copyCellText, copyRowText, checkAll, uncheckAll, expandAll, collapseAll }

        /// <summary>Control types drawn by owner-drawn cells, whose columns sort with the natural-order comparer.</summary>
        private static readonly E_UIType[] customSubItemTypes = { E_UIType.AlnevioUITextLabelEntity, E_UIType.AlnevioUIProgressBarEntity, E_UIType.AlnevioUIPurchaseDetailsEntity, E_UIType.AlnevioUIRadioButtonEntity };

        #endregion

        #region Constructors

        /// <summary>
        /// checkBoxes gives rows added without an explicit check style a check box;
        /// checkedColumnsDisplayed shows check-box attributes as check boxes rather than text;
        /// columnsEditable lets a header click sort its column; pinnedColumnCount pins the leading
        /// columns when CreateListColumns freezes them; nodeHeights fixes the row height per object
        /// type; filterObjectType fixes the filtered type (else ConfigureColumnHeaders sets it);
        /// numberDecimalFormatting formats decimal values. isTier3, multiColumnHeaders and the
        /// positional options 8 to 13 are taken as the callers pass them: nothing in the callers
        /// shows what they change, so they change nothing.
        /// </summary>
        public AlnevioTreeList(bool checkBoxes = true, bool checkedColumnsDisplayed = true, ItemSelectionMode itemSelectionMode = ItemSelectionMode.Single,
            bool columnsEditable = false, bool isTier3 = false, bool multiColumnHeaders = false, int? pinnedColumnCount = null, object option8 = null,
            bool option9 = false, bool option10 = false, bool option11 = true, bool option12 = false, object option13 = null,
            Dictionary<Type, int> nodeHeights = null, Type filterObjectType = null, string numberDecimalFormatting = null)
        {
            this.checkBoxes = checkBoxes;
            this.checkedColumnsDisplayed = checkedColumnsDisplayed;
            this.columnsEditable = columnsEditable;
            this.pinnedColumnCount = pinnedColumnCount;
            this.nodeHeights = nodeHeights ?? new Dictionary<Type, int>();
            this.filterObjectTypeOverride = filterObjectType;
            this.numberDecimalFormatting = numberDecimalFormatting;
            FilterObjectType = filterObjectType;
            SelectionMode = itemSelectionMode;
            Dock = DockStyle.Fill;
            Renderer = new AlnevioNTreeViewRenderer();
            HeaderRenderer = new AlnevioNTreeListHeaderRenderer(this);
            treeViewStateStore = new TreeViewStateStore(this);
            OnMouseEvent = RouteMouseEventToCustomSubItems;

            SelectionChanged += TreeList_SelectionChanged;
            NodeExpanded += (sender, e) => NodeExpandedCollapsed(sender as AlnevioNTreeListNode, nodeExpandedEvent);
            NodeCollapsed += (sender, e) => NodeExpandedCollapsed(sender as AlnevioNTreeListNode, nodeCollapsedEvent);
            NodeCheckStateChanged += (sender, e) => nodeCheckBoxChanged?.Invoke(sender as AlnevioNTreeListNode);
            Scroll += (sender, e) => OnScrollEvent?.Invoke(e);
        }

        #endregion

        #region Columns

        public void CreateListColumns(Type objectType, List<DataSourceRendition> dataSourceRenditions, bool fillLastColumn, Type controlType)
        {
            CreateListColumns(new Dictionary<Type, List<DataSourceRendition>> { { objectType, dataSourceRenditions } }, fillLastColumn, controlType);
        }

        /// <summary>
        /// Replaces the columns: column k shows each type's k-th rendition shown as a column
        /// (forColumnRendition: isColumnHidden/columnPosition, else isNormallyHidden/
        /// defaultAttributePosition), then the image columns follow the first column. The header
        /// text, width and control type come from the first type with a rendition there; the
        /// controlType (the owning control) is not needed by the columns.
        /// </summary>
        public void CreateListColumns(Dictionary<Type, List<DataSourceRendition>> dataSourceObjectToRenditionMapping, bool fillLastColumn, Type controlType,
            bool hideColumnFilters = false, bool freezeFilteringColumn = true, string columnNamePrefix = "", bool forColumnRendition = true)
        {
            try
            {
                RemoveColumns();
                this.fillLastColumn = fillLastColumn;

                Dictionary<Type, List<DataSourceRendition>> shownRenditions = dataSourceObjectToRenditionMapping.ToDictionary(x => x.Key,
                    x => x.Value.Where(y => IsShown(y, forColumnRendition)).OrderBy(y => forColumnRendition ? y.columnPosition : y.defaultAttributePosition).ToList());
                int columnCount = shownRenditions.Count > 0 ? shownRenditions.Values.Max(x => x.Count) : 0;
                List<Type> supportedTypes = dataSourceObjectToRenditionMapping.Keys.ToList();

                for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    Dictionary<Type, DataSourceRendition> renditions = shownRenditions.Where(x => x.Value.Count > columnIndex).ToDictionary(x => x.Key, x => x.Value[columnIndex]);
                    DataSourceRendition firstRendition = renditions.Values.First();

                    AlnevioNTreeListColumn column = new AlnevioNTreeListColumn(this, supportedTypes, renditions.Values.Select(x => x.attributeName).ToList(), !hideColumnFilters);
                    column.Name = columnNamePrefix + firstRendition.attributeName;
                    column.Header.Text = firstRendition.friendlyAttributeName;
                    column.Width = firstRendition.defaultMinColumnWidth > 0 ? firstRendition.defaultMinColumnWidth : 100;
                    column.associatedControlDataType = firstRendition.controlType;
                    column.Sortable = columnsEditable;
                    if (renditions.Values.Any(x => x.controlType.HasValue && customSubItemTypes.Contains(x.controlType.Value)))
                    {
                        column.Comparer = column.alternateTreeListComparer = new AlnevioTreeListComparerCustomSubItem(this, column);
                    }

                    columnRenditions.Add(column, renditions);
                    Columns.Add(column);
                }

                imageColumns = getImageColumnDefintions != null ? getImageColumnDefintions() : new List<Tuple<AlnevioNTreeListImageColumn, GetImageForImageColumnDelegate>>();
                for (int imageIndex = 0; imageIndex < imageColumns.Count; imageIndex++)
                {
                    Columns.Insert(Math.Min(1, Columns.Count) + imageIndex, imageColumns[imageIndex].Item1);
                }

                PinnedColumn = freezeFilteringColumn && pinnedColumnCount.HasValue && pinnedColumnCount.Value > 0 && pinnedColumnCount.Value <= Columns.Count ? Columns[pinnedColumnCount.Value - 1] : null;
                FitLastColumn();
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_CONFIGURING_TREELIST_SUB_ITEMS_COLUMNS, associatedException = e });
            }
        }

        /// <summary>
        /// Names the headers after objectType's renditions (other columns keep theirs), makes
        /// objectType the filtered type unless the constructor fixed one, and shows the header
        /// search boxes (on a taller header) when showColumnFilters is set.
        /// </summary>
        public void ConfigureColumnHeaders(Type objectType, bool showColumnFilters = true)
        {
            FilterObjectType = filterObjectTypeOverride ?? objectType;

            foreach (KeyValuePair<AlnevioNTreeListColumn, Dictionary<Type, DataSourceRendition>> columnRendition in columnRenditions)
            {
                if (columnRendition.Value.ContainsKey(objectType))
                {
                    columnRendition.Key.Header.Text = columnRendition.Value[objectType].friendlyAttributeName;
                    columnRendition.Key.associatedControlDataType = columnRendition.Value[objectType].controlType;
                }
                columnRendition.Key.selectedObjectType = objectType;
            }

            ConfigureHeaderFilters(showColumnFilters);
        }

        /// <summary>
        /// One column showing each row's summary text; its search box (shown when a header text is
        /// given) filters on that text. An empty header text hides the header.
        /// </summary>
        public void CreateSimpleConfiguration<T>(string headerText) where T : AtomicObject
        {
            RemoveColumns();
            imageColumns.Clear();
            fillLastColumn = true;

            AlnevioNTreeListColumn column = new AlnevioNTreeListColumn(this, new List<Type>() { typeof(T) }, null, headerText != string.Empty, true);
            column.Name = typeof(T).Name;
            column.Header.Text = headerText;
            column.Sortable = columnsEditable;
            Columns.Add(column);

            FilterObjectType = filterObjectTypeOverride ?? typeof(T);
            ConfigureHeaderFilters(headerText != string.Empty);
            if (headerText == string.Empty)
            {
                HeaderHeight = 0;
            }
            FitLastColumn();
        }

        public void HideColumn(string columnName)
        {
            SetColumnVisibility(columnName, false);
        }

        public void ShowColumn(string columnName)
        {
            SetColumnVisibility(columnName, true);
        }

        /// <summary>
        /// Columns are matched by attribute name, header text or column name.
        /// </summary>
        private void SetColumnVisibility(string columnName, bool visible)
        {
            foreach (AlnevioNTreeListColumn column in Columns.OfType<AlnevioNTreeListColumn>())
            {
                if ((column.columnHeaderAttributes != null && column.columnHeaderAttributes.Contains(columnName)) || column.Header.Text == columnName || column.Name == columnName)
                {
                    column.Visible = visible;
                    if (!visible && column.treeListTextFilter != null)
                    {
                        column.treeListTextFilter.Visible = false;
                    }
                }
            }

            FitLastColumn();
            Invalidate();
        }

        /// <summary>
        /// The header column under the given point's X position, or null.
        /// </summary>
        private AlnevioNTreeListColumn GetColumnAt(Point location)
        {
            NTreeListColumnHeader header = HeaderHitTest(new NPoint(new Point(location.X, 0))) as NTreeListColumnHeader;
            return header != null ? header.Owner as AlnevioNTreeListColumn : null;
        }

        public TreeListColumnMousePosition GetTreeListColumnMousePosition(Point location)
        {
            AlnevioNTreeListColumn column = GetColumnAt(location);
            return new TreeListColumnMousePosition(column != null ? column.columnHeaderAttributes : null);
        }

        /// <summary>
        /// The column under the mouse pointer now.
        /// </summary>
        public AlnevioNTreeListColumn GetTreeListColumnMousePosition()
        {
            return GetColumnAt(PointToClient(MousePosition));
        }

        public List<NTreeListNodeSubItem> GetSubItemsForColumn(NTreeListColumn treeListColumn)
        {
            return AllTreeNodes().Select(x => x.SubItems.FirstOrDefault(y => y.Column == treeListColumn)).Where(x => x != null).ToList();
        }

        private void RemoveColumns()
        {
            foreach (AlnevioNTreeListColumn column in Columns.OfType<AlnevioNTreeListColumn>())
            {
                column.Cleanup();
            }
            // Search boxes of columns cleared without Cleanup (Columns.Clear()) go too.
            Controls.OfType<AlnevioTreeListTextFilter>().ToList().ForEach(x => Controls.Remove(x));
            Columns.Clear();
            columnRenditions.Clear();
            PinnedColumn = null;
        }

        private void ConfigureHeaderFilters(bool showColumnFilters)
        {
            bool filtersShown = showColumnFilters && Columns.OfType<AlnevioNTreeListColumn>().Any(x => x.treeListTextFilter != null);
            HeaderRenderer = filtersShown ? new AlnevioNTreeListHeaderFilterRenderer(this) : new AlnevioNTreeListHeaderRenderer(this);
            HeaderHeight = (int)((filtersShown ? 46 : 24) * WinUIGlobalLibrary.ZoomScalarY);
            if (!filtersShown)
            {
                Columns.OfType<AlnevioNTreeListColumn>().Where(x => x.treeListTextFilter != null).ToList().ForEach(x => x.treeListTextFilter.Visible = false);
            }
            Invalidate();
        }

        private static bool IsShown(DataSourceRendition dataSourceRendition, bool forColumnRendition)
        {
            return !(forColumnRendition ? dataSourceRendition.isColumnHidden : dataSourceRendition.isNormallyHidden);
        }

        /// <summary>
        /// With fillLastColumn the last shown column that is not an image column takes the width
        /// the others leave.
        /// </summary>
        private void FitLastColumn()
        {
            NTreeListColumn fillColumn = Columns.LastOrDefault(x => x.Visible && !(x is AlnevioNTreeListImageColumn));
            if (fillLastColumn && fillColumn != null)
            {
                fillColumn.Width = ClientSize.Width - Columns.Where(x => x.Visible && x != fillColumn).Sum(x => x.Width) - SystemInformation.VerticalScrollBarWidth;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            FitLastColumn();
            base.OnResize(e);
        }

        #endregion

        #region Nodes

        /// <summary>
        /// Adds the objects as root rows. Without addAcrossTrees an object already shown by another
        /// tree list is left out. Without reveal the active filters are applied to the new rows at
        /// once (rows added later are otherwise shown until the filters run again). A null check
        /// style follows the constructor's checkBoxes.
        /// </summary>
        public void AddAtomicObjects<T>(List<T> atomicObjects, List<DataSourceRendition> dataSourceRenditions = null, bool addAcrossTrees = true, bool reveal = true,
            ItemCheckStyle? itemCheckStyle = null, bool isOfTotalPrimitiveDataType = false) where T : AtomicObject
        {
            AddNodes(null, atomicObjects, dataSourceRenditions, addAcrossTrees, itemCheckStyle, isOfTotalPrimitiveDataType, true);
            if (!reveal && filterActive)
            {
                ReapplyAllFilters();
            }
        }

        /// <summary>
        /// Adds the objects as child rows of the row showing parentAtomicObject (nothing when this
        /// tree list does not show it). The objects' parentAtomicObject and childObjects are not
        /// touched.
        /// </summary>
        public void AddAtomicSubObjectsToAtomicObject<T>(AtomicObject parentAtomicObject, List<T> atomicSubObjects, List<DataSourceRendition> dataSourceRenditions = null, bool addAcrossTrees = true,
            ItemCheckStyle? itemCheckStyle = null, bool isOfTotalPrimitiveDataType = false, bool forColumnRendition = true) where T : AtomicObject
        {
            AlnevioNTreeListNode parentNode = parentAtomicObject != null ? parentAtomicObject.associatedTreeListNode() : null;
            if (parentNode != null && parentNode.TreeView == this)
            {
                AddNodes(parentNode, atomicSubObjects, dataSourceRenditions, addAcrossTrees, itemCheckStyle, isOfTotalPrimitiveDataType, forColumnRendition);
            }
        }

        private void AddNodes<T>(AlnevioNTreeListNode parentNode, List<T> atomicObjects, List<DataSourceRendition> dataSourceRenditions, bool addAcrossTrees,
            ItemCheckStyle? itemCheckStyle, bool isOfTotalPrimitiveDataType, bool forColumnRendition) where T : AtomicObject
        {
            bool invalidateEnabled = InvalidateEnabled;
            try
            {
                InvalidateEnabled = false;
                foreach (T atomicObject in atomicObjects)
                {
                    AlnevioNTreeListNode shownNode = atomicObject.associatedTreeListNode();
                    if (!addAcrossTrees && shownNode != null && shownNode.TreeView != null && shownNode.TreeView != this)
                    {
                        continue;
                    }

                    AlnevioNTreeListNode treeListNode = CreateNode(atomicObject, isOfTotalPrimitiveDataType ? null : dataSourceRenditions, itemCheckStyle, forColumnRendition);
                    treeListNode.Tag = (parentNode != null ? parentNode.Tag + "/" : string.Empty) + atomicObject.GetType().Name + ":" + treeListNode.Text;
                    (parentNode != null ? parentNode.Nodes : Nodes).Add(treeListNode);
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_CONFIGURING_TREELIST_SUB_ITEMS_COLUMNS, associatedException = e });
            }
            InvalidateEnabled = invalidateEnabled;
            Invalidate();
        }

        /// <summary>
        /// A row for the object with a sub-item for every column: the image of an image column,
        /// the cell of the object's rendition in that column, or else an empty text cell (the first
        /// column then shows the object's summary).
        /// </summary>
        private AlnevioNTreeListNode CreateNode(AtomicObject atomicObject, List<DataSourceRendition> dataSourceRenditions, ItemCheckStyle? itemCheckStyle, bool forColumnRendition)
        {
            AlnevioNTreeListNode treeListNode = new AlnevioNTreeListNode(this, atomicObject);
            KeyValuePair<Type, int> nodeHeight = nodeHeights.FirstOrDefault(x => atomicObject.GetType().IsTypeDerivedFromType(x.Key));
            if (nodeHeight.Key != null)
            {
                treeListNode.forceHeightOverride = treeListNode.PreferredHeight = nodeHeight.Value;
            }
            treeListNode.Text = atomicObject.SummaryInformation().ToStringEx();
            treeListNode.CheckStyle = itemCheckStyle ?? (checkBoxes ? ItemCheckStyle.ThreeState : ItemCheckStyle.Never);
            treeListNode.Image = atomicObject.AssociatedImage16;
            atomicObject.associatedUIObject = treeListNode;

            foreach (NTreeListColumn column in Columns)
            {
                NTreeListNodeSubItem subItem;
                Tuple<AlnevioNTreeListImageColumn, GetImageForImageColumnDelegate> imageColumn = imageColumns.FirstOrDefault(x => x.Item1 == column);
                AlnevioNTreeListColumn alnevioColumn = column as AlnevioNTreeListColumn;
                DataSourceRendition dataSourceRendition = dataSourceRenditions != null && alnevioColumn != null && alnevioColumn.columnHeaderAttributes != null
                    ? dataSourceRenditions.FirstOrDefault(x => IsShown(x, forColumnRendition) && alnevioColumn.columnHeaderAttributes.Contains(x.attributeName)) : null;

                if (imageColumn != null)
                {
                    AlnevioNTreeListNodeImageSubItem imageSubItem = new AlnevioNTreeListNodeImageSubItem() { Image = imageColumn.Item2(atomicObject) };
                    imageSubItem.RegisterImageUpdate(atomicObject, () => imageSubItem.Image = imageColumn.Item2(atomicObject));
                    subItem = imageSubItem;
                }
                else if (dataSourceRendition != null)
                {
                    subItem = CreateSubItem(treeListNode, atomicObject, dataSourceRendition, column);
                }
                else
                {
                    subItem = new AlnevioNTreeListNodeStringSubItem(this, atomicObject) { Text = Columns.IndexOf(column) == 0 ? treeListNode.Text : null };
                }

                subItem.Column = column;
                treeListNode.SubItems.Add(subItem);
            }

            return treeListNode;
        }

        /// <summary>
        /// The cell for one attribute, by the rendition's control type; values of another type
        /// than the control expects, and all other control types, are shown as text.
        /// </summary>
        private NTreeListNodeSubItem CreateSubItem(AlnevioNTreeListNode treeListNode, AtomicObject atomicObject, DataSourceRendition dataSourceRendition, NTreeListColumn column)
        {
            QuarkObject quarkObject = atomicObject.attributeData.FirstOrDefault(x => x.attributeName == dataSourceRendition.attributeName);
            if (quarkObject == null)
            {
                return new AlnevioNTreeListNodeStringSubItem(this, atomicObject);
            }

            // The column is the attribute's UI object, so GetQuarkObject(column) finds the cell.
            quarkObject.associatedUIObject = column;
            int fieldIndex = quarkObject.associatedFieldIndex;
            object value = quarkObject.current;

            switch (dataSourceRendition.controlType)
            {
                case E_UIType.AlnevioUICheckBox:
                    if (checkedColumnsDisplayed && value is bool)
                    {
                        return new AlnevioNTreeListNodeBooleanSubItem(atomicObject, fieldIndex) { Value = (bool)value };
                    }
                    break;
                case E_UIType.AlnevioUIDateTimePicker:
                    if (value is DateTime)
                    {
                        return new AlnevioNTreeListNodeDateTimeSubItem(atomicObject, fieldIndex) { Value = (DateTime)value };
                    }
                    break;
                case E_UIType.AlnevioUIPictureBox:
                    if (value is Image)
                    {
                        return new AlnevioNTreeListNodeImageSubItem() { Image = (Image)value };
                    }
                    break;
                case E_UIType.AlnevioUITextLabelEntity:
                    return new AlnevioNTreeListNodeTextLabelSubItem(this, treeListNode, atomicObject, fieldIndex, dataSourceRendition.extendedControlData);
                case E_UIType.AlnevioUIProgressBarEntity:
                    return new AlnevioNTreeListNodeProgressBarSubItem(this, treeListNode, atomicObject, fieldIndex);
                case E_UIType.AlnevioUIPurchaseDetailsEntity:
                    return new AlnevioNTreeListNodePurchaseDetailsSubItem(this, treeListNode, value as List<SupplyChainInfoObject>);
                case E_UIType.AlnevioUIRadioButtonEntity:
                    if (value is AlnevioRadioTextObject)
                    {
                        return new AlnevioNTreeListNodeRadioButtonSubItem(this, treeListNode, (AlnevioRadioTextObject)value, fieldIndex);
                    }
                    break;
            }

            return new AlnevioNTreeListNodeStringSubItem(this, atomicObject, fieldIndex, dataSourceRendition, dataSourceRendition.controlType == E_UIType.AlnevioUIRichTextBox)
            {
                Text = quarkObject.GetDisplayValue(dataSourceRendition, numberDecimalFormatting),
                allowTextWrap = atomicObject.allowTextWrap
            };
        }

        /// <summary>
        /// Removes and disposes every row; objects no longer point at rows of this tree list.
        /// </summary>
        public void ClearAllNodes()
        {
            foreach (AlnevioNTreeListNode treeListNode in AllTreeNodes().Where(x => x.associatedAtomicObject != null && x.associatedAtomicObject.associatedUIObject == x))
            {
                treeListNode.associatedAtomicObject.associatedUIObject = null;
            }

            // Disposing a root disposes its rows and cells, which leave their objects' update events.
            List<NTreeNode> rootNodes = Nodes.ToList();
            Nodes.Clear();
            rootNodes.ForEach(x => x.Dispose());

            treeListNodeCustomSubItems.Clear();
            selectedTreeListNodes = new List<AlnevioNTreeListNode>();
            selectedObjectType = null;
            notifyTreeListNode = null;
            Invalidate();
        }

        /// <summary>
        /// Every row of the tree, parents before their children.
        /// </summary>
        private IEnumerable<AlnevioNTreeListNode> AllTreeNodes(NTreeNodeCollection treeNodes = null)
        {
            foreach (AlnevioNTreeListNode treeListNode in (treeNodes ?? Nodes).OfType<AlnevioNTreeListNode>())
            {
                yield return treeListNode;
                foreach (AlnevioNTreeListNode childNode in AllTreeNodes(treeListNode.Nodes))
                {
                    yield return childNode;
                }
            }
        }

        public void ConfigureNodeCheckStates(bool checkedNotUnchecked)
        {
            AllTreeNodes().ToList().ForEach(x => x.CheckState = checkedNotUnchecked ? ItemCheckState.Checked : ItemCheckState.Unchecked);
        }

        /// <summary>
        /// Checks the rows whose summary text is listed and unchecks the others.
        /// </summary>
        public void ConfigureNodeCheckStates(List<string> checkedNodeTexts)
        {
            AllTreeNodes().ToList().ForEach(x => x.CheckState = checkedNodeTexts != null && checkedNodeTexts.Contains(x.Text) ? ItemCheckState.Checked : ItemCheckState.Unchecked);
        }

        /// <summary>
        /// Sets the row height of objects of the type (and derived types), now and for rows added later.
        /// </summary>
        public void ConfigureNodeHeightOption(Type objectType, int nodeHeight)
        {
            nodeHeights[objectType] = nodeHeight;
            foreach (AlnevioNTreeListNode treeListNode in AllTreeNodes().Where(x => x.associatedAtomicObject != null && x.associatedAtomicObject.GetType().IsTypeDerivedFromType(objectType)))
            {
                treeListNode.forceHeightOverride = treeListNode.PreferredHeight = nodeHeight;
            }
            Invalidate();
        }

        /// <summary>
        /// Expands the rows at the given depth (0 = roots), with their whole subtrees when expandAll is set.
        /// </summary>
        public void Expand(int nodeLevel, bool expandAll)
        {
            foreach (AlnevioNTreeListNode treeListNode in AllTreeNodes().Where(x => NodeLevel(x) == nodeLevel).ToList())
            {
                if (expandAll)
                {
                    treeListNode.ExpandAll();
                }
                else
                {
                    treeListNode.Expand();
                }
            }
        }

        private static int NodeLevel(NTreeNode treeNode)
        {
            int nodeLevel = 0;
            for (NTreeNode parentNode = treeNode.Parent; parentNode != null; parentNode = parentNode.Parent)
            {
                nodeLevel++;
            }
            return nodeLevel;
        }

        public void UpdateAssociatedImageThreadSafe(AlnevioNTreeListNode treeListNode, Image associatedImage)
        {
            Action imageUpdate = () =>
            {
                treeListNode.Image = associatedImage;
                Invalidate();
            };

            if (InvokeRequired)
            {
                BeginInvoke(imageUpdate);
            }
            else
            {
                imageUpdate();
            }
        }

        public void ResetFocussedSubItems()
        {
            treeListNodeCustomSubItems.ForEach(x => x.focussed = false);
        }

        #endregion

        #region Selection

        public AtomicObject GetSelectedObject()
        {
            return GetSelectedObject<AtomicObject>();
        }

        public T GetSelectedObject<T>() where T : AtomicObject
        {
            return GetSelectedObjects<T>().FirstOrDefault();
        }

        public List<T> GetSelectedObjects<T>() where T : AtomicObject
        {
            return SelectedNodes.OfType<AlnevioNTreeListNode>().Select(x => x.associatedAtomicObject).OfType<T>().ToList();
        }

        public List<T> GetAllObjects<T>() where T : AtomicObject
        {
            return AllTreeNodes().Select(x => x.associatedAtomicObject).OfType<T>().ToList();
        }

        public List<T> GetCheckedObjects<T>() where T : AtomicObject
        {
            return AllTreeNodes().Where(x => x.CheckState == ItemCheckState.Checked).Select(x => x.associatedAtomicObject).OfType<T>().ToList();
        }

        /// <summary>
        /// Selects the row of the object when this tree list shows it.
        /// </summary>
        public void SetSelectedObject(AtomicObject atomicObject)
        {
            AlnevioNTreeListNode treeListNode = atomicObject != null ? atomicObject.associatedTreeListNode() : null;
            if (treeListNode != null && treeListNode.TreeView == this)
            {
                treeListNode.Selected = true;
            }
        }

        private void TreeList_SelectionChanged(object sender, EventArgs e)
        {
            selectedTreeListNodes = SelectedNodes.OfType<AlnevioNTreeListNode>().ToList();
            selectedObjectType = selectedTreeListNodes.Count > 0 && selectedTreeListNodes[0].associatedAtomicObject != null ? selectedTreeListNodes[0].associatedAtomicObject.GetType() : null;
            selectedNodeChangedEvent?.Invoke();
        }

        /// <summary>
        /// The object remembers whether its row is expanded (RestoreTreeStates can use it).
        /// </summary>
        private void NodeExpandedCollapsed(AlnevioNTreeListNode treeListNode, NodeProperyChangedEventHandler nodeEvent)
        {
            if (treeListNode != null)
            {
                if (treeListNode.associatedAtomicObject != null)
                {
                    treeListNode.associatedAtomicObject.ExpandTreeListNode = treeListNode.IsExpanded;
                }
                nodeEvent?.Invoke(treeListNode);
            }
        }

        #endregion

        #region Filters

        /// <summary>
        /// Applies the header search boxes again (and any other column filter), so rows added since
        /// are filtered too.
        /// </summary>
        public void ReapplyAllFilters()
        {
            try
            {
                foreach (AlnevioNTreeListColumn column in Columns.OfType<AlnevioNTreeListColumn>().ToList())
                {
                    if (column.treeListTextFilter != null && column.treeListTextFilter.Text != string.Empty)
                    {
                        column.UpdateColumnFilter();
                    }
                    else if (column.VisibleFilter != null)
                    {
                        column.UpdateVisibleFilter();
                    }
                }

                ColumnFiltersUpdated();
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_APPLYING_COLUMN_FILTERS, associatedException = e });
            }
        }

        public void ClearColumnFilters()
        {
            try
            {
                foreach (AlnevioNTreeListColumn column in Columns.OfType<AlnevioNTreeListColumn>().ToList())
                {
                    column.ClearColumnFilter(false);
                    column.VisibleFilter = null;
                }
                VisibleFilter = null;

                ColumnFiltersUpdated();
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_CLEARING_COLUMN_FILTERS, associatedException = e });
            }
        }

        /// <summary>
        /// Notes whether any filter is set and reports the number of FilterObjectType rows and of
        /// those shown.
        /// </summary>
        public void ColumnFiltersUpdated()
        {
            filterActive = VisibleFilter != null || Columns.Any(x => x.VisibleFilter != null);
            List<AlnevioNTreeListNode> filteredNodes = AllTreeNodes().Where(x => FilterObjectType == null || (x.associatedAtomicObject != null && x.associatedAtomicObject.GetType() == FilterObjectType)).ToList();
            columnFiltersUpdatedEvent?.Invoke(filteredNodes.Count, filteredNodes.Count(x => x.AllParentNodesVisible()));
            Invalidate();
        }

        /// <summary>
        /// Drops the hit states the column filter left on this tree list's objects.
        /// </summary>
        public void ResetColumnFilteredAtomicObjects<F>(F columnFilter) where F : NTreeListColumnFilter
        {
            if (columnFilter != null)
            {
                foreach (AtomicObject atomicObject in GetAllObjects<AtomicObject>())
                {
                    if (columnFilter is AlnevioNTreeListColumnStringFilter)
                    {
                        atomicObject.stringColumnFilterHitState().Remove(columnFilter as AlnevioNTreeListColumnStringFilter);
                    }
                    else if (columnFilter is AlnevioNTreeListColumnNumericFilter)
                    {
                        atomicObject.numericColumnFilterHitState().Remove(columnFilter as AlnevioNTreeListColumnNumericFilter);
                    }
                    else if (columnFilter is AlnevioNTreeListColumnGenericFilter)
                    {
                        atomicObject.genericColumnFilterHitState().Remove(columnFilter as AlnevioNTreeListColumnGenericFilter);
                    }
                }
            }
        }

        /// <summary>
        /// Drops the hit states the name filter left on this tree list's objects.
        /// </summary>
        public void ResetNodeFilteredAtomicObjects<F>(F nodeFilter) where F : NTreeNodeNameFilter
        {
            if (nodeFilter is AlnevioNTreeNodeNameFilter)
            {
                GetAllObjects<AtomicObject>().ForEach(x => x.nodeFilterHitState().Remove(nodeFilter as AlnevioNTreeNodeNameFilter));
            }
        }

        #endregion

        #region Tree state

        /// <summary>
        /// Remembers which rows are expanded and selected (by their path of summary texts, so
        /// rebuilt rows of new objects match) and the sorted column.
        /// </summary>
        public void SaveTreeStates()
        {
            try
            {
                savedNodeStates.Clear();
                savedSelectedNodes.Clear();
                treeViewStateStore.stateStoreDisabled = false;
                treeViewStateStore.SaveTreeState(savedNodeStates, savedSelectedNodes, FlatNodes());
                treeViewStateStore.SaveTreeSortMode();
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_SAVE_TREE_STATE, associatedException = e });
            }
        }

        /// <summary>
        /// Puts back what SaveTreeStates remembered (nothing when two rows shared a path); with
        /// useExpandProperty rows of objects flagged ExpandTreeListNode are expanded too.
        /// </summary>
        public void RestoreTreeStates(bool restoreSortMode = true, bool useExpandProperty = false)
        {
            try
            {
                if (!treeViewStateStore.stateStoreDisabled)
                {
                    treeViewStateStore.RestoreTreeState(FlatNodes(), savedNodeStates, savedSelectedNodes, useExpandProperty);
                }
                else if (useExpandProperty)
                {
                    treeViewStateStore.RestoreTreeState(FlatNodes(), null, null, true);
                }

                if (restoreSortMode)
                {
                    treeViewStateStore.RestoreTreeSortMode();
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_SAVE_TREE_STATE, associatedException = e });
            }
        }

        private NTreeNodeCollection FlatNodes()
        {
            NTreeNodeCollection flatNodes = new NTreeNodeCollection();
            foreach (NTreeNode rootNode in Nodes)
            {
                flatNodes.Add(rootNode);
                foreach (NTreeNode childNode in treeViewStateStore.GetChildren(rootNode))
                {
                    flatNodes.Add(childNode);
                }
            }
            return flatNodes;
        }

        #endregion

        #region Context menu

        /// <summary>
        /// Adds the check/uncheck-all, copy and expand/collapse-all commands asked for;
        /// ProcessCommandMenuClick carries them out.
        /// </summary>
        public void CreateCommonMenuItems(AlnevioNContextMenu contextMenu, bool checkCommands, bool copyCommands, bool expandCommands)
        {
            if (checkCommands)
            {
                contextMenu.CreateCommand(ImageLibrary.checkmarkGreen16, "Check All", true, E_TreeListCommand.checkAll);
                contextMenu.CreateCommand(ImageLibrary.transparent16, "Uncheck All", true, E_TreeListCommand.uncheckAll);
            }
            if (expandCommands)
            {
                contextMenu.CreateCommand(ImageLibrary.expand16, "Expand All", true, E_TreeListCommand.expandAll);
                contextMenu.CreateCommand(ImageLibrary.collapse16, "Collapse All", true, E_TreeListCommand.collapseAll);
            }
            if (copyCommands)
            {
                CreateTextCopyMenuItems(contextMenu);
            }
        }

        public void CreateTextCopyMenuItems(AlnevioNContextMenu contextMenu)
        {
            contextMenu.CreateCommand(ImageLibrary.copy16, "Copy Cell Text", true, E_TreeListCommand.copyCellText, false, true);
            contextMenu.CreateCommand(ImageLibrary.copy16, "Copy Row Text", true, E_TreeListCommand.copyRowText);
        }

        /// <summary>
        /// True when the command was one of the common commands, which is then carried out.
        /// </summary>
        public bool ProcessCommandMenuClick(NCommand command)
        {
            if (!(command.Properties.Tag is E_TreeListCommand))
            {
                return false;
            }

            switch ((E_TreeListCommand)command.Properties.Tag)
            {
                case E_TreeListCommand.checkAll:
                    ConfigureNodeCheckStates(true);
                    break;
                case E_TreeListCommand.uncheckAll:
                    ConfigureNodeCheckStates(false);
                    break;
                case E_TreeListCommand.expandAll:
                    ExpandAll();
                    break;
                case E_TreeListCommand.collapseAll:
                    AllTreeNodes().ToList().ForEach(x => x.Collapse());
                    break;
                default:
                    ProcessCopyCommandMenuClick(command, lastMouseUpLocation);
                    break;
            }
            return true;
        }

        /// <summary>
        /// For a copy command, puts the text of the cell (or, tab separated, of the row's shown
        /// cells) at the location on the clipboard and returns true; other commands return false.
        /// </summary>
        public bool ProcessCopyCommandMenuClick(NCommand command, Point location)
        {
            if (!(command.Properties.Tag is E_TreeListCommand) || ((E_TreeListCommand)command.Properties.Tag != E_TreeListCommand.copyCellText && (E_TreeListCommand)command.Properties.Tag != E_TreeListCommand.copyRowText))
            {
                return false;
            }

            try
            {
                NTreeListNode treeListNode = Nodes.GetNodeForLocation(location) ?? SelectedNodes.FirstOrDefault();
                if (treeListNode != null)
                {
                    string copyText = (E_TreeListCommand)command.Properties.Tag == E_TreeListCommand.copyCellText
                        ? CellText(treeListNode, GetColumnAt(location) ?? Columns.FirstOrDefault())
                        : string.Join("\t", Columns.Where(x => x.Visible).Select(x => CellText(treeListNode, x)));
                    if (copyText != string.Empty)
                    {
                        Clipboard.SetText(copyText);
                    }
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_COPY_TREE_LIST_VIEW_TEXT_CLIPBOARD, associatedException = e });
            }
            return true;
        }

        private static string CellText(NTreeListNode treeListNode, NTreeListColumn column)
        {
            NTreeListNodeSubItem subItem = treeListNode.SubItems.FirstOrDefault(x => x.Column == column);
            if (subItem is NTreeListNodeStringSubItem || subItem is NTreeListNodeDateTimeSubItem)
            {
                return (subItem is NTreeListNodeStringSubItem ? ((NTreeListNodeStringSubItem)subItem).DisplayValue : ((NTreeListNodeDateTimeSubItem)subItem).DisplayValue).ToStringEx();
            }
            return subItem != null && !(subItem.GetValue() is Image) ? subItem.GetValue().ToStringEx() : string.Empty;
        }

        #endregion

        #region Mouse and keys

        protected override void OnMouseDown(MouseEventArgs e)
        {
            notifyTreeListNode = Nodes.GetNodeForLocation(e.Location) as AlnevioNTreeListNode;
            base.OnMouseDown(e);
            OnMouseEvent?.Invoke(e, true);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            notifyTreeListNode = Nodes.GetNodeForLocation(e.Location) as AlnevioNTreeListNode;
            lastMouseUpLocation = e.Location;
            OnMouseEvent?.Invoke(e, false);
            base.OnMouseUp(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            treeListNodeCustomSubItems.ToList().ForEach(x => x.OnKeyEvent(e, false));
            base.OnKeyPress(e);
        }

        /// <summary>
        /// Owner-drawn cells of shown rows get the mouse; each checks its own bounds.
        /// </summary>
        private void RouteMouseEventToCustomSubItems(MouseEventArgs e, bool buttonDownNotUp)
        {
            try
            {
                foreach (AlnevioNTreeListNodeCustomSubItem customSubItem in treeListNodeCustomSubItems.Where(x => x.Owner != null && x.Owner.IsVisible).ToList())
                {
                    customSubItem.OnMouseEvent(e, buttonDownNotUp);
                }
            }
            catch (Exception exception)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_TREE_LIST_MOUSE_MOVE, associatedException = exception });
            }
        }

        #endregion
    }
}
