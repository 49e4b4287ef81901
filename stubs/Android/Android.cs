// Stand-in for the Android platform (Mono.Android) that the Android head is built against: the
// activity and its context, the main thread's message loop and the part of the OS that starts the
// activity marked MainLauncher. The phone's folders live in one device folder on this machine.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace Java.IO
{
    public class File
    {
        public File(string path)
        {
            AbsolutePath = Path.GetFullPath(path);
            Directory.CreateDirectory(AbsolutePath);
        }

        public string AbsolutePath { get; }
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        /// <summary>
        /// Resource ids of this stand-in are the values written in Resource.Designer.cs.
        /// </summary>
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.Content
{
    public class Context
    {
        public Java.IO.File FilesDir => new Java.IO.File(Path.Combine(App.ActivityThread.DeviceFolder, "files"));

        public Java.IO.File CacheDir => new Java.IO.File(Path.Combine(App.ActivityThread.DeviceFolder, "cache"));
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
    }

    public class Activity : Content.Context
    {
        protected internal virtual void OnCreate(OS.Bundle savedInstanceState)
        {
        }
    }

    public static class Application
    {
        public static Content.Context Context { get; internal set; }
    }

    /// <summary>
    /// The part of the OS that installs and starts the app: a fresh device folder is a fresh
    /// install.
    /// </summary>
    public static class ActivityThread
    {
        public static string DeviceFolder { get; private set; }

        public static Activity Start(Assembly apk, string deviceFolder)
        {
            DeviceFolder = Path.GetFullPath(deviceFolder);
            // As on Android, the personal folders of .NET are in the app's files folder (on Linux,
            // the documents are in $HOME/Documents) and the temporary folder is its cache.
            var files = new Java.IO.File(Path.Combine(DeviceFolder, "files")).AbsolutePath;
            new Java.IO.File(Path.Combine(files, "Documents"));
            System.Environment.SetEnvironmentVariable("HOME", files);
            System.Environment.SetEnvironmentVariable("TMPDIR", new Java.IO.File(Path.Combine(DeviceFolder, "cache")).AbsolutePath);
            OS.Looper.Prepare();
            var type = apk.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            var activity = (Activity)Activator.CreateInstance(type);
            Application.Context = activity;
            activity.OnCreate(null);
            return activity;
        }
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }

    public static class Environment
    {
        public const string DirectoryPictures = "Pictures";

        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
        {
            return new Java.IO.File(Path.Combine(App.ActivityThread.DeviceFolder, type));
        }
    }

    /// <summary>
    /// The main thread's message loop: posted work and the lines a person types run on it one at
    /// a time. A line goes to the oldest ReadLineAsync waiting for one, else to LineTyped.
    /// </summary>
    public sealed class Looper : SynchronizationContext
    {
        readonly BlockingCollection<Action> messages = new BlockingCollection<Action>();
        readonly Queue<TaskCompletionSource<string>> readers = new Queue<TaskCompletionSource<string>>();
        Thread thread;
        bool quit;

        public static Looper MainLooper { get; private set; }

        public event Action<string> LineTyped;

        public event Action MessageHandled;

        public bool IsCurrentThread => Thread.CurrentThread == thread;

        public static void Prepare()
        {
            MainLooper = new Looper { thread = Thread.CurrentThread };
            SetSynchronizationContext(MainLooper);
        }

        public void Post(Action action)
        {
            messages.Add(action);
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            messages.Add(() => d(state));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsCurrentThread)
            {
                d(state);
                return;
            }
            using var done = new ManualResetEventSlim();
            Post(() => { d(state); done.Set(); });
            done.Wait();
        }

        public Task<string> ReadLineAsync()
        {
            var reader = new TaskCompletionSource<string>();
            readers.Enqueue(reader);
            return reader.Task;
        }

        public void Type(string line)
        {
            Post(() =>
            {
                if (readers.Count > 0)
                    readers.Dequeue().SetResult(line);
                else
                    LineTyped?.Invoke(line);
            });
        }

        /// <summary>
        /// Runs one message, waiting for it at most timeoutMs; false when none came. Either way
        /// MessageHandled follows, so the screen keeps up with work done off the main thread.
        /// </summary>
        public bool RunOne(int timeoutMs)
        {
            var came = messages.TryTake(out var message, timeoutMs);
            message?.Invoke();
            MessageHandled?.Invoke();
            return came;
        }

        /// <summary>
        /// Runs until Quit, with each line of input typed in; the end of input quits.
        /// </summary>
        public void Loop(TextReader input)
        {
            new Thread(() =>
            {
                string line;
                while ((line = input.ReadLine()) != null)
                    Type(line);
                Quit();
            }) { IsBackground = true }.Start();
            while (!quit)
                RunOne(250);
        }

        public void Quit()
        {
            Post(() => quit = true);
        }
    }
}
