// Stand-in for Firebase Analytics: each logged event is written as a line of analytics.log in the
// device folder, where a person can read it.
using System;
using System.IO;

namespace Firebase.Analytics
{
    public class FirebaseAnalytics
    {
        static readonly object writing = new object();
        readonly string log;

        FirebaseAnalytics(string log)
        {
            this.log = log;
        }

        public static FirebaseAnalytics GetInstance(Android.Content.Context context)
        {
            return new FirebaseAnalytics(Path.Combine(Path.GetDirectoryName(context.FilesDir.AbsolutePath), "analytics.log"));
        }

        public void LogEvent(string name, Android.OS.Bundle parameters)
        {
            // Events come from several threads, and two appends at once would write at one end.
            lock (writing)
                File.AppendAllText(log, $"{DateTime.UtcNow:O} {name}{Environment.NewLine}");
        }
    }
}
