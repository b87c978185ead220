/*
 * Lists the files held in the database, shows a thumbnail or extension icon for each, and lets the
 * user filter, import with tags, download, open and delete them. Each command is created on first
 * access and routes to a private method; most of them end in, or are followed by, UpdateListe,
 * which rebuilds Liste and the filtered, sorted view that the UI binds to. Thumbnails are stored
 * in the same database as extra files named "<fileid>.thmb": UpdateListe first deletes orphaned
 * ones, then creates missing ones, then loads each item's preview from the matching thumbnail.
 * Errors from every data and business object created here are routed through Daten_ErrorFired,
 * which records them in the static LastError and re-raises them as ErrorFired. A DispatcherTimer
 * is started and stopped around long operations and cycles BusyIndicator.
 */
using Microsoft.WindowsAPICodePack.Dialogs;
using MongoDB.Bson;
using SkiaSharp;
using SkiaSharp.Views.WPF;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Rennorex.Schluesselverwaltung.BusinessLayer;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;

namespace Rennorex.Schluesselverwaltung.Gui
{
    public class FileExplorerViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Default view over Liste, replaced on every UpdateListe; it is null until UpdateListe has
        /// run once.
        /// </summary>
        private ICollectionView customerView;

        private Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.Command deleteFileCommand;

        private Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.Command downloadFileCommand;

        private Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.Command executeFileCommand;

        /// <summary>
        /// Shared helper for reading BSON metadata, used by the filter and for the tooltip tags.
        /// </summary>
        private BsonDocumentHelper helper;

        private Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.Command importFileCommand;

        private string myAnzahlEintraege;

        private BusinessDaten myBusinessDaten;

        /// <summary>
        /// Progress value bound by the UI, stepped by progressTimer through the range 0 to 100.
        /// </summary>
        private int myBusyIndicator;

        private FunktionenDatei myDatei;

        private DatenbankDateiManagement myDatenbankDateiManagement;

        private string myFilterText;

        private KeyImageListCollection myIconFiles;

        private WriteableBitmap myImagePreview;

        private string myItemtemplate;

        private KeyImageFileInfoCollection myliste;

        private object myRueckgabe;

        private string myWindowTitle;

        /// <summary>
        /// Ticks every 200 ms and drives BusyIndicator while an operation runs between Start and
        /// Stop.
        /// </summary>
        private DispatcherTimer progressTimer;

        private object selecteditem;

        private Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.Command tagFileCommand;

        private Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.Command updateListeCommand;

        /// <summary>
        /// Static, so it holds the most recent error raised by any instance of this view model.
        /// </summary>
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

        public FileExplorerViewModel()
        {
            // Starts empty so that CustomerFilter can lowercase it and every item matches until
            // the user types.
            this.myFilterText = string.Empty;
            // Loaded once here; CheckUploadSecurity and UpdateListe both use this list of
            // extensions and icons.
            this.IconFiles = Datenfunktionen.GetFilesAndIcons();
            this.progressTimer = new DispatcherTimer()
			{
				Interval = TimeSpan.FromMilliseconds(200)
			};
            this.progressTimer.Tick += new EventHandler(this.ProgressTimer_Tick);
            this.BusyIndicator = 0;
            this.myDatei = new FunktionenDatei();
            // All three data objects report errors through the same handler, so the UI only needs
            // to listen to ErrorFired.
            this.myDatei.ErrorFired += new EventHandler<KeyErrorEventArg>(this.Daten_ErrorFired);
            this.myDatenbankDateiManagement = new DatenbankDateiManagement();
            this.myDatenbankDateiManagement.ErrorFired += new EventHandler<KeyErrorEventArg>(this.Daten_ErrorFired);
            this.myBusinessDaten = new BusinessDaten();
            this.myBusinessDaten.ErrorFired += new EventHandler<KeyErrorEventArg>(this.Daten_ErrorFired);
            this.helper = new BsonDocumentHelper();
        }

        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };

        public event PropertyChangedEventHandler PropertyChanged;

        public string AnzahlEintraege
        {
            get
            {
                return this.myAnzahlEintraege;
            }
            set
            {
                this.myAnzahlEintraege = value;
                this.NotifyPropertyChanged("AnzahlEintraege");
            }
        }

        public int BusyIndicator
        {
            get
            {
                return this.myBusyIndicator;
            }
            set
            {
                this.myBusyIndicator = value;
                this.NotifyPropertyChanged("BusyIndicator");
            }
        }

        public ICollectionView Customers
        {
            get
            {
                return this.customerView;
            }
        }

        /// <summary>
        /// Created on first access and cached, so every binding gets the same instance; it is
        /// enabled only while SelectedItem is set.
        /// </summary>
        public ICommand DeleteFileCommand
        {
            get
            {
                if (this.deleteFileCommand == null)
                {
                    this.deleteFileCommand = new Windows.Forms.Dialogs.Command(param => this.DeleteFile(param),
                    param => this.CanDeleteFile());
                }
                return this.deleteFileCommand;
            }
        }

        /// <summary>
        /// The command parameter is passed through; DownloadFile ignores anything that is not a
        /// KeyImageFileInfo.
        /// </summary>
        public ICommand DownloadFileCommand
        {
            get
            {
                if (this.downloadFileCommand == null)
                {
                    this.downloadFileCommand = new Windows.Forms.Dialogs.Command(param => this.DownloadFile(param),
                    param => this.CanDownloadFile());
                }
                return this.downloadFileCommand;
            }
        }

        /// <summary>
        /// The parameter is passed through; ExecuteFile ignores anything that is not a
        /// KeyImageFileInfo.
        /// </summary>
        public ICommand ExecuteFileCommand
        {
            get
            {
                if (this.executeFileCommand == null)
                {
                    this.executeFileCommand = new Windows.Forms.Dialogs.Command(param => this.ExecuteFile(param),
                    param => this.CanExecuteFile());
                }
                return this.executeFileCommand;
            }
        }

        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        public string FilterText
        {
            get
            {
                return this.myFilterText;
            }
            set
            {
                this.myFilterText = value;
                this.NotifyPropertyChanged("FilterText");
                // Refresh re-runs CustomerFilter over every item so the view shows only matches
                // for the new text.
                this.customerView.Refresh();
            }
        }

        public KeyImageListCollection IconFiles
        {
            get
            {
                return this.myIconFiles;
            }
            set
            {
                this.myIconFiles = value;
                this.NotifyPropertyChanged("IconFiles");
            }
        }

        public WriteableBitmap ImagePreview
        {
            get
            {
                return this.myImagePreview;
            }
            set
            {
                this.myImagePreview = value;
                this.NotifyPropertyChanged("ImagePreview");
            }
        }

        /// <summary>
        /// Enabled only when BusinessFunktionen.UserHasRight approves myDatei.CanImportFiles with
        /// the fixed right id.
        /// </summary>
        public ICommand ImportFilesCommand
        {
            get
            {
                if (this.importFileCommand == null)
                {
                    this.importFileCommand = new Windows.Forms.Dialogs.Command(param => this.ImportFiles(),
                    param => this.CanImportFiles());
                }
                return this.importFileCommand;
            }
        }

        public string ItemTemplate
        {
            get
            {
                return this.myItemtemplate;
            }
            set
            {
                this.myItemtemplate = value;
            }
        }

        public KeyImageFileInfoCollection Liste
        {
            get
            {
                return this.myliste;
            }
            set
            {
                this.myliste = value;
                this.NotifyPropertyChanged("Liste");
            }
        }

        public object Rueckgabe
        {
            get
            {
                return this.myRueckgabe;
            }
            set
            {
                this.myRueckgabe = value;
            }
        }

        public object SelectedItem
        {
            get
            {
                return this.selecteditem;
            }
            set
            {
                this.selecteditem = value;
                this.NotifyPropertyChanged("SelectedItem");
            }
        }

        /// <summary>
        /// CanTagFiles returns false, so this command stays disabled.
        /// </summary>
        public ICommand TagFileCommand
        {
            get
            {
                if (this.tagFileCommand == null)
                {
                    this.tagFileCommand = new Windows.Forms.Dialogs.Command(param => this.TagFiles(param),
                    param => this.CanTagFiles());
                }
                return this.tagFileCommand;
            }
        }

        /// <summary>
        /// Always enabled; reloads the whole list from the database.
        /// </summary>
        public ICommand UpdateListeCommand
        {
            get
            {
                if (this.updateListeCommand == null)
                {
                    this.updateListeCommand = new Windows.Forms.Dialogs.Command(param => this.UpdateListe(),
                    param => this.CanUpdateListe());
                }
                return this.updateListeCommand;
            }
        }

        public string WindowTitle
        {
            get
            {
                return this.myWindowTitle;
            }
            set
            {
                this.myWindowTitle = value;
                this.NotifyPropertyChanged("WindowTitle");
            }
        }

        /// <summary>
        /// Accepts a file only if the database layer allows it and, when the icon list holds two or
        /// more entries, its extension matches one of them.
        /// </summary>
        public bool CheckUploadSecurity(string filename)
        {
            string extensionfile = Path.GetExtension(filename).ToLower();
            // A refusal from the database layer is reported through ErrorFired before returning
            // false.
            TaskEventResult check = this.myDatenbankDateiManagement.CheckUploadSecurity(filename);
            if (!check.Result)
            {
                this.ErrorFired(this, check.Ergebnis);
                return false;
            }
            else
            {
                // Without an icon list, or with only one entry, no extension check is done and any
                // file passes.
                if (this.IconFiles == null)
                {
                    return true;
                }
                else if (this.IconFiles.Count == 1)
                {
                    return true;
                }
                else
                {
                    if (!string.IsNullOrEmpty(filename))
                    {
                        foreach (KeyIconImage key in this.IconFiles)
                        {
                            // Case-insensitive compare, e.g. "Plan.PDF" gives ".pdf", which
                            // matches an icon registered as ".PDF".
                            if (extensionfile == key.Extension.ToLower())
                            {
                                return true;
                            }
                        }
                    }
                    // Also reached for an empty filename, so an empty name fails whenever there
                    // are two or more icons.
                    return false;
                }
            }
        }

        /// <summary>
        /// Asks the user for tags for each file in turn, then imports all files in one batch with
        /// their metadata.
        /// </summary>
        internal void ImportFileList(string[] files)
        {
            ObservableCollection<KeyMetaFileName> metalist = new ObservableCollection<KeyMetaFileName>();
            BsonDocumentHelper helper = new BsonDocumentHelper();
            foreach (string file in files)
            {
                BsonDocument metadata = this.myBusinessDaten.GetFileInfoBsonDocument(file);
                // The existing Keywords entry is the starting text of the tagging dialog.
                string keywords = helper.GetTagsFromBsonDocument(metadata, "Keywords");
                if (!string.IsNullOrEmpty(keywords))
                {
                    // Space-separated keywords become semicolon-separated, e.g. "plan keller"
                    // becomes "plan;keller".
                    keywords = keywords.Replace(" ", ";");
                }
                FrmTagging fTag = new FrmTagging(keywords, $"Tags für Datei: {Path.GetFileName(file)}");
                fTag.ShowDialog();
                // If the dialog is cancelled the file keeps its original metadata and is still
                // imported.
                if (fTag.DialogResult.HasValue && fTag.DialogResult.Value)
                {
                    string tags = fTag.Ergebnis;
                    metadata = helper.AddTagsToBsonDocument(metadata, tags);
                }
                KeyMetaFileName metafile = new KeyMetaFileName(file, metadata);
                metalist.Add(metafile);
            }
            BusinessFunktionen functions = new BusinessFunktionen();
            functions.ErrorFired += new EventHandler<KeyErrorEventArg>(this.Daten_ErrorFired);
            Task<TaskEventResult> importmsg = functions.ImportDateien(metalist);
            // Reading Result blocks until the import task has finished; a failed import is
            // reported through ErrorFired.
            if (!importmsg.Result.Result)
            {
                this.ErrorFired(this, importmsg.Result.Ergebnis);
            }
        }

        private bool CanDeleteFile()
        {
            return this.SelectedItem != null;
        }

        private bool CanDownloadFile()
        {
            return true;
        }

        private bool CanExecuteFile()
        {
            return true;
        }

        private bool CanImportFiles()
        {
			return BusinessFunktionen.UserHasRight(this.myDatei.CanImportFiles, "{597e38a0-367e-45e6-8886-b757677005b7}");
		}

		private bool CanTagFiles()
        {
            return false;
        }

        private bool CanUpdateListe()
        {
            return true;
        }

        /// <summary>
        /// Deletes every stored thumbnail whose name no longer matches the id of any stored file.
        /// </summary>
        private void CleanupPreviewFiles()
        {
            BusinessDaten daten = new BusinessDaten();
            daten.ErrorFired += new EventHandler<KeyErrorEventArg>(this.Daten_ErrorFired);
            BusinessFunktionen functions = new BusinessFunktionen();
            functions.ErrorFired += new EventHandler<KeyErrorEventArg>(this.Daten_ErrorFired);
            KeyFileInfoCollection liste = daten.ListeAllerDateien();
            ObservableCollection<KeyMetaFileName> filenames = new ObservableCollection<KeyMetaFileName>();
            foreach (KeyFileInfo info in liste)
            {
                // Only the exact lowercase extension ".thmb" is treated as a thumbnail here.
                if (Path.GetExtension(info.Filename) == ".thmb")
                {
                    if (!this.FindFileFromPreview(liste, info.Filename))
                    {
                        bool success = functions.DeleteFile(info);
                    }
                }
            }
        }

        /// <summary>
        /// Writes a PNG thumbnail that fits in 120 by 120 pixels to the temp folder as
        /// "&lt;parentfileid&gt;.thmb" and returns that path, or null when the source file does not
        /// exist.
        /// </summary>
        private string CreatePreviewFile(string fileName, string parentfileid)
        {
            string previewfilename = null;
            if (File.Exists(fileName))
            {
                try
                {
                    SKBitmap bitmap = SKBitmap.Decode(fileName);
                    if (bitmap == null)
                    {
                        BitmapImage image = new BitmapImage(new Uri("pack://application:,,,/images/standard120.png"));
                        bitmap = image.ToSKBitmap();
                    }
                    if (bitmap != null)
                    {
                        float heightratio = 120.0f / bitmap.Height;
                        float widthratio = 120.0f / bitmap.Width;
                        // The smaller ratio keeps the aspect ratio, e.g. 600 by 300 gives 0.4 and
                        // 0.2, so 0.2 and a 120 by 60 thumbnail.
                        float ratio = Math.Min(heightratio, widthratio);
                        SKBitmap resized = bitmap.Resize(new SKImageInfo((int)(bitmap.Width * ratio), (int)(bitmap.Height * ratio)), SKFilterQuality.High);
                        SKImage thumbnail = SKImage.FromBitmap(resized);
                        SKData thumb_data = thumbnail.Encode(SKEncodedImageFormat.Png, 100);
                        // The file is named after the parent file's id, which is how
                        // FindPreviewInFiles and FindThumbForFile later pair them.
                        previewfilename = Path.GetTempPath() + parentfileid + ".thmb";
                        using (Stream file = File.Open(previewfilename, FileMode.OpenOrCreate))
                        {
                            thumb_data.SaveTo(file);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            return previewfilename;
        }

        /// <summary>
        /// Keeps an item when the filter text occurs in its file name, ignoring case, or when the
        /// metadata search finds it.
        /// </summary>
        private bool CustomerFilter(object item)
        {
            KeyImageFileInfo info = item as KeyImageFileInfo;
            if (info == null)
            {
                return true;
            }
            bool filename = info.Filename.ToLower().Contains(this.myFilterText.ToLower());
            bool metadata = this.helper.SearchDocumentForString(info.Metadata, this.myFilterText);
            return (filename || metadata);
        }

        /// <summary>
        /// Records the error in the static LastError and re-raises it with this view model as
        /// sender.
        /// </summary>
        private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            LastError = e;
            this.ErrorFired(this, e);
        }

        /// <summary>
        /// After a confirmed delete the file is removed through BusinessFunktionen; the list is
        /// reloaded whether or not the user confirmed.
        /// </summary>
        private void DeleteFile(object param)
        {
            KeyImageFileInfo info = param as KeyImageFileInfo;
            if (info != null)
            {
                Windows.Forms.Dialogs.MsgBoxService ms = new Windows.Forms.Dialogs.MsgBoxService();
                bool confirm = ms.AskForConfirmationYesNoResource("DELETEFILEFROMDATABASE");
                if (confirm)
                {
                    this.progressTimer.Start();
                    BusinessFunktionen functions = new BusinessFunktionen();
                    functions.ErrorFired += new EventHandler<KeyErrorEventArg>(this.Daten_ErrorFired);
                    bool success = functions.DeleteFile(new KeyFileInfo(info));
                    this.progressTimer.Stop();
                    if (!success)
                    {
                        ms.ShowError("");
                    }
                }
                this.UpdateListe();
            }
        }

        private void DownloadFile(object param)
        {
            KeyImageFileInfo info = param as KeyImageFileInfo;
            // The user picks a target folder, starting in the profile folder; with a folder picker
            // FileName holds the chosen folder.
            if (info != null)
            {
                CommonOpenFileDialog dlg = new CommonOpenFileDialog
                {
                    InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile),
                    IsFolderPicker = true
                };
                if (dlg.ShowDialog() == CommonFileDialogResult.Ok)
                {
                    BusinessFunktionen functions = new BusinessFunktionen();
                    functions.ErrorFired += new EventHandler<KeyErrorEventArg>(this.Daten_ErrorFired);
                    this.progressTimer.Start();
                    string filename = functions.DownloadFileNewPath(new KeyFileInfo(info), dlg.FileName);
                    this.progressTimer.Stop();
                }
            }
        }

        /// <summary>
        /// Downloads the file to the default location of DownloadFileNewPath and, if it arrived,
        /// opens it with the program the shell associates with it.
        /// </summary>
        private void ExecuteFile(object param)
        {
            KeyImageFileInfo info = param as KeyImageFileInfo;
            if (info != null)
            {
                BusinessFunktionen functions = new BusinessFunktionen();
                functions.ErrorFired += new EventHandler<KeyErrorEventArg>(this.Daten_ErrorFired);
                this.progressTimer.Start();
                string filename = functions.DownloadFileNewPath(new KeyFileInfo(info));
                if (File.Exists(filename))
                {
                    Process.Start(filename);
                }
                this.progressTimer.Stop();
            }
        }

        /// <summary>
        /// True when some stored file's id equals the thumbnail name with ".thmb" removed, e.g.
        /// "abc.thmb" matches id "abc".
        /// </summary>
        private bool FindFileFromPreview(KeyFileInfoCollection liste, string filename)
        {
            foreach (KeyFileInfo key in liste)
            {
                string tmp = filename.Replace(".thmb", "");
                if (key.FileId == tmp)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Prüft, ob im Bestand eine Vorschaudatei (Id.thmb) zur übergebenen Id existiert.
        /// </summary>
        private bool FindPreviewInFiles(KeyFileInfoCollection liste, string fileid)
        {
            foreach (KeyFileInfo key in liste)
            {
                string tmp = fileid + ".thmb";
                if (Path.GetFileName(key.Filename.ToLower()) == tmp)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sucht im Bestand die Vorschaudatei (Id.thmb) zur übergebenen Id.
        /// </summary>
        /// <returns>Fileid der Vorschaudatei</returns>
        private string FindThumbForFile(KeyFileInfoCollection liste, string fileid)
        {
            foreach (KeyFileInfo key in liste)
            {
                string tmp = fileid + ".thmb";
                if (Path.GetFileName(key.Filename.ToLower()) == tmp)
                {
                    return key.FileId;
                }
            }
            return null;
        }

        /// <summary>
        /// Each call makes a new randomly named folder under the temp path, so downloads of
        /// different files cannot overwrite each other.
        /// </summary>
        private string GetTemporaryDirectory()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// Multiple real files may be picked; hidden items and items outside the file system are
        /// not offered.
        /// </summary>
        private void ImportFiles()
        {
            CommonOpenFileDialog dlg = new CommonOpenFileDialog
            {
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile),
                IsFolderPicker = false,
                Multiselect = true,
                AllowNonFileSystemItems = false,
                ShowHiddenItems = false,
            };
            if (dlg.ShowDialog() == CommonFileDialogResult.Ok)
            {
                this.ImportFileList(dlg.FileNames.ToArray());
            }
        }

        private void NotifyPropertyChanged(string info)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
        }

        /// <summary>
        /// Counts up once per tick and wraps to 0 after passing 100, so bound progress runs from 0
        /// to 100 and starts over.
        /// </summary>
        private void ProgressTimer_Tick(object sender, EventArgs e)
        {
            this.BusyIndicator++;
            if (this.BusyIndicator > 100)
            {
                this.BusyIndicator = 0;
            }
        }

        private void TagFiles(object param)
        {
        }

        /// <summary>
        /// Rebuilds Liste from the database and binds a fresh filtered, sorted view to it.
        /// </summary>
        private void UpdateListe()
        {
            this.progressTimer.Start();

            // A new empty collection is published first, so the UI drops the old items before
            // loading starts.
            this.Liste = new KeyImageFileInfoCollection();
            BusinessDaten daten = new BusinessDaten();
            daten.ErrorFired += new EventHandler<KeyErrorEventArg>(this.Daten_ErrorFired);
            BusinessFunktionen functions = new BusinessFunktionen();
            functions.ErrorFired += new EventHandler<KeyErrorEventArg>(this.Daten_ErrorFired);

            // Orphaned thumbnails are deleted before the listing, so they do not show up in liste.
            this.CleanupPreviewFiles();
            KeyFileInfoCollection liste = daten.ListeAllerDateien();
            // Thumbnails created here were not yet stored when liste was read, so their previews
            // appear on the next refresh.
            this.UpdatePreviewFiles();
            foreach (KeyFileInfo info in liste)
            {
                // Thumbnail entries are never shown as items of their own.
                if (Path.GetExtension(info.Filename.ToLower()) == ".thmb")
                {
                    continue;
                }
                KeyImageFileInfo listeninfo = new KeyImageFileInfo(info)
                {
                    FileIcon = System.Drawing.SystemIcons.WinLogo
                };
                listeninfo.TooltipTags = this.helper.BsonDocument2KeyAttribute(listeninfo.Metadata);
                if (!string.IsNullOrEmpty(listeninfo.Filename))
                {
                    foreach (KeyIconImage icon in this.IconFiles)
                    {
                        string extension = Path.GetExtension(listeninfo.Filename).ToLower();
                        // Case-insensitive match; if several icons share the extension, the last
                        // one wins.
                        if (extension == icon.Extension.ToLower())
                        {
                            listeninfo.FileIcon = icon.Picture;
                        }
                    }
                }
                string thumb = this.FindThumbForFile(liste, listeninfo.FileId);
                if (!string.IsNullOrEmpty(thumb))
                {
                    MemoryStream stream = this.myDatenbankDateiManagement.StreamFromGridFS(thumb);
                    // The stream is rewound so that the bitmap decoder reads it from the start.
                    stream.Seek(0, SeekOrigin.Begin);

                    BitmapImage image = new BitmapImage();
                    image.BeginInit();
                    image.StreamSource = stream;
                    image.EndInit();
                    WriteableBitmap iconbitmap = new WriteableBitmap(image);
                    listeninfo.ImagePreview = iconbitmap;
                }
                this.Liste.Add(listeninfo);
            }
            // A new collection gets its own default view, so the filter and sort order must be set
            // again each time.
            this.customerView = CollectionViewSource.GetDefaultView(this.Liste);
            this.customerView.Filter = this.CustomerFilter;
            this.customerView.SortDescriptions.Clear();
            this.customerView.SortDescriptions.Add(new SortDescription("Filename", ListSortDirection.Ascending));
            this.customerView.Refresh();

            this.progressTimer.Stop();
        }

        /// <summary>
        /// Creates thumbnails for every stored file that has none and imports them all in one
        /// batch.
        /// </summary>
        private void UpdatePreviewFiles()
        {
            BusinessDaten daten = new BusinessDaten();
            daten.ErrorFired += new EventHandler<KeyErrorEventArg>(this.Daten_ErrorFired);
            BusinessFunktionen functions = new BusinessFunktionen();
            functions.ErrorFired += new EventHandler<KeyErrorEventArg>(this.Daten_ErrorFired);
            KeyFileInfoCollection liste = daten.ListeAllerDateien();
            ObservableCollection<KeyMetaFileName> filenames = new ObservableCollection<KeyMetaFileName>();
            foreach (KeyFileInfo info in liste)
            {
                if (Path.GetExtension(info.Filename) == ".thmb")
                {
                    continue;
                }
                else
                {
                    if (!this.FindPreviewInFiles(liste, info.FileId))
                    {
                        // The original is downloaded into its own new temp folder before it can be
                        // scaled down.
                        string filename = functions.DownloadFileNewPath(info, this.GetTemporaryDirectory());
                        if (!string.IsNullOrEmpty(filename))
                        {
                            string previewfilename = this.CreatePreviewFile(filename, info.FileId);
                            // Thumbnails are imported with empty metadata.
                            KeyMetaFileName metafile = new KeyMetaFileName(previewfilename, new BsonDocument());
                            filenames.Add(metafile);
                        }
                    }
                }
            }
            Task<TaskEventResult> import = functions.ImportDateien(filenames);
            // Reading Result waits for the batch import; a failure is reported through ErrorFired.
            if (!import.Result.Result)
            {
                this.ErrorFired(this, import.Result.Ergebnis);
            }
        }
    }
}
