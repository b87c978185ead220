/*
 * Backs a tag-editing dialog: a semicolon-separated string is split into KeyTagElement items in
 * Liste, which the UI sees through Customers, a filtered and name-sorted default collection view.
 * Tags are added one at a time from NewTagText via AddTagCommand, with length, duplicate and
 * SpellingHelper checks, or in bulk from text files via ImportFileList, and removed via
 * RemoveTagCommand. After each change to Liste the filter and sort are reapplied to the view, and
 * setting FilterText refreshes it. CreateResultFromListe turns the list back into the
 * semicolon-separated form.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Data;
using System.Windows.Input;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;

namespace Rennorex.Schluesselverwaltung.Gui
{
    public class ElementTaggingViewModel : INotifyPropertyChanged
    {
        #region Felder

        private Command addTagCommand;
        /// <summary>
        /// Default view of the current Liste; it is fetched again whenever Liste is replaced,
        /// because filter and sort belong to one collection's view.
        /// </summary>
        private ICollectionView customerView;
        private bool isNewTagTextFocused;
        private int myBusyIndicator;
        /// <summary>
        /// Substring that TagsFilter matches case-insensitively; it starts empty, so at first every
        /// tag passes.
        /// </summary>
        private string myFilterText;
        private ObservableCollection<KeyTagElement> myListe;
        private string myNewTagText;
        private bool myNeuMode;
        private Command removeTagCommand;
        private object selecteditem;
        private SpellingHelper spellingHelper;

        #endregion Felder

        #region Konstruktor

        /// <summary>
        /// liste is the semicolon-separated tag string; null or empty gives an empty list. The
        /// filter text is set before CreateListe because the view's Refresh there already runs
        /// TagsFilter, which reads it.
        /// </summary>
        public ElementTaggingViewModel(string liste, bool neu)
        {
            myFilterText = string.Empty;
            myNeuMode = neu;
            this.spellingHelper = new SpellingHelper();
            this.CreateListe(liste);
        }

        #endregion Konstruktor

        #region Eigenschaften

        public bool NeuMode
        {
            get { return this.myNeuMode; }
            set
            {
                this.myNeuMode = value;
                this.NotifyPropertyChanged("EditMode");
            }
        }

        #endregion Eigenschaften

        #region Ereignisse

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Ereignisse

        #region Properties

        /// <summary>
        /// Created on first access and reused, so every binding gets the same instance; its
        /// can-execute check always yields true.
        /// </summary>
        public ICommand AddTagCommand
        {
            get
            {
                if (this.addTagCommand == null)
                {
                    this.addTagCommand = new Command((param) => this.AddTagToList(param)
                                                  , (param) => this.CanAddTagToList());
                }

                return this.addTagCommand;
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
            get { return this.customerView; }
        }

        public string FilterText
        {
            get { return this.myFilterText; }
            set
            {
                this.myFilterText = value;
                this.NotifyPropertyChanged("FilterText");
                // The view cannot see that the predicate reads myFilterText, so Refresh re-runs
                // the filter over all items.
                this.customerView.Refresh();
            }
        }

        /// <summary>
        /// AddTagToList sets this to true after each add; nothing in this class sets it back to
        /// false.
        /// </summary>
        public bool IsNewTagTextFocused
        {
            get { return this.isNewTagTextFocused; }
            set
            {
                this.isNewTagTextFocused = value;
                this.NotifyPropertyChanged("IsNewTagTextFocused");
            }
        }

        /// <summary>
        /// The setter only swaps the reference and notifies; code that replaces the collection also
        /// rebuilds customerView itself.
        /// </summary>
        public ObservableCollection<KeyTagElement> Liste
        {
            get { return this.myListe; }

            set
            {
                this.myListe = value;
                this.NotifyPropertyChanged("Liste");
            }
        }

        public string NewTagText
        {
            get { return this.myNewTagText; }

            set
            {
                this.myNewTagText = value;
                this.NotifyPropertyChanged("NewTagText");
            }
        }

        public ICommand RemoveTagCommand
        {
            get
            {
                if (this.removeTagCommand == null)
                {
                    this.removeTagCommand = new Command((param) => this.RemoveTagFromList(param)
                                                     , (param) => this.CanRemoveTagFromList());
                }

                return this.removeTagCommand;
            }
        }

        public object SelectedItem
        {
            get { return this.selecteditem; }
            set
            {
                this.selecteditem = value;
                this.NotifyPropertyChanged("SelectedItem");
            }
        }

        #endregion Properties

        #region PublicMethods

        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

        /// <summary>
        /// Walks Liste in collection order, not the sorted or filtered view, and ends every tag
        /// with a separator: tags Tür and Schloss give "Tür;Schloss;". An empty list gives an empty
        /// string, and CreateListe skips the trailing empty piece when reading the result back.
        /// </summary>
        public string CreateResultFromListe()
        {
            StringBuilder result = new StringBuilder();
            foreach (KeyTagElement item in this.Liste)
            {
                result.Append(item.TagName);
                result.Append(";");
            }
            return result.ToString();
        }

        #endregion PublicMethods

        #region PrivateMethods

        /// <summary>
        /// Passes NewTagText through UpdateListe's checks, then clears the input and requests focus
        /// whether or not the tag was accepted; a null NewTagText is ignored by UpdateListe.
        /// </summary>
        private void AddTagToList(object param)
        {
            this.UpdateListe(this.NewTagText);
            this.NewTagText = string.Empty;
            this.IsNewTagTextFocused = true;
        }

        private bool CanAddTagToList()
        {
            return true;
        }

        private bool CanRemoveTagFromList()
        {
            return true;
        }

        /// <summary>
        /// Splits on ';', drops blank pieces and trims the rest: " Tür; Schloss;;" yields Tür and
        /// Schloss. Unlike UpdateListe it applies no length, duplicate or spelling check. It then
        /// sets up the default view with the text filter and an ascending TagName sort.
        /// </summary>
        private void CreateListe(string liste)
        {
            this.Liste = new ObservableCollection<KeyTagElement>();
            if (!string.IsNullOrEmpty(liste))
            {
                foreach (string item in liste.Split(';'))
                {
                    if (!string.IsNullOrWhiteSpace(item) && !string.IsNullOrEmpty(item))
                    { this.Liste.Add(new KeyTagElement(item.Trim())); }
                }
            }

            this.customerView = CollectionViewSource.GetDefaultView(this.Liste);
            this.customerView.Filter = new Predicate<object>(this.TagsFilter);
            this.customerView.SortDescriptions.Clear();
            this.customerView.SortDescriptions.Add(new SortDescription("TagName", ListSortDirection.Ascending));
            this.customerView.Refresh();
        }

        /// <summary>
        /// Items that are not KeyTagElement always pass. Otherwise this is a case-insensitive
        /// substring test: filter "ür" keeps "Tür", and the empty filter keeps everything.
        /// </summary>
        private bool TagsFilter(object item)
        {
            KeyTagElement view = item as KeyTagElement;
            if (view == null)
            {
                return true;
            }

            return view.TagName.ToLower().Contains(this.myFilterText.ToLower());
        }

        private void NotifyPropertyChanged(string info)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
        }

        /// <summary>
        /// Builds a new collection of all tags whose lower-cased name differs from the trimmed,
        /// lower-cased argument, so every case variant of that name is dropped. Because Liste is
        /// then a new object, the default view is fetched again and filter and sort are reapplied
        /// to it.
        /// </summary>
        private void RemoveFromListe(string entfernen)
        {
            ObservableCollection<KeyTagElement> neu = new ObservableCollection<KeyTagElement>();
            foreach (KeyTagElement item in this.Liste)
            { if (item.TagName.ToLower() != entfernen.Trim().ToLower()) { neu.Add(item); } }

            this.Liste = neu;
            this.customerView = CollectionViewSource.GetDefaultView(this.Liste);
            this.customerView.Filter = new Predicate<object>(this.TagsFilter);
            this.customerView.SortDescriptions.Clear();
            this.customerView.SortDescriptions.Add(new SortDescription("TagName", ListSortDirection.Ascending));
            this.customerView.Refresh();
        }

        /// <summary>
        /// The command parameter must be a KeyTagElement; anything else, including null, leaves the
        /// list unchanged.
        /// </summary>
        private void RemoveTagFromList(object param)
        {
            KeyTagElement element = param as KeyTagElement;
            if (element != null)
            { this.RemoveFromListe(element.TagName); }
        }
        #endregion PrivateMethods

        /// <summary>
        /// Gathers distinct words from all files into one dictionary, then merges them through the
        /// collection overload of UpdateListe, which checks length and duplicates but not spelling.
        /// Names of files that do not exist are skipped.
        /// </summary>
        public void ImportFileList(string[] files)
        {
            ObservableCollection<KeyTagElement> tags = new ObservableCollection<KeyTagElement>();
            // Only the keys, the words found, are read later. The dictionary is shared across
            // files, so its size limit counts words from all of them.
            Dictionary<string, string> dict = new Dictionary<string, string>();

            foreach (var item in files)
            {
                this.ConvertTextToTags(item, dict);
            }

            foreach (var item in dict)
            {
                tags.Add(new KeyTagElement(item.Key));
            }

            UpdateListe(tags);
        }

        /// <summary>
        /// Reads line by line, splits each line on the characters below and keeps trimmed words
        /// longer than two characters; other punctuation stays part of a word.
        /// </summary>
        private void ConvertTextToTags(string fileName, Dictionary<string, string> dict)
        {
            int anzahl = 0;
            if (System.IO.File.Exists(fileName))
            {
                using (System.IO.StreamReader sr = new System.IO.StreamReader(fileName))
                {
                    string line;
                    char[] delimiterChars = { ' ', ',', '.', '-', ';', ':', '\n', '\t' };
                    while ((line = sr.ReadLine()) != null)
                    {
                        var words = line.Split(delimiterChars);
                        anzahl++;
                        foreach (var item in words)
                        {
                            var word = item.Trim();
                            if (word.Length > 2)
                            {
                                try
                                {
                                    // Dictionary.Add throws when the key is already present; the
                                    // catch turns that into skipping the repeated word. Keys
                                    // compare case-sensitively, so "Tür" and "tür" are both kept
                                    // here.
                                    dict.Add(word, Guid.NewGuid().ToString());
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }

                        // Checked only after a whole line, so the limit can be passed by one
                        // line's words: with 98 words stored, a line of five new words leaves 103.
                        // Once the shared dictionary holds more than 99 words, each later file
                        // still contributes the words of its first line.
                        if (dict.Count > 99 || anzahl > 99) { break; }
                    }
                    sr.Close();
                }
            }
        }

        /// <summary>
        /// Removes ';' because it is the separator in CreateResultFromListe. What remains must have
        /// at least three characters and pass CheckSpelling, which may show a dialog, before the
        /// case-insensitive duplicate test: "ab" is rejected, and "TÜR" is not added next to "Tür".
        /// </summary>
        private void UpdateListe(string neu)
        {
            bool hasThisText = false;
            if (!string.IsNullOrEmpty(neu))
            {
                string tag = neu.Replace(";", "").Trim();
                if (!string.IsNullOrWhiteSpace(tag) && tag.Length > 2)
                {
                    if (this.spellingHelper.CheckSpelling(tag))
                    {
                        foreach (KeyTagElement item in this.Liste)
                        {
                            if (item.TagName.ToLower() == tag.Trim().ToLower()) { hasThisText = true; }
                        }
                        if (!hasThisText && tag.Length > 2)
                        { this.Liste.Add(new KeyTagElement(tag)); }
                    }
                }
            }

            // For the same collection GetDefaultView returns the same view, so these lines reapply
            // filter and sort and refresh it, placing a new tag in sorted and filtered position.
            this.customerView = CollectionViewSource.GetDefaultView(this.Liste);
            this.customerView.Filter = new Predicate<object>(this.TagsFilter);
            this.customerView.SortDescriptions.Clear();
            this.customerView.SortDescriptions.Add(new SortDescription("TagName", ListSortDirection.Ascending));
            this.customerView.Refresh();
        }

        /// <summary>
        /// Same checks as the string overload without the spelling prompt. Each tag is compared
        /// with Liste, which includes tags added earlier in this loop, so of "Tür" and "tür" only
        /// the one enumerated first is added.
        /// </summary>
        private void UpdateListe(ObservableCollection<KeyTagElement> daten)
        {
            bool hasThisText = false;
            foreach (var element in daten)
            {
                // Reset for each element so that one duplicate does not block the elements after
                // it.
                hasThisText = false;
                if (!string.IsNullOrEmpty(element.TagName))
                {
                    string tag = element.TagName.Replace(";", "").Trim();
                    if (!string.IsNullOrWhiteSpace(tag) && tag.Length > 2)
                    {
                        foreach (KeyTagElement item in this.Liste)
                        {
                            if (item.TagName.ToLower() == tag.Trim().ToLower()) { hasThisText = true; }
                        }
                        if (!hasThisText && tag.Length > 2)
                        { this.Liste.Add(new KeyTagElement(tag)); }
                    }
                }
            }

            this.customerView = CollectionViewSource.GetDefaultView(this.Liste);
            this.customerView.Filter = new Predicate<object>(this.TagsFilter);
            this.customerView.SortDescriptions.Clear();
            this.customerView.SortDescriptions.Add(new SortDescription("TagName", ListSortDirection.Ascending));
            this.customerView.Refresh();
        }
    }
}
