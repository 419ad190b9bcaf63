/*
 * Holds one manga site's list address and the regex patterns used to pick manga, chapters and
 * pages out of its HTML, and crawls that site's manga list. FetchMangaList first asks
 * MGRDataAccessor for the manga already saved for the site. If there are any, they go to
 * processManga in one batch and nothing is downloaded. Otherwise it downloads each list page in
 * turn, builds, saves and collects a Manga for each MangaPattern match with a valid URL, hands
 * over that page's batch, and follows MangaNextPagePattern until no next link matches.
 * completeFetch is called after either path.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using ZaltebexUtils;

namespace MangaGrapper
{
    /// <summary>
    /// A manga site's list page and the patterns that pick manga, chapters and pages out of its
    /// pages.
    /// </summary>
    class MangaSite
    {
        /// <summary>
        /// Gets one batch of manga: the whole saved list at once, or one crawled list page's worth,
        /// which can be empty.
        /// </summary>
        public delegate void ProcessMangaDelegate(ICollection<Manga> mangaCollection);
        public delegate void CompleteFetchDelegate();

        public string Name { get; set; }

        public string MangaListURL { get; set; }

        public string MangaPattern { get; set; }

        public string MangaNamePattern { get; set; }

        public string MangaNextPagePattern { get; set; }

        public string MatureParam { get; set; }

        public string ChapterPattern { get; set; }

        public string ChapterNumberPattern { get; set; }

        public string ChapterNamePattern { get; set; }

        public string ChapterTotalPagePattern { get; set; }

        public string PageImagePattern { get; set; }

        public string PageNextPagePattern { get; set; }

        #region FetchMangaList
        /// <summary>
        /// Hands on the manga saved for this site; with none saved, crawls the list page(s), saving
        /// each manga and handing on each page's batch. completeFetch comes last.
        /// </summary>
        internal void FetchMangaList(ProcessMangaDelegate processManga, CompleteFetchDelegate completeFetch)
        {
            // Even one saved manga means the site is not crawled again.
            ICollection<Manga> savedMangaList = MGRDataAccessor.LoadManga(this);
            if (savedMangaList.Count > 0)
            {
                processManga(savedMangaList);
            }
            else
            {
                string listUrl = MangaListURL;
                while (listUrl != null)
                {
                    // Retries every 1000 ms on a WebException and never gives up, so an
                    // unreachable list page blocks the crawl here.
                    string content = NetUtil.TryDownloadContent(listUrl, 1000);
                    List<Manga> mangaList = new List<Manga>();
                    foreach (Match match in Regex.Matches(content, MangaPattern))
                    {
                        Manga manga = new Manga();
                        manga.Name = match.Value.PickValue(MangaNamePattern);
                        manga.URL = match.Value.PickURL().ToAbsoluteURL(listUrl) + MatureParam;
                        manga.MangaSite = this;
                        // Links that point only at the site root, or are not http, are dropped
                        // here and are neither saved nor handed on.
                        if (MGRUtil.IsValidURL(manga.URL))
                        {
                            MGRDataAccessor.SaveManga(manga);
                            mangaList.Add(manga);
                        }
                    }
                    // Called for every list page, including one that matched nothing, which gives
                    // an empty list.
                    processManga(mangaList);

                    // A null or empty next-page pattern gives Match.Empty. Its Success is false,
                    // so only the first list page is read.
                    Match nextPage = string.IsNullOrEmpty(MangaNextPagePattern) ? Match.Empty : Regex.Match(content, MangaNextPagePattern);
                    listUrl = nextPage.Success ? nextPage.Value.PickURL().ToAbsoluteURL(listUrl) : null;
                }
            }
            completeFetch();
        }
        #endregion
    }
}
