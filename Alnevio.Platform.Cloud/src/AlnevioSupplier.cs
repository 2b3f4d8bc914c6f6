/*
 * Wraps LanteTix supplier records in a local class and converts a keyed dictionary of them into a
 * dictionary of wrappers that uses the same keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alnevio.ApiServer.SYMENIA.LanteTix;

namespace Alnevio.Platform.Cloud
{
   public class AlnevioSupplier
   {
      public AlnevioSupplier() { }
      public AlnevioSupplier(Supplier supplier)
      {
         // ToList builds a new list, so later changes to this Aliases list do not touch the source
         // supplier. The source Aliases must not be null.
         Aliases = supplier.Aliases.ToList();
         IsPreferred = supplier.IsPreferred;
         SupId = supplier.SupId;
         SupName = supplier.SupName;
      }
      public List<string> Aliases { get; set; }
      public Boolean IsPreferred { get; set; }
      public Int64 SupId { get; set; }
      public string SupName { get; set; }
      
      /// <summary>
      /// Each key is carried over unchanged. The new dictionary uses the default string comparer,
      /// whatever comparer the source dictionary uses, and a null source dictionary throws in the
      /// foreach.
      /// </summary>
      public static Dictionary<string, AlnevioSupplier> CreateAlnevioSuppliers(Dictionary<string, Supplier> sourceSuppliers)
      {
         Dictionary<string, AlnevioSupplier> returnSuppliers = new Dictionary<string, AlnevioSupplier>();
         foreach (KeyValuePair<String, Supplier> keyValuePair in sourceSuppliers)
         {
            returnSuppliers.Add(keyValuePair.Key, new AlnevioSupplier(keyValuePair.Value));
         }
         return returnSuppliers;
      }
   }
}
