/*
 * Single-method contract for sending a named event to analytics.
 */
namespace ArtImageGenerator.Services
{
    public interface IFirebaseAnalyticsService
    {
        void TrackEvent(string eventName);
    }
}
