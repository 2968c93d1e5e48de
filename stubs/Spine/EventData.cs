// Stand-in for Spine.EventData (Spine runtime): the setup data of a named event.
namespace Spine
{
    public class EventData
    {
        internal EventData(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public override string ToString() { return Name; }
    }
}
