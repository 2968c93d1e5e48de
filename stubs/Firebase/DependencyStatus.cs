// Stand-in for Firebase's DependencyStatus (Firebase SDK): the answer of the dependency check.
namespace Firebase
{
    public enum DependencyStatus
    {
        Available = 0
    }
}
