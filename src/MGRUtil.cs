/*
 * Static helpers for the scraper. It holds per-site descriptions with the regex patterns that the
 * scraping code matches against pages, and it saves images into one folder per manga and chapter.
 * It also writes an append-only log file and checks folders, URLs and page URL sequences.
 * Downloads report failure as a bool instead of an exception, and TryDownload turns that into a
 * retry loop with no limit.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using ZaltebexUtils;

namespace MangaGrapper
{
    class MGRUtil
    {
        private static StreamWriter logWriter;

        /// <summary>
        /// Each site property builds a new MangaSite on every get, so a caller may change the
        /// returned object without affecting later reads.
        /// </summary>
        internal static MangaSite MangaReader
        {
            get
            {
                return new MangaSite()
                {
                    ChapterNamePattern = ": [^<]*<",
                    ChapterNumberPattern = "[0-9]+</a> :",
                    ChapterPattern = "href=\"[^#\"]+\" class=\"chico\">[^<]+</a> : [^<]*<",
                    ChapterTotalPagePattern = "</select> of [^<]+<",
                    MangaListURL = "http://www.mangareader.net/alphabetical",
                    MangaNamePattern = ">[^<]+<",
                    MangaNextPagePattern = string.Empty,
                    MangaPattern = "<li><a href=\"[^#\"]+\">[^<]*</a>",
                    MatureParam = string.Empty,
                    Name = "MangaReader",
                    PageImagePattern = "<img id=\"img\" src=\"[^#\"]+\"",
                    PageNextPagePattern = "href=\"[^#\"]+\"><img id=\"img\"",
                };
            }
        }

        internal static MangaSite MangaFox
        {
            get
            {
                return new MangaSite()
                {
                    ChapterNamePattern = ": [^<]*<",
                    ChapterNumberPattern = "Ch.[0-9]+",
                    ChapterPattern = "href=\"[^#\"]+\" class=\"chico\">[^<]+</a>[^<]*</td>",
                    ChapterTotalPagePattern = "of [^<]+<",
                    MangaListURL = "http://www.mangafox.com/directory/all/",
                    MangaPattern = "href=\"[^#\"]+\" class=\"manga_[^\"]*\">[^<]+<",
                    MangaNamePattern = ">[^<]+<",
                    MangaNextPagePattern = "<a href=\"[^#\"]+\"><span class=\"next\">Next",
                    MatureParam = "?no_warning=1",
                    Name = "MangaFox",
                    PageImagePattern = "enlarge\\(\\);\"><img src=\"[^\"]+\"",
                    PageNextPagePattern = "href=\"[^#\"]+\" onclick=\"return enlarge",
                };
            }
        }

        internal static MangaSite Mangable
        {
            get
            {
                return new MangaSite()
                {
                    ChapterNamePattern = string.Empty,
                    ChapterNumberPattern = "Chapter [0-9]+",
                    ChapterPattern = "href=\"[^#\"]+\" title=\"[^\"]+ Chapter [0-9]+\"",
                    ChapterTotalPagePattern = "</select>[^<]+Of [0-9]+[^<]+<",
                    MangaListURL = "http://mangable.com/manga-list/",
                    MangaPattern = "href=\"[^#\"]+\" title=\"[^\"]+ Manga\"",
                    MangaNamePattern = "title=\"[^\"]+ Manga\"",
                    MangaNextPagePattern = string.Empty,
                    MatureParam = string.Empty,
                    Name = "Mangable",
                    PageImagePattern = "title=\"[^\"]+\"><img src=\"[^#\"]+\"",
                    PageNextPagePattern = "href=\"[^#\"]+\" title=\"[^\"]+ Chapter [0-9]+\"><img",
                };
            }
        }

        /// <summary>
        /// Builds the target path, creating its folder first, then downloads to it.
        /// </summary>
        internal static bool Download(string url, Chapter chapter, string saveTo)
        {
            string saveAs = GenerateFilePath(saveTo, chapter, url);
            return Download(url, saveAs);
        }

        /// <summary>
        /// Returns false on any failure so that TryDownload retries. A message containing 404
        /// returns true, so a missing image is skipped instead of retried. Every failure is logged
        /// with its URL and target path.
        /// </summary>
        internal static bool Download(string url, string filePath)
        {
            try
            {
                NetUtil.DownloadFile(url, filePath);
            }
            catch (Exception ex)
            {
                StringBuilder log = new StringBuilder();
                log.Append("EXCEPTION: " + ex.Message + ".");
                log.Append("URL: " + url + ".");
                log.Append("SAVEAS: " + filePath + ".");
                WriteLog(log.ToString());

                if (ex.Message.Contains("404"))
                    return true; //ignore bad file
                else
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Each call opens log.txt in the working directory for append, writes the time, date,
        /// message and a dashed separator, and closes the file; an IOException retries after one
        /// second with no limit on attempts.
        /// </summary>
        internal static void WriteLog(string logMessage)
        {
            try
            {
                using (logWriter = File.AppendText("log.txt"))
                {
                    lock (logWriter)
                    {
                        logWriter.Write("\r\nLog Entry : ");
                        logWriter.WriteLine("{0} {1}", DateTime.Now.ToLongTimeString(),
                            DateTime.Now.ToLongDateString());
                        logWriter.WriteLine("  :");
                        logWriter.WriteLine("  :{0}", logMessage);
                        logWriter.WriteLine("-------------------------------");
                        logWriter.Flush();
                        logWriter.Close();
                    }
                }
            }
            catch (IOException)
            {
                Thread.Sleep(1000);
                WriteLog(logMessage);
            }
        }

        private static string GenerateFilePath(string saveTo, Chapter chapter, string url)
        {
            // Example: saveTo "out", manga name "Foo" and chapter 7 give the folder
            // out/Foo/Foo_007, which is created before the file name taken from the URL is
            // appended.
            string fileName = url.GetFileName();
            string mangaName = chapter.Manga.Name.EliminateInvalidCharacters();
            string folderPath = saveTo + "/" + mangaName + "/" + mangaName + "_" + AddZeros(chapter.Number);
            folderPath.CreateFolder();
            return folderPath + "/" + fileName;
        }

        /// <summary>
        /// Left-pads with zeros to three characters, so 7 gives 007 and 42 gives 042, and numbers
        /// of three or more digits come back unchanged. The capacity argument only sizes the
        /// builder and does not cap the length.
        /// </summary>
        internal static string AddZeros(int i)
        {
            int maxLength = 3;
            StringBuilder sb = new StringBuilder(i.ToString(), maxLength);
            while (sb.Length < maxLength)
            {
                sb.Insert(0, "0");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Sleeps interval milliseconds between attempts and returns only once Download reports
        /// success, so a non-404 failure that keeps happening keeps the calling thread here.
        /// </summary>
        internal static void TryDownload(Page page, string saveTo, int interval)
        {
            bool success = Download(page.ImageURL, page.Chapter, saveTo);
            while (!success)
            {
                Thread.Sleep(interval);
                success = Download(page.ImageURL, page.Chapter, saveTo);
            }
        }

        /// <summary>
        /// Returns true when CreateFolder throws nothing, so a passing check leaves its folder on
        /// disk; any exception gives false.
        /// </summary>
        internal static bool IsValidFolder(string folderPath)
        {
            try
            {
                folderPath.CreateFolder();
                return true;
            }
            catch
            {
                return false;
            }
        }

        internal static bool IsValidURL(string url)
        {
            if (url.Equals("/"))
                return false;
            else if (!url.StartsWith("http://"))
                return false;
            else if (url.CountOccurences("/") < 3)
                return false;
            else if (url.EndsWith("/") && url.CountOccurences("/") == 3)
                return false;
            return true;
        }

        /// <summary>
        /// True when page2's image URL equals the result of IncreaseLastInteger(1) applied to
        /// page1's image URL.
        /// </summary>
        internal static bool FollowIncreasingPattern(Page page1, Page page2)
        {
            return page2.ImageURL == page1.ImageURL.IncreaseLastInteger(1);
        }
    }
}
