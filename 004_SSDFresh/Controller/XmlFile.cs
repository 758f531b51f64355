/*
 * Settings, backups and quicksave all go through here; Load gives null for a missing file, and
 * each caller turns that into its defaults.
 */
using System.IO;
using System.Runtime.Serialization;

namespace Controller
{
    /// <summary>
    /// Reads and writes one object as an XML file with DataContractSerializer.
    /// </summary>
    internal static class XmlFile
    {
        public static T Load<T>(string path) where T : class
        {
            if (!File.Exists(path))
            {
                return null;
            }

            using (var stream = File.OpenRead(path))
            {
                return (T) new DataContractSerializer(typeof(T)).ReadObject(stream);
            }
        }

        public static void Save<T>(string path, T value)
        {
            // Creates the folder first so the first save succeeds; File.Create then overwrites any
            // earlier file.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var stream = File.Create(path))
            {
                new DataContractSerializer(typeof(T)).WriteObject(stream, value);
            }
        }
    }
}
