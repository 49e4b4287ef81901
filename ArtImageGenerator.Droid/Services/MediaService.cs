/*
 * Writes image bytes to a file the caller names in the device's public Pictures folder, blocking
 * or asynchronously, registered for DependencyService; both methods build the path the same way.
 */
using System.IO;
using System.Threading.Tasks;
using ArtImageGenerator.Droid.Services;
using ArtImageGenerator.Services;
using Xamarin.Forms;

[assembly: Dependency(typeof(MediaService))]
namespace ArtImageGenerator.Droid.Services
{
    /// <summary>
    /// Saves pictures into the device's pictures folder.
    /// </summary>
    public class MediaService : IMediaService
    {
        public void SaveImageFromByte(byte[] imageByte, string filename)
        {
            File.WriteAllBytes(GetPicturePath(filename), imageByte);
        }

        public async Task SaveImageFromByteAsync(byte[] imageByte, string filename)
        {
            await File.WriteAllBytesAsync(GetPicturePath(filename), imageByte);
        }

        static string GetPicturePath(string filename)
        {
            // An existing file of the same name is replaced, since WriteAllBytes overwrites it.
            var pictures = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures);
            return Path.Combine(pictures.AbsolutePath, filename);
        }
    }
}
