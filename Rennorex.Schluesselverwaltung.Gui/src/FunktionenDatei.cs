/*
 * Runs the GUI's file commands: export opens a file explorer dialog, delete lets the user pick
 * stored files from a list, and import asks for files plus tags per file before handing them to
 * BusinessFunktionen. While a delete or import task runs, its Can flag is false. A continuation on
 * the UI synchronization context sets it back to true and raises PropertyChanged so bindings
 * update. Errors from dialogs and business objects pass through Daten_ErrorFired, which stores
 * them in the static LastError and raises ErrorFired again with this object as sender.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Win32;
using Rennorex.Schluesselverwaltung.BusinessLayer;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;
using MongoDB.Bson;

namespace Rennorex.Schluesselverwaltung.Gui
{
  public class FunktionenDatei : INotifyPropertyChanged
  {
    #region Events

    public delegate void ErrorEventHandler(
      object sender,
      KeyErrorEventArg error);

    
    /// <summary>
    /// Starting with an empty delegate lets ErrorFired be invoked without a null check, unlike
    /// PropertyChanged, which needs the ?. call.
    /// </summary>
    public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };
    public event PropertyChangedEventHandler PropertyChanged;

    #endregion

    #region StaticMemberVariables

    /// <summary>
    /// Static, so it is shared by every instance and holds the most recent error forwarded by any
    /// of them; it starts as code 0 with empty text.
    /// </summary>
    public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

    #endregion

    #region MemberVariables

    private bool myCanDeleteFiles = true;
    private bool myCanExportFiles = true;
    private bool myCanImportFiles = true;
    #endregion

    #region Properties

    public bool CanDeleteFiles
    {
      get { return myCanDeleteFiles; }
      set
      {
        myCanDeleteFiles = value;
        NotifyPropertyChanged("CanDeleteFiles");
      }
    }

    public bool CanExportFiles
    {
      get { return myCanExportFiles; }
      set
      {
        myCanExportFiles = value;
        NotifyPropertyChanged("CanExportFiles");
      }
    }

    public bool CanImportFiles
    {
      get { return myCanImportFiles; }
      set
      {
        myCanImportFiles = value;
        NotifyPropertyChanged("CanImportFiles");
      }
    }
    #endregion

    #region Functions

    internal void Export()
    {
      FrmFileExplorer window = new FrmFileExplorer();
      window.ErrorFired += Daten_ErrorFired;
      window.ShowDialog();
    }


    internal void Loeschen()
    {
      var daten = new BusinessDaten();
      daten.ErrorFired += Daten_ErrorFired;

      var helper = new BusinessFunktionen();
      helper.ErrorFired += Daten_ErrorFired;

      OwnTextResource ownResource = new OwnTextResource();

      var window = new FrmListeDateien
      {
        SortField = "FileName",
        ItemTemplate = "KeyDateiTemplate",
        WindowTitle = ownResource.LokalisierterText("ListeDateiImportieren")
      };
      window.SetTask(daten.GetTaskDatenAlleDateien);
      window.SetSelectionMode(true);
      window.HelpMessage = ownResource.LokalisierterText("FrmRelationHelpMessageDeleteFiles");
      window.ShowDialog();
      // A non-null Rueckgabe means the user confirmed a selection; Cast is lazy, so a
      // non-KeyFileInfo item would only throw once DeleteDateien enumerates the sequence.
      if (window.Rueckgabe != null)
      {
        var result = (IList) window.Rueckgabe;
        var filesToDelete = result.Cast<KeyFileInfo>();

        // The flag is cleared before the call so bound controls disable the command while it runs;
        // with a null task no continuation exists, so it is restored at once.
        CanDeleteFiles = false;
        var task = helper.DeleteDateien(filesToDelete);
        if (task != null)
        {
          // Scheduling on the captured synchronization context makes the setter and its
          // PropertyChanged event run on the UI thread.
          task.ContinueWith(t => ResetCanDeleteFiles(t.Result),
            TaskScheduler.FromCurrentSynchronizationContext());
        }
        else
        {
          CanDeleteFiles = true;
        }
      }
    }


    internal void Neu()
    {
      var helper = new BusinessFunktionen();
      helper.ErrorFired += Daten_ErrorFired;

      OwnTextResource ownResource = new OwnTextResource();
      var myDocumentHelper = new BsonDocumentHelper();

      var dlg = new OpenFileDialog
      {
        Title = ownResource.LokalisierterText("IMPORTFILESDATABASETITLE"),
        Filter = "All Files (*.*)|*.*",
        Multiselect = true
      };
      var result = dlg.ShowDialog();
      if (result == true)
      {
        CanImportFiles = false;
        ObservableCollection<KeyMetaFileName> myFileNames = new ObservableCollection<KeyMetaFileName>();
        // Each selected file gets its own tagging dialog, so choosing three files shows three
        // dialogs and yields three entries.
        foreach (var fName in dlg.FileNames)
        {
          var frmTagging = new FrmTagging(string.Empty,
            "Tags für Datei: " + Path.GetFileName(fName));
          frmTagging.ShowDialog();
          var myDocument = new BsonDocument();
          // If tagging is cancelled the file is still imported, just with an empty BsonDocument
          // and no tags.
          if (frmTagging.DialogResult.HasValue && frmTagging.DialogResult.Value)
          {
            var resultString = frmTagging.Ergebnis;
            myDocument = myDocumentHelper.AddTagsToBsonDocument(myDocument, resultString);
          }
          var myFile = new KeyMetaFileName(fName, myDocument);
          myFileNames.Add(myFile);
        }

        var task = helper.ImportDateien(myFileNames);
          if (task != null)
          {
            task.ContinueWith(t => ResetCanImportFiles(t.Result),
              TaskScheduler.FromCurrentSynchronizationContext());
          }
          else
          {
            CanImportFiles = true;
          }
        }
    }

    #endregion

    #region Helpers

    private void NotifyPropertyChanged(string info)
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
    }


    /// <summary>
    /// A failed delete is reported through MessageHelper rather than through ErrorFired, and
    /// LastError is left unchanged.
    /// </summary>
    private void ResetCanDeleteFiles(bool result)
    {
      CanDeleteFiles = true;
      if (!result)
      {
        MessageHelper.FehlerMeldungLog();
      }
    }

    private void ResetCanExportFiles(bool result)
    {
      CanExportFiles = true;
      if (!result)
      {
        MessageHelper.FehlerMeldungLog();
      }
    }

    /// <summary>
    /// The import result carries its own error argument, which is raised directly on ErrorFired
    /// without updating LastError.
    /// </summary>
    private void ResetCanImportFiles(TaskEventResult result)
    {
      CanImportFiles = true;
      if (!result.Result)
      {
        ErrorFired(this, result.Ergebnis);
      }
    }

    #endregion

    #region Events

    /// <summary>
    /// Shared handler for every dialog and business object created here; LastError is updated
    /// before subscribers are notified, so they can read it.
    /// </summary>
    private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
    {
      LastError = e;
      ErrorFired(this, e);
    }

    #endregion
  }
}
