/*
 * Main window that lets the user pick a manga site, a manga and its chapters, and then hand them
 * to a DownloadForm. Picking a site starts a background thread that fills the manga box in batches
 * through Invoke. Picking a manga starts another thread that loads its chapters and checks them
 * all. Checked chapters can be gathered into chapterQueue across several manga, and Download
 * merges the queue with the current checks into one list. The Select All box and the ItemCheck
 * handler keep each other in step: one sets every item, the other shows the resulting count as
 * Checked, Unchecked or Indeterminate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using ZaltebexUtils;

namespace MangaGrapper
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// A set, so adding the same Chapter object twice keeps one entry. It survives changes of
        /// manga until it is cleared or handed to a download.
        /// </summary>
        private HashSet<Chapter> chapterQueue = new HashSet<Chapter>();
        /// <summary>
        /// Kept so that a new site selection can abort the load still running for the previous
        /// site.
        /// </summary>
        private Thread mangaLoadThread = null;

        public MainForm()
        {
            InitializeComponent();

            // Nothing is queued yet. btnAddToQueue_Click enables this button and ClearChapterQueue
            // disables it again.
            btnClearQueue.Enabled = false;

            // The loader thread started by LoadMangaSites calls Invoke, which needs the handle.
            CreateHandle();
            LoadMangaSites();
        }

        #region Events
        private delegate void ShowLoadingDelegate(bool show);
        private delegate void AddMangaDelegate(ICollection<Manga> mangaCollection);
        private delegate void AddChaptersDelegate(ICollection<Chapter> chapterCollection);

        #region LoadMangaSites
        private void LoadMangaSites()
        {
            cbxMangaSite.DisplayMember = "Name";
            cbxMangaSite.Items.Add(MGRUtil.Mangable);
            // Setting the index raises cbxMangaSite_SelectedIndexChanged, which starts the first
            // manga load right away.
            cbxMangaSite.SelectedIndex = 0;
        }
        #endregion

        #region cbxMangaSite_SelectedIndexChanged
        private void cbxMangaSite_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only one manga loader is meant to run at a time, so one still running for the
            // previous site is aborted before the list is cleared.
            if (!Common.IsStoppedOrAborted(mangaLoadThread))
                mangaLoadThread.Abort();

            MangaSite mangaSite = (MangaSite)cbxMangaSite.SelectedItem;

            cbxManga.Items.Clear();
            cbxManga.DisplayMember = "Name";

            mangaLoadThread = new Thread(() =>
            {
                ShowLoadingDelegate showLoading = new ShowLoadingDelegate(show => { pbxMangaLoading.Visible = show; });
                try
                {
                    // Every UI change from this thread goes through Invoke, because the controls
                    // belong to the UI thread.
                    Invoke(showLoading, new object[] { true });

                    AddMangaDelegate addManga = new AddMangaDelegate(mangaCollection =>
                    {
                        cbxManga.Items.AddRange(mangaCollection.ToArray());
                        // Batches may arrive several times. Only the first one selects an item,
                        // which starts the chapter load for that manga; later batches leave the
                        // user's choice alone.
                        if (cbxManga.Items.Count > 0 && cbxManga.SelectedIndex < 0)
                            cbxManga.SelectedIndex = 0;
                    });

                    // FetchMangaList runs on this worker thread and calls these back. Each
                    // callback wraps its UI work in Invoke, which blocks until the UI thread has
                    // run it.
                    MangaSite.ProcessMangaDelegate processManga = new MangaSite.ProcessMangaDelegate(mangaCollection => Invoke(addManga, new object[] { mangaCollection }));
                    MangaSite.CompleteFetchDelegate completeFetch = new MangaSite.CompleteFetchDelegate(() => Invoke(showLoading, new object[] { false }));

                    mangaSite.FetchMangaList(processManga, completeFetch);
                }
                catch (InvalidOperationException) { Thread.CurrentThread.Abort(); }
                catch (ThreadAbortException) { }
                catch (Exception ex)
                {
                    // Any other failure ends the load: the loading picture goes and the user is told.
                    Invoke(showLoading, new object[] { false });
                    // The message box is opened through Invoke so it runs on the UI thread; the
                    // lambda captures ex.
                    Invoke(new MethodInvoker(() => MessageBox.Show("Can not load the manga list of " + mangaSite.Name + ". " + ex.Message)));
                }
            });

            // A load still retrying an unreachable site must not keep the program alive once the
            // window is closed.
            mangaLoadThread.IsBackground = true;
            mangaLoadThread.Start();
        }
        #endregion

        #region cbxManga_SelectedIndexChanged
        private void cbxManga_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is read once on the UI thread and captured, so both the worker and the
            // late check below compare against this exact Manga.
            Manga manga = (Manga)cbxManga.SelectedItem;

            clbChapter.Items.Clear();
            clbChapter.DisplayMember = "NumberAndName";
            // The loading picture stays visible until a list arrives for the manga that is still
            // selected.
            pbxChapterLoading.Visible = true;

            // The chapters are fetched off the UI thread, so the window stays usable meanwhile.
            Thread chapterLoadThread = new Thread(() =>
            {
                // GetChapterList runs entirely on the worker thread before anything is passed to
                // the UI.
                ICollection<Chapter> chapterList = manga.GetChapterList();
                AddChaptersDelegate addChapters = new AddChaptersDelegate(chapterCollection =>
                {
                    // A manga picked meanwhile has its own loader; this late list is dropped.
                    if (cbxManga.SelectedItem != manga)
                        return;
                    pbxChapterLoading.Visible = false;
                    clbChapter.Items.AddRange(chapterCollection.ToArray());

                    // New chapters start fully checked, whatever state the Select All box is in.
                    CheckAllChapters(true);
                });
                // Invoke blocks this thread until the UI thread has added the list.
                Invoke(addChapters, new object[] { chapterList });
            });
            chapterLoadThread.IsBackground = true;
            chapterLoadThread.Start();
        }
        #endregion

        #region chbSelectAllChapters_CheckedChanged
        private void chbSelectAllChapters_CheckedChanged(object sender, EventArgs e)
        {
            // Indeterminate is ignored, so when ItemCheck moves the box into that state the item
            // checks stay as they are.
            if (chbSelectAllChapters.CheckState == CheckState.Checked)
            {
                CheckAllChapters(true);
            }
            else if (chbSelectAllChapters.CheckState == CheckState.Unchecked)
            {
                CheckAllChapters(false);
            }
        }
        #endregion

        #region CheckAllChapters
        /// <summary>
        /// Does nothing when the list already matches the requested state. Otherwise every item is
        /// set, each raising ItemCheck, which updates the Select All box; BeginUpdate and EndUpdate
        /// hold repainting until all items are set.
        /// </summary>
        private void CheckAllChapters(bool value)
        {
            if (value)
            {
                if (clbChapter.CheckedItems.Count != clbChapter.Items.Count)
                {
                    clbChapter.BeginUpdate();
                    for (int i = 0; i < clbChapter.Items.Count; i++)
                    {
                        clbChapter.SetItemChecked(i, true);
                    }
                    clbChapter.EndUpdate();
                }
            }
            else
            {
                if (clbChapter.CheckedItems.Count != 0)
                {
                    clbChapter.BeginUpdate();
                    for (int i = 0; i < clbChapter.Items.Count; i++)
                    {
                        clbChapter.SetItemChecked(i, false);
                    }
                    clbChapter.EndUpdate();
                }
            }
        }
        #endregion

        #region btnBrowseFolderToSave_Click
        private void btnBrowseFolderToSave_Click(object sender, EventArgs e)
        {
            FormUtil.ShowFolderBrowser(txtFolderToSave);
        }
        #endregion

        #region btnDownload_Click
        private void btnDownload_Click(object sender, EventArgs e)
        {
            bool proceed = false;

            // The total shown adds the queue size to the number of checked items. With an empty
            // queue, at least one checked chapter is needed to go on.
            if (chapterQueue.Count > 0)
            {
                proceed = FormUtil.Confirm("Download " + (chapterQueue.Count + clbChapter.CheckedItems.Count) + " chapters?");
            }
            else
            {
                if (clbChapter.CheckedItems.Count > 0)
                {
                    proceed = FormUtil.Confirm("Download " + (chapterQueue.Count + clbChapter.CheckedItems.Count) + " chapters?");
                }
                else
                {
                    MessageBox.Show("No chapter is checked.");
                }
            }

            if (proceed)
            {
                // The folder is checked only after the user confirms. If the check fails, the
                // method returns with the queue and the checks left as they were.
                if (!MGRUtil.IsValidFolder(txtFolderToSave.Text))
                {
                    MessageBox.Show("Can not access " + txtFolderToSave.Text + ".");
                    return;
                }

                // The queue is copied before ClearChapterQueue empties the set. Queued chapters
                // come first, followed by the current checks in list order.
                List<Chapter> queue = new List<Chapter>();
                queue.AddRange(chapterQueue);
                ClearChapterQueue();

                foreach (Chapter item in clbChapter.CheckedItems)
                {
                    queue.Add(item);
                }
                // Unchecking every item also moves the Select All box to Unchecked through
                // ItemCheck.
                CheckAllChapters(false);

                new DownloadForm(this, queue, txtFolderToSave.Text);
            }
        }
        #endregion

        #region clbChapter_ItemCheck
        private void clbChapter_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the item's state changes, so CheckedItems still holds the old
            // count; adding or subtracting one gives the count after this change. Example: with 5
            // items and 4 checked, checking the fifth gives 5, which equals Items.Count, so Select
            // All becomes Checked. Unchecking one of the 4 gives 3, so it becomes Indeterminate.
            int numberOfCheckedItemsChanged = clbChapter.CheckedItems.Count;

            if (e.NewValue == CheckState.Checked)
                numberOfCheckedItemsChanged++;
            else
                numberOfCheckedItemsChanged--;

            if (numberOfCheckedItemsChanged == 0)
            {
                chbSelectAllChapters.CheckState = CheckState.Unchecked;
            }
            else if (numberOfCheckedItemsChanged == clbChapter.Items.Count)
            {
                chbSelectAllChapters.CheckState = CheckState.Checked;
            }
            else
            {
                chbSelectAllChapters.CheckState = CheckState.Indeterminate;
            }
        }
        #endregion

        #region btnAddToQueue_Click
        private void btnAddToQueue_Click(object sender, EventArgs e)
        {
            if (clbChapter.CheckedItems.Count > 0)
            {
                foreach (Chapter i in clbChapter.CheckedItems)
                {
                    chapterQueue.Add(i);
                }

                // The bracketed number is the size of the set, so re-adding chapters that are
                // already queued does not raise it.
                btnAddToQueue.Text = "Add to Queue [" + chapterQueue.Count + "]";
                btnClearQueue.Enabled = true;
                CheckAllChapters(false);
            }
            else
            {
                MessageBox.Show("No chapter is checked.");
            }
        }
        #endregion

        #region btnClearQueue_Click
        private void btnClearQueue_Click(object sender, EventArgs e)
        {
            if (chapterQueue.Count > 0)
            {
                // Nothing changes unless the user confirms.
                if (FormUtil.Confirm("Clear " + chapterQueue.Count + " chapters in queue?"))
                    ClearChapterQueue();
            }
        }
        #endregion
        #endregion

        #region ClearChapterQueue
        /// <summary>
        /// Resets the queue and both buttons together. Called after a confirmed clear and after the
        /// queue is handed to a download.
        /// </summary>
        private void ClearChapterQueue()
        {
            chapterQueue.Clear();
            btnAddToQueue.Text = "Add to Queue";
            btnClearQueue.Enabled = false;
        }
        #endregion
    }
}
