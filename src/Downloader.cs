/*
 * Downloads the pages of a set of chapters using eight worker threads at start, plus a monitor
 * thread and a progress thread. StartDownloading queues the chapters. Fetch threads then take
 * chapters one at a time and push each chapter's pages onto a shared page queue, while download
 * threads take pages off that queue and save them. Each fetch thread that finds the chapter queue
 * empty starts one more download thread before it ends. The monitor waits for an abort or for
 * every fetched page to be saved, then Sayonara stops the remaining threads and calls the
 * completion callback, while the progress thread reports to the other callback once per second.
 */
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;
using System.Linq;
using ZaltebexUtils;
using ZaltebexUtils.Threading;

namespace MangaGrapper
{
    class Downloader
    {
        /// <summary>
        /// Upper bound on fetch threads; StartDownloading lowers it to the chapter count, and Fetch
        /// compares _totalFetchThreadDone against it to find the last fetch thread to finish.
        /// </summary>
        private int _totalFetchThread = 4;
        private int _totalFetchThreadDone = 0;
        /// <summary>
        /// Number of fetch and download threads started at once, and the connection limit set for
        /// the chapters' host.
        /// </summary>
        private readonly int TOTAL_DOWNLOAD_THREAD = 8;
        private SafeQueue<Page> _pageQueue = new SafeQueue<Page>();
        private Queue<Chapter> _chapterQueue = new Queue<Chapter>();
        private Stopwatch _stopWatch = new Stopwatch();
        private string _saveTo;
        private volatile bool _stopDownloading = false;
        private volatile bool _doneFetching = false;
        /// <summary>
        /// Set by the form, and by any worker that catches an exception; Monitor, CalculateProgress
        /// and Sayonara read it.
        /// </summary>
        private volatile bool _abortDownloading = false;
        private volatile int _totalChapter = 0;
        /// <summary>
        /// _totalChapterFetched and _totalPageFetched change together under _mutexFetch, and
        /// _totalPageDownloaded changes under _mutexDownload.
        /// </summary>
        private volatile int _totalChapterFetched = 0;
        private volatile int _totalPageDownloaded = 0;
        private volatile int _totalPageFetched = 0;
        /// <summary>
        /// Highest percentage reported so far; only the progress thread reads or writes it.
        /// </summary>
        private double _currentPercentage = 0;
        private ProcessProgressDelegate _processProgress;
        private CompleteDownloadingDelegate _completeDownloading;
        private List<Thread> _fetchThreads = new List<Thread>();
        private List<Thread> _downloadThreads = new List<Thread>();
        private Thread _progressThread;
        private Mutex _mutexFetch = new Mutex();
        private Mutex _mutexDownload = new Mutex();

        /// <summary>
        /// Call once per instance, because the queues, counters and stopwatch are never reset.
        /// Every thread is started before this returns, so the callbacks may run on other threads
        /// from then on.
        /// </summary>
        internal void StartDownloading(ICollection<Chapter> chapterList, string saveTo, ProcessProgressDelegate processProgress,
            CompleteDownloadingDelegate completeDownloading)
        {
            _stopWatch.Start();
            MGRUtil.WriteLog("Download started.");
            _totalChapter = chapterList.Count;
            foreach (Chapter c in chapterList)
            {
                _chapterQueue.Enqueue(c);
            }
            _saveTo = saveTo;
            _processProgress = processProgress;
            _completeDownloading = completeDownloading;

            // First throws on an empty chapter list, after the stopwatch has started but before
            // any thread exists.
            NetUtil.SetConnectionLimit(chapterList.First().URL, TOTAL_DOWNLOAD_THREAD);

            new Thread(Monitor).Start();

            // Example: with 2 chapters there are 2 fetch threads and 6 download threads, and with
            // 10 chapters there are 4 of each; once fetching ends, each fetch thread has added one
            // download thread, giving 8 download threads.
            if (_totalFetchThread > _totalChapter) _totalFetchThread = _totalChapter;
            for (int i = 0; i < _totalFetchThread; i++)
            {
                Thread t = new Thread(Fetch);
                t.Start();
                _fetchThreads.Add(t);
            }
            for (int i = 0; i < TOTAL_DOWNLOAD_THREAD - _totalFetchThread; i++)
            {
                Thread t = new Thread(Download);
                t.Start();
                _downloadThreads.Add(t);
            }

            _progressThread = new Thread(CalculateProgress);
            _progressThread.Start();
        }

        internal void AbortDownloading()
        {
            _abortDownloading = true;
        }

        private void Fetch()
        {
            // FetchPageList calls this with a chapter's page total; it counts that chapter as
            // fetched and adds its pages under one mutex, so the progress estimate sees both
            // change together.
            Chapter.ProcessTotalPageDelegate processTotalPage = totalPage =>
                {
                    _mutexFetch.WaitOne();
                    _totalPageFetched += totalPage;
                    _totalChapterFetched++;
                    _mutexFetch.ReleaseMutex();
                };
            Chapter.ProcessPageDelegate processPage = page =>
                {
                    _pageQueue.Enqueue(page);
                };

            while (true)
            {
                try
                {
                    Chapter c = null;
                    // _chapterQueue is a plain Queue, so fetch threads take from it only inside
                    // this lock.
                    lock (_chapterQueue)
                    {
                        if (_chapterQueue.Count > 0)
                        {
                            c = _chapterQueue.Dequeue();
                        }
                    }
                    if (c != null)
                    {
                        c.FetchPageList(processTotalPage, processPage);
                    }
                    else
                    {
                        // Set only by the last fetch thread to find no chapter left, so no chapter
                        // is still being fetched.
                        lock (_chapterQueue)
                        {
                            if (++_totalFetchThreadDone == _totalFetchThread)
                                _doneFetching = true;
                        }

                        //start a Download thread after done fetching
                        Thread t = new Thread(Download);
                        t.Start();
                        lock (_downloadThreads)
                        {
                            _downloadThreads.Add(t);
                        }

                        return;
                    }
                }
                catch
                {
                    // Any exception, including the ThreadAbortException raised by Sayonara's
                    // Abort, sets the abort flag. A thread abort is rethrown at the end of the
                    // catch, so the thread still ends, while other failures let the loop go on to
                    // the next chapter.
                    _abortDownloading = true;
                }
            }
        }

        private void Download()
        {
            while (true)
            {
                try
                {
                    if (_stopDownloading) return;
                    Page p = _pageQueue.Dequeue();
                    // Retries every 1000 ms until the page is saved or its error names a 404, so
                    // the counter below advances once for each dequeued page that raises no
                    // exception.
                    MGRUtil.TryDownload(p, _saveTo, 1000);
                    _mutexDownload.WaitOne();
                    _totalPageDownloaded++;
                    _mutexDownload.ReleaseMutex();
                    lock (_chapterQueue) //data race when size == 0
                    {
                        // A download thread exits only after saving a page, when the page queue is
                        // empty and every fetch thread has finished.
                        if (_pageQueue.Size == 0 && _doneFetching)
                        {
                            return;
                        }
                    }
                }
                catch
                {
                    // As in Fetch, the abort flag is set, and the loop continues unless the
                    // exception was a thread abort.
                    _abortDownloading = true;
                }
            }
        }

        private void Monitor()
        {
            while (true)
            {
                // Polls every 100 ms until an abort, or until both queues are empty after fetching
                // finished and every fetched page is saved.
                if (_abortDownloading)
                {
                    break;
                }
                if (_chapterQueue.Count == 0 && _pageQueue.Size == 0 && _doneFetching && _totalPageDownloaded == _totalPageFetched)
                {
                    break;
                }
                Thread.Sleep(100);
            }

            // Runs on the monitor thread, so the completion callback is invoked on that thread
            // too.
            Sayonara();
        }

        private void Sayonara()
        {
            // Repeats every 100 ms until every fetch, download and progress thread has stopped.
            // Fetch threads and the progress thread are aborted outright. On an abort every
            // download thread is aborted, but after normal completion only those in WaitSleepJoin
            // are, which leaves running threads to finish their page and return.
            while (!AllThreadsStoppedOrAborted())
            {
                foreach (Thread t in _fetchThreads)
                {
                    if (!t.IsStoppedOrAborted()) t.Abort();
                }
                // A fetch thread that finishes now adds a download thread to this list.
                lock (_downloadThreads)
                {
                    foreach (Thread t in _downloadThreads)
                    {
                        if (_abortDownloading)
                        {
                            if (!t.IsStoppedOrAborted()) t.Abort();
                        }
                        else
                        {
                            if (t.ThreadState == System.Threading.ThreadState.WaitSleepJoin) t.Abort();
                        }
                    }
                }
                if (!_progressThread.IsStoppedOrAborted()) _progressThread.Abort();

                Thread.Sleep(100);
            }

            _stopWatch.Stop();
            MGRUtil.WriteLog("Download completed. Total time: " + _stopWatch.Elapsed.TotalSeconds.ToHHMMSS());
            // Called only after every worker and the progress thread have stopped, so no progress
            // callback can come after it.
            _completeDownloading.Invoke();
        }

        /// <summary>
        /// Takes the download list's lock because a fetch thread may be adding a thread to it
        /// during this loop.
        /// </summary>
        private bool AllThreadsStoppedOrAborted()
        {
            foreach (Thread t in _fetchThreads)
            {
                if (!t.IsStoppedOrAborted()) return false;
            }
            lock (_downloadThreads)
            {
                foreach (Thread t in _downloadThreads)
                {
                    if (!t.IsStoppedOrAborted()) return false;
                }
            }
            if (!_progressThread.IsStoppedOrAborted()) return false;
            return true;
        }

        private void CalculateProgress()
        {
            while (true)
            {
                if (_abortDownloading)
                {
                    return;
                }
                if (_chapterQueue.Count == 0 && _pageQueue.Size == 0 && _doneFetching)
                {
                    return;
                }

                // Example: 3 chapters fetched with 60 pages in all, out of 10 chapters, predicts
                // 200 pages. Before any chapter is fetched this is 0.0 / 0, which is NaN.
                double predictedTotalPage = ((double)_totalPageFetched / _totalChapterFetched) * _totalChapter;
                double percent = Common.GetPercentageDouble(_totalPageDownloaded, predictedTotalPage);
                double eclapsedTime = _stopWatch.Elapsed.TotalSeconds;
                // Seconds per saved page times the predicted total. Example: 50 pages in 100 s
                // with 200 predicted gives 400 s in all, so 300 s are left. With no page saved
                // yet, the division by zero gives infinity or NaN.
                double projectTotalTime = (eclapsedTime / _totalPageDownloaded) * predictedTotalPage;
                double timeLeft = projectTotalTime - eclapsedTime;
                // The prediction shifts as more chapters are fetched, so the reported percentage
                // is only allowed to rise; a NaN percent compares false and leaves it unchanged.
                if (percent > _currentPercentage)
                {
                    _currentPercentage = percent;
                }
                // Invoked synchronously on the progress thread; the form's handler holds this
                // thread until the UI thread has shown the values.
                _processProgress.Invoke(_currentPercentage, eclapsedTime, timeLeft);
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Both callbacks run on worker threads, not on the thread that called StartDownloading.
        /// </summary>
        internal delegate void ProcessProgressDelegate(double percentCompleted, double timeEclapsed, double timeLeft);
        internal delegate void CompleteDownloadingDelegate();
    }
}
