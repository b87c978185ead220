namespace Rennorex.Schluesselverwaltung.Gui
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.IO;
    using System.Text;
    using System.Windows.Data;
    using System.Windows.Input;
    using Rennorex.Schluesselverwaltung.Entitaeten;
    using Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;

    /// <summary>
    /// Viewmodel zur Behandlung der Keytags
    /// </summary>
    public class TaggingViewModel : INotifyPropertyChanged
    {
        #region Public Fields

        /// <summary>
        /// Container für den letzten Fehler.
        /// </summary>
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

        #endregion Public Fields

        #region Private Fields

        /// <summary>
        /// Befehl für das aufnehmen eines Tags.
        /// </summary>
        private Command addTagCommand;

        /// <summary>
        /// customerView.
        /// </summary>
        private ICollectionView customerView;

        /// <summary>
        /// The is new tag text focused.
        /// </summary>
        private bool isNewTagTextFocused;

        /// <summary>
        /// Statussignal für den Busyindicator.
        /// </summary>
        private int myBusyIndicator;

        /// <summary>
        /// text zur filterung
        /// </summary>
        private string myFilterText;

        /// <summary>
        /// Liste der Tag-Objekte
        /// </summary>
        private ObservableCollection<KeyTagElement> myListe;

        /// <summary>
        /// Neuer Zusatz-text für einen Tag
        /// </summary>
        private string myNewTagText;

        /// <summary>
        /// Titel des Fensters.
        /// </summary>
        private string myWindowTitle;

        /// <summary>
        /// RemoveTagCommand
        /// </summary>
        private Command removeTagCommand;

        /// <summary>
        /// selected item.
        /// </summary>
        private object selecteditem;

        /// <summary>
        /// The spelling helper.
        /// </summary>
        private SpellingHelper spellingHelper;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        ///   Initialisiert eine neue Instanz der
        ///   <see cref="TaggingViewModel" />
        ///   -Klasse.
        /// </summary>
        /// <param name="liste"> The liste. </param>
        /// <param name="title"> The title. </param>
        public TaggingViewModel(string liste, string title)
        {
            // Must be set before the list and view are built, because the filter calls ToLower on
            // this text and would throw on null.
            this.myFilterText = string.Empty;
            this.WindowTitle = title;

            this.spellingHelper = new SpellingHelper();

            // Throws when the list string is null, since it is split without a check.
            this.CreateListe(liste);
        }

        #endregion Public Constructors

        #region Public Events

        /// <summary>
        /// Benachrichtigung über geänderte Property
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Public Events

        #region Public Properties

        /// <summary>
        ///   Befehl zum Hinzufügen eines Vermerks.
        /// </summary>
        public ICommand AddTagCommand
        {
            get
            {
                if (this.addTagCommand == null)
                {
                    // Created lazily once so bindings always get the same command instance; it can
                    // always execute.
                    this.addTagCommand = new Command(param => this.AddTagToList(param), param => this.CanAddTagToList());
                }

                return this.addTagCommand;
            }
        }

        /// <summary>
        /// Busy-indicator der Datenbank-Verbindung.
        /// </summary>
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

        /// <summary>
        /// CollectionViewSource-Property.
        /// </summary>
        public ICollectionView Customers
        {
            get { return this.customerView; }
        }

        /// <summary>
        ///   Filtertext
        /// </summary>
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
                // Re-applies the filter at once; a null value would make the filter throw on
                // ToLower.
                this.customerView.Refresh();
            }
        }

        /// <summary>
        /// Focus das "NewTagText"-Objekt im view
        /// </summary>
        public bool IsNewTagTextFocused
        {
            get
            {
                return this.isNewTagTextFocused;
            }

            set
            {
                this.isNewTagTextFocused = value;
                this.NotifyPropertyChanged("IsNewTagTextFocused");
            }
        }

        /// <summary>
        ///   Liste der KeyTagElements
        /// </summary>
        public ObservableCollection<KeyTagElement> Liste
        {
            get
            {
                return this.myListe;
            }

            set
            {
                this.myListe = value;
                this.NotifyPropertyChanged("Liste");
            }
        }

        /// <summary>
        /// Text für den neuen Tag
        /// </summary>
        public string NewTagText
        {
            get
            {
                return this.myNewTagText;
            }

            set
            {
                this.myNewTagText = value;
                this.NotifyPropertyChanged("NewTagText");
            }
        }

        /// <summary>
        ///   Befehl zum Entfernen eines Tags aus der Liste.
        /// </summary>
        public ICommand RemoveTagCommand
        {
            get
            {
                if (this.removeTagCommand == null)
                {
                    this.removeTagCommand = new Command(param => this.RemoveTagFromList(param), param => this.CanRemoveTagFromList());
                }

                return this.removeTagCommand;
            }
        }

        /// <summary>
        ///   Gets or sets the selected item.
        /// </summary>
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
        ///   Titel des Fensters.
        /// </summary>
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

        #endregion Public Properties
       

        #region Public Methods

        /// <summary>
        /// Erzeugt einenString aus der Liste der keytags.
        /// </summary>
        /// <returns>der fertge string.</returns>
        public string CreateResultFromListe()
        {
            StringBuilder bld = new StringBuilder();
            // Each tag is followed by a semicolon, including the last one, e.g. "alpha;beta;".
            // CreateListe skips the resulting empty part, so the format round-trips.
            foreach (KeyTagElement keyTagElement in this.Liste)
            {
                bld.Append(keyTagElement.TagName);
                bld.Append(";");
            }

            return bld.ToString();
        }

        /// <summary>
        /// Import from prepared list.
        /// </summary>
        /// <param name="files">prepared stringarray</param>
        public void ImportFileList(string[] files)
        {
            ObservableCollection<KeyTagElement> newtags = new ObservableCollection<KeyTagElement>();

            // The dictionary only serves to drop duplicate keywords across all files; the GUID
            // values are never read.
            Dictionary<string, string> dict = new Dictionary<string, string>();

            foreach (string file in files)
            {
                this.ConvertTextToTags(file, dict);
            }

            foreach (KeyValuePair<string, string> kvp in dict)
            {
                newtags.Add(new KeyTagElement(kvp.Key));
            }

            // The collected keywords pass through the same length and duplicate rules as manual
            // entry, but skip the spelling check.
            this.UpdateListe(newtags);
        }
        #endregion Public Methods

        #region Private Methods

        /// <summary>
        ///   Fügt der Liste ein neues tag hinzu.
        /// </summary>
        /// <param name="param">  the param. </param>
        private void AddTagToList(object param)
        {
            // Adds the typed text as a tag, then clears the box and puts the focus back in it for
            // the next entry.
            this.UpdateListe(this.NewTagText);
            this.NewTagText = string.Empty;
            this.IsNewTagTextFocused = true;
        }

        /// <summary>
        /// Möglicherweise darf ein Tag hinzugefügt werden.
        /// </summary>
        /// <returns>
        /// true / false
        /// </returns>
        private bool CanAddTagToList()
        {
            return true;
        }

        /// <summary>
        /// Möglicherweise darf das Tag aus eintfernt werden.
        /// </summary>
        /// <returns>true / false</returns>
        private bool CanRemoveTagFromList()
        {
            return true;
        }

        /// <summary>
        /// erstellt die Liste zum Darstellung.
        /// </summary>
        /// <param name="liste"> The liste. </param>
        private void CreateListe(string liste)
        {
            this.Liste = new ObservableCollection<KeyTagElement>();

            // Tags are stored semicolon-separated; blank parts such as the one after a trailing
            // semicolon are skipped and the rest are trimmed.
            string[] tags = liste.Split(';');

            foreach (string tag in tags)
            {
                if (!string.IsNullOrWhiteSpace(tag))
                {
                    if (!string.IsNullOrEmpty(tag))
                    {
                        this.Liste.Add(new KeyTagElement(tag.Trim()));
                    }
                }
            }

            // The default view for this collection carries the filter and a case-sensitive-by-name
            // ascending sort on TagName; this setup is repeated wherever a list is rebuilt.
            this.customerView = CollectionViewSource.GetDefaultView(this.Liste);
            this.customerView.Filter = this.TagsFilter;
            this.customerView.SortDescriptions.Clear();
            this.customerView.SortDescriptions.Add(new SortDescription("TagName", ListSortDirection.Ascending));
            this.customerView.Refresh();
        }

        /// <summary>
        /// Filter dient der Darstellung in der Tags-Listeview.
        /// </summary>
        /// <param name="item"> The item. </param>
        /// <returns>
        ///  Zeigt den Eintrag an order nicht.
        /// </returns>
        private bool TagsFilter(object item)
        {
            KeyTagElement s = item as KeyTagElement;
            // Items that are not tags are never hidden by the filter.
            if (s == null)
            {
                return true;
            }

            // Case-insensitive substring match using the current culture; an empty filter text
            // shows every tag.
            return s.TagName.ToLower().Contains(myFilterText.ToLower());
        }

        /// <summary>
        /// Aktualisiert das Viewmodel.
        /// </summary>
        /// <param name="info">
        /// The info.
        /// </param>
        private void NotifyPropertyChanged(string info)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        ///   Entfernt einen bestehenden Tag aus der Liste.
        /// </summary>
        /// <param name="entfernen"> The entfernen. </param>
        private void RemoveFromListe(string entfernen)
        {
            // Builds a new collection instead of removing in place, so the view is recreated and
            // rebound through the Liste change notification.
            ObservableCollection<KeyTagElement> neueListe = new ObservableCollection<KeyTagElement>();
            foreach (KeyTagElement tagItem in this.Liste)
            {
                // Compares case-insensitively against the trimmed name, removing every tag that
                // matches, not only the first.
                if (tagItem.TagName.ToLower() != entfernen.Trim().ToLower())
                {
                    neueListe.Add(tagItem);
                }
            }

            this.Liste = neueListe;

            this.customerView = CollectionViewSource.GetDefaultView(this.Liste);
            this.customerView.Filter = this.TagsFilter;
            this.customerView.SortDescriptions.Clear();
            this.customerView.SortDescriptions.Add(new SortDescription("TagName", ListSortDirection.Ascending));
            this.customerView.Refresh();
        }

        /// <summary>
        ///   Entfernt einen bestehenden Tag aus der Liste.
        /// </summary>
        /// <param name="param">  the param. </param>
        private void RemoveTagFromList(object param)
        {
            KeyTagElement tag = param as KeyTagElement;

            if (tag != null)
            {
                this.RemoveFromListe(tag.TagName);
            }
        }

        /// <summary>
        /// Prepare tags from file.
        /// </summary>
        /// <param name="fileName">name of the file to import.</param>
        /// <param name="dict">output list.</param>
        private void ConvertTextToTags(string fileName, Dictionary<string, string> dict)
        {
            if (File.Exists(fileName))
            {
                using (StreamReader sr = new StreamReader(fileName))
                {
                    int linecount = 0;
                    string line;
                    // Words are split on spaces, commas, periods, hyphens, semicolons, colons and
                    // tabs; the newline entry never occurs because ReadLine strips line ends.
                    char[] splitter = { ' ', ',', '.', '-', ';', ':', '\n', '\t' };
                    while ((line = sr.ReadLine()) != null)
                    {
                        string[] tags = line.Split(splitter);
                        linecount++;

                        foreach (string x in tags)
                        {
                            string keyword = x.Trim();
                            // Words of up to two characters are ignored, matching the minimum
                            // length used when adding tags.
                            if (keyword.Length > 2)
                            {
                                try
                                {
                                    // Adding an existing key throws, so the empty catch is what
                                    // skips duplicates; keys are compared case-sensitively here.
                                    dict.Add(keyword, Guid.NewGuid().ToString());
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }

                        // Checked only after a whole line, so a long line can push the count well
                        // past 100 before reading stops.
                        if (dict.Count > 99)
                        {
                            break;
                        }

                        // At most 100 lines are read per file.
                        if (linecount > 99)
                        {
                            break;
                        }
                    }

                    sr.Close();
                }
            }
        }

        /// <summary>
        /// Fügt der Liste ein neues Element hinzu.
        /// </summary>
        /// <param name="neu">  the neu.  </param>
        private void UpdateListe(string neu)
        {
            bool found = false;
            if (!string.IsNullOrEmpty(neu))
            {
                // Semicolons are removed because they separate tags in the stored string; "a;bc"
                // becomes "abc".
                string insert = neu.Replace(";", string.Empty).Trim();
                if (!string.IsNullOrWhiteSpace(insert))
                {
                    // Only tags of at least three characters are accepted, e.g. "ab" is dropped
                    // and "abc" kept.
                    if (insert.Length > 2)
                    {
                        // Manually entered tags must also pass the spelling check before they are
                        // added.
                        if (spellingHelper.CheckSpelling(insert))
                        {
                            foreach (KeyTagElement tagItem in this.Liste)
                            {
                                // Duplicates are detected case-insensitively against the trimmed
                                // text, which is also the value that is inserted.
                                if (tagItem.TagName.ToLower() == insert.Trim().ToLower())
                                {
                                    found = true;
                                }
                            }

                            if (!found)
                            {
                                // ReSharper disable once PossibleNullReferenceException
                                if (insert.Length > 2)
                                {
                                    this.Liste.Add(new KeyTagElement(insert));
                                }
                            }
                        }
                    }
                }
            }

            // Runs even when nothing was added, so the view is always rebuilt and refreshed.
            this.customerView = CollectionViewSource.GetDefaultView(this.Liste);
            this.customerView.Filter = this.TagsFilter;
            this.customerView.SortDescriptions.Clear();
            this.customerView.SortDescriptions.Add(new SortDescription("TagName", ListSortDirection.Ascending));
            this.customerView.Refresh();
        }

        /// <summary>
        /// Fügt der Liste ein neues Element hinzu.
        /// </summary>
        /// <param name="daten">
        /// The daten.
        /// </param>
        private void UpdateListe(ObservableCollection<KeyTagElement> daten)
        {
            foreach (KeyTagElement tagx in daten)
            {
                bool found = false;
                if (!string.IsNullOrEmpty(tagx.TagName))
                {
                    // Same rules as the single-tag overload, without the spelling check.
                    string insert = tagx.TagName.Replace(";", string.Empty).Trim();
                    if (!string.IsNullOrWhiteSpace(insert))
                    {
                        if (insert.Length > 2)
                        {
                            foreach (KeyTagElement tagItem in Liste)
                            {
                                if (tagItem.TagName.ToLower() == insert.Trim().ToLower())
                                {
                                    found = true;
                                }
                            }

                            if (!found)
                            {
                                if (insert.Length > 2)
                                {
                                    Liste.Add(new KeyTagElement(insert));
                                }
                            }
                        }
                    }
                }
            }

            this.customerView = CollectionViewSource.GetDefaultView(Liste);
            this.customerView.Filter = this.TagsFilter;
            this.customerView.SortDescriptions.Clear();
            this.customerView.SortDescriptions.Add(new SortDescription("TagName", ListSortDirection.Ascending));
            this.customerView.Refresh();
        }

        #endregion Private Methods

    }
}
