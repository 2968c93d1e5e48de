// Stand-in for Firebase Analytics' Parameter (Firebase SDK): one named value of a logged event.
namespace Firebase.Analytics
{
    public class Parameter
    {
        internal readonly string Name;
        internal readonly object Value;

        public Parameter(string parameterName, string parameterValue)
        {
            Name = parameterName;
            Value = parameterValue;
        }
    }
}
