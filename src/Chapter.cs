/*
 * Represents one chapter of a manga and crawls the site page by page to build its page list.
 * FetchPageList downloads the chapter URL and reads the total page count with the site's
 * ChapterTotalPagePattern. FetchPages then walks forward from that first page: on each page it
 * takes the image URL, builds a Page, and follows the next-page link until TotalPage pages are
 * collected. All patterns come from Manga.MangaSite, so Manga must be set before any fetch.
 * PageList fetches lazily on first read, and CompareTo orders chapters by manga name, then number,
 * then name.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using ZaltebexUtils;

namespace MangaGrapper
{
    class Chapter : IComparable
    {
        /// <summary>
        /// Optional progress callbacks: the first receives the page count once it is parsed, the
        /// second each page as soon as it is built and before it joins the list.
        /// </summary>
        public delegate void ProcessTotalPageDelegate(int totalPage);
        public delegate void ProcessPageDelegate(Page page);

        private string name;
        private int number;
        private string url;
        private Manga manga;
        private int totalPage;
        /// <summary>
        /// Stays null until the first fetch; PageList uses null as the signal to crawl.
        /// </summary>
        private List<Page> pageList = null;

        /// <summary>
        /// Both regexes are built on first use and then reused for every later page and fetch of
        /// this chapter.
        /// </summary>
        private Regex pageImageRegex = null;
        private Regex pageNextPageRegex = null;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public int Number
        {
            get { return number; }
            set { number = value; }
        }

        public string URL
        {
            get { return url; }
            set { url = value; }
        }

        public Manga Manga
        {
            get { return manga; }
            set { manga = value; }
        }

        #region NumberAndName
        public string NumberAndName
        {
            get
            {
                return MGRUtil.AddZeros(Number) + " " + Name;
            }
        }
        #endregion

        #region PageList
        internal ICollection<Page> PageList
        {
            get 
            {
                // The first read triggers a full network crawl with no callbacks; later reads
                // return the cached list as it stands.
                if (pageList == null)
                    FetchPageList(null, null);
                return pageList; 
            }
        }
        #endregion

        #region TotalPage
        public int TotalPage
        {
            get { return totalPage; }
            set { totalPage = value; }
        }
        #endregion

        #region FetchPageList
        /// <summary>
        /// Proceedure for getting a chapter's total pages and page list by crawling the manga site.
        /// </summary>
        internal void FetchPageList(ProcessTotalPageDelegate processTotalPage, ProcessPageDelegate processPage)
        {
            // A new list replaces any earlier one, so calling this again crawls the site afresh
            // rather than appending.
            pageList = new List<Page>();

            // The first page is downloaded once here and handed on, so FetchPages starts from its
            // content without fetching it again. TotalPage is set by this call and bounds the loop
            // in FetchPages.
            string firstPageContent = FetchTotalPage(processTotalPage);
            FetchPages(firstPageContent, processPage);
        }
        #endregion

        #region FetchPages
        private void FetchPages(string firstPageContent, ProcessPageDelegate processPage)
        {
            if (pageImageRegex == null)
                pageImageRegex = new Regex(Manga.MangaSite.PageImagePattern);

            MatchCollection matches = null;
            string pageContent = firstPageContent;

            // Page i+1 is read from pageContent, which holds the page downloaded at the end of the
            // previous iteration. With TotalPage 0 or less no page is built.
            for (int i = 0; i < TotalPage; i++)
            {
                matches = pageImageRegex.Matches(pageContent);
                Page page = new Page();
                page.Chapter = this;
                page.Number = i + 1;
                // Only the first match is used. A page with no match makes matches[0] throw, which
                // ends the crawl and leaves the pages gathered so far in pageList.
                page.ImageURL = StringUtil.PickURL(matches[0].Value);
                if (processPage != null)
                    processPage(page);
                pageList.Add(page);

                // The last page has no next link to follow, so the loop stops before another
                // download. With 3 pages, only two next-page downloads happen.
                if (i == TotalPage - 1)
                {
                    break;
                }

                if (pageNextPageRegex == null)
                    pageNextPageRegex = new Regex(Manga.MangaSite.PageNextPagePattern);

                matches = pageNextPageRegex.Matches(pageContent);

                string pageUrl = StringUtil.PickURL(matches[0].Value);
                // Relative links are resolved against the chapter URL, not against the URL of the
                // current page.
                if (!pageUrl.ToLower().StartsWith("http"))
                    pageUrl = NetUtil.ToAbsoluteURL(pageUrl, URL);

                pageContent = NetUtil.TryDownloadContent(pageUrl, 1000);
            }
        }
        #endregion

        #region FetchTotalPage
        private string FetchTotalPage(ProcessTotalPageDelegate processTotalPage)
        {
            string firstPageContent = NetUtil.TryDownloadContent(URL, 1000);

            Regex totalPageRegex = new Regex(Manga.MangaSite.ChapterTotalPagePattern);
            MatchCollection totalPageMatches = totalPageRegex.Matches(firstPageContent);

            // The first match of the total-page pattern is reduced to an integer by PickInteger.
            // If there is no match, the code throws before TotalPage changes.
            TotalPage = StringUtil.PickInteger(totalPageMatches[0].Value);
            if (processTotalPage != null)
                processTotalPage(TotalPage);

            return firstPageContent;
        }
        #endregion

        #region CompareTo
        /// <summary>
        /// Any exception in the comparison is swallowed and reported as equal (0). This covers obj
        /// not being a Chapter, or a null Manga or Name.
        /// </summary>
        public int CompareTo(object obj)
        {
            Chapter c;
            try
            {
                c = (Chapter)obj;
                int diff = Manga.Name.CompareTo(c.Manga.Name);
                if (diff != 0)
                    return diff;
                if ((diff = Number.CompareTo(c.Number)) != 0)
                    return diff;
                return Name.CompareTo(c.Name);
            }
            catch { }
            return 0;
        }
        #endregion
    }
}
