/*
 * Coordinates the user workflows for key records: it opens modal list dialogs to pick keys, key
 * boxes, cylinders or master key systems, then passes the choice to the business layer to save,
 * delete, write history or assign. In each workflow a null `Rueckgabe` from a dialog means the
 * user cancelled, and a non-null one is cast item by item to the expected entity type. The edit,
 * new and delete workflows then publish an update message on `DatenSingleton.UpdateHub` so other
 * views refresh. The three assignment workflows clear a `CanAssign…` flag before starting a
 * background task and restore it in a continuation on the UI context, raising `PropertyChanged` so
 * bound controls can be disabled meanwhile. Errors reported by `BusinessDaten` are stored in the
 * static `LastError` and forwarded through `ErrorFired`.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.BusinessLayer;
using Rennorex.Schluesselverwaltung.Texte;
using Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;
using TinyMessenger;

namespace Rennorex.Schluesselverwaltung.Gui
{
  internal class FunktionenSchluessel : INotifyPropertyChanged
  {
    public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

    /// <summary>
    /// Static, so it holds the most recent error forwarded by any instance of this class;
    /// `Daten_ErrorFired` overwrites it each time.
    /// </summary>
    public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

    /// <summary>
    /// Runs the assignment operations, which return a task or null.
    /// </summary>
    private BusinessFunktionen funktionen;

    private OwnTextResource laden;

    /// <summary>
    /// Supplies the loading tasks handed to each list dialog through `SetTask`, and raises the
    /// errors this class forwards.
    /// </summary>
    private BusinessDaten myBusinessData;

    /// <summary>
    /// The three flags start true in the constructor and are false only while an assignment task of
    /// that kind is running.
    /// </summary>
    private bool myCanAssignToCylinder;

    private bool myCanAssignToKeyBox;

    private bool myCanAssignToMasterKeySystem;

    public FunktionenSchluessel()
    {
      myCanAssignToCylinder = true;
      myCanAssignToKeyBox = true;
      myCanAssignToMasterKeySystem = true;
      myBusinessData = new BusinessDaten();
      // Subscribing here routes data-loading errors into `LastError` and `ErrorFired` for the
      // whole life of the instance.
      myBusinessData.ErrorFired += Daten_ErrorFired;
      laden = new OwnTextResource();
      funktionen = new BusinessFunktionen();
    }

    /// <summary>
    /// Every set raises `PropertyChanged`, even when the value does not change.
    /// </summary>
    internal bool CanAssignToCylinder
    {
      get { return myCanAssignToCylinder; }
      set
      {
        myCanAssignToCylinder = value;
        NotifyPropertyChanged("CanAssignToCylinder");
      }
    }

    internal bool CanAssignToKeyBox
    {
      get { return myCanAssignToKeyBox; }
      set
      {
        myCanAssignToKeyBox = value;
        NotifyPropertyChanged("CanAssignToKeyBox");
      }
    }

    internal bool CanAssignToMasterKeySystem
    {
      get { return myCanAssignToMasterKeySystem; }
      set
      {
        myCanAssignToMasterKeySystem = value;
        NotifyPropertyChanged("CanAssignToMasterKeySystem");
      }
    }

    /// <summary>
    /// Starting with an empty delegate lets `Daten_ErrorFired` raise the event without a null
    /// check.
    /// </summary>
    public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };

    public event PropertyChangedEventHandler PropertyChanged;

    #region iTextmeldungen

    /// <summary>
    /// Opens a multi-select list of all keys and edits each selected key in turn. The first
    /// cancelled dialog or failed save stops the loop, so later keys are not edited. The reset
    /// message is still published in that case, but not when the list dialog itself was cancelled.
    /// </summary>
    internal void Edit()
    {
      var frmRelation = new FrmListeSchluessel
      {
        SortField = "Bezeichnung",
        ItemTemplate = "KeySchluesselTemplate"
      };
      frmRelation.SetTask(myBusinessData.GetTaskDatenAlleSchluessel);
      frmRelation.SetSelectionMode(true);
      frmRelation.HelpMessage = laden.LokalisierterText("FrmRelationHelpMessageStandard");
      frmRelation.ShowDialog();
      if (frmRelation.Rueckgabe != null)
      {
        var returnList = (IList) frmRelation.Rueckgabe;
        // `Cast` converts lazily, so an item of another type throws `InvalidCastException` only
        // when the loop reaches it.
        var castList = returnList.Cast<KeySchluessel>();
        foreach (var iSchluessel in castList)
        {
          if (!DatensatzBearbeiten(iSchluessel, false))
          {
            break;
          }
        }

        DatenSingleton.UpdateHub.Publish(new TinyUpdateMessage(1,
          new TinyUpdateDefaultMessage(TinyUpdateMode.FrmMenueReset)));
      }
    }

    #region Schluesselkasten

    /// <summary>
    /// Single selection from the keys of one key box. These items are `KeySchluesselPlus` wrappers,
    /// and the loop keeps the `Schluessel` of the last one. An empty result list returns null, just
    /// as a cancelled dialog does.
    /// </summary>
    internal KeySchluessel SchluesselAuswaehlen(KeySchluesselkasten schluesselkasten)
    {
      KeySchluessel auswahl = null;
      var frmRelation = new FrmListeSchluessel
      {
        SortField = "Bezeichnung",
        ItemTemplate = "KeySchluesselTemplate"
      };
      frmRelation.SetTask(myBusinessData.GetTaskDatenAlleSchluesselEinesSchluesselkastens(schluesselkasten));
      frmRelation.SetSelectionMode(false);
      frmRelation.HelpMessage = laden.LokalisierterText("FrmRelationHelpMessageStandard");
      frmRelation.ShowDialog();
      if (frmRelation.Rueckgabe != null)
      {
        var returnList = (IList) frmRelation.Rueckgabe;
        var castList = returnList.Cast<KeySchluesselPlus>();
        foreach (var iSchluessel in castList)
        {
          auswahl = iSchluessel.Schluessel;
        }

        return auswahl;
      }

      return null;
    }

    /// <summary>
    /// Asks about each selected key separately. For example, with keys A, B and C selected,
    /// answering Yes, No and Cancel deletes A and writes its history, keeps B and stops before C.
    /// The confirmation texts come from a separate `Laden` instance.
    /// </summary>
    internal void Loeschen()
    {
      var lade = new Laden();
      var frmRelation = new FrmListeSchluessel
      {
        SortField = "Bezeichnung",
        ItemTemplate = "KeySchluesselTemplate"
      };
      frmRelation.SetTask(myBusinessData.GetTaskDatenAlleSchluessel);
      frmRelation.SetSelectionMode(true);
      frmRelation.HelpMessage = laden.LokalisierterText("FrmRelationHelpMessageStandard");
      frmRelation.ShowDialog();
      if (frmRelation.Rueckgabe != null)
      {
        var returnList = (IList) frmRelation.Rueckgabe;
        var castList = returnList.Cast<KeySchluessel>();
        foreach (var iSchluessel in castList)
        {
          // Yes deletes this key and writes its history, No keeps it, and Cancel ends the loop.
          var messageBoxResult = Xceed.Wpf.Toolkit.MessageBox.Show(
            string.Format(CultureInfo.CurrentCulture, lade.LokalisierterText("DatensatzLoeschenFrage"),
              iSchluessel.Bezeichnung),
            lade.LokalisierterText("DatenLoeschenCaption"), MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
          if (messageBoxResult == MessageBoxResult.Yes)
          {
            // A failed deletion shows the logged error and leaves the loop, so no history entry is
            // written for a record that still exists.
            if (!BusinessSchluessel.LoescheDatensatz(iSchluessel))
            {
              MessageHelper.FehlerMeldungLog();
              break;
            }
          }

          // The deletion entry is written with null as the new state. Its failure also stops the
          // loop, but the key is already deleted by then.
          if (messageBoxResult == MessageBoxResult.Yes && !BusinessSchluessel.ErstelleDatensatzHistorie(iSchluessel, null, KeyEintragstyp.EintragstypLoeschung))
          {
            MessageHelper.FehlerMeldungLog();
            break;
          }

          if (messageBoxResult == MessageBoxResult.Cancel)
          {
            break;
          }
        }

        DatenSingleton.UpdateHub.Publish(new TinyUpdateMessage(1,
          new TinyUpdateDefaultMessage(TinyUpdateMode.FrmMenueReset)));
      }
    }

    /// <summary>
    /// Passing true makes `DatensatzBearbeiten` record a new-entry history type. Its result is
    /// ignored, so the reset message goes out even if the dialog was cancelled.
    /// </summary>
    internal void Neu()
    {
      DatensatzBearbeiten(BusinessSchluessel.NeueSchluessel(), true);
      DatenSingleton.UpdateHub.Publish(new TinyUpdateMessage(1,
        new TinyUpdateDefaultMessage(TinyUpdateMode.FrmMenueReset)));
    }

    /// <summary>
    /// Edits one key looked up by its identifier string. If nothing is found, it returns without
    /// showing a dialog or publishing anything.
    /// </summary>
    internal void Bearbeiten(string schluessel)
    {
      var keySchluessel = BusinessSchluessel.LadeDatensatz(schluessel);
      if (keySchluessel == null)
      {
        return;
      }

      DatensatzBearbeiten(keySchluessel, false);

      // Both messages are published whether or not the edit was saved. The first carries the
      // identifier so receivers can refer to this key, and the second asks for the history to be
      // refreshed.
      DatenSingleton.UpdateHub.Publish(new TinyUpdateMessage(1,
        new TinyUpdateDefaultMessage(TinyUpdateMode.FrmMenueReset, schluessel)));
      DatenSingleton.UpdateHub.Publish(new TinyUpdateMessage(1,
        new TinyUpdateDefaultMessage(TinyUpdateMode.History)));
    }

    /// <summary>
    /// Works in two steps: pick one master key system, then tick keys in a checked list that is
    /// loaded with that system's current assignments. The whole returned checked list goes to
    /// `funktionen`, which applies the assignment in the background.
    /// </summary>
    internal void SchliessanlageZuordnen()
    {
      var frmRelation = new FrmListeSchliessanlagen
      {
        SortField = "Bezeichnung",
        ItemTemplate = "KeySchliessanlageTemplate"
      };
      frmRelation.SetTask(myBusinessData.GetTaskDatenAlleSchliessanlagen);
      frmRelation.SetSelectionMode(false);
      frmRelation.HelpMessage = laden.LokalisierterText("FrmRelationHelpMessageSchluesselSchliessanlageZuordnung");
      frmRelation.ShowDialog();
      if (frmRelation.Rueckgabe == null)
      {
        return;
      }

      var returnList = (IList) frmRelation.Rueckgabe;
      var castList = returnList.Cast<KeySchliessanlage>();
      var zuordnungSchliessanlage = castList.FirstOrDefault();
      var frmZuordnung = new FrmListeSchluesselChecked
      {
        SortField = "Bezeichnung",
        ItemTemplate = "KeySchluesselCheckedTemplate"
      };
      frmZuordnung.SetTask(
        myBusinessData.GetTaskDatenAlleZuordnungenSchluesselEinerSchliessanlage(zuordnungSchliessanlage));
      // The system name is inserted into the localized help text, which is formatted with the
      // current culture.
      frmZuordnung.HelpMessage = string.Format(CultureInfo.CurrentCulture,
        laden.LokalisierterText("FrmRelationHelpAssignKeysToMasterKeySystem"), zuordnungSchliessanlage.Bezeichnung);
      frmZuordnung.ShowDialog();
      if (frmZuordnung.Rueckgabe == null)
      {
        return;
      }

      var returnListChecked = (IList) frmZuordnung.Rueckgabe;
      var schluessel = returnListChecked.Cast<KeySchluesselChecked>();
      // The flag is cleared before the task starts, so bindings see the operation as busy for its
      // whole run.
      CanAssignToMasterKeySystem = false;
      var task = funktionen.ListeSchluesselEinerSchliessanlageZuordnen(schluessel, zuordnungSchliessanlage);
      if (task != null)
      {
        // The continuation runs on the UI synchronization context because the property setter
        // raises `PropertyChanged` for bindings. Thanks to short-circuiting, `t.Result` is read
        // only when the task has neither faulted nor been cancelled, so a faulted task goes to the
        // error branch without rethrowing.
        task.ContinueWith(t => ResetCanAssignToMasterKeySystem(t.Exception == null && !t.IsCanceled && t.Result),
          TaskScheduler.FromCurrentSynchronizationContext());
      }
      else
      {
        // A null task means nothing was started, so the flag is restored at once and no error is
        // shown.
        CanAssignToMasterKeySystem = true;
      }
    }

    /// <summary>
    /// Single selection of a key box. Returns the first returned item, or null on cancel or an
    /// empty result.
    /// </summary>
    internal KeySchluesselkasten SchluesselkastenAuswaehlen()
    {
      var frmRelation = new FrmListeSchluesselkasten
      {
        SortField = "Bezeichnung",
        ItemTemplate = "KeySchluesselkastenTemplate"
      };
      frmRelation.SetTask(myBusinessData.GetTaskDatenAlleSchluesselkasten);
      frmRelation.SetSelectionMode(false);
      frmRelation.HelpMessage = laden.LokalisierterText("FrmRelationHelpMessageSchluesselSchluesselkastenZuordnung");
      frmRelation.ShowDialog();
      if (frmRelation.Rueckgabe == null)
      {
        return null;
      }

      var returnList = (IList) frmRelation.Rueckgabe;
      var castList = returnList.Cast<KeySchluesselkasten>();
      var auswahl = castList.FirstOrDefault();
      return auswahl;
    }

    /// <summary>
    /// Same selection as `SchluesselkastenAuswaehlen`, differing only in the help text shown to the
    /// user.
    /// </summary>
    internal KeySchluesselkasten SchluesselkastenAuswaehlenHaken()
    {
      var frmRelation = new FrmListeSchluesselkasten
      {
        SortField = "Bezeichnung",
        ItemTemplate = "KeySchluesselkastenTemplate"
      };
      frmRelation.SetTask(myBusinessData.GetTaskDatenAlleSchluesselkasten);
      frmRelation.SetSelectionMode(false);
      frmRelation.HelpMessage = laden.LokalisierterText("FrmRelationHelpMessageSchluesselSchluesselkastenHaken");
      frmRelation.ShowDialog();
      if (frmRelation.Rueckgabe == null)
      {
        return null;
      }

      var returnList = (IList) frmRelation.Rueckgabe;
      var castList = returnList.Cast<KeySchluesselkasten>();
      var auswahl = castList.FirstOrDefault();
      return auswahl;
    }

    /// <summary>
    /// Same two-step flow as `SchliessanlageZuordnen`, applied to a key box and guarded by
    /// `CanAssignToKeyBox`.
    /// </summary>
    internal void SchluesselkastenZuordnen()
    {
      var frmRelation = new FrmListeSchluesselkasten
      {
        SortField = "Bezeichnung",
        ItemTemplate = "KeySchluesselkastenTemplate"
      };
      frmRelation.SetTask(myBusinessData.GetTaskDatenAlleSchluesselkasten);
      frmRelation.SetSelectionMode(false);
      frmRelation.HelpMessage = laden.LokalisierterText("FrmRelationHelpMessageSchluesselSchluesselkastenZuordnung");
      frmRelation.ShowDialog();
      if (frmRelation.Rueckgabe == null)
      {
        return;
      }

      var returnList = (IList) frmRelation.Rueckgabe;
      var castList = returnList.Cast<KeySchluesselkasten>();
      var zuordnungKasten = castList.FirstOrDefault();
      var frmZuordnung = new FrmListeSchluesselChecked
      {
        SortField = "Bezeichnung",
        ItemTemplate = "KeySchluesselCheckedTemplate"
      };
      frmZuordnung.SetTask(myBusinessData.GetTaskDatenAlleZuordnungenSchluesselEinesSchluesselkasten(zuordnungKasten));
      frmZuordnung.HelpMessage = string.Format(CultureInfo.CurrentCulture,
        laden.LokalisierterText("FrmRelationHelpAssignKeysToKeyBox"), zuordnungKasten.Bezeichnung);
      frmZuordnung.ShowDialog();
      if (frmZuordnung.Rueckgabe == null)
      {
        return;
      }

      var returnListChecked = (IList) frmZuordnung.Rueckgabe;
      var schluessel = returnListChecked.Cast<KeySchluesselChecked>();
      CanAssignToKeyBox = false;
      var task = funktionen.ListeSchluesselEinemSchluesselkastenZuordnen(schluessel, zuordnungKasten);
      if (task != null)
      {
        task.ContinueWith(t => ResetCanAssignToKeyBox(t.Exception == null && !t.IsCanceled && t.Result),
          TaskScheduler.FromCurrentSynchronizationContext());
      }
      else
      {
        CanAssignToKeyBox = true;
      }
    }

    #endregion Schluesselkasten

    #region Zylinder

    /// <summary>
    /// Same two-step flow as `SchliessanlageZuordnen`, applied to a cylinder and guarded by
    /// `CanAssignToCylinder`.
    /// </summary>
    internal void ZylinderZuordnen()
    {
      var frmRelation = new FrmListeZylinder
      {
        SortField = "Bezeichnung",
        ItemTemplate = "KeyZylinderTemplate"
      };
      frmRelation.SetTask(myBusinessData.GetTaskDatenAlleZylinder);
      frmRelation.SetSelectionMode(false);
      frmRelation.HelpMessage = laden.LokalisierterText("FrmRelationHelpMessageSchluesselZylinderZuordnung");
      frmRelation.ShowDialog();
      if (frmRelation.Rueckgabe == null)
      {
        return;
      }


      var returnList = (IList) frmRelation.Rueckgabe;
      var castList = returnList.Cast<KeyZylinder>();
      var zuordnungZylinder = castList.FirstOrDefault();
      var frmZuordnung = new FrmListeSchluesselChecked
      {
        SortField = "Bezeichnung",
        ItemTemplate = "KeySchluesselCheckedTemplate"
      };
      frmZuordnung.SetTask(myBusinessData.GetTaskDatenAlleZuordnungenSchluesselEinesZylinder(zuordnungZylinder));
      frmZuordnung.HelpMessage = string.Format(CultureInfo.CurrentCulture,
        laden.LokalisierterText("FrmRelationHelpAssignKeysToCylinder"), zuordnungZylinder.Bezeichnung);
      frmZuordnung.ShowDialog();
      if (frmZuordnung.Rueckgabe == null)
      {
        return;
      }

      var returnListChecked = (IList) frmZuordnung.Rueckgabe;
      var schluessel = returnListChecked.Cast<KeySchluesselChecked>();
      CanAssignToCylinder = false;
      var task = funktionen.ListeSchluesselEinemZylinderZuordnen(schluessel, zuordnungZylinder);
      if (task != null)
      {
        task.ContinueWith(t => ResetCanAssignToCylinder(t.Exception == null && !t.IsCanceled && t.Result),
          TaskScheduler.FromCurrentSynchronizationContext());
      }
      else
      {
        CanAssignToCylinder = true;
      }
    }

    #endregion Zylinder

    #endregion iTextmeldungen

    #region interneFunktionen

    /// <summary>
    /// Shows the key dialog, saves its output and writes a history entry. It returns true only if
    /// all three steps succeed, and callers such as `Edit` use false to stop. A cancelled dialog
    /// returns false without an error message, while save and history failures show the logged
    /// error first.
    /// </summary>
    private bool DatensatzBearbeiten(KeySchluessel schluessel, bool neu)
    {
      var frmSchluessel = new FrmSchluessel(schluessel, neu);
      frmSchluessel.ShowDialog();
      if (frmSchluessel.AusgabeSchluessel == null)
      {
        return false;
      }

      if (!BusinessSchluessel.SchreibeDatensatz(frmSchluessel.AusgabeSchluessel, false))
      {
        MessageHelper.FehlerMeldungLog();
        return false;
      }

      // The entry type is a change by default and a new entry only when `neu` is true.
      var eintrag = KeyEintragstyp.EintragstypVeraenderung;
      if (neu)
      {
        eintrag = KeyEintragstyp.EintragstypNeuAnlage;
      }

      // The record passed in is stored as the old state and the dialog output as the new state.
      if (!BusinessSchluessel.ErstelleDatensatzHistorie(
        schluessel,
        frmSchluessel.AusgabeSchluessel,
        eintrag))
      {
        MessageHelper.FehlerMeldungLog();
        return false;
      }

      return true;
    }

    private void NotifyPropertyChanged(string info)
    {
      // Checking for null is needed because `PropertyChanged`, unlike `ErrorFired`, has no default
      // handler.
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(info));
      }
    }

    /// <summary>
    /// The flag is restored before the outcome is checked, so the command becomes available again
    /// after a failure too. Only a false result shows the logged error.
    /// </summary>
    private void ResetCanAssignToCylinder(bool result)
    {
      CanAssignToCylinder = true;
      if (!result)
      {
        MessageHelper.FehlerMeldungLog();
      }
    }

    private void ResetCanAssignToKeyBox(bool result)
    {
      CanAssignToKeyBox = true;
      if (!result)
      {
        MessageHelper.FehlerMeldungLog();
      }
    }

    private void ResetCanAssignToMasterKeySystem(bool result)
    {
      CanAssignToMasterKeySystem = true;
      if (!result)
      {
        MessageHelper.FehlerMeldungLog();
      }
    }

    /// <summary>
    /// The error is stored before it is forwarded, so handlers of `ErrorFired` can also read it
    /// from `LastError`.
    /// </summary>
    private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
    {
      LastError = e;
      ErrorFired(this, e);
    }

    #endregion interneFunktionen
  }
}
