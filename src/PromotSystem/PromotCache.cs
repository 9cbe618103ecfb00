using System.IO;
using UnityEngine;

namespace PromotSystem
{
    /// <summary>
    /// The folder where promo files (videos, pictures) are kept on the device.
    /// </summary>
    public static class PromotCache
    {
        public static string CachesDir
        {
            get { return Path.Combine(Application.persistentDataPath, "PromotCaches"); }
        }

        /// <summary>
        /// Writes data to fileName (a path relative to CachesDir) and returns the full path. With
        /// keepExisting an existing file is left as it is.
        /// </summary>
        public static string SaveFileToCachesDir(string fileName, byte[] data, bool keepExisting)
        {
            string path = Path.Combine(CachesDir, fileName);
            if (keepExisting && File.Exists(path))
            {
                return path;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, data);
            return path;
        }
    }
}
