// Stand-in for the phone: installs the Android head into the device folder (PHONE_DEVICE, else
// ./device), starts its launcher activity and runs the main thread with the terminal's input.
using System;
using Android.App;
using Android.OS;

ActivityThread.Start(typeof(ArtImageGenerator.Droid.MainActivity).Assembly, System.Environment.GetEnvironmentVariable("PHONE_DEVICE") ?? "device");
Looper.MainLooper.Loop(Console.In);
