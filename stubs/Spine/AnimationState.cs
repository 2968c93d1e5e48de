// Stand-in for Spine.AnimationState (Spine runtime): the tracks of a skeleton and the animation
// playing on each. SetAnimation replaces a track's entry and raises Start at once; each update
// moves the entries' time on and raises Event when the time passes an event key (every loop) and
// Complete at the end of each loop. A non-looping entry that has completed stays on the track,
// holding its last frame, until it is replaced.
using System;
using System.Collections.Generic;

namespace Spine
{
    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Spine.Event e);

        readonly SkeletonData data;
        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        internal AnimationState(SkeletonData data)
        {
            this.data = data;
        }

        public event TrackEntryDelegate Start;

        public event TrackEntryDelegate Complete;

        public event TrackEntryEventDelegate Event;

        /// <summary>Multiplies the time every track advances by.</summary>
        public float TimeScale { get; set; } = 1f;

        /// <summary>Plays the named animation on the track at once, replacing what it played.
        /// An unknown name throws an ArgumentException, as Spine does.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Animation animation = data.FindAnimation(animationName);
            if (animation == null) throw new ArgumentException("Animation not found: " + animationName, "animationName");
            if (trackIndex < 0) throw new ArgumentOutOfRangeException("trackIndex", "trackIndex must be >= 0.");
            while (tracks.Count <= trackIndex) tracks.Add(null);
            TrackEntry entry = new TrackEntry(animation, loop);
            tracks[trackIndex] = entry;
            Start?.Invoke(entry);
            return entry;
        }

        /// <summary>The entry playing on the track, or null.</summary>
        internal TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex >= 0 && trackIndex < tracks.Count ? tracks[trackIndex] : null;
        }

        /// <summary>Moves every track on by delta seconds (times TimeScale) and raises the events
        /// and completions passed, in time order, events before the completion of their loop.</summary>
        internal void Update(float delta)
        {
            delta *= TimeScale;
            foreach (TrackEntry entry in tracks.ToArray())
            {
                if (entry == null) continue;
                List<(Event, bool)> passed = new List<(Event, bool)>();
                Advance(entry, delta, passed);
                foreach ((Event e, bool complete) in passed)
                {
                    if (complete) Complete?.Invoke(entry);
                    else Event?.Invoke(entry, e);
                }
            }
        }

        static void Advance(TrackEntry entry, float delta, List<(Event, bool)> passed)
        {
            double last = entry.Applied ? entry.TrackTime : -1;
            double now = entry.TrackTime + delta;
            entry.TrackTime = now;
            entry.Applied = true;
            double duration = entry.Animation.Duration;
            if (!entry.Loop || duration <= 0)
            {
                if (last >= duration) return;
                Collect(entry.Animation, last, Math.Min(now, duration), passed);
                if (now >= duration) passed.Add((null, true));
                return;
            }
            long loop = last < 0 ? 0 : (long)Math.Floor(last / duration);
            long lastLoop = (long)Math.Floor(now / duration);
            double from = last < 0 ? -1 : last - loop * duration;
            for (; loop <= lastLoop; loop++)
            {
                double to = loop == lastLoop ? now - loop * duration : duration;
                Collect(entry.Animation, from, to, passed);
                if (loop < lastLoop) passed.Add((null, true));
                from = -1;
            }
        }

        /// <summary>The events keyed after from and at or before to (a from below 0 takes in time 0).</summary>
        static void Collect(Animation animation, double from, double to, List<(Event, bool)> passed)
        {
            foreach (Event e in animation.Events)
            {
                if (e.Time > from && e.Time <= to) passed.Add((e, false));
            }
        }
    }
}
