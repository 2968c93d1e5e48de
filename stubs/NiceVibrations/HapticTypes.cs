// Stand-in for Nice Vibrations (haptics plug-in): the haptic feedback kinds the game asks for.
namespace MoreMountains.NiceVibrations
{
    public enum HapticTypes
    {
        LightImpact
    }
}
