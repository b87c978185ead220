/*
 * Reads the built-in document properties of a spreadsheet through Syncfusion XlsIO and returns
 * them as a BsonDocument of string elements with German labels. Only files for which
 * KeyDateienMeta.CheckFileExtension returns 3 are opened. Missing or other files give an empty
 * document. An exception while opening or reading raises ErrorFired with AbfragenXlsxMetaError and
 * also yields an empty document.
 */
using MongoDB.Bson;
using System;
using System.IO;
using Syncfusion.XlsIO;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen
{
    public class KeyMetaXlsIoReader
    {
        /// <summary>
        /// The empty default delegate lets ErrorFired be invoked without a null check, even when
        /// nobody has subscribed.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        public BsonDocument ReadProperties(string fileName)
        {
            BsonDocument retval = new BsonDocument();
            // Any result other than 3 returns at once, without checking whether the file exists.
            if (KeyDateienMeta.CheckFileExtension(fileName) != 3)
            {
                return retval;
            }
            if (File.Exists(fileName))
            {
                try
                {
                    ExcelEngine excelEngine = new ExcelEngine();
                    IWorkbook workbook = excelEngine.Excel.Workbooks.Open(fileName, ExcelOpenType.Automatic);
                    if (workbook != null)
                    {
                        IBuiltInDocumentProperties props = workbook.BuiltInDocumentProperties;
                        if (!string.IsNullOrEmpty(props.Author))
                            retval.Add(new BsonElement("Autor", props.Author));
                        // The creation date is added in every case, converted to local time and
                        // formatted with the current culture.
                        retval.Add(new BsonElement("Erstellt am", props.CreationDate.ToLocalTime().ToString()));
                        try
                        {
                            // "Bearbeitet am" is derived as the creation date plus the total edit
                            // time, not read as a stored value. A file created at 10:00 with 30
                            // minutes of edit time gives 10:30. If this step throws, the element
                            // is left out and reading goes on.
                            retval.Add(new BsonElement("Bearbeitet am", props.CreationDate.Add(props.EditTime).ToLocalTime().ToString()));
                        }
                        catch (Exception)
                        {
                            // ist halt nicht vorhanden
                        }

                        if (!string.IsNullOrEmpty(props.LastAuthor))
                            retval.Add(new BsonElement("Letzter Autor", props.LastAuthor));
                        if (!string.IsNullOrEmpty(props.Keywords))
                            retval.Add(new BsonElement("Keywords", props.Keywords));
                        if (!string.IsNullOrEmpty(props.Subject))
                            retval.Add(new BsonElement("Thema", props.Subject));
                        if (!string.IsNullOrEmpty(props.Title))
                            retval.Add(new BsonElement("Titel", props.Title));
                        if (!string.IsNullOrEmpty(props.Manager))
                            retval.Add(new BsonElement("Manager", props.Manager));
                        // The workbook is closed only on this path. After an exception the
                        // elements gathered so far are dropped.
                        workbook.Close(true);
                    }
                }
                catch (Exception ex)
                {
                    this.ErrorFired(this, new KeyErrorEventArg(AbfragenErrorClasses.AbfragenXlsxMetaError, ex.Message));
                    return new BsonDocument();
                }
                return retval;
            }
            return new BsonDocument();
        }

        /// <summary>
        /// Re-raises a received error with this reader as the sender instead of the original one.
        /// </summary>
        private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            this.ErrorFired(this, e);
        }
    }
}
