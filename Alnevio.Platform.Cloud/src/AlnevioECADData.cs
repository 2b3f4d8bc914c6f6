/*
 * Wraps ECAD entries from the LanteTix entity model in a local class with settable properties,
 * converting either one entry or a whole list.
 */
using System.Collections.Generic;
using Alnevio.ApiServer.SYMENIA.LanteTix.Entity;

namespace Alnevio.Platform.Cloud
{
   public class AlnevioECADData
   {
      public AlnevioECADData() { }
      public AlnevioECADData(ECADData ecadData)
      {
         Description = ecadData.Description;
         // Only the dictionary reference is assigned, so this object and the source entry share
         // the same ImageData instance.
         ImageData = ecadData.ImageData;
         VaultGUID = ecadData.VaultGUID;
         VaultItemGUID = ecadData.VaultItemGUID;
         VaultItemRevisionGUID = ecadData.VaultItemRevisionGUID;
      }
      public string Description { get; set; }
      public Dictionary<string, string> ImageData { get; set; }
      public string VaultGUID { get; set; }
      public string VaultItemGUID { get; set; }
      public string VaultItemRevisionGUID { get; set; }

      /// <summary>
      /// The input list must not be null. Output order matches input order, and an empty list gives
      /// an empty result.
      /// </summary>
      public static List<AlnevioECADData> CreateFromECADData(List<ECADData> ecadData)
      {
         List<AlnevioECADData> alnevioECADData = new List<AlnevioECADData>();
         ecadData.ForEach(x => { alnevioECADData.Add(new AlnevioECADData(x)); });

         return alnevioECADData;
      }
   }
}
