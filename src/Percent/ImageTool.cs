/*
 * Deletes the images folder in Unity's temporary cache, with all its contents, when it exists.
 */
using System.IO;
using UnityEngine;

namespace Percent
{
    public class ImageTool
    {
        public void deleteAllCache()
        {
            string dir = Path.Combine(Application.temporaryCachePath, "images");
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }
    }
}
