namespace Alnevio.Platform.WinUI {
   using System.Collections;
   using System.Collections.Generic;

   /// <summary>
   /// Orders strings by length first, then by string.Compare, so "9" sorts before "10" and "abc"
   /// before "ab1c".
   /// </summary>
   public class ArrayListSorted : IComparer<string> {
      public int Compare(string x, string y) {
         // First sort by length.
         if (x.Length != y.Length) {
            return x.Length - y.Length;
         }
         // They are the same length, sort switch to standard compare order.
         return string.Compare(x, y);
      }
   }
}
