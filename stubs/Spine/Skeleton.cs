// Stand-in for Spine.Skeleton (Spine runtime): the skeleton instance of a SkeletonAnimation or
// SkeletonGraphic. Skins are names: SetSkin records the name (any name is accepted); slots and
// attachments are not modelled, as nothing is drawn.
using System;

namespace Spine
{
    public class Skeleton
    {
        /// <summary>The name of the skin last set, or null before any.</summary>
        internal string SkinName { get; private set; }

        public void SetSkin(string skinName)
        {
            if (skinName == null) throw new ArgumentNullException("skinName", "skinName cannot be null.");
            SkinName = skinName;
        }

        /// <summary>Puts the slots back to the setup pose of the current skin; with no slots
        /// modelled there is nothing to reset.</summary>
        public void SetSlotsToSetupPose()
        {
        }
    }
}
