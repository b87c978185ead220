/*
 * Dialog for editing a KeyAnlage. The constructor works on a clone of the passed object, or on a
 * new one with a generated barcode, and binds the window and barcode tab to it. The tags tab is
 * bound to an ElementTaggingViewModel built from its tags. Save is enabled only while no element
 * in the logical tree reports a validation error; it then stores a further clone with the tag
 * model's result as AusgabeAnlage. Close sets AusgabeAnlage to null, so callers read null after
 * cancelling. Dropped .txt files go to the tag model for import.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Rennorex.Schluesselverwaltung.BusinessLayer;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Gui;
using Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;


namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    /// <summary>
    /// Interaktionslogik für FrmAnlage.xaml
    /// </summary>
    public partial class FrmAnlage : System.Windows.Window, System.ComponentModel.INotifyPropertyChanged
  {
        #region Fields (3) 

    // Class fields.
    
    KeyAnlage myDatenAnlage;
    /// <summary>
    /// Result read by the caller after the window closes; it stays null unless Save ran.
    /// </summary>
    KeyAnlage myAusgabeAnlage;
    /// <summary>
    /// Owns the tag list shown in the tags tab; SaveExecuted takes the final tags from it.
    /// </summary>
    private ElementTaggingViewModel tagmodel;
        #endregion Fields 

        #region Constructors (1) 

    // Class constructor.
    
    public FrmAnlage(KeyAnlage anlage, bool neu)
    {
      InitializeComponent();
      // Replaces the shared language support that the validation rules use for their messages.
      ResourceSingle.SetLanguageSupport(new LanguageSupport());
      if (anlage == null)
      {
        myDatenAnlage = new KeyAnlage();
        // A new KeyAnlage gets a barcode at once, so the barcode tab never shows an empty code.
        myDatenAnlage.Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Anlage);
      }
      else
      {
        if (string.IsNullOrEmpty(anlage.Barcode))
        {
          // This writes the generated barcode into the caller's object itself, before cloning.
          anlage.Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Anlage);
        }
        // All later edits go to this clone, so the caller's KeyAnlage stays unchanged when the
        // dialog is cancelled.
        myDatenAnlage = FrmHelper.Clone(anlage);
      }
      this.DataContext = myDatenAnlage;
      IsValid(this);

      // The tags are copied into the view model; edits there reach the KeyAnlage only through
      // CreateResultFromListe on save.
      tagmodel = new ElementTaggingViewModel(myDatenAnlage.ElementTags, neu);
      tabTags.DataContext = tagmodel;
      tabBarcode.DataContext = myDatenAnlage;
      FocusManager.SetFocusedElement(this, tbBezeichnung);
    }

        #endregion Constructors 

        #region Events (1) 

    // Event declaration.
    
    /// <summary>
    /// PropertyChanged Ereignis
    /// </summary>
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #endregion Events 

        #region Properties (3) 

    /// <summary>
    /// Adresse der Anlage
    /// </summary>
    public KeyAdresse Adresse
    {
      get
      {
        return myDatenAnlage.Adresse;
      }
      set
      {
        // Writes through to the edited clone, not the caller's object.
        myDatenAnlage.Adresse = value;
        NotifyPropertyChanged("Adresse");
      }
    }

    /// <summary>
    /// Bearbeitete Anlage
    /// </summary>
    public KeyAnlage DatenAnlage
    {
      get
      {
        return myDatenAnlage;
      }
      set
      {
        myDatenAnlage = value;
        NotifyPropertyChanged("Anlage");
      }
    }

    /// <summary>
    /// Übernommene Anlage
    /// </summary>
    public KeyAnlage AusgabeAnlage
    {
      get
      {
        return myAusgabeAnlage;
      }
    }

        #endregion Properties 

        #region Eventhandler 

        #region Methods (6) 

    // Private Methods.
    
    /// <summary>
    /// Ereignis Behandlung zur Prüfung ob sich das Dialog schließen lässt 
    /// </summary>
    void CloseCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = true;
    }

    void CloseExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
    {
      // Cancelling clears any earlier saved result, so the caller sees null.
      myAusgabeAnlage = null;
      this.Close();
    }

    /// <summary>
    /// Depth-first walk over the logical tree that stops at the first element whose
    /// Validation.HasError is set. Non-DependencyObject children such as plain strings are skipped.
    /// </summary>
    private bool IsValid(DependencyObject node)
    {
      if (node != null && System.Windows.Controls.Validation.GetHasError(node))
        return false;

      foreach (object subnode in LogicalTreeHelper.GetChildren(node))
      {
        if (subnode is DependencyObject && (!IsValid((DependencyObject)subnode)))
        {
          return false;
        }
      }
      return true;
    }


    /// <summary>
    /// OnPropertyChanged Ereignis
    /// </summary>
    private void NotifyPropertyChanged(String info)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
      }
    }

    /// <summary>
    /// Ereignis Behandlung zur Prüfung ob sich das Dialog mit übernahme der Daten schließen lässt 
    /// </summary>
    void SaveCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
    {
      // Re-evaluated by WPF's command requery, so the save command turns on and off as validation
      // errors appear and clear.
      e.CanExecute = IsValid(frmAnlage);
    }

    void SaveExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
    {
      // A second clone keeps the returned object apart from the instance still bound to the
      // window.
      myAusgabeAnlage = FrmHelper.Clone(myDatenAnlage);
      // Tags are replaced wholesale with the view model's current list, not merged.
      myAusgabeAnlage.ElementTags = tagmodel.CreateResultFromListe();
 
      // Runs on the copy just before closing, so the caller receives the normalized object.
      myAusgabeAnlage.CheckForEmpty();
      this.Close();
    }
        #endregion Methods 

    #endregion Eventhandler

        private void ListView_DragOver(object sender, System.Windows.DragEventArgs e)
        {
          if (e.Data.GetDataPresent(DataFormats.FileDrop))
          {
            var files = (string[])e.Data.GetData(DataFormats.FileDrop);
            bool somethingWrong = false;
            foreach (var f in files)
            {
              // Path.GetExtension returns the extension with its dot, and the comparison is
              // case-sensitive: "a.txt" is accepted, but "a.TXT" or "a.csv" sets somethingWrong.
              var ext = Path.GetExtension(f);

              if (ext != ".txt")
              {
                somethingWrong = true;
              }
            }

            // The copy effect is offered only if every dropped file passed; one bad file in the
            // set refuses the whole drop.
            if (!somethingWrong)
            {
              e.Effects = DragDropEffects.Copy;
            }
            else
            {
              e.Effects = DragDropEffects.None;
            }
          }
          else
          {
            e.Effects = DragDropEffects.None;
          }
        }

        #region EventHandlerDrag&Drop

        private void listView_Drop(object sender, DragEventArgs e)
        {
          var pos = e.GetPosition(Dateiliste);
          // Drops whose position does not hit-test onto Dateiliste are ignored.
          if (VisualTreeHelper.HitTest(Dateiliste, pos) == null)
          {
            return;
          }
          var result = e.Data.GetData(DataFormats.FileDrop, false) as string[];

          // The file paths go unchanged to the tag model, which does the reading and importing.
          tagmodel.ImportFileList(result);
        }

        #endregion
  }
}
