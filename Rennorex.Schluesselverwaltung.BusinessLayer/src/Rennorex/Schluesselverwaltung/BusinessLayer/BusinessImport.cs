/*
 * Runs the program's imports: it lists and prepares a zip archive from a previous version, reads a
 * BigKey folder, generates demo data, and reads one CSV file per entity type. Each zip call builds
 * its own ZipImport and sends that object's errors (and, when preparing, its progress) through
 * ZipError and ZipProgress into Error and Progress, which raise this object's OnError and
 * OnProgress. Each CSV method starts a background task that makes a new importer, runs
 * Execute(fileName, true) and returns its Anzahl, or Details for persons. Listing and preparing
 * share no state, so preparing reads the archive again.
 */
using System;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Datenaustausch;
using Rennorex.Schluesselverwaltung.Abfragen.Belege;
using System.IO;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Collections.Concurrent;

namespace Rennorex.Schluesselverwaltung.BusinessLayer
{
	public class BusinessImport
	{
		/// <summary>
		/// In this class only ZipError and ZipProgress feed these events, so the BigKey, demo and
		/// CSV imports do not report through them.
		/// </summary>
		public event EventHandler<Rennorex.Schluesselverwaltung.Entitaeten.FehlerEventArgs> OnError;
		public event EventHandler<Rennorex.Schluesselverwaltung.Entitaeten.ProgressEventArgs> OnProgress;

		/// <summary>
		/// Returns the Directory collection that ListZipContent filled on a new ZipImport. Its
		/// CheckedString items match the list parameter of ImportPrepareVorherigeVersion.
		/// </summary>
		public ObservableCollection<CheckedString> ImportListingVorherigeVersion(string fileName)
		{
			var tmp = new Rennorex.Schluesselverwaltung.Datenaustausch.ZipImport();
			// Only errors are passed on while listing, not progress.
			tmp.OnError+=new EventHandler<Rennorex.Schluesselverwaltung.Entitaeten.FehlerEventArgs>(ZipError);
			tmp.ListZipContent(fileName);
			return tmp.Directory;
		}

		public bool ImportPrepareVorherigeVersion(string fileName, IEnumerable<CheckedString> list)
		{
			var tmp = new Rennorex.Schluesselverwaltung.Datenaustausch.ZipImport();
			tmp.OnError += new EventHandler<FehlerEventArgs>(ZipError);
			tmp.OnProgress += new EventHandler<ProgressEventArgs>(ZipProgress);
			return tmp.PrepareImport(fileName, list);
		}

		/// <summary>
		/// The folder must be set before StartImportBigKey runs. When test is true the method stops
		/// after the import, so no document is written or opened.
		/// </summary>
		public void ImportFromBigKey(string bigkeyfolder, bool test)
		{
			var iImport = new Rennorex.Schluesselverwaltung.Datenaustausch.DoExportBigKey();
			iImport.SetBigKeyFolder(bigkeyfolder);
			iImport.StartImportBigKey();
			if (test) return;
			Rennorex.Schluesselverwaltung.Abfragen.Belege.DocxTextMerge doc = new DocxTextMerge();
			// GetTempPath ends with a directory separator, so joining the strings directly gives a
			// full path. The GUID keeps each run from overwriting an earlier document.
			string fileName = Path.GetTempPath() + Guid.NewGuid().ToString() + ".docx";
			doc.CreateBeleg(fileName, iImport.Nachrichten);
			try
			{
				// Opens the document with the program registered for .docx. Any failure to start
				// it is swallowed, and the file stays in the temp folder.
				System.Diagnostics.Process.Start(fileName);
			}
			catch
			{
				// ignored
			}
		}

		public void ImportDemoData()
		{
			CreateRandomData iImport = new CreateRandomData();
			iImport.GenerateDemo();
			var tmp = iImport.Nachrichten;
		}


		private void ZipError(object sender, Rennorex.Schluesselverwaltung.Entitaeten.FehlerEventArgs fehler)
		{
			Error(fehler);
		}

		private void ZipProgress(object sender, Rennorex.Schluesselverwaltung.Entitaeten.ProgressEventArgs progress)
		{
			Progress(progress);
		}


		/// <summary>
		/// Task.Factory.StartNew runs the import on the thread pool. An exception from the importer
		/// is stored in the returned task and is thrown when the caller awaits it or reads Result.
		/// </summary>
		public Task<int> ImportLiegenschaftenCsv(string fileName)
		{
			var importTask = Task<int>.Factory.StartNew(() => {
				return LongImportLiegenschaftenCsv(fileName);
			});

			return importTask;
		}

		public Task<int> ImportAnlagenCsv(string fileName)
		{
			var importTask = Task<int>.Factory.StartNew(() => {
				return LongImportAnlagenCsv(fileName);
			});

			return importTask;
		}

		public Task<int> ImportObjekteCsv(string fileName)
		{
			var importTask = Task<int>.Factory.StartNew(() => {
				return LongImportObjekteCsv(fileName);
			});

			return importTask;
		}

		public Task<int> ImportTuerenCsv(string fileName)
		{
			var importTask = Task<int>.Factory.StartNew(() => {
				return LongImportTuerenCsv(fileName);
			});

			return importTask;
		}

		public Task<int> ImportSchliessanlagenCsv(string fileName)
		{
			var importTask = Task<int>.Factory.StartNew(() => {
				return LongImportSchliessanlagenCsv(fileName);
			});

			return importTask;
		}

		public Task<int> ImportSchluesselkastenCsv(string fileName)
		{
			var importTask = Task<int>.Factory.StartNew(() => {
				return LongImportSchluesselkastenCsv(fileName);
			});

			return importTask;
		}

		public Task<int> ImportSchluesselgruppenCsv(string fileName)
		{
			var importTask = Task<int>.Factory.StartNew(() => {
				return LongImportSchluesselgruppenCsv(fileName);
			});

			return importTask;
		}

		public Task<int> ImportLaegeplaeneCsv(string fileName)
		{
			var importTask = Task<int>.Factory.StartNew(() => {
				return LongImportLageplaeneCsv(fileName);
			});

			return importTask;
		}

		public Task<int> ImportZylinderCsv(string fileName)
		{
			var importTask = Task<int>.Factory.StartNew(() => {
				return LongImportZylinderCsv(fileName);
			});

			return importTask;
		}

		public Task<int> ImportSchluesselCsv(string fileName)
		{
			var importTask = Task<int>.Factory.StartNew(() => {
				return LongImportSchluesselCsv(fileName);
			});

			return importTask;
		}

		/// <summary>
		/// Unlike the other CSV imports, this one returns the importer's TaskDetails instead of a
		/// count.
		/// </summary>
		public Task<TaskDetails> ImportPersonenCsv(string fileName)
		{
			var importTask = Task<TaskDetails>.Factory.StartNew(() => {
				return LongImportPersonenCsv(fileName);
			});

			return importTask;
		}
	

        /// <summary>
        /// Runs on the worker thread. Making a new importer on each call means parallel tasks never
        /// share importer state.
        /// </summary>
        private int LongImportLiegenschaftenCsv(string fileName)
		{
			var iImport = new ImportKeyLiegenschaftCsv();
			iImport.Execute(fileName, true);
			return iImport.Anzahl;
		}

		private int LongImportAnlagenCsv(string fileName)
		{
			var iImport = new ImportKeyAnlageCsv();
			iImport.Execute(fileName, true);
			return iImport.Anzahl;
		}

		private int LongImportLageplaeneCsv(string fileName)
		{
			var iImport = new ImportKeyLageplanCsv();
			iImport.Execute(fileName, true);
			return iImport.Anzahl;
		}

		private int LongImportObjekteCsv(string fileName)
		{
			var iImport = new ImportKeyObjektCsv();
			iImport.Execute(fileName, true);
			return iImport.Anzahl;
		}

		private int LongImportTuerenCsv(string fileName)
		{
			var iImport = new ImportKeyTuerCsv();
			iImport.Execute(fileName, true);
			return iImport.Anzahl;
		}

		private int LongImportSchliessanlagenCsv(string fileName)
		{
			var iImport = new ImportKeySchliessanlageCsv();
			iImport.Execute(fileName, true);
			return iImport.Anzahl;
		}

		private int LongImportSchluesselkastenCsv(string fileName)
		{
			var iImport = new ImportKeySchluesselkastenCsv();
			iImport.Execute(fileName, true);
			return iImport.Anzahl;
		}

		private int LongImportSchluesselgruppenCsv(string fileName)
		{
			var iImport = new ImportKeySchluesselgruppeCsv();
			iImport.Execute(fileName, true);
			return iImport.Anzahl;
		}

		private int LongImportZylinderCsv(string fileName)
		{
			var iImport = new ImportKeyZylinderCsv();
			iImport.Execute(fileName, true);
			return iImport.Anzahl;
		}

		private int LongImportSchluesselCsv(string fileName)
		{
			var iImport = new ImportKeySchluesselCsv();
			iImport.Execute(fileName, true);
			return iImport.Anzahl;
		}

		private TaskDetails LongImportPersonenCsv(string fileName)
		{
			var iImport = new ImportKeyPersonCsv();
			iImport.Execute(fileName, true);
			return iImport.Details;
		}

		protected virtual void Error(FehlerEventArgs fehler)
        {
			
			// The ?. operator reads the delegate once, so a handler removed on another thread
			// cannot cause a NullReferenceException. With no subscribers, nothing happens.
			OnError?.Invoke(this, fehler);
		}

		protected virtual void Progress(ProgressEventArgs progress)
		{
			OnProgress?.Invoke(this, progress);
		}
		
	}
}
