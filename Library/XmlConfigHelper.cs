/*
 * Loads and saves one T as XML at a fixed path through a single XmlSerializer. When the file is
 * missing, LoadConfig saves a new default T and returns that same instance, so a first load leaves
 * a file behind. Otherwise it deserializes the file. SaveConfig creates the folder first and
 * overwrites any earlier content.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace Library
{
    /// <summary>
    /// XML 配置文件读写：文件不存在时用默认配置创建
    /// </summary>
    public class XmlConfigHelper<T> : IDisposable where T : new()
    {
        private readonly string _FileName;
        private readonly XmlSerializer _Serializer = new XmlSerializer(typeof(T));

        public XmlConfigHelper(string fileName)
        {
            _FileName = fileName;
        }

        public T LoadConfig()
        {
            if (!File.Exists(_FileName))
            {
                var config = new T();
                SaveConfig(config);
                return config;
            }

            using (var stream = File.OpenRead(_FileName))
            {
                return (T)_Serializer.Deserialize(stream);
            }
        }

        public void SaveConfig(T config)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_FileName));
            using (var stream = File.Create(_FileName))
            {
                _Serializer.Serialize(stream, config);
            }
        }

        public void Dispose()
        {
        }
    }
}
