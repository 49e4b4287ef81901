/*
 * Single-method contract whose implementation requests app tracking.
 */
namespace ArtImageGenerator.Services
{
    public interface ITrackingService
    {
        void RequestAppTracking();
    }
}
