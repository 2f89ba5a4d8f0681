using System.Collections.Generic;
using System.Linq;
using Windy.Infrastructure.Storage;
using Windy.Plugin.Infrastructure;

namespace Windy.Plugin.Weather.ViewModels
{
    /// <summary>
    /// Loads the stored settings when constructed; Main creates a new one on each Init.
    /// </summary>
    public class SettingsViewModel : BaseModel, ISavable
    {
        public SettingsViewModel()
        {
            _storage = new PluginJsonStorage<Settings>();
            Settings = _storage.Load();
        }

        public Settings Settings { get; set; }

        /// <summary>
        /// The ViewModel only support setting the float number
        /// decimal places range from 1 to 20.
        /// </summary>
        public IEnumerable<int> MaxDecimalPlacesRange => Enumerable.Range(1, 20);


        private readonly PluginJsonStorage<Settings> _storage;

        /// <summary>
        /// Persists through the same storage object that loaded Settings, so Settings should not be
        /// replaced by another instance.
        /// </summary>
        public void Save()
        {
            _storage.Save();
        }
    }
}
