// Stand-in for the IronSource ad SDK's IronSourcePlacement: the placement and reward of a
// rewarded video, handed to the rewarded event.
public class IronSourcePlacement
{
    readonly string placementName;
    readonly string rewardName;
    readonly int rewardAmount;

    public IronSourcePlacement(string placementName, string rewardName, int rewardAmount)
    {
        this.placementName = placementName;
        this.rewardName = rewardName;
        this.rewardAmount = rewardAmount;
    }

    public override string ToString()
    {
        return placementName + " : " + rewardName + " : " + rewardAmount;
    }
}
