// Stand-in for the PhotoBrowser.Forms package (Stormlion.PhotoBrowser): Show() prints the photo
// the full-screen browser opens at ("[PhotoBrowser] <n>/<count> <title> <url>") and keeps it in
// PhotoBrowser.LastShown.
using System;
using System.Collections.Generic;
using Xamarin.Essentials;

namespace Stormlion.PhotoBrowser
{
    public class Photo
    {
        public string Title { get; set; }

        public string URL { get; set; }
    }

    /// <summary>
    /// Not part of the real API: which photo a browser opened at.
    /// </summary>
    public class ShownPhoto
    {
        public ShownPhoto(Photo photo, int index, int count)
        {
            Photo = photo;
            Index = index;
            Count = count;
        }

        public Photo Photo { get; }

        public int Index { get; }

        public int Count { get; }
    }

    public class PhotoBrowser
    {
        /// <summary>
        /// The photo the last Show() opened at, or null when nothing was shown (or it had no
        /// photos). Settable so a test can reset it.
        /// </summary>
        public static ShownPhoto LastShown { get; set; }

        public List<Photo> Photos { get; set; }

        public bool EnableGrid { get; set; }

        public int StartIndex { get; set; }

        public void Show()
        {
            var photos = Photos ?? new List<Photo>();
            if (photos.Count == 0)
            {
                LastShown = null;
                DeviceLog.Add("[PhotoBrowser] no photos");
                return;
            }

            var index = Math.Max(0, Math.Min(StartIndex, photos.Count - 1));
            var photo = photos[index];
            LastShown = new ShownPhoto(photo, index, photos.Count);
            DeviceLog.Add($"[PhotoBrowser] {index + 1}/{photos.Count} {photo?.Title} {photo?.URL}");
        }
    }
}
