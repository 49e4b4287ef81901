using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using ArtImageGenerator.Droid;
using ImageApi;
using Microsoft.AspNetCore.Builder;
using Xamarin.Forms.Platform.Android;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ArtImageGenerator.Tests
{
    /// <summary>
    /// Starts the app as stubs/Phone does, in a device folder of its own (a fresh install unless
    /// one is handed in), and plays the person at its screen.
    /// </summary>
    public sealed class Phone
    {
        static readonly string devices = Path.Combine(Path.GetTempPath(), "art-phone-tests");
        static readonly StringWriter printed = new StringWriter();
        readonly int printedBefore;

        /// <summary>
        /// The stand-in of the image API and the bucket, that the app's settings point at.
        /// </summary>
        public static WebApplication ImageApi { get; private set; }

        public static string ImageApiAddress { get; }

        static Phone()
        {
            ImageApi = Task.Run(() => ImageApiServer.Start("--urls", "http://127.0.0.1:0")).Result;
            ImageApiAddress = ImageApi.Urls.Single();
            System.Environment.SetEnvironmentVariable("ART_IMAGE_API", ImageApiAddress);
            System.Environment.SetEnvironmentVariable("ART_IMAGE_STORAGE", ImageApiAddress);
        }

        /// <summary>
        /// Stops the image API while the action runs.
        /// </summary>
        public static void WithoutImageApi(Action action)
        {
            // Off the phone's main thread, which waits here and so cannot run what the server posts.
            Task.Run(() => ImageApi.StopAsync()).Wait();
            try
            {
                action();
            }
            finally
            {
                ImageApi = Task.Run(() => ImageApiServer.Start("--urls", ImageApiAddress)).Result;
            }
        }

        public Phone(string device = null)
        {
            Console.SetOut(printed);
            printedBefore = printed.ToString().Length;
            Plugin.InAppBilling.CrossInAppBilling.Current.PayForTests(false);
            Device = device ?? Path.Combine(devices, Guid.NewGuid().ToString());
            Activity = (FormsAppCompatActivity)ActivityThread.Start(typeof(MainActivity).Assembly, Device);
            Settle();
        }

        public string Device { get; }

        public FormsAppCompatActivity Activity { get; }

        public string Screen => Activity.Screen.Text;

        /// <summary>
        /// What the phone printed since it started: screens, share sheets, the store, ads.
        /// </summary>
        public string Printed => printed.ToString().Substring(printedBefore);

        public string Analytics => File.ReadAllText(Path.Combine(Device, "analytics.log"));

        /// <summary>
        /// Runs the main thread until nothing has come for a while.
        /// </summary>
        public void Settle()
        {
            while (Looper.MainLooper.RunOne(150))
            {
            }
        }

        /// <summary>
        /// Runs the main thread until the screen shows the text, or with shown false, until it no
        /// longer does.
        /// </summary>
        public string Until(string text, int seconds = 20, bool shown = true)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            while (Screen.Contains(text) != shown)
            {
                Assert.True(DateTime.UtcNow < end, $"The screen never {(shown ? "showed" : "hid")} \"{text}\":\n{Screen}");
                Looper.MainLooper.RunOne(50);
            }
            return Screen;
        }

        /// <summary>
        /// A later launch on the same device, that shows the tabs: the welcome was closed before,
        /// and the review question and the offer of the second launch are answered no.
        /// </summary>
        public static Phone WithTabs()
        {
            var first = new Phone();
            Common.PreferencesHelper.IsWelcomeEnd = true;
            var phone = new Phone(first.Device);
            phone.Until("Нравится приложение?");
            phone.Type("2");
            phone.Until("Восстановить");
            phone.Type("back");
            phone.Until("Buy Pro");
            return phone;
        }

        public void Type(string line)
        {
            Looper.MainLooper.Type(line);
            Settle();
        }

        /// <summary>
        /// Taps the numbered line of the screen that shows the label, once it shows.
        /// </summary>
        public void Tap(string label)
        {
            Until(label);
            var line = Screen.Split('\n').LastOrDefault(l => l.Contains(label) && l.StartsWith("["));
            Assert.True(line != null, $"Nothing to tap shows \"{label}\":\n{Screen}");
            Type(Regex.Match(line, @"^\[(\d+)\]").Groups[1].Value);
        }

        /// <summary>
        /// Types the text into the editor or slider of the screen that shows the label.
        /// </summary>
        public void Enter(string label, string text)
        {
            var line = Screen.Split('\n').Single(l => l.Contains(label));
            Type(Regex.Match(line, @"\[(\d+)\]").Groups[1].Value + " " + text);
        }
    }
}
