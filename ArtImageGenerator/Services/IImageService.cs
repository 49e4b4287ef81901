/*
 * Contract for producing a resized image stream from a file path, given maximum width and height.
 */
using System.IO;

namespace ArtImageGenerator.Services
{
    public interface IImageService
    {
        Stream ResizeImage(string filePath, float maxWidth, float maxHeight);
    }
}
