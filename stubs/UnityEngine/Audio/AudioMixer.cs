// Stand-in for UnityEngine.Audio (Unity engine): the game names the namespace but uses none of its
// members; AudioMixer, the mixer asset, is here so that the namespace exists.
namespace UnityEngine.Audio
{
    public class AudioMixer : Asset
    {
    }
}
