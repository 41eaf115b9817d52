/*
 * Lists the receiver's files in a three-column list, lets the user sort by any column and
 * downloads the selected file into a local data folder. Listing and downloading are asynchronous:
 * each Begin call starts on the UI thread, and each completion callback moves itself back onto the
 * UI thread before calling End and reporting to the status display. Each list row carries its
 * IReceiverFileInfo in Tag, which the download reads back. One sorter object keeps the sort column
 * and direction between header clicks.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Trimble.Ssi.Interfaces.Gnss.ReceiverFiles;

namespace Trimble.Ssi.SampleApp.Controls
{
    /// <summary>
    /// Lists the files the receiver holds, sorts them by the clicked column and downloads the
    /// selected one into the application's local data folder.
    /// </summary>
    internal class UCReceiverFiles : UCReceiverFilesBase
    {
        private IContainer components = null;
        private ListView _listViewFiles;
        private ColumnHeader _columnFileName;
        private ColumnHeader _columnCreated;
        private ColumnHeader _columnSize;
        private Button _buttonRefresh;
        private Button _buttonDownload;
        /// <summary>
        /// One instance for the control's lifetime; the column-click handler compares the list's
        /// sorter against it by reference.
        /// </summary>
        private readonly FileListViewSorter _sorter = new FileListViewSorter();

        public UCReceiverFiles(IStatusDisplay statusDisplay, ISsiReceiverFilesBeta receiverFiles)
            : base(statusDisplay, receiverFiles)
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ListFiles();
        }

        private void ButtonRefreshOnClick(object sender, EventArgs e)
        {
            ListFiles();
        }

        private void ListFiles()
        {
            _Status.SetOperationBegin("List files");
            _Interface.BeginListFiles(OnListFilesCompleted);
        }

        private void OnListFilesCompleted(IAsyncResult ar)
        {
            if (InvokeRequired)
            {
                // The single result object is passed as the one argument of the re-entered
                // callback.
                Invoke(new AsyncCallback(OnListFilesCompleted), ar);
                return;
            }
            try
            {
                // The list is cleared before EndListFiles, so a failed listing leaves it empty
                // rather than stale.
                _listViewFiles.Items.Clear();
                foreach (IReceiverFileInfo file in _Interface.EndListFiles(ar))
                {
                    // The texts follow the formats FileListViewSorter parses for "Created" and "Size".
                    _listViewFiles.Items.Add(new ListViewItem(new[]
                        {
                            file.FileName,
                            file.CreationTime.ToString("dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture),
                            file.Size.ToString(CultureInfo.InvariantCulture)
                        }) { Tag = file });
                }
                _Status.SetOperationSuccess("List files");
            }
            catch (Exception ex)
            {
                _Status.SetOperationFail("List files", ex);
            }
        }

        private void ListViewFilesOnColumnClick(object sender, ColumnClickEventArgs e)
        {
            // A click on the sorted column reverses the order; a click on another column sorts by it
            // ascending.
            if (_listViewFiles.ListViewItemSorter == _sorter && e.Column == _sorter.SortColumn)
            {
                _sorter.Order = _sorter.Order == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            }
            else
            {
                _sorter.SortColumn = e.Column;
                _sorter.Order = SortOrder.Ascending;
            }
            _listViewFiles.ListViewItemSorter = _sorter;
            _listViewFiles.Sort();
        }

        private void ButtonDownloadOnClick(object sender, EventArgs e)
        {
            // MultiSelect is off, so at most one item is selected and index 0 is that item.
            if (_listViewFiles.SelectedItems.Count == 0)
            {
                _Status.SetStatusText("Select the file to download.");
                return;
            }
            var file = (IReceiverFileInfo)_listViewFiles.SelectedItems[0].Tag;
            // The receiver's file name is joined to the local folder, so a later download of the
            // same name targets the same path.
            string localFileName = Path.Combine(new MyApplication().LocalDataFolder, file.FileName);
            _Status.SetOperationBegin("Download file");
            _Interface.BeginDownloadFile(file, localFileName, OnDownloadFileCompleted);
        }

        private void OnDownloadFileCompleted(IAsyncResult ar)
        {
            if (InvokeRequired)
            {
                Invoke(new AsyncCallback(OnDownloadFileCompleted), ar);
                return;
            }
            try
            {
                // Rethrows the download's failure, which the catch reports as a failed download.
                _Interface.EndDownloadFile(ar);
                _Status.SetOperationSuccess("Download file");
            }
            catch (Exception ex)
            {
                _Status.SetOperationFail("Download file", ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._listViewFiles = new System.Windows.Forms.ListView();
            this._columnFileName = new System.Windows.Forms.ColumnHeader();
            this._columnCreated = new System.Windows.Forms.ColumnHeader();
            this._columnSize = new System.Windows.Forms.ColumnHeader();
            this._buttonRefresh = new System.Windows.Forms.Button();
            this._buttonDownload = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _listViewFiles
            // 
            this._listViewFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._listViewFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._columnFileName,
            this._columnCreated,
            this._columnSize});
            this._listViewFiles.FullRowSelect = true;
            this._listViewFiles.HideSelection = false;
            this._listViewFiles.Location = new System.Drawing.Point(3, 3);
            this._listViewFiles.MultiSelect = false;
            this._listViewFiles.Name = "_listViewFiles";
            this._listViewFiles.Size = new System.Drawing.Size(434, 300);
            this._listViewFiles.TabIndex = 0;
            this._listViewFiles.UseCompatibleStateImageBehavior = false;
            this._listViewFiles.View = System.Windows.Forms.View.Details;
            this._listViewFiles.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ListViewFilesOnColumnClick);
            // 
            // _columnFileName
            // 
            this._columnFileName.Text = "File Name";
            this._columnFileName.Width = 180;
            // 
            // _columnCreated
            // 
            this._columnCreated.Text = "Created";
            this._columnCreated.Width = 140;
            // 
            // _columnSize
            // 
            this._columnSize.Text = "Size";
            this._columnSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._columnSize.Width = 90;
            // 
            // _buttonRefresh
            // 
            this._buttonRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._buttonRefresh.Location = new System.Drawing.Point(3, 309);
            this._buttonRefresh.Name = "_buttonRefresh";
            this._buttonRefresh.Size = new System.Drawing.Size(75, 23);
            this._buttonRefresh.TabIndex = 1;
            this._buttonRefresh.Text = "Refresh";
            this._buttonRefresh.UseVisualStyleBackColor = true;
            this._buttonRefresh.Click += new System.EventHandler(this.ButtonRefreshOnClick);
            // 
            // _buttonDownload
            // 
            this._buttonDownload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._buttonDownload.Location = new System.Drawing.Point(84, 309);
            this._buttonDownload.Name = "_buttonDownload";
            this._buttonDownload.Size = new System.Drawing.Size(75, 23);
            this._buttonDownload.TabIndex = 2;
            this._buttonDownload.Text = "Download";
            this._buttonDownload.UseVisualStyleBackColor = true;
            this._buttonDownload.Click += new System.EventHandler(this.ButtonDownloadOnClick);
            // 
            // UCReceiverFiles
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._buttonDownload);
            this.Controls.Add(this._buttonRefresh);
            this.Controls.Add(this._listViewFiles);
            this.Name = "UCReceiverFiles";
            this.Size = new System.Drawing.Size(440, 335);
            this.ResumeLayout(false);
        }
    }
}
