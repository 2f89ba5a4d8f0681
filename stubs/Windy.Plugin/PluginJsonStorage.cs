// Stand-in for the Windy launcher's plugin settings storage.
using System;
using System.IO;
using Newtonsoft.Json;

namespace Windy.Infrastructure.Storage
{
    /// <summary>
    /// Keeps a T as JSON in Settings/Plugins/&lt;T's assembly&gt;/&lt;T&gt;.json beside the launcher.
    /// </summary>
    public class PluginJsonStorage<T> where T : new()
    {
        private readonly string _path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Settings", "Plugins",
            typeof(T).Assembly.GetName().Name, typeof(T).Name + ".json");
        private T _data;

        public T Load()
        {
            _data = File.Exists(_path) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(_path)) : new T();
            return _data;
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            File.WriteAllText(_path, JsonConvert.SerializeObject(_data, Formatting.Indented));
        }
    }
}
