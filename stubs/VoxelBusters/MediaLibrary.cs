// Stand-in for VoxelBusters Cross Platform Native Plugins' media library (NPBinding.MediaLibrary),
// the device's photo gallery. It is a stand-in: a screenshot is a blank PNG of the screen size,
// written into the "Gallery" folder of Application.persistentDataPath.
using System;
using System.IO;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    public static class NPBinding
    {
        private static readonly MediaLibrary.MediaLibrary mediaLibrary = new MediaLibrary.MediaLibrary();

        public static MediaLibrary.MediaLibrary MediaLibrary
        {
            get { return mediaLibrary; }
        }
    }
}

namespace VoxelBusters.NativePlugins.MediaLibrary
{
    public class MediaLibrary
    {
        public delegate void SaveImageToGalleryCompletion(bool _saved);

        public static string GalleryPath
        {
            get { return Path.Combine(Application.persistentDataPath, "Gallery"); }
        }

        // Calls back true when the picture is written, false when the write fails.
        public void SaveScreenshotToGallery(SaveImageToGalleryCompletion _onCompletion)
        {
            bool saved;
            try
            {
                Texture2D screenshot = new Texture2D(Screen.width, Screen.height);
                byte[] png = screenshot.EncodeToPNG();
                Directory.CreateDirectory(GalleryPath);
                string file = Path.Combine(GalleryPath, "Screenshot_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + ".png");
                for (int n = 1; File.Exists(file); n++)
                {
                    file = Path.Combine(GalleryPath, "Screenshot_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + "_" + n + ".png");
                }
                File.WriteAllBytes(file, png);
                Debug.Log("MediaLibrary: screenshot saved to " + file);
                saved = true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
            {
                Debug.LogWarning("MediaLibrary: screenshot not saved: " + e.Message);
                saved = false;
            }
            if (_onCompletion != null)
            {
                _onCompletion(saved);
            }
        }
    }
}
