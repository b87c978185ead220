/*
 * Runs database snapshot export and import, and one CSV export per entity type, each on a
 * thread-pool task that returns whether the work succeeded. Each private Long method follows the
 * same sequence: build an exporter (or snapshot object), hand it the full list from the matching
 * static Datenbank query, execute it against the file, copy its error code into myFehlerCode, then
 * log that code if it is nonzero. The only state shared across calls is myFehlerCode, which each
 * completed operation overwrites, so FehlerCode describes whichever operation finished last.
 */
using System;
using Rennorex.Schluesselverwaltung.Datenaustausch;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Logging;
using System.Reflection;
using System.Threading.Tasks;

namespace Rennorex.Schluesselverwaltung.BusinessLayer
{
   public class BusinessExport
   {
      /// <summary>
      /// Error code copied from the most recently finished exporter or snapshot object; 0 means no
      /// error, since LogFehler skips logging for 0.
      /// </summary>
      private int                   myFehlerCode;

      public BusinessExport()
      {
      }

      /// <summary>
      /// Only meaningful after the returned task has completed, because the value is assigned
      /// inside the background work.
      /// </summary>
      public int FehlerCode
      {
         get { return this.myFehlerCode; }
      }

      #region Export/Import DB Snapshot

      /// <summary>
      /// StartNew queues the work on the thread pool, and the lambda captures fileName; the task's
      /// Result is the boolean returned by the Long method, and an exception thrown there is stored
      /// in the task instead of reaching the caller directly.
      /// </summary>
      public Task<bool> ExportCollectionSnapshot(string fileName)
      {
         return Task<bool>.Factory.StartNew(() => LongExportCollectionSnapshot(fileName));
      }

      public Task<bool> ImportCollectionSnapshot(string fileName)
      {
         return Task<bool>.Factory.StartNew(() => LongImportCollectionSnapshot(fileName));
      }

      #endregion Export/Import DB Snapshot


      #region Export CSV
      public Task<bool> ExportAlleAnlagenCsv(string fileName)
      {
         return Task<bool>.Factory.StartNew(() => LongExportAlleAnlagenCsv(fileName));
      }

      public Task<bool> ExportAlleLageplaeneCsv(string fileName)
      {
         return Task<bool>.Factory.StartNew(() => this.LongExportAlleLageplaeneCsv(fileName));
      }

      public Task<bool> ExportAlleLiegenschaftenCsv(string fileName)
      {
         return Task<bool>.Factory.StartNew(() => this.LongExportAlleLiegenschaftenCsv(fileName));
      }

      public Task<bool> ExportAlleObjekteCsv(string fileName)
      {
         return Task<bool>.Factory.StartNew(() => LongExportAlleObjekteCsv(fileName));
      }

      public Task<bool> ExportAllePersonenCsv(string fileName)
      {
         return Task<bool>.Factory.StartNew(() => LongExportAllePersonenCsv(fileName));
      }

      public Task<bool> ExportAlleSchliessanlagenCsv(string fileName)
      {
         return Task<bool>.Factory.StartNew(() => LongExportAlleSchliessanlagenCsv(fileName));
      }

      public Task<bool> ExportAlleSchluesselCsv(string fileName)
      {
         return Task<bool>.Factory.StartNew(() => LongExportAlleSchluesselCsv(fileName));
      }

      public Task<bool> ExportAlleSchluesselgruppenCsv(string fileName)
      {
         return Task<bool>.Factory.StartNew(() => LongExportAlleSchluesselgruppenCsv(fileName));
      }

      public Task<bool> ExportAlleSchluesselkastenCsv(string fileName)
      {
         return Task<bool>.Factory.StartNew(() => LongExportAlleSchluesselkastenCsv(fileName));
      }

      public Task<bool> ExportAlleTuerenCsv(string fileName)
      {
         return Task<bool>.Factory.StartNew(() => LongExportAlleTuerenCsv(fileName));
      }

      public Task<bool> ExportAlleZylinderCsv(string fileName)
      {
         return Task<bool>.Factory.StartNew(() => LongExportAlleZylinderCsv(fileName));
      }

      /// <summary>
      /// Public, so a caller can run this export synchronously on its own thread instead of going
      /// through ExportAlleLiegenschaftenCsv.
      /// </summary>
      public bool LongExportAlleLiegenschaftenCsv(string fileName)
      {
         ExportAlleLiegenschaftenCsv exporter = new ExportAlleLiegenschaftenCsv();
         // The complete list is read from the database before Execute runs, because the exporter
         // writes only what SetListe gave it.
         exporter.SetListe(DatenbankKeyLiegenschaft.ListeAllerLiegenschaften());
         var result = exporter.Execute(fileName);
         // Copied after Execute so the stored code belongs to this run and not to an earlier one.
         this.myFehlerCode = exporter.Fehlercode;
         // Must come after the assignment above, because LogFehler reads the field rather than
         // taking the code as an argument.
         this.LogFehler();
         return result;
      }

      /// <summary>
      /// Turns the numeric code into an ExportFehlercode value and logs the text returned by its
      /// GetEnumDescription extension, with this class's full type name as the log source.
      /// </summary>
      private void LogFehler()
      {
         // A code of 0 is treated as success, so nothing is written to the log.
         if (this.myFehlerCode == 0)
            return;
         ExportFehlercode code = (ExportFehlercode)this.myFehlerCode;

         String descr = code.GetEnumDescription();

         // GetCurrentMethod here returns LogFehler itself, so DeclaringType is BusinessExport no
         // matter which export called it.
         Rennorex.Schluesselverwaltung.Logging.LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), descr);
      }

      /// <summary>
      /// The snapshot object reports its own Fehlercode, which goes through the same logging path
      /// as the CSV exporters.
      /// </summary>
      private bool LongExportCollectionSnapshot(string fileName)
      {
         DatenbankSnapshotCollection    ds = new DatenbankSnapshotCollection();
         var result = ds.DoCollectionSnapshot(fileName);
         this.myFehlerCode = ds.Fehlercode;
         LogFehler();
         return result;
      }

      /// <summary>
      /// Restores from the file named by fileName; the return value and the error code come from
      /// RestoreCollectionSnapshot and its Fehlercode.
      /// </summary>
      private bool LongImportCollectionSnapshot(string fileName)
      {
         DatenbankSnapshotCollection ds = new DatenbankSnapshotCollection();
         var result = ds.RestoreCollectionSnapshot(fileName);
         this.myFehlerCode = ds.Fehlercode;
         LogFehler();
         return result;
      }

      /// <summary>
      /// Same build, fill, execute, record, log sequence as every other CSV export below; only the
      /// exporter class and the list query change.
      /// </summary>
      private bool LongExportAlleAnlagenCsv(string fileName)
      {
         ExportAlleAnlagenCsv exporter = new ExportAlleAnlagenCsv();
         exporter.SetListe(DatenbankKeyAnlage.ListeAllerAnlagen());
         var result = exporter.Execute(fileName);
         this.myFehlerCode = exporter.Fehlercode;
         LogFehler();
         return result;
      }

      private bool LongExportAlleLageplaeneCsv(string fileName)
      {
         ExportAlleLageplaeneCsv exporter = new ExportAlleLageplaeneCsv();
         exporter.SetListe(DatenbankKeyLageplan.ListeAllerLageplaene());
         var result = exporter.Execute(fileName);
         this.myFehlerCode = exporter.Fehlercode;
         this.LogFehler();
         return result;
      }

      private bool LongExportAlleObjekteCsv(string fileName)
      {
         ExportAlleObjekteCsv exporter = new ExportAlleObjekteCsv();
         exporter.SetListe(DatenbankKeyObjekt.ListeAllerObjekte());
         var result = exporter.Execute(fileName);
         this.myFehlerCode = exporter.Fehlercode;
         LogFehler();
         return result;
      }

      private bool LongExportAllePersonenCsv(string fileName)
      {
         ExportAllePersonenCsv exporter = new ExportAllePersonenCsv();
         exporter.SetListe(DatenbankKeyPerson.ListeAllerPersonen());
         var result = exporter.Execute(fileName);
         this.myFehlerCode = exporter.Fehlercode;
         LogFehler();
         return result;
      }

      private bool LongExportAlleSchliessanlagenCsv(string fileName)
      {
         ExportAlleSchliessanlagenCsv exporter = new ExportAlleSchliessanlagenCsv();
         exporter.SetListe(DatenbankKeySchliessanlage.ListeAllerSchliessanlagen());
         var result = exporter.Execute(fileName);
         this.myFehlerCode = exporter.Fehlercode;
         LogFehler();
         return result;
      }

      private bool LongExportAlleSchluesselCsv(string fileName)
      {
         ExportAlleSchluesselCsv exporter = new ExportAlleSchluesselCsv();
         // The list comes from ListeAllerSchluessel, so the export covers every key the query
         // returns, with no filtering here.
         exporter.SetListe(DatenbankKeySchluessel.ListeAllerSchluessel());
         var result = exporter.Execute(fileName);
         this.myFehlerCode = exporter.Fehlercode;
         LogFehler();
         return result;
      }

      private bool LongExportAlleSchluesselgruppenCsv(string fileName)
      {
         ExportAlleSchluesselgruppenCsv exporter = new ExportAlleSchluesselgruppenCsv();
         exporter.SetListe(DatenbankKeySchluesselgruppe.ListeAllerSchluesselgruppen());
         var result = exporter.Execute(fileName);
         this.myFehlerCode = exporter.Fehlercode;
         LogFehler();
         return result;

      }

      private bool LongExportAlleSchluesselkastenCsv(string fileName)
      {
         ExportAlleSchluesselkastenCsv exporter = new ExportAlleSchluesselkastenCsv();
         exporter.SetListe(DatenbankKeySchluesselkasten.ListeAllerSchluesselkasten());
         var result = exporter.Execute(fileName);
         this.myFehlerCode = exporter.Fehlercode;
         LogFehler();
         return result;

      }

      private bool LongExportAlleTuerenCsv(string fileName)
      {
         ExportAlleTuerenCsv exporter = new ExportAlleTuerenCsv();
         exporter.SetListe(DatenbankKeyTuer.ListeAllerTueren());
         var result = exporter.Execute(fileName);
         this.myFehlerCode = exporter.Fehlercode;
         LogFehler();
         return result;

      }

      private bool LongExportAlleZylinderCsv(string fileName)
      {
         ExportAlleZylinderCsv exporter = new ExportAlleZylinderCsv();
         // As with the other exports, a failing Execute still records and logs its code before
         // returning false.
         exporter.SetListe(DatenbankKeyZylinder.ListeAllerZylinder());
         var result = exporter.Execute(fileName);
         this.myFehlerCode = exporter.Fehlercode;
         LogFehler();
         return result;
      }

      #endregion Export CSV

   }
}
