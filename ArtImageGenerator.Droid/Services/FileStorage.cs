/*
 * Gives the shared code Android file paths through DependencyService: the same PNG path in the
 * app's cache folder on every call, and paths under its private files folder.
 */
using System.IO;
using ArtImageGenerator.Droid.Services;
using ArtImageGenerator.Services;
using Xamarin.Forms;

[assembly: Dependency(typeof(FileStorage))]
namespace ArtImageGenerator.Droid.Services
{
    public class FileStorage : IFileStorage
    {
        /// <summary>
        /// The image shared from the preview is written here.
        /// </summary>
        public string GetCachePath()
        {
            return Path.Combine(Android.App.Application.Context.CacheDir.AbsolutePath, "share_image.png");
        }

        public string GetPathForImageFile(string fileName)
        {
            // fileName is joined as given, so a rooted name replaces the files folder in
            // Path.Combine.
            return Path.Combine(Android.App.Application.Context.FilesDir.AbsolutePath, fileName);
        }
    }
}
