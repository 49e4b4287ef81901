/*
 * Rescales a picture file for display, in either direction, and returns it as an in-memory PNG,
 * registered for DependencyService.
 */
using System;
using System.IO;
using ArtImageGenerator.Droid.Services;
using ArtImageGenerator.Services;
using SkiaSharp;
using Xamarin.Forms;

[assembly: Dependency(typeof(ImageService))]
namespace ArtImageGenerator.Droid.Services
{
    public class ImageService : IImageService
    {
        /// <summary>
        /// Scales the picture to fit maxWidth x maxHeight, keeping its proportions, as a PNG stream.
        /// </summary>
        public Stream ResizeImage(string filePath, float maxWidth, float maxHeight)
        {
            using var original = SKBitmap.Decode(filePath);
            // The smaller scale keeps both sides within bounds: 2000x1000 into 500x500 gives
            // min(0.25, 0.5) = 0.25, so 500x250.
            var ratio = Math.Min(maxWidth / original.Width, maxHeight / original.Height);
            var size = new SKImageInfo((int)Math.Round(original.Width * ratio), (int)Math.Round(original.Height * ratio));
            using var resized = original.Resize(size, new SKSamplingOptions(SKFilterMode.Linear));
            var stream = new MemoryStream();
            resized.Encode(stream, SKEncodedImageFormat.Png, 100);
            // Rewound so the caller reads from the start; the caller must dispose the stream.
            stream.Position = 0;
            return stream;
        }
    }
}
