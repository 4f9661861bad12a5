/// <summary>
/// Message types sent through the MessageDispatcher.
/// </summary>
public static class BBZ_Messages {
    public static string RemoveAds = "RemoveAds";
    public static string OnPreShareScore = "OnPreShareScore";
    public static string OnPreShowAd = "OnPreShowAd";
}
