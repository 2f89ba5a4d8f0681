// Stand-in for the Windy launcher's plugin API: a plain version of the types the weather plugin
// uses, so the plugin builds and runs without the launcher.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Media;

namespace Windy.Plugin
{
    public interface IPlugin
    {
        void Init(PluginInitContext context);
        List<Result> Query(Query query);
    }

    public interface IPluginI18n
    {
        string GetTranslatedPluginTitle();
        string GetTranslatedPluginDescription();
    }

    /// <summary>
    /// Marker for plugins that take part in the launcher's extra features.
    /// </summary>
    public interface IFeatures
    {
    }

    public interface ISettingProvider
    {
        Control CreateSettingPanel();
    }

    public interface IPublicAPI
    {
        string GetTranslation(string key);
    }

    public class PluginMetadata
    {
        public string PluginDirectory { get; set; }
    }

    public class PluginInitContext
    {
        public PluginMetadata CurrentPluginMetadata { get; set; }
        public IPublicAPI API { get; set; }
    }

    public class Query
    {
        public string Search { get; set; }
    }

    public class ActionContext
    {
    }

    public class Result
    {
        public string Title { get; set; }
        public string SubTitle { get; set; }
        public string IcoPath { get; set; }
        public int Score { get; set; }
        public string PluginDirectory { get; set; }
        public Func<ActionContext, bool> Action { get; set; }
        public Func<ResultControl> CreateResultControl { get; set; }
    }

    /// <summary>
    /// Preview shown beside a result; the launcher calls SetTheme when its theme changes.
    /// </summary>
    public class ResultControl : UserControl
    {
        public virtual void SetTheme(string theme)
        {
            bool dark = theme == "Dark";
            Foreground = dark ? Brushes.WhiteSmoke : Brushes.Black;
            Background = dark ? Brushes.Black : Brushes.WhiteSmoke;
        }
    }

    public class BaseModel
    {
    }
}

namespace Windy.Plugin.Infrastructure
{
    public interface ISavable
    {
        void Save();
    }
}

namespace Windy.Plugin.SharedCommands
{
    public static class SearchWeb
    {
        /// <summary>
        /// Opens the url with the system's default handler.
        /// </summary>
        public static void NewTabInBrowser(string url)
        {
            Process.Start(url);
        }
    }
}
