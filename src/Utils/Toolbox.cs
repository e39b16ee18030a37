/*
 * Converts objects to bytes and back with BinaryFormatter, so the type and everything it holds
 * must be serializable.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace VeldeFen.Library.Utils
{
    public static class Toolbox
    {
        public static byte[] ToByteArray<T>(T data)
        {
            using (var ms = new MemoryStream())
            {
                new BinaryFormatter().Serialize(ms, data);
                return ms.ToArray();
            }
        }

        public static T FromByteArray<T>(byte[] bytes)
        {
            using (var ms = new MemoryStream(bytes, 0, bytes.Length))
            {
                var bf = new BinaryFormatter();
                ms.Seek(0, SeekOrigin.Begin);
                try
                {
                    // Any failure while reading, or when casting to T, returns default(T) instead
                    // of throwing; a null array throws before this try.
                    return (T)bf.Deserialize(ms);
                }
                catch (Exception)
                {
                    return default;
                }
            }
        }
    }
}
