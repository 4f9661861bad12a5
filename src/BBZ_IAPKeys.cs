/// <summary>
/// Product identifiers for in-app purchases, used by purchase checks and listeners.
/// </summary>
public static class BBZ_IAPKeys {
    public static string NoAds {
        get { return "no_ads"; }
    }

    public static string Restore {
        get { return "restore"; }
    }
}
