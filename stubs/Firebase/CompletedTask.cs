// Part of the Firebase stand-in: the already finished Task<TResult> that
// FirebaseApp.CheckAndFixDependenciesAsync answers. Its ContinueWith runs the continuation at once
// on the calling thread (a real Task would queue it to the thread pool), so the game's
// initialisation happens before the call returns.
using System;
using System.Threading.Tasks;

namespace Firebase
{
    public class CompletedTask<TResult> : Task<TResult>
    {
        public CompletedTask(TResult result)
            : base(() => result)
        {
            RunSynchronously();
        }

        public new Task ContinueWith(Action<Task<TResult>> continuationAction)
        {
            return base.ContinueWith(continuationAction, TaskContinuationOptions.ExecuteSynchronously);
        }
    }
}
