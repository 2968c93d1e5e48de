// Stand-in for Spine.Unity.SkeletonDataAsset (Spine runtime for Unity): the skeleton data asset,
// a ScriptableObject loaded with Resources from placeholder JSON in place of exported skeleton
// files: {"class": "SkeletonDataAsset", "animations": [{"name": "Atk_Combo_0", "duration": 0.4,
// "events": [{"name": "Hit", "time": 0.15}]}, ...]}. Skins are names a skeleton records.
// An asset that holds no animations (none set, or the blank that stands for unwired inspector
// references) stands for the default data at Resources/Spine/Default.json.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
        /// <summary>The Resources path of the data used when a skeleton is given none.</summary>
        public const string DefaultPath = "Spine/Default";

        public List<AnimationInfo> animations = new List<AnimationInfo>();

        [NonSerialized]
        SkeletonData skeletonData;

        [Serializable]
        public class AnimationInfo
        {
            public string name;
            public float duration;
            public List<EventInfo> events = new List<EventInfo>();
        }

        [Serializable]
        public class EventInfo
        {
            public string name;
            public float time;
        }

        /// <summary>The asset a skeleton plays from: this one, or the default data when it is
        /// missing or holds no animations. Null (with an error logged) when neither has any.</summary>
        internal static SkeletonDataAsset Resolve(SkeletonDataAsset asset)
        {
            if (asset != null && asset.animations != null && asset.animations.Count > 0) return asset;
            SkeletonDataAsset fallback = Resources.Load<SkeletonDataAsset>(DefaultPath);
            if (fallback == null || fallback.animations == null || fallback.animations.Count == 0)
            {
                Debug.LogError("Missing SkeletonData asset: none set and no animations in Resources/" + DefaultPath + ".json");
                return null;
            }
            return fallback;
        }

        /// <summary>The runtime skeleton data, built once from the animation and skin lists.</summary>
        internal SkeletonData GetSkeletonData()
        {
            if (skeletonData != null) return skeletonData;
            SkeletonData data = new SkeletonData(name);
            foreach (AnimationInfo info in animations)
            {
                if (string.IsNullOrEmpty(info.name)) throw new FormatException("Skeleton data " + name + " has an animation without a name.");
                if (info.duration < 0f) throw new FormatException("Animation " + info.name + " in " + name + " has a negative duration.");
                Animation animation = new Animation(info.name, info.duration);
                if (info.events != null)
                {
                    foreach (EventInfo e in info.events)
                    {
                        if (string.IsNullOrEmpty(e.name)) throw new FormatException("Animation " + info.name + " in " + name + " has an event without a name.");
                        animation.AddEvent(new Event(e.time, data.FindOrAddEvent(e.name)));
                    }
                }
                data.AddAnimation(animation);
            }
            skeletonData = data;
            return data;
        }
    }
}
