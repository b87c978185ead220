/*
 * Connects WPF routed commands for reports, site-plan views, per-entity history and journal
 * exports, and a migration action to handler pairs that every Window shares through class-level
 * command bindings. Each CanExecute handler does one of three things: enables its command
 * outright, checks the shape of the command parameter, or asks BusinessFunktionen.UserHasRight
 * about a fixed right string. Each Execute handler checks the parameter, in some cases loads a key
 * or cylinder record to get its Bezeichnung, and then calls one export method on the single
 * FunktionenAusgabe instance owned by this object. Errors raised by that instance are re-raised
 * through this object's ErrorFired event.
 */
using System;
using System.Windows;
using System.Windows.Input;

using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.BusinessLayer;

namespace Rennorex.Schluesselverwaltung.Gui
{
  /// <summary>
  /// Holds no per-window state: its only state is the FunktionenAusgabe instance, so commands from
  /// every window feed the same exporter and the same ErrorFired event.
  /// </summary>
  public class CommandAusgabenFramework
  {
    public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);
    /// <summary>
    /// Subscribers receive errors from the report functions with this object as the sender, not the
    /// FunktionenAusgabe instance.
    /// </summary>
    public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };
    /// <summary>
    /// Assigned at the end of the constructor and never replaced; every Execute handler that
    /// exports and both Bericht lambdas call into it.
    /// </summary>
    private FunktionenAusgabe myAusgaben;

    private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
    {
      // Forwards errors from the report functions with this object as sender; the event starts
      // with an empty handler, so an error raised before anyone subscribes is dropped.
      ErrorFired(this, e);
    }

    /// <summary>
    /// Registering against typeof(Window) makes each binding apply to any Window instance, so
    /// commands raised in any window reach these handlers without per-window setup. Several
    /// commands share one CanExecute handler.
    /// </summary>
    public CommandAusgabenFramework()
    {
      // -------------------------------------------------
      // Reports
      // -------------------------------------------------
      CommandBinding myReportSelect = new CommandBinding(Gui.CommandLibraryDaten.ReportSelect, DoReportSelect, CanReportSelect);
      System.Windows.Input.CommandManager.RegisterClassCommandBinding(typeof(Window), myReportSelect);

      CommandBinding myLageplanShowSchluesselSchluesselkasten = new CommandBinding(CommandLibraryDaten.LageplanShowSchluesselSchluesselkasten, DoLageplanShowSchluesselSchluesselkasten, CanLageplanShowSchluesselSchluesselkasten);
      System.Windows.Input.CommandManager.RegisterClassCommandBinding(typeof(Window), myLageplanShowSchluesselSchluesselkasten);

      // The key-box commands come from CommandLibraryVerwaltung and expect a
      // SchluesselkastenElement as parameter. Their CommandLibraryDaten counterparts expect the
      // key id as a string.
      CommandBinding myReportHistoryEntitySchluesselKastenElement = new CommandBinding(CommandLibraryVerwaltung.HakenSchluesselHistorie, DoReportHistoryEntitySchluesselKastenElement, CanReportHistoryEntityKastenElement);
      System.Windows.Input.CommandManager.RegisterClassCommandBinding(typeof(Window), myReportHistoryEntitySchluesselKastenElement);

      CommandBinding myReportHistoryEntitySchluessel = new CommandBinding(CommandLibraryDaten.LageplanShowHistorySchluessel, DoReportHistoryEntitySchluessel, CanReportHistoryEntity);
      System.Windows.Input.CommandManager.RegisterClassCommandBinding(typeof(Window), myReportHistoryEntitySchluessel);

      CommandBinding myReportJournalEntitySchluessel = new CommandBinding(CommandLibraryDaten.LageplanShowJournalSchluessel, DoReportJournalEntitySchluessel, CanReportJournalEntity);
      System.Windows.Input.CommandManager.RegisterClassCommandBinding(typeof(Window), myReportJournalEntitySchluessel);

      CommandBinding myReportJournalEntitySchluesselKastenElement = new CommandBinding(CommandLibraryVerwaltung.HakenSchluesselJournal, DoReportJournalEntitySchluesselKastenElement, CanReportJournalEntityKastenElement);
      System.Windows.Input.CommandManager.RegisterClassCommandBinding(typeof(Window), myReportJournalEntitySchluesselKastenElement);

      CommandBinding myReportHistoryEntityZylinder = new CommandBinding(CommandLibraryDaten.LageplanShowHistoryZylinder, DoReportHistoryEntityZylinder, CanReportHistoryEntityZylinder);
      System.Windows.Input.CommandManager.RegisterClassCommandBinding(typeof(Window), myReportHistoryEntityZylinder);

      CommandBinding myReportJournalEntityZylinder = new CommandBinding(CommandLibraryDaten.LageplanShowJournalZylinder, DoReportJournalEntityZylinder, CanReportJournalEntityZylinder);
      System.Windows.Input.CommandManager.RegisterClassCommandBinding(typeof(Window), myReportJournalEntityZylinder);

      CommandBinding myLageplanShowWerHatSchluesselX = new CommandBinding(CommandLibraryDaten.LageplanShowWerHatSchluesselX, DoLageplanLageplanShowWerHatSchluesselX, CanLageplanShowWerHatSchluesselX);
      System.Windows.Input.CommandManager.RegisterClassCommandBinding(typeof(Window), myLageplanShowWerHatSchluesselX);

      CommandBinding myLageplanShowWerHatSchluesselXKastenElement = new CommandBinding(CommandLibraryVerwaltung.HakenSchluesselWerHat, DoShowWerHatSchluesselXKastenElement, CanLageplanShowWerHatSchluesselXKastenElement);
      System.Windows.Input.CommandManager.RegisterClassCommandBinding(typeof(Window), myLageplanShowWerHatSchluesselXKastenElement);

      CommandBinding myLageplanShowWerHatZylinderX = new CommandBinding(CommandLibraryDaten.LageplanShowWerHatZylinderX, DoLageplanLageplanShowWerHatZylinderX, CanLageplanShowWerHatZylinderX);
      System.Windows.Input.CommandManager.RegisterClassCommandBinding(typeof(Window), myLageplanShowWerHatZylinderX);

      CommandBinding myLageplanShowSchliessplan = new CommandBinding(CommandLibraryDaten.LageplanShowSchliessplan, DoLageplanShowSchliessplan, CanLageplanShowSchliessplan);
      System.Windows.Input.CommandManager.RegisterClassCommandBinding(typeof(Window), myLageplanShowSchliessplan);

      // Migration reuses CanReportSelect, so it is always enabled, and its handler ignores the
      // parameter.
      CommandBinding mySonstigeMigrate = new CommandBinding(CommandLibrarySonstige.SonstigeMigrate, DoSonstigeMigrate, CanReportSelect);
      System.Windows.Input.CommandManager.RegisterClassCommandBinding(typeof(Window), mySonstigeMigrate);

      // The lambda reads myAusgaben when the command runs, not when the binding is created.
      // Because of that, assigning the field only further down still works once the constructor
      // has finished.
      CommandBinding myBerichtAlleSchluesselgruppen = new CommandBinding(CommandLibraryBericht.BerichtAlleSchluesselgruppen, (s, e) => myAusgaben.XlsxBerichtAlleSchluesselgruppen(), CanReportSelect);
      System.Windows.Input.CommandManager.RegisterClassCommandBinding(typeof(Window), myBerichtAlleSchluesselgruppen);

      CommandBinding myBerichtAlleSchluesselkasten = new CommandBinding(CommandLibraryBericht.BerichtAlleSchluesselkasten, (s, e) => myAusgaben.XlsxBerichtAlleSchluesselkasten(), CanReportSelect);
      System.Windows.Input.CommandManager.RegisterClassCommandBinding(typeof(Window), myBerichtAlleSchluesselkasten);


      // This subscription is what lets exporter errors reach ErrorFired. Without it they would
      // stop at the FunktionenAusgabe instance.
      myAusgaben = new FunktionenAusgabe();
      myAusgaben.ErrorFired += Daten_ErrorFired;
    }

    private void CanAnnotateImage(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = false;

    private void DoAnnotateImage(object sender, ExecutedRoutedEventArgs e)
    {
      var wdw = new FrmAnnotateImage();
      wdw.ShowDialog();
    }

    private void DoSonstigeMigrate(object sender, ExecutedRoutedEventArgs e) => FunktionenSonstige.Migrate();



    /// <summary>
    /// Always enabled; shared by report selection, migration and both Bericht commands.
    /// </summary>
    private void CanReportSelect(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = true;

    private void CanLageplanShowWerHatSchluesselX(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = true;

    /// <summary>
    /// Disables the command when the parameter is not a SchluesselkastenElement or its SchluesselId
    /// is null or empty, so an empty hook cannot start the report. The Execute handler repeats both
    /// checks and returns without a report if either fails.
    /// </summary>
    private void CanLageplanShowWerHatSchluesselXKastenElement(object sender, CanExecuteRoutedEventArgs e)
    {
      SchluesselkastenElement temp = e.Parameter as SchluesselkastenElement;
      if (temp == null)
      {
        e.CanExecute = false;
        return;
      }
      if (string.IsNullOrEmpty(temp.SchluesselId))
      {
        e.CanExecute = false;
        return;
      }
      e.CanExecute = true;
    }

    /// <summary>
    /// The matching CanExecute always returns true, so a null, non-string or empty parameter
    /// reaches this handler and is dropped here. For example, a parameter of "" produces no report
    /// and no error.
    /// </summary>
    private void DoLageplanLageplanShowWerHatSchluesselX(object sender, ExecutedRoutedEventArgs e)
    {
      string temp = e.Parameter as string;
      if (string.IsNullOrEmpty(temp))
        return;
      myAusgaben.XlsxBerichtWerHatSchluesselX(temp);
    }

    /// <summary>
    /// Unwraps the SchluesselId from the key-box element and passes it to the same string overload
    /// the site-plan variant uses, so both routes produce the same report for the same key.
    /// </summary>
    private void DoShowWerHatSchluesselXKastenElement(object sender, ExecutedRoutedEventArgs e)
    {
      SchluesselkastenElement temp = e.Parameter as SchluesselkastenElement;
      if (temp == null)
        return;
      if (string.IsNullOrEmpty(temp.SchluesselId))
        return;
      myAusgaben.XlsxBerichtWerHatSchluesselX(temp.SchluesselId);
    }

    private void CanLageplanShowWerHatZylinderX(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = true;

    private void DoLageplanLageplanShowWerHatZylinderX(object sender, ExecutedRoutedEventArgs e)
    {
      string temp = e.Parameter as string;
      if (string.IsNullOrEmpty(temp))
        return;
      myAusgaben.XlsxBerichtWerHatZylinderX(temp);
    }

    private void CanLageplanShowSchluesselSchluesselkasten(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = true;

    /// <summary>
    /// As with the other site-plan handlers, a non-string or empty parameter is ignored silently,
    /// and the string goes to the exporter unchanged.
    /// </summary>
    private void DoLageplanShowSchluesselSchluesselkasten(object sender, ExecutedRoutedEventArgs e)
    {
      string temp = e.Parameter as string;
      if (string.IsNullOrEmpty(temp))
        return;
      myAusgaben.XlsxBerichtSchluesselSchluesselkasten(temp);
    }

    private void CanLageplanShowSchliessplan(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = true;

    private void DoLageplanShowSchliessplan(object sender, ExecutedRoutedEventArgs e)
    {
      string temp = e.Parameter as string;
      if (string.IsNullOrEmpty(temp))
        return;
      myAusgaben.XlsxBerichtSchliessplanSchliessanlage(temp);
    }

    private void CanReportHistoryEntityZylinder(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = true;

    /// <summary>
    /// Loads the cylinder record only to get its Bezeichnung for the report. If
    /// BusinessZylinder.LadeDatensatz returns null for the id, no report is written.
    /// XlsxHistorieEntity receives the id from the parameter as its first argument, not a value
    /// from the loaded record.
    /// </summary>
    private void DoReportHistoryEntityZylinder(object sender, ExecutedRoutedEventArgs e)
    {
      string temp = e.Parameter as string;
      if (string.IsNullOrEmpty(temp))
        return;
      KeyZylinder myData = BusinessZylinder.LadeDatensatz(temp);
      if (myData == null)
        return;
      myAusgaben.XlsxHistorieEntity(temp, myData.Bezeichnung);
    }

    private void CanReportJournalEntityZylinder(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = true;

    /// <summary>
    /// Mirrors the cylinder history handler but writes the journal export. Its CanExecute always
    /// enables it, unlike the key journal commands, which depend on a user right.
    /// </summary>
    private void DoReportJournalEntityZylinder(object sender, ExecutedRoutedEventArgs e)
    {
      string temp = e.Parameter as string;
      if (string.IsNullOrEmpty(temp))
        return;
      KeyZylinder myData = BusinessZylinder.LadeDatensatz(temp);
      if (myData == null)
        return;
      myAusgaben.XlsxJournalEntity(temp, myData.Bezeichnung);
    }

    /// <summary>
    /// Enabled only when BusinessFunktionen.UserHasRight returns true for this right string. The
    /// key-box variant below checks the same string, but only after its parameter checks pass.
    /// </summary>
    private void CanReportHistoryEntity(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = BusinessFunktionen.UserHasRight("{A7440AA6-DDDE-4638-B306-47E722AA554F}");

    /// <summary>
    /// Parameter checks come first, so a missing element or an empty SchluesselId disables the
    /// command without querying the user's rights.
    /// </summary>
    private void CanReportHistoryEntityKastenElement(object sender, CanExecuteRoutedEventArgs e)
    {
      SchluesselkastenElement temp = e.Parameter as SchluesselkastenElement;
      if (temp == null)
      {
        e.CanExecute = false;
        return;
      }
      if (string.IsNullOrEmpty(temp.SchluesselId))
      {
        e.CanExecute = false;
        return;
      }
      e.CanExecute = BusinessFunktionen.UserHasRight("{A7440AA6-DDDE-4638-B306-47E722AA554F}");
    }

    /// <summary>
    /// Uses the same lookup-then-export steps as the cylinder history, but through
    /// BusinessSchluessel. The history export takes only an id and a name, so keys and cylinders
    /// share one output method.
    /// </summary>
    private void DoReportHistoryEntitySchluessel(object sender, ExecutedRoutedEventArgs e)
    {
      string temp = e.Parameter as string;
      if (string.IsNullOrEmpty(temp))
        return;
      KeySchluessel myData = BusinessSchluessel.LadeDatensatz(temp);
      if (myData == null)
        return;
      myAusgaben.XlsxHistorieEntity(temp, myData.Bezeichnung);
    }

    /// <summary>
    /// Combines the key-box parameter checks with the key lookup. A failure at any of the three
    /// steps ends the handler without output.
    /// </summary>
    private void DoReportHistoryEntitySchluesselKastenElement(object sender, ExecutedRoutedEventArgs e)
    {
      SchluesselkastenElement temp = e.Parameter as SchluesselkastenElement;
      if (temp == null)
        return;
      if (string.IsNullOrEmpty(temp.SchluesselId))
        return;
      KeySchluessel myData = BusinessSchluessel.LadeDatensatz(temp.SchluesselId);
      if (myData == null)
        return;
      myAusgaben.XlsxHistorieEntity(temp.SchluesselId, myData.Bezeichnung);
    }

    /// <summary>
    /// Same structure as the history key-box check, but it uses the journal right string, the same
    /// one CanReportJournalEntity checks.
    /// </summary>
    private void CanReportJournalEntityKastenElement(object sender, CanExecuteRoutedEventArgs e)
    {
      SchluesselkastenElement temp = e.Parameter as SchluesselkastenElement;
      if (temp == null)
      {
        e.CanExecute = false;
        return;
      }
      if (string.IsNullOrEmpty(temp.SchluesselId))
      {
        e.CanExecute = false;
        return;
      }
      e.CanExecute = BusinessFunktionen.UserHasRight("{920FDDCD-1E3B-4BED-B29F-0D806E444FD9}");
    }

    private void CanReportJournalEntity(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = BusinessFunktionen.UserHasRight("{920FDDCD-1E3B-4BED-B29F-0D806E444FD9}");

    /// <summary>
    /// Journal counterpart of DoReportHistoryEntitySchluessel: same string parameter, same lookup,
    /// same null exit.
    /// </summary>
    private void DoReportJournalEntitySchluessel(object sender, ExecutedRoutedEventArgs e)
    {
      string temp = e.Parameter as string;
      if (string.IsNullOrEmpty(temp))
        return;
      KeySchluessel myData = BusinessSchluessel.LadeDatensatz(temp);
      if (myData == null)
        return;
      myAusgaben.XlsxJournalEntity(temp, myData.Bezeichnung);
    }

    /// <summary>
    /// Journal counterpart of the key-box history handler. The report is keyed by the element's
    /// SchluesselId and named after the loaded key's Bezeichnung.
    /// </summary>
    private void DoReportJournalEntitySchluesselKastenElement(object sender, ExecutedRoutedEventArgs e)
    {
      SchluesselkastenElement temp = e.Parameter as SchluesselkastenElement;
      if (temp == null)
        return;
      if (string.IsNullOrEmpty(temp.SchluesselId))
        return;
      KeySchluessel myData = BusinessSchluessel.LadeDatensatz(temp.SchluesselId);
      if (myData == null)
        return;
      myAusgaben.XlsxJournalEntity(temp.SchluesselId, myData.Bezeichnung);
    }

    /// <summary>
    /// The parameter must be a KeyGalleryListItem; anything else does nothing. Its TxtCommandId is
    /// compared with each fixed id in turn by exact, case-sensitive string equality, and a matching
    /// branch calls a parameterless export method. The checks are independent ifs, not else-if, but
    /// all the ids differ, so at most one branch runs. An id that matches none produces no report
    /// and no error.
    /// </summary>
    private void DoReportSelect(object sender, ExecutedRoutedEventArgs e)
    {
      if (e.Parameter is KeyGalleryListItem temp)
      {
        if (temp.TxtCommandId == "{4C3375DD-1466-4502-9161-9FE0AFB89AEE}")
        {
          myAusgaben.XlsxPersonenEinesObjekts();
        }

        if (temp.TxtCommandId == "{14F36BAC-0BED-4473-B391-246CFA88A873}")
        {
          myAusgaben.XlsxBerichtAlleSchluessel();
        }

        if (temp.TxtCommandId == "{B67E1B4F-89E0-4520-A136-10C4B94C6B8B}")
        {
          myAusgaben.XlsxBerichtAlleAnlagen();
        }

        if (temp.TxtCommandId == "{1206A282-8764-4F18-90E0-B823B6B37909}")
        {
          myAusgaben.XlsxBerichtAlleSchluesselEntleihen();
        }


        if (temp.TxtCommandId == "{10DF653E-B14A-4A5D-9FB5-F0B169B1E07C}")
        {
          myAusgaben.XlsxBerichtAlleLageplaene();
        }

        if (temp.TxtCommandId == "{1ABE11B4-83D3-474A-AC03-4B182444CCC4}")
        {
          myAusgaben.XlsxBerichtAlleLiegenschaften();
        }

        if (temp.TxtCommandId == "{40E4AD85-6D59-4B34-B22E-90ED48699C8A}")
        {
          myAusgaben.XlsxBerichtAlleObjekte();
        }

        if (temp.TxtCommandId == "{69E4CF49-39A9-4725-9933-336253B3FD57}")
        {
          myAusgaben.XlsxBerichtAllePersonen();
        }

        if (temp.TxtCommandId == "{5EC56D5B-6F67-4A21-9F00-04B8A885010C}")
        {
          myAusgaben.XlsxBerichtAlleSchliessanlagen();
        }

        if (temp.TxtCommandId == "{F8616AC6-878A-4382-9D0C-D308F81E7256}")
        {
          myAusgaben.XlsxBerichtAlleZylinderEntleihen();
        }

        if (temp.TxtCommandId == "{0F098C9F-DFA7-4557-BC45-10C7403195BC}")
        {
          myAusgaben.XlsxBerichtAlleTueren();
        }

        if (temp.TxtCommandId == "{951115CD-2DF4-43E8-86B0-79E4781D6243}")
        {
          myAusgaben.XlsxBerichtAlleZylinder();
        }

        if (temp.TxtCommandId == "{C6444E61-D6DB-4055-98F0-447867038FDE}")
        {
          myAusgaben.XlsxBerichtBestandlisteSchluessel();
        }

        if (temp.TxtCommandId == "{B131FF18-9C61-4E86-A777-A5A25B082551}")
        {
          myAusgaben.XlsxBerichtBestandlisteZylinder();
        }


        if (temp.TxtCommandId == "{E484BCB5-E3C3-4004-A5C1-4ED01200157A}")
        {
          myAusgaben.XlsxBerichtSchluesselEntleihenvonPerson();
        }

        if (temp.TxtCommandId == "{1066CBCD-39B0-4181-B8CE-ADDCBBCC3443}")
        {
          myAusgaben.XlsxBerichtZylinderEntleihenvonPerson();
        }

        if (temp.TxtCommandId == "{924B5327-A2C1-4A41-B58C-D383BFA85856}")
        {
          // Unlike the site-plan command, which passes a key id, this gallery entry calls the
          // parameterless overload of XlsxBerichtWerHatSchluesselX.
          myAusgaben.XlsxBerichtWerHatSchluesselX();
        }

        if (temp.TxtCommandId == "{9EDCC5A3-E7A2-4D5B-B89C-94D099F4A329}")
        {
          myAusgaben.XlsxBerichtWerHatZylinderX();
        }

        if (temp.TxtCommandId == "{CB69B544-4345-450D-A2BF-86807412E264}")
        {
          // Also parameterless, whereas DoLageplanShowSchliessplan passes the id taken from its
          // command parameter.
          myAusgaben.XlsxBerichtSchliessplanSchliessanlage();
        }

        if (temp.TxtCommandId == "{76BC459D-F1F6-4029-9BEC-AE8A7573E4AB}")
        {
          myAusgaben.XlsxBerichtSchluesselSchliessanlage();
        }

        if (temp.TxtCommandId == "{28AD3521-4E5F-4CA3-B175-A3D2D7C181DC}")
        {
          myAusgaben.XlsxBerichtZylinderSchliessanlage();
        }

        if (temp.TxtCommandId == "{4D596FF6-A8DF-442C-A927-35548E98496F}")
        {
          myAusgaben.XlsxSchluesselDerAnlage();
        }

        if (temp.TxtCommandId == "{1CB53757-E654-4245-B6D9-F34A62470A5B}")
        {
          // Parameterless here, while DoLageplanShowSchluesselSchluesselkasten calls the string
          // overload with its parameter.
          myAusgaben.XlsxBerichtSchluesselSchluesselkasten();
        }

        if (temp.TxtCommandId == "{25B06231-D86C-484A-8282-1732924A6BE4}")
        {
          myAusgaben.XlsxZylinderDerAnlage();
        }

        if (temp.TxtCommandId == "{151AC7B5-B920-44AD-BC8E-EDA69AF12F75}")
        {
          myAusgaben.XlsxZylinderDerLiegenschaft();
        }

        if (temp.TxtCommandId == "{41F01DF5-E038-4B32-A8CA-B63662B2930E}")
        {
          myAusgaben.XlsxSchluesselDerLiegenschaft();
        }

        if (temp.TxtCommandId == "{B7C467D7-9BC1-46BC-A152-FF024EBF1C18}")
        {
          myAusgaben.XlsxSchluesselEinesObjekts();
        }

        if (temp.TxtCommandId == "{D2171712-4C62-4842-B56A-276EA8F532DE}")
        {
          myAusgaben.XlsxZylinderEinesObjekts();
        }

        if (temp.TxtCommandId == "{9DCAB532-EEE6-43C6-9CFF-4E4350982FD5}")
        {
          myAusgaben.XlsxZylinderEinerTuer();
        }

        if (temp.TxtCommandId == "{44CC83F2-BC8E-4E85-9DC3-3BD2ADD1A337}")
        {
          myAusgaben.XlsxSchluesselEinerTuer();
        }

        // The last two entries export journal and history output through parameterless calls. The
        // per-entity handlers above instead need an id and a loaded record before they export.
        if (temp.TxtCommandId == "{082859F6-937B-4818-BA06-AF8EB9ACCA78}")
        {
          myAusgaben.XlsxAlleJournalAusgeben();
        }

        if (temp.TxtCommandId == "{167381A9-AB5A-4C00-88DC-8B870F63AEEC}")
        {
          myAusgaben.XlsxAlleHistorieAusgeben();
        }
      }
    }
  }
}
