using System.Collections.Generic;

namespace MangaGrapper
{
    /// <summary>
    /// A manga site's list page and the patterns that pick manga, chapters and pages out of its
    /// pages.
    /// </summary>
    class MangaSite
    {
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
        internal void FetchMangaList(ProcessMangaDelegate processManga, CompleteFetchDelegate completeFetch)
        {
            completeFetch();
        }
        #endregion
    }
}
