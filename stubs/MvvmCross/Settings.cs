// Stand-in for Cheesebaron.MvxPlugins.Settings (not served by any registry here): the settings
// interface the core calls, kept in a JSON file of its own.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Cheesebaron.MvxPlugins.Settings.Interfaces;
using Newtonsoft.Json;

namespace Cheesebaron.MvxPlugins.Settings.Interfaces
{
    public interface ISettings
    {
        T GetValue<T>(string key, T defaultValue = default(T), bool roaming = false);

        bool AddOrUpdateValue<T>(string key, T value = default(T), bool roaming = false);

        bool DeleteValue(string key, bool roaming = false);
    }
}

namespace Cheesebaron.MvxPlugins.Settings
{
    public class FileSettings : ISettings
    {
        private readonly string _path;

        public FileSettings(string path)
        {
            _path = path;
        }

        public T GetValue<T>(string key, T defaultValue = default(T), bool roaming = false)
        {
            string value;
            return Read().TryGetValue(key, out value)
                ? (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture)
                : defaultValue;
        }

        /// <summary>
        /// The roaming argument is ignored here, unlike the plugin, which keeps roaming values in
        /// roaming storage where the platform offers it.
        /// </summary>
        public bool AddOrUpdateValue<T>(string key, T value = default(T), bool roaming = false)
        {
            lock (this)
            {
                var values = Read();
                values[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
                File.WriteAllText(_path, JsonConvert.SerializeObject(values));
            }

            return true;
        }

        public bool DeleteValue(string key, bool roaming = false)
        {
            lock (this)
            {
                var values = Read();
                var removed = values.Remove(key);
                File.WriteAllText(_path, JsonConvert.SerializeObject(values));
                return removed;
            }
        }

        private Dictionary<string, string> Read()
        {
            lock (this)
            {
                // A missing or empty file holds no values.
                return (File.Exists(_path) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(_path)) : null)
                    ?? new Dictionary<string, string>();
            }
        }
    }
}
