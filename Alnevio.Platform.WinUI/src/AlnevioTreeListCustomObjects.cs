/*
 * Supplies comparers for sorting list items. One orders tree-list nodes alphabetically by their
 * text. The other orders grid rows numerically by their first cell without parsing every value:
 * shorter text sorts first and equal-length text is converted to Int32. Rows whose first cell is
 * empty text sort after filled rows, and rows with a null first cell sort after rows with a value.
 */
namespace Alnevio.Platform.WinUI {
    using System;
    using System.Windows.Forms;
    using Alnevio.Platform.Core;
    using Alnevio.Platform.WinUI;
    using Alnevio.Platform.Resources;

   using Nevron.UI.WinForm.Controls;

   /// <summary>
   /// Orders nodes by their Text; both arguments must be AlnevioNTreeListNode, or the 'as' casts
   /// give null and Text throws.
   /// </summary>
   public class AlnevioNTreeListNodeSorted : NLightUIItemComparer {
      public override int Compare(object x, object y) {
         AlnevioNTreeListNode cxn = x as AlnevioNTreeListNode;
         AlnevioNTreeListNode cyn = y as AlnevioNTreeListNode;

         return string.Compare(cxn.Text, cyn.Text);
      }
   }

   /// <summary>
   /// Both arguments must be DataGridViewRow, since the 'as' casts feed Cells directly.
   /// </summary>
   public class Int32DataGridViewRowSorter : NLightUIItemComparer {
      public override int Compare(object x, object y) {
         DataGridViewRow dgvrx = x as DataGridViewRow;
         DataGridViewRow dgvry = y as DataGridViewRow;

         if (dgvrx.Cells[0].Value != null && dgvry.Cells[0].Value != null) {
            if (!dgvrx.Cells[0].Value.ToString().Equals(string.Empty) && !dgvry.Cells[0].Value.ToString().Equals(string.Empty)) {
               // Comparing lengths first orders digit strings numerically without conversion: "9"
               // (length 1) against "10" (length 2) gives 1 - 2 = -1, so 9 comes first.
               if (dgvrx.Cells[0].Value.ToString().Length != dgvry.Cells[0].Value.ToString().Length) {
                  return dgvrx.Cells[0].Value.ToString().Length - dgvry.Cells[0].Value.ToString().Length;
               } else {
                  // Only equal-length values reach here, for example "12" and "15", which give 12
                  // - 15 = -3.
                  int valueX = System.Convert.ToInt32(dgvrx.Cells[0].Value);
                  int valueY = System.Convert.ToInt32(dgvry.Cells[0].Value);
                  
                  return valueX - valueY;
               }

            } else if (!dgvrx.Cells[0].Value.ToString().Equals(string.Empty) && dgvry.Cells[0].Value.ToString().Equals(string.Empty)) {
               // A filled cell sorts before an empty-text one; two empty-text cells compare equal
               // below.
               return -1;
            } else if (dgvrx.Cells[0].Value.ToString().Equals(string.Empty) && !dgvry.Cells[0].Value.ToString().Equals(string.Empty)) {
               return 1;
            } else {
               return 0;
            }
         }

         // A null first cell sorts after every non-null one, and two null rows compare equal.
         if (dgvrx.Cells[0].Value == null && dgvry.Cells[0].Value == null) {
            return 0;
         }
         return dgvrx.Cells[0].Value == null ? 1 : -1;
      }
   }
}
