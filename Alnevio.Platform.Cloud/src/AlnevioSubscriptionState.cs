namespace Alnevio.Platform.Cloud
{
    /// <summary>
    /// Subscription tiers, as the VaultSubscriptionDetail.SubscriptionType numbers sent by the web API; each tier
    /// holds the services of the ones below it (CloudConfigurationManager.GetSupportedServices).
    /// </summary>
    public enum AlnevioSubscriptionState
    {
        CSS_BASIC = 0,
        CSS_STANDARD = 1,
        CSS_PREMIER = 2
    }

    /// <summary>
    /// Library a user-defined-sheet entry refers to (UDSEntry.DataTypeId); favourites hold Alnevio component ids.
    /// </summary>
    public enum AlnevioLibraryType
    {
        Alnevio = 0
    }
}
