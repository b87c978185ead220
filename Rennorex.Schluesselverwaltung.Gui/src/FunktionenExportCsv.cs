/*
 * Runs the CSV exports for eleven record kinds on behalf of bound GUI controls. Each Export…
 * method asks GetCsvFilename for a target path, clears the matching Enable… flag, and hands the
 * path to a BusinessFunktionen task. A continuation on the caller's synchronization context then
 * calls the matching Reset… helper, which sets the flag back and shows the error log message when
 * the task yields false. The only state is one bool field per kind, each behind an Enable…
 * property whose setter raises PropertyChanged.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using Microsoft.Win32;
using Rennorex.Schluesselverwaltung.BusinessLayer;
using Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;

namespace Rennorex.Schluesselverwaltung.Gui
{
  /// <summary>
  /// View model for the CSV exports, with one flag per record kind. A flag is false only while that
  /// kind's export runs, so different kinds can export at the same time.
  /// </summary>
  public class FunktionenExportCsv : INotifyPropertyChanged
  {
    #region Events

    /// <summary>
    /// Stays null until a binding or other listener subscribes. NotifyPropertyChanged checks for
    /// that before raising it.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    #endregion

    #region MemberVariables

    /// <summary>
    /// All eleven fields start true, so every export is offered as soon as the object exists. A
    /// field goes false only between a chosen file name and the end of that kind's task.
    /// </summary>
    private bool myExportAlleLiegenschaftenCsv = true;
    private bool myExportAlleAnlagenCsv = true;
    private bool myExportAlleObjekteCsv = true;
    private bool myExportAlleTuerenCsv = true;
    private bool myExportAlleSchliessanlagenCsv = true;
    private bool myExportAlleSchluesselkastenCsv = true;
    private bool myExportAlleSchluesselgruppenCsv = true;
    private bool myExportAlleLageplaeneCsv = true;
    private bool myExportAlleZylinderCsv = true;
    private bool myExportAlleSchluesselCsv = true;
    private bool myExportAllePersonenCsv = true;

    #endregion

    #region Properties

    /// <summary>
    /// Setting the value raises PropertyChanged under the name given in the setter, so a binding
    /// works only if its path matches that name. The same applies to every Enable… property below.
    /// </summary>
    public bool EnableExportAlleLiegenschaftenCsv
    {
      get { return myExportAlleLiegenschaftenCsv; }
      // The setter does not compare old and new values, so assigning the current value again still
      // raises PropertyChanged. A Reset… helper therefore notifies even when its flag was already
      // true.
      set
      {
        myExportAlleLiegenschaftenCsv = value;
        NotifyPropertyChanged("EnableExportAlleLiegenschaftenCsv");
      }
    }

    public bool EnableExportAlleAnlagenCsv
    {
      get { return myExportAlleAnlagenCsv; }
      set
      {
        myExportAlleAnlagenCsv = value;
        NotifyPropertyChanged("EnableExportAlleAnlagenCsv");
      }
    }

    public bool EnableExportAlleObjekteCsv
    {
      get { return myExportAlleObjekteCsv; }
      set
      {
        myExportAlleObjekteCsv = value;
        NotifyPropertyChanged("EnableExportAlleObjekteCsv");
      }
    }

    public bool EnableExportAlleTuerenCsv
    {
      get { return myExportAlleTuerenCsv; }
      set
      {
        myExportAlleTuerenCsv = value;
        NotifyPropertyChanged("EnableExportAlleTuerenCsv");
      }
    }

    public bool EnableExportAlleSchliessanlagenCsv
    {
      get { return myExportAlleSchliessanlagenCsv; }
      set
      {
        myExportAlleSchliessanlagenCsv = value;
        NotifyPropertyChanged("EnableExportAlleSchliessanlagenCsv");
      }
    }
    public bool EnableExportAlleSchluesselkastenCsv
    {
      get { return myExportAlleSchluesselkastenCsv; }
      set
      {
        myExportAlleSchluesselkastenCsv = value;
        NotifyPropertyChanged("EnableExportAlleSchluesselkastenCsv");
      }
    }
    public bool EnableExportAlleSchluesselgruppenCsv
    {
      get { return myExportAlleSchluesselgruppenCsv; }
      set
      {
        myExportAlleSchluesselgruppenCsv = value;
        NotifyPropertyChanged("EnableExportAlleSchluesselgruppenCsv");
      }
    }
    public bool EnableExportAlleLageplaeneCsv
    {
      get { return myExportAlleLageplaeneCsv; }
      set
      {
        myExportAlleLageplaeneCsv = value;
        NotifyPropertyChanged("EnableExportAlleLageplaeneCsv");
      }
    }

    public bool EnableExportAlleZylinderCsv
    {
      get { return myExportAlleZylinderCsv; }
      set
      {
        myExportAlleZylinderCsv = value;
        NotifyPropertyChanged("EnableExportAlleZylinderCsv");
      }
    }

    public bool EnableExportAlleSchluesselCsv
    {
      get { return myExportAlleSchluesselCsv; }
      set
      {
        myExportAlleSchluesselCsv = value;
        NotifyPropertyChanged("EnableExportAlleSchluesselCsv");
      }
    }

    public bool EnableExportAllePersonenCsv
    {
      get { return myExportAllePersonenCsv; }
      set
      {
        myExportAllePersonenCsv = value;
        NotifyPropertyChanged("EnableExportAllePersonenCsv");
      }
    }
    #endregion

    #region Functions


    /// <summary>
    /// All export methods follow one pattern. Ask for a target file. If the dialog is cancelled,
    /// return without touching the flag. Otherwise disable the flag, start the business task, and
    /// re-enable the flag on the UI thread when the task completes.
    /// </summary>
    internal void ExportAlleLiegenschaftenCsv()
    {
      // A new BusinessFunktionen is made on every call. The only thing this method takes back from
      // it is the task, whose bool result the continuation reads.
      var helper = new BusinessFunktionen();
      var csvFilename = GetCsvFilename();
      // A cancelled save dialog leaves FileName empty, so nothing is exported and the flag stays
      // true.
      if (string.IsNullOrEmpty(csvFilename))
      {
        return;
      }
      // Disabled before the task starts, so a second click cannot start the same export twice.
      EnableExportAlleLiegenschaftenCsv = false;
      var task = helper.ExportAlleLiegenschaftenCsv(csvFilename);
      // The Reset… helper is reached only if t.Result can be read. When the task faults or is
      // cancelled, reading Result throws an AggregateException inside the continuation, and the
      // flag keeps its false value.
      if (task != null)
      {
        // The continuation uses the synchronization context captured here. This method must run on
        // the UI thread so the setter and message box run there. t.Result is the success flag of
        // the export.
        task.ContinueWith(t => ResetEnableExportAlleLiegenschaftenCsv(t.Result),
          TaskScheduler.FromCurrentSynchronizationContext());
      }
      else
      {
        // A null task means no export was started, so the flag is reset immediately. Without this
        // the button would stay disabled.
        EnableExportAlleLiegenschaftenCsv = true;
      }
    }

    /// <summary>
    /// Same steps as ExportAlleLiegenschaftenCsv. The flag, the business call and the Reset… helper
    /// must all name the same kind, or a finished Anlagen export would re-enable a different
    /// control.
    /// </summary>
    internal void ExportAlleAnlagenCsv()
    {
      var helper = new BusinessFunktionen();
      var csvFilename = GetCsvFilename();
      if (string.IsNullOrEmpty(csvFilename))
      {
        return;
      }
      EnableExportAlleAnlagenCsv = false;
      var task = helper.ExportAlleAnlagenCsv(csvFilename);
      if (task != null)
      {
        task.ContinueWith(t => ResetEnableExportAlleAnlagenCsv(t.Result),
          TaskScheduler.FromCurrentSynchronizationContext());
      }
      else
      {
        EnableExportAlleAnlagenCsv = true;
      }
    }

    /// <summary>
    /// Example: the user picks a file, EnableExportAlleObjekteCsv becomes false and its bound
    /// control disables. The task later yields true, so ResetEnableExportAlleObjekteCsv sets the
    /// flag back to true and shows no message.
    /// </summary>
    internal void ExportAlleObjekteCsv()
    {
      var helper = new BusinessFunktionen();
      var csvFilename = GetCsvFilename();
      if (string.IsNullOrEmpty(csvFilename))
      {
        return;
      }
      EnableExportAlleObjekteCsv = false;
      var task = helper.ExportAlleObjekteCsv(csvFilename);
      if (task != null)
      {
        task.ContinueWith(t => ResetEnableExportAlleObjekteCsv(t.Result),
          TaskScheduler.FromCurrentSynchronizationContext());
      }
      else
      {
        EnableExportAlleObjekteCsv = true;
      }
    }

    /// <summary>
    /// Failure example: the Tueren task yields false. ResetEnableExportAlleTuerenCsv first sets
    /// EnableExportAlleTuerenCsv to true and then calls MessageHelper.FehlerMeldungLog.
    /// </summary>
    internal void ExportAlleTuerenCsv()
    {
      var helper = new BusinessFunktionen();
      var csvFilename = GetCsvFilename();
      if (string.IsNullOrEmpty(csvFilename))
      {
        return;
      }
      EnableExportAlleTuerenCsv = false;
      var task = helper.ExportAlleTuerenCsv(csvFilename);
      if (task != null)
      {
        task.ContinueWith(t => ResetEnableExportAlleTuerenCsv(t.Result),
          TaskScheduler.FromCurrentSynchronizationContext());
      }
      else
      {
        EnableExportAlleTuerenCsv = true;
      }
    }

    /// <summary>
    /// The method does not read EnableExportAlleSchliessanlagenCsv before it starts. Only the bound
    /// control, disabled through the flag, keeps a second call from coming in while the task runs.
    /// </summary>
    internal void ExportAlleSchliessanlagenCsv()
    {
      var helper = new BusinessFunktionen();
      var csvFilename = GetCsvFilename();
      if (string.IsNullOrEmpty(csvFilename))
      {
        return;
      }
      EnableExportAlleSchliessanlagenCsv = false;
      var task = helper.ExportAlleSchliessanlagenCsv(csvFilename);
      if (task != null)
      {
        task.ContinueWith(t => ResetEnableExportAlleSchliessanlagenCsv(t.Result),
          TaskScheduler.FromCurrentSynchronizationContext());
      }
      else
      {
        EnableExportAlleSchliessanlagenCsv = true;
      }
    }


    internal void ExportAlleSchluesselkastenCsv()
    {
      var helper = new BusinessFunktionen();
      var csvFilename = GetCsvFilename();
      if (string.IsNullOrEmpty(csvFilename))
      {
        return;
      }
      EnableExportAlleSchluesselkastenCsv = false;
      var task = helper.ExportAlleSchluesselkastenCsv(csvFilename);
      if (task != null)
      {
        task.ContinueWith(t => ResetEnableExportAlleSchluesselkastenCsv(t.Result),
          TaskScheduler.FromCurrentSynchronizationContext());
      }
      else
      {
        EnableExportAlleSchluesselkastenCsv = true;
      }
    }

    /// <summary>
    /// Only the path is handed to ExportAlleSchluesselgruppenCsv, so the columns and rows written
    /// are decided entirely by that business method.
    /// </summary>
    internal void ExportAlleSchluesselgruppenCsv()
    {
      var helper = new BusinessFunktionen();
      var csvFilename = GetCsvFilename();
      if (string.IsNullOrEmpty(csvFilename))
      {
        return;
      }
      EnableExportAlleSchluesselgruppenCsv = false;
      var task = helper.ExportAlleSchluesselgruppenCsv(csvFilename);
      if (task != null)
      {
        task.ContinueWith(t => ResetEnableExportAlleSchluesselgruppenCsv(t.Result),
          TaskScheduler.FromCurrentSynchronizationContext());
      }
      else
      {
        EnableExportAlleSchluesselgruppenCsv = true;
      }
    }


    internal void ExportAlleLageplaeneCsv()
    {
      var helper = new BusinessFunktionen();
      var csvFilename = GetCsvFilename();
      if (string.IsNullOrEmpty(csvFilename))
      {
        return;
      }
      EnableExportAlleLageplaeneCsv = false;
      var task = helper.ExportAlleLageplaeneCsv(csvFilename);
      if (task != null)
      {
        task.ContinueWith(t => ResetEnableExportAlleLageplaeneCsv(t.Result),
          TaskScheduler.FromCurrentSynchronizationContext());
      }
      else
      {
        EnableExportAlleLageplaeneCsv = true;
      }
    }
    internal void ExportAlleZylinderCsv()
    {
      var helper = new BusinessFunktionen();
      var csvFilename = GetCsvFilename();
      if (string.IsNullOrEmpty(csvFilename))
      {
        return;
      }
      EnableExportAlleZylinderCsv = false;
      var task = helper.ExportAlleZylinderCsv(csvFilename);
      if (task != null)
      {
        task.ContinueWith(t => ResetEnableExportAlleZylinderCsv(t.Result),
          TaskScheduler.FromCurrentSynchronizationContext());
      }
      else
      {
        EnableExportAlleZylinderCsv = true;
      }
    }

    internal void ExportAlleSchluesselCsv()
    {
      var helper = new BusinessFunktionen();
      var csvFilename = GetCsvFilename();
      if (string.IsNullOrEmpty(csvFilename))
      {
        return;
      }
      EnableExportAlleSchluesselCsv = false;
      var task = helper.ExportAlleSchluesselCsv(csvFilename);
      if (task != null)
      {
        task.ContinueWith(t => ResetEnableExportAlleSchluesselCsv(t.Result),
          TaskScheduler.FromCurrentSynchronizationContext());
      }
      else
      {
        EnableExportAlleSchluesselCsv = true;
      }
    }

    /// <summary>
    /// A cancelled dialog and a null task both end with the flag true. Only the null-task case
    /// raises PropertyChanged, because the cancel path returns before any setter runs.
    /// </summary>
    internal void ExportAllePersonenCsv()
    {
      var helper = new BusinessFunktionen();
      var csvFilename = GetCsvFilename();
      if (string.IsNullOrEmpty(csvFilename))
      {
        return;
      }
      EnableExportAllePersonenCsv = false;
      var task = helper.ExportAllePersonenCsv(csvFilename);
      if (task != null)
      {
        task.ContinueWith(t => ResetEnableExportAllePersonenCsv(t.Result),
          TaskScheduler.FromCurrentSynchronizationContext());
      }
      else
      {
        EnableExportAllePersonenCsv = true;
      }
    }


    #endregion

    #region Helpers

    /// <summary>
    /// Shows a modal save dialog. It returns the chosen path, or the empty string if the user
    /// cancels.
    /// </summary>
    static string GetCsvFilename()
    {
      // The filter and the title come from these resource keys, so the file types offered are set
      // there and not in this class.
      OwnTextResource ownResource = new OwnTextResource();
      // A fresh dialog is built on every call with no FileName set. A cancel therefore returns
      // that initial empty name and never a path chosen in an earlier export.
      var dlg =
        new SaveFileDialog
        {
          Filter = ownResource.LokalisierterText("FunktionenExportCsvGetCsvFilter"),
          Title = ownResource.LokalisierterText("FunktionenExportCsvGetCsvTitle"),
          DefaultExt = ".docx"
        };
      // The dialog result is ignored. Callers tell a cancel from a choice only by an empty
      // FileName.
      dlg.ShowDialog();
      return dlg.FileName;
    }

    /// <summary>
    /// The event is raised on the thread that calls the setter. Here that is the UI thread in both
    /// the Export… methods and the Reset… helpers that the continuations run.
    /// </summary>
    private void NotifyPropertyChanged(string info)
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
    }

    
    /// <summary>
    /// Each Reset… helper re-enables its export first, then logs a failure. The order means the
    /// button is usable again even if the message blocks.
    /// </summary>
    private void ResetEnableExportAlleLiegenschaftenCsv(bool result)
    {
      // False is the only value that leads to the error message. FehlerMeldungLog is passed no
      // argument, so no detail of the failed export reaches it from this class.
      EnableExportAlleLiegenschaftenCsv = true;
      if (!result)
      {
        MessageHelper.FehlerMeldungLog();
      }
    }

    private void ResetEnableExportAlleObjekteCsv(bool result)
    {
      EnableExportAlleObjekteCsv = true;
      if (!result)
      {
        MessageHelper.FehlerMeldungLog();
      }
    }

    private void ResetEnableExportAlleAnlagenCsv(bool result)
    {
      EnableExportAlleAnlagenCsv = true;
      if (!result)
      {
        MessageHelper.FehlerMeldungLog();
      }
    }

    private void ResetEnableExportAlleTuerenCsv(bool result)
    {
      EnableExportAlleTuerenCsv = true;
      if (!result)
      {
        MessageHelper.FehlerMeldungLog();
      }
    }

    private void ResetEnableExportAlleSchliessanlagenCsv(bool result)
    {
      EnableExportAlleSchliessanlagenCsv = true;
      if (!result)
      {
        MessageHelper.FehlerMeldungLog();
      }
    }

    private void ResetEnableExportAlleSchluesselkastenCsv(bool result)
    {
      EnableExportAlleSchluesselkastenCsv = true;
      if (!result)
      {
        MessageHelper.FehlerMeldungLog();
      }
    }

    private void ResetEnableExportAlleSchluesselgruppenCsv(bool result)
    {
      EnableExportAlleSchluesselgruppenCsv = true;
      if (!result)
      {
        MessageHelper.FehlerMeldungLog();
      }
    }

    private void ResetEnableExportAlleLageplaeneCsv(bool result)
    {
      EnableExportAlleLageplaeneCsv = true;
      if (!result)
      {
        MessageHelper.FehlerMeldungLog();
      }
    }
    private void ResetEnableExportAlleZylinderCsv(bool result)
    {
      EnableExportAlleZylinderCsv = true;
      if (!result)
      {
        MessageHelper.FehlerMeldungLog();
      }
    }

    private void ResetEnableExportAllePersonenCsv(bool result)
    {
      EnableExportAllePersonenCsv = true;
      if (!result)
      {
        MessageHelper.FehlerMeldungLog();
      }
    }

    /// <summary>
    /// This helper runs in a continuation on the captured UI context, so it can set the flag
    /// directly with no extra dispatching.
    /// </summary>
    private void ResetEnableExportAlleSchluesselCsv(bool result)
    {
      EnableExportAlleSchluesselCsv = true;
      if (!result)
      {
        MessageHelper.FehlerMeldungLog();
      }
    }
    #endregion
  }
}
