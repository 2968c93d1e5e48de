// Stand-in for the IronSource ad SDK's IronSourceAdUnits: the names of the ad units passed to init.
public static class IronSourceAdUnits
{
    public const string REWARDED_VIDEO = "rewardedvideo";

    public const string INTERSTITIAL = "interstitial";

    public const string BANNER = "banner";
}
