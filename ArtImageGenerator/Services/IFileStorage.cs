/*
 * Supplies file-system paths for a cache directory and for a named image file.
 */
namespace ArtImageGenerator.Services
{
    public interface IFileStorage
    {
        string GetCachePath();

        string GetPathForImageFile(string fileName);
    }
}
