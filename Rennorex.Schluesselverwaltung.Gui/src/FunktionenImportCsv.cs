/*
 * Runs file-based data imports for a WPF view. Each import method asks the user for a file, clears
 * its own bindable Enable flag so the UI can disable that action, and hands the file to a new
 * BusinessFunktionen. That object returns a task, or null when nothing was started. A continuation
 * on the UI synchronization context sets the flag back to true and reports the result. If the task
 * faulted, the continuation sets the flag back and shows an error log message instead. Error and
 * progress events from the business layer are forwarded to DatenSingleton.UpdateHub. The
 * previous-version import puts a selection dialog between choosing the file and starting the
 * import.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.Win32;
using Rennorex.Schluesselverwaltung.BusinessLayer;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;

namespace Rennorex.Schluesselverwaltung.Gui
{
	/// <summary>
	/// Serves as a binding source. Views observe the Enable properties through
	/// INotifyPropertyChanged and call the internal Import methods, which must run on the UI
	/// thread.
	/// </summary>
	public class FunktionenImportCsv : INotifyPropertyChanged
	{
		#region events
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Raised only by Progress, with this object as sender. Business-layer progress does not
		/// come through here; it goes to the update hub.
		/// </summary>
		public event EventHandler<ProgressEventArgs> OnProgress;
		#endregion


		#region fields
		/// <summary>
		/// Every flag starts true, so all imports are available at first. A method sets its flag to
		/// false once a file is chosen and sets it back to true in every branch that ends or
		/// abandons the import.
		/// </summary>
		private bool myImportAnlagenCsv = true;
		private bool myImportVorherigeVersion = true;
		private bool myImportLageplaeneCsv = true;
		private bool myImportLiegenschaftenCsv = true;
		private bool myImportObjekteCsv = true;
		private bool myImportPersonenCsv = true;
		private bool myImportSchliessanlagenCsv = true;
		private bool myImportSchluesselCsv = true;
		private bool myImportSchluesselgruppenCsv = true;
		private bool myImportSchluesselkastenCsv = true;
		private bool myImportTuerenCsv = true;
		private bool myImportZylinderCsv = true;
		#endregion


		#region constructors
		public FunktionenImportCsv()
		{
		}
		#endregion


		#region properties
		/// <summary>
		/// Every Enable setter raises PropertyChanged even when the value is unchanged. The string
		/// passed must match the property name exactly, or bound controls will not refresh.
		/// </summary>
		public bool EnableImportAnlagenCsv
		{
			get { return myImportAnlagenCsv; }
			set
			{
				myImportAnlagenCsv = value;
				NotifyPropertyChanged("EnableImportAnlagenCsv");
			}
		}

		public bool EnableImportLageplaeneCsv
		{
			get { return myImportLageplaeneCsv; }
			set
			{
				myImportLageplaeneCsv = value;
				NotifyPropertyChanged("EnableImportLageplaeneCsv");
			}
		}

		public bool EnableImportLiegenschaftenCsv
		{
			get { return myImportLiegenschaftenCsv; }
			set
			{
				myImportLiegenschaftenCsv = value;
				NotifyPropertyChanged("EnableImportLiegenschaftenCsv");
			}
		}

		public bool EnableImportObjekteCsv
		{
			get { return myImportObjekteCsv; }
			set
			{
				myImportObjekteCsv = value;
				NotifyPropertyChanged("EnableImportObjekteCsv");
			}
		}

		public bool EnableImportVorherigeVersion
		{
			get { return myImportVorherigeVersion; }
			set
			{
				myImportVorherigeVersion = value;
				NotifyPropertyChanged("EnableImportVorherigeVersion");
			}
		}

		public bool EnableImportPersonenCsv
		{
			get { return myImportPersonenCsv; }
			set
			{
				myImportPersonenCsv = value;
				NotifyPropertyChanged("EnableImportPersonenCsv");
			}
		}

		public bool EnableImportSchliessanlagenCsv
		{
			get { return myImportSchliessanlagenCsv; }
			set
			{
				myImportSchliessanlagenCsv = value;
				NotifyPropertyChanged("EnableImportSchliessanlagenCsv");
			}
		}

		public bool EnableImportSchluesselCsv
		{
			get { return myImportSchluesselCsv; }
			set
			{
				myImportSchluesselCsv = value;
				NotifyPropertyChanged("EnableImportSchluesselCsv");
			}
		}

		public bool EnableImportSchluesselgruppenCsv
		{
			get { return myImportSchluesselgruppenCsv; }
			set
			{
				myImportSchluesselgruppenCsv = value;
				NotifyPropertyChanged("EnableImportSchluesselgruppenCsv");
			}
		}

		public bool EnableImportSchluesselkastenCsv
		{
			get { return myImportSchluesselkastenCsv; }
			set
			{
				myImportSchluesselkastenCsv = value;
				NotifyPropertyChanged("EnableImportSchluesselkastenCsv");
			}
		}

		public bool EnableImportTuerenCsv
		{
			get { return myImportTuerenCsv; }
			set
			{
				myImportTuerenCsv = value;
				NotifyPropertyChanged("EnableImportTuerenCsv");
			}
		}

		public bool EnableImportZylinderCsv
		{
			get { return myImportZylinderCsv; }
			set
			{
				myImportZylinderCsv = value;
				NotifyPropertyChanged("EnableImportZylinderCsv");
			}
		}
		#endregion


		#region methods
		/// <summary>
		/// A fresh instance is created for each import, so the two handler subscriptions never pile
		/// up on a shared object.
		/// </summary>
		private BusinessFunktionen GetBusinessFunktionen()
		{
			var funktionen = new BusinessFunktionen();
			funktionen.FehlerFired += Fehlermeldung;
			funktionen.OnProgress += ImportProgress;
			return funktionen;
		}

		/// <summary>
		/// Wraps the error arguments as the payload of a DatensatzGeaendert message in
		/// Fehlermeldung mode with empty text.
		/// </summary>
		private void Fehlermeldung(object sender, FehlerEventArgs fehler)
		{
			DatenSingleton.UpdateHub.Publish(new TinyMessenger.TinyUpdateMessage(TinyTypenDatenaenderung.DatensatzGeaendert,
				new TinyMessenger.TinyUpdateDefaultMessage(TinyMessenger.TinyUpdateMode.Fehlermeldung, "", fehler)));
		}

		/// <summary>
		/// Builds the same message shape and update mode as Fehlermeldung. Only the payload object,
		/// here the progress arguments, differs from an error message.
		/// </summary>
		private void ImportProgress(object sender, ProgressEventArgs progress)
		{
			DatenSingleton.UpdateHub.Publish(new TinyMessenger.TinyUpdateMessage(TinyTypenDatenaenderung.DatensatzGeaendert,
				new TinyMessenger.TinyUpdateDefaultMessage(TinyMessenger.TinyUpdateMode.Fehlermeldung, "", progress)));
		}

		/// <summary>
		/// Runs in four steps: pick a .dat file, list its contents synchronously, let the user
		/// choose in a modal FormInputAlt, then start the prepare task.
		/// </summary>
		internal void ImportVorherigeVersion()
		{
			var funktionen = GetBusinessFunktionen();

			var filename = GetDatFilename();
			// A cancelled file dialog returns an empty FileName, so the method exits before the
			// flag is touched.
			if (string.IsNullOrEmpty(filename)) return;
			EnableImportVorherigeVersion = false;

			// Runs on the calling UI thread before the dialog opens, so the UI waits until the
			// listing returns.
			var items = funktionen.ImportListingVorherigeVersion(filename);
			var formInput = new FormInputAlt {Liste = items};
			formInput.ShowDialog();
			// A null Rueckgabe means the selection dialog produced no choice. In that case nothing
			// is started and the flag is set back to true.
			if (formInput.Rueckgabe == null)
			{
				EnableImportVorherigeVersion = true;
			}
			else
			{
				// A null task means the business layer started nothing, so the flag is restored
				// right away in the else branch.
				Task<bool>  result = funktionen.ImportPrepareVorherigeVersion(filename, formInput.Rueckgabe);
				if (result != null)
				{
					// Resets the flag and publishes the two refresh messages once the task
					// completes, on the UI context captured here.
					result.ContinueWith(t => ResetEnableImportPreviousCsv(),
						TaskScheduler.FromCurrentSynchronizationContext());
				}
				else
				{
					EnableImportVorherigeVersion = true;
				}
			}
		}

		/// <summary>
		/// This flow is repeated by every CSV import below. Choose a file, disable the matching
		/// flag, start the task, then re-enable the flag and report on the UI thread.
		/// </summary>
		internal void ImportAnlagenCsv()
		{
			var funktionen = GetBusinessFunktionen();
			// The dialog title becomes the localized title text followed directly by "Anlagen".
			string filename = GetCsvFilename("Anlagen");
			if (string.IsNullOrEmpty(filename)) return;
			// Clearing the flag before the task starts keeps the same import from being started
			// twice while one is still running.
			EnableImportAnlagenCsv = false;
			Task<int> result = funktionen.ImportAnlagenCsv(filename);

			if (result != null)
			{
				// FromCurrentSynchronizationContext captures the caller's context at this point.
				// If there is no synchronization context it throws InvalidOperationException, so
				// this method must be called from the UI thread.
				result.ContinueWith(t =>
				{
					// IsFaulted is checked first because reading t.Result on a faulted task would
					// rethrow its exception inside the continuation.
					if (t.IsFaulted)
					{
						EnableImportAnlagenCsv = true;
						// The discard marks that the returned value is neither awaited nor used.
						_ = MessageHelper.FehlerMeldungLog();
						return;
					}
					ResetEnableImportAnlagenCsv(t.Result);
				},
					TaskScheduler.FromCurrentSynchronizationContext());
			}
			else
			{
				EnableImportAnlagenCsv = true;
			}
		}

		/// <summary>
		/// Uses the same flow as ImportAnlagenCsv, with the Lageplaene file title and flag.
		/// </summary>
		internal void ImportLageplaeneCsv()
		{
			var funktionen = GetBusinessFunktionen();
			string filename = GetCsvFilename("Lageplaene");
			if (string.IsNullOrEmpty(filename)) return;
			EnableImportLageplaeneCsv = false;
			Task<int> result = funktionen.ImportLageplaeneCsv(filename);

			if (result != null)
			{
				result.ContinueWith(t =>
				{
					if (t.IsFaulted)
					{
						EnableImportLageplaeneCsv = true;
						_ = MessageHelper.FehlerMeldungLog();
						return;
					}
					ResetEnableImportLageplaeneCsv(t.Result);
				},
					TaskScheduler.FromCurrentSynchronizationContext());
			}
			else
			{
				EnableImportLageplaeneCsv = true;
			}
		}

		/// <summary>
		/// Uses the same flow as ImportAnlagenCsv, with the Liegenschaften file title and flag.
		/// </summary>
		internal void ImportLiegenschaftenCsv()
		{
			var funktionen = GetBusinessFunktionen();
			string filename = GetCsvFilename("Liegenschaften");
			if (string.IsNullOrEmpty(filename)) return;
			EnableImportLiegenschaftenCsv = false;
			Task<int> result = funktionen.ImportLiegenschaftenCsv(filename);

			if (result != null)
			{
				result.ContinueWith(t =>
				{
					if (t.IsFaulted)
					{
						EnableImportLiegenschaftenCsv = true;
						_ = MessageHelper.FehlerMeldungLog();
						return;
					}
					ResetEnableImportLiegenschaftenCsv(t.Result);
				},
					TaskScheduler.FromCurrentSynchronizationContext());
			}
			else
			{
				EnableImportLiegenschaftenCsv = true;
			}
		}

		/// <summary>
		/// Uses the same flow as ImportAnlagenCsv, with the Objekte file title and flag.
		/// </summary>
		internal void ImportObjekteCsv()
		{
			var funktionen = GetBusinessFunktionen();
			string filename = GetCsvFilename("Objekte");
			if (string.IsNullOrEmpty(filename)) return;
			EnableImportObjekteCsv = false;
			Task<int> result = funktionen.ImportObjekteCsv(filename);

			if (result != null)
			{
				result.ContinueWith(t =>
				{
					if (t.IsFaulted)
					{
						EnableImportObjekteCsv = true;
						_ = MessageHelper.FehlerMeldungLog();
						return;
					}
					ResetEnableImportObjekteCsv(t.Result);
				},
					TaskScheduler.FromCurrentSynchronizationContext());
			}
			else
			{
				EnableImportObjekteCsv = true;
			}
		}

		/// <summary>
		/// Follows the ImportAnlagenCsv flow, but the task yields TaskDetails instead of a count.
		/// The reset also publishes a Datenbankversion update.
		/// </summary>
		internal void ImportPersonenCsv()
		{
			var funktionen = GetBusinessFunktionen();
			string filename = GetCsvFilename("Personen");
			if (string.IsNullOrEmpty(filename)) return;
			EnableImportPersonenCsv = false;
			Task<TaskDetails> result = funktionen.ImportPersonenCsv(filename);

			if (result != null)
			{
				result.ContinueWith(t =>
				{
					if (t.IsFaulted)
					{
						EnableImportPersonenCsv = true;
						_ = MessageHelper.FehlerMeldungLog();
						return;
					}
					ResetEnableImportPersonenCsv(t.Result);
				},
					TaskScheduler.FromCurrentSynchronizationContext());
			}
			else
			{
				EnableImportPersonenCsv = true;
			}
		}

		/// <summary>
		/// Uses the same flow as ImportAnlagenCsv, with the Schliessanlagen file title and flag.
		/// </summary>
		internal void ImportSchliessanlagenCsv()
		{
			var funktionen = GetBusinessFunktionen();
			string filename = GetCsvFilename("Schliessanlagen");
			if (string.IsNullOrEmpty(filename)) return;
			EnableImportSchliessanlagenCsv = false;
			Task<int> result = funktionen.ImportSchliessanlagenCsv(filename);

			if (result != null)
			{
				result.ContinueWith(t =>
				{
					if (t.IsFaulted)
					{
						EnableImportSchliessanlagenCsv = true;
						_ = MessageHelper.FehlerMeldungLog();
						return;
					}
					ResetEnableImportSchliessanlagenCsv(t.Result);
				},
					TaskScheduler.FromCurrentSynchronizationContext());
			}
			else
			{
				EnableImportSchliessanlagenCsv = true;
			}
		}

		/// <summary>
		/// Follows the ImportAnlagenCsv flow, but its reset also publishes a Datensatz update after
		/// the count is reported.
		/// </summary>
		internal void ImportSchluesselCsv()
		{
			var funktionen = GetBusinessFunktionen();
			string filename = GetCsvFilename("Schluessel");
			if (string.IsNullOrEmpty(filename)) return;
			EnableImportSchluesselCsv = false;
			Task<int> result = funktionen.ImportSchluesselCsv(filename);

			if (result != null)
			{
				result.ContinueWith(t =>
				{
					if (t.IsFaulted)
					{
						EnableImportSchluesselCsv = true;
						_ = MessageHelper.FehlerMeldungLog();
						return;
					}
					ResetEnableImportSchluesselCsv(t.Result);
				},
					TaskScheduler.FromCurrentSynchronizationContext());
			}
			else
			{
				EnableImportSchluesselCsv = true;
			}
		}

		/// <summary>
		/// Uses the same flow as ImportAnlagenCsv, with the Schluesselgruppen file title and flag.
		/// </summary>
		internal void ImportSchluesselgruppenCsv()
		{
			var funktionen = GetBusinessFunktionen();
			string filename = GetCsvFilename("Schluesselgruppen");
			if (string.IsNullOrEmpty(filename)) return;
			EnableImportSchluesselgruppenCsv = false;
			Task<int> result = funktionen.ImportSchluesselgruppenCsv(filename);

			if (result != null)
			{
				result.ContinueWith(t =>
				{
					if (t.IsFaulted)
					{
						EnableImportSchluesselgruppenCsv = true;
						_ = MessageHelper.FehlerMeldungLog();
						return;
					}
					ResetEnableImportSchluesselgruppenCsv(t.Result);
				},
					TaskScheduler.FromCurrentSynchronizationContext());
			}
			else
			{
				EnableImportSchluesselgruppenCsv = true;
			}
		}

		/// <summary>
		/// Uses the same flow as ImportAnlagenCsv, with the Schluesselkasten file title and flag.
		/// </summary>
		internal void ImportSchluesselkastenCsv()
		{
			var funktionen = GetBusinessFunktionen();
			string filename = GetCsvFilename("Schluesselkasten");
			if (string.IsNullOrEmpty(filename)) return;
			EnableImportSchluesselkastenCsv = false;
			Task<int> result = funktionen.ImportSchluesselkastenCsv(filename);

			if (result != null)
			{
				result.ContinueWith(t =>
				{
					if (t.IsFaulted)
					{
						EnableImportSchluesselkastenCsv = true;
						_ = MessageHelper.FehlerMeldungLog();
						return;
					}
					ResetEnableImportSchluesselkastenCsv(t.Result);
				},
					TaskScheduler.FromCurrentSynchronizationContext());
			}
			else
			{
				EnableImportSchluesselkastenCsv = true;
			}
		}

		/// <summary>
		/// Uses the same flow as ImportAnlagenCsv, with the Tueren file title and flag.
		/// </summary>
		internal void ImportTuerenCsv()
		{
			var funktionen = GetBusinessFunktionen();
			string filename = GetCsvFilename("Tueren");
			if (string.IsNullOrEmpty(filename)) return;
			EnableImportTuerenCsv = false;
			Task<int> result = funktionen.ImportTuerenCsv(filename);

			if (result != null)
			{
				result.ContinueWith(t =>
				{
					if (t.IsFaulted)
					{
						EnableImportTuerenCsv = true;
						_ = MessageHelper.FehlerMeldungLog();
						return;
					}
					ResetEnableImportTuerenCsv(t.Result);
				},
					TaskScheduler.FromCurrentSynchronizationContext());
			}
			else
			{
				EnableImportTuerenCsv = true;
			}
		}

		/// <summary>
		/// Uses the same flow as ImportAnlagenCsv, with the Zylinder file title and flag.
		/// </summary>
		internal void ImportZylinderCsv()
		{
			var funktionen = GetBusinessFunktionen();
			string filename = GetCsvFilename("Zylinder");
			if (string.IsNullOrEmpty(filename)) return;
			EnableImportZylinderCsv = false;
			Task<int> result = funktionen.ImportZylinderCsv(filename);

			if (result != null)
			{
				result.ContinueWith(t =>
				{
					if (t.IsFaulted)
					{
						EnableImportZylinderCsv = true;
						_ = MessageHelper.FehlerMeldungLog();
						return;
					}
					ResetEnableImportZylinderCsv(t.Result);
				},
					TaskScheduler.FromCurrentSynchronizationContext());
			}
			else
			{
				EnableImportZylinderCsv = true;
			}
		}

		/// <summary>
		/// The bool result of ShowDialog is ignored. A cancelled dialog leaves FileName as an empty
		/// string, and callers stop on that with IsNullOrEmpty. No separator is added to the title:
		/// passing "Tueren" gives the localized title immediately followed by "Tueren".
		/// </summary>
		private static string GetCsvFilename(string property)
		{
			var texte = new OwnTextResource();
			var dlg = new OpenFileDialog();
			dlg.Filter = texte.LokalisierterText("FunktionenImportCsvGetCsvFilter");
			dlg.Title = texte.LokalisierterText("FunktionenImportCsvGetCsvTitle") + property;
			// Appended when the user types a file name without an extension.
			dlg.DefaultExt = ".csv";
			dlg.ShowDialog();
			return dlg.FileName;
		}

		/// <summary>
		/// Works like GetCsvFilename but uses the .dat filter, title and default extension. The
		/// title gets no suffix.
		/// </summary>
		private static string GetDatFilename()
		{
			var texte = new OwnTextResource();
			var dlg = new OpenFileDialog();
			dlg.Filter = texte.LokalisierterText("FunktionenImportCsvGetDatFilter");
			dlg.Title = texte.LokalisierterText("FunktionenImportCsvGetDatTitle");
			dlg.DefaultExt = ".dat";
			dlg.ShowDialog();
			return dlg.FileName;
		}

		private void NotifyPropertyChanged(String info)
		{
			// With no subscribers the null-conditional call does nothing, so the setters can be
			// used before any binding is attached.
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
		}

		/// <summary>
		/// Restores the previous-version flag and then publishes two refreshes, Datenbankversion
		/// first and then Datensatz.
		/// </summary>
		private void ResetEnableImportPreviousCsv()
		{
			EnableImportVorherigeVersion = true;
			DatenSingleton.UpdateHub.Publish(new TinyMessenger.TinyUpdateMessage(TinyTypenDatenaenderung.DatensatzGeaendert,
				new TinyMessenger.TinyUpdateDefaultMessage(TinyMessenger.TinyUpdateMode.Datenbankversion)));
			DatenSingleton.UpdateHub.Publish(new TinyMessenger.TinyUpdateMessage(TinyTypenDatenaenderung.DatensatzGeaendert,
				new TinyMessenger.TinyUpdateDefaultMessage(TinyMessenger.TinyUpdateMode.Datensatz)));
		}

		/// <summary>
		/// Each count-based reset re-enables its flag before passing the count to
		/// MessageHelper.AnzahlImported, so the action is available again even while the report is
		/// shown.
		/// </summary>
		private void ResetEnableImportAnlagenCsv(int result)
		{
			EnableImportAnlagenCsv = true;
			MessageHelper.AnzahlImported(result);
		}

		private void ResetEnableImportLageplaeneCsv(int result)
		{
			EnableImportLageplaeneCsv = true;
			MessageHelper.AnzahlImported(result);
		}

		private void ResetEnableImportLiegenschaftenCsv(int result)
		{
			EnableImportLiegenschaftenCsv = true;
			MessageHelper.AnzahlImported(result);
		}

		private void ResetEnableImportObjekteCsv(int result)
		{
			EnableImportObjekteCsv = true;
			MessageHelper.AnzahlImported(result);
		}

		/// <summary>
		/// Reports the TaskDetails through a separate MessageHelper method. It then publishes a
		/// Datenbankversion update, which the other CSV resets do not.
		/// </summary>
		private void ResetEnableImportPersonenCsv(TaskDetails result)
		{
			EnableImportPersonenCsv = true;
			MessageHelper.AnzahlImportedTaskDetails(result);
			DatenSingleton.UpdateHub.Publish(new TinyMessenger.TinyUpdateMessage(TinyTypenDatenaenderung.DatensatzGeaendert,
				new TinyMessenger.TinyUpdateDefaultMessage(TinyMessenger.TinyUpdateMode.Datenbankversion)));
		}

		private void ResetEnableImportSchliessanlagenCsv(int result)
		{
			EnableImportSchliessanlagenCsv = true;
			MessageHelper.AnzahlImported(result);
		}

		/// <summary>
		/// This is the only count-based reset that also publishes a Datensatz refresh after
		/// reporting.
		/// </summary>
		private void ResetEnableImportSchluesselCsv(int result)
		{
			EnableImportSchluesselCsv = true;
			MessageHelper.AnzahlImported(result);
			DatenSingleton.UpdateHub.Publish(new TinyMessenger.TinyUpdateMessage(TinyTypenDatenaenderung.DatensatzGeaendert,
				new TinyMessenger.TinyUpdateDefaultMessage(TinyMessenger.TinyUpdateMode.Datensatz)));
		}

		private void ResetEnableImportSchluesselgruppenCsv(int result)
		{
			EnableImportSchluesselgruppenCsv = true;
			MessageHelper.AnzahlImported(result);
		}

		private void ResetEnableImportSchluesselkastenCsv(int result)
		{
			EnableImportSchluesselkastenCsv = true;
			MessageHelper.AnzahlImported(result);
		}

		private void ResetEnableImportTuerenCsv(int result)
		{
			EnableImportTuerenCsv = true;
			MessageHelper.AnzahlImported(result);
		}

		private void ResetEnableImportZylinderCsv(int result)
		{
			EnableImportZylinderCsv = true;
			MessageHelper.AnzahlImported(result);
		}
		#endregion


		#region call back events
		/// <summary>
		/// Raises OnProgress with this instance as sender. The method is virtual, so derived
		/// classes can change how progress is reported.
		/// </summary>
		protected virtual void Progress(ProgressEventArgs fortschritt)
		{
			OnProgress?.Invoke(this, fortschritt);
		}
		#endregion
	}
}
