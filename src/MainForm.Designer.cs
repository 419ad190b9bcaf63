namespace MangaGrapper
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.label1 = new System.Windows.Forms.Label();
            this.cbxMangaSite = new System.Windows.Forms.ComboBox();
            this.cbxManga = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.chbSelectAllChapters = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtFolderToSave = new System.Windows.Forms.TextBox();
            this.btnBrowseFolderToSave = new System.Windows.Forms.Button();
            this.btnDownload = new System.Windows.Forms.Button();
            this.clbChapter = new System.Windows.Forms.CheckedListBox();
            this.btnAddToQueue = new System.Windows.Forms.Button();
            this.btnClearQueue = new System.Windows.Forms.Button();
            this.pbxMangaLoading = new System.Windows.Forms.PictureBox();
            this.pbxChapterLoading = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbxMangaLoading)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxChapterLoading)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(25, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Site";
            // 
            // cbxMangaSite
            // 
            this.cbxMangaSite.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxMangaSite.FormattingEnabled = true;
            this.cbxMangaSite.Location = new System.Drawing.Point(57, 13);
            this.cbxMangaSite.Name = "cbxMangaSite";
            this.cbxMangaSite.Size = new System.Drawing.Size(121, 21);
            this.cbxMangaSite.TabIndex = 0;
            this.cbxMangaSite.SelectedIndexChanged += new System.EventHandler(this.cbxMangaSite_SelectedIndexChanged);
            // 
            // cbxManga
            // 
            this.cbxManga.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbxManga.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbxManga.FormattingEnabled = true;
            this.cbxManga.Location = new System.Drawing.Point(242, 13);
            this.cbxManga.Name = "cbxManga";
            this.cbxManga.Size = new System.Drawing.Size(224, 21);
            this.cbxManga.TabIndex = 1;
            this.cbxManga.SelectedIndexChanged += new System.EventHandler(this.cbxManga_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(190, 17);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Manga";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(20, 59);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(44, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Chapter";
            // 
            // chbSelectAllChapters
            // 
            this.chbSelectAllChapters.AutoSize = true;
            this.chbSelectAllChapters.Checked = true;
            this.chbSelectAllChapters.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbSelectAllChapters.Location = new System.Drawing.Point(126, 57);
            this.chbSelectAllChapters.Name = "chbSelectAllChapters";
            this.chbSelectAllChapters.Size = new System.Drawing.Size(70, 17);
            this.chbSelectAllChapters.TabIndex = 2;
            this.chbSelectAllChapters.Text = "Select All";
            this.chbSelectAllChapters.UseVisualStyleBackColor = true;
            this.chbSelectAllChapters.CheckedChanged += new System.EventHandler(this.chbSelectAllChapters_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(20, 254);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(48, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Save To";
            // 
            // txtFolderToSave
            // 
            this.txtFolderToSave.Location = new System.Drawing.Point(77, 250);
            this.txtFolderToSave.Name = "txtFolderToSave";
            this.txtFolderToSave.Size = new System.Drawing.Size(302, 20);
            this.txtFolderToSave.TabIndex = 4;
            this.txtFolderToSave.Text = "G:\\MangaDL";
            // 
            // btnBrowseFolderToSave
            // 
            this.btnBrowseFolderToSave.Location = new System.Drawing.Point(391, 249);
            this.btnBrowseFolderToSave.Name = "btnBrowseFolderToSave";
            this.btnBrowseFolderToSave.Size = new System.Drawing.Size(75, 23);
            this.btnBrowseFolderToSave.TabIndex = 5;
            this.btnBrowseFolderToSave.Text = "Browse";
            this.btnBrowseFolderToSave.UseVisualStyleBackColor = true;
            this.btnBrowseFolderToSave.Click += new System.EventHandler(this.btnBrowseFolderToSave_Click);
            // 
            // btnDownload
            // 
            this.btnDownload.Location = new System.Drawing.Point(323, 294);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Size = new System.Drawing.Size(75, 23);
            this.btnDownload.TabIndex = 6;
            this.btnDownload.Text = "Download";
            this.btnDownload.UseVisualStyleBackColor = true;
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            // 
            // clbChapter
            // 
            this.clbChapter.FormattingEnabled = true;
            this.clbChapter.Location = new System.Drawing.Point(20, 82);
            this.clbChapter.Name = "clbChapter";
            this.clbChapter.Size = new System.Drawing.Size(446, 154);
            this.clbChapter.TabIndex = 3;
            this.clbChapter.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clbChapter_ItemCheck);
            // 
            // btnAddToQueue
            // 
            this.btnAddToQueue.Location = new System.Drawing.Point(189, 294);
            this.btnAddToQueue.Name = "btnAddToQueue";
            this.btnAddToQueue.Size = new System.Drawing.Size(128, 23);
            this.btnAddToQueue.TabIndex = 9;
            this.btnAddToQueue.Text = "Add to Queue";
            this.btnAddToQueue.UseVisualStyleBackColor = true;
            this.btnAddToQueue.Click += new System.EventHandler(this.btnAddToQueue_Click);
            // 
            // btnClearQueue
            // 
            this.btnClearQueue.Location = new System.Drawing.Point(88, 294);
            this.btnClearQueue.Name = "btnClearQueue";
            this.btnClearQueue.Size = new System.Drawing.Size(95, 23);
            this.btnClearQueue.TabIndex = 10;
            this.btnClearQueue.Text = "Clear Queue";
            this.btnClearQueue.UseVisualStyleBackColor = true;
            this.btnClearQueue.Click += new System.EventHandler(this.btnClearQueue_Click);
            // 
            // pbxMangaLoading
            // 
            this.pbxMangaLoading.Image = global::MangaGrapper.Properties.Resources.mangaLoading;
            this.pbxMangaLoading.Location = new System.Drawing.Point(434, 285);
            this.pbxMangaLoading.Name = "pbxMangaLoading";
            this.pbxMangaLoading.Size = new System.Drawing.Size(32, 32);
            this.pbxMangaLoading.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbxMangaLoading.TabIndex = 8;
            this.pbxMangaLoading.TabStop = false;
            this.pbxMangaLoading.Visible = false;
            // 
            // pbxChapterLoading
            // 
            this.pbxChapterLoading.Image = global::MangaGrapper.Properties.Resources.chapterLoading;
            this.pbxChapterLoading.Location = new System.Drawing.Point(179, 158);
            this.pbxChapterLoading.Name = "pbxChapterLoading";
            this.pbxChapterLoading.Size = new System.Drawing.Size(128, 15);
            this.pbxChapterLoading.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbxChapterLoading.TabIndex = 11;
            this.pbxChapterLoading.TabStop = false;
            this.pbxChapterLoading.Visible = false;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(486, 330);
            this.Controls.Add(this.pbxChapterLoading);
            this.Controls.Add(this.btnClearQueue);
            this.Controls.Add(this.btnAddToQueue);
            this.Controls.Add(this.pbxMangaLoading);
            this.Controls.Add(this.clbChapter);
            this.Controls.Add(this.btnDownload);
            this.Controls.Add(this.btnBrowseFolderToSave);
            this.Controls.Add(this.txtFolderToSave);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.chbSelectAllChapters);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cbxManga);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbxMangaSite);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainForm";
            this.Text = "Manga Grapper";
            ((System.ComponentModel.ISupportInitialize)(this.pbxMangaLoading)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxChapterLoading)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbxMangaSite;
        private System.Windows.Forms.ComboBox cbxManga;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox chbSelectAllChapters;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtFolderToSave;
        private System.Windows.Forms.Button btnBrowseFolderToSave;
        private System.Windows.Forms.Button btnDownload;
        private System.Windows.Forms.CheckedListBox clbChapter;
        private System.Windows.Forms.PictureBox pbxMangaLoading;
        private System.Windows.Forms.Button btnAddToQueue;
        private System.Windows.Forms.Button btnClearQueue;
        private System.Windows.Forms.PictureBox pbxChapterLoading;
    }
}
