// Stand-in for Nevron.UI.WinForm.Controls (tree list): NTreeList keeps columns, a tree of nodes
// with sub-items and the selection; it hides nodes its filters reject, sorts with the comparer it
// is given and paints a plain grid (header row, then one row per shown node).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Nevron.GraphicsCore;
using Nevron.UI;

namespace Nevron.UI.WinForm.Controls
{
    using Graphics = System.Drawing.Graphics;

    #region Enums and small types

    public enum ItemCheckState { Unchecked, Checked }
    public enum ItemCheckStyle { Never, ThreeState }
    /// <summary>
    /// The first three modes select one node at a time; the others add to the selection on Ctrl+click.
    /// </summary>
    public enum ItemSelectionMode { Single, SingleItem, SelectWhenEntering, Standard, MultiFull, MultiObjects, MultipleItem, MultipleItems }
    public enum ItemMouseHitCode { None, Click }
    public enum ItemTextProcessMode { Standard, MultiLine }
    public enum TreeListGridLineHStyle { Solid, Dot }
    public enum TreeListGridLineVStyle { Solid, Dot }
    public enum TreeListHeaderSizeMode { Fill, Fit, Left }
    public enum TreeListSortMode { None, Ascending, Descending }
    public enum TreeListColumnPinMode { Unpinned, Left }

    public class ScrollBarEventArgs : EventArgs
    {
        public ScrollBarEventArgs(int value)
        {
            Value = value;
        }

        public int Value { get; private set; }
    }

    public delegate void ScrollBarEventHandler(object sender, ScrollBarEventArgs e);

    public class NTreeListGridInfo
    {
        public NTreeListGridInfo(TreeListGridLineHStyle horizontalStyle, TreeListGridLineVStyle verticalStyle)
        {
            HorizontalStyle = horizontalStyle;
            VerticalStyle = verticalStyle;
        }

        public TreeListGridLineHStyle HorizontalStyle { get; private set; }
        public TreeListGridLineVStyle VerticalStyle { get; private set; }
    }

    public class NTreeListRowHeader
    {
        public TreeListHeaderSizeMode SizeMode { get; set; }
    }

    public static class NLayoutHelper
    {
        public static NRectangle ApplyPadding(NRectangle bounds, NPadding padding)
        {
            return new NRectangle(bounds.X + padding.Left, bounds.Y + padding.Top, bounds.Width - padding.Left - padding.Right, bounds.Height - padding.Top - padding.Bottom);
        }

        internal static TextFormatFlags AlignFlags(ContentAlignment align)
        {
            TextFormatFlags flags = TextFormatFlags.PreserveGraphicsClipping | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;
            if ((align & (ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight)) != 0)
                flags |= TextFormatFlags.VerticalCenter;
            else if ((align & (ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight)) != 0)
                flags |= TextFormatFlags.Bottom;
            if ((align & (ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter)) != 0)
                flags |= TextFormatFlags.HorizontalCenter;
            else if ((align & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0)
                flags |= TextFormatFlags.Right;
            return flags;
        }

        /// <summary>
        /// Text match used by the string and name filters; a missing value counts as empty text.
        /// </summary>
        internal static bool Matches(string value, string text, CommonStringOptions options, bool caseSensitive)
        {
            StringComparison comparison = caseSensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase;
            value = value ?? string.Empty;
            text = text ?? string.Empty;
            switch (options)
            {
                case CommonStringOptions.Equals: return string.Equals(value, text, comparison);
                case CommonStringOptions.NotEquals: return !string.Equals(value, text, comparison);
                case CommonStringOptions.StartsWith: return value.StartsWith(text, comparison);
                case CommonStringOptions.NotStartsWith: return !value.StartsWith(text, comparison);
                case CommonStringOptions.EndsWith: return value.EndsWith(text, comparison);
                case CommonStringOptions.NotEndsWith: return !value.EndsWith(text, comparison);
                case CommonStringOptions.NotContains: return value.IndexOf(text, comparison) < 0;
                default: return value.IndexOf(text, comparison) >= 0;
            }
        }
    }

    #endregion

    #region Paint contexts and renderers

    public class NLightUIPaintContext
    {
        public Graphics Graphics { get; internal set; }
        public NRectangle PaintBounds { get; internal set; }
        public Font Font { get; internal set; }
    }

    public class NVisualState
    {
        public NFillInfo TextFillInfo { get; set; } = new NFillInfo { Color = SystemColors.WindowText };
    }

    public class NTreeListPaintContext : NLightUIPaintContext
    {
        public NTreeList TreeList { get; internal set; }
        public NVisualState VisualState { get; } = new NVisualState();
    }

    /// <summary>
    /// Paints the background of a tree view's body; true means the body background is done.
    /// </summary>
    public class NTreeViewExRenderer
    {
        public virtual bool PaintBody(NTreeViewEx tree, Graphics g, NRectangle bounds)
        {
            return false;
        }
    }

    /// <summary>
    /// Paints the header band, then each column header: background, text, border and sort glyph.
    /// </summary>
    public class NTreeListHeaderRenderer
    {
        public virtual void PaintColumnHeader(NTreeListPaintContext context)
        {
            context.Graphics.FillRectangle(SystemBrushes.Control, context.PaintBounds.ToRectangle());
        }

        public virtual void PaintColumnHeaderItem(NTreeListPaintContext context, NTreeListColumnHeader header)
        {
            Rectangle bounds = context.PaintBounds.ToRectangle();
            context.Graphics.FillRectangle(SystemBrushes.Control, bounds);
            Rectangle textBounds = new Rectangle(bounds.X + 4, bounds.Y, bounds.Width - 20, bounds.Height);
            TextRenderer.DrawText(context.Graphics, header.Text, context.Font, textBounds, SystemColors.ControlText, NLayoutHelper.AlignFlags(ContentAlignment.MiddleLeft));
            context.Graphics.DrawRectangle(SystemPens.ControlDark, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
            PaintSortGlyph(context, header);
        }

        protected virtual void PaintSortGlyph(NTreeListPaintContext context, NTreeListColumnHeader header)
        {
            if (header.Owner.SortMode == TreeListSortMode.None)
                return;
            Rectangle r = header.SortedGlyphRect.ToRectangle();
            int x = r.X + r.Width / 2, y = r.Y + r.Height / 2;
            Point[] glyph = header.Owner.SortMode == TreeListSortMode.Ascending
                ? new[] { new Point(x - 4, y + 2), new Point(x + 4, y + 2), new Point(x, y - 2) }
                : new[] { new Point(x - 4, y - 2), new Point(x + 4, y - 2), new Point(x, y + 2) };
            context.Graphics.FillPolygon(SystemBrushes.ControlDarkDark, glyph);
        }
    }

    #endregion

    #region Nodes

    public class NLightUIItem
    {
        private bool selected;

        public bool Selected
        {
            get { return selected; }
            set
            {
                if (selected != value)
                {
                    selected = value;
                    OnSelectedChanged();
                }
            }
        }

        internal virtual void OnSelectedChanged()
        {
        }
    }

    /// <summary>
    /// Node of a tree view: child nodes, expansion, visibility and a tag.
    /// </summary>
    public class NTreeNode : NLightUIItem, IDisposable
    {
        private bool visible = true;
        private bool expanded;
        private string text = string.Empty;
        internal NTreeViewEx ownerTree;
        /// <summary>
        /// The filter slots (the tree list itself, or a column) whose filter rejected this node.
        /// </summary>
        internal readonly HashSet<object> hiddenBy = new HashSet<object>();

        public NTreeNode()
        {
            Nodes = new NTreeNodeCollection(this, null);
        }

        public NTreeNodeCollection Nodes { get; private set; }
        public NTreeNode Parent { get; internal set; }
        public object Tag { get; set; }
        /// <summary>Icon drawn in the tree column just before the node's content.</summary>
        public Image Image { get; set; }
        public NTooltipInfo TooltipInfo { get; set; }
        public bool IsExpanded { get { return expanded; } }

        public virtual string Text
        {
            get { return text; }
            set { text = value; Changed(); }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; Changed(); }
        }

        public NTreeNode RootParent
        {
            get
            {
                NTreeNode node = this;
                while (node.Parent != null)
                    node = node.Parent;
                return node;
            }
        }

        public NTreeViewEx TreeView
        {
            get { return RootParent.ownerTree; }
        }

        /// <summary>
        /// True when the node is shown: it and its ancestors are visible and its ancestors expanded.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                for (NTreeNode node = this; node != null; node = node.Parent)
                    if (!node.Visible || (node != this && !node.IsExpanded))
                        return false;
                return TreeView != null;
            }
        }

        public void Expand()
        {
            SetExpanded(true);
        }

        public void Collapse()
        {
            SetExpanded(false);
        }

        public void ExpandAll()
        {
            Expand();
            foreach (NTreeNode node in Nodes)
                node.ExpandAll();
        }

        private void SetExpanded(bool value)
        {
            if (expanded != value)
            {
                expanded = value;
                TreeView?.OnNodeExpandedChanged(this);
            }
        }

        protected virtual void OnLabelDoubleClick(EventArgs e)
        {
        }

        internal void RaiseLabelDoubleClick()
        {
            OnLabelDoubleClick(EventArgs.Empty);
        }

        internal void Changed()
        {
            TreeView?.InvalidateTree();
        }

        internal override void OnSelectedChanged()
        {
            TreeView?.OnNodeSelectedChanged(this);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Disposes the child nodes.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            foreach (NTreeNode node in Nodes.ToList())
                node.Dispose();
        }
    }

    /// <summary>
    /// Child nodes of a node or a tree. A collection made with new NTreeNodeCollection() belongs to
    /// nothing and only lists the nodes added to it.
    /// </summary>
    public class NTreeNodeCollection : Collection<NTreeNode>
    {
        private readonly NTreeNode ownerNode;
        private readonly NTreeViewEx ownerTree;

        public NTreeNodeCollection()
        {
        }

        internal NTreeNodeCollection(NTreeNode initOwnerNode, NTreeViewEx initOwnerTree)
        {
            ownerNode = initOwnerNode;
            ownerTree = initOwnerTree;
        }

        private bool Owned
        {
            get { return ownerNode != null || ownerTree != null; }
        }

        protected override void InsertItem(int index, NTreeNode item)
        {
            base.InsertItem(index, item);
            if (Owned)
            {
                item.Parent = ownerNode;
                item.ownerTree = ownerTree;
            }
            Changed();
        }

        protected override void RemoveItem(int index)
        {
            NTreeNode item = this[index];
            base.RemoveItem(index);
            if (Owned)
            {
                item.Parent = null;
                item.ownerTree = null;
            }
            Changed();
        }

        protected override void ClearItems()
        {
            if (Owned)
                foreach (NTreeNode item in this)
                {
                    item.Parent = null;
                    item.ownerTree = null;
                }
            base.ClearItems();
            Changed();
        }

        internal void Sort(IComparer comparer)
        {
            List<NTreeNode> sorted = Items.OrderBy(node => node, Comparer<NTreeNode>.Create((x, y) => comparer.Compare(x, y))).ToList();
            Items.Clear();
            foreach (NTreeNode node in sorted)
                Items.Add(node);
        }

        private void Changed()
        {
            NTreeViewEx tree = ownerTree ?? (ownerNode != null ? ownerNode.TreeView : null);
            tree?.InvalidateTree();
        }
    }

    /// <summary>
    /// Row of a tree list: sub-items (one per column), height, check state and the bounds of its
    /// last layout.
    /// </summary>
    public class NTreeListNode : NTreeNode
    {
        private int preferredHeight = 20;
        private ItemCheckState checkState;

        public NTreeListNode()
        {
            SubItems = new NTreeListNodeSubItemCollection(this);
        }

        public NTreeListNodeSubItemCollection SubItems { get; private set; }
        public NTreeListRowHeader RowHeader { get; } = new NTreeListRowHeader();
        public ItemTextProcessMode TextProcessMode { get; set; }
        public ItemCheckStyle CheckStyle { get; set; }
        public NRectangle ViewBounds { get; internal set; }

        public int PreferredHeight
        {
            get { return preferredHeight; }
            set { preferredHeight = value; Changed(); }
        }

        public ItemCheckState CheckState
        {
            get { return checkState; }
            set
            {
                if (checkState != value)
                {
                    checkState = value;
                    (TreeView as NTreeList)?.OnNodeCheckStateChanged(this);
                }
            }
        }

        public ItemMouseHitCode MouseHitTest(NPoint point)
        {
            return IsVisible && ViewBounds.ToRectangle().Contains(point.X, point.Y) ? ItemMouseHitCode.Click : ItemMouseHitCode.None;
        }

        /// <summary>
        /// Called after the row has been painted.
        /// </summary>
        public virtual void PostPaint(NLightUIPaintContext context)
        {
        }

        /// <summary>
        /// The sub-item shown in the column: the one whose Column it is.
        /// </summary>
        internal NTreeListNodeSubItem SubItemFor(NTreeListColumn column)
        {
            foreach (NTreeListNodeSubItem subItem in SubItems)
                if (subItem.Column == column)
                    return subItem;
            return null;
        }

        internal int Depth
        {
            get
            {
                int depth = 0;
                for (NTreeNode node = Parent; node != null; node = node.Parent)
                    depth++;
                return depth;
            }
        }

        protected override void Dispose(bool disposing)
        {
            foreach (NTreeListNodeSubItem subItem in SubItems.ToList())
                subItem.Dispose();
            base.Dispose(disposing);
        }
    }

    #endregion

    #region Sub-items

    public class NTreeListNodeSubItemCollection : Collection<NTreeListNodeSubItem>
    {
        private readonly NTreeListNode owner;

        internal NTreeListNodeSubItemCollection(NTreeListNode initOwner)
        {
            owner = initOwner;
        }

        protected override void InsertItem(int index, NTreeListNodeSubItem item)
        {
            base.InsertItem(index, item);
            item.Owner = owner;
            owner.Changed();
        }
    }

    /// <summary>
    /// Cell of a row. Its column is the one set in Column, or else the column at its own position
    /// in the row's SubItems. PostPaint draws the cell; this base draws nothing.
    /// </summary>
    public class NTreeListNodeSubItem : IDisposable
    {
        private NTreeListColumn column;

        public NTreeListNode Owner { get; internal set; }
        public NRectangle ViewBounds { get; internal set; }

        public NTreeListColumn Column
        {
            get
            {
                if (column != null || Owner == null)
                    return column;
                NTreeList treeList = Owner.TreeView as NTreeList;
                int index = Owner.SubItems.IndexOf(this);
                return treeList != null && index < treeList.Columns.Count ? treeList.Columns[index] : null;
            }
            set { column = value; }
        }

        public virtual object GetValue()
        {
            return null;
        }

        public virtual void PostPaint(NTreeListPaintContext context)
        {
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        internal void Changed()
        {
            Owner?.Changed();
        }
    }

    /// <summary>
    /// Cell showing DisplayValue as text, aligned as its column's ContentAlign says.
    /// </summary>
    public class NTreeListNodeTextSubItemBase : NTreeListNodeSubItem
    {
        public Font Font { get; set; }
        public NFillInfo TextFillInfo { get; set; }
        public NPadding Padding { get; set; } = new NPadding(3, 2, 3, 2);
        public TextRenderingHint RenderingHint { get; set; } = TextRenderingHint.SystemDefault;

        public virtual string DisplayValue
        {
            get { return null; }
        }

        public void PaintNullValueString(NTreeListPaintContext context)
        {
        }

        public override void PostPaint(NTreeListPaintContext context)
        {
            string text = DisplayValue;
            if (text == null)
            {
                PaintNullValueString(context);
                return;
            }
            NFillInfo fill = TextFillInfo ?? context.VisualState.TextFillInfo;
            Color colour = Owner != null && Owner.Selected ? SystemColors.HighlightText : fill.Color;
            Rectangle bounds = NLayoutHelper.ApplyPadding(context.TreeList.GetSubItemRect(this), Padding).ToRectangle();
            ContentAlignment align = Column != null ? Column.ContentAlign : ContentAlignment.MiddleLeft;
            TextRenderer.DrawText(context.Graphics, text, Font ?? context.Font, bounds, colour, NLayoutHelper.AlignFlags(align));
        }
    }

    public class NTreeListNodeStringSubItem : NTreeListNodeTextSubItemBase
    {
        private string text;

        public string Text
        {
            get { return text; }
            set { text = value; Changed(); }
        }

        public override string DisplayValue
        {
            get { return text; }
        }

        public override object GetValue()
        {
            return text;
        }
    }

    public class NTreeListNodeDateTimeSubItem : NTreeListNodeTextSubItemBase
    {
        private DateTime value;

        public DateTime Value
        {
            get { return value; }
            set { this.value = value; Changed(); }
        }

        public string FormatString { get; set; } = "d";

        public override string DisplayValue
        {
            get { return value.ToString(FormatString, CultureInfo.CurrentCulture); }
        }

        public override object GetValue()
        {
            return value;
        }
    }

    /// <summary>
    /// Cell showing a check box for Value.
    /// </summary>
    public class NTreeListNodeBooleanSubItem : NTreeListNodeSubItem
    {
        private bool value;

        public bool Value
        {
            get { return value; }
            set { this.value = value; Changed(); }
        }

        public override object GetValue()
        {
            return value;
        }

        public override void PostPaint(NTreeListPaintContext context)
        {
            Rectangle bounds = ViewBounds.ToRectangle();
            ControlPaint.DrawCheckBox(context.Graphics, bounds.X + (bounds.Width - 13) / 2, bounds.Y + (bounds.Height - 13) / 2, 13, 13, value ? ButtonState.Checked : ButtonState.Normal);
        }
    }

    /// <summary>
    /// Cell showing Image, centred.
    /// </summary>
    public class NTreeListNodeImageSubItem : NTreeListNodeSubItem
    {
        private Image image;

        public Image Image
        {
            get { return image; }
            set { image = value; Changed(); }
        }

        public override object GetValue()
        {
            return image;
        }

        public override void PostPaint(NTreeListPaintContext context)
        {
            if (image == null)
                return;
            Rectangle bounds = ViewBounds.ToRectangle();
            context.Graphics.DrawImage(image, bounds.X + (bounds.Width - image.Width) / 2, bounds.Y + (bounds.Height - image.Height) / 2, image.Width, image.Height);
        }
    }

    #endregion

    #region Columns, filters and comparers

    public class NTreeListColumnHeader
    {
        internal NTreeListColumnHeader(NTreeListColumn owner)
        {
            Owner = owner;
        }

        public NTreeListColumn Owner { get; private set; }
        public string Text { get; set; } = string.Empty;
        public object Tag { get; set; }
        public TreeListHeaderSizeMode SizeMode { get; set; }
        public bool Selectable { get; set; } = true;
        public bool MouseInteractive { get; set; } = true;
        public NRectangle ViewBounds { get; internal set; }

        public NRectangle SortedGlyphRect
        {
            get { return new NRectangle(ViewBounds.X + ViewBounds.Width - 16, ViewBounds.Y, 16, ViewBounds.Height); }
        }
    }

    /// <summary>
    /// Column of a tree list. Setting VisibleFilter (or calling UpdateVisibleFilter) runs the
    /// filter over every node's sub-item of this column; Comparer is used by NTreeList.SortColumn.
    /// </summary>
    public class NTreeListColumn : IDisposable
    {
        private NTreeListColumnFilter visibleFilter;
        private int width = 100;
        internal NTreeList treeList;

        public NTreeListColumn()
        {
            Header = new NTreeListColumnHeader(this);
        }

        public NTreeListColumnHeader Header { get; private set; }
        public string Name { get; set; }
        public int MinimumWidth { get; set; } = 10;
        public bool AutoSizable { get; set; } = true;
        public bool Sortable { get; set; } = true;
        public bool Visible { get; set; } = true;
        public TreeListColumnPinMode PinMode { get; set; }
        public TreeListSortMode SortMode { get; set; }
        public ContentAlignment ContentAlign { get; set; } = ContentAlignment.MiddleLeft;
        public NTreeListComparer Comparer { get; set; }

        public int Index
        {
            get { return treeList != null ? treeList.Columns.IndexOf(this) : -1; }
        }

        public int Width
        {
            get { return width; }
            set { width = Math.Max(value, MinimumWidth); treeList?.InvalidateTree(); }
        }

        public NTreeListColumnFilter VisibleFilter
        {
            get { return visibleFilter; }
            set
            {
                if (visibleFilter != value)
                {
                    visibleFilter = value;
                    UpdateVisibleFilter();
                }
            }
        }

        public void UpdateVisibleFilter()
        {
            NTreeListColumnFilter filter = visibleFilter;
            treeList?.ApplyFilter(this, filter == null ? (Func<NTreeListNode, bool>)null : node => filter.Passes(node.SubItemFor(this)));
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }

    public class NTreeListColumnCollection : Collection<NTreeListColumn>
    {
        private readonly NTreeList owner;

        internal NTreeListColumnCollection(NTreeList initOwner)
        {
            owner = initOwner;
        }

        protected override void InsertItem(int index, NTreeListColumn item)
        {
            base.InsertItem(index, item);
            item.treeList = owner;
            owner.InvalidateTree();
        }

        protected override void RemoveItem(int index)
        {
            Release(this[index]);
            base.RemoveItem(index);
            owner.InvalidateTree();
        }

        protected override void ClearItems()
        {
            foreach (NTreeListColumn column in this.ToList())
                Release(column);
            base.ClearItems();
            owner.InvalidateTree();
        }

        /// <summary>
        /// A column leaving the list no longer hides nodes.
        /// </summary>
        private void Release(NTreeListColumn column)
        {
            owner.ApplyFilter(column, null);
            column.treeList = null;
        }
    }

    /// <summary>
    /// Filter of a column's sub-items: FilterCore returns true to keep the row.
    /// </summary>
    public class NTreeListColumnFilter
    {
        protected virtual bool FilterCore(NTreeListNodeSubItem subItem)
        {
            return true;
        }

        internal bool Passes(NTreeListNodeSubItem subItem)
        {
            return FilterCore(subItem);
        }
    }

    public class NTreeListColumnStringFilter : NTreeListColumnFilter
    {
        public NTreeListColumnStringFilter(string text, bool caseSensitive, CommonStringOptions options)
        {
            Text = text;
            CaseSensitive = caseSensitive;
            Options = options;
        }

        public string Text { get; set; }
        public bool CaseSensitive { get; set; }
        public CommonStringOptions Options { get; set; }

        protected override bool FilterCore(NTreeListNodeSubItem subItem)
        {
            object value = subItem != null ? subItem.GetValue() : null;
            return NLayoutHelper.Matches(Convert.ToString(value, CultureInfo.CurrentCulture), Text, Options, CaseSensitive);
        }
    }

    /// <summary>
    /// Keeps rows whose value reads as a number meeting the option; Between excludes both bounds.
    /// </summary>
    public class NTreeListColumnNumericFilter : NTreeListColumnFilter
    {
        public NTreeListColumnNumericFilter(decimal primaryValue, decimal secondaryValue, CommonNumericOptions options)
        {
            PrimaryValue = primaryValue;
            SecondaryValue = secondaryValue;
            Options = options;
        }

        public decimal PrimaryValue { get; set; }
        public decimal SecondaryValue { get; set; }
        public CommonNumericOptions Options { get; set; }

        protected override bool FilterCore(NTreeListNodeSubItem subItem)
        {
            decimal value;
            if (subItem == null || !decimal.TryParse(Convert.ToString(subItem.GetValue(), CultureInfo.CurrentCulture), NumberStyles.Any, CultureInfo.CurrentCulture, out value))
                return false;
            switch (Options)
            {
                case CommonNumericOptions.Equals: return value == PrimaryValue;
                case CommonNumericOptions.NotEqual: return value != PrimaryValue;
                case CommonNumericOptions.LessThan: return value < PrimaryValue;
                case CommonNumericOptions.GreaterThan: return value > PrimaryValue;
                case CommonNumericOptions.Between: return value > PrimaryValue && value < SecondaryValue;
                case CommonNumericOptions.GreaterThanEqual: return value >= PrimaryValue;
                default: return value <= PrimaryValue;
            }
        }
    }

    /// <summary>
    /// Filter on node text, set as NTreeList.VisibleFilter: FilterCore returns true to keep the node.
    /// </summary>
    public class NTreeNodeNameFilter
    {
        public NTreeNodeNameFilter(string text, CommonStringOptions options, bool caseSensitive)
        {
            Text = text;
            Options = options;
            CaseSensitive = caseSensitive;
        }

        public string Text { get; set; }
        public CommonStringOptions Options { get; set; }
        public bool CaseSensitive { get; set; }

        protected virtual bool FilterCore(NTreeNode node)
        {
            return NLayoutHelper.Matches(node != null ? node.Text : null, Text, Options, CaseSensitive);
        }

        internal bool Passes(NTreeNode node)
        {
            return FilterCore(node);
        }
    }

    /// <summary>
    /// Orders nodes by their text.
    /// </summary>
    public class NLightUIItemComparer : IComparer
    {
        public virtual int Compare(object x, object y)
        {
            return string.Compare((x as NTreeNode)?.Text, (y as NTreeNode)?.Text, StringComparison.CurrentCulture);
        }
    }

    /// <summary>
    /// Orders rows by the values of Column's sub-items (numbers and dates by value, the rest as
    /// text, missing values first), reversed when Ascending is false.
    /// </summary>
    public class NTreeListComparer : NLightUIItemComparer
    {
        public bool Ascending { get; set; } = true;
        public NTreeListColumn Column { get; set; }

        public override int Compare(object x, object y)
        {
            object a = ValueOf(x), b = ValueOf(y);
            int result;
            if (a == null || b == null)
                result = (a == null ? 0 : 1) - (b == null ? 0 : 1);
            else if (a.GetType() == b.GetType() && a is IComparable)
                result = ((IComparable)a).CompareTo(b);
            else
                result = string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
            return Ascending ? result : -result;
        }

        private object ValueOf(object node)
        {
            NTreeListNode row = node as NTreeListNode;
            NTreeListNodeSubItem subItem = row != null && Column != null ? row.SubItemFor(Column) : null;
            return subItem != null ? subItem.GetValue() : null;
        }
    }

    #endregion

    #region Tree view and tree list

    /// <summary>
    /// Control holding a tree of nodes.
    /// </summary>
    public class NTreeViewEx : Control
    {
        public NTreeViewEx()
        {
            Nodes = new NTreeNodeCollection(null, this);
        }

        public NTreeNodeCollection Nodes { get; private set; }
        public NTreeViewExRenderer Renderer { get; set; }

        /// <summary>
        /// While false, changes to nodes do not repaint the control.
        /// </summary>
        public bool InvalidateEnabled { get; set; } = true;

        internal void InvalidateTree()
        {
            if (!InvalidateEnabled || !IsHandleCreated)
                return;
            if (InvokeRequired)
                BeginInvoke(new Action(Invalidate));
            else
                Invalidate();
        }

        internal virtual void OnNodeSelectedChanged(NTreeNode node)
        {
            InvalidateTree();
        }

        internal virtual void OnNodeExpandedChanged(NTreeNode node)
        {
            InvalidateTree();
        }
    }

    /// <summary>
    /// Grid of rows (nodes) and columns. Node visibility: each filter slot (the tree's VisibleFilter,
    /// each column's VisibleFilter) keeps its last verdict per node, and a node is Visible while no
    /// slot rejects it. Nodes added later are visible until a filter is applied again.
    /// </summary>
    public class NTreeList : NTreeViewEx
    {
        private const int Indent = 16;
        private readonly VScrollBar verticalScrollBar = new VScrollBar { Visible = false, Dock = DockStyle.Right };
        private readonly HScrollBar horizontalScrollBar = new HScrollBar { Visible = false, Dock = DockStyle.Bottom };
        private readonly List<NTreeListNode> shownRows = new List<NTreeListNode>();
        private NTreeNodeNameFilter visibleFilter;
        private bool updatingSelection;

        public NTreeList()
        {
            Columns = new NTreeListColumnCollection(this);
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
            verticalScrollBar.ValueChanged += ScrollBarValueChanged;
            horizontalScrollBar.ValueChanged += ScrollBarValueChanged;
            Controls.Add(verticalScrollBar);
            Controls.Add(horizontalScrollBar);
        }

        #region Properties and events

        public NTreeListColumnCollection Columns { get; private set; }
        public ItemSelectionMode SelectionMode { get; set; }
        public NTreeListGridInfo GridInfo { get; set; }
        public NTreeListColumn PinnedColumn { get; set; }
        public NTreeListHeaderRenderer HeaderRenderer { get; set; } = new NTreeListHeaderRenderer();
        public int HeaderHeight { get; set; } = 24;

        public IEnumerable<NTreeListNode> SelectedNodes
        {
            get { return AllNodes(Nodes).Where(node => node.Selected).ToList(); }
        }

        /// <summary>
        /// Setting a different filter runs it over every node; null shows what it hid.
        /// </summary>
        public NTreeNodeNameFilter VisibleFilter
        {
            get { return visibleFilter; }
            set
            {
                if (visibleFilter != value)
                {
                    NTreeNodeNameFilter filter = visibleFilter = value;
                    ApplyFilter(this, filter == null ? (Func<NTreeListNode, bool>)null : node => filter.Passes(node));
                }
            }
        }

        /// <summary>Raised when nodes are selected or deselected.</summary>
        public event EventHandler SelectionChanged;
        /// <summary>Raised with the node as sender.</summary>
        public event EventHandler NodeExpanded;
        /// <summary>Raised with the node as sender.</summary>
        public event EventHandler NodeCollapsed;
        /// <summary>Raised with the node as sender.</summary>
        public event EventHandler NodeCheckStateChanged;
        public event ScrollBarEventHandler Scroll;

        #endregion

        #region Operations

        public void ExpandAll()
        {
            foreach (NTreeNode node in Nodes)
                node.ExpandAll();
        }

        /// <summary>
        /// Sorts the nodes of every level with the column's Comparer (or a value comparer) and
        /// marks the column as the sorted one; None only clears the mark.
        /// </summary>
        public void SortColumn(NTreeListColumn column, TreeListSortMode sortMode)
        {
            foreach (NTreeListColumn other in Columns)
                other.SortMode = TreeListSortMode.None;
            column.SortMode = sortMode;
            if (sortMode != TreeListSortMode.None)
            {
                NTreeListComparer comparer = column.Comparer ?? new NTreeListComparer();
                comparer.Column = column;
                comparer.Ascending = sortMode == TreeListSortMode.Ascending;
                SortNodes(Nodes, comparer);
            }
            InvalidateTree();
        }

        private static void SortNodes(NTreeNodeCollection nodes, IComparer comparer)
        {
            nodes.Sort(comparer);
            foreach (NTreeNode node in nodes)
                SortNodes(node.Nodes, comparer);
        }

        /// <summary>
        /// Widens or narrows the column to its header text and the widest shown cell value.
        /// </summary>
        public void BestFit(NTreeListColumn column)
        {
            int width = TextRenderer.MeasureText(column.Header.Text, Font).Width + 24;
            foreach (NTreeListNode node in AllNodes(Nodes).Where(node => node.IsVisible))
            {
                NTreeListNodeSubItem subItem = node.SubItemFor(column);
                string text = subItem is NTreeListNodeTextSubItemBase ? ((NTreeListNodeTextSubItemBase)subItem).DisplayValue : subItem != null ? Convert.ToString(subItem.GetValue()) : column.Index == 0 ? node.Text : null;
                int indent = column == TreeColumn ? TreeIndent(node) : 0;
                width = Math.Max(width, TextRenderer.MeasureText(text ?? string.Empty, Font).Width + 10 + indent);
            }
            column.Width = width;
        }

        /// <summary>
        /// The column header under the point, or null.
        /// </summary>
        public object HeaderHitTest(NPoint point)
        {
            LayoutItems();
            return Columns.Where(column => column.Visible).Select(column => column.Header).FirstOrDefault(header => header.ViewBounds.ToRectangle().Contains(point.X, point.Y));
        }

        public NRectangle GetSubItemRect(NTreeListNodeSubItem subItem)
        {
            return subItem.ViewBounds;
        }

        /// <summary>
        /// Records the verdict of one filter slot for every node (null removes the slot's verdicts)
        /// and sets each node's Visible to "no slot rejects it".
        /// </summary>
        internal void ApplyFilter(object slot, Func<NTreeListNode, bool> passes)
        {
            foreach (NTreeListNode node in AllNodes(Nodes).ToList())
            {
                if (passes == null || passes(node))
                    node.hiddenBy.Remove(slot);
                else
                    node.hiddenBy.Add(slot);
                node.Visible = node.hiddenBy.Count == 0;
            }
            InvalidateTree();
        }

        internal static IEnumerable<NTreeListNode> AllNodes(NTreeNodeCollection nodes)
        {
            foreach (NTreeListNode node in nodes.OfType<NTreeListNode>())
            {
                yield return node;
                foreach (NTreeListNode child in AllNodes(node.Nodes))
                    yield return child;
            }
        }

        #endregion

        #region Selection, expansion and check events

        internal override void OnNodeSelectedChanged(NTreeNode node)
        {
            if (updatingSelection)
                return;
            if (node.Selected && SelectionMode <= ItemSelectionMode.SelectWhenEntering)
                ClearSelection(node);
            base.OnNodeSelectedChanged(node);
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Deselects every node but keep without raising events; true if any was deselected.
        /// </summary>
        private bool ClearSelection(NTreeNode keep)
        {
            bool changed = false;
            updatingSelection = true;
            foreach (NTreeListNode node in AllNodes(Nodes).Where(node => node.Selected && node != keep))
            {
                node.Selected = false;
                changed = true;
            }
            updatingSelection = false;
            return changed;
        }

        internal override void OnNodeExpandedChanged(NTreeNode node)
        {
            base.OnNodeExpandedChanged(node);
            (node.IsExpanded ? NodeExpanded : NodeCollapsed)?.Invoke(node, EventArgs.Empty);
        }

        internal void OnNodeCheckStateChanged(NTreeListNode node)
        {
            InvalidateTree();
            NodeCheckStateChanged?.Invoke(node, EventArgs.Empty);
        }

        #endregion

        #region Layout

        private NTreeListColumn TreeColumn
        {
            get { return Columns.FirstOrDefault(column => column.Visible); }
        }

        /// <summary>
        /// Room before the tree column's content: depth, expand glyph and check box.
        /// </summary>
        private int TreeIndent(NTreeListNode node)
        {
            bool nested = Nodes.Any(root => root.Nodes.Count > 0);
            return node.Depth * Indent + (nested ? Indent : 0) + PrefixWidth(node);
        }

        /// <summary>
        /// Room of the check box and the icon, which sit in that order just before the content.
        /// </summary>
        private static int PrefixWidth(NTreeListNode node)
        {
            return (node.CheckStyle != ItemCheckStyle.Never ? Indent : 0) + (node.Image != null ? Indent : 0);
        }

        private Rectangle BodyBounds
        {
            get
            {
                return new Rectangle(0, 0, ClientSize.Width - (verticalScrollBar.Visible ? verticalScrollBar.Width : 0), ClientSize.Height - (horizontalScrollBar.Visible ? horizontalScrollBar.Height : 0));
            }
        }

        private static void CollectRows(NTreeNodeCollection nodes, List<NTreeListNode> rows)
        {
            foreach (NTreeListNode node in nodes.OfType<NTreeListNode>().Where(node => node.Visible))
            {
                rows.Add(node);
                if (node.IsExpanded)
                    CollectRows(node.Nodes, rows);
            }
        }

        /// <summary>
        /// Sets the scroll bars and the view bounds of the headers, shown rows and their cells.
        /// </summary>
        private void LayoutItems()
        {
            foreach (NTreeListNode node in AllNodes(Nodes))
                node.ViewBounds = new NRectangle();
            shownRows.Clear();
            CollectRows(Nodes, shownRows);
            List<NTreeListColumn> columns = Columns.Where(column => column.Visible).ToList();
            int totalWidth = columns.Sum(column => column.Width);
            int totalHeight = shownRows.Sum(node => node.PreferredHeight);

            bool needVertical = totalHeight > ClientSize.Height - HeaderHeight;
            bool needHorizontal = totalWidth > ClientSize.Width - (needVertical ? verticalScrollBar.Width : 0);
            needVertical |= needHorizontal && totalHeight > ClientSize.Height - HeaderHeight - horizontalScrollBar.Height;
            SetScrollBar(verticalScrollBar, needVertical, totalHeight, ClientSize.Height - HeaderHeight - (needHorizontal ? horizontalScrollBar.Height : 0));
            SetScrollBar(horizontalScrollBar, needHorizontal, totalWidth, ClientSize.Width - (needVertical ? verticalScrollBar.Width : 0));

            int left = -(needHorizontal ? horizontalScrollBar.Value : 0);
            int x = left;
            foreach (NTreeListColumn column in columns)
            {
                column.Header.ViewBounds = new NRectangle(x, 0, column.Width, HeaderHeight);
                x += column.Width;
            }

            int y = HeaderHeight - (needVertical ? verticalScrollBar.Value : 0);
            foreach (NTreeListNode node in shownRows)
            {
                node.ViewBounds = new NRectangle(left, y, totalWidth, node.PreferredHeight);
                foreach (NTreeListColumn column in columns)
                {
                    NTreeListNodeSubItem subItem = node.SubItemFor(column);
                    if (subItem != null)
                        subItem.ViewBounds = CellBounds(node, column);
                }
                y += node.PreferredHeight;
            }
        }

        private static void SetScrollBar(ScrollBar scrollBar, bool needed, int total, int page)
        {
            scrollBar.Visible = needed;
            if (!needed)
            {
                scrollBar.Value = 0;
                return;
            }
            scrollBar.Maximum = Math.Max(0, total);
            scrollBar.LargeChange = Math.Max(1, page);
            scrollBar.SmallChange = 20;
            scrollBar.Value = Math.Max(0, Math.Min(scrollBar.Value, total - page + 1));
        }

        private NRectangle CellBounds(NTreeListNode node, NTreeListColumn column)
        {
            NRectangle header = column.Header.ViewBounds;
            int indent = column == TreeColumn ? Math.Min(TreeIndent(node), header.Width) : 0;
            return new NRectangle(header.X + indent, node.ViewBounds.Y, header.Width - indent, node.ViewBounds.Height);
        }

        private void ScrollBarValueChanged(object sender, EventArgs e)
        {
            Invalidate();
            Scroll?.Invoke(this, new ScrollBarEventArgs(((ScrollBar)sender).Value));
        }

        #endregion

        #region Painting

        protected override void OnPaint(PaintEventArgs e)
        {
            LayoutItems();
            Graphics g = e.Graphics;
            Rectangle body = BodyBounds;
            using (Brush background = new SolidBrush(BackColor))
                g.FillRectangle(background, body);
            Renderer?.PaintBody(this, g, new NRectangle(body));

            NTreeListPaintContext context = new NTreeListPaintContext { TreeList = this, Graphics = g, Font = Font };
            Rectangle rowsArea = Rectangle.FromLTRB(body.Left, body.Top + HeaderHeight, body.Right, body.Bottom);
            List<NTreeListColumn> columns = Columns.Where(column => column.Visible).ToList();
            using (Pen gridPen = new Pen(Color.FromArgb(220, 220, 220)))
            {
                if (GridInfo != null && GridInfo.HorizontalStyle == TreeListGridLineHStyle.Dot)
                    gridPen.DashStyle = DashStyle.Dot;
                foreach (NTreeListNode node in shownRows)
                {
                    Rectangle row = node.ViewBounds.ToRectangle();
                    if (!row.IntersectsWith(rowsArea))
                        continue;
                    g.SetClip(rowsArea);
                    if (node.Selected)
                        g.FillRectangle(SystemBrushes.Highlight, row);
                    foreach (NTreeListColumn column in columns)
                        PaintCell(context, node, column, rowsArea);
                    g.SetClip(rowsArea);
                    g.DrawLine(gridPen, row.Left, row.Bottom - 1, row.Right, row.Bottom - 1);
                    context.PaintBounds = node.ViewBounds;
                    node.PostPaint(context);
                }
                g.SetClip(rowsArea);
                foreach (NTreeListColumn column in columns)
                    g.DrawLine(gridPen, column.Header.ViewBounds.X + column.Width - 1, rowsArea.Top, column.Header.ViewBounds.X + column.Width - 1, rowsArea.Bottom);
            }

            Rectangle headerBand = new Rectangle(body.X, body.Y, body.Width, HeaderHeight);
            g.SetClip(headerBand);
            context.PaintBounds = new NRectangle(headerBand);
            HeaderRenderer.PaintColumnHeader(context);
            foreach (NTreeListColumn column in columns)
            {
                context.PaintBounds = column.Header.ViewBounds;
                HeaderRenderer.PaintColumnHeaderItem(context, column.Header);
            }
            g.ResetClip();
            base.OnPaint(e);
        }

        /// <summary>
        /// The tree column gets the expand glyph and check box; a cell shows its sub-item, or the
        /// node text in the first column when there is none.
        /// </summary>
        private void PaintCell(NTreeListPaintContext context, NTreeListNode node, NTreeListColumn column, Rectangle rowsArea)
        {
            Graphics g = context.Graphics;
            NRectangle cell = CellBounds(node, column);
            NRectangle header = column.Header.ViewBounds;
            Rectangle clip = Rectangle.FromLTRB(Math.Max(header.X, rowsArea.Left), Math.Max(cell.Y, rowsArea.Top), Math.Min(header.X + header.Width, rowsArea.Right), Math.Min(cell.Y + cell.Height, rowsArea.Bottom));
            if (clip.Width <= 0 || clip.Height <= 0)
                return;
            g.SetClip(clip);
            if (column == TreeColumn)
            {
                int glyphX = cell.X - Indent - PrefixWidth(node);
                int middle = cell.Y + cell.Height / 2;
                if (node.Nodes.Count > 0)
                {
                    g.DrawRectangle(SystemPens.ControlDark, glyphX + 3, middle - 4, 8, 8);
                    g.DrawLine(SystemPens.ControlText, glyphX + 5, middle, glyphX + 9, middle);
                    if (!node.IsExpanded)
                        g.DrawLine(SystemPens.ControlText, glyphX + 7, middle - 2, glyphX + 7, middle + 2);
                }
                if (node.CheckStyle != ItemCheckStyle.Never)
                    ControlPaint.DrawCheckBox(g, cell.X - PrefixWidth(node) + 1, middle - 6, 13, 13, node.CheckState == ItemCheckState.Checked ? ButtonState.Checked : ButtonState.Normal);
                if (node.Image != null)
                    g.DrawImage(node.Image, cell.X - Indent, middle - 8, 16, 16);
            }
            context.PaintBounds = cell;
            NTreeListNodeSubItem subItem = node.SubItemFor(column);
            if (subItem != null)
                subItem.PostPaint(context);
            else if (column.Index == 0)
            {
                string text = node.TextProcessMode == ItemTextProcessMode.MultiLine ? (node.Text ?? string.Empty).Replace("<br/>", "\n") : node.Text;
                Rectangle textBounds = new Rectangle(cell.X + 3, cell.Y, cell.Width - 6, cell.Height);
                TextRenderer.DrawText(g, text, Font, textBounds, node.Selected ? SystemColors.HighlightText : ForeColor, NLayoutHelper.AlignFlags(column.ContentAlign));
            }
        }

        #endregion

        #region Mouse

        /// <summary>
        /// A click on a sortable column header sorts by it; on a row it toggles the expand glyph
        /// or check box under the mouse, or else selects the row (Ctrl adds in multi-select modes).
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            LayoutItems();
            NTreeListColumnHeader header = e.Y < HeaderHeight ? HeaderHitTest(new NPoint(e.Location)) as NTreeListColumnHeader : null;
            NTreeListNode node = e.Y < HeaderHeight ? null : shownRows.FirstOrDefault(row => row.ViewBounds.ToRectangle().Contains(e.Location));
            if (header != null && e.Button == MouseButtons.Left && header.Owner.Sortable)
                SortColumn(header.Owner, header.Owner.SortMode == TreeListSortMode.Ascending ? TreeListSortMode.Descending : TreeListSortMode.Ascending);
            else if (node != null)
            {
                int contentX = TreeColumn != null ? CellBounds(node, TreeColumn).X : 0;
                bool onCheckBox = node.CheckStyle != ItemCheckStyle.Never && e.X >= contentX - PrefixWidth(node) && e.X < contentX - PrefixWidth(node) + Indent;
                int glyphX = contentX - Indent - PrefixWidth(node);
                if (node.Nodes.Count > 0 && e.X >= glyphX && e.X < glyphX + Indent)
                {
                    if (node.IsExpanded)
                        node.Collapse();
                    else
                        node.Expand();
                }
                else if (onCheckBox && e.Button == MouseButtons.Left)
                    node.CheckState = node.CheckState == ItemCheckState.Checked ? ItemCheckState.Unchecked : ItemCheckState.Checked;
                else if (SelectionMode > ItemSelectionMode.SelectWhenEntering && (ModifierKeys & Keys.Control) != 0)
                    node.Selected = !node.Selected;
                else
                {
                    // A right click on a selected row keeps the selection for its context menu.
                    bool cleared = (e.Button == MouseButtons.Left || !node.Selected) && ClearSelection(node);
                    if (!node.Selected)
                        node.Selected = true;
                    else if (cleared)
                        SelectionChanged?.Invoke(this, EventArgs.Empty);
                }
            }
            if (!ContainsFocus)
                Focus();
            base.OnMouseDown(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            NTreeListNode node = shownRows.FirstOrDefault(row => row.ViewBounds.ToRectangle().Contains(e.Location));
            node?.RaiseLabelDoubleClick();
            base.OnMouseDoubleClick(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (verticalScrollBar.Visible)
            {
                int maximum = verticalScrollBar.Maximum - verticalScrollBar.LargeChange + 1;
                verticalScrollBar.Value = Math.Max(0, Math.Min(maximum, verticalScrollBar.Value - e.Delta / 120 * 3 * verticalScrollBar.SmallChange));
            }
            base.OnMouseWheel(e);
        }

        #endregion
    }

    #endregion
}
