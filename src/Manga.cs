/*
 * Describes one manga of a site and builds its chapter list on first request. It downloads the
 * manga's page, turns each match of the site's chapter pattern into a Chapter linked back to this
 * manga, and caches the sorted list for later calls.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using ZaltebexUtils;

namespace MangaGrapper
{
    class Manga
    {
        private List<Chapter> chapterList = null;

        public string Name { get; set; }

        public string URL { get; set; }

        public MangaSite MangaSite { get; set; }

        internal ICollection<Chapter> GetChapterList()
        {
            // The list is assigned before the download, so if an exception escapes below, later
            // calls return whatever had been added by then.
            if (chapterList == null)
            {
                chapterList = new List<Chapter>();
                string content = NetUtil.TryDownloadContent(URL, 1000);
                Regex reg = new Regex(MangaSite.ChapterPattern);
                MatchCollection chapterMatches = reg.Matches(content);
                foreach (Match match in chapterMatches)
                {
                    Chapter c = new Chapter();
                    // The number, name and absolute URL of each chapter all come from the text of
                    // its own match, with the URL resolved against the manga's URL.
                    c.Number = match.Value.PickValue(MangaSite.ChapterNumberPattern).PickInteger();
                    c.Name = match.Value.PickValue(MangaSite.ChapterNamePattern);
                    c.URL = match.Value.PickURL().ToAbsoluteURL(URL);
                    c.Manga = this;
                    chapterList.Add(c);
                }
                // Sorting relies on Chapter's own default comparison.
                chapterList.Sort();
            }
            return chapterList;
        }
    }
}
