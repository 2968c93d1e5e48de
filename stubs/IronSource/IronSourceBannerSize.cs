// Stand-in for the IronSource ad SDK's IronSourceBannerSize: the size asked for when a banner loads.
public class IronSourceBannerSize
{
    public static readonly IronSourceBannerSize BANNER = new IronSourceBannerSize("BANNER");

    readonly string description;

    IronSourceBannerSize(string description)
    {
        this.description = description;
    }

    public override string ToString()
    {
        return description;
    }
}
