// Stand-in for Firebase's FirebaseApp (Firebase SDK): the dependency check answers Available at
// once and the default app exists from the first request.
namespace Firebase
{
    public class FirebaseApp
    {
        static FirebaseApp defaultInstance;

        public static FirebaseApp DefaultInstance
        {
            get
            {
                if (defaultInstance == null)
                {
                    defaultInstance = new FirebaseApp();
                }
                return defaultInstance;
            }
        }

        public static CompletedTask<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            return new CompletedTask<DependencyStatus>(DependencyStatus.Available);
        }
    }
}
