// Stand-in for Spine.TrackEntry (Spine runtime): one animation playing on a track of an
// AnimationState, with its own time, handed to the Start, Event and Complete handlers.
namespace Spine
{
    public class TrackEntry
    {
        internal TrackEntry(Animation animation, bool loop)
        {
            Animation = animation;
            Loop = loop;
        }

        internal Animation Animation { get; }

        internal bool Loop { get; }

        /// <summary>Seconds this entry has played (scaled by the time scales), growing past the
        /// duration: a looping entry wraps by it, a finished one holds its last frame.</summary>
        internal double TrackTime { get; set; }

        /// <summary>False before the entry's first update, whose window takes in events keyed at
        /// time 0.</summary>
        internal bool Applied { get; set; }

        public override string ToString() { return Animation.Name; }
    }
}
