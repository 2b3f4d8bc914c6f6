/*
 * Builds multi-line, human-readable text summaries of a vault subscription detail as extension
 * methods: one covers usage, dates and status, the other hosted server details. Each appends
 * labelled lines to a StringBuilder and returns its text.
 */
using System;
using System.Text;

namespace Alnevio.Platform.Cloud
{
    public static class CloudExtensions
    {
        public static string GetSubscriptionSummary(this AlnevioVaultSubscriptionDetail vaultSubscriptionDetail)
        {
            StringBuilder s = new StringBuilder();
            s.AppendLine("Subscription Type: " + vaultSubscriptionDetail.Type);
            // Usage is shown only when both quantities are known, so 3 and 10 give "User Usage:
            // 3/10"; if either is missing the line reads Unknown.
            if (vaultSubscriptionDetail.CurrentUserQuantity.HasValue && vaultSubscriptionDetail.UserQuantity.HasValue)
                s.AppendLine("User Usage: " + vaultSubscriptionDetail.CurrentUserQuantity.Value + "/" + vaultSubscriptionDetail.UserQuantity.Value);
            else
                s.AppendLine("User Usage: Unknown");
            s.AppendLine("Creation Date: " + vaultSubscriptionDetail.CreationDate);
            s.AppendLine("Expiry Date: " + vaultSubscriptionDetail.ExpiryDate);
            // A missing expiry date counts as ACTIVE; otherwise both sides are compared in UTC, so
            // an expiry one hour ago reports EXPIRED.
            s.AppendLine("Status: " + (vaultSubscriptionDetail.ExpiryDate.HasValue ? vaultSubscriptionDetail.ExpiryDate.Value.ToUniversalTime() < DateTime.UtcNow ? "EXPIRED" : "ACTIVE" : "ACTIVE"));

            return s.ToString();
        }

        public static string GetHostedVaultSummary(this AlnevioVaultSubscriptionDetail vaultSubscriptionDetail)
        {
            StringBuilder s = new StringBuilder();

            // Server details appear only when the data management service is among the supported
            // services.
            if (CloudConfigurationManager.GetSupportedServices().Contains(CloudConfigurationManager.E_SupportedServices.alnevio_data_management))
            {
                s.AppendLine("Server Name: " + vaultSubscriptionDetail.ServerName);
                s.AppendLine("Server Domain: " + vaultSubscriptionDetail.ServerDomain);
                s.AppendLine("Server IP: " + vaultSubscriptionDetail.ServerIP);
            }
            else
            {
                s.AppendLine("Vault not supported for current subscription");
            }
            return s.ToString();
        }


    }
}
