// Stand-in for Firebase Analytics: each logged event is written as a line of analytics.log in the
// device folder, where a person can read it.
using System;
using System.IO;

namespace Firebase.Analytics
{
    public class FirebaseAnalytics
    {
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
            File.AppendAllText(log, $"{DateTime.UtcNow:O} {name}{Environment.NewLine}");
        }
    }
}
