using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZaltebexUtils;

namespace MangaGrapper
{
    partial class DownloadForm : Form
    {
        Downloader _downloader = new Downloader();

        /// <summary>
        /// Starts the download and then blocks in ShowDialog, so the constructor returns only after
        /// the dialog closes.
        /// </summary>
        internal DownloadForm(IWin32Window owner, ICollection<Chapter> chapterList, string saveTo)
        {
            InitializeComponent();
            this.Text = "Initializing";
            lblPercentage.Text = "Initializing";
            pbrDownload.Minimum = 0;
            pbrDownload.Maximum = 100;

            Downloader.ProcessProgressDelegate processProgress = new Downloader.ProcessProgressDelegate(ProcessProgress);
            Downloader.CompleteDownloadingDelegate completeDownloading = new Downloader.CompleteDownloadingDelegate(CompleteDownload);
            // The downloader's threads call Invoke, which needs the handle.
            CreateHandle();
            _downloader.StartDownloading(chapterList, saveTo, processProgress, completeDownloading);
            this.ShowDialog(owner);
        }

        private void ProcessProgress(double percentCompleted, double timeEclapsed, double timeLeft)
        {
            ShowProgressDelegate showProgress = ShowProgress;
            // Called on the downloader's progress thread; Invoke runs the update on the UI thread
            // and waits for it. A dialog closed with its window button has no handle left.
            try
            {
                this.Invoke(showProgress, percentCompleted, timeEclapsed, timeLeft);
            }
            catch (InvalidOperationException) { }
        }

        private void CompleteDownload()
        {
            // Ends the modal dialog; under Mono, Close is dropped while Cancel's question is open.
            CloseFormDelegate close = () => { this.DialogResult = DialogResult.OK; };
            // Called on the downloader's monitor thread, so closing is marshalled to the UI
            // thread, unless the dialog is closed already.
            try
            {
                this.Invoke(close);
            }
            catch (InvalidOperationException) { }
        }

        private void ShowProgress(double percentCompleted, double timeEclapsed, double timeLeft)
        {
            this.Text = percentCompleted + "%";
            lblEclapsed.Text = timeEclapsed.ToHHMMSS();
            lblTimeLeft.Text = timeLeft.ToHHMMSS();
            lblPercentage.Text = percentCompleted + "%";
            // Truncated to an int within the 0 to 100 range set in the constructor.
            pbrDownload.Value = (int)percentCompleted;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (FormUtil.Confirm("Stop downloading?"))
            {
                _downloader.AbortDownloading();
            }
        }

        private void DownloadForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Every close sets the abort flag, including the close that follows completion.
            _downloader.AbortDownloading();
        }

        private delegate void CloseFormDelegate();

        private delegate void ShowProgressDelegate(double percentCompleted, double timeEclapsed, double timeLeft);

    }
}
