// Stand-in for Spine.Animation (Spine runtime): a named clip of a given duration whose only keyed
// content is its events (bones, slots and attachments are not modelled; nothing is drawn).
using System.Collections.Generic;

namespace Spine
{
    internal class Animation
    {
        readonly List<Event> events = new List<Event>();

        internal Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }

        internal string Name { get; }

        internal float Duration { get; }

        /// <summary>The event keys, ordered by time.</summary>
        internal IReadOnlyList<Event> Events => events;

        internal void AddEvent(Event e)
        {
            int i = events.Count;
            while (i > 0 && events[i - 1].Time > e.Time) i--;
            events.Insert(i, e);
        }
    }
}
