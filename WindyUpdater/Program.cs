/*
 * Downloads an installer from the URL in the first argument, kills every running windy process,
 * runs the installer with /S and waits for it, then starts Windy.exe. Response maps a JSON ver/url
 * pair.
 */
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Cache;
using System.Threading;

namespace Windy.Updater {
    static class Program {
        [STAThread]
        static void Main(string[] args) {

            // A missing argument throws here; the relative tempPath places the download in the
            // current working directory.
            var url = args[0];
            var tempPath = "windy update.exe";

            using (var w = new WebClient()) {
                // No cached copy is read or stored, so the installer is always fetched fresh.
                w.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
                w.DownloadFile(new Uri(url), tempPath);
            }

            var procs = Process.GetProcessesByName("windy");
            foreach(var proc in procs) {
                proc.Kill();
                Thread.Sleep(2000);
                proc.WaitForExit();
                proc.Dispose();
            }
            Thread.Sleep(2000);

            Process installer = new Process();
            installer.StartInfo.FileName = tempPath;
            installer.StartInfo.Arguments = " /S";
            installer.Start();
            installer.WaitForExit();

            Process launcher = new Process();
            launcher.StartInfo.FileName = "Windy.exe";
            launcher.Start();
        }
    }

    [Serializable]
    public class Response {
        [JsonProperty(PropertyName = "ver")]
        public string ver { get; set; }

        [JsonProperty(PropertyName = "url")]
        public string url { get; set; }
    }
}
