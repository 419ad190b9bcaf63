/*
 * Drives MGRUtil.Mangable against the StandInSite server. It crawls and caches the manga list,
 * then reads it again with the server stopped so only the cache can answer. It reads a manga's
 * chapter list in order. It runs MainForm: listing manga and chapters, the select-all box's three
 * states, queueing checked chapters, and showing a message when the crawled list cannot be saved.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace MangaGrapper.Tests
{
    public class SiteTests
    {
        /// <summary>
        /// The same "name|URL" form that the list file stores, in crawl order.
        /// </summary>
        private static readonly string[] SampleManga =
        {
            "Blue Harbor|http://mangable.com/Blue%20Harbor/",
            "Iron Lantern|http://mangable.com/Iron%20Lantern/",
        };

        [Fact]
        public async Task FetchMangaListCrawlsAndCachesThenServesTheCache()
        {
            using (new WorkingFolder())
            {
                List<string> crawled = new List<string>();
                bool completed = false;
                using (new StandInSite())
                {
                    // Runs on the test thread, and both callbacks have run by the time it returns,
                    // so completed is checked right after.
                    MGRUtil.Mangable.FetchMangaList(list => crawled.AddRange(list.Select(m => m.Name + "|" + m.URL)),
                        () => completed = true);
                }
                Assert.True(completed);
                Assert.Equal(SampleManga, crawled);
                // The list file is named after the site, sits in the working folder, and holds one
                // "name|URL" line per manga.
                Assert.Equal(SampleManga, File.ReadAllLines("Mangable.txt"));

                // The stand-in is stopped now, so only the cache can answer.
                List<string> cached = new List<string>();
                // Any download attempt here could retry without end inside TryDownloadContent, so
                // the fetch is raced against a 10 second delay.
                Task fetch = Task.Run(() => MGRUtil.Mangable.FetchMangaList(
                    list => cached.AddRange(list.Select(m => m.Name + "|" + m.URL)), () => { }));
                Assert.Same(fetch, await Task.WhenAny(fetch, Task.Delay(10000)));
                Assert.Equal(SampleManga, cached);
            }
        }

        [Fact]
        public void ChapterListIsSortedWithItsNumbers()
        {
            using (new StandInSite())
            {
                Manga manga = new Manga { Name = "Blue Harbor", URL = "http://mangable.com/Blue%20Harbor/", MangaSite = MGRUtil.Mangable };

                ICollection<Chapter> chapters = manga.GetChapterList();

                Assert.Equal(new[] { 1, 2 }, chapters.Select(c => c.Number));
                Assert.Equal("http://mangable.com/Blue%20Harbor/chapter-1/", chapters.First().URL);
                // The padded number, then a space; here nothing follows the space.
                Assert.Equal("001 ", chapters.First().NumberAndName);
            }
        }

        [Fact]
        public void MainFormListsMangaAndChaptersAndQueuesTheChecked()
        {
            using (new WorkingFolder())
            using (new StandInSite())
            using (MainForm form = new MainForm())
            {
                form.Show();
                ComboBox manga = (ComboBox)form.Controls["cbxManga"];
                CheckedListBox chapters = (CheckedListBox)form.Controls["clbChapter"];
                CheckBox selectAll = (CheckBox)form.Controls["chbSelectAllChapters"];
                Button addToQueue = (Button)form.Controls["btnAddToQueue"];

                // The form loads in the background, so this pumps messages until both chapters are
                // listed and the loading picture is hidden.
                Wait.Until(() => chapters.Items.Count == 2 && !form.Controls["pbxMangaLoading"].Visible);
                Assert.Equal(new[] { "Blue Harbor", "Iron Lantern" }, manga.Items.Cast<Manga>().Select(m => m.Name));
                Assert.Equal("Blue Harbor", ((Manga)manga.SelectedItem).Name);
                // All of the first manga's chapters start out checked.
                Assert.Equal(2, chapters.CheckedItems.Count);

                selectAll.Checked = false;
                Assert.Empty(chapters.CheckedItems);
                chapters.SetItemChecked(1, true);
                // With one of the two chapters checked, the select-all box shows Indeterminate.
                Assert.Equal(CheckState.Indeterminate, selectAll.CheckState);

                addToQueue.PerformClick();
                // The button text counts the queued chapters, and adding them clears the checks.
                Assert.Equal("Add to Queue [1]", addToQueue.Text);
                Assert.Empty(chapters.CheckedItems);
            }
        }

        [Fact]
        public void MainFormTellsWhenTheMangaListFailsAndStopsLoading()
        {
            using (new WorkingFolder())
            using (new StandInSite())
            {
                // A folder where the list file goes makes saving the crawled list fail.
                Directory.CreateDirectory("Mangable.txt");
                using (MainForm form = new MainForm())
                using (Timer closer = new Timer { Interval = 100 })
                {
                    bool told = false;
                    // A Windows Forms timer ticks on the UI thread while Wait.Until pumps
                    // messages. Any open form other than the main one is taken as the error
                    // message and closed, so it cannot block the test.
                    closer.Tick += (sender, e) =>
                    {
                        foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                        {
                            told = true;
                            box.Close();
                        }
                    };
                    closer.Start();
                    form.Show();

                    // Passes only after a message was shown and the loading picture is hidden
                    // again.
                    Wait.Until(() => told && !form.Controls["pbxMangaLoading"].Visible);
                }
            }
        }
    }
}
