/*
 * Covers MGRUtil helpers and the manga list files: zero padding, which URLs count as valid, folder
 * creation, reading saved manga back while skipping lines without a bar, parallel saves to two
 * sites' files, and chapter sort order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace MangaGrapper.Tests
{
    public class RuleTests
    {
        [Fact]
        public void AddZerosPadsToAtLeastThreeDigits()
        {
            // Pads to three digits but never shortens, so 1234 stays four digits.
            Assert.Equal("007", MGRUtil.AddZeros(7));
            Assert.Equal("042", MGRUtil.AddZeros(42));
            Assert.Equal("1234", MGRUtil.AddZeros(1234));
        }

        [Fact]
        public void IsValidURLTakesOnlyHttpLinksBelowTheSiteRoot()
        {
            // A URL needs http and a path below the site root; the bare root fails with or without
            // its slash.
            Assert.False(MGRUtil.IsValidURL("/"));
            Assert.False(MGRUtil.IsValidURL("ftp://mangable.com/blue-harbor/"));
            Assert.False(MGRUtil.IsValidURL("http://mangable.com"));
            Assert.False(MGRUtil.IsValidURL("http://mangable.com/"));
            Assert.True(MGRUtil.IsValidURL("http://mangable.com/blue-harbor/"));
        }

        [Fact]
        public void IsValidFolderMakesTheFolderAndRefusesAnEmptyPath()
        {
            // A nested path under a new temporary folder, so IsValidFolder must also create the
            // parent folders.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "a", "b");
            Assert.True(MGRUtil.IsValidFolder(folder));
            Assert.True(Directory.Exists(folder));
            Assert.False(MGRUtil.IsValidFolder(string.Empty));
        }

        [Fact]
        public void SavedMangaLoadBackAndALineWithoutABarIsSkipped()
        {
            using (new WorkingFolder())
            {
                MangaSite site = MGRUtil.Mangable;
                MGRDataAccessor.SaveManga(new Manga { Name = "Blue Harbor", URL = "http://mangable.com/Blue%20Harbor/", MangaSite = site });
                // The list file is named after the site. A line with no '|' sits between the two
                // saved lines, and LoadManga must skip it while keeping the order of the rest.
                File.AppendAllText(site.Name + ".txt", "no bar here\n");
                MGRDataAccessor.SaveManga(new Manga { Name = "Iron Lantern", URL = "http://mangable.com/Iron%20Lantern/", MangaSite = site });

                ICollection<Manga> loaded = MGRDataAccessor.LoadManga(site);

                Assert.Equal(new[] { "Blue Harbor", "Iron Lantern" }, loaded.Select(m => m.Name));
                Assert.Equal("http://mangable.com/Iron%20Lantern/", loaded.Last().URL);
                // Each loaded manga must point back to the very site object passed to LoadManga.
                Assert.All(loaded, m => Assert.Same(site, m.MangaSite));
            }
        }

        [Fact]
        public void SaveMangaForTwoSitesAtOnceKeepsEveryLine()
        {
            using (new WorkingFolder())
            {
                // Renaming the second entry to "Other" gives two list files only if each read of
                // MGRUtil.Mangable returns a separate object.
                MangaSite[] sites = { MGRUtil.Mangable, MGRUtil.Mangable };
                sites[1].Name = "Other";
                // 1000 saves run in parallel and alternate by i % 2, so each file must end with
                // all 500 of its lines.
                Parallel.For(0, 1000, i => MGRDataAccessor.SaveManga(
                    new Manga { Name = "Manga " + i, URL = "http://mangable.com/" + i + "/", MangaSite = sites[i % 2] }));

                Assert.All(sites, site => Assert.Equal(500, MGRDataAccessor.LoadManga(site).Count));
            }
        }

        [Fact]
        public void ChaptersSortByMangaThenNumberThenName()
        {
            Manga a = new Manga { Name = "A" }, b = new Manga { Name = "B" };
            List<Chapter> chapters = new List<Chapter>
            {
                new Chapter { Manga = b, Number = 1, Name = "x" },
                new Chapter { Manga = a, Number = 10, Name = "x" },
                new Chapter { Manga = a, Number = 2, Name = "y" },
                new Chapter { Manga = a, Number = 2, Name = "b" },
            };

            // Sorts by manga name, then by number compared as a number (2 before 10), then by
            // chapter name.
            chapters.Sort();

            Assert.Equal(new[] { "A 2 b", "A 2 y", "A 10 x", "B 1 x" },
                chapters.Select(c => c.Manga.Name + " " + c.Number + " " + c.Name));
        }
    }
}
