/*
 * Holds a read-only snapshot of a vault server subscription, built from either of two client DTO
 * shapes. Both shapes fill the same twelve subscription fields. Only the configuration shape also
 * fills the lists of excluded attributes and default suppliers. The static helpers convert whole
 * lists, one object per input element, in input order.
 */
using System;
using System.Collections.Generic;
using Alnevio.ApiServer.SYMENIA.ClientDto;

namespace Alnevio.Platform.Cloud
{
   public class AlnevioVaultSubscriptionDetail
   {
      public AlnevioVaultSubscriptionDetail() { }
      /// <summary>
      /// ExcludedAttributes and DefaultSuppliers are left null on this path, so code reading them
      /// must allow for null when the object was built from a plain subscription detail.
      /// </summary>
      public AlnevioVaultSubscriptionDetail(VaultSubscriptionDetail vaultSubscriptionDetail)
      {
         CreationDate = vaultSubscriptionDetail.CreationDate;
         CurrentUserQuantity = vaultSubscriptionDetail.CurrentUserQuantity;
         ExpiryDate = vaultSubscriptionDetail.ExpiryDate;        
         ServerDomain = vaultSubscriptionDetail.ServerDomain;
         ServerIP = vaultSubscriptionDetail.ServerIP;
         ServerName = vaultSubscriptionDetail.ServerName;
         SubscriptionType = vaultSubscriptionDetail.SubscriptionType;
         TagOfSubscription = vaultSubscriptionDetail.TagOfSubscription;
         Type = vaultSubscriptionDetail.Type;
         UserQuantity = vaultSubscriptionDetail.UserQuantity;
         VaultServerGUID = vaultSubscriptionDetail.VaultServerGUID;
         VaultServerID = vaultSubscriptionDetail.VaultServerID;
      }

      public AlnevioVaultSubscriptionDetail(VaultSubscriptionConfigurationDetail vaultSubscriptionConfigurationDetail)
      {
         CreationDate = vaultSubscriptionConfigurationDetail.CreationDate;
         CurrentUserQuantity = vaultSubscriptionConfigurationDetail.CurrentUserQuantity;
         ExpiryDate = vaultSubscriptionConfigurationDetail.ExpiryDate;
         ServerDomain = vaultSubscriptionConfigurationDetail.ServerDomain;
         ServerIP = vaultSubscriptionConfigurationDetail.ServerIP;
         ServerName = vaultSubscriptionConfigurationDetail.ServerName;
         SubscriptionType = vaultSubscriptionConfigurationDetail.SubscriptionType;
         TagOfSubscription = vaultSubscriptionConfigurationDetail.TagOfSubscription;
         Type = vaultSubscriptionConfigurationDetail.Type;
         UserQuantity = vaultSubscriptionConfigurationDetail.UserQuantity;
         VaultServerGUID = vaultSubscriptionConfigurationDetail.VaultServerGUID;
         VaultServerID = vaultSubscriptionConfigurationDetail.VaultServerID;
         // Both lists are copied into new List instances, so later changes to the source
         // collections do not reach this object. A null source collection makes the List
         // constructor throw ArgumentNullException, and then no object is built.
         ExcludedAttributes = new List<string>(vaultSubscriptionConfigurationDetail.Excluded_Attributes_Columns);
         DefaultSuppliers = new List<string>(vaultSubscriptionConfigurationDetail.Default_Suppliers);
      }

      #region Subscription properties
      /// <summary>
      /// Setters are private, so after construction the values change only through these
      /// constructors. Most fields are nullable and keep whatever null the source had.
      /// VaultServerID is the only field that cannot be null.
      /// </summary>
      public DateTime? CreationDate        { get; private set; }
      public int? CurrentUserQuantity      { get; private set; }
      public DateTime? ExpiryDate          { get; private set; }
      public string ServerDomain           { get; private set; }
      public string ServerIP               { get; private set; }
      public string ServerName             { get; private set; }
      public int? SubscriptionType         { get; private set; }
      public string TagOfSubscription      { get; private set; }
      public string Type                   { get; private set; }
      public int? UserQuantity             { get; private set; }
      public string VaultServerGUID        { get; private set; }
      public int VaultServerID             { get; private set; }
      public List<string> ExcludedAttributes { get; private set; }
      public List<string> DefaultSuppliers { get; private set; }
      #endregion

      /// <summary>
      /// The input list must not be null. An empty list gives an empty result.
      /// </summary>
      static public List<AlnevioVaultSubscriptionDetail> CreateFromVaultSubscriptionDetails(List<VaultSubscriptionDetail> vaultSubscriptionDetails)
      {
         List<AlnevioVaultSubscriptionDetail> alnevioVaultSubscriptionDetails = new List<AlnevioVaultSubscriptionDetail>();

         vaultSubscriptionDetails.ForEach(x => { alnevioVaultSubscriptionDetails.Add(new AlnevioVaultSubscriptionDetail(x)); });

         return alnevioVaultSubscriptionDetails;
      }

      /// <summary>
      /// The input list must not be null. A single element whose Excluded_Attributes_Columns or
      /// Default_Suppliers collection is null throws from the constructor and stops the whole
      /// conversion.
      /// </summary>
      static public List<AlnevioVaultSubscriptionDetail> CreateFromVaultSubscriptionConfigurationDetails(List<VaultSubscriptionConfigurationDetail> vaultSubscriptionConfigurationDetails)
      {
         List<AlnevioVaultSubscriptionDetail> alnevioVaultSubscriptionDetails = new List<AlnevioVaultSubscriptionDetail>();

         vaultSubscriptionConfigurationDetails.ForEach(x => { alnevioVaultSubscriptionDetails.Add(new AlnevioVaultSubscriptionDetail(x)); });

         return alnevioVaultSubscriptionDetails;
      }
   }
}
