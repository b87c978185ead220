/*
 * Makes a deep copy of an object by serializing it into memory with BinaryFormatter and reading it
 * back, so the type must be serializable.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    public static class FrmHelper
    {
        public static T Clone<T>(T instance) where T : class
        {
            var binaryFormatter = new BinaryFormatter();
            var memoryStream = new MemoryStream();

            binaryFormatter.Serialize(memoryStream, instance);
            // Serialize leaves the stream at its end, so it is rewound before reading back.
            memoryStream.Seek(0, SeekOrigin.Begin);

            return binaryFormatter.Deserialize(memoryStream) as T;
        }
    }
}
