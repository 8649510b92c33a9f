/*
 * Stores protobuf-net objects either as files under Application.persistentDataPath/local/ or as
 * Base64 strings. The file reads and writes share one static lock, so concurrent calls to those
 * two methods wait for each other.
 */
using System.IO;
using System.Text;
using System.Xml.Serialization;
using UnityEngine;

namespace Tools
{
    public class SaveLocal
    {
        public SaveLocal()
        {

        }

        static readonly object Locker = new object();

        #region ProtoBuf-net

        /// <summary>

        /// 类的ProtoBuf序列化.

        /// </summary>

        public static bool ProtoBufSerialize<T>(T model, string filename) where T : class
        {
            try
            {
                // Creates the folder on first use. Any exception, from here or from serialization,
                // makes the method return false instead of throwing.
                string path = Application.persistentDataPath + "/local/";
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                lock (Locker)
                    using (FileStream file = File.Create(path + filename))
                    {
                        // File.Create truncates an existing file, so each save replaces the
                        // previous contents.
                        ProtoBuf.Serializer.Serialize(file, model);
                        return true;
                    }

            }

            catch
            {

                return false;

            }

        }

        /// <summary>

        /// 类的ProtoBuf反序列化.

        /// </summary>

        public static T ProtoBufDeserialize<T>(string filename) where T : class
        {
			string path = Application.persistentDataPath + "/local/" + filename;
			// A missing file returns null, which ReadData2Local treats as a first run. Errors
			// while reading are not caught and reach the caller.
			if (File.Exists(path))
			{
				lock (Locker)
					using (FileStream file = File.OpenRead(path))
					{
                        T ret = ProtoBuf.Serializer.Deserialize<T>(file);//from file stream

						return ret;
					}
			}
			return null;
        }

        /// <summary>

        /// ProtoBuf.net序列化

        /// </summary>

        public static string Serialize<T>(T t) where T : class

        {

            using (MemoryStream stream = new MemoryStream())

            {

                ProtoBuf.Serializer.Serialize(stream, t);

                // Protobuf output is binary, so it is carried as Base64 to keep every byte
                // intact for DeSerialize.
                return System.Convert.ToBase64String(stream.ToArray());

            }

        }

        /// <summary>

        /// ProtoBuf.net反序列化

        /// </summary>

        public static T DeSerialize<T>(string content) where T : class

        {

            // Expects a string produced by Serialize; input that is not valid Base64 throws
            // FormatException.
            using (MemoryStream stream = new MemoryStream(System.Convert.FromBase64String(content)))

            {

                return ProtoBuf.Serializer.Deserialize<T>(stream);

            }

        }
        #endregion
    }
}
