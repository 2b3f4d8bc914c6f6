using System.Windows.Forms;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;

namespace Alnevio.Platform.WinUI
{
	public class AlnevioNTreeListImageColumn : AlnevioNTreeListColumn
	{
        public AlnevioNTreeListImageColumn(AlnevioTreeList initOwnerTreeList, bool showFilters = true) : base(initOwnerTreeList, null, null, showFilters)
        {
            this.MinimumWidth = 24;
            this.Width = 24;
            this.AutoSizable = false;
            this.Header.Text = string.Empty;
            this.Header.SizeMode = TreeListHeaderSizeMode.Left;
            this.Sortable = false;
        }
	}
}
