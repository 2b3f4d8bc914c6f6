using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Alnevio.Platform.Core;

namespace Alnevio.Platform.WinUI
{
	public class AlnevioNTreeListColumn : NTreeListColumn
	{
        private AlnevioTreeList ownerTreeList;

        internal AlnevioTreeListTextFilter treeListTextFilter;
        internal NTreeListComparer alternateTreeListComparer;

        internal List<string> columnHeaderAttributes;

        private E_FilterTypeButtonState filterTypeButtonState;
        internal E_FilterTypeButtonState FilterTypeButtonState
        {
            get { return this.filterTypeButtonState; }
            set
            {
                if (this.filterTypeButtonState != value)
                {
                    this.filterTypeButtonState = value;

                    this.ownerTreeList.Invalidate(base.Header.ViewBounds.ToRectangle());
                }
            }
        }

        private Type _selectedObjectType;
        internal Type selectedObjectType
        {
            get { return this._selectedObjectType; }
            set
            {
                if (this._selectedObjectType != value)
                {
                    this.ClearColumnFilter(true);
                }

                this._selectedObjectType = value;
            }
        }

        private AlnevioUIElements.E_UIType? _associatedControlDataType;
        internal AlnevioUIElements.E_UIType? associatedControlDataType
        {
            get { return this._associatedControlDataType; }
            set { _associatedControlDataType = value; }
        }

        public AlnevioNTreeListColumn(AlnevioTreeList initOwnerTreeList, List<Type> supportedSearchObjectTypes, List<string> initColumnHeaderAttributes, bool showFilters = true, bool mainNodeColumnUsingTextNotSubItem = false)
        {
            this.AutoSizable = false;
            this.Header.SizeMode = TreeListHeaderSizeMode.Fill;
            this.Header.Selectable = false;
            this.Header.MouseInteractive = false;
            this.Sortable = false;

            this.ownerTreeList = initOwnerTreeList;
            this.columnHeaderAttributes = initColumnHeaderAttributes;

            if (showFilters)
            {
                this.treeListTextFilter = new AlnevioTreeListTextFilter(this, this.ownerTreeList, supportedSearchObjectTypes, mainNodeColumnUsingTextNotSubItem);
                this.Header.Tag = this.treeListTextFilter;
                this.ownerTreeList.Controls.Add(this.treeListTextFilter);
            }
        }

        public void Cleanup()
        {
            if (this.treeListTextFilter != null && this.ownerTreeList.Controls.Contains(this.treeListTextFilter))
            {
                this.ownerTreeList.Controls.Remove(this.treeListTextFilter);
                this.treeListTextFilter = null;
            }
        }

        public void UpdateColumnFilter()
        {
            if (this.treeListTextFilter != null)
            {
                this.treeListTextFilter.ApplyFilter();
            }
        }

        public void ClearColumnFilter(bool reapplyAllFilters)
        {
            if (this.treeListTextFilter != null)
            {
                this.treeListTextFilter.ClearFilter(reapplyAllFilters);
            }
        }

        protected override void Dispose(bool disposing)
        {
            this.ownerTreeList = null;

            base.Dispose(disposing);
        }

        public enum E_FilterTypeButtonState
        {
            inactive,
            mouseHover,
            mouseDown
        }
	}
}
