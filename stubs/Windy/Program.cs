// Stand-in for the Windy launcher: does the launcher's part for the weather plugin and no more.
// The plugin's files lie in this program's own folder. The arguments, joined, are the typed text;
// the first result's preview is shown in a window, where Enter or a double-click runs the
// result's action, T switches the theme between Light and Dark, and closing saves the settings.
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using Windy.Plugin;

namespace Windy.Launcher
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            var directory = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            var plugin = new Windy.Plugin.Weather.Main();
            plugin.Init(new PluginInitContext
            {
                CurrentPluginMetadata = new PluginMetadata { PluginDirectory = directory },
                API = new PublicAPI(Path.Combine(directory, "Languages", "en.xaml"))
            });
            Console.WriteLine(plugin.GetTranslatedPluginTitle());
            Console.WriteLine(plugin.GetTranslatedPluginDescription());

            var results = plugin.Query(new Query { Search = string.Join(" ", args) });
            foreach (var result in results)
                Console.WriteLine(result.Title);
            var shown = results.FirstOrDefault();

            var theme = "Light";
            var window = new Window { Title = "Windy", Width = 400, Height = 600, Content = shown?.CreateResultControl() };
            window.KeyDown += (s, e) =>
            {
                if (e.Key == Key.Enter)
                    shown?.Action(new ActionContext());
                else if (e.Key == Key.T)
                    plugin.SetTheme(theme = theme == "Dark" ? "Light" : "Dark");
            };
            window.MouseDoubleClick += (s, e) => shown?.Action(new ActionContext());
            window.Closed += (s, e) => plugin.Save();
            new Application().Run(window);
        }
    }

    /// <summary>
    /// The launcher's API as the plugin sees it: translations come from the plugin's language file.
    /// </summary>
    class PublicAPI : IPublicAPI
    {
        private readonly ResourceDictionary _strings;

        public PublicAPI(string languageFile)
        {
            using (var stream = File.OpenRead(languageFile))
                _strings = (ResourceDictionary)XamlReader.Load(stream);
        }

        public string GetTranslation(string key)
        {
            return _strings[key] as string;
        }
    }
}
