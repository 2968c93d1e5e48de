// Stand-in for Spine.Event (Spine runtime): an event key of an animation, handed to
// AnimationState.Event when the track's time passes it.
namespace Spine
{
    public class Event
    {
        internal Event(float time, EventData data)
        {
            Time = time;
            Data = data;
        }

        public EventData Data { get; }

        /// <summary>The event's time in its animation, in seconds.</summary>
        internal float Time { get; }

        public override string ToString() { return Data.Name; }
    }
}
