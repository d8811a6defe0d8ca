/*
 * Reads text from resources embedded in this assembly. It also reads, writes and checks files by
 * name in the platform's local application data folder. Reads return null when the resource or
 * file is absent, and a failed write returns false.
 */
namespace BelroVio.Services.File
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// Embedded resources of this assembly are read-only; the local app data folder is read and
    /// written.
    /// </summary>
    public class FileService : IFileService
    {
        private static readonly System.Reflection.Assembly Assembly = typeof(FileService).Assembly;

        /// <summary>
        /// Looked up on every call and combined with each file name passed in.
        /// </summary>
        private static string LocalAppDataFolder => Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

        public List<string> GetEmbeddedResourceNames()
        {
            return Assembly.GetManifestResourceNames().ToList();
        }

        /// <summary>
        /// path is a manifest resource name, as listed by GetEmbeddedResourceNames.
        /// </summary>
        public string ReadStringFromAssemblyEmbeddedResource(string path)
        {
            using (var stream = Assembly.GetManifestResourceStream(path))
            {
                // An unknown resource name gives a null stream, so this returns null.
                if (stream == null)
                    return null;

                using (var reader = new StreamReader(stream))
                    return reader.ReadToEnd();
            }
        }

        public string ReadStringFromLocalAppDataFolder(string fileName)
        {
            var path = Path.Combine(LocalAppDataFolder, fileName);
            return System.IO.File.Exists(path) ? System.IO.File.ReadAllText(path) : null;
        }

        public bool WriteStringToLocalAppDataFolder(string fileName, string textToWrite)
        {
            try
            {
                // Creates the file, or replaces its whole content if it already exists.
                System.IO.File.WriteAllText(Path.Combine(LocalAppDataFolder, fileName), textToWrite);
                return true;
            }
            catch (Exception)
            {
                // Any exception, such as an I/O or permission error, becomes false, so callers
                // learn only that the write failed.
                return false;
            }
        }

        public bool ExistsInLocalAppDataFolder(string fileName)
        {
            return System.IO.File.Exists(Path.Combine(LocalAppDataFolder, fileName));
        }
    }
}
