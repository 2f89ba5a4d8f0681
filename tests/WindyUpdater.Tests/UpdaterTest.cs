/*
 * Checks the updater from the outside, on Mono. It downloads the installer from a one-shot local
 * HTTP server, ends a running process named windy, and runs the installer with /S. The updater
 * runs in a temporary folder that holds the built Windy.exe and a process named windy that sleeps
 * for 60 seconds. The test then compares the saved file, the sleeping process and the updater's
 * output.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xunit;

namespace Windy.Updater.Tests
{
    public class UpdaterTest
    {
        // bin/<configuration>/net10.0 of this project, under tests/WindyUpdater.Tests.
        static readonly DirectoryInfo Output = new DirectoryInfo(AppContext.BaseDirectory);
        /// <summary>
        /// Five levels up from tests/WindyUpdater.Tests/bin/&lt;configuration&gt;/net10.0 is the
        /// repository root.
        /// </summary>
        static readonly string Root = Path.GetFullPath(Path.Combine(Output.FullName, "../../../../.."));
        /// <summary>
        /// Output.Parent.Name is the test's own build configuration, so the net48 builds of the
        /// same configuration are used.
        /// </summary>
        static string Built(string project, string file) =>
            Path.Combine(Root, project, "bin", Output.Parent.Name, "net48", file);

        [Fact]
        public async Task DownloadsEndsLauncherRunsInstallerSilently()
        {
            var folder = Directory.CreateTempSubdirectory("windy").FullName;
            File.Copy(Built("stubs/Windy", "Windy.exe"), Path.Combine(folder, "Windy.exe"));
            var installer = File.ReadAllBytes(Built("stubs/WindySetup", "WindySetup.exe"));

            File.Copy("/bin/sleep", Path.Combine(folder, "windy"));
            using var launcher = Process.Start(Path.Combine(folder, "windy"), "60");

            // Port 0 lets the system pick a free port, which the url below reads back.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var served = Task.Run(async () =>
            {
                using var client = await listener.AcceptTcpClientAsync();
                using var stream = client.GetStream();
                var reader = new StreamReader(stream);
                // Skips the request line and headers up to the blank line, so any requested path
                // gets the installer.
                while (!string.IsNullOrEmpty(await reader.ReadLineAsync())) { }
                var head = $"HTTP/1.0 200 OK\r\nContent-Length: {installer.Length}\r\nConnection: close\r\n\r\n";
                await stream.WriteAsync(System.Text.Encoding.ASCII.GetBytes(head));
                await stream.WriteAsync(installer);
            });
            var url = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/WindySetup.exe";

            try
            {
                var start = new ProcessStartInfo("mono") { WorkingDirectory = folder, RedirectStandardOutput = true };
                start.ArgumentList.Add(Built("WindyUpdater", "WindyUpdater.exe"));
                start.ArgumentList.Add(url);
                using var updater = Process.Start(start);
                // Stdout is read to the end before WaitForExit, so a full pipe cannot stall the
                // updater.
                var output = await updater.StandardOutput.ReadToEndAsync();
                Assert.True(updater.WaitForExit(60000));
                // Checked before waiting on the server, which an updater that never connects would leave waiting.
                Assert.Equal(0, updater.ExitCode);
                await served;
                Assert.Equal(installer, File.ReadAllBytes(Path.Combine(folder, "windy update.exe")));
                // The windy process would still be sleeping unless the updater ended it.
                Assert.True(launcher.HasExited);
                Assert.Contains("installed /S", output);
            }
            finally
            {
                // Runs even after a failed assertion, so no listener, sleeping process or
                // temporary folder is left behind.
                listener.Stop();
                if (!launcher.HasExited)
                    launcher.Kill();
                Directory.Delete(folder, true);
            }
        }
    }
}
