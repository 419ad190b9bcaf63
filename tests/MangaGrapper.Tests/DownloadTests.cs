/*
 * Downloads Blue Harbor's chapters from the StandInSite server, where chapter 1 has six pages and
 * chapter 2 has one. Both the download dialog and the Downloader must save every page in the
 * expected folder layout. Progress must stay within 0 to 100, and log.txt must record the start
 * and the end. Aborting must still end with the completion callback. MGRUtil.Download must treat a
 * missing image as handled and logged, but report a failed write as false.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace MangaGrapper.Tests
{
    public class DownloadTests
    {
        private static Manga BlueHarbor()
        {
            // Chapter 1 has 6 pages, chapter 2 has 1.
            return new Manga { Name = "Blue Harbor", URL = "http://mangable.com/Blue%20Harbor/", MangaSite = MGRUtil.Mangable };
        }

        /// <summary>
        /// Makes the paths relative to the folder, with forward slashes, and sorts them so they
        /// compare with BlueHarborFiles. The +1 drops the separator after the folder path.
        /// </summary>
        private static string[] SavedFiles(string folder)
        {
            return Directory.GetFiles(folder, "*", SearchOption.AllDirectories)
                .Select(f => f.Substring(folder.Length + 1).Replace('\\', '/')).OrderBy(f => f).ToArray();
        }

        /// <summary>
        /// Expected layout: a manga folder, then the manga name with a three-digit chapter number,
        /// then two-digit page file names.
        /// </summary>
        private static readonly string[] BlueHarborFiles =
        {
            "Blue Harbor/Blue Harbor_001/page01.png", "Blue Harbor/Blue Harbor_001/page02.png",
            "Blue Harbor/Blue Harbor_001/page03.png", "Blue Harbor/Blue Harbor_001/page04.png",
            "Blue Harbor/Blue Harbor_001/page05.png", "Blue Harbor/Blue Harbor_001/page06.png",
            "Blue Harbor/Blue Harbor_002/page01.png",
        };

        [Fact]
        public void DownloadDialogSavesEveryPageAndClosesByItself()
        {
            // A fresh working folder per test, because log.txt is read from the working folder.
            using (WorkingFolder folder = new WorkingFolder())
            using (new StandInSite(0.05))
            {
                string saveTo = Path.Combine(folder.FolderPath, "saved");
                Directory.CreateDirectory(saveTo);

                // Returns once the dialog has closed.
                new DownloadForm(null, BlueHarbor().GetChapterList(), saveTo);

                Assert.Equal(BlueHarborFiles, SavedFiles(saveTo));
            }
        }

        [Fact]
        public void DownloaderWaitsForChaptersOfUnequalLengthAndKeepsProgressWithin100()
        {
            using (WorkingFolder folder = new WorkingFolder())
            using (new StandInSite(0.05))
            {
                // Not created here, so the Downloader must make the folder itself.
                string saveTo = Path.Combine(folder.FolderPath, "saved");
                List<double> progress = new List<double>();
                ManualResetEvent completed = new ManualResetEvent(false);

                new Downloader().StartDownloading(BlueHarbor().GetChapterList(), saveTo,
                    (percent, elapsed, left) => { lock (progress) progress.Add(percent); }, () => completed.Set());

                // A 30 second limit, so a hung download fails the test instead of blocking it.
                Assert.True(completed.WaitOne(30000));
                Assert.Equal(BlueHarborFiles, SavedFiles(saveTo));
                // Every saved file must have content.
                Assert.All(Directory.GetFiles(saveTo, "*", SearchOption.AllDirectories), f => Assert.NotEqual(0, new FileInfo(f).Length));
                // The progress callback may run on other threads, so the list is read under the
                // same lock that it is written under.
                lock (progress) Assert.All(progress, p => Assert.InRange(p, 0, 100));
                string log = File.ReadAllText("log.txt");
                Assert.Contains("Download started.", log);
                Assert.Contains("Download completed. Total time: ", log);
            }
        }

        [Fact]
        public void AbortDownloadingEndsTheRunWithTheCompleteCallback()
        {
            using (WorkingFolder folder = new WorkingFolder())
            using (new StandInSite(0.5))
            {
                string saveTo = Path.Combine(folder.FolderPath, "saved");
                ICollection<Chapter> chapters = BlueHarbor().GetChapterList();
                ManualResetEvent completed = new ManualResetEvent(false);
                Downloader downloader = new Downloader();

                downloader.StartDownloading(chapters, saveTo, (percent, elapsed, left) => { }, () => completed.Set());
                // Aborts straight after starting, and the 0.5 delay keeps the run from finishing
                // first. Completion must still fire, and not all seven files may exist.
                downloader.AbortDownloading();

                Assert.True(completed.WaitOne(10000));
                // A save folder that was never created also passes.
                Assert.False(Directory.Exists(saveTo) && SavedFiles(saveTo).Length == BlueHarborFiles.Length);
            }
        }

        [Fact]
        public void AMissingImageIsSkippedAndLoggedButOtherFailuresAreNot()
        {
            using (WorkingFolder folder = new WorkingFolder())
            using (new StandInSite())
            {
                // This page is not served, yet Download returns true and logs "URL: " with the
                // address.
                string missing = "http://mangable.com/images/Blue%20Harbor/1/page99.png";
                Assert.True(MGRUtil.Download(missing, Path.Combine(folder.FolderPath, "page99.png")));
                Assert.Contains("URL: " + missing, File.ReadAllText("log.txt"));

                // The folder does not exist, so writing the file fails and Download returns false.
                string unwritable = Path.Combine(folder.FolderPath, "no such folder", "page01.png");
                Assert.False(MGRUtil.Download("http://mangable.com/images/Blue%20Harbor/1/page01.png", unwritable));
            }
        }
    }
}
