/*
 * Wraps part number suggestions from the client DTO model in a local class, copying the
 * manufacturer component id, manufacturer name and part number, either for one suggestion or for a
 * whole list.
 */
using System;
using System.Collections.Generic;
using Alnevio.ApiServer.SYMENIA.ClientDto;

namespace Alnevio.Platform.Cloud
{
   public class AlnevioPartNumberSuggestion
   {
      public AlnevioPartNumberSuggestion() { }
      public AlnevioPartNumberSuggestion(PartNumberSuggestion partNumberSuggestion)
      {
         ManufacturerComponentId = partNumberSuggestion.ManufacturerComponentId;
         ManufacturerName = partNumberSuggestion.ManufacturerName;
         ManufacturerPartNumber = partNumberSuggestion.ManufacturerPartNumber;
      }
      public Int64 ManufacturerComponentId { get; set; }
      public string ManufacturerName { get; set; }
      public string ManufacturerPartNumber { get; set; }
      
      /// <summary>
      /// The input list must not be null. The result holds one new object per suggestion, in input
      /// order, and an empty input gives an empty list.
      /// </summary>
      public static List<AlnevioPartNumberSuggestion> CreateFromPartNumberSuggestion(List<PartNumberSuggestion> partNumberSuggestion)
      {
         List<AlnevioPartNumberSuggestion> alnevioPartNumberSuggestions = new List<AlnevioPartNumberSuggestion>();
         partNumberSuggestion.ForEach(x => { alnevioPartNumberSuggestions.Add(new AlnevioPartNumberSuggestion(x)); });

         return alnevioPartNumberSuggestions;
      }

   }
}
