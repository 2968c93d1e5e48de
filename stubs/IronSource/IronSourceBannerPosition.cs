// Stand-in for the IronSource ad SDK's IronSourceBannerPosition: where a banner is placed.
public enum IronSourceBannerPosition
{
    BOTTOM = 2
}
