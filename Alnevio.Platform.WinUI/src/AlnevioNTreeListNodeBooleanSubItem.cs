/*
 * A boolean tree-list cell that remembers which object and field index it shows and can report
 * whether the cell holds a value.
 */
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Nevron.GraphicsCore;
using System.Windows.Forms;

using Alnevio.Platform.Core;

namespace Alnevio.Platform.WinUI
{
    public class AlnevioNTreeListNodeBooleanSubItem : NTreeListNodeBooleanSubItem
    {
        internal object associatedObject;
        internal int? associatedFieldIndex;

        public AlnevioNTreeListNodeBooleanSubItem(object initAssociatedObject = null, int? initAssociatedFieldIndex = null)
        {
            associatedObject = initAssociatedObject;
            associatedFieldIndex = initAssociatedFieldIndex;
        }

        internal bool HasValue()
        {
            // Any exception raised while reading Value is reported as no value instead of being
            // passed on.
            try
            {
                return this.Value != null;
            }
            catch
            {
                return false;
            }
        }
    }
}
