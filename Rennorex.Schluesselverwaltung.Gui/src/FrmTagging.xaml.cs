namespace Rennorex.Schluesselverwaltung.Gui
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media;
    using Rennorex.Schluesselverwaltung.Entitaeten;

    /// <summary> Das VIEW für das Tagging
    /// Interaktionslogik für FrmTagging.xaml
    /// </summary>
    public partial class FrmTagging : Window
    {
        #region Members 
        #region PersistentEvents 
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);
        #endregion
        #endregion


        #region Properties 
        /// <summary>
        /// Globale Fehlerbehandlung
        /// </summary>
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);
        /// <summary>
        /// Null until OK or Abbrechen is clicked; Abbrechen leaves an empty string.
        /// </summary>
        public string Ergebnis { get; set; }
        private TaggingViewModel model;
        /// <summary>
        /// Das Model
        /// </summary>
        public TaggingViewModel Model
        {
            get { return this.model; }
        }
        #endregion
        #region Events 
        /// <summary>
        /// Fehler aufgetreten
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired;
        #endregion
        #region Constructors, Destructor 
        /// <summary>
        /// Konstruktor für das Hauptfenster
        /// </summary>
        public FrmTagging(string liste, string title)
        {
            this.InitializeComponent();
            this.model = new TaggingViewModel(liste, title);
            this.DataContext = this.model;
        }
        /// <summary>
        /// Findet ein Element von der übergebenen Element
        /// </summary>
        /// <typeparam name="T">Angeforderte Element</typeparam>
        /// <param name="i_dp">Clientstelle</param>
        /// <returns>Gefundenes Element</returns>
        public T FindParent<T>(DependencyObject i_dp) where T : DependencyObject
        {
            // The starting element itself is never tested, only its ancestors.
            DependencyObject tempParent = VisualTreeHelper.GetParent(i_dp);
            // Check if this is the end of the tree
            if (null != tempParent)
            {
                if (tempParent is T)
                {
                    // found 
                    return (T)tempParent;
                }
                else
                {
                    // do it recursively 
                    tempParent = this.FindParent<T>(tempParent);
                    // The recursive call returns either a T or null, so the check here only guards
                    // against null.
                    if (null != tempParent && tempParent is T)
                    {
                        return (T)tempParent;
                    }
                }
            }
            // Kein Parent gefunden
            return default(T);
        }
        #endregion

        #region Button_Clicks
        /// <summary>
        /// Ok Button das UserControl
        /// </summary>
        /// <param name="sender"> das auslösende Objekt </param>
        /// <param name="e"> die Eventargs</param>
        private void BtnOkClick(object sender, RoutedEventArgs e)
        {

            // Setting DialogResult is only allowed when the window was opened with ShowDialog;
            // otherwise it throws.
            this.DialogResult = true;
            this.Ergebnis = this.model.CreateResultFromListe();
            this.Close();

        }
        #endregion
        #region DataLoad
        private void ListView_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] x = (string[])e.Data.GetData(DataFormats.FileDrop);
                bool ok = false;
                foreach (string file in x)
                {
                    if (System.IO.Path.GetExtension(file) != ".txt")
                    {
                        ok = true;
                        break;
                    }
                }
                if (!ok)
                {
                    e.Effects = DragDropEffects.Copy;
                }
                else
                {
                    e.Effects = DragDropEffects.None;
                }
            }
            else
                e.Effects = DragDropEffects.None;
        }

        private void listView_Drop(object sender, DragEventArgs e)
        {
            // Get the position relative to a ListView 
            System.Windows.Point listViewPosition =
                e.GetPosition(this.Dateiliste);
            // Use the standard HitTest to find the item on that location. 
            HitTestResult result =
                VisualTreeHelper.HitTest(this.Dateiliste, listViewPosition);
            // HitTest returns null when the drop position is over no part of the list view.
            if (result == null)
            {
                // When the result is null, you have dropped it somewhere that is 
                // not on the ListView.
                return;
            }
            // The as-cast gives null when the drop carries no file list, and that null is passed
            // on to ImportFileList.
            string[] sel = e.Data.GetData(DataFormats.FileDrop, false) as string[];
            this.model.ImportFileList(sel);
        }
        #endregion
        #region Event_Handler 

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // IsCancel also routes Escape through this handler.
            this.DialogResult = false;
            this.Ergebnis = string.Empty;
            this.Close();
        }
        #endregion
    }
}
