using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// Tests change the working folder, where the program keeps its list cache and log, and the
// proxy that sends its web requests to the stand-in site.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MangaGrapper.Tests
{
    /// <summary>
    /// Makes a new temporary folder the working folder, and goes back on Dispose.
    /// </summary>
    sealed class WorkingFolder : IDisposable
    {
        private readonly string previous = Directory.GetCurrentDirectory();

        public WorkingFolder()
        {
            FolderPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(FolderPath);
            Directory.SetCurrentDirectory(FolderPath);
        }

        public string FolderPath { get; private set; }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(previous);
        }
    }

    /// <summary>
    /// Starts stubs/mangable_site.py on a free port and sends the program's web requests to it
    /// as their proxy, so MGRUtil.Mangable is used unchanged. Dispose stops it.
    /// </summary>
    sealed class StandInSite : IDisposable
    {
        private readonly IWebProxy previousProxy = WebRequest.DefaultWebProxy;
        private readonly Process process;

        public StandInSite(double delay = 0)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(folder, "stubs", "mangable_site.py")))
                folder = Path.GetDirectoryName(folder.TrimEnd(Path.DirectorySeparatorChar));
            string arguments = string.Format(CultureInfo.InvariantCulture, "\"{0}\" --port 0 --delay {1}",
                Path.Combine(folder, "stubs", "mangable_site.py"), delay);
            process = Process.Start(new ProcessStartInfo("python3", arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", int.Parse(process.StandardOutput.ReadLine()));
        }

        public void Dispose()
        {
            WebRequest.DefaultWebProxy = previousProxy;
            process.Kill();
            process.WaitForExit();
        }
    }

    static class Wait
    {
        /// <summary>
        /// Pumps the window messages until the condition holds, for at most 20 seconds.
        /// </summary>
        public static void Until(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < 20000)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(condition());
        }
    }
}
