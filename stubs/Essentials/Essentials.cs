// Stand-in for Xamarin.Essentials: the phone's own services that the app calls. Preferences are
// kept in a file of the device folder; the share sheet, email and browser print what they would
// get; the clipboard keeps and prints its text; the photo picker asks the person at the console for
// a picture's path.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Android.OS;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Imitates the Xamarin.Essentials calls the app makes, with no phone behind them; every
    /// Preferences read loads the whole JSON file and every Set rewrites it, and Platform.Init does
    /// nothing, where Xamarin.Essentials keeps the activity for its later calls.
    /// </summary>
    public static class Platform
    {
        /// <summary>
        /// The stand-in needs nothing from the activity.
        /// </summary>
        public static void Init(Android.App.Activity activity, Bundle bundle)
        {
        }
    }

    public class FeatureNotSupportedException : NotSupportedException
    {
    }

    public static class Preferences
    {
        static string FilePath => Path.Combine(Android.App.Application.Context.FilesDir.AbsolutePath, "preferences.json");

        static Dictionary<string, string> Load()
        {
            return File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
        }

        static T Get<T>(string key, T defaultValue, Func<string, T> parse)
        {
            return Load().TryGetValue(key, out var value) ? parse(value) : defaultValue;
        }

        static void Set(string key, string value)
        {
            var values = Load();
            values[key] = value;
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }

        public static int Get(string key, int defaultValue) => Get(key, defaultValue, value => int.Parse(value, CultureInfo.InvariantCulture));

        public static bool Get(string key, bool defaultValue) => Get(key, defaultValue, bool.Parse);

        public static DateTime Get(string key, DateTime defaultValue) => Get(key, defaultValue, value => DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind));

        public static void Set(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

        public static void Set(string key, bool value) => Set(key, value.ToString());

        public static void Set(string key, DateTime value) => Set(key, value.ToString("O", CultureInfo.InvariantCulture));
    }

    public class ShareTextRequest
    {
        public string Uri { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public string Subject { get; set; }
    }

    public class ShareFile
    {
        public ShareFile(string fullPath)
        {
            FullPath = fullPath;
        }

        public string FullPath { get; }
    }

    public class ShareFileRequest
    {
        public string Title { get; set; }
        public ShareFile File { get; set; }
    }

    public static class Share
    {
        public static Task RequestAsync(ShareTextRequest request)
        {
            Console.WriteLine($"Share sheet: text \"{request.Text}\" {request.Uri}");
            return Task.CompletedTask;
        }

        public static Task RequestAsync(ShareFileRequest request)
        {
            Console.WriteLine($"Share sheet: file {request.File.FullPath} ({new FileInfo(request.File.FullPath).Length} bytes), title {request.Title}");
            return Task.CompletedTask;
        }
    }

    public class EmailMessage
    {
        public string Subject { get; set; }
        public List<string> To { get; set; }
    }

    public static class Email
    {
        public static Task ComposeAsync(EmailMessage message)
        {
            Console.WriteLine($"Email app: to {string.Join(", ", message.To)}, subject \"{message.Subject}\"");
            return Task.CompletedTask;
        }
    }

    public enum BrowserLaunchMode
    {
        SystemPreferred,
        External
    }

    public static class Browser
    {
        public static Task<bool> OpenAsync(string uri, BrowserLaunchMode launchMode)
        {
            Console.WriteLine($"Browser opens: {uri}");
            // Always reports success, while Xamarin.Essentials reports whether a browser actually
            // opened.
            return Task.FromResult(true);
        }
    }

    public static class Clipboard
    {
        static string text;

        public static Task SetTextAsync(string value)
        {
            text = value;
            Console.WriteLine($"Clipboard: {text}");
            return Task.CompletedTask;
        }
    }

    public class MediaPickerOptions
    {
        public string Title { get; set; }
    }

    public class FileResult
    {
        public FileResult(string fullPath)
        {
            FullPath = fullPath;
        }

        public string FullPath { get; }
    }

    public static class MediaPicker
    {
        /// <summary>
        /// The photo library: the person types a picture's path; an empty line cancels.
        /// </summary>
        public static async Task<FileResult> PickPhotoAsync(MediaPickerOptions options = null)
        {
            Console.WriteLine("Photo library: type the path of a picture (empty cancels)");
            var path = (await Looper.MainLooper.ReadLineAsync())?.Trim();
            if (string.IsNullOrEmpty(path))
                return null;
            if (!File.Exists(path))
            {
                Console.WriteLine($"Photo library: no picture at {path}");
                return null;
            }
            return new FileResult(Path.GetFullPath(path));
        }
    }

    public class DisplayInfo
    {
        public DisplayInfo(double height)
        {
            Height = height;
        }

        public double Height { get; }
    }

    public static class DeviceDisplay
    {
        /// <summary>
        /// A phone's display, 2340 pixels high.
        /// </summary>
        public static DisplayInfo MainDisplayInfo => new DisplayInfo(2340);
    }
}
