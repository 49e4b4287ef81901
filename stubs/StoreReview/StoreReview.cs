// Stand-in for Plugin.StoreReview: prints what the phone would show.
using System;
using System.Threading.Tasks;

namespace Plugin.StoreReview
{
    public static class CrossStoreReview
    {
        public static StoreReviewImplementation Current { get; } = new StoreReviewImplementation();
    }

    public class StoreReviewImplementation
    {
        public Task RequestReview(bool testMode)
        {
            // This only prints, while the real call shows the platform's review prompt.
            Console.WriteLine("Store: review asked");
            return Task.CompletedTask;
        }

        public void OpenStoreReviewPage(string appId)
        {
            Console.WriteLine($"Store: page of app {appId} opened");
        }
    }
}
