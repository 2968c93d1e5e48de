// Stand-in for Spine.SkeletonData (Spine runtime): the animations a skeleton can play, each with its
// duration and events, built from a SkeletonDataAsset's placeholder data.
using System;
using System.Collections.Generic;

namespace Spine
{
    internal class SkeletonData
    {
        readonly Dictionary<string, Animation> animations = new Dictionary<string, Animation>();
        readonly Dictionary<string, EventData> events = new Dictionary<string, EventData>();

        internal SkeletonData(string name)
        {
            Name = name;
        }

        internal string Name { get; }

        internal void AddAnimation(Animation animation)
        {
            if (animations.ContainsKey(animation.Name)) throw new ArgumentException("Duplicate animation: " + animation.Name + " in " + Name);
            animations[animation.Name] = animation;
        }

        /// <summary>One EventData per event name, shared by every animation that keys that event.</summary>
        internal EventData FindOrAddEvent(string eventName)
        {
            if (!events.TryGetValue(eventName, out EventData data))
            {
                data = new EventData(eventName);
                events[eventName] = data;
            }
            return data;
        }

        internal Animation FindAnimation(string animationName)
        {
            if (animationName == null) throw new ArgumentNullException("animationName", "animationName cannot be null.");
            animations.TryGetValue(animationName, out Animation found);
            return found;
        }
    }
}
