// Stand-in for Stormlion.ImageCropper: instead of the cropping screen it cuts the largest centred
// part of the picture that has the aspect ratio AspectRatioX:AspectRatioY, writes it as a PNG file
// and hands that file to Success.
using System;
using System.IO;
using SkiaSharp;
using Xamarin.Forms;

namespace Stormlion.ImageCropper
{
    public class ImageCropper
    {
        public enum CropShapeType
        {
            Rectangle,
            Oval
        }

        public string PageTitle { get; set; }
        public int AspectRatioX { get; set; }
        public int AspectRatioY { get; set; }
        public CropShapeType CropShape { get; set; }
        public string SelectSourceTitle { get; set; }
        public string PhotoLibraryTitle { get; set; }
        public string CancelButtonTitle { get; set; }
        public Action<string> Success { get; set; }

        public void Show(Page page, string imageFile)
        {
            using var picture = SKBitmap.Decode(imageFile);
            var width = picture.Width;
            var height = picture.Height;
            if (AspectRatioX > 0 && AspectRatioY > 0)
            {
                width = Math.Min(picture.Width, picture.Height * AspectRatioX / AspectRatioY);
                height = width * AspectRatioY / AspectRatioX;
            }
            var area = SKRectI.Create((picture.Width - width) / 2, (picture.Height - height) / 2, width, height);
            using var cropped = new SKBitmap(width, height);
            picture.ExtractSubset(cropped, area);
            var file = Path.Combine(Path.GetTempPath(), $"cropped_{Guid.NewGuid()}.png");
            using (var output = File.Create(file))
                cropped.Encode(output, SKEncodedImageFormat.Png, 100);
            Console.WriteLine($"Cropper: {width}x{height} cut from {picture.Width}x{picture.Height}");
            Success?.Invoke(file);
        }
    }
}
