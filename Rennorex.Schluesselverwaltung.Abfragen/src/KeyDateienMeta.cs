/*
 * Classifies files by extension and reads a file's metadata into a BsonDocument by trying one
 * reader after another. GetMetaDatei asks the PDF, XlsIO, Docx and TagLib readers in that order
 * and returns the first non-empty result. Each reader's ErrorFired is routed through
 * Daten_ErrorFired, so subscribers to this class's ErrorFired receive errors from every reader
 * that is tried.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MongoDB.Bson;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen
{
	/// <summary>
	/// Liefert die Metadaten einer Datei
	/// </summary>
	public class KeyDateienMeta
	{
		#region Events

		public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);
		/// <summary>
		/// Event für die Fehlermeldungen aus dem System
		/// </summary>
		public event EventHandler<KeyErrorEventArg> ErrorFired;
		/// <summary>
		/// Fehlerevent
		/// </summary>
		public event EventHandler<FehlerEventArgs> OnError;

		#endregion
		#region Methods

		public static int CheckFileExtension(string fileName)
		{
			// Codes: 1 for PDF, 2 for Word, 3 for Excel and 0 for anything else. Example:
			// "Bericht.DOCX" lowers to ".docx" and gives 2, while "notiz.txt" or a name without an
			// extension gives 0.
			Dictionary<string, int> documentFlags = new Dictionary<string, int>
			{
				{".pdf", 1},
				{".docx", 2},
				{".doc", 2},
				{".xlsx", 3},
				{".xls", 3}
			};

			// A null fileName makes Path.GetExtension return null, so the ToLower call throws.
			if (!documentFlags.TryGetValue(Path.GetExtension(fileName).ToLower(), out int returnFlag))
			{
				returnFlag = 0;
			}

			return returnFlag;
		}

		/// <summary>
		/// Lesen der Datei und Feststellen der Versionierung
		/// </summary>
		/// <param name="fileName"></param>
		public BsonDocument GetMetaDatei(string fileName)
		{
			BsonDocument metaData = new BsonDocument();
			// A missing file gives an empty document, the same result as a file that no reader
			// understands.
			if (!File.Exists(fileName))
				return metaData;

			KeyMetaPdfReader pdfMetaPdf = new KeyMetaPdfReader();
			pdfMetaPdf.ErrorFired += Daten_ErrorFired;
			metaData = pdfMetaPdf.ReadProperties(fileName);
			if (metaData.Elements.Count() > 0)
				return metaData;

			KeyMetaXlsIoReader xlsMetaReader = new KeyMetaXlsIoReader();
			xlsMetaReader.ErrorFired += Daten_ErrorFired;
			metaData = xlsMetaReader.ReadProperties(fileName);
			if (metaData.Elements.Count() > 0)
				return metaData;

			KeyMetaDocxReader docMetaReader = new KeyMetaDocxReader();
			docMetaReader.ErrorFired += Daten_ErrorFired;
			metaData = docMetaReader.ReadProperties(fileName);
			if (metaData.Elements.Count() > 0)
				return metaData;

			KeyTagLibReader tagMetaReader = new KeyTagLibReader();
			tagMetaReader.ErrorFired += Daten_ErrorFired;
			metaData = tagMetaReader.ReadProperties(fileName);
			if (metaData.Elements.Count() > 0)
				return metaData;

			return new BsonDocument();
		}

		/// <summary>
		/// Invoke event
		/// </summary>
		/// <param name="e"></param>
		protected void Error(FehlerEventArgs e)
		{
			OnError?.Invoke(this, e);
		}

		/// <summary>
		/// Re-raises a reader's error with this instance as the sender.
		/// </summary>
		private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
		{
			// Durchreichen des Fehlers aus der Statemachine
			ErrorFired?.Invoke(this, e);
		}

		#endregion

	}
}
