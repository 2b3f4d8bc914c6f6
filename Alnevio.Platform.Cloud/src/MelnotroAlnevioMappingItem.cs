/*
 * Converts LanteTix Melnotro mapping items into local mapping pairs, one pair per input item,
 * keeping the string Melnotro id and the 64-bit Alnevio id.
 */
using System;
using System.Collections.Generic;
using Alnevio.ApiServer.SYMENIA.LanteTix;

namespace Alnevio.Platform.Cloud
{
   /// <summary>
   /// Local copy of one mapping pair between a Melnotro id and an Alnevio id.
   /// </summary>
   public class MelnotroAlnevioMappingItem
   {
      public MelnotroAlnevioMappingItem() { }
      public MelnotroAlnevioMappingItem(MelnotroMappingItem melnotroMappingItem)
      {
         MelnotroId = melnotroMappingItem.MelnotroId;
         AlnevioId = melnotroMappingItem.AlnevioId;
      }
      public string MelnotroId { get; set; }
      public Int64 AlnevioId { get; set; }
      
      /// <summary>
      /// The input list must not be null. Output order follows input order, duplicate pairs are
      /// kept as they are, and an empty list gives an empty result.
      /// </summary>
      public static List<MelnotroAlnevioMappingItem> CreateNewMelnotroAlnevioMappingItems(List<MelnotroMappingItem> melnotroMappingItems)
      {
         List<MelnotroAlnevioMappingItem> melnotroAlnevioMappingItems = new List<MelnotroAlnevioMappingItem>();
         melnotroMappingItems.ForEach(x => {melnotroAlnevioMappingItems.Add(new MelnotroAlnevioMappingItem(x));});

         return melnotroAlnevioMappingItems; 
      }
   }
}
