/*
 * Sends a named event to Firebase Analytics through DependencyService, getting the instance for
 * the application context on each call and attaching no parameters.
 */
using ArtImageGenerator.Droid.Services;
using ArtImageGenerator.Services;
using Firebase.Analytics;
using Xamarin.Forms;

[assembly: Dependency(typeof(FirebaseAnalyticsService))]
namespace ArtImageGenerator.Droid.Services
{
    public class FirebaseAnalyticsService : IFirebaseAnalyticsService
    {
        public void TrackEvent(string eventName)
        {
            FirebaseAnalytics.GetInstance(Android.App.Application.Context).LogEvent(eventName, null);
        }
    }
}
